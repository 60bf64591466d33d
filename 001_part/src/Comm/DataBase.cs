using System.Data;
using MySql.Data.MySqlClient;

namespace 抖音倒计时.Comm
{
    public static class DataBase
    {
        /// <summary>
        /// Runs the SQL on MyVar.DataBaseString and returns the table it gives.
        /// </summary>
        public static DataTable Query(string sql)
        {
            DataTable dataTable = new DataTable();
            using (MySqlConnection connection = new MySqlConnection(MyVar.DataBaseString))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(sql, connection))
            {
                adapter.Fill(dataTable);
            }
            return dataTable;
        }
    }
}
