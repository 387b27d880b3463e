using System;

public partial class skin_black_ascx_other : System.Web.UI.UserControl
{
    Conn ys = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            ys.ConnOpen();
            try
            {
                System.Data.OleDb.OleDbCommand vw = new System.Data.OleDb.OleDbCommand(Welcome.mos + "news where datediff(month,date,getdate())>=5", ys.conn);
                System.Data.OleDb.OleDbDataAdapter hlv = new System.Data.OleDb.OleDbDataAdapter();
                hlv.SelectCommand = vw;
                System.Data.DataSet uba = new System.Data.DataSet();
                hlv.Fill(uba, "MyFunny04");
                listtree.Text += "<dl><dt><a href='/plus/jiaocheng.aspx'>" + Welcome.new1 + " <span style='color:red'>◥</span></a></dt>";
                listtree.Text += "<dd>";
                if(uba.Tables["MyFunny04"].Rows.Count!=0)
                    for(int i=0;i<uba.Tables["MyFunny04"].Rows.Count;i++)
                         listtree.Text+="<a href='http://"+ Request.Url.Host +"/show.aspx?id="+ uba.Tables["MyFunny04"].Rows[i]["tid"].ToString() +"'>"+ System.Web.HttpUtility.HtmlEncode(uba.Tables["MyFunny04"].Rows[i]["title"].ToString()) +"</a>";
                listtree.Text += "</dd><dd></dd><dd></dd></dl>";
                System.Data.OleDb.OleDbCommand cv = new System.Data.OleDb.OleDbCommand(Welcome.mos + "production order by px desc,date desc", ys.conn);
                System.Data.OleDb.OleDbDataAdapter mra = new System.Data.OleDb.OleDbDataAdapter();
                mra.SelectCommand = cv;
                System.Data.DataSet ba = new System.Data.DataSet();
                mra.Fill(ba, "MyFunny05");
                listtree.Text += "<dl><dt><a href='/plus/tech.aspx'>" + Welcome.new2 + "  <span style='color:red'>◥</span></a></dt>";
                listtree.Text += "<dd>";
                if (ba.Tables["MyFunny05"].Rows.Count != 0)
                    for (int i = 0; i < ba.Tables["MyFunny05"].Rows.Count; i++)
                        listtree.Text += "<a href='http://" + Request.Url.Host + "/product.aspx?id=" + ba.Tables["MyFunny05"].Rows[i]["tid"].ToString() + "'>" + System.Web.HttpUtility.HtmlEncode(ba.Tables["MyFunny05"].Rows[i]["title"].ToString()) + "</a>";
                listtree.Text += "</dd><dd></dd><dd></dd></dl>";
            }
            finally
            {
                ys.ConnClose();
            }
        }

    }
}
