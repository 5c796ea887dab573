// Ixtarix 平台的替身（stand-in）：外观访问器。只有 Local 方式：在本进程内建立外观，调用与查询类型同名的方法。
using System;
using Ixtarix.Common;

namespace Ixtarix.RCP.NET
{
    public class NetAccesser
    {
        private string facadeURL;

        public NetAccesser(string facadeURL, emLinkType linkType)
        {
            this.facadeURL = facadeURL;
        }

        public object DoPostBack(string facadeName, string userGuid, string queryType, object hash)
        {
            object facade = Activator.CreateInstance(Type.GetType("ERP.Facade." + facadeName, true), facadeURL);
            return facade.GetType().GetMethod(queryType).Invoke(facade, new object[] { hash });
        }
    }
}
