/*
 * Runs the report against a two-row ABPOS table inside a throwaway temp folder that serves as the
 * working directory. The tests then read back the dated .xls file the report writes. One test
 * starts with no day file, and the other starts with an existing file holding an extra sheet that
 * must survive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using ReflectionStudio.Core.Database;
using WPFExcelReport;
using Xunit;

namespace WPFExcelReport.Tests
{
    public class AB55AV95ReportTests : IDisposable
    {
        private string strOldFolder = Directory.GetCurrentDirectory();
        private string strFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private string strDayFile;

        public AB55AV95ReportTests()
        {
            Directory.CreateDirectory(strFolder);
            // The template is copied to the fixed path that the second test later copies its day
            // file from.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Report", "ZENVAREL", "ZENVARELPlanningReport.xls"),
                Path.Combine(strFolder, @"C:\intex.w\Report\ZENVAREL\ZENVARELPlanningReport.xls"));
            // strDayFile is relative, so from here on it resolves inside the temp folder.
            Directory.SetCurrentDirectory(strFolder);
            string date = DateTime.Now.ToString("yyyyMMdd");
            // A run on 20261220, for example, gives WB20261220.xls.
            strDayFile = @"Planning\织造\WB" + date + ".xls";
        }

        public void Dispose()
        {
            // The working directory is restored first so that the folder being deleted is no
            // longer in use.
            Directory.SetCurrentDirectory(strOldFolder);
            Directory.Delete(strFolder, true);
        }

        private AB55AV95Report RunReport()
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            dicParamater["Company"] = "ZENVAREL";
            dicParamater["ExcelFile"] = "ZENVAREL\\ZENVARELPlanningReport.xls";
            AB55AV95Report report = new AB55AV95Report(dicParamater);
            INTEXDataSet setUI = new INTEXDataSet();
            // Every report column gets its name plus the row number, such as VKPAUFKRS1 and
            // VKPAUFKRS2. This needs every name in report.columns to be an ABPOS column.
            for (int i = 1; i <= 2; i++)
            {
                DataRow dr = setUI.ABPOS.NewRow();
                foreach (string strColumn in report.columns)
                {
                    dr[strColumn] = strColumn + i;
                }
                setUI.ABPOS.Rows.Add(dr);
            }
            report.dsSource = setUI;
            // The report gets a fresh agent from a data object, the way a screen passes its own
            // agent.
            report.exAgent = new VK02AV95Data().exAgent;
            report.WriteExcelReport("EXCEL");
            return report;
        }

        private HSSFWorkbook ReadDayFile()
        {
            using (FileStream fs = File.OpenRead(strDayFile))
            {
                return new HSSFWorkbook(fs);
            }
        }

        [Fact]
        public void ReportWritesHeaderAndRowsIntoANewSheetOfTheDaysFile()
        {
            AB55AV95Report report = RunReport();

            HSSFWorkbook workbook = ReadDayFile();
            // With no earlier day file the result has three sheets, and the report's sheet is the
            // last one.
            Assert.Equal(3, workbook.NumberOfSheets);
            ISheet sheet = workbook.GetSheetAt(2);
            // Row 0 is expected to hold the column names, with the data starting at row 1.
            for (int i = 0; i < report.columns.Count; i++)
            {
                Assert.Equal(report.columns[i], sheet.GetRow(0).GetCell(i).StringCellValue);
                Assert.Equal(report.columns[i] + "1", sheet.GetRow(1).GetCell(i).StringCellValue);
                Assert.Equal(report.columns[i] + "2", sheet.GetRow(2).GetCell(i).StringCellValue);
            }
            // Exactly two data rows, so nothing is written below them.
            Assert.Null(sheet.GetRow(3));
        }

        [Fact]
        public void ReportAddsItsSheetToAnExistingDaysFile()
        {
            // Builds an existing day file from the template with one extra sheet, so the report
            // has to add its sheet to this file rather than start over.
            File.Copy(@"C:\intex.w\Report\ZENVAREL\ZENVARELPlanningReport.xls", strDayFile);
            HSSFWorkbook workbook = ReadDayFile();
            workbook.CreateSheet("Earlier").CreateRow(0).CreateCell(0).SetCellValue("kept");
            using (FileStream fs = File.Create(strDayFile))
            {
                workbook.Write(fs);
            }

            RunReport();

            workbook = ReadDayFile();
            // One more sheet than the first test, and the report's sheet is still appended last.
            Assert.Equal(4, workbook.NumberOfSheets);
            Assert.Equal("kept", workbook.GetSheet("Earlier").GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal("VKPAUFKRS1", workbook.GetSheetAt(3).GetRow(1).GetCell(0).StringCellValue);
        }
    }
}
