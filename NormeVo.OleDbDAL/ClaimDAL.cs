/*
 * Marks one report row as claimed in a single UPDATE, writing the payout account details, the
 * client IP and the server time, and moving status from 0 to 1.
 */
using System;
using System.Data.OleDb;
using NormeVo.Models;
using System.Configuration;
using System.Web;

namespace NormeVo.OleDbDAL
{
    public static class ClaimDAL
    {
        public static int update(ClaimModel claim)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            // The status=0 guard lets a row be claimed at most once: a second call with the same
            // id and trade_id matches nothing and returns 0.
            string sql = "UPDATE fx_report SET outer_code=@outer_code, alipay=@alipay, alipay_name=@alipay_name, ip=@ip, claim_time=@claim_time, status=1 WHERE status=0 AND trade_id=@trade_id AND id=@id";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            // OleDb binds parameters by position, so these Adds must follow the order the
            // placeholders appear in the SQL.
            cmd.Parameters.Add("@outer_code", OleDbType.VarChar, 60).Value = claim.outer_code;
            cmd.Parameters.Add("@alipay", OleDbType.VarChar, 50).Value = claim.alipay;
            cmd.Parameters.Add("@alipay_name", OleDbType.VarChar, 128).Value = claim.alipay_name;
            cmd.Parameters.Add("@ip", OleDbType.VarChar, 32).Value = claim.ip;
            cmd.Parameters.Add("@claim_time", OleDbType.Date).Value = DateTime.Now;
            cmd.Parameters.Add("@trade_id", OleDbType.BigInt).Value = claim.trade_id;
            cmd.Parameters.Add("@id", OleDbType.BigInt).Value = claim.id;
            conn.Open();
            int count = cmd.ExecuteNonQuery();
            conn.Close();
            return count;
        }

    }
}
