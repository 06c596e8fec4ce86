/*
 * Maps integer status codes to the Chinese display labels for cash-back reports and for
 * withdrawals; both methods are pure lookups with no shared state.
 */
namespace NormeVo.Globals
{
    /// <summary>
    /// 状态文字
    /// </summary>
    public static class StringFormat
    {
        /// <summary>
        /// 返现单状态：-1 失败，0 正在审核，1 成功，2 已领取
        /// </summary>
        public static string ReportStatus(int status)
        {
            switch (status)
            {
                case -1: return "失败";
                case 0: return "正在审核";
                case 1: return "成功";
                case 2: return "已领取";
            }
            // An unlisted code falls through to its own digits, so 3 comes back as "3".
            return status.ToString();
        }

        /// <summary>
        /// 提现状态：-1 失败，0 正在等待出款，1 成功
        /// </summary>
        public static string GetMoneyStatus(int status)
        {
            switch (status)
            {
                case -1: return "失败";
                case 0: return "正在等待出款";
                case 1: return "成功";
            }
            // Here 2 is unlisted, so it returns "2".
            return status.ToString();
        }
    }
}
