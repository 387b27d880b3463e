/*
 * Builds the HTML fragments for four labels on the first load of the page, using rows from five
 * database queries. The about and product queries each return up to three recommended rows, and
 * both go into listinfo. Up to six recommended information rows go into listnews, and up to four
 * solutions rows go into listbbs. Every link row with levels 0 and controlposition 2 goes into
 * link. Each query fills its own DataSet through an OleDbDataAdapter, all over the one connection
 * held by myconn. Labels are extended with +=, so any text already in a label stays in front of
 * the new markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Security.Cryptography;

public class skin_jbf_ascx_default : System.Web.UI.UserControl
{
    protected System.Web.UI.WebControls.Label listinfo;
    protected System.Web.UI.WebControls.Label listnews;
    protected System.Web.UI.WebControls.Label listbbs;
    protected System.Web.UI.WebControls.Label link;
    /// <summary>
    /// One Conn per control instance. Its conn is opened once in Page_Load, and every command below
    /// uses it.
    /// </summary>
    Conn myconn = new Conn();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Nothing is queried on a postback, so the labels then show only what view state restores.
        if (!Page.IsPostBack)
        {
            myconn.ConnOpen();
            try
            {
                OleDbCommand cmdabout = new OleDbCommand("select top 3 * from channel_about where recommend<>0 order by sortrank asc,sendtime desc", myconn.conn);
                OleDbDataAdapter daabout = new OleDbDataAdapter();
                daabout.SelectCommand = cmdabout;
                DataSet dsabout = new DataSet();
                daabout.Fill(dsabout, "table");
                // With no rows, not even the wrapper div is written, so this column adds nothing
                // to listinfo.
                if (dsabout.Tables["table"].Rows.Count != 0)
                {
                    listinfo.Text += "<div style=\"width:189px;float:left;\">";
                    for (int i = 0; i < dsabout.Tables["table"].Rows.Count; i++)
                    {
                        listinfo.Text = listinfo.Text + "<li><a href=\"http://" + System.Web.HttpContext.Current.Request.Url.Host + "/about/" + dsabout.Tables["table"].Rows[i]["id"].ToString() + "/\" title=\"" + dsabout.Tables["table"].Rows[i]["id"].ToString() + "\">" + dsabout.Tables["table"].Rows[i]["chinaname"].ToString() + "</a></li>";
                    }
                    listinfo.Text += "</div>";
                }
                OleDbCommand cmdproduct = new OleDbCommand("select top 3 * from channel_product where recommend<>0 order by sortrank asc,sendtime desc", myconn.conn);
                OleDbDataAdapter daproduct = new OleDbDataAdapter();
                daproduct.SelectCommand = cmdproduct;
                DataSet dsproduct = new DataSet();
                daproduct.Fill(dsproduct, "table");
                if (dsproduct.Tables["table"].Rows.Count != 0)
                {
                    // The product column floats right while the about column floats left, both
                    // 189px wide, so the two sit side by side inside listinfo.
                    listinfo.Text += "<div style=\"width:189px;float:right;\">";
                    for (int i = 0; i < dsproduct.Tables["table"].Rows.Count; i++)
                    {
                        listinfo.Text = listinfo.Text + "<li><a href=\"http://" + System.Web.HttpContext.Current.Request.Url.Host + "/product/" + dsproduct.Tables["table"].Rows[i]["id"].ToString() + "/\" title=\"" + dsproduct.Tables["table"].Rows[i]["id"].ToString() + "\">" + dsproduct.Tables["table"].Rows[i]["chinaname"].ToString() + "</a></li>";
                    }
                    listinfo.Text += "</div>";
                }
                // This query is capped at six rows, so the "0" prefix below always yields
                // two-digit numbers 01 to 06. A tenth row would print as 010.
                OleDbCommand cmdblist = new OleDbCommand("select top 6 * from channel_information where recommend<>0 order by sortrank asc,sendtime desc", myconn.conn);
                OleDbDataAdapter dalist = new OleDbDataAdapter();
                dalist.SelectCommand = cmdblist;
                DataSet dslist = new DataSet();
                dalist.Fill(dslist, "table");
                if (dslist.Tables["table"].Rows.Count != 0)
                {
                    listnews.Text += "<div style=\"width:92px; float:left;\">";
                    for (int i = 0; i < dslist.Tables["table"].Rows.Count; i++)
                    {
                        // The first three rows get a left-floated number span, and rows four to
                        // six get a plain span. This splits the list visually into two groups of
                        // three.
                        if (i < 3)
                        {
                            listnews.Text = listnews.Text + "<li><span style=\"float:left\">0" + (i + 1) + "</span><a title=\"" + dslist.Tables["table"].Rows[i]["chinaname"].ToString() +
                                "\" href=\"http://" + System.Web.HttpContext.Current.Request.Url.Host + "/information/" + dslist.Tables["table"].Rows[i]["id"].ToString() + "/\">&nbsp;" + dslist.Tables["table"].Rows[i]["chinaname"].ToString() + "</a></li>";
                        }
                        else
                        {
                            listnews.Text = listnews.Text + "<li><span>0" + (i + 1) + "</span><a title=\"" + dslist.Tables["table"].Rows[i]["chinaname"].ToString() +
                                "\" href=\"http://" + System.Web.HttpContext.Current.Request.Url.Host + "/information/" + dslist.Tables["table"].Rows[i]["id"].ToString() + "/\">&nbsp;" + dslist.Tables["table"].Rows[i]["chinaname"].ToString() + "</a></li>";
                        }
                    }
                    listnews.Text += "</div>";
                }
                // Unlike the other lists, this query has no recommend filter. It takes the top
                // four of all solutions by sortrank, then by newest sendtime.
                OleDbCommand cmdrecbbs = new OleDbCommand("select top 4 * from channel_solutions order by sortrank asc,sendtime desc", myconn.conn);
                OleDbDataAdapter dalistbbs = new OleDbDataAdapter();
                dalistbbs.SelectCommand = cmdrecbbs;
                DataSet dslistbbs = new DataSet();
                dalistbbs.Fill(dslistbbs, "tablebbs");
                if (dslistbbs.Tables["tablebbs"].Rows.Count != 0)
                {
                    listbbs.Text += "<div style=\"width:92px; float:left;\">";
                    for (int i = 0; i < dslistbbs.Tables["tablebbs"].Rows.Count; i++)
                    {
                        if (i < 2)
                        {
                            // Solutions items are plain text with no link. Only the first two rows
                            // get the left-floated number span.
                            listbbs.Text = listbbs.Text + "<li><span style=\"float:left\">0" + (i + 1) + "</span>&nbsp;" + dslistbbs.Tables["tablebbs"].Rows[i]["chinaname"].ToString() + "</li>";
                        }
                        else
                        {
                            listbbs.Text = listbbs.Text + "<li><span>0" + (i + 1) + "</span>&nbsp;" + dslistbbs.Tables["tablebbs"].Rows[i]["chinaname"].ToString() + "</li>";
                        }
                    }
                    listbbs.Text += "</div>";
                }
                // The title block and the opening ul are added only when Clean.Power() returns
                // false. Any link rows are appended after it either way.
                if (!Clean.Power())
                {
                    link.Text += "<div class=\"cp_right_title\"><div class=\"images\"><img src=\"/images/index/ziyuan.gif\" alt=\"\" /></div></div><ul>";
                }
                // There is no top limit here, so every matching link row is written.
                OleDbCommand cmdlink = new OleDbCommand("select * from channel_link where levels=0 and controlposition=2 order by sortrank asc,sendtime desc", myconn.conn);
                OleDbDataAdapter dalink = new OleDbDataAdapter();
                dalink.SelectCommand = cmdlink;
                DataSet dslink = new DataSet();
                dalink.Fill(dslink, "tablelink");
                if (dslink.Tables["tablelink"].Rows.Count != 0)
                {
                    for (int i = 0; i < dslink.Tables["tablelink"].Rows.Count; i++)
                    {
                        // The href is the stored url column used as is, not a host-based path like
                        // the other lists. Each link sets target "blank".
                        link.Text = link.Text + "<li><a href=\"" + dslink.Tables["tablelink"].Rows[i]["url"].ToString() +
                            "\" target=\"blank\" >" + dslink.Tables["tablelink"].Rows[i]["chinaname"].ToString() + "</a></li>";
                    }
                }
            }
            finally
            {
                // The connection stays open across all five queries and is closed once here, also
                // when a query throws.
                myconn.ConnClose();
            }
        }
    }
}
