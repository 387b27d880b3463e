/*
 * Fills ASP.NET list controls from three sources: names found in a folder mapped from a virtual
 * path, rows returned by SQL through the shared conn field, and fixed item sets. The folder
 * methods build a one-column DataTable named "file" and bind it as both text and value. Most SQL
 * methods hand the query to conn.Xiandatads and bind conn.ds, so one List instance reuses that
 * DataSet across calls. Listclass instead opens conn, fills its own DataSet and closes the
 * connection. Several methods end by inserting a prompt item with an empty value at index 0 and
 * selecting it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

/// <summary>
/// List 的摘要说明
/// </summary>
public class List
{
    /// <summary>
    /// Shared by every method that queries. Listclass opens and closes it, and the others read
    /// conn.ds after calling Xiandatads, so calls on one instance share the same DataSet.
    /// </summary>
    Conn conn = new Conn();
    public List()
    {
    }
    /// <summary>
    /// Binds the names of the files directly inside the mapped folder, without subfolders, after a
    /// blank entry whose text and value are both "". A folder holding two files yields three items:
    /// the blank one and one per file.
    /// </summary>
    public void Listfile(ListBox ListBox1,string strfilepath)
    {
        //Create a new DataTable.
        DataTable dtCourseFiles = new DataTable();

        //Declare DataColumn variable.
        DataColumn dColumn;
        // Create new DataColumn, set DataType, ColumnName and add to DataTable.
        dColumn = new DataColumn("file", typeof(System.String));
        dtCourseFiles.Columns.Add(dColumn);
        // GetFiles below throws if the mapped folder does not exist.
        DirectoryInfo theFolder = new DirectoryInfo(  HttpContext.Current.Server.MapPath(strfilepath ?? ""));
        dtCourseFiles.Rows.Add("");//目的为把绑定显示的第一条写为空
        //寻找文件名
        FileInfo[] theInfoFile = theFolder.GetFiles();
        foreach (FileInfo nextFile in theInfoFile)
        {
            DataRow row = dtCourseFiles.NewRow();
            // Only the file name is stored; a FileInfo's text can be its full path.
            row[0] = nextFile.Name;
            dtCourseFiles.Rows.Add(row);
        }
        ListBox1.DataSource = dtCourseFiles;
        ListBox1.DataTextField = "file";
        ListBox1.DataValueField = "file";
        ListBox1.DataBind();
    }
    /// <summary>
    /// Binds the same way as Listfile but lists the names of the immediate subfolders and adds no
    /// blank entry, so a folder with no subfolders binds an empty table.
    /// </summary>
    public void Listskin(ListBox ListBox1, string strfilepath)
    {
        //Create a new DataTable.
        DataTable dtCourseFiles = new DataTable();

        //Declare DataColumn variable.
        DataColumn dColumn;
        // Create new DataColumn, set DataType, ColumnName and add to DataTable.
        dColumn = new DataColumn("file", typeof(System.String));
        dtCourseFiles.Columns.Add(dColumn);
        DirectoryInfo theFolder = new DirectoryInfo(HttpContext.Current.Server.MapPath(strfilepath ?? ""));
        DirectoryInfo[] theDirectoryFile = theFolder.GetDirectories();
        foreach (DirectoryInfo nextFile in theDirectoryFile)
        {
            DataRow row = dtCourseFiles.NewRow();
            row[0] = nextFile.Name;
            dtCourseFiles.Rows.Add(row);
        }
        ListBox1.DataSource = dtCourseFiles;
        ListBox1.DataTextField = "file";
        ListBox1.DataValueField = "file";
        ListBox1.DataBind();
    }

    /// <summary>
    /// strwhere is appended verbatim as the WHERE condition. Only the exact empty string skips the
    /// clause; a null strwhere takes the else branch. Rows come back ordered by px ascending.
    /// </summary>
    public void Listclass(DropDownList DropDownList1,string strwhere)
    {
        string strsql;
        if (strwhere == "")
        {
            strsql = "select * from [class] order by px asc";
        }
        else
        {
            strsql = "select * from [class] where " + strwhere + "  order by px asc";
        }
        conn.ConnOpen();
        OleDbCommand mycom = new OleDbCommand(strsql, conn.conn);
        OleDbDataAdapter adapter = new OleDbDataAdapter();
        adapter.SelectCommand = mycom;
        DataSet ds = new DataSet();
        try
        {
            // The table is named "user", and the loop below reads it by that name.
            adapter.Fill(ds, "user");
        }
        catch
        {
            conn.ConnClose();
            throw;
        }
        if (ds.Tables["user"].Rows.Count != 0)
        {
            // Each row is inserted at index i, so rows keep query order ahead of any items already
            // in the control. The text is "[label]name" and the value is "type|id"; for example,
            // type 1 with id 7 gives the value "1|7".
            for (int i = 0; i < ds.Tables["user"].Rows.Count; i++)
            {
                // Types other than 0, 1 and 2 leave the label empty, which gives the text
                // "[]name".
                string dw = "";
                
                if (ds.Tables["user"].Rows[i]["type"].ToString() == "0")
                {
                    dw = "单页";
                }
                else if (ds.Tables["user"].Rows[i]["type"].ToString() == "1")
                {
                    dw = "图文";
                }
                else if (ds.Tables["user"].Rows[i]["type"].ToString() == "2")
                {
                    dw = "链接";
                }
                DropDownList1.Items.Insert(i, new ListItem("["+dw+"]"+ds.Tables["user"].Rows[i]["name"].ToString(), ds.Tables["user"].Rows[i]["type"].ToString() + "|" + ds.Tables["user"].Rows[i]["id"].ToString()));
            }
        }
        // The prompt is inserted after the loop, so it ends up at index 0 and FindByValue("")
        // finds it first.
        DropDownList1.Items.Insert(0, new ListItem("请选择", ""));
        DropDownList1.Items.FindByValue("").Selected = true;
        // The connection is closed here on the normal path and in the catch above when Fill throws.
        conn.ConnClose();
    }
    
    /// <summary>
    /// Binds name as text and id as value from conn.ds as it stands after Xiandatads(sql). Unlike
    /// Listadmin, it adds no prompt item.
    /// </summary>
    public void Listnotice(DropDownList DropDownList1,string sql)
    {
        conn.Xiandatads(sql);
        DropDownList1.DataTextField = "name";
        DropDownList1.DataValueField = "id";
        DropDownList1.DataSource = conn.ds;
        DropDownList1.DataBind();
    }
   
    /// <summary>
    /// Works like Listnotice, except the text comes from the serviceName column.
    /// </summary>
    public void Listonline(DropDownList DropDownList1, string sql)
    {
        conn.Xiandatads(sql);
        DropDownList1.DataTextField = "serviceName";
        DropDownList1.DataValueField = "id";
        DropDownList1.DataSource = conn.ds;
        DropDownList1.DataBind();
    }
    /// <summary>
    /// 管理员权限绑定
    /// </summary>
    /// <param name="DropDownList1"></param>
    /// <param name="strsql">传入SQL语句</param>
    /// <param name="strtext">docs:值</param>
    /// <param name="strword">docs:内容</param>
    public void Listadmin(DropDownList DropDownList1, string strsql, string strtext, string strword)
    {
        // The caller chooses the columns: strtext names the text column and strword the value
        // column. DataBind replaces the item list by default, so the prompt has to be inserted
        // afterwards to survive.
        conn.Xiandatads(strsql);
        DropDownList1.DataTextField = strtext;
        DropDownList1.DataValueField = strword;
        DropDownList1.DataSource = conn.ds;
        DropDownList1.DataBind();
        DropDownList1.Items.Insert(0, new ListItem("请选择权限", ""));
        DropDownList1.Items.FindByValue("").Selected = true;
    }
    /// <summary>
    /// 文章类型
    /// </summary>
    /// <param name="DropDownList1"></param>
    public void Listtype(DropDownList DropDownList1)
    {
        // The fixed indexes 0 to 3 put these entries ahead of any existing items. Their values "",
        // "0", "1" and "2" are strings.
        DropDownList1.Items.Insert(0, new ListItem("请选择", ""));
        DropDownList1.Items.Insert(1, new ListItem("文字", "0"));
        DropDownList1.Items.Insert(2, new ListItem("图片", "1"));
        DropDownList1.Items.Insert(3, new ListItem("视频", "2"));
        DropDownList1.Items.FindByValue("").Selected = true;
    }
    /// <summary>
    /// 用户权限
    /// </summary>
    /// <param name="CheckBoxList1"></param>
    public void Listrole(CheckBoxList CheckBoxList1)
    {
        // Add appends, so the 15 entries follow any existing items. Values ending in 0000 head a
        // group, and each "///" entry after a head shares that head's first digit, for example
        // 40001 to 40004 under 40000.
        CheckBoxList1.Items.Add(new ListItem("360°黄页管理", "10000"));
        CheckBoxList1.Items.Add(new ListItem("///和企业信息发布与维护", "10001"));
        CheckBoxList1.Items.Add(new ListItem("///服务与证书", "10002"));
        CheckBoxList1.Items.Add(new ListItem("///求购", "10003"));
        CheckBoxList1.Items.Add(new ListItem("出口助手", "20000"));
        CheckBoxList1.Items.Add(new ListItem("///展会与联系商人", "20001"));
        CheckBoxList1.Items.Add(new ListItem("///ID SHOW 管理", "20002"));
        CheckBoxList1.Items.Add(new ListItem("商友圈", "30000"));
        CheckBoxList1.Items.Add(new ListItem("///发送与编辑", "30001"));
        CheckBoxList1.Items.Add(new ListItem("///互动", "30002"));
        CheckBoxList1.Items.Add(new ListItem("知识产权", "40000"));
        CheckBoxList1.Items.Add(new ListItem("///查询与诚信认证", "40001"));
        CheckBoxList1.Items.Add(new ListItem("///投诉处理", "40002"));
        CheckBoxList1.Items.Add(new ListItem("///法律咨询", "40003"));
        CheckBoxList1.Items.Add(new ListItem("///商标与专利保护", "40004"));
    }
    
    /// <summary>
    /// 操作按钮绑定
    /// </summary>
    /// <param name="DropDownList1"></param>
    /// <param name="strsql">传入SQL语句</param>
    /// <param name="strtext">docs:值</param>
    /// <param name="strword">docs:内容</param>
    public void Drop(DropDownList DropDownList1, string strsql, string strtext, string strword)
    {
        // Follows the Listadmin pattern with its own prompt text; strtext and strword name the
        // text and value columns.
        conn.Xiandatads(strsql);
        DropDownList1.DataTextField = strtext;
        DropDownList1.DataValueField = strword;
        DropDownList1.DataSource = conn.ds;
        DropDownList1.DataBind();
        DropDownList1.Items.Insert(0, new ListItem("请选择分组", ""));
        DropDownList1.Items.FindByValue("").Selected = true;
    }
    public void Droplink(DropDownList DropDownList1, string strsql, string strtext, string strword)
    {
        // Identical to Drop except for the prompt text.
        conn.Xiandatads(strsql);
        DropDownList1.DataTextField = strtext;
        DropDownList1.DataValueField = strword;
        DropDownList1.DataSource = conn.ds;
        DropDownList1.DataBind();
        DropDownList1.Items.Insert(0, new ListItem("请选择友情链接分组", ""));
        DropDownList1.Items.FindByValue("").Selected = true;
    }
    /// <param name="DropDownList1"></param>
    /// <param name="strsql">传入SQL语句</param>
    /// <param name="strtext">docs:值</param>
    /// <param name="strword">docs:内容</param>
    public void Dropuser(DropDownList DropDownList1, string strsql, string strtext, string strword)
    {
        // Identical to Drop except for the prompt text.
        conn.Xiandatads(strsql);
        DropDownList1.DataTextField = strtext;
        DropDownList1.DataValueField = strword;
        DropDownList1.DataSource = conn.ds;
        DropDownList1.DataBind();
        DropDownList1.Items.Insert(0, new ListItem("请选择用户", ""));
        DropDownList1.Items.FindByValue("").Selected = true;
    }
}
