/*
 * Draws a sum-question picture: two random numbers from 1 to 49 are picked, only their sum is kept
 * in session under "chednum", and the text "A+B=" is painted in red bold Arial onto a copy of the
 * /images/ttt.gif background. The bitmap is written as GIF straight into the response, which is
 * then ended so no page markup follows.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Drawing;
using System.Drawing.Imaging;

public partial class them_pic : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            Random random = new Random();
            //  随机生成2个1-49的数字
            int A = random.Next(1, 50);

            int B = random.Next(1, 50);

           // The sum ranges from 2 to 98; for A = 7 and B = 12 the image shows "7+12=" and the
           // session holds 19.
           int Number3 = A + B;
            //定义随机生成的验证码存储

            Session["chednum"] = Number3;

           
            // The timeout is in minutes and applies to the whole session, not just this value.
            Session.Timeout = 20;

            // 随机生成的数字转换为字符串

            string picNumber = A + "+" + B + "=";

            //  绘制的内容为要生成图片的内容

            // 图片绘制要显示的字符串

            Bitmap Image = new Bitmap(new Bitmap(HttpContext.Current.Server.MapPath("/images/ttt.gif")));

            Graphics G = Graphics.FromImage(Image);

            // 图片绘制点

            Point DrawPoint = new System.Drawing.Point(1, 15);

         
                // 指定字体的颜色属性

                System.Drawing.Font DrawFont = new Font("Arial", 16, (FontStyle.Bold));

            

                G.DrawString(picNumber, DrawFont, new SolidBrush(Color.Red), DrawPoint);
            

            // Clearing drops anything already buffered so the response body holds only the GIF
            // bytes.
            HttpContext.Current.Response.Clear();

            // 图片类型

            HttpContext.Current.Response.ContentType = "image/gif";

            // The image is saved before the Bitmap and Graphics are disposed below.
            Image.Save(HttpContext.Current.Response.OutputStream, ImageFormat.Gif);

            // 销毁Bitmap对象

            Image.Dispose();

            // 销毁Graphics对象

            G.Dispose();

            // 结束输出

            HttpContext.Current.Response.End();
        }
    }
}
