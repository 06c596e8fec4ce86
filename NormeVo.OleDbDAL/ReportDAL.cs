/*
 * Stores and reads cashback orders in the fx_report table, and keeps a monitor timestamp in
 * fx_task, using the same Jet database file found through the dbpath setting. Each method opens
 * its own connection, runs one statement and closes the connection, so calls share no state except
 * the database itself. CheckExist reports how many rows already carry a given trade_id; insert
 * does not check this itself. UpdateStatus and Del change a single row chosen by id. GetDetails
 * and GetList map rows back into ReportModel objects, and GetList fills fewer fields than
 * GetDetails.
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
    /// 返现数据访问层
    /// </summary>
    public static class ReportDAL
    {
        /// <summary>
        /// 更新监控时间
        /// </summary>
        /// <returns>是否成功</returns>
        public static int UpdateTask()
        {
            int rows = 0;
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            // The statement has no WHERE clause, so every row of fx_task receives the current time
            // in minitor_time.
            var sql = "UPDATE fx_task SET minitor_time=@now";
            var cmd = new OleDbCommand(sql, conn);
            
            // DateTime.Now is the server's local time, not UTC.
            cmd.Parameters.Add("@now", OleDbType.Date).Value = DateTime.Now;

            conn.Open();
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
            // status comes before id in the SQL, so its parameter must be added first, because
            // OleDb binds parameters by position.
            var sql = "UPDATE fx_report SET status=@status WHERE id=@id";
            var cmd = new OleDbCommand(sql, conn);
            
            cmd.Parameters.Add("@status", OleDbType.TinyInt).Value = status;
            cmd.Parameters.Add("@id", OleDbType.Integer).Value = id;

            conn.Open();
            // The result is 1 when a row with this id exists and 0 when none does.
            rows = cmd.ExecuteNonQuery();
            conn.Close();

            return rows;
        }

        /// <summary>
        /// 删除返现订单
        /// </summary>
        /// <param name="id">返现单编号</param>
        /// <returns>成功返回1，否则返回0</returns>
        public static int Del(int id)
        {
            int rows = 0;
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            // Removes only the row with this id; an unknown id deletes nothing and the method
            // returns 0.
            var sql = "DELETE FROM fx_report WHERE id=@id";
            var cmd = new OleDbCommand(sql, conn);
            
            cmd.Parameters.Add("@id", OleDbType.Integer).Value = id;
            
            conn.Open();
            rows = cmd.ExecuteNonQuery();
            conn.Close();

            return rows;
        }

        /// <summary>
        /// 检查订单是否已经存在
        /// </summary>
        /// <param name="trade_id">订单编号</param>
        /// <returns>订单是否存在的数量</returns>
        public static int CheckExist(long trade_id)
        {
            int exist = 0;
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            // COUNT(1) always yields exactly one row, so the scalar is the number of rows already
            // holding this trade_id: for example, 0 for a new order and 1 after one insert.
            var sql = "SELECT COUNT(1) FROM fx_report WHERE trade_id=@trade_id";
            var cmd = new OleDbCommand(sql, conn);
            
            cmd.Parameters.Add("@trade_id", OleDbType.BigInt).Value = trade_id;

            conn.Open();
            // If the scalar cannot be read as an int, TryParse leaves exist at 0.
            int.TryParse(cmd.ExecuteScalar().ToString(), out exist);
            conn.Close();

            return exist;
        }

        /// <summary>
        /// 增加返现单
        /// </summary>
        /// <param name="report">返现单</param>
        /// <returns>成功返回1，否则返回0</returns>
        public static int insert(ReportModel report)
        {
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            // id, bonus_percentage and bonus are not in the column list, so this statement gives
            // them no value.
            var sql = "INSERT INTO fx_report (status, outer_code, trade_id, pay_time, pay_price, num_iid, item_title, item_num, category_id, category_name, shop_title, commission_rate, commission, fact_commission_rate, fact_commission, seller_nick) ";
            sql += "VALUES (@status, @outer_code, @trade_id, @pay_time, @pay_price, @num_iid, @item_title, @item_num, @category_id, @category_name, @shop_title, @commission_rate, @commission, @fact_commission_rate, @fact_commission, @seller_nick)";
            var cmd = new OleDbCommand(sql, conn);
            
            // There are sixteen parameters, added in exactly the order of the VALUES list, because
            // OleDb binds them by position rather than by name.
            cmd.Parameters.Add("@status", OleDbType.TinyInt).Value = report.status;
            // A null or empty outer_code is sent as an empty string, so this parameter always
            // carries a value.
            cmd.Parameters.Add("@outer_code", OleDbType.VarChar, 60).Value = string.IsNullOrEmpty(report.outer_code) ? "" : report.outer_code;
            cmd.Parameters.Add("@trade_id", OleDbType.BigInt).Value = report.trade_id;
            cmd.Parameters.Add("@pay_time", OleDbType.Date).Value = report.pay_time;
            cmd.Parameters.Add("@pay_price", OleDbType.Decimal).Value = report.pay_price;
            cmd.Parameters.Add("@num_iid", OleDbType.BigInt).Value = report.num_iid;
            // item_title, shop_title and seller_nick are passed as they are, with no null-to-empty
            // substitution like the one used for outer_code and category_name.
            cmd.Parameters.Add("@item_title", OleDbType.VarChar, 60).Value = report.item_title;
            cmd.Parameters.Add("@item_num", OleDbType.BigInt).Value = report.item_num;
            cmd.Parameters.Add("@category_id", OleDbType.BigInt).Value = report.category_id;
            cmd.Parameters.Add("@category_name", OleDbType.VarChar, 60).Value = string.IsNullOrEmpty(report.category_name) ? "" : report.category_name;
            cmd.Parameters.Add("@shop_title", OleDbType.VarChar, 60).Value = report.shop_title;
            cmd.Parameters.Add("@commission_rate", OleDbType.Decimal).Value = report.commission_rate;
            cmd.Parameters.Add("@commission", OleDbType.Decimal).Value = report.commission;
            cmd.Parameters.Add("@fact_commission_rate", OleDbType.Decimal).Value = report.fact_commission_rate;
            cmd.Parameters.Add("@fact_commission", OleDbType.Decimal).Value = report.fact_commission;
            cmd.Parameters.Add("@seller_nick", OleDbType.VarChar, 60).Value = report.seller_nick;
            
            conn.Open();
            // The result is 1 when the row is inserted; a database error surfaces as an exception
            // from ExecuteNonQuery.
            var rows = cmd.ExecuteNonQuery();
            conn.Close();

            return rows;
        }

        /// <summary>
        /// 获取明细
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>返现明细对象</returns>
        public static ReportModel GetDetails(int id)
        {
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            var sql = "SELECT * FROM fx_report WHERE id=@id";
            var cmd = new OleDbCommand(sql, conn);
            
            cmd.Parameters.Add("@id", OleDbType.Integer).Value = id;

            var report = new ReportModel();
            conn.Open();
            var reader = cmd.ExecuteReader();
            // If no row has this id, the returned model keeps its default values.
            if (reader.Read())
            {
                // Every numeric and date column is parsed from its string form, using the current
                // culture. A null cell in any of them, including bonus and bonus_percentage,
                // becomes an empty string and makes Parse throw.
                report.id = long.Parse(reader["id"].ToString());
                report.trade_id = long.Parse(reader["trade_id"].ToString());
                report.pay_time = DateTime.Parse(reader["pay_time"].ToString());
                report.num_iid = long.Parse(reader["num_iid"].ToString());
                report.outer_code = reader["outer_code"].ToString();
                report.item_title = reader["item_title"].ToString();
                report.category_name = reader["category_name"].ToString();
                report.seller_nick = reader["seller_nick"].ToString();
                report.shop_title = reader["shop_title"].ToString();
                report.pay_price = decimal.Parse(reader["pay_price"].ToString());
                report.item_num = int.Parse(reader["item_num"].ToString());
                report.commission_rate = decimal.Parse(reader["commission_rate"].ToString());
                report.commission = decimal.Parse(reader["commission"].ToString());
                report.fact_commission_rate = decimal.Parse(reader["fact_commission_rate"].ToString());
                report.fact_commission = decimal.Parse(reader["fact_commission"].ToString());
                report.bonus_percentage = decimal.Parse(reader["bonus_percentage"].ToString());
                report.bonus = decimal.Parse(reader["bonus"].ToString());
                report.status = int.Parse(reader["status"].ToString());
            }
            reader.Close();
            conn.Close();

            return report;
        }
        
        /// <summary>
        /// 获取返现列表
        /// </summary>
        /// <returns>返现订单列表</returns>
        public static List<ReportModel> GetList()
        {
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            // Returns the newest 200 orders by pay_time, and id DESC breaks ties between orders
            // with the same pay_time.
            var sql = "SELECT TOP 200 * FROM fx_report ORDER BY pay_time DESC, id DESC";
            var cmd = new OleDbCommand(sql, conn);
            // An empty table produces an empty list, never null.
            var reports = new List<ReportModel>();

            conn.Open();
            var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                // List items get fewer fields than GetDetails sets. outer_code, category_name,
                // seller_nick, commission, commission_rate and fact_commission_rate are left at
                // their defaults here.
                var report = new ReportModel();
                report.id = long.Parse(reader["id"].ToString());
                report.trade_id = long.Parse(reader["trade_id"].ToString());
                report.pay_time = DateTime.Parse(reader["pay_time"].ToString());
                report.num_iid = long.Parse(reader["num_iid"].ToString());
                report.item_title = reader["item_title"].ToString();
                report.shop_title = reader["shop_title"].ToString();
                report.pay_price = decimal.Parse(reader["pay_price"].ToString());
                report.item_num = int.Parse(reader["item_num"].ToString());
                report.fact_commission = decimal.Parse(reader["fact_commission"].ToString());
                report.bonus_percentage = decimal.Parse(reader["bonus_percentage"].ToString());
                report.bonus = decimal.Parse(reader["bonus"].ToString());
                report.status = int.Parse(reader["status"].ToString());
                reports.Add(report);
            }
            reader.Close();
            conn.Close();

            return reports;
        }
    }
}
