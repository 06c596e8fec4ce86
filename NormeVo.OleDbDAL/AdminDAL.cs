/*
 * Looks up an admin account in the Jet database by login name and password and returns a UserModel
 * holding only its id and last login IP. The database path comes from the dbpath app setting,
 * mapped to a physical path through the current request, so the call needs a live HttpContext.
 */
using System;
using System.Data.OleDb;
using System.Configuration;
using NormeVo.Models;
using System.Security.Cryptography;
using System.Web;

namespace NormeVo.OleDbDAL
{
    public static class AdminDAL
    {
        public static UserModel CheckLogin(string uid, string pwd)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "SELECT id, login_ip FROM fx_user WHERE is_admin=1 AND uid=@uid AND pwd=@pwd";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = uid;
            cmd.Parameters.Add("@pwd", OleDbType.Char, 32).Value = pwd;
            UserModel item = new UserModel();
            conn.Open();
            OleDbDataReader dr = cmd.ExecuteReader();
            // With no match, the fresh UserModel is returned untouched.
            if (dr.Read())
            {
                item.id = int.Parse(dr["id"].ToString());
                item.login_ip = dr["login_ip"].ToString();
            }
            dr.Close();
            conn.Close();
            return item;
        }
    }
}
