/*
 * Keeps the files opened in the report view. AddFile opens a file into a new IETDataManage, adds
 * it to LData with a matching row in LDataNode, and selects it. SwithcProMessage makes the
 * selected file App's current manager and file again.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace OBDATEC
{
    /// <summary>
    /// 报表列表的一行
    /// </summary>
    public class DataNode
    {
        public bool IsCheckOrNot { get; set; }
        public string FileName { get; set; }
        public string ID { get; set; }
        /// <summary>
        /// 行号，从 1 开始
        /// </summary>
        public int Number { get; set; }
        /// <summary>
        /// 在 LData 中的位置
        /// </summary>
        public int DataIndex { get; set; }
    }

    /// <summary>
    /// 报表界面打开的文件
    /// </summary>
    public class ExportIETWordManage
    {
        public List<IETDataManage> LData { get; set; }
        public List<DataNode> LDataNode { get; set; }
        public int CurrentSelectIndex { get; set; }

        public ExportIETWordManage()
        {
            LData = new List<IETDataManage>();
            LDataNode = new List<DataNode>();
        }

        /// <summary>
        /// 选中文件成为当前文件
        /// </summary>
        public void SwithcProMessage()
        {
            // An index outside LData leaves the current file unchanged.
            if (CurrentSelectIndex >= 0 && CurrentSelectIndex < LData.Count)
            {
                App.GIETDataManage = LData[CurrentSelectIndex];
                App.AppFile = LData[CurrentSelectIndex].AppFile;
            }
        }

        /// <summary>
        /// 打开文件并选中；打不开时为 false
        /// </summary>
        public bool AddFile(string strPath)
        {
            // A fresh CAppFile for each file, so a failed open adds neither a manager nor a row.
            CAppFile cAppFile = new CAppFile();
            if (!cAppFile.Open(strPath))
            {
                return false;
            }
            IETDataManage cDataManage = new IETDataManage();
            // SetFile also makes this manager and its file the current ones in App.
            cDataManage.SetFile(cAppFile);
            LData.Add(cDataManage);

            DataNode dataNode = new DataNode();
            dataNode.FileName = Path.GetFileName(strPath);
            // The row's ID shows the file's SpeedNo.
            dataNode.ID = cAppFile.projectInfo.SpeedNo;
            // Rows and managers are added together. With two files already open, the third gets
            // Number 3 and DataIndex 2.
            dataNode.Number = LDataNode.Count + 1;
            dataNode.DataIndex = LData.Count - 1;
            LDataNode.Add(dataNode);
            CurrentSelectIndex = dataNode.DataIndex;
            return true;
        }
    }
}
