/*
 * Admin-side data access for withdrawal records in fx_getmoney: it lists the newest rows, deletes
 * one row, or sets one row's status. Each method builds its own Jet OLE DB connection string from
 * the dbpath app setting, mapped to a physical file through the current request's Server.MapPath,
 * so every call needs a live HttpContext. A connection is opened and closed inside a single call,
 * and the methods share no state. Del and UpdateStatus return the affected row count.
 */
namespace NormeVo.OleDbDAL
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data.OleDb;
    using System.Web;
    using NormeVo.Models;

    /// <summary>
    /// 提现操作
    /// </summary>
    public static class GetMoneyDAL
    {
        /// <summary>
        /// 获取提现订单列表
        /// </summary>
        /// <returns>提现列表</returns>
        public static List<GetMoneyModel> GetList()
        {
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            // At most 200 rows come back, highest id first, so older records are never part of
            // this list.
            var sql = "SELECT TOP 200 * FROM fx_getmoney ORDER BY id DESC";
            var cmd = new OleDbCommand(sql, conn);
            var gets = new List<GetMoneyModel>();

            conn.Open();
            var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                var model = new GetMoneyModel();
                // Each column goes through ToString and then a parse. A NULL column becomes an
                // empty string, so the parse throws and the whole list call fails.
                model.id = int.Parse(reader["id"].ToString());
                model.user_id = int.Parse(reader["user_id"].ToString());
                model.money = decimal.Parse(reader["money"].ToString());
                model.get_time = DateTime.Parse(reader["get_time"].ToString());
                model.status = int.Parse(reader["status"].ToString());
                // report_ids is kept as raw text and is not parsed.
                model.report_ids = reader["report_ids"].ToString();
                
                gets.Add(model);
            }
            reader.Close();
            conn.Close();

            return gets;
        }

        /// <summary>
        /// 删除提现订单
        /// </summary>
        /// <param name="id">提现单编号</param>
        /// <returns>成功返回1，否则返回0</returns>
        public static int Del(int id)
        {
            int rows = 0;
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            var sql = "DELETE FROM fx_getmoney WHERE id=@id";
            var cmd = new OleDbCommand(sql, conn);
            
            // OLE DB binds parameters by position, so this single parameter fills the only
            // placeholder whatever it is named.
            cmd.Parameters.Add("@id", OleDbType.Integer).Value = id;
            
            conn.Open();
            // rows is the number of deleted rows, and it is 0 when no row has this id.
            rows = cmd.ExecuteNonQuery();
            conn.Close();

            return rows;
        }

        /// <summary>
        /// 修改状态
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="status">订单状态</param>
        /// <returns>是否成功</returns>
        public static int UpdateStatus(int id, int status)
        {
            int rows = 0;
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            var sql = "UPDATE fx_getmoney SET status=@status WHERE id=@id";
            var cmd = new OleDbCommand(sql, conn);
            
            // These are added in the same order as @status and @id appear in the SQL, because OLE
            // DB matches by position. Swapping the two lines would write the id into status and
            // the status into the WHERE clause.
            cmd.Parameters.Add("@status", OleDbType.TinyInt).Value = status;
            cmd.Parameters.Add("@id", OleDbType.Integer).Value = id;

            conn.Open();
            rows = cmd.ExecuteNonQuery();
            conn.Close();

            return rows;
        }
    }
}
