// Ixtarix 平台的替身（stand-in）：浏览表格，只有窗体用到的成员。
// DataGrid 的第 0 行是表头，数据行从 1 开始；列名不分大小写。
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Ixtarix.Common.Win.Controls
{
    public class BrowerGrid : UserControl
    {
        private GridView dataGrid = new GridView();

        public BrowerGrid()
        {
            dataGrid.Dock = DockStyle.Fill;
            dataGrid.ReadOnly = true;
            dataGrid.AllowUserToAddRows = false;
            dataGrid.AllowUserToDeleteRows = false;
            dataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.Controls.Add(dataGrid);
        }

        public object CtrlObject { get; set; }
        public string FacadeURL { get; set; }
        public string KeyField { get; set; }
        public emLinkType LinkType { get; set; }
        public string NetInfo { get; set; }
        public DateTime SysDate { get; set; }
        public string TipCaption { get; set; }

        public GridView DataGrid
        {
            get { return dataGrid; }
        }

        //绑定数据表，列标题取 Caption
        public void BoundToDataSet(DataSet ds, string tableName)
        {
            DataTable table = ds.Tables[tableName];
            dataGrid.DataSource = table;
            foreach (DataGridViewColumn col in dataGrid.Columns)
                col.HeaderText = table.Columns[col.DataPropertyName].Caption;
        }

        public List<GridRow> SelectedRows()
        {
            List<GridRow> rows = new List<GridRow>();
            foreach (DataGridViewRow row in dataGrid.SelectedRows)
                rows.Add(new GridRow(row.Index + 1));
            return rows;
        }
    }

    public class GridRow
    {
        public GridRow(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }

    public class GridView : DataGridView
    {
        //含表头行
        public new List<GridRow> Rows
        {
            get
            {
                List<GridRow> rows = new List<GridRow>();
                for (int i = 0; i <= base.Rows.Count; i++)
                    rows.Add(new GridRow(i));
                return rows;
            }
        }

        //当前行
        public int Row
        {
            get { return CurrentCellAddress.Y + 1; }
        }

        public bool Redraw { get; set; }

        public Dictionary<string, DataGridViewColumn> Cols
        {
            get
            {
                Dictionary<string, DataGridViewColumn> cols = new Dictionary<string, DataGridViewColumn>(StringComparer.OrdinalIgnoreCase);
                foreach (DataGridViewColumn col in Columns)
                    cols[col.Name] = col;
                return cols;
            }
        }

        public object GetData(int row, string column)
        {
            DataGridViewColumn col = Cols[column];
            return row == 0 ? col.HeaderText : base.Rows[row - 1].Cells[col.Index].Value;
        }

        public object this[int row, string column]
        {
            set { base.Rows[row - 1].Cells[Cols[column].Index].Value = value; }
        }
    }
}
