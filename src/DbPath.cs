/// <summary>
/// DbPath 的摘要说明
/// 数据库所在目录
/// </summary>
public class DbPath
{
    public DbPath()
    {
    }

    //数据库目录，文件名由 appSettings 的 Conn 给出
    public static string getdbPath()
    {
        return "~/data/";
    }
}
