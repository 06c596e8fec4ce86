/*
 * Holds the reads and writes against the fx_user table: login and binding checks, lookups by id,
 * login name or third-party binding, account creation, and profile and password updates. Each
 * method builds its own Jet connection from the dbpath app setting mapped through the current
 * request, opens it, runs one parameterised command and closes it. No connection or state is
 * shared between calls, and each call needs a live HttpContext. Parameters are bound by position,
 * not by name, so the Add order must match the placeholder order in each SQL string. Lookups
 * return 0, an empty string or an unfilled model when nothing matches.
 */
using System;
using System.Data.OleDb;
using NormeVo.Models;
using System.Configuration;
using System.Web;

namespace NormeVo.OleDbDAL
{
    public static class UserDAL
    {
        /// <summary>
        /// Loads the full fx_user row for an id into a new UserModel.
        /// </summary>
        public static UserModel GetDetails(int id)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "SELECT * FROM fx_user WHERE id=@id";
            OleDbCommand cmd = new OleDbCommand(sql, conn);

            cmd.Parameters.Add("@id", OleDbType.Integer).Value = id;
            UserModel user = new UserModel();
            conn.Open();
            OleDbDataReader dr = cmd.ExecuteReader();
            // Only the first row is read, and a missing row leaves every field at the model's own
            // initial value.
            if (dr.Read())
            {
                // Text columns go through ToString, so a null becomes an empty string, but
                // is_admin and the two times are parsed and throw on a null.
                user.id = int.Parse(dr["id"].ToString());
                user.uid = dr["uid"].ToString();
                user.email = dr["email"].ToString();
                user.bind_taobao = dr["bind_taobao"].ToString();
                user.bind_sina = dr["bind_sina"].ToString();
                user.alipay = dr["alipay"].ToString();
                user.alipay_name = dr["alipay_name"].ToString();
                user.qq = dr["qq"].ToString();
                user.tel = dr["tel"].ToString();
                // The reg_time and login_time values go through their string form and back using
                // the current culture, which round-trips on the same thread.
                user.reg_time = DateTime.Parse(dr["reg_time"].ToString());
                user.reg_ip = dr["reg_ip"].ToString();
                user.login_time = DateTime.Parse(dr["login_time"].ToString());
                user.login_ip = dr["login_ip"].ToString();
                user.is_admin = int.Parse(dr["is_admin"].ToString());
            }
            dr.Close();
            conn.Close();
            return user;
        }

        /// <summary>
        /// Returns the id for a login name, or 0 when no row has that uid; if several rows share
        /// the uid, only the first one read is used.
        /// </summary>
        public static int GetUserId(string uid)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "SELECT id FROM fx_user WHERE uid=@uid";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = uid;
            int id = 0;
            conn.Open();
            OleDbDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                id = int.Parse(dr["id"].ToString());
            }
            dr.Close();
            conn.Close();
            return id;
        }

        /// <summary>
        /// Finds the account bound to item.bind_taobao and writes its id, uid, pwd and is_admin
        /// back into the same item, which is also returned. Without a match, the item keeps
        /// whatever the caller put in it.
        /// </summary>
        public static UserModel GetUserInfo(UserModel item)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "SELECT id, uid, pwd, is_admin FROM fx_user WHERE bind_taobao=@bind_taobao";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@bind_taobao", OleDbType.VarChar, 50).Value = item.bind_taobao;
            conn.Open();
            OleDbDataReader dr = cmd.ExecuteReader();
            // Only the first matching row is used if several share the binding.
            if (dr.Read())
            {
                item.id = int.Parse(dr["id"].ToString());
                item.uid = dr["uid"].ToString();
                item.pwd = dr["pwd"].ToString();
                item.is_admin = int.Parse(dr["is_admin"].ToString());
            }
            dr.Close();
            conn.Close();
            return item;
        }
        /// <summary>
        /// Performs the same lookup by bind_sina, except that is_admin is not read, so
        /// item.is_admin keeps the caller's value.
        /// </summary>
        public static UserModel GetUserInfo_sina(UserModel item)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "SELECT id, uid, pwd FROM fx_user WHERE bind_sina=@bind_sina";
            OleDbCommand cmd = new OleDbCommand(sql, conn);

            cmd.Parameters.Add("@bind_sina", OleDbType.VarChar, 50).Value = item.bind_sina;
            conn.Open();
            OleDbDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                item.id = int.Parse(dr["id"].ToString());
                item.uid = dr["uid"].ToString();
                // pwd is copied as stored, the same value the Check methods compare against.
                item.pwd = dr["pwd"].ToString();

            }
            dr.Close();
            conn.Close();
            return item;
        }

        /// <summary>
        /// Counts rows whose uid and pwd both match: 0 for a failed check, 1 for a single matching
        /// account.
        /// </summary>
        public static int Check_taobao(string username, string password)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "SELECT COUNT(1) FROM fx_user WHERE uid=@uid AND pwd=@pwd";
            OleDbCommand cmd = new OleDbCommand(sql, conn);

            cmd.Parameters.Add("@uid", OleDbType.VarChar).Value = username;
            cmd.Parameters.Add("@pwd", OleDbType.Char, 32).Value = password;
            conn.Open();
            int count = int.Parse(cmd.ExecuteScalar().ToString());
            conn.Close();
            return count;
        }
        /// <summary>
        /// Runs the same uid-and-pwd count as Check_taobao; the two methods differ only in name.
        /// </summary>
        public static int Check_sina(string username, string password)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "SELECT COUNT(1) FROM fx_user WHERE uid=@uid AND pwd=@pwd";
            OleDbCommand cmd = new OleDbCommand(sql, conn);

            cmd.Parameters.Add("@uid", OleDbType.VarChar).Value = username;
            cmd.Parameters.Add("@pwd", OleDbType.Char, 32).Value = password;
            conn.Open();
            int count = int.Parse(cmd.ExecuteScalar().ToString());
            conn.Close();
            return count;
        }

        /// <summary>
        /// Counts rows that already carry item.bind_taobao, so a result above 0 means the value is
        /// in use by at least one account.
        /// </summary>
        public static int Check_bind(UserModel item)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "SELECT COUNT(1) FROM fx_user WHERE bind_taobao=@bind_taobao";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@bind_taobao", OleDbType.Char, 32).Value = item.bind_taobao;
            conn.Open();
            int count = int.Parse(cmd.ExecuteScalar().ToString());
            conn.Close();
            return count;
        }

        /// <summary>
        /// Counts rows carrying item.bind_sina in the same way.
        /// </summary>
        public static int Check_bind_sina(UserModel item) {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "SELECT COUNT(1) FROM fx_user WHERE bind_sina=@bind_sina";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@bind_sina", OleDbType.Char, 32).Value = item.bind_sina;
            conn.Open();
            // ExecuteScalar gives the single COUNT value, which is parsed through its string form
            // into an int.
            int count = int.Parse(cmd.ExecuteScalar().ToString());
            conn.Close();
            return count;
        }

        /// <summary>
        /// Returns the account's bind_taobao value ("" when the account is not found).
        /// </summary>
        public static string Show_bind_taobao(int id)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "Select bind_taobao FROM fx_user  WHERE id=@id";
            OleDbCommand cmd = new OleDbCommand(sql, conn);

            cmd.Parameters.Add("@id", OleDbType.Integer).Value = id;

            conn.Open();
            // Convert.ToString also turns a DBNull column into an empty string, so an account with
            // no binding returns the same value as a missing account.
            string bind_taobao = Convert.ToString(cmd.ExecuteScalar());
            conn.Close();
            return bind_taobao;
        }

        /// <summary>
        /// Creates an account from uid, pwd and bind_taobao only, so every other column takes the
        /// table's default; returns the number of inserted rows.
        /// </summary>
        public static int Insert_taobao(UserModel item)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "INSERT INTO fx_user ([uid], [pwd], bind_taobao) VALUES (@uid, @pwd, @bind_taobao)";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = item.uid;
            cmd.Parameters.Add("@pwd", OleDbType.Char, 32).Value = item.pwd;
            // The @-names are labels only; values are matched by the order of these three Adds
            // against the VALUES list.
            cmd.Parameters.Add("@bind_taobao", OleDbType.VarChar, 50).Value = item.bind_taobao;
            conn.Open();
            int count = cmd.ExecuteNonQuery();
            conn.Close();
            return count;
        }

        /// <summary>
        /// Performs the same insert as Insert_taobao, but stores bind_sina instead of bind_taobao.
        /// </summary>
        public static int Insert_sina(UserModel item)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "INSERT INTO fx_user ([uid], [pwd], bind_sina) VALUES (@uid, @pwd, @bind_sina)";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = item.uid;
            cmd.Parameters.Add("@pwd", OleDbType.Char, 32).Value = item.pwd;
            cmd.Parameters.Add("@bind_sina", OleDbType.VarChar, 50).Value = item.bind_sina;
            conn.Open();
            int count = cmd.ExecuteNonQuery();
            conn.Close();
            return count;
        }

        /// <summary>
        /// Sets bind_taobao on an existing login name; the key is uid, so every row with that uid
        /// is updated, and the count says how many.
        /// </summary>
        public static int Update_taobao(UserModel item)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "UPDATE fx_user SET bind_taobao=@bind_taobao WHERE [uid]=@uid";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            // bind_taobao is added before uid because it comes first in the SQL; swapped, the uid
            // would be written into bind_taobao of rows whose uid equals the binding value.
            cmd.Parameters.Add("@bind_taobao", OleDbType.VarChar, 50).Value = item.bind_taobao;
            cmd.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = item.uid;
            conn.Open();
            int count = cmd.ExecuteNonQuery();
            conn.Close();
            return count;
        }

        /// <summary>
        /// Performs the same update by uid for bind_sina.
        /// </summary>
        public static int Update_sina(UserModel item)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "UPDATE fx_user SET bind_sina=@bind_sina WHERE [uid]=@uid";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@bind_sina", OleDbType.VarChar, 50).Value = item.bind_sina;
            cmd.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = item.uid;
            conn.Open();
            int count = cmd.ExecuteNonQuery();
            conn.Close();
            return count;
        }

        /// <summary>
        /// Creates a plain account with uid, pwd and email, leaving the other columns at their
        /// table defaults.
        /// </summary>
        public static int Insert(UserModel item)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "INSERT INTO fx_user ([uid], [pwd], email) VALUES (@uid, @pwd, @email)";
            OleDbCommand cmd = new OleDbCommand(sql, conn);

            cmd.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = item.uid;
            cmd.Parameters.Add("@pwd", OleDbType.Char, 32).Value = item.pwd;
            cmd.Parameters.Add("@email", OleDbType.VarChar, 50).Value = item.email;
            conn.Open();
            // Returns 1 when the row is written; a rejected insert raises an OleDbException rather
            // than returning 0.
            int count = cmd.ExecuteNonQuery();
            conn.Close();
            return count;
        }

        /// <summary>
        /// Overwrites all five contact and payout columns of one row by id, so unchanged values
        /// must be passed too; returns 0 when the id does not exist.
        /// </summary>
        public static int update(UserModel user)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "UPDATE fx_user SET email=@email, qq=@qq, tel=@tel, alipay=@alipay, alipay_name=@alipay_name WHERE id=@id";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@email", OleDbType.VarChar, 50).Value = user.email;
            cmd.Parameters.Add("@qq", OleDbType.VarChar, 20).Value = user.qq;
            cmd.Parameters.Add("@tel", OleDbType.VarChar, 20).Value = user.tel;
            cmd.Parameters.Add("@alipay", OleDbType.VarChar, 50).Value = user.alipay;
            cmd.Parameters.Add("@alipay_name", OleDbType.VarChar, 128).Value = user.alipay_name;
            // id comes last because its placeholder is last, in the WHERE clause.
            cmd.Parameters.Add("@id", OleDbType.Integer).Value = user.id;
            conn.Open();
            int count = cmd.ExecuteNonQuery();

            conn.Close();
            return count;
        }

        /// <summary>
        /// Deletes the row with this id and returns the number of deleted rows, 0 when none has
        /// this id.
        /// </summary>
        public static int Del(int id)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "DELETE FROM fx_user  WHERE id=@id";
            OleDbCommand cmd = new OleDbCommand(sql, conn);

            cmd.Parameters.Add("@id", OleDbType.Integer).Value = id;

            conn.Open();
            int count = cmd.ExecuteNonQuery();
            conn.Close();
            return count;
        }

        /// <summary>
        /// Counts rows matching both id and pwd, so a result of 1 confirms the given password for
        /// that account.
        /// </summary>
        public static int CheckPwd(int id, string pwd)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            // The two values bind by position: the id Add fills the first placeholder and the
            // password Add fills the second.
            string sql = "SELECT COUNT(1) FROM fx_user WHERE id=@id AND pwd=@wd";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@id", OleDbType.Integer).Value = id;
            cmd.Parameters.Add("@pwd", OleDbType.Char, 32).Value = pwd;
            conn.Open();
            int count = int.Parse(cmd.ExecuteScalar().ToString());
            conn.Close();
            return count;
        }

        /// <summary>
        /// Replaces the stored password for one id; pwd is bound first because SET precedes WHERE
        /// in the SQL, and the result is 0 when the id is unknown.
        /// </summary>
        public static int UpdatePwd(int id, string pwd)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connectionString = string.Format(connectionString, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connectionString);
            string sql = "UPDATE fx_user SET pwd=@pwd WHERE id=@id";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@pwd", OleDbType.Char, 32).Value = pwd;
            cmd.Parameters.Add("@id", OleDbType.Integer).Value = id;
            conn.Open();
            int count = cmd.ExecuteNonQuery();
            conn.Close();
            return count;
        }
    }
}
