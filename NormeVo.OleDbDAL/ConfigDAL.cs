/*
 * Reads and writes the site settings kept in the fx_config table of a Jet (Access) database. The
 * file path comes from the "dbpath" app setting and is resolved through the current request's
 * Server.MapPath. Load copies the first row into a ConfigModel. Each Update method takes the same
 * ConfigModel type and writes back only its own group of columns, so columns outside that group
 * stay unchanged in the table. Every method opens its own connection and closes it before
 * returning. None of the statements filters rows, so all of them treat the table as the site's
 * single settings row.
 */
namespace NormeVo.OleDbDAL
{
    using System;
    using System.Configuration;
    using System.Data.OleDb;
    using System.Web;
    using NormeVo.Models;

    /// <summary>
    /// 配置数据访问层
    /// </summary>
    public static class ConfigDAL
    {
        /// <summary>
        /// 请求上下文
        /// </summary>
        private static HttpContext context { get { return HttpContext.Current; } }
        
        /// <summary>
        /// 加载配置文件
        /// </summary>
        /// <returns>
        /// 配置Model对象
        /// </returns>
        public static ConfigModel Load()
        {
            // If the table has no rows, this object is returned unchanged, with every field at its
            // default value.
            var config = new ConfigModel();
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            // MapPath turns the virtual path from dbpath into the physical file path that the Jet
            // provider opens.
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            var sql = "SELECT * FROM fx_config";
            var cmd = new OleDbCommand(sql, conn);
            conn.Open();
            var reader = cmd.ExecuteReader();
            // Only the first row is read; any further rows in fx_config are ignored.
            if (reader.Read())
            {
                // Text columns go through ToString, so a null cell (DBNull) becomes an empty
                // string rather than null.
                config.alimama_pid = reader["alimama_pid"].ToString();
                config.bad_words = reader["bad_words"].ToString();
                config.copyright = reader["copyright"].ToString();
                config.description = reader["description"].ToString();
                config.domain = reader["domain"].ToString();
                config.home_title = reader["home_title"].ToString();
                config.icp = reader["icp"].ToString();
                config.keywords = reader["keywords"].ToString();
                // decimal.Parse uses the current culture and throws FormatException on an empty
                // string, which is what a null cell becomes after ToString; for example, a cell
                // holding 0.5 yields 0.5m.
                config.pay_pcnt = decimal.Parse(reader["pay_pcnt"].ToString());
                config.site_name = reader["site_name"].ToString();
                config.stat_code = reader["stat_code"].ToString();
                config.taobaoke_app_key = reader["taobaoke_app_key"].ToString();
                config.taobaoke_app_secret = reader["taobaoke_app_secret"].ToString();
                config.taobaoke_app_url = reader["taobaoke_app_url"].ToString();
                config.taobaoke_nick_name = reader["taobaoke_nick_name"].ToString();
                // int.Parse behaves the same way: a null or non-numeric task_monitor_seconds cell
                // throws and stops the load.
                config.task_monitor_seconds = int.Parse(reader["task_monitor_seconds"].ToString());
                config.top_ad = reader["top_ad"].ToString();
                config.url = reader["url"].ToString();
                config.des3_key = reader["des3_key"].ToString();
                config.notice = reader["notice"].ToString();
                DateTime installTime;
                // TryParse is used here instead of Parse, so an empty or unparsable install_time
                // leaves installTime at DateTime.MinValue rather than throwing.
                DateTime.TryParse(reader["install_time"].ToString(), out installTime);
                config.install_time = installTime;
                config.passport_id = reader["passport_id"].ToString();
                config.passport_key = reader["passport_key"].ToString();
                config.normevo_unit = reader["normevo_unit"].ToString();
            }

            // The reader is closed before the connection it was opened on.
            reader.Close();
            conn.Close();

            return config;
        }
        
        /// <summary>
        /// 更新配置文件
        /// </summary>
        /// <param name="config">
        /// 配置文件
        /// </param>
        /// <returns>
        /// 成功则为1，失败则为0
        /// </returns>
        public static int UpdateConfig(ConfigModel config)
        {
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            // The statement has no WHERE clause, so every row of fx_config receives these values.
            // The column name domain is wrapped in brackets so that Jet reads it as a column name.
            var sql = "UPDATE fx_config SET site_name=@site_name, stat_code=@stat_code, home_title=@home_title, ";
            sql += "icp=@icp, [domain]=@domain, url=@url, copyright=@copyright";
            var cmd = new OleDbCommand(sql, conn);
            
            // OleDb binds parameters by their position in the SQL, not by their names. These Add
            // calls must therefore stay in the same order as the placeholders above.
            cmd.Parameters.Add("@site_name", OleDbType.VarChar, 255).Value = config.site_name;
            cmd.Parameters.Add("@stat_code", OleDbType.LongVarChar).Value = config.stat_code;
            cmd.Parameters.Add("@home_title", OleDbType.VarChar, 255).Value = config.home_title;
            cmd.Parameters.Add("@icp", OleDbType.VarChar, 20).Value = config.icp;
            cmd.Parameters.Add("@domain", OleDbType.VarChar, 63).Value = config.domain;
            cmd.Parameters.Add("@url", OleDbType.VarChar, 255).Value = config.url;
            cmd.Parameters.Add("@copyright", OleDbType.LongVarChar).Value = config.copyright;
            
            conn.Open();
            // The result is the number of rows changed: 1 for a single settings row, 0 if the
            // table is empty, and more if the table holds several rows.
            var rows = cmd.ExecuteNonQuery();
            conn.Close();

            return rows;
        }
        
        /// <summary>
        /// 更新SEO设置
        /// </summary>
        /// <param name="config">配置对象</param>
        /// <returns>是否成功</returns>
        public static int UpdateSeo(ConfigModel config)
        {
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            // Writes the SEO fields together with task_monitor_seconds, des3_key and the passport
            // fields. Like UpdateConfig, it updates every row.
            var sql = "UPDATE fx_config SET keywords=@keywords, description=@description, top_ad=@top_ad, ";
            sql += "task_monitor_seconds=@task_monitor_seconds, des3_key=@des3_key, passport_id=@passport_id, ";
            sql += "passport_key=@passport_key";
            var cmd = new OleDbCommand(sql, conn);
            
            // The parameters are added in the same left-to-right order as the SET list, because
            // OleDb matches them by position.
            cmd.Parameters.Add("@keywords", OleDbType.VarChar, 255).Value = config.keywords;
            cmd.Parameters.Add("@description", OleDbType.VarChar, 255).Value = config.description;
            cmd.Parameters.Add("@top_ad", OleDbType.LongVarChar).Value = config.top_ad;
            // The value is sent as an Integer, which is the same type Load parses back from this
            // column with int.Parse.
            cmd.Parameters.Add("@task_monitor_seconds", OleDbType.Integer).Value = config.task_monitor_seconds;
            // des3_key is sent as a fixed-length Char parameter of size 24.
            cmd.Parameters.Add("@des3_key", OleDbType.Char, 24).Value = config.des3_key;
            cmd.Parameters.Add("@passport_id", OleDbType.VarChar, 255).Value = config.passport_id;
            cmd.Parameters.Add("@passport_key", OleDbType.VarChar, 255).Value = config.passport_key;
            
            conn.Open();
            var rows = cmd.ExecuteNonQuery();
            conn.Close();

            return rows;
        }

        /// <summary>
        /// 更新公告
        /// </summary>
        /// <param name="config">配置对象</param>
        /// <returns>是否成功</returns>
        public static int UpdateNotice(ConfigModel config)
        {
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            // Only notice is written, so the other fields of the passed ConfigModel are never read
            // here.
            var sql = "UPDATE fx_config SET notice=@notice";
            var cmd = new OleDbCommand(sql, conn);
            
            cmd.Parameters.Add("@notice", OleDbType.LongVarChar).Value = config.notice;
            
            conn.Open();
            var rows = cmd.ExecuteNonQuery();
            conn.Close();

            return rows;
        }

        /// <summary>
        /// 更新淘宝客设置
        /// </summary>
        /// <param name="config">配置对象</param>
        /// <returns>
        /// 是否成功
        /// </returns>
        public static int UpdateTaobaoke(ConfigModel config)
        {
            var context = HttpContext.Current;
            var dbPath = ConfigurationManager.AppSettings["dbpath"];
            var connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = string.Format(connStr, context.Server.MapPath(dbPath));
            var conn = new OleDbConnection(connStr);
            // Seven values are bound in the order they appear in this SET list. bad_words is memo
            // text, and pay_pcnt is sent as a Decimal, which Load reads back with decimal.Parse.
            var sql = "UPDATE fx_config SET alimama_pid=@alimama_pid, taobaoke_app_url=@taobaoke_app_url, taobaoke_app_key=@taobaoke_app_key, taobaoke_app_secret=@taobaoke_app_secret, taobaoke_nick_name=@taobaoke_nick_name, bad_words=@bad_words, pay_pcnt=@pay_pcnt";
            var cmd = new OleDbCommand(sql, conn);
            
            cmd.Parameters.Add("@alimama_pid", OleDbType.VarChar, 50).Value = config.alimama_pid;
            cmd.Parameters.Add("@taobaoke_app_url", OleDbType.VarChar, 255).Value = config.taobaoke_app_url;
            cmd.Parameters.Add("@taobaoke_app_key", OleDbType.VarChar, 50).Value = config.taobaoke_app_key;
            cmd.Parameters.Add("@taobaoke_app_secret", OleDbType.VarChar, 50).Value = config.taobaoke_app_secret;
            cmd.Parameters.Add("@taobaoke_nick_name", OleDbType.VarChar, 50).Value = config.taobaoke_nick_name;
            cmd.Parameters.Add("@bad_words", OleDbType.LongVarChar).Value = config.bad_words;
            cmd.Parameters.Add("@pay_pcnt", OleDbType.Decimal).Value = config.pay_pcnt;
            
            conn.Open();
            var rows = cmd.ExecuteNonQuery();
            conn.Close();

            return rows;
        }
    }
}
