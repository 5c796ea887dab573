/*
 * Shows data-item types as child nodes under a single root in a tree, with a grid beside it, and
 * sends every add, edit and delete to a remote service. Load creates the accesser, and InitTree
 * builds the root named "head". Selecting the root makes CreateTreeData fetch the type list into
 * Mainds, bind it to the grid and rebuild the root's child nodes. Selecting a type node fetches
 * that type's items instead. Mainds is shared: it is both the grid's source and the set that
 * NewRow and EditRow change and send to "SaveDS". activeControlName, set by the Enter handlers,
 * decides whether edit and delete act on the tree node or on the grid row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using PublicInfo = Ixtarix.Common.PublicString;
using Ixtarix.Common;
using Ixtarix.RCP.NET;


namespace ERP.Win.DataItem
{
    public class frmDataItemMain : Ixtarix.Common.Win.FormBase
    {
        /// <summary>
        /// Caption used by every message box the form shows.
        /// </summary>
        private const string MsgTitle = "系统提示";

        /// <summary>
        /// Stays null until frmDataItemMain_Load runs, so FacadeFor and anything that reaches it
        /// (tree loads, saves, deletes) needs Load to have run first.
        /// </summary>
        NetAccesser accesser = null;
        /// <summary>
        /// Field initializers run when the form object is constructed, before the constructor body,
        /// so this DNS lookup happens at construction.
        /// </summary>
        private string IpAddress = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList[0].ToString();//获取本机IP

        private string localhost = System.Net.Dns.GetHostName();/////取本机名

        /// <summary>
        /// Replaced whole by GetDS and GetChildDs each time a node is loaded, so it always holds
        /// the rows of the most recently selected level; NewRow and the grid branches of EditRow
        /// rely on that when they add or change rows and send the set to "SaveDS".
        /// </summary>
        private DataSet Mainds = new DataSet();

        /// <summary>
        /// Either "Tree" or "Grid", whichever last received focus; EditRow and DelRow use it to
        /// pick between the tree node and the grid's current row.
        /// </summary>
        private string activeControlName = "Tree";


        /// <summary>
        /// Keys are the texts of first-level nodes already matched by setSelectNodes, so repeated
        /// searches step to the next match instead of returning to the first one.
        /// </summary>
        private System.Collections.Hashtable hashTreeNode = new System.Collections.Hashtable();

        //初始化对象
        public frmDataItemMain()
        {
            // Handlers are attached after InitializeComponent because the controls they hook only
            // exist once it has run.
            InitializeComponent();
            this.Tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.Tree_AfterSelect);
            this.Tree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.Tree_AfterExpand);
            this.Tree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.Tree_AfterCollapse);
            this.Grid.DataGrid.DoubleClick += new System.EventHandler(this.DataGrid_DoubleClick);
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            this.tbManager.ItemClicked += new ToolStripItemClickedEventHandler(this.tbManager_ItemClicked);
            this.tBfilter.KeyDown += new KeyEventHandler(tBfilter_KeyDown);
            Tree.Enter += new EventHandler(Tree_Enter);
            Grid.Enter += new EventHandler(Grid_Enter);
        }

        /// <summary>
        /// Pressing Enter in the filter box runs the same search as the query button.
        /// </summary>
        void tBfilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnSelect_Click(null, null);
            }
        }

        /// <summary>
        /// Surrounding spaces are trimmed, and a blank filter does nothing, so the last match stays
        /// selected.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            var filter = tBfilter.Text.Trim();
            if (string.IsNullOrEmpty(filter))
                return;

            setSelectNodes(filter);
        }

        /// <summary>
        /// Searches only the direct children of the root, the type nodes, and selects the first one
        /// whose text contains the filter or its upper-case form and is not yet in hashTreeNode.
        /// Example with children "A", "B(x)", "C(x)" and filter "x": the first call selects B, the
        /// second skips B and selects C, and the third skips C, finds it is the last child, clears
        /// the table and ends with nothing new selected. The fourth call then selects B again.
        /// </summary>
        private void setSelectNodes(string filter)
        {

            if (Tree.Nodes.Count <= 0)
                return;


            // Returns early when the tree is empty, because Tree.Nodes[0] would not exist.
            foreach (TreeNode node in Tree.Nodes[0].Nodes)
            {
                // Matches are remembered by text, so two nodes with the same text count as one
                // match.
                if (hashTreeNode.ContainsKey(node.Text))
                {
                    // Reaching the last child while it is already remembered ends a full pass, so
                    // the memory is cleared and the next search starts from the top.
                    if (node.Equals(Tree.Nodes[0].Nodes[Tree.Nodes[0].Nodes.Count - 1]))
                        hashTreeNode.Clear();//找过的最后一个，下次从头找
                    continue;
                }
                if (node.Text.Contains(filter) || node.Text.Contains(filter.ToUpper()))
                {
                    // Setting SelectedNode raises AfterSelect, which loads the matched type's
                    // items into the grid.
                    hashTreeNode[node.Text] = node;
                    this.Tree.SelectedNode = node;
                    this.Tree.SelectedNode.Checked = true;
                    break;
                }
                else if (
                    node.Equals(Tree.Nodes[0].Nodes[Tree.Nodes[0].Nodes.Count - 1])
                    )
                {
                    // The last child did not match either, so the pass is over; clearing lets the
                    // next search start from the first child again.
                    hashTreeNode.Clear();
                }
            }
        }

        void Grid_Enter(object sender, EventArgs e)
        {
            // Recorded so that edit and delete act on the grid's current row.
            activeControlName = "Grid";
        }

        void Tree_Enter(object sender, EventArgs e)
        {
            // Recorded so that edit and delete act on the selected tree node.
            activeControlName = "Tree";
        }

        private void DataGrid_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // A double-click edits the current record and then reloads the selected node so
                // the grid shows the saved values.
                this.EditRow();
                this.CreateTreeData();//树新数据，将多层次关系数据装入TREE中
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        //菜单调用的事件
        private void tbManager_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // Buttons are told apart by their display text, so these case labels must match
                // the button captions set in InitializeComponent exactly.
                switch (e.ClickedItem.Text)
                {
                    case ("新增"):
                        // Each data change is followed by CreateTreeData, which reloads the
                        // selected node from the service so the grid and tree show the stored
                        // state.
                        this.NewRow();//增加新记录
                        this.CreateTreeData();//树新数据，将多层次关系数据
                        break;
                    case ("修改"):
                        this.EditRow();//修改记录
                        this.CreateTreeData();//树新数据，将多层次关系数据装入TREE中
                        break;
                    case ("删除"):
                        this.DelRow();//删除记录	
                        this.CreateTreeData();
                        break;
                    case ("刷新"):
                        if (this.Tree.SelectedNode != null)
                            this.Tree.SelectedNode = this.Tree.SelectedNode;
                        // InitTree clears the tree and selects a new root, which raises
                        // AfterSelect and reloads the type list, so refreshing always returns to
                        // the root.
                        this.InitTree();
                        break;
                    case ("退出"):
                        this.Close();//关闭窗口
                        break;
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #region 窗体设计器中生成的代码 Dispose、InitializeComponent，组件设计器生成的变量
        /// <summary>
        /// Owns the imageList created with it, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;   //必需的设计器变量。
        #region 组件设计器生成的变量
        private System.Windows.Forms.StatusStrip Status;
        private System.Windows.Forms.ToolStripStatusLabel tSSLUser;
        private System.Windows.Forms.ToolStripStatusLabel tSSLAccountInfo;
        private System.Windows.Forms.ToolStripStatusLabel tSSLNumberOfWork;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStrip tbManager;
        private System.Windows.Forms.ToolStripButton tSBAddNew;
        private System.Windows.Forms.ToolStripButton tSBModify;
        private System.Windows.Forms.ToolStripButton tSBDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tSBRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tSBClose;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.TreeView Tree;
        private System.Windows.Forms.ImageList imageList;
        #endregion
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataItemMain));
            this.Status = new System.Windows.Forms.StatusStrip();
            this.tSSLUser = new System.Windows.Forms.ToolStripStatusLabel();
            this.tSSLAccountInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.tSSLNumberOfWork = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tbManager = new System.Windows.Forms.ToolStrip();
            this.tSBAddNew = new System.Windows.Forms.ToolStripButton();
            this.tSBModify = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tSBDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tSBRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tSBClose = new System.Windows.Forms.ToolStripButton();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.Tree = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.Grid = new Ixtarix.Common.Win.Controls.BrowerGrid();
            this.tBfilter = new System.Windows.Forms.TextBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.Status.SuspendLayout();
            this.tbManager.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            

            // 
            // Status
            // 
            this.Status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tSSLUser,
            this.tSSLAccountInfo,
            this.tSSLNumberOfWork,
            this.toolStripStatusLabel2});
            this.Status.Location = new System.Drawing.Point(0, 411);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(692, 22);
            this.Status.TabIndex = 40;
            this.Status.Text = "statusStrip1";
            // 
            // tSSLUser
            // 
            this.tSSLUser.AutoSize = false;
            this.tSSLUser.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.tSSLUser.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.tSSLUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tSSLUser.Name = "tSSLUser";
            this.tSSLUser.Size = new System.Drawing.Size(100, 17);
            this.tSSLUser.Text = "就绪";
            this.tSSLUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tSSLAccountInfo
            // 
            this.tSSLAccountInfo.AutoSize = false;
            this.tSSLAccountInfo.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.tSSLAccountInfo.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.tSSLAccountInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tSSLAccountInfo.Name = "tSSLAccountInfo";
            this.tSSLAccountInfo.Size = new System.Drawing.Size(577, 17);
            this.tSSLAccountInfo.Spring = true;
            this.tSSLAccountInfo.Text = "F2-新增、F3-修改、Del-删除、F5-刷新、Esc-关闭";
            this.tSSLAccountInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // tSSLNumberOfWork
            // 
            this.tSSLNumberOfWork.AutoSize = false;
            this.tSSLNumberOfWork.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.tSSLNumberOfWork.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.tSSLNumberOfWork.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tSSLNumberOfWork.Name = "tSSLNumberOfWork";
            this.tSSLNumberOfWork.Size = new System.Drawing.Size(568, 17);
            this.tSSLNumberOfWork.Spring = true;
            this.tSSLNumberOfWork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.toolStripStatusLabel2.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(4, 4);
            this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbManager
            // 
            this.tbManager.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tSBAddNew,
            this.tSBModify,
            this.toolStripSeparator3,
            this.tSBDelete,
            this.toolStripSeparator2,
            this.tSBRefresh,
            this.toolStripSeparator1,
            this.tSBClose});
            this.tbManager.Location = new System.Drawing.Point(0, 0);
            this.tbManager.Name = "tbManager";
            this.tbManager.Size = new System.Drawing.Size(692, 35);
            this.tbManager.TabIndex = 103;
            this.tbManager.Text = "toolStrip1";
            // 
            // tSBAddNew
            // 
            this.tSBAddNew.Image = ((System.Drawing.Image)(resources.GetObject("tSBAddNew.Image")));
            this.tSBAddNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tSBAddNew.Name = "tSBAddNew";
            this.tSBAddNew.Size = new System.Drawing.Size(33, 32);
            this.tSBAddNew.Text = "新增";
            this.tSBAddNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // tSBModify
            // 
            this.tSBModify.Image = ((System.Drawing.Image)(resources.GetObject("tSBModify.Image")));
            this.tSBModify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tSBModify.Name = "tSBModify";
            this.tSBModify.Size = new System.Drawing.Size(33, 32);
            this.tSBModify.Text = "修改";
            this.tSBModify.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 35);
            // 
            // tSBDelete
            // 
            this.tSBDelete.Image = ((System.Drawing.Image)(resources.GetObject("tSBDelete.Image")));
            this.tSBDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tSBDelete.Name = "tSBDelete";
            this.tSBDelete.Size = new System.Drawing.Size(33, 32);
            this.tSBDelete.Text = "删除";
            this.tSBDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 35);
            // 
            // tSBRefresh
            // 
            this.tSBRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tSBRefresh.Image")));
            this.tSBRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tSBRefresh.Name = "tSBRefresh";
            this.tSBRefresh.Size = new System.Drawing.Size(33, 32);
            this.tSBRefresh.Text = "刷新";
            this.tSBRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 35);
            // 
            // tSBClose
            // 
            this.tSBClose.Image = ((System.Drawing.Image)(resources.GetObject("tSBClose.Image")));
            this.tSBClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tSBClose.Name = "tSBClose";
            this.tSBClose.Size = new System.Drawing.Size(33, 32);
            this.tSBClose.Text = "退出";
            this.tSBClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // splitContainer
            // 
            this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 35);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.btnSelect);
            this.splitContainer.Panel1.Controls.Add(this.tBfilter);
            this.splitContainer.Panel1.Controls.Add(this.Tree);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.Grid);
            this.splitContainer.Size = new System.Drawing.Size(692, 376);
            this.splitContainer.SplitterDistance = 239;
            this.splitContainer.TabIndex = 104;
            //
            // Tree
            // 
            this.Tree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Tree.ImageIndex = 0;
            this.Tree.ImageList = this.imageList;
            this.Tree.Location = new System.Drawing.Point(1, 30);
            this.Tree.Name = "Tree";
            this.Tree.SelectedImageIndex = 1;
            this.Tree.Size = new System.Drawing.Size(237, 379);
            this.Tree.TabIndex = 0;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "folder.ICO");
            this.imageList.Images.SetKeyName(1, "folder open.ICO");
            // 
            // Grid
            // 
            this.Grid.CtrlObject = null;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.FacadeURL = "";
            this.Grid.KeyField = "";
            this.Grid.LinkType = emLinkType.Local;
            this.Grid.Location = new System.Drawing.Point(0, 0);
            this.Grid.Margin = new System.Windows.Forms.Padding(2);
            this.Grid.Name = "Grid";
            this.Grid.NetInfo = "";
            this.Grid.Size = new System.Drawing.Size(445, 372);
            this.Grid.SysDate = new System.DateTime(((long)(0)));
            this.Grid.TabIndex = 0;
            this.Grid.TipCaption = "";

            // 
            // tBfilter
            // 
            this.tBfilter.Location = new System.Drawing.Point(3, 3);
            this.tBfilter.Name = "tBfilter";
            this.tBfilter.Size = new System.Drawing.Size(152, 21);
            this.tBfilter.TabIndex = 1;

            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(161, 3);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(71, 23);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "查询";
            this.btnSelect.UseVisualStyleBackColor = true;
            // 
            // frmDataItemMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(692, 433);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.tbManager);
            this.Controls.Add(this.Status);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmDataItemMain";
            this.Text = "辅助资料";
            this.Load += new System.EventHandler(this.frmDataItemMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDataItemMain_KeyDown);

            
            this.Status.ResumeLayout(false);
            this.Status.PerformLayout();
            this.tbManager.ResumeLayout(false);
            this.tbManager.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
        //程序启动，初始化TREE结构
        private void frmDataItemMain_Load(object sender, EventArgs e)
        {
            // Built from the FacadeURL and LinkType values held by the base form; it has to exist
            // before InitTree, because selecting the root immediately calls the service.
            accesser = new NetAccesser(FacadeURL, LinkType);
            try
            {
                // Any failure while building the first tree is shown in a message box instead of
                // stopping the form from opening.
                this.InitTree();
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        //重新初始化TREE
        void InitTree()
        {
            // Used both on first load and after changes that alter the set of types.
            try
            {
                //清空树
                this.Tree.Nodes.Clear();
                // The key "head" is what CreateTreeData tests to tell the root apart from type
                // nodes.
                this.Tree.Nodes.Add("head", "辅助资料管理", 0);
                // After the Add this test always holds; selecting the root raises AfterSelect,
                // which fetches the type list and fills the root's children.
                if (Tree.Nodes.Count > 0)//根节点展开状态
                    Tree.SelectedNode = Tree.Nodes[0];
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        //树节点展开发生的事件,统计的是树的展开张合
        private void Tree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Selecting the expanded node raises AfterSelect when it differs from the current
                // selection, so expanding also loads that node into the grid.
                Tree.SelectedNode = e.Node;
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        //树节点合上发生的事件
        private void Tree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Collapsing a node selects it too, with the same loading effect as expanding.
                Tree.SelectedNode = e.Node;
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Runs for every change of selection, whether made by the user, by the search, or by code
        /// that sets SelectedNode.
        /// </summary>
        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Loads the data for the new selection first; Expand can raise AfterExpand, which
                // sets SelectedNode to this same node.
                this.CreateTreeData();//节点被选中，装入相对应的节点内容
                this.Tree.SelectedNode.Expand();
                // Giving the tree focus raises Tree_Enter, so activeControlName becomes "Tree"
                // after every selection.
                Tree.Select();
                Tree.Focus();
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        //从左边TREE中取出DATASET、
        private void CreateTreeData()
        {
            // Does nothing when no node is selected; every load error is reported here or in the
            // methods it calls.
            try
            {
                if (this.Tree.SelectedNode != null)
                {
                    // Nodes other than the root are type nodes whose Name is the type's Guid,
                    // which GetChildDs passes to the service to fetch that type's items.
                    if (this.Tree.SelectedNode.Name != "head")
                    {
                        // Init_ItemGrid must come after GetChildDs, because it hides columns of
                        // the table just bound to the grid.
                        this.GetChildDs(this.Tree.SelectedNode.Name);
                        Init_ItemGrid();
                    }
                    else
                    {
                        // A non-empty formParas from the base form, trimmed, is used as the type
                        // key; otherwise GetDS uses the TypeGuid property.
                        if (this.formParas.Trim().Length > 0)
                        {
                            this.GetDS(formParas.Trim());//取得当前节点下的DS
                        }
                        else
                        {
                            this.GetDS();//取得当前节点下的DS
                        }
                        // Init_Grid hides Guid and IsHidden, so the table returned for the root
                        // must contain both columns or the error is reported.
                        this.Init_Grid();//初始化GRID
                        // Old children are removed before rebuilding, so reloading the root never
                        // leaves duplicate type nodes.
                        this.Tree.SelectedNode.Nodes.Clear();
                        foreach (DataRow dr in Mainds.Tables[0].Rows)
                        {
                            // Example: a row with Guid "g1", Name "Color" and Code "C01" becomes a
                            // node keyed "g1" with text "Color(C01)"; setSelectNodes searches this
                            // text.
                            TreeNode c = this.Tree.SelectedNode.Nodes.Add(dr["Guid"].ToString(), dr["Name"].ToString() + "(" + dr["Code"].ToString() + ")");
                            // Tag holds "Guid_Code", here "g1_C01"; NewRow splits it on '_' and
                            // takes the part before the first underscore.
                            c.Tag = dr["Guid"].ToString() + "_" + dr["Code"].ToString();
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// On a type node, adds an item through frmChilditem; on the root, adds a type through
        /// frmChild. In both cases the new row is added to Mainds and the whole set is saved.
        /// </summary>
        private void NewRow()
        {
            try
            {
                // Level 0 is the root, so any other selection is a type node, and Mainds then
                // holds that type's items as loaded by GetChildDs.
                if (Tree.SelectedNode.Level != 0)
                {
                    // Tag has the form "Guid_Code" set in CreateTreeData, so t[0] is the type's
                    // Guid.
                    string[] t = this.Tree.SelectedNode.Tag.ToString().Split('_');
                    string pGUID = Tree.SelectedNode.Name;

                    string typeGUID = t[0].ToString();
                    frmChilditem fA = new frmChilditem();
                    fA.FacadeURL = this.facadeURL;
                    fA.LinkType = this.linkType;
                    fA.SysDate = this.sysDate;
                    fA.IsModify = true;
                    fA.DataitemTypeGuid = typeGUID;
                    fA.ShowDialog(this);

                    if (fA.DialogResult == DialogResult.OK)
                    {
                        DataRow newDr = Mainds.Tables[0].NewRow();
                        newDr["Code"] = fA.myCode;
                        newDr["Name"] = fA.myName;
                        newDr["HelpCode"] = fA.myHelpCode;
                        newDr["Notes"] = fA.myNotes;
                        // New items are created as leaves, under the selected type both as
                        // DataItemTypeGuid and as ParentGUID.
                        newDr["IsLeaf"] = true;
                        newDr["Guid"] = System.Guid.NewGuid().ToString();
                        newDr["DataItemTypeGuid"] = typeGUID;
                        newDr["ParentGUID"] = pGUID;
                        // FullPath joins node texts with the tree's path separator, backslash by
                        // default. Example: root "辅助资料管理", node "Color(C01)" and name "Red" give
                        // "辅助资料管理\Color(C01)_Red", which the next line turns into
                        // "辅助资料管理_Color(C01)_Red".
                        string tmp = Tree.SelectedNode.FullPath + "_" + fA.myName;
                        newDr["FullName"] = tmp.Replace("\\", "_");
                        Mainds.Tables[0].Rows.Add(newDr);

                        Hashtable h1 = new Hashtable();
                        h1["Mainds"] = Mainds;
                        // "SaveDS" returns a message; an empty string means the save succeeded.
                        string strMessage = FacadeFor(h1, "SaveDS").ToString();

                        if (strMessage == "")
                        {
                            h1["s"] = pGUID;
                            // After a successful save, "ChangeIsleaf" is called with the parent
                            // type's Guid in "s".
                            this.FacadeFor(h1, "ChangeIsleaf");
                        }
                        else
                        {
                            MessageBox.Show(this, strMessage, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    // On the root, Mainds holds the type list loaded by GetDS, so the new type row
                    // goes into that set.
                    frmChild fA = new frmChild();
                    fA.FacadeURL = this.facadeURL;
                    fA.LinkType = this.linkType;
                    fA.SysDate = this.sysDate;
                    fA.ShowDialog(this); //显示

                    fA.IsModify = false;

                    if (fA.DialogResult == DialogResult.OK)
                    {
                        DataRow newDr = Mainds.Tables[0].NewRow();
                        newDr["Code"] = fA.myCode;
                        newDr["Name"] = fA.myName;
                        newDr["Notes"] = fA.myNotes;
                        // New types start visible, with a fresh Guid that is also used below to
                        // find their node.
                        newDr["IsHidden"] = false;
                        newDr["Guid"] = System.Guid.NewGuid().ToString();
                        Mainds.Tables[0].Rows.Add(newDr);
                        Hashtable h1 = new Hashtable();
                        h1["Mainds"] = Mainds;
                        string strMessage = this.FacadeFor(h1, "SaveDS").ToString();
                        if (strMessage != "")
                        {
                            MessageBox.Show(this, strMessage, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // InitTree selects the root, which reloads the type list from the service
                        // and rebuilds the child nodes before the search below.
                        this.InitTree();

                        // The new type's node is found by its Guid key and selected, which loads
                        // its (empty) item list into the grid.
                        foreach (TreeNode tn in Tree.Nodes[0].Nodes)
                        {
                            if (tn.Name == newDr["Guid"].ToString())
                            {
                                Tree.SelectedNode = tn;
                                break;
                            }
                        }

                    }
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        //修改记录
        private void EditRow()
        {
            // Four cases, by tree level and focus: a type node with the grid focused, a type node
            // with the tree focused, the root with the grid focused, and the root with the tree
            // focused, which does nothing.
            try
            {
                if (Tree.SelectedNode.Level != 0)
                {
                    frmChilditem fA = new frmChilditem();
                    if (this.activeControlName == "Grid")
                    {
                        // With one row or fewer in the grid, nothing is edited.
                        if (this.Grid.DataGrid.Rows.Count > 1)
                        {
                            fA.myCode = this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "Code").ToString();
                            fA.myName = this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "Name").ToString();
                            fA.myNotes = this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "Notes").ToString();
                            fA.myHelpCode = this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "HelpCode").ToString();

                            fA.FacadeURL = this.facadeURL;
                            fA.LinkType = this.linkType;
                            fA.SysDate = this.sysDate;
                            fA.IsModify = true;
                            fA.ShowDialog(this);

                            if (fA.DialogResult == DialogResult.OK)
                            {
                                // The dataset row is found by the Guid of the grid's current row,
                                // so both the data that will be saved and the visible cells get
                                // the new values without a reload.
                                DataRow[] drs = Mainds.Tables[0].Select("Guid='" + this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "Guid").ToString() + "'");
                                if (drs.Length > 0)
                                {
                                    drs[0]["Code"] = fA.myCode;
                                    drs[0]["Name"] = fA.myName;
                                    drs[0]["HelpCode"] = fA.myHelpCode;
                                    drs[0]["Notes"] = fA.myNotes;
                                    drs[0].EndEdit();
                                }
                                this.Grid.DataGrid[this.Grid.DataGrid.Row, "Code"] = fA.myCode;
                                this.Grid.DataGrid[this.Grid.DataGrid.Row, "Name"] = fA.myName;
                                this.Grid.DataGrid[this.Grid.DataGrid.Row, "HelpCode"] = fA.myHelpCode;
                                this.Grid.DataGrid[this.Grid.DataGrid.Row, "Notes"] = fA.myNotes;
                                this.Grid.DataGrid.Redraw = true;
                                this.Grid.DataGrid.Refresh();

                                //保存数据	
                                Hashtable h = new Hashtable();
                                // The whole items set in Mainds is sent, so every pending change
                                // in it is saved together.
                                h["Mainds"] = Mainds;
                                string strMessage = FacadeFor(h, "SaveDS").ToString();
                                if (strMessage != "")
                                {
                                    MessageBox.Show(this, strMessage, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                    else
                    {
                        // When the tree has focus, the record still comes from the grid's current
                        // row, but it is fetched afresh from the service instead of being read
                        // from Mainds.
                        string parentGUID = Tree.SelectedNode.Name;
                        DataSet tempDs = null;
                        if (this.Grid.DataGrid.Rows.Count <= 1)
                        {
                            return;
                        }
                        Hashtable h2 = new Hashtable();
                        h2["s"] = this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "Guid").ToString();
                        // "GetDicDs" is expected to return that single record as the first row of
                        // its first table.
                        tempDs = this.FacadeFor(h2, "GetDicDs") as DataSet;

                        fA.myCode = tempDs.Tables[0].Rows[0]["Code"].ToString();
                        fA.myName = tempDs.Tables[0].Rows[0]["Name"].ToString();
                        fA.myHelpCode = tempDs.Tables[0].Rows[0]["HelpCode"].ToString();
                        fA.myNotes = tempDs.Tables[0].Rows[0]["Notes"].ToString();
                        fA.FacadeURL = this.facadeURL;
                        fA.LinkType = this.linkType;
                        fA.SysDate = this.sysDate;
                        fA.IsModify = true;
                        fA.ShowDialog(this);

                        if (fA.DialogResult == DialogResult.OK)
                        {
                            tempDs.Tables[0].Rows[0]["Code"] = fA.myCode;
                            tempDs.Tables[0].Rows[0]["Name"] = fA.myName;


                            // HelpCode is written only when the returned table has that column;
                            // the other three fields are always written.
                            if (tempDs.Tables[0].Columns.Contains("HelpCode"))
                                tempDs.Tables[0].Rows[0]["HelpCode"] = fA.myHelpCode;
                            tempDs.Tables[0].Rows[0]["Notes"] = fA.myNotes;
                            // Only the fetched single-record set is saved here, so Mainds and the
                            // grid cells are left as they were until the caller reloads the node.
                            h2["Mainds"] = tempDs;
                            string strMessage = this.FacadeFor(h2, "SaveDS").ToString();
                            if (strMessage != "")
                            {
                                MessageBox.Show(this, strMessage, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                this.Grid.DataGrid.Redraw = true;
                                this.Grid.DataGrid.Refresh();
                            }
                        }
                    }
                }
                else
                {
                    if (this.activeControlName == "Grid")
                    {

                        if (this.Grid.DataGrid.Rows.Count > 1)
                        {
                            frmChild fA = new frmChild();

                            fA.myCode = this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "Code").ToString();
                            fA.myName = this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "Name").ToString();
                            fA.myNotes = this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "Notes").ToString();
                            fA.FacadeURL = this.facadeURL;
                            fA.LinkType = this.linkType;
                            fA.SysDate = this.sysDate;
                            fA.IsModify = true;
                            fA.ShowDialog(this);

                            // On the root, Mainds holds the type list, so the edited type is
                            // changed in that set.
                            DataSet tempDs = this.Mainds;
                            if (fA.DialogResult == DialogResult.OK)
                            {
                                DataRow[] drs = tempDs.Tables[0].Select("Guid='" + this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "Guid").ToString() + "'");
                                if (drs.Length > 0)
                                {
                                    drs[0]["Code"] = fA.myCode;
                                    drs[0]["Name"] = fA.myName;
                                    drs[0]["Notes"] = fA.myNotes;
                                    drs[0].EndEdit();
                                }
                                this.Grid.DataGrid[this.Grid.DataGrid.Row, "Code"] = fA.myCode;
                                this.Grid.DataGrid[this.Grid.DataGrid.Row, "Name"] = fA.myName;
                                this.Grid.DataGrid[this.Grid.DataGrid.Row, "Notes"] = fA.myNotes;
                                this.Grid.DataGrid.Redraw = true;
                                this.Grid.DataGrid.Refresh();
                                Hashtable h1 = new Hashtable();
                                h1["Mainds"] = tempDs;
                                string strMessage = this.FacadeFor(h1, "SaveDS").ToString();
                                if (strMessage != "")
                                {
                                    MessageBox.Show(this, strMessage, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                // The tree is rebuilt after the save so the changed name and code
                                // show in the type node's text.
                                this.InitTree();
                            }
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        //删除一个节点
        private void DelRow()
        {
            // Which record is deleted depends on tree level and focus: the tree node itself when
            // the tree has focus, or the grid's selected rows when the grid has focus.
            try
            {
                if (Tree.SelectedNode.Level != 0)
                {
                    if (this.activeControlName == "Tree")
                    {
                        if (MessageBox.Show("你要删除\"" + Tree.SelectedNode.FullPath + "\"的当前记录吗？", MsgTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            // A level-1 node is a type, deleted whole through "DeleteGroup";
                            // deeper nodes are treated as items of their parent type.
                            if (Tree.SelectedNode.Level == 1)
                            {
                                string sGuid = Tree.SelectedNode.Name;
                                Hashtable h1 = new Hashtable();
                                h1["guid"] = sGuid;
                                string strMessage = FacadeFor(h1, "DeleteGroup").ToString();
                                if (strMessage != "")
                                {
                                    MessageBox.Show(this, strMessage, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                    this.InitTree();
                            }
                            else
                            {
                                string sGuid = Tree.SelectedNode.Name;
                                // For an item node, the parent node's Name is the Guid of its
                                // type.
                                string dataItemTypeGuid = Tree.SelectedNode.Parent.Name;
                                Hashtable h1 = new Hashtable();
                                h1["guid"] = sGuid;
                                h1["s"] = sGuid;
                                h1["dataItemType"] = dataItemTypeGuid;
                                string strMessage = this.FacadeFor(h1, "DeleteGroupItem").ToString();
                                if (strMessage == "")
                                    this.FacadeFor(h1, "ChangeIsleaf");
                                else
                                    MessageBox.Show(this, strMessage, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    else
                    {
                        // Every selected grid row is deleted on its own call, and a failure on one
                        // row shows its message and moves on to the next.
                        if (this.Grid.DataGrid.Rows.Count > 1)
                        {
                            if (this.ShowMessage("你要删除\"" + this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "Name").ToString() + "\"" + "的当前记录吗？", Ixtarix.Common.Win.emMessageButton.YesNo) == Ixtarix.Common.Win.emMessageResult.Yes)
                            {
                                // The selected tree node is the type, so its Guid is sent both as
                                // "s" and as "dataItemType" for every row.
                                string sGuid = Tree.SelectedNode.Name;


                                for (int row = 0; row < Grid.SelectedRows().Count; row++)
                                {
                                    Hashtable h1 = new Hashtable();
                                    h1["guid"] = this.Grid.DataGrid.GetData(Grid.SelectedRows()[row].Index, "Guid").ToString(); //获得G列的文本
                                    h1["s"] = sGuid;
                                    h1["dataItemType"] = sGuid;
                                    string strMessage = FacadeFor(h1, "DeleteGroupItem").ToString();
                                    if (strMessage == "")
                                    {
                                        this.FacadeFor(h1, "ChangeIsleaf");
                                    }
                                    else
                                        MessageBox.Show(this, strMessage, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // On the root the grid lists types, so the type in the grid's current row is
                    // deleted through "DeleteGroup".
                    if (this.Grid.DataGrid.Rows.Count > 1 && this.Tree.SelectedNode != null)
                    {
                        if (this.ShowMessage("你要删除\"" + this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "name").ToString() + "\"" + "的当前记录吗？", Ixtarix.Common.Win.emMessageButton.YesNo) == Ixtarix.Common.Win.emMessageResult.Yes)
                        {
                            string sGuid = this.Grid.DataGrid.GetData(this.Grid.DataGrid.Row, "Guid").ToString();
                            Hashtable h1 = new Hashtable();
                            h1["guid"] = sGuid;
                            string strMessage = this.FacadeFor(h1, "DeleteGroup").ToString();
                            if (strMessage != "")
                                MessageBox.Show(this, strMessage, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #region 基类改造
        /// <summary>
        /// Every service call goes through here with the "DataItem" service name and the current
        /// user's Guid. hash carries the parameters; the result is a message string for saves and
        /// deletes, or a DataSet for the fetch operations.
        /// </summary>
        private object FacadeFor(object hash, string querytype)
        {
            return accesser.DoPostBack("DataItem", PublicInfo.UserGuid, querytype, hash);
        }
        #endregion
        //读取主语序列DS
        private void GetDS()
        {
            // Fetches the type list for the key held in the TypeGuid property and makes it the new
            // Mainds.
            try
            {
                Hashtable h = new Hashtable();
                h["typeGuid"] = this.typeguid;
                // If the service returns something other than a DataSet, the cast yields null and
                // the next access throws, which the catch reports.
                DataSet ds = this.FacadeFor(h, "GetItemTypeDS") as DataSet;

                Mainds = ds;
                // Captions are set before binding so the grid shows the Chinese headings for code,
                // name and notes.
                ds.Tables[0].Columns["Code"].Caption = "代码";
                ds.Tables[0].Columns["Name"].Caption = "名称";
                ds.Tables[0].Columns["Notes"].Caption = "说明";
                this.BindGrid(ds);
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Same as GetDS() but with the key given by the caller, as CreateTreeData does with
        /// formParas.
        /// </summary>
        private void GetDS(string itemTypeGuid)
        {
            try
            {
                Hashtable h = new Hashtable();
                h["typeGuid"] = itemTypeGuid;
                DataSet ds = this.FacadeFor(h, "GetItemTypeDS") as DataSet;
                Mainds = ds;
                ds.Tables[0].Columns["Code"].Caption = "代码";
                ds.Tables[0].Columns["Name"].Caption = "名称";
                ds.Tables[0].Columns["Notes"].Caption = "说明";
                this.BindGrid(ds);
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        //绑定状态GRID
        private void BindGrid(DataSet ds)
        {
            try
            {
                // Binds the grid to the first table, by its name, of whatever set is passed.
                Grid.BoundToDataSet(ds, ds.Tables[0].TableName);
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        //初始化GRID
        private void Init_Grid()
        {
            // Hides the key columns of the type list; each name must exist in the bound table, or
            // the error is reported and the remaining lines are skipped.
            try
            {
                Grid.DataGrid.Cols["Guid"].Visible = false;
                Grid.DataGrid.Cols["IsHidden"].Visible = false;
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        //初始化状态GRID
        private void Init_ItemGrid()
        {
            // Hides the key and extra columns of the item list; if any one is missing from the
            // bound table, an exception stops the rest from being hidden.
            try
            {
                Grid.DataGrid.Cols["GUID"].Visible = false;
                Grid.DataGrid.Cols["DataItemTypeGuid"].Visible = false;
                Grid.DataGrid.Cols["ParentGUID"].Visible = false;
                Grid.DataGrid.Cols["Char1"].Visible = false;
                Grid.DataGrid.Cols["Char2"].Visible = false;
                Grid.DataGrid.Cols["Char3"].Visible = false;
                Grid.DataGrid.Cols["Char4"].Visible = false;
                Grid.DataGrid.Cols["Char5"].Visible = false;
                Grid.DataGrid.Cols["Float1"].Visible = false;
                Grid.DataGrid.Cols["Float2"].Visible = false;
                Grid.DataGrid.Cols["Float3"].Visible = false;
                Grid.DataGrid.Cols["Float4"].Visible = false;
                Grid.DataGrid.Cols["Float5"].Visible = false;
                Grid.DataGrid.Cols["EnglishName"].Visible = false;
                Grid.DataGrid.Cols["ChtName"].Visible = false;
                Grid.DataGrid.Cols["BranchGuid"].Visible = false;
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        //读取编码
        private void GetItemds(string s)
        {
            try
            {


                Hashtable h = new Hashtable();
                h[""] = s;
                DataSet ds = null;

                ds.Tables[0].Columns["Code"].Caption = "代码";
                ds.Tables[0].Columns["Name"].Caption = "名称";
                ds.Tables[0].Columns["ItemType"].Caption = "上级代码";
                ds.Tables[0].Columns["FullName"].Caption = "全称";
                ds.Tables[0].Columns["Notes"].Caption = "说明";
                ds.Tables[0].Columns["IsLeaf"].Caption = "是否明细";
                ds.Tables[0].Columns["IsSystem"].Caption = "是否系统";
                Mainds = ds;

                BindGrid(ds);
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Fetches the items of the type whose Guid is s, sets their captions, and makes the result
        /// the new Mainds before binding it.
        /// </summary>
        private void GetChildDs(string s)
        {
            try
            {
                Hashtable h = new Hashtable();
                h["s"] = s;
                DataSet ds = this.FacadeFor(h, "GetChildDs") as DataSet;
                ds.Tables[0].Columns["Code"].Caption = "代码";
                ds.Tables[0].Columns["Name"].Caption = "名称";
                ds.Tables[0].Columns["HelpCode"].Caption = "助记码";
                ds.Tables[0].Columns["DataItemTypeGuid"].Caption = "上级代码";
                ds.Tables[0].Columns["FullName"].Caption = "全称";
                ds.Tables[0].Columns["Notes"].Caption = "说明";
                ds.Tables[0].Columns["IsLeaf"].Caption = "是否明细";
                ds.Tables[0].Columns["IsSystem"].Caption = "是否系统";

                Mainds = ds;
                BindGrid(ds);
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Keyboard shortcuts matching the hints in the status bar.
        /// </summary>
        private void frmDataItemMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    case (Keys.F2):
                        this.NewRow();//增加新记录
                        break;
                    case (Keys.F3):
                        this.EditRow();//修改记录
                        // Like the toolbar, edit and delete reload the selected node afterwards so
                        // the grid shows the stored state.
                        this.CreateTreeData();//树新数据，将多层次关系数据装入TREE中
                        break;
                    case (Keys.Delete):
                        this.DelRow();//删除记录	
                        this.CreateTreeData();
                        break;
                    case (Keys.F5):
                        if (this.Tree.SelectedNode != null)
                            this.Tree.SelectedNode = this.Tree.SelectedNode;
                        this.InitTree();
                        break;
                    case (Keys.Escape):
                        this.Close();//关闭窗口
                        break;
                    // F4 is caught and ignored.
                    case (Keys.F4):
                        break;
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message.ToString(), MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #region 平台属性

        #region TypeGuid
        /// <summary>
        /// Type key used by GetDS() when formParas is blank; it starts as an empty string.
        /// </summary>
        private string typeguid = "";

        public string TypeGuid
        {
            get { return typeguid; }
            set { typeguid = value; }
        }
        #endregion
        #endregion

        /// <summary>
        /// Right-hand list control; its DataGrid gives row access, selection, and the cells read by
        /// EditRow and DelRow.
        /// </summary>
        private Ixtarix.Common.Win.Controls.BrowerGrid Grid;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.TextBox tBfilter;
    }
}
