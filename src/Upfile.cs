/*
 * Checks an uploaded image and returns a new timestamp-based file name with its extension, or an
 * empty string with the reason set on the Label. It only ensures that /upload exists and saves no
 * file itself.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

public class Upfile
{
	public Upfile(){
    }


//检查上传图片并生成新文件名
public string Upload(HtmlInputFile File1, Label message)
{
   //检查是否存在上传目录,不存在创建目录
   if (Directory.Exists(HttpContext.Current.Server.MapPath("/upload")) == false)
   {
    Directory.CreateDirectory(HttpContext.Current.Server.MapPath("/upload"));
   }
		//生成上传文件的文件名，并加入随机数		
    Random objRandom = new System.Random();
    DateTime objDate = DateTime.Now;
    // Fourteen timestamp digits followed by a number from 1 to 199, so names within the same
    // second differ only by that random part.
    string newFileName = objDate.ToString("yyyyMMddHHmmss");
    int randomNumber = objRandom.Next(1, 200);
    newFileName = newFileName + randomNumber.ToString();

		//获取文件路径
   string filePath = File1.PostedFile.FileName;
   //获取扩展名
   int beginPos = filePath.LastIndexOf(@"\");
   // Keeps the text after the last backslash, for browsers that send a full client path; the
   // extension keeps its dot and original case.
   string filename = filePath.Substring(beginPos + 1);
   int lastPos = filename.LastIndexOf(".");
   string fileex = lastPos < 0 ? "" : filename.Substring(lastPos);
   //允许上传的文件类型   
   string extensionAccpet = ".jpg|.jpeg|.gif|.png";   
   //开始尝试上传图片

	try
	{
       Stream fileData = File1.PostedFile.InputStream; 
       // Decoding the stream as an image is the content check: any exception or zero-size image
       // rejects the upload before the extension is tested.
       System.Drawing.Image img = System.Drawing.Image.FromStream(fileData);
       if (img.Width * img.Height < 1)  //判断图片宽和高相乘如果没有值则说明是无效文件         
		   {            
          message.Text = "图片类型无效，不能上传";            
          img.Dispose();            
          return "";         
		    }
       img.Dispose();
    }      
 
	catch
		{         
       message.Text = "图片类型无效，不能上传";         
       return "";      
		}
   //判断类型
	if (fileex == "" || extensionAccpet.IndexOf(fileex) < 0)
		{         
          // The extension test is a case-sensitive search in the list, so ".JPG" is refused.
          message.Text = "允许上传的文件类型为：" + extensionAccpet + ",请更换文件再试";         
          return "";
	   }
		//成功的返回新文件名
         string newFilePath = newFileName + fileex;         return newFilePath;
}
}
