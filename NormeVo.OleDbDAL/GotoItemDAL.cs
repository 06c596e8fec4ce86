/*
 * Logs one purchase click: buy maps the dbpath setting through the current request to find the Jet
 * file, inserts the item id, mobile and server time into fx_buy_record, and returns the affected
 * row count.
 */
using System;
using System.Data.OleDb;
using NormeVo.Models;
using System.Configuration;
using System.Web;

namespace NormeVo.OleDbDAL
{
    /// <summary>
    /// Logs item purchase clicks into fx_buy_record.
    /// </summary>
    public static class GotoItemDAL
    {
        /// <summary>
        /// Inserts one click row and returns the affected-row count, 1 on success.
        /// </summary>
        public static int buy(long num_iid, string mobile)
        {
            HttpContext context = HttpContext.Current;
            // The time comes from the server clock at the start of the call, not from the caller.
            DateTime buy_time = DateTime.Now;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "INSERT INTO fx_buy_record (num_iid, mobile, buy_time) VALUES (@num_iid, @mobile, @buy_time)";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            // The three parameters follow the VALUES order, since OleDb binds them by position
            // rather than by name.
            cmd.Parameters.Add("@num_iid", OleDbType.BigInt).Value = num_iid;
            cmd.Parameters.Add("@mobile", OleDbType.VarChar, 20).Value = mobile;
            cmd.Parameters.Add("@buy_time", OleDbType.Date).Value = buy_time;
            conn.Open();
            int count = cmd.ExecuteNonQuery();
            conn.Close();
            return count;
        }
    }
}
