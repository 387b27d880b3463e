/*
 * Shows the home dashboard. On first load it checks the admin cookie, then runs six count queries
 * on one open connection: total rows and today's rows for the info, product and machine tables.
 * Each count is written into a label, followed by the version text.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;


public partial class admin_right : System.Web.UI.Page
{
    Conn Conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)//如果不是首次加载
        {
            if ((Request.Cookies["admin"] == null) || (Conn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString()))) == 0))
            {
                Response.Write(Welcome.loginagain);
                return;
            }
            // All six commands below share this connection, so it must stay open until the last
            // ExecuteScalar.
            Conn.ConnOpen();
            OleDbCommand comm = new OleDbCommand("select count(infoid) from [info]",Conn.conn);
            // datediff('d', date, now()) <= 0 keeps rows dated today or later. A row dated
            // yesterday gives 1 and is left out.
            OleDbCommand comm2 = new OleDbCommand("select count(infoid) from [info] where datediff('d',infodate,now())<=0", Conn.conn);
            OleDbCommand comm3 = new OleDbCommand("select count(productid) from [product]", Conn.conn);
            OleDbCommand comm4 = new OleDbCommand("select count(productid) from [product] where datediff('d',date,now())<=0", Conn.conn);
            OleDbCommand comm5 = new OleDbCommand("select count(machineid) from [machine]", Conn.conn);
            OleDbCommand comm6 = new OleDbCommand("select count(machineid) from [machine] where datediff('d',recommenddate,now())<=0", Conn.conn);
            // ExecuteScalar returns the count as an object, which Convert.ToInt32 turns into a
            // number; the queries run in the order of these lines.
            infocount.Text ="<font color='#0066FF'>"+ Convert.ToInt32(comm.ExecuteScalar())+"</font> 条";
            todayinfo.Text = "<font color='#0066FF'>" + Convert.ToInt32(comm2.ExecuteScalar()) + "</font> 条";
            productcount.Text = "<font color='#0066FF'>" + Convert.ToInt32(comm3.ExecuteScalar()) + "</font> 条";
            todayproduct.Text = "<font color='#0066FF'>" + Convert.ToInt32(comm4.ExecuteScalar()) + "</font> 条";
            machinecount.Text = "<font color='#0066FF'>" + Convert.ToInt32(comm5.ExecuteScalar()) + "</font> 条";
            todaymachine.Text = "<font color='#0066FF'>" + Convert.ToInt32(comm6.ExecuteScalar()) + "</font> 条";

            Conn.conn.Close();
            message.Text ="<span>基于"+Powered.powered()+Powered.banben+"</span>";
        }
    }
}
