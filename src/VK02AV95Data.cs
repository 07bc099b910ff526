/*
 * Reads order position data and table layouts from Oracle through the Connect2Proxy call inherited
 * from BaseFunction. LoadTableStructure queues pairs of table name and schema-only query. It runs
 * each query for tables the target dataset lacks and imports the empty results to extend its
 * schema. GetVKPOS fetches open positions above a VKPRESERV threshold, passes three quantity
 * columns to DivideBy100 and re-decodes the VKPFARBE text. BuildVKPOS wraps GetVKPOS for the
 * window. Each query creates a new command on OracleDB, so OracleDB must be set before any call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Text;
using ReflectionStudio.Core.BL.Designers;
using ReflectionStudio.Core.Database;
using ReflectionStudio.Core.Events;
using Labs.Filtering;
using System.Windows.Controls;
namespace WPFExcelReport
{
    public class VK02AV95Data : BaseFunction
    {
        public VK02AV95Data()
        { }
        public DataSet LoadTableStructure(DataSet dsTarget)
        {

            try
            {
                // Entries go in as a name and then its SQL, and the loop below dequeues them two
                // at a time, so every name must be followed by exactly one query.
                TableQueue.Enqueue("WAFARBEN");
                // RowNum<1 matches no row, so each query returns only column definitions.
                TableQueue.Enqueue("SELECT WAFART as ArtNum," +
                                "\tWAFVAR as ArtVar," +
                               "\t WAFZUSATZ as ArtColor,"
                                + "WAFBEZ as ColorDescription " +
                                " FROM INTEX.WAFARBEN" +
                                " WHERE RowNum<1");

                
                
                TableQueue.Enqueue("BSSATZ");
                TableQueue.Enqueue("SELECT  BSKART,BSFDZ,BSSRFNR,BSFAKTOR "
                                     + "FROM INTEX.BSSATZ WHERE RowNum<1");

                TableQueue.Enqueue("BASTKE");
                TableQueue.Enqueue("SELECT BAKART,BAKVAR,BAKFARBE,BAKKART,BAKKVAR,BAKKFARBE,BAKPATT,BAKPOS,BAKANZ,BAKABF "
                                   + "FROM INTEX.BASTKE WHERE RowNum<1");
                
                TableQueue.Enqueue("BSFARB");
                TableQueue.Enqueue("SELECT  BSFKART,BSFKVAR,BSFKFARBE ,BSFBEZ "
                                   + "FROM INTEX.BSFARB WHERE RowNum<1");


                TableQueue.Enqueue("BASTGA");
                TableQueue.Enqueue("SELECT BAGFDZ,BAGART,BAGVAR,BAGFARBE,BAGPOS,BAGGART,BAGGVAR,BAGGFARBE,BAGFDZ,BAGKGNET,BAGKGBRUT "
                                   + "FROM INTEX.BASTGA WHERE RowNum<1");

                TableQueue.Enqueue("WASTGA");
                TableQueue.Enqueue("SELECT  WAGART,WAGVAR,WAGWCOL,WAGPSA,WAGPOS,WAGGART,WAGGVAR,WAGGFARBE,WAGFDZ,WAGKGNET,WAGKGBRUT,WAGEAFAKTOR,WAGBEM "
                                   + "FROM INTEX.WASTGA WHERE RowNum<1");

                TableQueue.Enqueue("GSDAT");
                TableQueue.Enqueue("SELECT  GSART ,GSVAR ,GSMAT ,GSNUMART ,GSGARNNR ,GSFACH ,GSRECHNUM ,GSRECHNR "
                                   + "FROM INTEX.GSDAT WHERE RowNum<1");

                TableQueue.Enqueue("GASTGA");
                TableQueue.Enqueue("SELECT GAGART,GAGVAR,GAGFARBE,GAGPOS,GAGGART,GAGGVAR,GAGGFARBE,GAGKGNET,GAGKGBRUT " +
                                   "FROM INTEX.GASTGA Where RowNum<1");


                TableQueue.Enqueue("GSCOLOR");
                TableQueue.Enqueue("SELECT GSCART,GSCVAR,GSCFARBE,GSCBEZ FROM INTEX.GSCOLOR WHERE RowNum<1");

                while (this.TableQueue.Count > 0)
                {
                    string strTableInSet = TableQueue.Dequeue() as string;
                    string strSql = TableQueue.Dequeue() as string;

                    // Both entries of the pair are already dequeued, so skipping a table that is
                    // already present keeps the pairing intact.
                    if (!dsTarget.Tables.Contains(strTableInSet))
                    {
                        this.orlReadCommand = this.OracleDB.CreateCommand();
                        orlReadCommand.CommandText = strSql;
                        dsResult = Connect2Proxy(orlReadCommand);

                        if (dsResult.Tables.Count > 0)
                        {
                            // Only the first result table is renamed. Any further tables keep the
                            // names Connect2Proxy gave them and are imported unchanged.
                            dsResult.Tables[0].TableName = strTableInSet;
                        }

                        #region Import Data Tables into Schema
                        //dsResult 包含的表数量大于1，如BAUM
                        foreach (DataTable dt in dsResult.Tables)
                        {
                            dsTarget = this.ImportDataTable(dsTarget, dt);
                        }
                        #endregion
                    }
                  
                } // while 
               
            }
            catch (Exception ex)
            {
                // An exception ends the loop. It is logged, and the dataset is returned with the
                // tables imported before it.
                Tracer.Error(ex.StackTrace, ex);

            }
            return dsTarget;
        }

        public VK02AV95Data(Dictionary<string, object> DicGlobalPara)
            : base(DicGlobalPara)
        {

        }
        public DataSet GetVKPOS(DataRow dwVKPOS)
        {

            try
            {
                setReturn = new DataSet();
                this.orlReadCommand = this.OracleDB.CreateCommand();

                // Oracle applies ROWNUM before DISTINCT and ORDER BY, so up to 999 matching rows
                // are picked first and only those are sorted by VKPWUTERM.
                orlReadCommand.CommandText = "SELECT DISTINCT VKPAUFKRS,VKPAUFLFD,VKPAUFPOS,VKPKUNDNR,VKPPOSTYP,VKPART,VKPFARBE,VKPWUTERM,VKPMENGE1,VKPRESERV,VKPZUGET,VKPMEEH,VKPNEUBEN,VKPNEUDAT " +
                                              " FROM INTEX.VKPOS WHERE ROWNUM<1000 AND VKPSA<>'AJ' AND VKPERL=' '" +
                                              " and VKPRESERV>:VKPRESERV"+
                                              " ORDER BY VKPWUTERM";

                // The threshold is bound as text from the caller's row and compared against
                // VKPRESERV in SQL. The query button passes 0.
                orlReadCommand.Parameters.Add("VKPRESERV", OracleType.NVarChar).Value = dwVKPOS["VKPRESERV"].ToString();


                setResult = Connect2Proxy(orlReadCommand);

                if (setResult.Tables.Count > 0)
                {
                    tableResult = setResult.Tables[0];
                    tableResult.TableName = "VKPOS";
                    Queue divideByQueue = new Queue();
                    // This queue lists the columns handed to DivideBy100, so another quantity
                    // column is added to that treatment here.
                    divideByQueue.Enqueue("VKPMENGE1");
                    divideByQueue.Enqueue("VKPRESERV");
                    divideByQueue.Enqueue("VKPZUGET");
                    DivideBy100(tableResult,  divideByQueue);

                }

                foreach (DataRow dr in tableResult.Rows)
                {
                    // The column arrives holding GB2312 bytes read as single Latin-1 characters.
                    // Encoding back with ISO-8859-1 recovers one raw byte per character, and
                    // decoding those bytes as GB2312 gives the real text.
                    byte[] b = Encoding.GetEncoding("ISO-8859-1").GetBytes(dr["VKPFARBE"].ToString().Trim());
                    string value = Encoding.GetEncoding("gb2312").GetString(b);
                    dr["VKPFARBE"] = value;
                }
                // The corrected VKPOS table is merged into the returned set. On failure the
                // exception is logged, and the set is returned as far as it was built.
                setReturn.Merge(setResult);
                

            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
            return setReturn;
        }

        public DataSet BuildVKPOS(DataRow dwVKPOS)
        {
            try
            {
                // Returns the dataset GetVKPOS produces. Exceptions are logged rather than thrown,
                // so the caller gets a dataset instead of an exception.
                setReturn = new DataSet();
                setResult = GetVKPOS(dwVKPOS);
                setReturn.Merge(setResult);
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
            return setReturn; 
        
        }
    }
}
