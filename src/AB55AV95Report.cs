/*
 * Writes the rows of the ABPOS table from a supplied dataset into a new sheet of an Excel workbook
 * copied from a fixed template, using the exAgent helper inherited from BaseReport. The
 * constructor reads the company and file name from the parameter dictionary and fixes the list of
 * column names. WriteExcelReport then opens the template, creates the dated target sheet, fills it
 * and saves. Callers must set dsSource and exAgent before calling WriteExcelReport.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace WPFExcelReport
{
    public class AB55AV95Report : BaseReport
    {
        private Byte[] b;
        private string strCompany;
        private string strExcelFile;

        public AB55AV95Report()
        {
        }
        public AB55AV95Report(Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {
            // Both keys must be present and non-null in the dictionary, and a missing key throws
            // before any column is added.
            strCompany = dicParamater["Company"].ToString().Trim();
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();
            //fillcolumns
            columns.Add("VKPAUFKRS");
            columns.Add("VKPAUFLFD");
            columns.Add("VKPAUFPOS");
            columns.Add("KDKUNDNA");
            columns.Add("VKPMENGE1");
            columns.Add("STDBATCHNO");
            columns.Add("VKPWUTERM");
            columns.Add("ABPLIEFDAT");
            columns.Add("WBAUFKRS");
            columns.Add("WBAUFLFD");
            columns.Add("WBAUFPOS");
            columns.Add("GREEDNO");
            columns.Add("GWEFTDEN");
            columns.Add("SPRODUCER");
            columns.Add("GPRODUCER");
            columns.Add("SBEAMNO");
            columns.Add("SBEAMLENG");
            columns.Add("FFINISH");
            columns.Add("GLOOMNUM");
            columns.Add("GSTARTDATE");
            columns.Add("SENDDATE");
            columns.Add("SIZEBATCHNO");
            columns.Add("ABPART");
            columns.Add("ABPVAR");
            columns.Add("ABPFARBE");
            columns.Add("ABPAUFKRS");
            columns.Add("ABPAUFLFD");
            columns.Add("ABPAUFPOS");
            columns.Add("REMARK");
            columns.Add("GWEFTINFO");




        }
        public void WriteExcelReport(string fileType)
        {
            System.Collections.Queue queTarget = new System.Collections.Queue();

            string filepath = "";
            string newSheetName = "";
            string SheetName = "AB55AV95";
            // The template name is set here and replaces the ExcelFile value read in the
            // constructor.
            strExcelFile = "ZENVAREL\\ZENVARELPlanningReport.xls";
            //Open Model File
            string strSlavePath = @"C:\intex.w\Report\" + strExcelFile;
            exAgent.Open(strSlavePath);
            exAgent.Company = strCompany;
            exAgent.strExcelFile = strExcelFile;
            //Open New File
            string date = DateTime.Now.ToString("yyyyMMdd");
            filepath = @"Planning\织造\WB" + date +".xls";
            // The sheet is named after the current short time with the colons stripped, so a run
            // at 14:05 under a 24-hour culture gives 1405. ToShortTimeString output depends on the
            // culture.
            newSheetName = DateTime.Now.ToShortTimeString().Replace(":","");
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
