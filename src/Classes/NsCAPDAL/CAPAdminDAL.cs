/*
 * Shared data access for every part of this class. Each call opens its own connection from the
 * CAPConnection setting. Command binds the values in order as p0, p1 and so on. GetDataSet and
 * ExecuteNonQuery run single calls, while InTransaction runs several commands on one connection
 * and commits only when the work reports "".
 */
using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    /// <summary>
    /// The program's data layer over PostgreSQL: each method serves the form its pages call.
    /// </summary>
    public partial class CAPAdminDAL
    {
        static string ConnectionString
        {
            // Read on every call; if the CAPConnection entry is missing, the indexer gives null
            // and this line throws.
            get { return ConfigurationManager.ConnectionStrings["CAPConnection"].ConnectionString; }
        }

        // Runs the query with its parameters (@p0, @p1 ... in order) and returns one table per statement.
        protected DataSet GetDataSet(string sql, params object[] values)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(ConnectionString))
            using (NpgsqlCommand cmd = Command(con, sql, values))
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd))
            {
                DataSet ds = new DataSet();
                // Fill opens and closes the connection itself and adds one table per result set,
                // so a multi-statement query yields Tables[0], Tables[1] and so on, in order.
                da.Fill(ds);
                return ds;
            }
        }

        protected int ExecuteNonQuery(string sql, params object[] values)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(ConnectionString))
            using (NpgsqlCommand cmd = Command(con, sql, values))
            {
                // Unlike Fill, ExecuteNonQuery needs the connection opened first.
                con.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        // Runs the work in one transaction and keeps it when the work answers "": else its answer, or the error's text.
        protected static string InTransaction(Func<NpgsqlConnection, string> work)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(ConnectionString))
                {
                    con.Open();
                    using (NpgsqlTransaction tran = con.BeginTransaction())
                    {
                        string message = work(con);
                        // Any other answer, or an exception, leaves the transaction uncommitted,
                        // and disposing it rolls the work back.
                        if (message == "")
                            tran.Commit();
                        return message;
                    }
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        protected static string InTransaction(Action<NpgsqlConnection> work)
        {
            // Adapts work that only signals failure by throwing, so finishing without an exception
            // commits.
            return InTransaction(delegate (NpgsqlConnection con) { work(con); return ""; });
        }

        static NpgsqlCommand Command(NpgsqlConnection con, string sql, object[] values)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, con);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        public DataSet GetUser(string userCode, string password)
        {
            // An empty table 0 means the code and password matched no user.
            return GetDataSet("select UserId, UserCode, UserName, LevelId from tblUsers where UserCode=@p0 and Password=@p1", userCode, password);
        }
    }
}
