-- The site's database: every table and column that the SQL and row reads in src/ use.
-- The start command makes web/data/#dorvitra.mdb from this file when it is absent.
PRAGMA journal_mode=WAL;

-- licence key read by Clean.Power
CREATE TABLE [key] (id INTEGER PRIMARY KEY, keywords TEXT);
INSERT INTO [key] (keywords) VALUES ('site');

-- administrators; adminpass is FormsAuthentication's MD5, admincode the permission codes
CREATE TABLE [admin] (adminid INTEGER PRIMARY KEY, Adminuser TEXT, adminpass TEXT, admincode TEXT, title TEXT, admindatetime DATETIME);
INSERT INTO [admin] (Adminuser, adminpass, admincode, title) VALUES ('admin', '0192023A7BBD73250516F069DF18B500', 'addclass|adminclass|1848|148|548|editother|addpic|adminonline|backup|editconfig|editpass', 'administrator');

CREATE TABLE crm_adminclass (AdminClassId INTEGER PRIMARY KEY, ClassName TEXT, flag INTEGER DEFAULT 0, Description TEXT, Power TEXT, orders INTEGER DEFAULT 0);
CREATE TABLE crm_admin (admin_id INTEGER PRIMARY KEY, AdminClassId INTEGER);

-- automatic inner links of article texts (Clean.Decodehtml)
CREATE TABLE Dortatec_neoption (id INTEGER PRIMARY KEY, Dortatec_neid INTEGER DEFAULT 1, Dortatec_neword TEXT, Dortatec_neurl TEXT);

-- skin default
CREATE TABLE Zalrenia_information (Zalrenia_id INTEGER PRIMARY KEY, Zalrenia_classid INTEGER, Zalrenia_name TEXT, Zalrenia_specl INTEGER DEFAULT 0, Zalrenia_addtime DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE Zalrenia_news (Zalrenia_id INTEGER PRIMARY KEY, Zalrenia_name TEXT, Zalrenia_urlec TEXT, Zalrenia_specl INTEGER DEFAULT 0);
CREATE TABLE Zalrenia_product (Zalrenia_id INTEGER PRIMARY KEY, Zalrenia_classid INTEGER, Zalrenia_name TEXT);
CREATE TABLE Zalrenia_machine (Zalrenia_id INTEGER PRIMARY KEY, Zalrenia_classid INTEGER, Zalrenia_name TEXT);
CREATE TABLE Zalrenia_guestbook (id INTEGER PRIMARY KEY, _title TEXT);
CREATE TABLE faq_column (id INTEGER PRIMARY KEY, faq_tit TEXT, faq_link TEXT, faq_order INTEGER DEFAULT 0);
CREATE TABLE web_class (id INTEGER PRIMARY KEY, classid INTEGER, cname TEXT, url TEXT, real_url TEXT, bclassname TEXT DEFAULT '', sclassname TEXT DEFAULT '', xtype TEXT DEFAULT '', isshow INTEGER DEFAULT 1, xuhao INTEGER DEFAULT 0);

-- skin black (product and news are also the dashboard's and the 'other' page's tables)
CREATE TABLE product (productid INTEGER PRIMARY KEY, Info_Id INTEGER, Info_Class TEXT, Info_Title TEXT, Info_Tips TEXT, Info_Display INTEGER DEFAULT 1, Info_HitsExam INTEGER DEFAULT 0, Info_Time DATETIME DEFAULT (datetime('now','localtime')), date DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE news (id INTEGER PRIMARY KEY, tid INTEGER, title TEXT, content TEXT, table_name TEXT, px INTEGER DEFAULT 0, date DATETIME DEFAULT (datetime('now','localtime')), Info_Id INTEGER, Info_Class TEXT, Info_Title TEXT, Info_Tips TEXT, Info_Display INTEGER DEFAULT 1, Info_Time DATETIME DEFAULT (datetime('now','localtime')), Info_Uptime DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE production (id INTEGER PRIMARY KEY, tid INTEGER, title TEXT, table_name TEXT, px INTEGER DEFAULT 0, date DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE bbs_Love (bbs_Id INTEGER PRIMARY KEY, bbs_Cname TEXT, bbs_Display INTEGER DEFAULT 1, bbs_Cday DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE Link (Link_Id INTEGER PRIMARY KEY, Link_Name TEXT, Link_Url TEXT, Link_Display INTEGER DEFAULT 1, Link_Time DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE ReadMe (id INTEGER PRIMARY KEY, Class_Name TEXT, class TEXT, ClassZ_Name TEXT, ClassZ_Url TEXT, ClassZ_Tips TEXT);

-- skin jbf
CREATE TABLE channel_about (id INTEGER PRIMARY KEY, chinaname TEXT, recommend INTEGER DEFAULT 0, sortrank INTEGER DEFAULT 0, sendtime DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE channel_product (id INTEGER PRIMARY KEY, chinaname TEXT, recommend INTEGER DEFAULT 0, sortrank INTEGER DEFAULT 0, sendtime DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE channel_information (id INTEGER PRIMARY KEY, chinaname TEXT, recommend INTEGER DEFAULT 0, sortrank INTEGER DEFAULT 0, sendtime DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE channel_solutions (id INTEGER PRIMARY KEY, chinaname TEXT, sortrank INTEGER DEFAULT 0, sendtime DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE channel_link (id INTEGER PRIMARY KEY, chinaname TEXT, url TEXT, levels INTEGER DEFAULT 0, controlposition INTEGER DEFAULT 2, sortrank INTEGER DEFAULT 0, sendtime DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE channel_sorting (id INTEGER PRIMARY KEY, channel TEXT, chinaname TEXT, sortrank INTEGER DEFAULT 0);
CREATE TABLE B_info (id INTEGER PRIMARY KEY, nodeid INTEGER, title TEXT, delstate INTEGER DEFAULT 1, addtime DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE B_product (id INTEGER PRIMARY KEY, nodeid INTEGER, title TEXT, delstate INTEGER DEFAULT 1);
CREATE TABLE B_machine (id INTEGER PRIMARY KEY, nodeid INTEGER, title TEXT, delstate INTEGER DEFAULT 1);

-- list headings, detail pages, search, contact form, sitemap
CREATE TABLE SKPz_Sort (id INTEGER PRIMARY KEY, src INTEGER, title TEXT, keywords TEXT, description TEXT);
CREATE TABLE sl_class (id INTEGER PRIMARY KEY, c_name TEXT, c_keywords TEXT, c_description TEXT);
CREATE TABLE SKPz_Product (id INTEGER PRIMARY KEY, src INTEGER, ssort TEXT, Name TEXT, productcode TEXT, price TEXT, explain TEXT, picrul TEXT, Integral INTEGER DEFAULT 0);
CREATE TABLE products (id INTEGER PRIMARY KEY, classid INTEGER, classname TEXT, title TEXT, model TEXT, keywords TEXT, content TEXT, samount INTEGER DEFAULT 0);
CREATE TABLE class (id INTEGER PRIMARY KEY, classname TEXT, name TEXT, type INTEGER DEFAULT 0, px INTEGER DEFAULT 0);
CREATE TABLE article (id INTEGER PRIMARY KEY, ClassID INTEGER, ClassName TEXT, Title TEXT, contents TEXT, theme INTEGER DEFAULT 0, hits INTEGER DEFAULT 0, UpdateTime DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE sl_message (id INTEGER PRIMARY KEY, m_title TEXT, m_content TEXT, m_url TEXT, m_ifcheck INTEGER DEFAULT 1);
CREATE TABLE sl_searchkey (id INTEGER PRIMARY KEY, s_keyword TEXT, s_paixu INTEGER DEFAULT 0, s_time TEXT, s_visit INTEGER DEFAULT 0);
CREATE TABLE onlineset (id INTEGER PRIMARY KEY, serviceName TEXT, titlenub TEXT, info TEXT, email TEXT);
CREATE TABLE guestbook (id INTEGER PRIMARY KEY, title TEXT, username TEXT, type TEXT, tel TEXT, eamil TEXT, bbstxt TEXT, onlinetitle TEXT, addtime DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE arclink (id INTEGER PRIMARY KEY, img TEXT);

-- dashboard counts
CREATE TABLE info (infoid INTEGER PRIMARY KEY, infodate DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE machine (machineid INTEGER PRIMARY KEY, recommenddate DATETIME DEFAULT (datetime('now','localtime')));

-- admin pages
CREATE TABLE Product_class (id INTEGER PRIMARY KEY, classname TEXT, classword TEXT, classinfo TEXT, classpid TEXT);
CREATE TABLE c_ad (c_ad_id INTEGER PRIMARY KEY, c_ad_type TEXT, c_ad_title TEXT, c_ad_content TEXT, c_ad_homeurl DATETIME, c_ad_admin TEXT);
CREATE TABLE c_ad_img (id INTEGER PRIMARY KEY, c_ad_id INTEGER, c_shangchuan TEXT, c_ad_admin TEXT);
CREATE TABLE Product_other (id INTEGER PRIMARY KEY, othertitle TEXT, othertext TEXT, manager TEXT);
CREATE TABLE picinfo (id INTEGER PRIMARY KEY, picadr TEXT, picid INTEGER, classid INTEGER, manager TEXT);
