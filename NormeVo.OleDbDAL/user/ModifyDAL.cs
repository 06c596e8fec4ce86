/*
 * Reads and writes rows of the fx_user table in a Jet database file whose virtual path comes from
 * the dbpath app setting. Each method builds its own connection and opens it only around its
 * commands, so calls share nothing but the file. CheckUser and CheckAlipayUser add a user row when
 * their lookup finds none. update and GetDetails write and read the alipay fields by uid, and
 * GetUserId maps a uid to its numeric id. Every method reads HttpContext.Current, so each needs a
 * live web request.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Data.OleDb;
using System.Web;
using NormeVo.Models;

namespace NormeVo.OleDbDAL.user
{
    public static class ModifyDAL
    {

        /// <summary>
        /// add the user to database if it does not exist yet
        /// </summary>
        /// <param name="uid">userid</param>
        /// <returns>count of existing users, or rows inserted</returns>
        public static int CheckUser(string uid,long introducer)
        {
            // HttpContext.Current is null outside a request, so the Server.MapPath call below
            // would throw there.
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            // MapPath turns the configured virtual path into the physical file path that fills the
            // Data Source slot.
            connStr = String.Format(connStr, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connStr);
            string sql = "SELECT COUNT(1) FROM fx_user WHERE uid=@uid";
            OleDbCommand comm = new OleDbCommand(sql, conn);
            // OleDb binds parameters by position, not by name, so the order of Add calls must
            // match the order of placeholders in the SQL text.
            comm.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = uid;
            conn.Open();
            // COUNT always yields one row, so ExecuteScalar returns a value here; result is how
            // many rows already hold this uid.
            int result = Int32.Parse(comm.ExecuteScalar().ToString());
            conn.Close();
            // A row is inserted only when none matched, and result then becomes the rows inserted,
            // so a return of 1 means either one existing row or one new row.
            if (result == 0)
            {
                sql = "INSERT INTO fx_user (uid, introducer) VALUES (@uid, @introducer)";
                comm = new OleDbCommand(sql, conn);
                comm.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = uid;
                comm.Parameters.Add("@introducer", OleDbType.BigInt).Value = introducer;
                conn.Open();
                result = comm.ExecuteNonQuery();
                conn.Close();
            }
            return result;
        }

        /// <summary>
        /// Finds the fx_user id for an alipay user id, creating the row first when none exists, and
        /// returns that id.
        /// </summary>
        public static long CheckAlipayUser(string alipay_user_id, long introducer)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = String.Format(connStr, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connStr);
            string sql = "SELECT id FROM fx_user WHERE alipay_user_id=@alipay_user_id";
            OleDbCommand comm = new OleDbCommand(sql, conn);
            comm.Parameters.Add("@alipay_user_id", OleDbType.BigInt).Value = alipay_user_id;
            conn.Open();
            // Zero stands for "not found", which decides below whether a new row is created.
            long user_id = 0;
            OleDbDataReader dr = comm.ExecuteReader();
            if (dr.Read())
            {
                user_id = long.Parse(dr["id"].ToString());
            }
            dr.Close();
            conn.Close();
            if (user_id == 0)
            {
                // Jet runs one statement per command: insert, read the new id back, then set the uid.
                sql = "INSERT INTO fx_user (alipay_user_id, introducer) VALUES (@alipay_user_id, @introducer)";
                comm = new OleDbCommand(sql, conn);
                comm.Parameters.Add("@alipay_user_id", OleDbType.BigInt).Value = alipay_user_id;
                comm.Parameters.Add("@introducer", OleDbType.BigInt).Value = introducer;
                conn.Open();
                comm.ExecuteNonQuery();
                // The new id is read back by the same alipay user id, with the connection still
                // open from the insert.
                comm = new OleDbCommand("SELECT id FROM fx_user WHERE alipay_user_id=@alipay_user_id", conn);
                comm.Parameters.Add("@alipay_user_id", OleDbType.BigInt).Value = alipay_user_id;
                // TryParse sets user_id to 0 if the value does not parse.
                long.TryParse(comm.ExecuteScalar().ToString(), out user_id);
                comm = new OleDbCommand("UPDATE fx_user SET uid=@uid WHERE id=@id", conn);
                // The uid is built from the new id, so id 42 gives "42alipay"; this lets the
                // uid-keyed methods such as update and GetDetails find the row.
                comm.Parameters.Add("@uid", OleDbType.VarChar, 44).Value = user_id + "alipay";
                comm.Parameters.Add("@id", OleDbType.BigInt).Value = user_id;
                comm.ExecuteNonQuery();
                conn.Close();
            }
            return user_id;
        }

        /// <summary>
        /// update the user alipay email/account and name in database
        /// </summary>
        /// <param name="user">user with uid, alipay and alipay_name</param>
        /// <returns>0 or 1</returns>
        public static int update(UserModel user)
        {
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = String.Format(connStr, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connStr);
            string sql = "UPDATE fx_user SET alipay=@alipay, alipay_name=@alipay_name WHERE uid=@uid";
            OleDbCommand comm = new OleDbCommand(sql, conn);
            // Parameters are added in SET order and then WHERE order, matching the positions in
            // the SQL.
            comm.Parameters.Add("@alipay", OleDbType.VarChar, 50).Value = user.alipay;
            comm.Parameters.Add("@alipay_name", OleDbType.VarChar, 128).Value = user.alipay_name;
            comm.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = user.uid;
            conn.Open();
            int result = comm.ExecuteNonQuery();
            conn.Close();
            return result;
        }

        /// <summary>
        /// get the user alipay email/account and name from database
        /// </summary>
        /// <param name="uid">userid</param>
        /// <returns>user with alipay and alipay_name</returns>
        public static UserModel GetDetails(string uid)
        {
            // The model is created before the query, so an unknown uid returns an empty model
            // rather than null.
            UserModel user = new UserModel();
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = String.Format(connStr, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connStr);
            string queryString = "SELECT * FROM fx_user WHERE uid=@uid";
            OleDbCommand comm = new OleDbCommand(queryString, conn);
            conn.Open();
            comm.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = uid;
            OleDbDataReader dr = comm.ExecuteReader();
            if (dr.Read())
            {
                // A DBNull column gives an empty string through ToString.
                user.alipay = dr["alipay"].ToString();
                user.alipay_name = dr["alipay_name"].ToString();
            }
            dr.Close();
            conn.Close();

            return user;
        }

        /// <summary>
        /// Returns the numeric id for a uid, or 0 when no row matches.
        /// </summary>
        public static long GetUserId(string uid)
        {
            long userId = 0;
            HttpContext context = HttpContext.Current;
            string dbpath = ConfigurationManager.AppSettings["dbpath"];
            string connStr = "Provider=Microsoft.Jet.OleDb.4.0; Data Source={0}";
            connStr = String.Format(connStr, context.Server.MapPath(dbpath));
            OleDbConnection conn = new OleDbConnection(connStr);
            string queryString = "SELECT id FROM fx_user WHERE uid=@uid";
            OleDbCommand comm = new OleDbCommand(queryString, conn);
            conn.Open();
            comm.Parameters.Add("@uid", OleDbType.VarChar, 50).Value = uid;
            OleDbDataReader dr = comm.ExecuteReader();
            if (dr.Read())
            {
                // TryParse leaves userId at 0 if the id value does not parse.
                long.TryParse(dr["id"].ToString(), out userId);
            }
            dr.Close();
            conn.Close();
            return userId;
        }
    }
}
