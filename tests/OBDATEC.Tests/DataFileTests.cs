/*
 * xUnit tests for the data file format and the calculations. They cover the version header
 * round-trip and refusal, opening the sample files found in a samples folder above the test
 * output, keeping files with a foreign or short header closed, the speed formula, and the channel
 * amplitude. Each test builds its own objects, so the tests share no state and can run in any
 * order.
 */
using System;
using System.IO;
using OBDATEC;
using Xunit;

namespace OBDATEC.Tests
{
    public class DataFileTests
    {
        private static string SamplePath(string name)
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test output folder to the first ancestor that holds a samples
            // folder. Reaching the root without one makes dir null, and the next check then
            // throws.
            while (!Directory.Exists(Path.Combine(dir.FullName, "samples")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "samples", name);
        }

        [Fact]
        public void VersionHeaderCarriesTheRunningVersionAndRefusesAnotherCompany()
        {
            byte[] bytes = new byte[40];
            FileVersion writer = new FileVersion();
            // Writes a header into all 40 bytes for the reader below.
            writer.GetVersionBytes(ref bytes, bytes.Length);

            FileVersion reader = new FileVersion();
            Assert.True(reader.ParseFileVersion(bytes));
            Assert.Equal(myAppVersionInfo.AppVersion, reader.VersionString);
            Assert.Equal(myAppVersionInfo.AppVersionDate, reader.DateString);
            // The header numbers expected for a file written by this program.
            Assert.Equal(new byte[] { 1, 0, 0 }, new[] { reader.FileSourceNum, reader.ImportantNum, reader.MinorNum });

            // Only the company part differs, so the machine check alone cannot refuse it.
            string own = writer.GenerateNewVersion();
            // Keeps everything from the first hyphen on, so only the text before it changes.
            string other = "OTHERCO" + own.Substring(own.IndexOf('-'));
            byte[] foreign = new byte[40];
            // The bytes after the string stay zero.
            System.Text.Encoding.UTF8.GetBytes(other, 0, other.Length, foreign, 0);
            FileVersion refused = new FileVersion();
            Assert.False(refused.ParseFileVersion(foreign));
            // A refused reader reports these fixed version and date strings instead of the running
            // ones.
            Assert.Equal("5.0.0", refused.VersionString);
            Assert.Equal("20160901", refused.DateString);
        }

        [Fact]
        public void SampleFilesOpenWithRecordsAndSampleParameters()
        {
            CAppFile single = new CAppFile();
            Assert.True(single.Open(SamplePath("single.dat")));
            Assert.True(single.IsOpen);
            // TestType DepthTestType with SampleModel 0 is the case that SetFile classifies as
            // single-sensor.
            Assert.Equal((int)crackTest.TestType.DepthTestType, single.samplePara.TestType);
            Assert.Equal(0, single.samplePara.SampleModel);
            Assert.Equal(2f, single.samplePara.Inteval);
            Assert.Equal(1024, single.samplePara.SampleLen);
            Assert.Equal("S01", single.projectInfo.SpeedNo);
            Assert.Equal(2, single.datas.Count);
            Assert.Equal(20, single.datas[0].CSingleData.IndexSpecturm);
            // DrawSpectrum plots SpecturmLen values, so this length must agree with the array.
            Assert.Equal(single.datas[0].CSingleData.SpecturmLen, single.datas[0].CSingleData.SpecturmData.Length);

            CAppFile twoSensor = new CAppFile();
            Assert.True(twoSensor.Open(SamplePath("double.dat")));
            // SampleModel 1 is the case that SetFile classifies as two-sensor.
            Assert.Equal(1, twoSensor.samplePara.SampleModel);
            Assert.Equal(2, twoSensor.datas.Count);
            Assert.Equal(2, twoSensor.datas[1].DataRet.Count);
            Assert.Equal(160, twoSensor.datas[1].CDoubleData.I32DeltaL);

            CAppFile crack = new CAppFile();
            Assert.True(crack.Open(SamplePath("crack.dat")));
            Assert.Equal((int)crackTest.TestType.CrackTestType, crack.samplePara.TestType);
            Assert.Equal(2, crack.datas.Count);
            Assert.Equal(85, crack.datas[0].CCrackData.I32CrackDeep);
            // Distinct SpeedNo values give the report rows different IDs.
            Assert.NotEqual(single.projectInfo.SpeedNo, crack.projectInfo.SpeedNo);
        }

        [Fact]
        public void FilesWithAForeignOrShortHeaderStayClosed()
        {
            byte[] body = File.ReadAllBytes(SamplePath("single.dat"));
            // Overwrites the first 7 bytes of a valid sample, so only the header check can fail.
            System.Text.Encoding.UTF8.GetBytes("OTHERCO", 0, 7, body, 0);
            string foreign = Path.GetTempFileName();
            string shortFile = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(foreign, body);
                // 39 bytes is one short of the header, so the file fails the length check before
                // any parsing.
                File.WriteAllBytes(shortFile, new byte[39]);

                CAppFile foreignFile = new CAppFile();
                Assert.False(foreignFile.Open(foreign));
                Assert.False(foreignFile.IsOpen);
                // The header check runs before PopulateObject, so no records are read.
                Assert.Empty(foreignFile.datas);

                CAppFile tooShort = new CAppFile();
                Assert.False(tooShort.Open(shortFile));
                Assert.False(tooShort.IsOpen);
            }
            finally
            {
                // Runs even when an assertion fails, so the temp files are always removed.
                File.Delete(foreign);
                File.Delete(shortFile);
            }
        }

        [Fact]
        public void SpeedFollowsThicknessPeakAndSection()
        {
            // Section starts at the constructor's 0.96.
            DataOperate dataOperate = new DataOperate();
            dataOperate.Inteval = 2;
            dataOperate.SampleLen = 1024;
            Data first = new Data();
            first.CSingleData.IndexSpecturm = 20;
            first.CSingleData.Thickness = 200;
            Data second = new Data();
            second.CSingleData.IndexSpecturm = 10;
            second.CSingleData.Thickness = 300;
            dataOperate.datas.Add(first);
            dataOperate.datas.Add(second);

            dataOperate.CaculateSpeed();
            // For the second record: 500000 × 10 / 1024 = 4882.8125 Hz. Then 0.6 m × 4882.8125 =
            // 2929.6875, and 2929.6875 / 0.96 = 3051.76, which rounds to 3052.
            Assert.Equal(4069, first.Speed);
            Assert.Equal(3052, second.Speed);

            dataOperate.Section = 1.0f;
            dataOperate.CaculateSpeed();
            // With β at 1.0, the 3906.25 is left undivided and rounds to 3906.
            Assert.Equal(3906, first.Speed);
        }

        [Fact]
        public void AmplitudeIsTheLargestAbsoluteValueOrADefault()
        {
            Data data = new Data();
            data.DataRet.Add(new float[] { 0.5f, -1.5f, 1.0f });

            // -1.5 outweighs 1.0 by absolute value.
            Assert.Equal(1.5f, data.GetAMax(0));
            // Channel index 1 has no curve, and GetAMax returns 0.02 for it.
            Assert.Equal(0.02f, data.GetAMax(1));
        }
    }
}
