/*
 * Builds the site's home-page blocks on the first request only, by running five queries in turn
 * over one shared connection and appending the results as HTML into four labels. Class '1' and
 * class '3' information rows both land in listinfo as two separate lists. News rows go to
 * listnews, guestbook titles to listbbs, and link rows to link, after an optional welcome text.
 * The connection is opened once before the first query and closed after the last, so any new query
 * must sit between those two calls.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Data.OleDb;
public partial class skin_default_ascx_default : System.Web.UI.UserControl
{
    /// <summary>
    /// One Conn per control instance; its conn is the connection every command in Page_Load uses.
    /// </summary>
    Conn Conn = new Conn();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Every block appends with += or Text + ..., so the labels are filled only on the first
        // request and are not rebuilt on postbacks.
        if (!Page.IsPostBack)
        {
            // OleDbDataAdapter.Fill leaves a connection that is already open still open, so
            // opening it here lets all five Fill calls reuse it instead of each opening and
            // closing it.
            Conn.ConnOpen();

            // Only the first two rows by Zalrenia_specl descending are shown; classid is compared as
            // the string '1', not a number.
            OleDbCommand objCmd1 = new OleDbCommand(@"SELECT top 2 * FROM [Zalrenia_information] where Zalrenia_classid='1' order by Zalrenia_specl desc", Conn.conn);
            OleDbDataAdapter objAdapter1 = new OleDbDataAdapter();
            objAdapter1.SelectCommand = objCmd1;
            DataSet DS1 = new DataSet();
            // "aldarex_user" is only the DataTable key inside DS1; the lookups below must use the
            // same name.
            objAdapter1.Fill(DS1, "aldarex_user");
            // With zero rows no <ul> is written at all, so the label gets no empty list.
            if (DS1.Tables["aldarex_user"].Rows.Count != 0)
            {
                listinfo.Text += @"<ul>";
                for (int i = 0; i < DS1.Tables["aldarex_user"].Rows.Count; i++)
                {
                    // Links are absolute, built from the request host with an http scheme; the
                    // image URL is relative and keyed by the same Zalrenia_id.
                    listinfo.Text =listinfo.Text+ @"<li><a href='http://" + System.Web.HttpContext.Current.Request.Url.Host + @"/information_content.html?id=" + DS1.Tables["aldarex_user"].Rows[i]["Zalrenia_id"].ToString() + @"'><img src='/image.html?id=" + DS1.Tables["aldarex_user"].Rows[i]["Zalrenia_id"].ToString() + @"' alt='' /><br />" + HttpUtility.HtmlEncode(DS1.Tables["aldarex_user"].Rows[i]["Zalrenia_name"].ToString()) + @"</a></li>";
                }
                listinfo.Text += @"</ul>";
            }

            #region
            // Same shape as the first block but for classid '3', linking to case_content.html; it
            // appends to the same listinfo label, so it can render up to two lists of two items
            // each.
            OleDbCommand objCmd2 = new OleDbCommand(@"SELECT top 2 * FROM [Zalrenia_information] where Zalrenia_classid='3' order by Zalrenia_specl desc", Conn.conn);
            OleDbDataAdapter objAdapter2 = new OleDbDataAdapter();
            objAdapter2.SelectCommand =objCmd2;
            DataSet DS2 = new DataSet();
            objAdapter2.Fill(DS2, "Zalrenia_case");
            if (DS2.Tables["Zalrenia_case"].Rows.Count != 0)
            {
                listinfo.Text += @"<ul>";
                for (int i = 0; i < DS2.Tables["Zalrenia_case"].Rows.Count; i++)
                {
                    listinfo.Text = listinfo.Text + @"<li><a href='http://" + System.Web.HttpContext.Current.Request.Url.Host + @"/case_content.html?id=" + DS2.Tables["Zalrenia_case"].Rows[i]["Zalrenia_id"].ToString() + @"'><img src='/image.html?id=" + DS2.Tables["Zalrenia_case"].Rows[i]["Zalrenia_id"].ToString() + @"' alt='' /><br />" + HttpUtility.HtmlEncode(DS2.Tables["Zalrenia_case"].Rows[i]["Zalrenia_name"].ToString()) + @"</a></li>";
                }
                listinfo.Text += @"</ul>";
            }
            #endregion

            #region
            // News rows supply their own image source from Zalrenia_urlec and open their link in a
            // new window.
            OleDbCommand objCmd3 = new OleDbCommand(@"SELECT top 2 * FROM [Zalrenia_news] order by Zalrenia_specl desc", Conn.conn);
            OleDbDataAdapter objAdapter3 = new OleDbDataAdapter();
            objAdapter3.SelectCommand = objCmd3;
            DataSet DS3 = new DataSet();
            // The table key differs from the source table's name; only its agreement with the
            // lookups below matters.
            objAdapter3.Fill(DS3, "daltazo_news");
            if (DS3.Tables["daltazo_news"].Rows.Count != 0)
            {
                listnews.Text += @"<ul>";
                for (int i = 0; i < DS3.Tables["daltazo_news"].Rows.Count; i++)
                {
                    listnews.Text = listnews.Text + @"<li><img src='" + DS3.Tables["daltazo_news"].Rows[i]["Zalrenia_urlec"].ToString() + @"' alt='' /><a href='http://" + System.Web.HttpContext.Current.Request.Url.Host + @"/information_content.html?id=" + DS3.Tables["daltazo_news"].Rows[i]["Zalrenia_id"].ToString() + @"' target='_blank'>" + DS3.Tables["daltazo_news"].Rows[i]["Zalrenia_name"].ToString() + @"</a></li>";
                }
                listnews.Text += @"</ul>";
            }
            #endregion


            #region
            // There is no ORDER BY, so which seven guestbook rows come back is left to the
            // database.
            OleDbCommand objCmd5 = new OleDbCommand(@"SELECT top 7 * FROM [Zalrenia_guestbook]", Conn.conn);
            OleDbDataAdapter objAdapter5 = new OleDbDataAdapter();
            objAdapter5.SelectCommand = objCmd5;
            DataSet DS5 = new DataSet();
            objAdapter5.Fill(DS5, "mimeren_guestbook");
            if (DS5.Tables["mimeren_guestbook"].Rows.Count != 0)
            {
                listbbs.Text += @"<ul>";
                for (int i = 0; i < DS5.Tables["mimeren_guestbook"].Rows.Count; i++)
                {
                    // The guestbook title is HTML-encoded here, like the information names above;
                    // the news and link lists write database values into markup as they are.
                    listbbs.Text =listbbs.Text + @"<li>" + HttpUtility.HtmlEncode(DS5.Tables["mimeren_guestbook"].Rows[i]["_title"].ToString()) + @"</li>";
                }
                listbbs.Text += @"</ul>";
            }
            #endregion

            // The welcome text goes in only when Clean.Power() returns false, and it comes before
            // the link entries appended below.
            if (!Clean.Power())
            {
                link.Text += @"欢迎访问官方网站！";
            }

            #region
            // All faq_column rows are read with no row limit, in faq_order order, and each becomes
            // one link.
            OleDbCommand objCmd6 = new OleDbCommand(@"SELECT * FROM [faq_column] order by faq_order", Conn.conn);
            OleDbDataAdapter objAdapter6 = new OleDbDataAdapter();
            objAdapter6.SelectCommand = objCmd6;
            DataSet DS6 = new DataSet();
            objAdapter6.Fill(DS6, "renraria2_link");
            if (DS6.Tables["renraria2_link"].Rows.Count != 0)
            {
                for (int i = 0; i < DS6.Tables["renraria2_link"].Rows.Count; i++)
                {
                    // Each link is preceded by two full-width spaces; faq_tit is joined as an
                    // object, so a DBNull value becomes empty text.
                    link.Text = link.Text+@"　　<a href='" + DS6.Tables["renraria2_link"].Rows[i]["faq_link"].ToString() + @"' target='_blank'>" + DS6.Tables["renraria2_link"].Rows[i]["faq_tit"] + @"</a>";
                }
            }
            #endregion

            // Closed after the last query; nothing after this point reads from the connection.
            Conn.ConnClose();
        }
    }
}
