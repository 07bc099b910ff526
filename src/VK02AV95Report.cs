/*
 * Writes the ABPOS table of a supplied dataset into a new sheet of a workbook copied from a fixed
 * template, using the exAgent helper inherited from BaseReport. The constructor reads article,
 * company and file values from the parameter dictionary. WriteExcelReport opens the template,
 * creates a dated target sheet, fills it with the columns held in the base list and saves.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace WPFExcelReport
{
    internal class VK02AV95Report : BaseReport
    {
        private Byte[] b;
        private string ArticleNum;
        private string ArticleVar;
        private string ArticleColor;
        private string ArticleFin;
        private string strCompany;
        private string strExcelFile;
        private string MultiRowTable = "WASTGA;WASTPASS;BASTGA;GASTGA;WTLEIST;BASTKE;";
        private int WarpBeamEnds11 = 0;
        private int TotalEnds = 0;
        private int TotalSelvage = 0;
        private double Warpdensity = 1.0;
        private double Weftdensity = 1.0;
        private double WarpEnds = 1.0;
        private double WeftEnds = 1.0;
        private double Jdense = 0.0;
        private double Wdense = 0.0;
        private double TotalDense = 0.0;
        public VK02AV95Report()
        {

        }
        public VK02AV95Report(Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {
            // All six keys must be present and non-null, and a missing one throws during
            // construction.
            ArticleNum = dicParamater["ArticleNum"].ToString().Trim();
            ArticleVar = dicParamater["ArticleVar"].ToString().Trim();
            ArticleColor = dicParamater["ArticleColor"].ToString().Trim();
            ArticleFin = dicParamater["ArticleFin"].ToString().Trim();
            strCompany = dicParamater["Company"].ToString().Trim();
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();
        }
        public void WriteExcelReport(string fileType)
        {
            System.Collections.Queue queTarget = new System.Collections.Queue();

            string filepath = "";
            string newSheetName = "";
            string SheetName = "VK02AV95";
            // The template name is fixed here and replaces the ExcelFile value read in the
            // constructor.
            strExcelFile = "ZENVAREL\\ZENVARELPlanningReport.xls";
            //Open Model File
            string strSlavePath = @"C:\intex.w\Report\" + strExcelFile;
            exAgent.Open(strSlavePath);
            exAgent.Company = strCompany;
            exAgent.strExcelFile = strExcelFile;
            //Open New File
            string date = DateTime.Now.ToString("yyyyMMdd");
            // The output file is named by the current date in year-month-day form, and the sheet
            // is named by the short time without colons.
            filepath = @"Planning\后整理\" + date + ".xls";
            newSheetName = DateTime.Now.ToShortTimeString().Replace(":", "");
            exAgent.CreateNewSheet(filepath, SheetName, newSheetName);
            //Fill in Data Cells
            FillInData(columns, dsSource.Tables["ABPOS"], 2, 1);
            //Save and Close
            if (exAgent != null)
            {
                exAgent.Save();
                exAgent.Close();
            }

        }
    }
        
    
}
