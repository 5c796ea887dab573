/*
 * Starts the app by running the data item main form as the main window, linked locally to a data
 * file taken from the command line.
 */
using System;
using System.Windows.Forms;
using Ixtarix.Common;

namespace ERP.Win.DataItem
{
    static class Program
    {
        //如平台外壳一样打开辅助资料窗体；Local 方式下 FacadeURL 是数据文件，取第一个参数，否则 DataItem.xml
        [STAThread]
        static void Main(string[] args)
        {
            frmDataItemMain form = new frmDataItemMain();
            form.FacadeURL = args.Length > 0 ? args[0] : "DataItem.xml";
            form.LinkType = emLinkType.Local;
            Application.Run(form);
        }
    }
}
