/*
 * Reads and writes site setup data in a Jet database: the configuration row in fx_config and
 * administrator accounts in fx_user. Each method builds its own connection from the dbpath app
 * setting, mapped to a physical file through the current web request. That means every call needs
 * HttpContext.Current and a set dbpath, with no fallback path. Each method opens the connection,
 * runs one command, and returns either the filled model or the count the provider reports. The
 * commands use OLE DB positional parameters, so the names in the SQL only label the values and the
 * order of the Add calls is what binds them.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Configuration;
using NormeVo.Models;

namespace NormeVo.OleDbDAL
{
    /// <summary>
    /// Holds no state, and every call opens and disposes its own connection.
    /// </summary>
    public static class InstallDAL
    {
        /// <summary>
        /// Only the first row read from fx_config is used; on an empty table the returned model
        /// keeps its default values, and install_time is never read here.
        /// </summary>
        public static ConfigModel Load()
        {
            //构造辅助函数
            HttpContext context = HttpContext.Current;
            //设置管理静态类
            ConfigModel config = new ConfigModel();
            //读取辅助函数 从配置文件获取相应值
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            //构造数据库访问
            string connString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connString = string.Format(connString, context.Server.MapPath(dbpath));
            using (OleDbConnection conn = new OleDbConnection(connString))
            {
                string selectString = "SELECT * FROM fx_config";
                OleDbCommand cmd = new OleDbCommand(selectString, conn);
                conn.Open();
                OleDbDataReader odr = cmd.ExecuteReader();
                if (odr.Read())
                {
                    // Columns are read by name and turned into strings, so a database null comes
                    // back as an empty string.
                    config.site_name = odr["site_name"].ToString();
                    config.home_title = odr["home_title"].ToString();
                    config.domain = odr["domain"].ToString();
                    config.url = odr["url"].ToString();
                    config.des3_key = odr["des3_key"].ToString();
                }
                odr.Close();
                conn.Close();
            }
            return config;
        }

        public static int InsertConfig(ConfigModel config)
        {
            //构造辅助函数
            HttpContext context = HttpContext.Current;
            //读取辅助函数 从配置文件获取相应值
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            //构造数据库访问
            string connString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connString = string.Format(connString, context.Server.MapPath(dbpath));
            // The brackets quote the domain column name in the Jet SQL.
            string insertString = "INSERT INTO fx_config (site_name, home_title, [domain], url, des3_key) VALUES (@site_name, @home_title, @domain, @url, @des3_key)";
            using (OleDbConnection conn = new OleDbConnection(connString))
            {
                OleDbCommand cmd = new OleDbCommand(insertString, conn);
                // Values are bound in the same order as the VALUES list, and null model fields are
                // passed on as they are, unlike in UpdateConfig.
                cmd.Parameters.Add("@site_name", OleDbType.VarChar, 255).Value = config.site_name;
                cmd.Parameters.Add("@home_title", OleDbType.VarChar, 255).Value = config.home_title;
                cmd.Parameters.Add("@domain", OleDbType.VarChar, 63).Value = config.domain;
                cmd.Parameters.Add("@url", OleDbType.VarChar, 255).Value = config.url;
                // On insert des3_key is bound as a fixed-length field of 24 characters.
                cmd.Parameters.Add("@des3_key", OleDbType.Char, 24).Value = config.des3_key;
                conn.Open();
                int r = cmd.ExecuteNonQuery();
                conn.Close();
                // The value is the number of rows the insert affected, 1 when it succeeds.
                return r;
            }
        }

        public static int UpdateConfig(ConfigModel config)
        {
            HttpContext context = HttpContext.Current;
            //读取辅助函数 从配置文件获取相应值
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            //构造数据库访问
            string connString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connString = string.Format(connString, context.Server.MapPath(dbpath));
            // The statement has no WHERE clause, so it rewrites every row of fx_config, including
            // the first row that Load reads.
            string updateString = "UPDATE fx_config SET site_name=@site_name, home_title=@home_title, [domain]=@domain, url=@url, des3_key=@des3_key, install_time=@install_time";
            using (OleDbConnection conn = new OleDbConnection(connString))
            {
                OleDbCommand cmd = new OleDbCommand(updateString, conn);
                // Null fields become empty strings before they are bound.
                cmd.Parameters.Add("@site_name", OleDbType.VarChar, 255).Value = config.site_name ?? string.Empty;
                cmd.Parameters.Add("@home_title", OleDbType.VarChar, 255).Value = config.home_title ?? string.Empty;
                cmd.Parameters.Add("@domain", OleDbType.VarChar, 63).Value = config.domain ?? string.Empty;
                cmd.Parameters.Add("@url", OleDbType.VarChar, 255).Value = config.url ?? string.Empty;
                // Here des3_key is bound as variable text up to 255 characters, not the fixed 24
                // used by InsertConfig.
                cmd.Parameters.Add("@des3_key", OleDbType.VarChar, 255).Value = config.des3_key ?? string.Empty;
                // install_time is bound as its string form, at most 50 characters.
                cmd.Parameters.Add("@install_time", OleDbType.VarChar, 50).Value = Convert.ToString(config.install_time) ?? string.Empty;
                conn.Open();
                int r = cmd.ExecuteNonQuery();
                conn.Close();
                return r;
            }
        }

        public static int CheckAdminUid(string uid)
        {
            HttpContext context = HttpContext.Current;
            //读取辅助函数 从配置文件获取相应值
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            //构造数据库访问
            string connString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connString = string.Format(connString, context.Server.MapPath(dbpath));
            // The count is 0 when no fx_user row has the given uid, and greater than 0 when one or
            // more do.
            string selectString = "SELECT COUNT(1) FROM fx_user WHERE uid=@uid";
            using (OleDbConnection conn = new OleDbConnection(connString))
            {
                OleDbCommand cmd = new OleDbCommand(selectString, conn);
                cmd.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = uid;
                conn.Open();
                // COUNT always returns one row, so ExecuteScalar has a value for int.Parse to
                // read.
                int r = int.Parse(cmd.ExecuteScalar().ToString());
                conn.Close();
                return r;
            }
        }

        public static int InsertAdmin(string uid, string pwd)
        {
            HttpContext context = HttpContext.Current;
            //读取辅助函数 从配置文件获取相应值
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            //构造数据库访问
            string connString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connString = string.Format(connString, context.Server.MapPath(dbpath));
            // is_admin is fixed to 1 in the SQL, so every row inserted here is an administrator,
            // and pwd is stored as given in a 32-character fixed field.
            string insertString = "INSERT INTO fx_user (uid, pwd, is_admin) VALUES (@uid, @pwd, 1)";
            using (OleDbConnection conn = new OleDbConnection(connString))
            {
                OleDbCommand cmd = new OleDbCommand(insertString, conn);
                cmd.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = uid;
                cmd.Parameters.Add("@pwd", OleDbType.Char, 32).Value = pwd;
                conn.Open();
                int r = cmd.ExecuteNonQuery();
                conn.Close();
                return r;
            }
        }

        public static int UpdateAdmin(string uid, string pwd)
        {
            HttpContext context = HttpContext.Current;
            //读取辅助函数 从配置文件获取相应值
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            //构造数据库访问
            string connString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connString = string.Format(connString, context.Server.MapPath(dbpath));
            // An existing user matched by uid is also made an administrator, and nothing is added
            // when no row matches.
            string updateString = "UPDATE fx_user SET pwd=@pwd, is_admin=1 WHERE uid=@uid";
            using (OleDbConnection conn = new OleDbConnection(connString))
            {
                OleDbCommand cmd = new OleDbCommand(updateString, conn);
                // pwd is added before uid because it comes first in the SQL, and swapping the two
                // Add calls would bind the password to the WHERE clause.
                cmd.Parameters.Add("@pwd", OleDbType.Char, 32).Value = pwd;
                cmd.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = uid;
                conn.Open();
                // The result is 0 when no user has that uid, which the caller can tell apart from
                // a successful update of 1 or more rows.
                int r = cmd.ExecuteNonQuery();
                conn.Close();
                return r;
            }
        }
    }
}
