/*
 * Reads up to 200 report rows linked to one user, newest payment first, and maps each into a
 * ReportModel.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using NormeVo.Models;
using System.Configuration;
using System.Web;

namespace NormeVo.OleDbDAL.user
{
    public static class MyOrderDAL
    {
        /// <summary>
        /// 根据UserId返回最近的订单列表
        /// </summary>
        /// <param name="user_id"></param> 用户ID
        /// <returns></returns>
        public static List<ReportModel> GetList(int user_id)
        {

            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            // The user id is matched against outer_code, the column ClaimDAL.update fills when a
            // row is claimed; id DESC orders rows that share a pay_time.
            string sql = "SELECT TOP 200 * FROM fx_report WHERE outer_code=@user_id ORDER BY pay_time DESC, id DESC";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@user_id", OleDbType.Integer).Value = user_id;
            List<ReportModel> list = new List<ReportModel> { };
            conn.Open();
            OleDbDataReader dr = cmd.ExecuteReader();
            // Each row is parsed through its string form, so a null pay_time, price or commission
            // makes the Parse call throw and aborts the whole list.
            while (dr.Read())
            {
                ReportModel item = new ReportModel();
                item.id = long.Parse(dr["id"].ToString());
                item.pay_time = DateTime.Parse(dr["pay_time"].ToString());
                item.num_iid = long.Parse(dr["num_iid"].ToString());
                item.item_title = dr["item_title"].ToString();
                item.pay_price = decimal.Parse(dr["pay_price"].ToString());
                item.fact_commission = decimal.Parse(dr["fact_commission"].ToString());
                item.status = int.Parse(dr["status"].ToString());
                list.Add(item);
            }
            dr.Close();
            conn.Close();
            // A user with no rows gets an empty list, not null.
            return list;
        }
    }
}
