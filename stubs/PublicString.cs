// Ixtarix 平台的替身（stand-in）：平台本身无法取得，这里只有窗体用到的成员。
namespace Ixtarix.Common
{
    //连接方式：Local 在本进程内调用外观
    public enum emLinkType
    {
        Local
    }

    public static class PublicString
    {
        //登录用户的 Guid；登录不在替身之内，所以为空
        public static string UserGuid = "";
    }
}
