/*
 * Keeps two tables in one set. ABPOS is a typed table whose columns are all strings and which
 * callers fill row by row. VKPOS starts with no columns, so its schema and rows come from whatever
 * query result is merged into the set.
 */
using System.Data;

namespace ReflectionStudio.Core.Database
{
    /// <summary>
    /// The screens' data set: ABPOS holds the planning lines the reports write, VKPOS takes its
    /// columns from the query results merged into the set.
    /// </summary>
    public class INTEXDataSet : DataSet
    {
        private ABPOSDataTable tableABPOS = new ABPOSDataTable();
        /// <summary>
        /// VKPOS has no columns here, and DataSet.Merge adds missing ones by default. Until
        /// something is merged, reading a VKPOS column by name throws.
        /// </summary>
        private DataTable tableVKPOS = new DataTable("VKPOS");

        public INTEXDataSet()
        {
            this.DataSetName = "INTEXDataSet";
            this.Tables.Add(tableABPOS);
            this.Tables.Add(tableVKPOS);
        }

        public ABPOSDataTable ABPOS
        {
            get { return tableABPOS; }
        }

        public DataTable VKPOS
        {
            get { return tableVKPOS; }
        }

        public class ABPOSDataTable : TypedTableBase<ABPOSRow>
        {
            public ABPOSDataTable()
            {
                this.TableName = "ABPOS";
                // All 31 columns hold strings. A number stored here, such as 0 in VKPRESERV, is
                // kept as the text "0".
                foreach (string strColumn in new string[] { "VKPAUFKRS", "VKPAUFLFD", "VKPAUFPOS", "KDKUNDNA", "VKPMENGE1",
                    "STDBATCHNO", "VKPWUTERM", "ABPLIEFDAT", "WBAUFKRS", "WBAUFLFD", "WBAUFPOS", "GREEDNO", "GWEFTDEN",
                    "SPRODUCER", "GPRODUCER", "SBEAMNO", "SBEAMLENG", "FFINISH", "GLOOMNUM", "GSTARTDATE", "SENDDATE",
                    "SIZEBATCHNO", "ABPART", "ABPVAR", "ABPFARBE", "ABPAUFKRS", "ABPAUFLFD", "ABPAUFPOS", "REMARK",
                    "GWEFTINFO", "VKPRESERV" })
                {
                    this.Columns.Add(strColumn, typeof(string));
                }
            }

            /// <summary>
            /// NewRow and Rows.Add rely on this override and GetRowType agreeing, so both must name
            /// ABPOSRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ABPOSRow(builder);
            }

            protected override System.Type GetRowType()
            {
                return typeof(ABPOSRow);
            }
        }

        public class ABPOSRow : DataRow
        {
            /// <summary>
            /// The constructor is internal, so callers get rows through ABPOS.NewRow rather than
            /// constructing them.
            /// </summary>
            internal ABPOSRow(DataRowBuilder rb)
                : base(rb)
            {
            }
        }
    }
}
