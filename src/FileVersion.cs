/*
 * Builds and reads a fixed 40-byte version header for data files, holding text of the form
 * company-machine-version-date. GetVersionBytes writes the current app version taken from
 * myAppVersionInfo. ParseFileVersion reads a received header, checks its company and machine
 * against szCompany and szMachine, and stores the version parts and date in the fields. Default
 * restores the built-in values.
 */
using System;

namespace OBDATEC
{
    public class FileVersion
    {
        private string szCompany = "IXREMEX";
        private string szMachine = "PST";
        private string szVersion = "5.0.0";
        private string szDate = "20160901";
        private byte _fileSourceNum = 5;
        private byte _importantNum = 0;
        private byte _minorNum = 0;
        public string VersionString { get { return szVersion; } }
        public string DateString { get { return szDate; } }
        public byte FileSourceNum { get { return _fileSourceNum; } }
        public byte ImportantNum { get { return _importantNum; } }
        public byte MinorNum { get { return _minorNum; } }

        public FileVersion() { }

        //从接收报文解析文件中的文件格式版本号
        public bool ParseFileVersion(byte[] bytes, int bytelen = 40)
        {
            char[] seperator = new char[] { '-', '-', '-' };
            // Always decodes the first 40 bytes, so the array must hold at least that many. The
            // split keeps at most four parts, so any '-' inside the date stays in the last part.
            string rstr = System.Text.Encoding.UTF8.GetString(bytes, 0, 40);
            string[] strArray = rstr.Split(seperator, 4);
            if (strArray == null)
            {
                return false;
            }

            if (strArray[0].CompareTo(szCompany) != 0) return false;
            if (strArray[1].CompareTo(szMachine) != 0) return false;
            seperator[0] = '.';
            seperator[1] = '.';
            seperator[2] = '.';
            // A version "5.0.0" splits into 5, 0 and 0, and each is parsed into a byte; a part
            // above 255 or a non-numeric part makes Byte.Parse throw rather than return false.
            string[] strArrayInner = strArray[2].Split(seperator, 3);
            if (strArrayInner == null)
            {
                return false;
            }
            szVersion = strArray[2];
            _fileSourceNum = Byte.Parse(strArrayInner[0]);
            _importantNum = Byte.Parse(strArrayInner[1]);
            _minorNum = Byte.Parse(strArrayInner[2]);
            // Strips the trailing '\0' characters left over from the zero-filled 40-byte buffer.
            szDate = strArray[3].TrimEnd(new char[1]);
            return true;
        }

        //得到发送文件中的文件版本号的报文串
        public void GetVersionBytes(ref byte[] bytes, int bytelen)
        {
            // A buffer shorter than 40 bytes is left untouched.
            if (bytelen < 40)
            {
                return;
            }
            ShareElement.memset(bytes, 0, 40);

            // The header content comes from myAppVersionInfo, not from this instance's fields.
            string sVer = GenerateNewVersion();
            System.Text.Encoding.UTF8.GetBytes(sVer, 0, sVer.Length, bytes, 0);
        }

        public string GenerateNewVersion()
        {
            string sv = "IXREMEX" + "-" + "PST" + "-" + myAppVersionInfo.AppVersion + "-" + myAppVersionInfo.AppVersionDate;
            return sv;
        }

        public void Default()
        {
            szCompany = "IXREMEX";
            szMachine = "PST";
            szVersion = "5.0.0";
            szDate = "20160901";
            _fileSourceNum = 5;
            _importantNum = 0;
            _minorNum = 0;
        }
    }
}
