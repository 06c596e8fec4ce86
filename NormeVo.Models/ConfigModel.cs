using System;

namespace NormeVo.Models
{
	/// <summary>
	/// Site-wide settings for the cashback site, held as one record. The affiliate pid, the open
	/// platform key and secret, the passport id and key, the 3DES key and the Weibo key and secret
	/// are all kept here as plain strings, so any copy of this object carries them. pay_pcnt is a
	/// decimal cashback percentage. task_monitor_seconds is in seconds, so a value of 300 runs the
	/// global task every five minutes. The class sets no defaults, so a fresh instance has null
	/// strings, zero numbers and DateTime.MinValue for install_time.
	/// </summary>
	public class ConfigModel
	{
        ///<summary>
        ///网站名
        ///</summary>
        public string site_name {get; set;}
        ///<summary>
        ///统计代码
        ///</summary>
        public string stat_code {get; set;}
        ///<summary>
        ///网站标题
        ///</summary>
        public string home_title {get; set;}
        ///<summary>
        ///ICP
        ///</summary>
        public string icp {get; set;}
        ///<summary>
        ///设置域名
        ///</summary>
        public string domain {get; set;}
        ///<summary>
        ///网站根URL
        ///</summary>
        public string url {get; set;}
        ///<summary>
        ///版权信息
        ///</summary>
        public string copyright {get; set;}
        ///<summary>
        ///关键字
        ///</summary>
        public string keywords {get; set;}
        ///<summary>
        ///摘要
        ///</summary>
        public string description {get; set;}
        ///<summary>
        ///头部广告
        ///</summary>
        public string top_ad {get; set;}

        ///<summary>
        ///阿里妈妈的PID
        ///</summary>
        public string alimama_pid {get; set;}
        ///<summary>
        ///淘宝开放平台应用回调地址
        ///</summary>
        public string taobaoke_app_url {get; set;}
        ///<summary>
        ///淘宝开放平台应用的App Key
        ///</summary>
        public string taobaoke_app_key {get; set;}
        ///<summary>
        ///淘宝开放平台应用的App Secret
        ///</summary>
        public string taobaoke_app_secret {get; set;}
        ///<summary>
        ///开通淘宝客的旺旺昵称
        ///</summary>
        public string taobaoke_nick_name {get; set;}
        ///<summary>
        ///屏蔽词
        ///</summary>
        public string bad_words {get; set;}
        ///<summary>
        ///返现比例
        ///</summary>
        public decimal pay_pcnt { get; set; }
        ///<summary>
        ///全局任务执行间隔时间(秒)
        ///</summary>
        public int task_monitor_seconds {get; set;}

        ///<summary>
        ///通行证(id)
        ///</summary>
        public string passport_id { get; set; }
        ///<summary>
        ///通行证(key)
        ///</summary>
        public string passport_key { get; set; }

        ///<summary>
        ///3Des Key
        ///</summary>
        public string des3_key {get; set;}
        ///<summary>
        ///公告
        ///</summary>
        public string notice {get; set;}
        ///<summary>
        ///安装时间
        ///</summary>
        public DateTime install_time {get; set;}

        ///<summary>
        ///sina微博 app key
        ///</summary>
        public string sina_app_key { get; set; }
        ///<summary>
        ///sina微博 app secret
        ///</summary>
        public string sina_app_secret { get; set; }

        ///<summary>
        ///返现单位
        ///</summary>
        public string normevo_unit { get; set; }
    }
}
