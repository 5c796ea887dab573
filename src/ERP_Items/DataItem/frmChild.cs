/*
 * Edit dialog for a category's code, name and notes. The caller fills the my* fields before
 * showing it, Load copies them into the text boxes, and OK copies the edits back. The caller then
 * reads the fields once the dialog returns OK.
 */
using System;
using System.Windows.Forms;

namespace ERP.Win.DataItem
{
    //辅助资料类别的新增、修改
    public class frmChild : Ixtarix.Common.Win.FormBase
    {
        /// <summary>
        /// Set these before the form loads. Otherwise the boxes open empty.
        /// </summary>
        public string myCode = "";
        public string myName = "";
        public string myNotes = "";
        public bool IsModify = false;

        public frmChild()
        {
            InitializeComponent();
        }

        private void frmChild_Load(object sender, EventArgs e)
        {
            this.tBCode.Text = myCode;
            this.tBName.Text = myName;
            this.tBNotes.Text = myNotes;
        }

        /// <summary>
        /// Runs before the dialog closes with btnOK's DialogResult.OK, so callers see the edits.
        /// Cancel skips it and keeps the values as they were passed in.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            myCode = this.tBCode.Text;
            myName = this.tBName.Text;
            myNotes = this.tBNotes.Text;
        }

        #region Windows 窗体设计器生成的代码
        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblNotes;
        private System.Windows.Forms.TextBox tBCode;
        private System.Windows.Forms.TextBox tBName;
        private System.Windows.Forms.TextBox tBNotes;
        /// <summary>
        /// Protected so frmChilditem can move both buttons and add its own OK handler.
        /// </summary>
        protected System.Windows.Forms.Button btnOK;
        protected System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.lblCode = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblNotes = new System.Windows.Forms.Label();
            this.tBCode = new System.Windows.Forms.TextBox();
            this.tBName = new System.Windows.Forms.TextBox();
            this.tBNotes = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(12, 15);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(50, 21);
            this.lblCode.Text = "代码";
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 42);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(50, 21);
            this.lblName.Text = "名称";
            // 
            // lblNotes
            // 
            this.lblNotes.Location = new System.Drawing.Point(12, 69);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(50, 21);
            this.lblNotes.Text = "说明";
            // 
            // tBCode
            // 
            this.tBCode.Location = new System.Drawing.Point(70, 12);
            this.tBCode.Name = "tBCode";
            this.tBCode.Size = new System.Drawing.Size(195, 21);
            this.tBCode.TabIndex = 0;
            // 
            // tBName
            // 
            this.tBName.Location = new System.Drawing.Point(70, 39);
            this.tBName.Name = "tBName";
            this.tBName.Size = new System.Drawing.Size(195, 21);
            this.tBName.TabIndex = 1;
            // 
            // tBNotes
            // 
            this.tBNotes.Location = new System.Drawing.Point(70, 66);
            this.tBNotes.Name = "tBNotes";
            this.tBNotes.Size = new System.Drawing.Size(195, 21);
            this.tBNotes.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(109, 98);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(190, 98);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            // 
            // frmChild
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(277, 133);
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.tBCode);
            this.Controls.Add(this.tBName);
            this.Controls.Add(this.tBNotes);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChild";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "辅助资料类别";
            this.Load += new System.EventHandler(this.frmChild_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
