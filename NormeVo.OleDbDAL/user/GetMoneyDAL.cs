/*
 * User-side withdrawal and claim data access over fx_getmoney and fx_report, where each method
 * opens its own Jet connection from the dbpath setting through the current HttpContext. fx_report
 * rows move through status values. update turns a row from 0 to 1 when a user claims it with a
 * matching trade id and row id. MoneyLeft sums fact_commission over a user's status 1 rows. Insert
 * records a withdrawal and moves those same rows to 2 in one transaction, and GetList reads back
 * the user's recent withdrawals for display.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Web;
using System.Configuration;
using NormeVo.Models;

namespace NormeVo.OleDbDAL.user //user表访问方法
{
    public static class GetMoneyDAL
    {
        /// <summary>
        /// Returns 1 only when the withdrawal row was written and at least one of this user's
        /// status 1 reports moved to 2; otherwise it returns 0. The amount comes from the caller
        /// and is not derived from the reports here.
        /// </summary>
        public static int Insert(int user_id, decimal money)
        {
            //构造辅助函数
            HttpContext context = HttpContext.Current;
            //读取辅助函数 从配置文件获取相应值
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            //构造数据库访问
            string connString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connString = string.Format(connString, context.Server.MapPath(dbpath));
            //新增
            OleDbConnection conn = new OleDbConnection(connString);
            // The three Add calls below must stay in user_id, money, get_time order, because OLE
            // DB binds parameters by position.
            string sql = "INSERT INTO fx_getmoney ([user_id], [money], get_time) VALUES (@user_id, @money, @get_time)";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@user_id", OleDbType.Integer).Value = user_id;
            cmd.Parameters.Add("@money", OleDbType.Decimal).Value = money;
            cmd.Parameters.Add("@get_time", OleDbType.Date).Value = DateTime.Now;
            conn.Open();
            //提现记录与订单状态在同一事务中写入；未提交时关闭连接即回滚
            OleDbTransaction tran = conn.BeginTransaction();
            int r;
            try
            {
                cmd.Transaction = tran;
                // The INSERT runs inside the transaction. Its count of 1 becomes the return value
                // unless the report update below affects no rows, in which case r is reset to 0
                // and nothing is committed.
                r = cmd.ExecuteNonQuery();
                //已领取
                sql = "UPDATE fx_report SET status=2 WHERE status=1 AND outer_code=@user_id";
                // A new command is needed because the first one's parameter list belongs to the
                // INSERT. It must be given the same transaction, since a command on a connection
                // with a pending local transaction has to be enlisted in it.
                cmd = new OleDbCommand(sql, conn);
                cmd.Transaction = tran;
                cmd.Parameters.Add("@user_id", OleDbType.Integer).Value = user_id;
                //没有可领取的订单（如同时的另一次提现已领取）时不记提现
                if (cmd.ExecuteNonQuery() > 0)
                    tran.Commit();
                else
                    r = 0;
            }
            finally
            {
                // Closing in finally also runs when either statement throws; no explicit Rollback
                // is issued.
                conn.Close();
            }
            //返回新增成功信息

            return r;
        }

        /// <summary>
        /// Sets the payout account, name, ip, claim time and status 1 only while the row is still
        /// status 0 and both trade_id and id match. A repeat claim of the same row, or a mismatched
        /// pair, updates nothing and returns 0.
        /// </summary>
        public static int update(ClaimModel claim)
        {
            //构造辅助函数
            HttpContext context = HttpContext.Current;
            //读取辅助函数 从配置文件获取相应值
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            //构造数据库访问
            string connString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connString = string.Format(connString, context.Server.MapPath(dbpath));
            //执行
            OleDbConnection conn = new OleDbConnection(connString);
            string updateString = "UPDATE fx_report SET alipay=@alipay, alipay_name=@alipay_name, ip=@ip, status=1, claim_time=@claim_time WHERE status=0 AND trade_id=@trade_id AND id=@id";
            OleDbCommand cmd = new OleDbCommand(updateString, conn);
            // The sizes 50, 128 and 32 are the declared parameter lengths. The Add order follows
            // the placeholders in the SQL because binding is positional.
            cmd.Parameters.Add("@alipay", OleDbType.VarChar, 50).Value = claim.alipay;
            cmd.Parameters.Add("@alipay_name", OleDbType.VarChar, 128).Value = claim.alipay_name;
            cmd.Parameters.Add("@ip", OleDbType.VarChar, 32).Value = claim.ip;
            cmd.Parameters.Add("@claim_time", OleDbType.Date).Value = DateTime.Now;
            cmd.Parameters.Add("@trade_id", OleDbType.BigInt).Value = claim.trade_id;
            cmd.Parameters.Add("@id", OleDbType.BigInt).Value = claim.id;
            conn.Open();
            int r = cmd.ExecuteNonQuery();
            conn.Close();
            //返回上述方法写入是否成功的判断
            return r;
        }

        /// <summary>
        /// Returns up to 200 of this user's withdrawals, highest id first. Only money, get_time and
        /// status are filled; other model fields keep their defaults.
        /// </summary>
        public static List<GetMoneyModel> GetList(int user_id)
        {
            //构造辅助函数
            HttpContext context = HttpContext.Current;
            //读取辅助函数 从配置文件获取相应值
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            //构造数据库访问
            string connString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connString = string.Format(connString, context.Server.MapPath(dbpath));
            //获取列表
            OleDbConnection conn = new OleDbConnection(connString);
            string selectSql = "SELECT TOP 200 * FROM fx_getmoney WHERE user_id=@user_id ORDER BY id DESC";
            OleDbCommand cmd = new OleDbCommand(selectSql, conn);
            cmd.Parameters.Add("@user_id", OleDbType.Integer).Value = user_id;
            List<GetMoneyModel> list = new List<GetMoneyModel>();
            conn.Open();
            OleDbDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                GetMoneyModel item = new GetMoneyModel();
                item.money = decimal.Parse(reader["money"].ToString());
                item.get_time = DateTime.Parse(reader["get_time"].ToString());
                item.status = int.Parse(reader["status"].ToString());
                list.Add(item);
            }
            reader.Close();
            conn.Close();
            //返回列表
            return list;
        }


        /// <summary>
        /// Sums this user's status 1 reports, which are claimed but not yet moved to 2 by Insert.
        /// </summary>
        public static decimal MoneyLeft(int user_id)
        {
            //构造辅助函数
            HttpContext context = HttpContext.Current;
            //读取辅助函数 从配置文件获取相应值
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            //构造数据库访问
            string connString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connString = string.Format(connString, context.Server.MapPath(dbpath));
            string selectString = "SELECT SUM(fact_commission) FROM fx_report WHERE status=1 AND outer_code=@user_id";
            OleDbConnection conn = new OleDbConnection(connString);
            OleDbCommand cmd = new OleDbCommand(selectString, conn);
            cmd.Parameters.Add("@user_id", OleDbType.Integer).Value = user_id;
            conn.Open();
            decimal r = 0;
            // When no rows match, SUM yields NULL and ExecuteScalar returns DBNull. Its ToString
            // is empty, so TryParse fails and r stays 0. For example, rows of 1.50 and 2.25 give
            // 3.75.
            decimal.TryParse(cmd.ExecuteScalar().ToString(), out r);
            conn.Close();
            return r;
        }
    }
}
