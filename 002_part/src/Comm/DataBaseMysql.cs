/*
 * Wraps one MySQL connection per instance. An open method builds the connection from a connection
 * string, the query methods fill a new DataTable through a data adapter, the write methods run a
 * statement inside a transaction and commit it, and Close ends the connection. The public fields
 * hold the state of the latest call, so each call overwrites the SQL text, adapter and table left
 * by the one before. Except in Open() and Close(), failures are rethrown as a new exception whose
 * message starts with a numeric code and a colon.
 */
namespace 抖音弹幕姬.Comm
{
    using MySql.Data.MySqlClient;
    using System;
    using System.Data;

    public class DataBaseMysql
    {
        /// <summary>
        /// Starts out with no connection string; each open method replaces it with a new
        /// connection.
        /// </summary>
        public MySqlConnection sqlCon = new MySqlConnection();
        public MySqlCommand sqlCom = new MySqlCommand();
        public MySqlTransaction sqlTransaction = null;
        /// <summary>
        /// Holds the table from the last query, or the caller's own table object after UpdateTable,
        /// not a copy of it.
        /// </summary>
        public DataTable dt = new DataTable();
        public string sql;
        public MySqlDataAdapter sqlDA;
        public string ConnectionStr = null;

        public bool Open()
        {
            // Unlike the other open methods, a failure here returns false instead of throwing, so
            // a caller that ignores the result carries on with a closed connection.
            this.sqlCon = new MySqlConnection(MyVar.DataBaseString);
            try
            {
                this.sqlCon.Open();
                return true;
            }
            catch (Exception exception)
            {
                Console.WriteLine("DataBaseMysql Open()" + exception.Message);
                return false;
            }
        }

        public bool OpenCom()
        {
            // Uses its own connection string, the setting ComDataBaseString, instead of
            // MyVar.DataBaseString.
            this.sqlCon = new MySqlConnection(MyVar.ComDataBaseString);
            try
            {
                this.sqlCon.Open();
                return true;
            }
            catch (Exception exception)
            {
                Console.WriteLine("DataBaseMysql OpenCom()" + exception.Message);
                throw new Exception("1001:" + exception.Message);
            }
        }

        /// <summary>
        /// Opens the given MySQL connection string, or MyVar.DataBaseString when it is null; a bad
        /// string or a failed open is rethrown as "1001:".
        /// </summary>
        public bool Open(string conn)
        {
            this.ConnectionStr = conn;
            try
            {
                if (this.ConnectionStr == null)
                {
                    this.sqlCon = new MySqlConnection(MyVar.DataBaseString);
                }
                else
                {
                    this.sqlCon = new MySqlConnection(this.ConnectionStr);
                }
                this.sqlCon.Open();
                return true;
            }
            catch (Exception exception)
            {
                Console.WriteLine("DataBaseMysql Open(string conn)" + exception.Message);
                throw new Exception("1001:" + exception.Message);
            }
        }

        public void Close()
        {
            try
            {
                // Errors are only logged, so Close can follow a failed open without throwing.
                this.sqlCon.Close();
            }
            catch (Exception exception)
            {
                Console.WriteLine("DataBaseMysql Close()" + exception.Message);
            }
        }

        public DataTable Query(string sqlstr)
        {
            // A new table each time, so a query never shares rows or columns with an earlier one.
            this.dt = new DataTable();
            try
            {
                this.sql = sqlstr;
                // Fill opens a closed connection itself and closes it again afterwards, so a query
                // needs only a connection string in sqlCon, not an open call.
                this.sqlDA = new MySqlDataAdapter(this.sql, this.sqlCon);
                // The builder is created only so that it registers with the adapter, which is why
                // no reference to it is kept.
                new MySqlCommandBuilder(this.sqlDA);
                this.sqlDA.Fill(this.dt);
            }
            catch (Exception exception)
            {
                Console.WriteLine("DataBaseMysql Query()" + sqlstr + " " + exception.Message);
                // Callers get only the message with the 1010 prefix; the SQL text appears only in
                // the console log.
                throw new Exception("1010:" + exception.Message);
            }
            return this.dt;
        }

        public int DoSql(string sqlstr)
        {
            try
            {
                this.sql = sqlstr;
                // BeginTransaction needs an open connection, so an open method must have succeeded
                // first; otherwise the failure comes back as 1004.
                this.sqlTransaction = this.sqlCon.BeginTransaction();
                this.sqlCom.Transaction = this.sqlTransaction;
                this.sqlCom = new MySqlCommand(this.sql, this.sqlCon);
                this.sqlDA = new MySqlDataAdapter(this.sql, this.sqlCon);
                // A failure here is rolled back and rethrown as "1004:".
                int num = this.sqlCom.ExecuteNonQuery();
                // Each call commits its own statement, so several DoSql calls cannot be rolled
                // back together.
                this.sqlTransaction.Commit();
                return num;
            }
            catch (Exception exception)
            {
                Console.WriteLine("DataBaseMysql DoSql()" + sqlstr + " " + exception.Message);
                // Rollback is attempted only while the connection is still open. The original
                // error message is what gets rethrown.
                if (this.sqlCon.State == ConnectionState.Open)
                    this.sqlTransaction?.Rollback();
                throw new Exception("1004:" + exception.Message);
            }
        }

        public long DoInsert(string sqlstr)
        {
            try
            {
                this.sql = sqlstr;
                this.sqlTransaction = this.sqlCon.BeginTransaction();
                this.sqlCom.Transaction = this.sqlTransaction;
                this.sqlCom = new MySqlCommand(this.sql, this.sqlCon);
                this.sqlDA = new MySqlDataAdapter(this.sql, this.sqlCon);
                int num = this.sqlCom.ExecuteNonQuery();
                this.sqlTransaction.Commit();
                // This is the AUTO_INCREMENT value the insert generated. If the table's next id is
                // 42, a one-row insert returns 42, and the row count above is discarded.
                return this.sqlCom.LastInsertedId;
            }
            catch (Exception exception)
            {
                Console.WriteLine("DataBaseMysql DoInsert()" + sqlstr + " " + exception.Message);
                if (this.sqlCon.State == ConnectionState.Open)
                    this.sqlTransaction?.Rollback();
                throw new Exception("1004:" + exception.Message);
            }
        }

        public DataTable Query(string tableName, string rowid, string value)
        {
            try
            {
                this.dt = new DataTable();
                this.sql = "select * from `" + tableName + "` where " + rowid + "=@value";
                this.sqlDA = new MySqlDataAdapter(this.sql, this.sqlCon);
                this.sqlDA.SelectCommand.Parameters.AddWithValue("@value", value);
                new MySqlCommandBuilder(this.sqlDA);
                this.sqlDA.Fill(this.dt);
            }
            catch (Exception exception)
            {
                Console.WriteLine("DataBaseMysql  Query(string tableName, string rowid, string value) " + exception.Message);
                throw new Exception("1011:" + exception.Message);
            }
            return this.dt;
        }

        /// <summary>
        /// Matches rows on the two fixed columns jh and csrq, both bound as string parameters;
        /// nothing is logged before the 1012 rethrow.
        /// </summary>
        public DataTable QueryRiq(string tableName, string jh, string rq)
        {
            try
            {
                this.dt = new DataTable();
                this.sql = "select * from `" + tableName + "` where jh=@jh and csrq=@rq";
                this.sqlDA = new MySqlDataAdapter(this.sql, this.sqlCon);
                this.sqlDA.SelectCommand.Parameters.AddWithValue("@jh", jh);
                this.sqlDA.SelectCommand.Parameters.AddWithValue("@rq", rq);
                new MySqlCommandBuilder(this.sqlDA);
                this.sqlDA.Fill(this.dt);
            }
            catch (Exception exception)
            {
                throw new Exception("1012:" + exception.Message);
            }
            return this.dt;
        }

        /// <summary>
        /// Writes the pending changes in table back to the database. The builder derives INSERT,
        /// UPDATE and DELETE commands from sqlstring, which must select from a single table and
        /// include its primary key. Update then applies each added, modified or deleted row and
        /// returns the number written, which is 0 when nothing changed.
        /// </summary>
        public int UpdateTable(DataTable table, string sqlstring)
        {
            int num = 0;
            try
            {
                this.sql = sqlstring;
                this.dt = table;
                this.sqlDA = new MySqlDataAdapter(this.sql, this.sqlCon);
                new MySqlCommandBuilder(this.sqlDA);
                num = this.sqlDA.Update(this.dt);
            }
            catch (Exception exception)
            {
                throw new Exception("1013:" + exception.Message);
            }
            return num;
        }
    }
}
