using System;

namespace NormeVo.Models
{
    /// <summary>
    /// Registered user with the payout account used for withdrawals. is_admin is an int flag, not a
    /// bool. introducer stores a user id: the referrer is entered as a user name and resolved to
    /// its id, so 0 is what an unset referrer reads as. login_time and reg_time default to
    /// DateTime.MinValue when never assigned.
    /// </summary>
    public class UserModel
    {
        ///<summary>
        ///编号
        ///</summary>
        public int id {get; set;}
        ///<summary>
        ///账号
        ///</summary>
        public string uid {get; set;}
        ///<summary>
        ///密码
        ///</summary>
        public string pwd {get; set;}
        ///<summary>
        ///邮箱
        ///</summary>
        public string email {get; set;}
        ///<summary>
        ///支付宝账号
        ///</summary>
        public string alipay {get; set;}
        ///<summary>
        ///支付宝姓名
        ///</summary>
        public string alipay_name {get; set;}
        ///<summary>
        ///注册日期
        ///</summary>
        public DateTime reg_time {get; set;}
        ///<summary>
        ///注册IP
        ///</summary>
        public string reg_ip {get; set;}
        ///<summary>
        ///最后登录日期
        ///</summary>
        public DateTime login_time {get; set;}
        ///<summary>
        ///最后登录IP
        ///</summary>
        public string login_ip {get; set;}
        ///<summary>
        ///是否管理员
        ///</summary>
        public int is_admin {get; set;}

        ///<summary>
        ///推荐人 
        ///(写用户名，根据用户名读取对应的id)
        ///</summary>
        public int introducer {get; set;}

        ///<summary>
        ///QQ呼叫
        ///</summary>
        public string qq {get; set;}

        ///<summary>
        ///手机
        ///</summary>
        public string tel {get; set;}


        ///<summary>
        ///绑定的淘宝昵称
        ///</summary>
        public string bind_taobao { get; set; }
        ///<summary>
        ///绑定的新浪微博昵称
        ///</summary>
        public string bind_sina { get; set; }
    }
}
