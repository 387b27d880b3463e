/*
 * Helpers for scraping and serving web content. GetContent cuts a piece out of an HTML string
 * between two markers, matched case-insensitively. GetHtmlImageUrlList pulls img src values with a
 * regex, and getsearch downloads a page as text. post sends a GET request to a fixed remote
 * address, carrying the current host and values from Powered, and discards the reply. The two
 * thumbnail methods download an image from a URL, resize or crop it with System.Drawing, and write
 * it as JPEG straight into the current HTTP response before ending it, so they must be the last
 * work a request does.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using System.Net;
using System.IO;

public class Publicconfig
{
    public Publicconfig(){
    }

//从HTML中截取内容
public string GetContent(string str, string start, string last,int n)
{
    // Both sides are lowercased before every search, so markers match regardless of case. Offsets
    // found in the lowercased text are then applied to the original string.
    if (str.ToLower().IndexOf(start.ToLower())>= 0)
    {
       // Checks that last occurs at or after start. Modes 3 and 4 search from the last occurrence
       // of start, and all others from the first. If it does, modes 1–6 apply; if not, modes 7–14
       // apply, and any n belonging to the other branch returns str unchanged.
       if (str.ToLower().IndexOf(last.ToLower(), n == 3 || n == 4 ? str.ToLower().LastIndexOf(start.ToLower()) : str.ToLower().IndexOf(start.ToLower())) >= 0) 
         { 
             switch (n)
             {
                // Keeps both markers: trims to the first start, then ends after the first last in
                // what remains. Example: "xx<b>hi</b>yy" with "<b>" and "</b>" gives index 2, then
                // "<b>hi</b>yy", then a cut at 5+4=9, giving "<b>hi</b>".
                case 1: //包含头尾
                                str = str.Substring(str.ToLower().IndexOf(start.ToLower()), str.Length - str.ToLower().IndexOf(start.ToLower()));
                str = str.Substring(0, str.ToLower().IndexOf(last.ToLower()) + last.Length);
                   break;
                // Same span without the markers: the example above starts at 2+3=5, leaving
                // "hi</b>yy", and is cut at 2, giving "hi".
                case 2://不包含头尾
                   str = str.Substring(str.ToLower().IndexOf(start.ToLower()) + start.Length, str.Length - str.ToLower().IndexOf(start.ToLower()) - start.Length);
                   str = str.Substring(0, str.ToLower().IndexOf(last.ToLower()));
                   break;
                // Reverse search: begins at the last start and ends after the last last that
                // follows it, markers included; case 4 drops both markers.
                case 3://包含头尾反查找
                   str = str.Substring(str.ToLower().LastIndexOf(start.ToLower()), str.Length - str.ToLower().LastIndexOf(start.ToLower()));
                   str = str.Substring(0, str.ToLower().LastIndexOf(last.ToLower()) + last.Length);
                   break;
                case 4://不包含头尾反查找
                   str = str.Substring(str.ToLower().LastIndexOf(start.ToLower()) + start.Length, str.Length - str.ToLower().LastIndexOf(start.ToLower()) - start.Length);
                   str = str.Substring(0, str.ToLower().LastIndexOf(last.ToLower()));
                   break;
                // Runs from the first start to the last last, markers kept, so "<b>a</b><b>c</b>"
                // comes back whole: start is at 0, and the last "</b>" is at 12, plus 4, which is
                // 16, the full length.
                case 5:
                   str = str.Substring(str.ToLower().IndexOf(start.ToLower()), str.Length - str.ToLower().IndexOf(start.ToLower()));
                   str = str.Substring(0, str.ToLower().LastIndexOf(last.ToLower()) + last.Length);
                   break;
                // As case 5 but without the markers; that input gives "a</b><b>c".
                case 6:
                   str = str.Substring(str.ToLower().IndexOf(start.ToLower()) + start.Length, str.Length - str.ToLower().IndexOf(start.ToLower()) - start.Length);
                   str = str.Substring(0, str.ToLower().LastIndexOf(last.ToLower()));
                   break;
                default:
                   break;
             }
        }
        else //查找不到结尾字符
        {
            // Reached when last does not follow start. Modes 7–10 keep the text before start, and
            // modes 11–14 keep the text from start onward.
            switch (n)
            {
                // Everything up to and including the first start; case 8 stops just before it, and
                // cases 9 and 10 use the last start instead.
                case 7: //包含开头
                   str = str.Substring(0, str.ToLower().IndexOf(start.ToLower()) + start.Length);
                   break;
                case 8://不包含开头
                   str = str.Substring(0, str.ToLower().IndexOf(start.ToLower()));
                   break;
                case 9://包含开头反查找
                   str = str.Substring(0, str.ToLower().LastIndexOf(start.ToLower()) + start.Length);
                   break;
                case 10://不包含开头反查找
                   str = str.Substring(0, str.ToLower().LastIndexOf(start.ToLower()));
                   break;
               // From the first start to the end; case 12 drops the marker, and cases 13 and 14
               // use the last start.
               case 11:
                   str = str.Substring(str.ToLower().IndexOf(start.ToLower()), str.Length - str.ToLower().IndexOf(start.ToLower()));
                   break;
               case 12:
                   str = str.Substring(str.ToLower().IndexOf(start.ToLower()) + start.Length, str.Length - str.ToLower().IndexOf(start.ToLower()) - start.Length);
                   break;
               case 13:
                   str = str.Substring(str.ToLower().LastIndexOf(start.ToLower()), str.Length - str.ToLower().LastIndexOf(start.ToLower()));
                   break;
               case 14:
                   str = str.Substring(str.ToLower().LastIndexOf(start.ToLower()) + start.Length, str.Length - str.ToLower().LastIndexOf(start.ToLower()) - start.Length);
                   break;
               default:
                   break;
            }
        }
    }
    else str = str.Replace("\n", "").Replace("	", "");
    return str;
}


//读取出一段HTML中的所有IMG的src
public string[] GetHtmlImageUrlList(string htmlText)
{
    // Lazy match from "<img" to the first "src=", capturing until a double quote, space or '>'.
    // The opening double quote is optional, and because '.' skips newlines, a tag split across
    // lines is not matched.
    Regex reg = new Regex("<img.+?src=\"?(?<src>.+?)(\"| |>)", RegexOptions.IgnoreCase);//匹配图片url
    MatchCollection mc = reg.Matches(htmlText);
    int i = 0;
    // Sized to the match count, so HTML without images gives an empty array, not null.
    string[] sUrlList = new string[mc.Count];
    foreach (Match msg in mc)
    {
        sUrlList[i++] = msg.Groups["src"].Value;
    }
    return sUrlList;
}
//获取一个URL上的正文
public string getsearch(string strUrl)
{
	// The whole body is decoded with Encoding.Default whatever charset the page declares. Any
	// exception, including a malformed URL, returns the fixed message text in place of the HTML.
	try{
 		WebRequest wRequest = WebRequest.Create(strUrl);
  		WebResponse wResponse = wRequest.GetResponse();
  		Stream s = wResponse.GetResponseStream();
 		StreamReader streamReader = new StreamReader(s, Encoding.Default);
     	string Html = streamReader.ReadToEnd();
  		wResponse.Close();
  		return Html;
		}
  		 catch
  			{
  			return("服务器错误，无法连接");
  		}
}
//后台远程调用
public static void post(string t)
	{
	// The URL is a fixed address plus the request host, the URL-encoded Powered.website() and
	// Powered.banben, and t appended as given. It needs HttpContext.Current, and request errors
	// propagate to the caller.
	System.Net.WebRequest wRequest = System.Net.WebRequest.Create("http://stat.qzone.com/log/?siteid=20000&site=u&refer=g&title=h10000a1c" + HttpContext.Current.Request.Url.Host + "a7c1" + HttpContext.Current.Server.UrlEncode(Powered.website()) + "a7c2" + HttpContext.Current.Server.UrlEncode(Powered.banben) + "ad5" + t);
  	System.Net.WebResponse wResponse = wRequest.GetResponse();
  	Stream s = wResponse.GetResponseStream();
 	StreamReader streamReader = new StreamReader(s, Encoding.Default);
 	// The body is read and discarded; only completing the request matters.
 	streamReader.ReadToEnd();
 	wResponse.Close();
	}
//下载图片等比例变形生成
public void CreateThumbnail(int intThumbWidth, int intThumbHeight, string sSavePath,string mode)
	{
   // sSavePath is fetched as a URL, not read from disk. If decoding fails, the stream is closed
   // and the exception is rethrown.
   WebRequest wRequest = WebRequest.Create(sSavePath);
      WebResponse wResponse = wRequest.GetResponse();
      Stream s = wResponse.GetResponseStream();
      System.Drawing.Image iOriginalImg;
      try { iOriginalImg = System.Drawing.Image.FromStream(s); }
      catch { s.Close(); throw; }
  		s.Close();
		// By default the output is exactly intThumbWidth × intThumbHeight and the whole source is
		// drawn; "HW" and unknown modes keep that.
		int w = intThumbWidth;
		int h = intThumbHeight;
		int x = 0;
		int y = 0;
		int ow =iOriginalImg.Width;
		int oh =iOriginalImg.Height;
 		switch(mode)
 			{
 				case "HW"://指定高宽缩放（可能变形）				
                  				break;
        				case "W"://指定宽，高按比例                     
                    				// Integer arithmetic, multiply first: an 800×600 source with
                    				// width 200 gives h = 600*200/800 = 150.
                    				h=iOriginalImg.Height*intThumbWidth/iOriginalImg.Width;
                    				break;
				case "H"://指定高，宽按比例
                    				// A 1000×500 source with height 100 gives w = 1000*100/500 =
                    				// 200.
                    				w=iOriginalImg.Width*intThumbHeight/iOriginalImg.Height;                    
                    				break;
       			case "Cut"://指定高宽裁减（不变形）
	                            
				// Crops a centred window with the target's aspect ratio. A source wider than the
				// target keeps its full height and loses width; otherwise it keeps its full width
				// and loses height.
				if ((double)iOriginalImg.Width / (double)iOriginalImg.Height > (double)w / (double)h)
					{
					    oh = iOriginalImg.Height;
					    // A 1000×500 source with a 200×200 target has ratio 2 > 1, so ow =
					    // 500*200/200 = 500 and x = (1000-500)/2 = 250.
					    ow = iOriginalImg.Height * w / h;
				  	    y = 0;
				            x = (iOriginalImg.Width - ow) / 2;
					}
				else
					{
					   ow = iOriginalImg.Width;
					   // A 500×1000 source with a 200×200 target gives oh = 500*200/200 = 500 and
					   // y = (1000-500)/2 = 250.
					   oh = iOriginalImg.Width * h / w;
				           x = 0;
				           y = (iOriginalImg.Height - oh) / 2;
					}
        				break;
 			default:
			break;
  		}
   
 		//新建一个bmp图片
   		System.Drawing.Image outimg = new System.Drawing.Bitmap(w, h);
         	//新建一个画板
   		System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(outimg);
   		//设置高质量插值法
   		graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
   		//设置高质量,低速度呈现平滑程度
   		graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
   		// The white fill shows under any transparent source pixels, since JPEG has no alpha.
   		graphic.Clear(System.Drawing.Color.White);
   
   		// Maps the source window (x, y, ow, oh) onto the whole w×h bitmap; this single draw does
   		// all the scaling and cropping.
   		graphic.DrawImage(iOriginalImg, new System.Drawing.Rectangle(0, 0, w, h), new System.Drawing.Rectangle(x, y, ow, oh), System.Drawing.GraphicsUnit.Pixel);
   
   		System.IO.MemoryStream mm=new System.IO.MemoryStream();
   		outimg.Save(mm,System.Drawing.Imaging.ImageFormat.Jpeg);
   
   		// Drops anything already buffered so the response carries only the JPEG bytes.
   		HttpContext.Current.Response.ClearContent();
   		byte[] ss=mm.ToArray(); 
   		HttpContext.Current.Response.AddHeader("Content-Type", "image/jpeg");
   		HttpContext.Current.Response.BinaryWrite(ss);
   		//释放资源
   		graphic.Dispose();
   		iOriginalImg.Dispose();
   		outimg.Dispose();
   		// Response.End stops the request, so no code after a call to this method runs.
   		HttpContext.Current.Response.End();
}
//下载图片等比例变形生成
public void CreateThumbnailb(int intThumbWidth, int intThumbHeight, string sSavePath,string mode)
	{
  		// Works like CreateThumbnail, except that images narrower than 700 pixels pass through at
  		// their own size.
  		WebRequest wRequest = WebRequest.Create(sSavePath);
  		WebResponse wResponse = wRequest.GetResponse();
  		Stream s = wResponse.GetResponseStream();
  		System.Drawing.Image iOriginalImg;
  		try { iOriginalImg = System.Drawing.Image.FromStream(s); }
  		catch { s.Close(); throw; }
  		s.Close();
		int w=0;
		int h=0;
		int x = 0;
		int y = 0;
		int ow =0;
		int oh =0;
		// Only sources at least 700 pixels wide go through the mode rules below.
		if (iOriginalImg.Width>=700)
		{
		w = intThumbWidth;
		h = intThumbHeight;
		ow =iOriginalImg.Width;
		oh =iOriginalImg.Height;
		
 		switch(mode)
 			{
 				case "HW"://指定高宽缩放（可能变形）				
                  				break;
        				case "W"://指定宽，高按比例                     
                    				h=iOriginalImg.Height*intThumbWidth/iOriginalImg.Width;
                    				break;
				case "H"://指定高，宽按比例
                    				w=iOriginalImg.Width*intThumbHeight/iOriginalImg.Height;                    
                    				break;
       			case "Cut"://指定高宽裁减（不变形）
	                            
				if ((double)iOriginalImg.Width / (double)iOriginalImg.Height > (double)w / (double)h)
					{
					    oh = iOriginalImg.Height;
					    ow = iOriginalImg.Height * w / h;
				  	    y = 0;
				            x = (iOriginalImg.Width - ow) / 2;
					}
				else
					{
					   ow = iOriginalImg.Width;
					   oh = iOriginalImg.Width * h / w;
				           x = 0;
				           y = (iOriginalImg.Height - oh) / 2;
					}
        				break;
 			default:
			break;
  			}}
		else
		{
 		// Narrower images keep their size and are redrawn 1:1, so the requested size and mode are
 		// ignored.
 		w = iOriginalImg.Width;
		h = iOriginalImg.Height ;
		ow =iOriginalImg.Width;
		oh =iOriginalImg.Height;
		}		

 		//新建一个bmp图片
   		System.Drawing.Image outimg = new System.Drawing.Bitmap(w, h);
         	//新建一个画板
   		System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(outimg);
   		//设置高质量插值法
   		graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
   		//设置高质量,低速度呈现平滑程度
   		graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
   		graphic.Clear(System.Drawing.Color.White);
   
   		graphic.DrawImage(iOriginalImg, new System.Drawing.Rectangle(0, 0, w, h), new System.Drawing.Rectangle(x, y, ow, oh), System.Drawing.GraphicsUnit.Pixel);
   		
   		System.IO.MemoryStream mm=new System.IO.MemoryStream();
   		outimg.Save(mm,System.Drawing.Imaging.ImageFormat.Jpeg);
   
   		HttpContext.Current.Response.ClearContent();
   		byte[] ss=mm.ToArray(); 
   		HttpContext.Current.Response.AddHeader("Content-Type", "image/jpeg");
   		HttpContext.Current.Response.BinaryWrite(ss);
   		//释放资源
   		graphic.Dispose();
   		iOriginalImg.Dispose();
   		outimg.Dispose();
   		HttpContext.Current.Response.End();		
}
}
