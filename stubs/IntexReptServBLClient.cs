// Stand-in for the report server and its client, which can't be had here: it runs the command's
// SQL as given on a local MariaDB in Oracle mode instead of sending it to the server.
using System.Data;
using System.Data.OracleClient;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace ReflectionStudio.Core.BL.Designers
{
    public class IntexReptServBLClient
    {
        public string ConnectionString = "Server=localhost;Database=INTEX;User ID=intex;Password=intex;CharacterSet=utf8mb4";

        public DataSet GetDataSet(OracleCommand orlCommand)
        {
            DataSet dsResult = new DataSet();
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                MySqlCommand command = new MySqlCommand("SET sql_mode=ORACLE", connection);
                command.ExecuteNonQuery();
                command.CommandText = Regex.Replace(orlCommand.CommandText, @":(\w+)", "@$1");
                foreach (OracleParameter parameter in orlCommand.Parameters)
                {
                    command.Parameters.AddWithValue("@" + parameter.ParameterName, parameter.Value);
                }
                new MySqlDataAdapter(command).Fill(dsResult);
            }
            return dsResult;
        }
    }
}
