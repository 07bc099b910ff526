using System.Collections.Generic;
using System.Data;

namespace WPFExcelReport
{
    /// <summary>
    /// The base of the Excel reports: the columns to write, the data set they come from and the
    /// agent that writes them.
    /// </summary>
    public class BaseReport
    {
        public List<string> columns = new List<string>();
        public DataSet dsSource;
        public ExcelAgent exAgent;

        public BaseReport()
        {
        }

        public BaseReport(Dictionary<string, object> dicParamater)
        {
        }

        /// <summary>
        /// Writes each row of dtSource into the current sheet from the 1-based row and col on,
        /// one cell a column in the order of columns.
        /// </summary>
        public void FillInData(List<string> columns, DataTable dtSource, int row, int col)
        {
            foreach (DataRow dr in dtSource.Rows)
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    exAgent.SetCellValue(row, col + i, dr[columns[i]].ToString());
                }
                row++;
            }
        }
    }
}
