-- Schema of the site's database (SQLite, opened by the OLE DB stand-in in stubs/OleDb).
CREATE TABLE fx_config (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    site_name VARCHAR(255) DEFAULT '', stat_code TEXT DEFAULT '', home_title VARCHAR(255) DEFAULT '',
    icp VARCHAR(255) DEFAULT '', [domain] VARCHAR(63) DEFAULT '', url VARCHAR(255) DEFAULT '',
    copyright TEXT DEFAULT '', keywords VARCHAR(255) DEFAULT '', description VARCHAR(255) DEFAULT '',
    top_ad TEXT DEFAULT '', alimama_pid VARCHAR(50) DEFAULT '', taobaoke_app_url VARCHAR(255) DEFAULT '',
    taobaoke_app_key VARCHAR(50) DEFAULT '', taobaoke_app_secret VARCHAR(50) DEFAULT '',
    taobaoke_nick_name VARCHAR(50) DEFAULT '', bad_words TEXT DEFAULT '', pay_pcnt DECIMAL DEFAULT 0,
    task_monitor_seconds INTEGER DEFAULT 0, passport_id VARCHAR(255) DEFAULT '', passport_key VARCHAR(255) DEFAULT '',
    des3_key CHAR(24) DEFAULT '', notice TEXT DEFAULT '', install_time VARCHAR(50) DEFAULT '',
    normevo_unit VARCHAR(50) DEFAULT ''
);

CREATE TABLE fx_user (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    uid VARCHAR(50), pwd CHAR(32), email VARCHAR(50) DEFAULT '', alipay VARCHAR(50) DEFAULT '',
    alipay_name VARCHAR(128) DEFAULT '', reg_time DATETIME DEFAULT (datetime('now', 'localtime')),
    reg_ip VARCHAR(32) DEFAULT '', login_time DATETIME DEFAULT (datetime('now', 'localtime')),
    login_ip VARCHAR(32) DEFAULT '', is_admin SMALLINT DEFAULT 0, introducer BIGINT DEFAULT 0,
    qq VARCHAR(20) DEFAULT '', tel VARCHAR(20) DEFAULT '', bind_taobao VARCHAR(50) DEFAULT '',
    bind_sina VARCHAR(50) DEFAULT '', alipay_user_id BIGINT DEFAULT 0
);

CREATE TABLE fx_report (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    outer_code VARCHAR(60) DEFAULT '', trade_id BIGINT DEFAULT 0, pay_time DATETIME, pay_price DECIMAL DEFAULT 0,
    num_iid BIGINT DEFAULT 0, item_title VARCHAR(60) DEFAULT '', item_num BIGINT DEFAULT 0,
    category_id BIGINT DEFAULT 0, category_name VARCHAR(60) DEFAULT '', shop_title VARCHAR(60) DEFAULT '',
    commission_rate DECIMAL DEFAULT 0, commission DECIMAL DEFAULT 0, fact_commission_rate DECIMAL DEFAULT 0,
    fact_commission DECIMAL DEFAULT 0, seller_nick VARCHAR(60) DEFAULT '', bonus_percentage DECIMAL DEFAULT 0,
    bonus DECIMAL DEFAULT 0, status SMALLINT DEFAULT 0, claim_time DATETIME, alipay VARCHAR(50) DEFAULT '',
    alipay_name VARCHAR(128) DEFAULT '', ip VARCHAR(32) DEFAULT ''
);

CREATE TABLE fx_getmoney (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    user_id INTEGER DEFAULT 0, money DECIMAL DEFAULT 0, get_time DATETIME DEFAULT (datetime('now', 'localtime')),
    status SMALLINT DEFAULT 0, report_ids TEXT DEFAULT ''
);

CREATE TABLE fx_buy_record (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    num_iid BIGINT DEFAULT 0, mobile VARCHAR(20) DEFAULT '', buy_time DATETIME DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE fx_task (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    minitor_time DATETIME DEFAULT (datetime('now', 'localtime'))
);

-- The gateway, app key, secret, nick and passport are those registered at the partner stand-in
-- (stubs/partners/web.config); install/ sets des3_key.
INSERT INTO fx_config (site_name, home_title, pay_pcnt, task_monitor_seconds, normevo_unit, taobaoke_app_url,
    taobaoke_app_key, taobaoke_app_secret, taobaoke_nick_name, passport_id, passport_key, notice)
VALUES ('NormeVo', 'NormeVo', 0.5, 7200, '元', 'http://127.0.0.1:5656/top/router.ashx',
    '21000001', 'sandbox0secret', 'normevo_tk', '1001', 'passkey1001', '欢迎光临，购物返现请先注册。');
INSERT INTO fx_task (minitor_time) VALUES (datetime('now', 'localtime'));
