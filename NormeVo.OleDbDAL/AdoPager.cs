/*
 * Builds a Jet OLE DB connection and returns one page of rows from an arbitrary subquery as a
 * DataTable. The constructor picks the database file, either the given path or the dbpath app
 * setting mapped through the current web request, and keeps one connection for the whole instance.
 * ExecutePager opens that connection and counts the matching rows. It then runs one of three
 * queries: a TOP query for page one, an empty query past the last page, or a two-step lookup that
 * collects the page's IDs through recordID before fetching their fields. It closes the connection
 * at the end.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Configuration;

namespace NormeVo.OleDbDAL
{
    /// <summary>
    /// 操作数据库 的公共类
    /// </summary>
    public class AdoPager
    {
        /// <summary>
        /// Set once by CreateConn, and every command in this class reads from the file it names.
        /// </summary>
        protected string m_ConnString;  // 数据库连接字符串
        /// <summary>
        /// Shared by ExecutePager and recordID, so recordID only works while ExecutePager holds the
        /// connection open.
        /// </summary>
        protected OleDbConnection m_Conn;   // 连接

        /// <summary>
        /// 使用web.config中的连接字符串
        /// </summary>
        public AdoPager()
        {
            // An empty path sends CreateConn down the configuration branch, which reads
            // HttpContext.Current and so needs a running web request.
            CreateConn(string.Empty);
        }

        /// <summary>
        /// 指定数据库文件路径
        /// </summary>
        /// <param name="dbPath">数据库文件路径</param>
        public AdoPager(string dbPath)
        {
            // A non-empty path goes into the connection string as given, with no mapping, so it
            // must already be a physical file path.
            CreateConn(dbPath);
        }

        /// <summary>
        /// 创建数据库连接
        /// </summary>
        private void CreateConn(string dbPath)
        {
            if (string.IsNullOrEmpty(dbPath))
            {
                //从Web.config中得到 数据库地址。
                HttpContext context = HttpContext.Current;
                // The setting is a virtual path that Server.MapPath turns into a physical file,
                // and a fixed path under App_Data is used when the setting is missing.
                string dbpath = ConfigurationManager.AppSettings["dbpath"];
                if (string.IsNullOrEmpty(dbpath))
                    dbpath = "~/App_Data/# data.mdb";
                //构造 数据库 访问关键字
                m_ConnString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data source={0}", context.Server.MapPath(dbpath));
            }
            else
                m_ConnString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data source={0}", dbPath);
            m_Conn = new OleDbConnection(m_ConnString);
        }

        /// <summary>
        /// 打开数据库
        /// </summary>
        public void ConnOpen()
        {
            // Checking the state first lets callers call this on an already open connection
            // without an exception.
            if (m_Conn.State != System.Data.ConnectionState.Open)
                m_Conn.Open();
        }

        /// <summary>
        /// 关闭数据库
        /// </summary>
        public void ConnClose()
        {
            if (m_Conn.State != System.Data.ConnectionState.Closed)
                m_Conn.Close();
        }

        /// <summary>
        /// Reads the first column of each row as an int, skips the first passCount rows and joins
        /// the rest with commas, so a query of 30 IDs with passCount 20 yields the last 10 as one
        /// list for an IN clause.
        /// </summary>
        private string recordID(string query, int passCount)
        {
            OleDbCommand c_OleDC = new OleDbCommand(query, m_Conn);
            string result = string.Empty;
            using (System.Data.IDataReader c_IDR = c_OleDC.ExecuteReader())
            {
                while (c_IDR.Read())
                {
                    if (passCount < 1)
                    {
                        // Every ID gets a leading comma, and only the first one is cut off on
                        // return.
                        result = result + "," + c_IDR.GetInt32(0);
                    }
                    passCount--;
                }
            }
            //一条也没取到（如计数后记录被删）时返回 NULL，得到空页
            return result.Length > 0 ? result.Substring(1) : "NULL";
        }


        /// <summary>
        /// 分页，如果已经指定数据库文件路径，程序将忽略web.config中的设置
        /// </summary>
        /// <param name="pageIndex">当前页</param>
        /// <param name="pageSize">每页显示的数量</param>
        /// <param name="showString">要显示的字段，null或空为*</param>
        /// <param name="queryString">数据来源</param>
        /// <param name="whereString">条件</param>
        /// <param name="orderString">排序</param>
        /// <param name="pageCount">页数</param>
        /// <param name="recordCount">记录数</param>
        /// <returns>Datatable数据集</returns>
        public System.Data.DataTable ExecutePager(int pageIndex, int pageSize, string showString, string queryString, string whereString, string orderString, out int pageCount, out int recordCount)
        {
            // Bad arguments are corrected rather than rejected, so page 0 becomes 1 and size 0
            // becomes 10.
            if (pageIndex < 1)
                pageIndex = 1;
            if (pageSize < 1)
                pageSize = 10;
            if (string.IsNullOrEmpty(showString))
                showString = "*";
            // The default order, like the ID lookup on later pages, requires the source to have an
            // ID column.
            if (string.IsNullOrEmpty(orderString))
                orderString = "ID desc";
            ConnOpen();
            // queryString is wrapped as a derived table so the condition and order can use its
            // columns; whereString is inserted raw and must carry its own WHERE keyword.
            string queryTableName = string.Format(" ( {0} ) tempVw ", queryString);
            OleDbCommand oleDC = new OleDbCommand(string.Format(" select count(0) as recordCount from {0} {1}", queryTableName, whereString), m_Conn);
            //得到记录数
            recordCount = Convert.ToInt32(oleDC.ExecuteScalar());
            //得到页面数
            if (recordCount % pageSize > 0)
                pageCount = recordCount / pageSize + 1;
            else
                pageCount = recordCount / pageSize;
            // pageCount rounds up: 25 rows at 10 per page gives 2 + 1 = 3 pages, and 0 rows gives
            // 0 pages.
            OleDbCommand cmd;
            // Page one is tested before the past-the-end case, so with 0 pages page one still runs
            // the normal query. Past the last page, 1=2 replaces the condition, which returns no
            // rows but keeps the selected columns.
            if (pageIndex == 1)
                cmd = new OleDbCommand(string.Format("select top {0} {1} from {2} {3} order by {4} ",
                                                       pageSize,
                                                       showString,
                                                       queryTableName,
                                                       whereString,
                                                       orderString), m_Conn);
            else if (pageIndex > pageCount)
                cmd = new OleDbCommand(string.Format("select top {0} {1} from {2} {3} order by {4} ",
                                                       pageSize,
                                                       showString,
                                                       queryTableName,
                                                       "where 1=2",
                                                       orderString), m_Conn);
            else
            {
                // For page 3 at size 10, the top 30 IDs are read and 20 are skipped, leaving rows
                // 21 to 30.
                int topCount = pageSize * pageIndex;
                int passCount = topCount - pageSize;
                string ids = recordID(string.Format("select top {0} {1} from {2} {3} order by {4} ",
                                                        topCount,
                                                        "ID",
                                                        queryTableName,
                                                        whereString,
                                                        orderString), passCount);
                // whereString is not repeated because the listed IDs already meet it, and the
                // order is applied again because IN does not keep the order of its list.
                cmd = new OleDbCommand(string.Format("select {0} from {1} where id in ({2}) order by {3} ",
                                                       showString,
                                                       queryTableName,
                                                       ids,
                                                       orderString), m_Conn);
            }

            OleDbDataAdapter oda = new OleDbDataAdapter(cmd);
            //构造返回 DataTable;
            System.Data.DataTable c_DT = new System.Data.DataTable();
            // Fill runs on the connection opened above, which is closed only once the table is
            // filled.
            oda.Fill(c_DT);
            ConnClose();
            return c_DT;
        }

    }
}
