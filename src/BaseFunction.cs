/*
 * Holds what the data classes share: a connection and a proxy read from the host's parameter
 * dictionary, a call that turns a command into a data set through the proxy, a merge helper and a
 * column scaler. The parameterless constructor leaves OracleDB and proxy null, so both must be
 * assigned before Connect2Proxy is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using ReflectionStudio.Core.BL.Designers;

namespace WPFExcelReport
{
    /// <summary>
    /// The base of the data classes: the connection that makes the commands, the proxy that runs
    /// them, and the Excel agent that the screen hands to its report.
    /// </summary>
    public class BaseFunction
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public OracleCommand orlReadCommand;
        public DataSet dsResult;
        public DataSet setReturn;
        public DataSet setResult;
        public DataTable tableResult;
        public Queue TableQueue = new Queue();
        /// <summary>
        /// Each instance builds its own agent, which a screen can pass to a report.
        /// </summary>
        public ExcelAgent exAgent = new ExcelAgent();

        public BaseFunction()
        {
        }

        /// <summary>
        /// A missing "OracleDB" or "proxy" key throws KeyNotFoundException, and a value of another
        /// type throws InvalidCastException.
        /// </summary>
        public BaseFunction(Dictionary<string, object> DicGlobalPara)
        {
            OracleDB = (OracleConnection)DicGlobalPara["OracleDB"];
            proxy = (IntexReptServBLClient)DicGlobalPara["proxy"];
        }

        public DataSet Connect2Proxy(OracleCommand orlCommand)
        {
            return proxy.GetDataSet(orlCommand);
        }

        public DataSet ImportDataTable(DataSet dsTarget, DataTable dtSource)
        {
            // Merge adds any table and columns the target lacks. The same set object is returned,
            // not a copy.
            dsTarget.Merge(dtSource);
            return dsTarget;
        }

        /// <summary>
        /// Scales the named columns in place for every row, so 12550 becomes 125.5. The queue is
        /// only enumerated, not dequeued, so it can be reused. A DBNull cell makes
        /// Convert.ToDecimal throw.
        /// </summary>
        public void DivideBy100(DataTable dtTarget, Queue queColumns)
        {
            foreach (DataRow dr in dtTarget.Rows)
            {
                foreach (string strColumn in queColumns)
                {
                    dr[strColumn] = Convert.ToDecimal(dr[strColumn]) / 100;
                }
            }
        }
    }
}
