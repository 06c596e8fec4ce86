using System;

namespace NormeVo.Models
{
    ///<summary>
    ///提现
    ///</summary>
    public class GetMoneyModel
    {
        ///<summary>
        ///编号
        ///</summary>
        public int id { get; set; }
        ///<summary>
        ///用户id
        ///</summary>
        public int user_id { get; set; }
        ///<summary>
        ///金额
        ///</summary>
        public decimal money { get; set; }
        ///<summary>
        ///提现日期
        ///</summary>
        public DateTime get_time { get; set; }
        ///<summary>
        ///状态
        ///1 成功
        ///0 正在等待出款
        ///-1 失败
        ///</summary>
        public int status { get; set; }
        ///<summary>
        ///report的编号
        ///</summary>
        public string report_ids { get; set; }
    }
}
