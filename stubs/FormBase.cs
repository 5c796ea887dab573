// Ixtarix 平台的替身（stand-in）：窗体基类，只有窗体和对话框用到的成员。
using System;
using System.Windows.Forms;

namespace Ixtarix.Common.Win
{
    public enum emMessageButton
    {
        YesNo = (int)MessageBoxButtons.YesNo
    }

    public enum emMessageResult
    {
        Yes = (int)DialogResult.Yes,
        No = (int)DialogResult.No
    }

    public class FormBase : Form
    {
        protected string facadeURL = "";
        protected emLinkType linkType = emLinkType.Local;
        protected DateTime sysDate = DateTime.Today;
        //外壳传入的窗体参数
        protected string formParas = "";

        public FormBase()
        {
            this.KeyPreview = true;//F2、F3、Del、F5、Esc 先到窗体
        }

        public string FacadeURL
        {
            get { return facadeURL; }
            set { facadeURL = value; }
        }

        public emLinkType LinkType
        {
            get { return linkType; }
            set { linkType = value; }
        }

        public DateTime SysDate
        {
            get { return sysDate; }
            set { sysDate = value; }
        }

        //询问用户
        protected emMessageResult ShowMessage(string text, emMessageButton button)
        {
            return (emMessageResult)MessageBox.Show(this, text, "系统提示", (MessageBoxButtons)button, MessageBoxIcon.Question);
        }
    }
}
