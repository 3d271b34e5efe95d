namespace OBDATEC
{
    /// <summary>
    /// 系统设置，由 IETJson 存入 IETSystemSet.ini
    /// </summary>
    public class SystemSet
    {
        public PrintPageInfo PrintPageInfo { get; set; }

        public SystemSet()
        {
            PrintPageInfo = new PrintPageInfo();
        }

        /// <summary>
        /// Copies in place, so App.PrintPageInfo stays the same object.
        /// </summary>
        public void Copy(SystemSet systemSet)
        {
            PrintPageInfo.Copy(systemSet.PrintPageInfo);
        }
    }
}
