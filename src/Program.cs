using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Windows;
using ReflectionStudio.Core.BL.Designers;

namespace WPFExcelReport
{
    /// <summary>
    /// Starts the screen as the host application does: hands it its parameters and shows it in a
    /// window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            dicParamater["OracleDB"] = new OracleConnection();
            dicParamater["proxy"] = new IntexReptServBLClient();
            dicParamater["Company"] = "ZENVAREL";
            dicParamater["ExcelFile"] = "ZENVAREL\\ZENVARELPlanningReport.xls";
            VK02AV95 screen = new VK02AV95();
            screen.SetUp(dicParamater);
            Window window = new Window();
            window.Title = screen.Name;
            window.Content = screen;
            new Application().Run(window);
        }
    }
}
