/*
 * Reads a whole text file, given as a site-relative path mapped through Server.MapPath, using
 * Encoding.Default.
 */
using System.IO;

public class Text
{
	public Text(){}
    

//把指定文本读出
public string Textpath(string strpath)
     {
    string f =strpath;
         string filePath = System.Web.HttpContext.Current.Server.MapPath(f);
   StreamReader sr = new StreamReader(filePath, System.Text.Encoding.Default);
  
     string dd=sr.ReadToEnd();
  
  
   sr.Close();
   return dd;}
}
