/*
 * Extends the category dialog with a help code row. Both Load handlers and both OK handlers run,
 * the base ones first, so all four values go to and from the boxes.
 */
using System;
using System.Windows.Forms;

namespace ERP.Win.DataItem
{
    //辅助资料的新增、修改：类别的代码、名称、说明之外还有助记码
    public class frmChilditem : frmChild
    {
        public string myHelpCode = "";
        public string DataitemTypeGuid = "";

        public frmChilditem()
        {
            InitializeComponent();
        }

        private void frmChilditem_Load(object sender, EventArgs e)
        {
            this.tBHelpCode.Text = myHelpCode;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            myHelpCode = this.tBHelpCode.Text;
        }

        #region Windows 窗体设计器生成的代码
        private System.Windows.Forms.Label lblHelpCode;
        private System.Windows.Forms.TextBox tBHelpCode;

        /// <summary>
        /// Runs after frmChild's InitializeComponent and only adds to its layout. The buttons and
        /// the form move down 27 pixels for the new row.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHelpCode = new System.Windows.Forms.Label();
            this.tBHelpCode = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblHelpCode
            // 
            this.lblHelpCode.Location = new System.Drawing.Point(12, 96);
            this.lblHelpCode.Name = "lblHelpCode";
            this.lblHelpCode.Size = new System.Drawing.Size(50, 21);
            this.lblHelpCode.Text = "助记码";
            // 
            // tBHelpCode
            // 
            this.tBHelpCode.Location = new System.Drawing.Point(70, 93);
            this.tBHelpCode.Name = "tBHelpCode";
            this.tBHelpCode.Size = new System.Drawing.Size(195, 21);
            this.tBHelpCode.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(109, 125);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(190, 125);
            // 
            // frmChilditem
            // 
            this.ClientSize = new System.Drawing.Size(277, 160);
            this.Controls.Add(this.lblHelpCode);
            this.Controls.Add(this.tBHelpCode);
            this.Name = "frmChilditem";
            this.Text = "辅助资料";
            this.Load += new System.EventHandler(this.frmChilditem_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
