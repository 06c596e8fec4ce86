/*
 * Checks a login against the fx_user table in the same Jet database file, and records when and
 * from where the user signed in. Check first stamps the current time and the client IP on the row
 * whose uid and pwd match. It then reads back id, login_ip, is_admin and bind_sina from a row
 * whose pwd matches and whose uid or bind_taobao equals the given uid.
 */
namespace NormeVo.OleDbDAL
{
    using System;
    using System.Configuration;
    using System.Data.OleDb;
    using System.Web;
    using NormeVo.Models;

    /// <summary>
    /// 登录数据访问层
    /// </summary>
    public static class LoginDAL
    {
        /// <summary>
        /// 检查密码是否正确
        /// </summary>
        /// <param name="uid">uid</param>
        /// <param name="pwd">密码</param>
        /// <returns>用户对象</returns>
        public static UserModel Check(string uid, string pwd)
        {
            var context = HttpContext.Current;
            var date = DateTime.Now;
            // UserHostAddress comes from the current request, so, like the path lookup, this needs
            // HttpContext.Current to be set.
            var ip = context.Request.UserHostAddress;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = string.Format("Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}", context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            // The stamp runs before the read. A user matched by uid therefore gets back, in
            // login_ip, the address that was just written.
            var sql = "UPDATE fx_user SET login_time=@login_time, login_ip=@login_ip WHERE uid=@uid AND pwd=@pwd";
            var cmd = new OleDbCommand(sql, conn);
            
            cmd.Parameters.Add("@login_time", OleDbType.Date).Value = date;
            cmd.Parameters.Add("@login_ip", OleDbType.VarChar).Value = ip;
            cmd.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = uid;
            cmd.Parameters.Add("@pwd", OleDbType.Char, 32).Value = pwd;
            conn.Open();
            var rows = cmd.ExecuteNonQuery();
            conn.Close();

            sql = "SELECT id, login_ip, is_admin , bind_sina FROM fx_user WHERE (uid=@uid or bind_taobao=@uid) AND pwd=@pwd";
            cmd = new OleDbCommand(sql, conn);

            cmd.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = uid;
            cmd.Parameters.Add("@pwd", OleDbType.Char, 32).Value = pwd;

            // If no row matches, this empty UserModel is returned with its fields at their
            // defaults.
            var user = new UserModel();
            conn.Open();
            var reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                // id and is_admin are parsed from their text form, so a null cell in either column
                // throws.
                user.id = int.Parse(reader["id"].ToString());
                user.login_ip = reader["login_ip"].ToString();
                user.is_admin = int.Parse(reader["is_admin"].ToString());
                user.bind_sina = reader["bind_sina"].ToString();
            }

            reader.Close();
            conn.Close();

            return user;
        }
    }
}
