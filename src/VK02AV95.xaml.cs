/*
 * Backs a WPF window that queries order positions and exports them to Excel. SetUp stores the
 * Oracle connection and service proxy from the parameter dictionary and builds a VK02AV95Data
 * helper. Each query replaces that helper, clears the window's INTEXDataSet resource and merges
 * the fetched rows into it. The report button then hands that same dataset and the latest helper's
 * exAgent to AB55AV95Report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using ReflectionStudio.Components.UserControls;
using ReflectionStudio.Core.Database;
using ReflectionStudio.Core.Events;
using System.Data.OracleClient;
using ReflectionStudio.Core.BL.Designers;

namespace WPFExcelReport
{
    /// <summary>
    /// Interaction logic for VK02AV95.xaml
    /// </summary>
    public partial class VK02AV95
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public INTEXDataSet setUI
        {
            // The dataset is looked up in the window's resources on every access, so every caller
            // works on the same resource instance.
            get { return (INTEXDataSet)this.TryFindResource("iNTEXDataSet"); }
        }
        Dictionary<string, object> dicParamater;
        VK02AV95Data m_Data;
        VK02AV95Data m_DataX;
        public DataSet setResult;
        public OracleCommand orlReadCommand = new OracleCommand();
        DataRow dwVKPOS;
        private int finishedcount = 0;
        private int totalrecord = 0;
        public VK02AV95()
        {
            InitializeComponent();
            this.Name = "销售单一览表";
        }

        public override void SetUp(System.Collections.Generic.Dictionary<string, object> dicParamater)
        {
            base.SetUp(dicParamater);
            InitializeComponent();
            this.dicParamater = dicParamater;
            // SetUp must run before either button handler, because the query and report paths rely
            // on the connection, proxy and dictionary stored here. The dictionary needs OracleDB
            // and proxy entries.
            this.OracleDB = (OracleConnection)dicParamater["OracleDB"];
            proxy = (IntexReptServBLClient)dicParamater["proxy"];
            this.orlReadCommand = OracleDB.CreateCommand();
            orlReadCommand.Parameters.Add("OrdNum", OracleType.NVarChar).Value = "";
            this.m_Data = new VK02AV95Data();
            m_Data.OracleDB = OracleDB;
            m_Data.proxy = proxy;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
              
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void btnQuery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                finishedcount = 0;
                setUI.Clear();
                m_Data = new VK02AV95Data();
                m_Data.OracleDB = OracleDB;
                m_Data.proxy = proxy;
                // NewRow only creates a detached row with the ABPOS schema. It serves as a
                // parameter carrier and is never added to the table.
                dwVKPOS = setUI.ABPOS.NewRow();
                // GetVKPOS keeps only positions whose VKPRESERV is greater than this value, so 0
                // selects positions with a positive VKPRESERV.
                dwVKPOS["VKPRESERV"] = 0;
                setResult = m_Data.BuildVKPOS(dwVKPOS);
                setUI.Merge(setResult);
                tbStatus.Text = "查询进展中";
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }
        private void btnReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //assign variables for report 
                AB55AV95Report report = new AB55AV95Report(dicParamater);
                report.dsSource = setUI;
                // The Excel agent comes from the helper built by the most recent query, because
                // each query replaces m_Data.
                report.exAgent = this.m_Data.exAgent;
                report.WriteExcelReport("EXCEL");
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }
        
    }

}
