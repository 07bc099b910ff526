/*
 * Tests the VKPOS data class against the database in the proxy's connection string. It checks the
 * empty table structure it adds to a set, the filtered and scaled query result, and the empty
 * result when the database can't be reached. Rows are inserted straight through MySqlConnector, so
 * the query under test sees them exactly as stored.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Text;
using MySqlConnector;
using ReflectionStudio.Core.BL.Designers;
using ReflectionStudio.Core.Database;
using WPFExcelReport;
using Xunit;

namespace WPFExcelReport.Tests
{
    public class VK02AV95DataTests
    {
        /// <summary>
        /// Sets the connection and proxy directly, since the parameterless constructor doesn't fill
        /// them from a dictionary.
        /// </summary>
        private VK02AV95Data NewData()
        {
            VK02AV95Data m_Data = new VK02AV95Data();
            m_Data.OracleDB = new OracleConnection();
            m_Data.proxy = new IntexReptServBLClient();
            return m_Data;
        }

        private void Execute(string strSql, params object[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(new IntexReptServBLClient().ConnectionString))
            {
                connection.Open();
                MySqlCommand command = new MySqlCommand(strSql, connection);
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                command.ExecuteNonQuery();
            }
        }

        private void InsertVKPOS(string strPos, string strFarbe, string strWuterm, decimal dReserv, string strSa, string strErl)
        {
            // Quantity 30000 and VKPZUGET 5000 are fixed for every row. The colour is stored as
            // gb2312 bytes, so the read-back check also covers decoding.
            Execute("INSERT INTO VKPOS (VKPAUFKRS, VKPAUFLFD, VKPAUFPOS, VKPFARBE, VKPWUTERM, VKPMENGE1, VKPRESERV, VKPZUGET, VKPSA, VKPERL)"
                + " VALUES ('T1', 'TEST95', @p0, @p1, @p2, 30000, @p3, 5000, @p4, @p5)",
                strPos, Encoding.GetEncoding("gb2312").GetBytes(strFarbe), strWuterm, dReserv, strSa, strErl);
        }

        [Fact]
        public void LoadTableStructureAddsTheNineTablesEmptyAndKeepsExistingOnes()
        {
            DataSet dsTarget = new DataSet();
            // A table that already exists must come through with its own single column and nothing
            // added.
            DataTable dtKept = dsTarget.Tables.Add("GSCOLOR");
            dtKept.Columns.Add("OWN");

            dsTarget = NewData().LoadTableStructure(dsTarget);

            foreach (string strTable in new string[] { "WAFARBEN", "BSSATZ", "BASTKE", "BSFARB", "BASTGA", "WASTGA", "GSDAT", "GASTGA", "GSCOLOR" })
            {
                Assert.True(dsTarget.Tables.Contains(strTable), strTable);
                Assert.Empty(dsTarget.Tables[strTable].Rows);
            }
            // Nine means nothing beyond the listed tables is added.
            Assert.Equal(9, dsTarget.Tables.Count);
            Assert.Equal(new string[] { "ArtNum", "ArtVar", "ArtColor", "ColorDescription" }, ColumnNames(dsTarget.Tables["WAFARBEN"]));
            Assert.Equal(11, dsTarget.Tables["BASTGA"].Columns.Count);
            Assert.Equal("BAGFDZ", dsTarget.Tables["BASTGA"].Columns[0].ColumnName);
            Assert.NotEqual("BAGFDZ", dsTarget.Tables["BASTGA"].Columns[8].ColumnName);
            Assert.Equal(new string[] { "OWN" }, ColumnNames(dsTarget.Tables["GSCOLOR"]));
        }

        [Fact]
        public void QueryAsTheScreenJoinsItShowsOnlyOpenReservedLinesByRequestedDate()
        {
            // Leftover rows from an earlier failed run would change the count, so they are deleted
            // both before and in the finally block.
            Execute("DELETE FROM VKPOS WHERE VKPAUFLFD = 'TEST95'");
            try
            {
                // Of the five rows, 0003 (VKPSA "AJ"), 0004 (VKPERL "J") and 0005 (reserve 0) are
                // expected to drop out.
                InsertVKPOS("0001", "红色", "20261220", 12550, " ", " ");
                InsertVKPOS("0002", "蓝色", "20261210", 100, " ", " ");
                InsertVKPOS("0003", "红色", "20261201", 100, "AJ", " ");
                InsertVKPOS("0004", "红色", "20261201", 100, " ", "J");
                InsertVKPOS("0005", "红色", "20261201", 0, " ", " ");
                INTEXDataSet setUI = new INTEXDataSet();
                DataRow dwVKPOS = setUI.ABPOS.NewRow();
                // VKPRESERV is the only field set on the condition row.
                dwVKPOS["VKPRESERV"] = 0;

                setUI.Merge(NewData().BuildVKPOS(dwVKPOS));

                List<DataRow> rows = new List<DataRow>();
                // Other lines in VKPOS may also match the query, so only this test's rows are
                // counted.
                foreach (DataRow dr in setUI.VKPOS.Rows)
                {
                    if (dr["VKPAUFLFD"].ToString() == "TEST95")
                    {
                        rows.Add(dr);
                    }
                }
                Assert.Equal(2, rows.Count);
                // The expected order follows VKPWUTERM: 20261210 comes before 20261220.
                Assert.Equal("0002", rows[0]["VKPAUFPOS"]);
                Assert.Equal("0001", rows[1]["VKPAUFPOS"]);
                // The stored 12550, 30000 and 5000 come back divided by 100.
                Assert.Equal(125.5m, rows[1]["VKPRESERV"]);
                Assert.Equal(300m, rows[1]["VKPMENGE1"]);
                Assert.Equal(50m, rows[1]["VKPZUGET"]);
                Assert.Equal("红色", rows[1]["VKPFARBE"]);
                Assert.Equal("蓝色", rows[0]["VKPFARBE"]);
            }
            finally
            {
                Execute("DELETE FROM VKPOS WHERE VKPAUFLFD = 'TEST95'");
            }
        }

        [Fact]
        public void QueryWithoutTheServerReturnsAnEmptyDataSet()
        {
            VK02AV95Data m_Data = NewData();
            // Port 1 makes the connection fail. The test expects that failure to be caught and an
            // empty set with no tables returned.
            m_Data.proxy.ConnectionString = "Server=localhost;Port=1;Database=INTEX;User ID=intex;Password=intex";
            INTEXDataSet setUI = new INTEXDataSet();
            DataRow dwVKPOS = setUI.ABPOS.NewRow();
            dwVKPOS["VKPRESERV"] = 0;

            DataSet setResult = m_Data.BuildVKPOS(dwVKPOS);

            Assert.Empty(setResult.Tables);
        }

        /// <summary>
        /// The names keep column order, so the array comparisons above also check order.
        /// </summary>
        private static string[] ColumnNames(DataTable dtSource)
        {
            List<string> names = new List<string>();
            foreach (DataColumn dc in dtSource.Columns)
            {
                names.Add(dc.ColumnName);
            }
            return names.ToArray();
        }
    }
}
