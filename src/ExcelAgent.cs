using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace WPFExcelReport
{
    /// <summary>
    /// Writes the reports into .xls files: each report copies a sheet of its template into a new
    /// sheet of the day's file.
    /// </summary>
    public class ExcelAgent
    {
        public string Company;
        public string strExcelFile;
        private HSSFWorkbook wbTemplate;
        private HSSFWorkbook wbTarget;
        private ISheet sheetTarget;
        private string strTargetFile;

        public void Open(string strPath)
        {
            using (FileStream fs = File.OpenRead(strPath))
            {
                wbTemplate = new HSSFWorkbook(fs);
            }
        }

        /// <summary>
        /// Takes the workbook at filepath where it exists, else the template, and copies its sheet
        /// SheetName into a new sheet named newSheetName, which becomes the current sheet.
        /// </summary>
        public void CreateNewSheet(string filepath, string SheetName, string newSheetName)
        {
            strTargetFile = filepath;
            wbTarget = wbTemplate;
            if (File.Exists(filepath))
            {
                using (FileStream fs = File.OpenRead(filepath))
                {
                    wbTarget = new HSSFWorkbook(fs);
                }
            }
            sheetTarget = wbTarget.CloneSheet(wbTarget.GetSheetIndex(SheetName));
            wbTarget.SetSheetName(wbTarget.GetSheetIndex(sheetTarget), newSheetName);
        }

        public void SetCellValue(int row, int col, string value)
        {
            IRow rowTarget = sheetTarget.GetRow(row - 1) ?? sheetTarget.CreateRow(row - 1);
            rowTarget.CreateCell(col - 1).SetCellValue(value);
        }

        public void Save()
        {
            string strFolder = Path.GetDirectoryName(strTargetFile);
            if (strFolder != "")
            {
                Directory.CreateDirectory(strFolder);
            }
            using (FileStream fs = File.Create(strTargetFile))
            {
                wbTarget.Write(fs);
            }
        }

        public void Close()
        {
            wbTarget.Close();
            wbTemplate.Close();
            wbTarget = null;
            wbTemplate = null;
            sheetTarget = null;
        }
    }
}
