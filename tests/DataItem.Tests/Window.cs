/*
 * Drives frmDataItemMain the way a user would. Run gives each test its own STA thread and its own
 * temp XML file, which is handed to the form as FacadeURL, and removes both afterwards. Steps
 * reach the form through its private fields and through protected Control methods found by
 * reflection, and each step ends with Application.DoEvents so the events it caused are handled
 * before the next one. A modal dialog blocks the step that opened it, but the timer keeps ticking
 * inside the dialog's message loop and answers it with the next action queued by Answer, so
 * answers must be queued before that step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ERP.Win.DataItem;
using Ixtarix.Common;
using Ixtarix.Common.Win;
using Ixtarix.Common.Win.Controls;

//像 Program.cs 一样打开辅助资料窗体，再像用户一样操作它的控件、回答它的对话框
class Window
{
    /// <summary>
    /// A new Guid per Window means each test starts with no data file; the stub DataItem facade
    /// reads this file whenever it is constructed and rewrites it on every save.
    /// </summary>
    public readonly string File = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
    public frmDataItemMain Form;
    /// <summary>
    /// Used first in, first out by AnswerDialog, one answer per dialog.
    /// </summary>
    private Queue<Action<Form>> answers = new Queue<Action<Form>>();
    /// <summary>
    /// Holds dialogs that found no queued answer or whose answer threw; Run fails the test if any
    /// are recorded.
    /// </summary>
    private List<string> unexpected = new List<string>();

    /// <summary>
    /// The caller waits in Join while the test runs on its own STA thread. A WinForms timer's Tick
    /// is delivered by whatever message loop is running, including the one ShowDialog runs, which
    /// is how dialogs get answered while a step is blocked in them. The exception is rethrown on
    /// the caller's thread through ExceptionDispatchInfo, which keeps its original stack trace; a
    /// test that throws skips the unexpected-dialog check.
    /// </summary>
    public static void Run(Action<Window> test)
    {
        Exception error = null;
        Thread thread = new Thread(() =>
        {
            Window w = new Window();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 };
            timer.Tick += (s, e) => w.AnswerDialog();
            timer.Start();
            try
            {
                w.Open();
                test(w);
                if (w.unexpected.Count > 0)
                    throw new Exception("未预期的对话框：" + string.Join("; ", w.unexpected));
            }
            catch (Exception err)
            {
                error = err;
            }
            // Runs whether or not the test failed; only the Form opened last is disposed here.
            timer.Stop();
            w.Form.Dispose();
            System.IO.File.Delete(w.File);
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        if (error != null)
            ExceptionDispatchInfo.Capture(error).Throw();
    }

    //formParas：外壳传入的窗体参数
    public void Open(string formParas = "")
    {
        Form = new frmDataItemMain();
        Form.FacadeURL = File;
        Form.LinkType = emLinkType.Local;
        typeof(FormBase).GetField("formParas", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, formParas);
        Form.Show();
        Application.DoEvents();
    }

    /// <summary>
    /// GetField gives null for a name that does not exist, so a wrong name fails here with
    /// NullReferenceException.
    /// </summary>
    private T Field<T>(string name)
    {
        return (T)typeof(frmDataItemMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
    }

    public TreeView Tree { get { return Field<TreeView>("Tree"); } }
    public GridView Grid { get { return Field<BrowerGrid>("Grid").DataGrid; } }
    public TreeNode Root { get { return Tree.Nodes[0]; } }

    public string[] TypeNodes()
    {
        return Root.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
    }

    /// <summary>
    /// The stub's Rows includes the header as row 0, so it has one entry more than there are data
    /// rows: with 2 data rows Rows.Count is 3 and Range(1, 2) reads rows 1 and 2.
    /// </summary>
    public string[] GridColumn(string column)
    {
        return Enumerable.Range(1, Grid.Rows.Count - 1).Select(row => Grid.GetData(row, column).ToString()).ToArray();
    }

    //数据文件里存着的
    public string[] Stored(string table, string column)
    {
        DataSet ds = new DataSet();
        if (System.IO.File.Exists(File))
            ds.ReadXml(File);
        return ds.Tables.Contains(table) ? ds.Tables[table].Select("", column).Select(r => r[column].ToString()).ToArray() : new string[0];
    }

    //下一个模式对话框出现时这样回答
    public void Answer(Action<Form> answer)
    {
        answers.Enqueue(answer);
    }

    /// <summary>
    /// Only buttons placed directly on the dialog are searched; if none has exactly this Text,
    /// First throws and AnswerDialog records the dialog as unexpected.
    /// </summary>
    public static Action<Form> Press(string text)
    {
        return d => d.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
    }

    public static Action<Form> Fill(string code, string name)
    {
        return d =>
        {
            d.Controls["tBCode"].Text = code;
            d.Controls["tBName"].Text = name;
            Press("确定")(d);
        };
    }

    /// <summary>
    /// Answers at most one dialog per timer tick. The DialogResult check skips a dialog that an
    /// earlier answer has already closed but that stays listed until its ShowDialog returns, so the
    /// next queued answer is not spent on it. A dialog with no queued answer, or whose answer
    /// throws, is recorded and closed, so the step blocked in ShowDialog returns instead of
    /// hanging.
    /// </summary>
    private void AnswerDialog()
    {
        Form d = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.DialogResult == DialogResult.None);
        if (d == null)
            return;
        try
        {
            if (answers.Count == 0)
                throw new Exception(d.GetType().Name + " " + d.Text);
            answers.Dequeue()(d);
        }
        catch (Exception err)
        {
            unexpected.Add(err.Message);
            d.Close();
        }
    }

    //鼠标点工具栏按钮
    public void Click(string button)
    {
        // The item is found by its Text; its Bounds are relative to the owning strip, so the point
        // lies 5 pixels inside the item, and move, press and release are sent to the strip in that
        // order. A dialog opened by the click keeps this call inside ShowDialog until the timer
        // answers it.
        ToolStripItem item = Field<ToolStrip>("tbManager").Items.Cast<ToolStripItem>().First(i => i.Text == button);
        MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, item.Bounds.X + 5, item.Bounds.Y + 5, 0);
        foreach (string name in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
            Call(item.Owner, name, e);
        Application.DoEvents();
    }

    //在控件上按键
    public void Key(Control control, Keys key)
    {
        // Focus first, as when a user types on the control; the message carrying key is then given
        // straight to the control's WndProc, so the control's own key handling runs.
        control.Focus();
        Call(control, "WndProc", Message.Create(control.Handle, 0x100, (IntPtr)key, IntPtr.Zero));
        Application.DoEvents();
    }

    //鼠标点树节点
    public void Select(TreeNode node)
    {
        // Focus goes to the tree first, so steps that depend on the focused control, such as 修改 in
        // EditItemFromGridRowOrCurrentRowWithTreeFocused, treat the tree as focused.
        Tree.Focus();
        Tree.SelectedNode = node;
        Application.DoEvents();
    }

    //点表格的第 row 行（从 1 起），also 为真时如按住 Ctrl 再选一行
    public void ClickRow(int row, bool also = false)
    {
        // Row n is base row n - 1, so after a plain click the stub's Row property reads n. The
        // first visible cell is used because a hidden cell cannot be made current. With also set,
        // the row is only added to the selection and the current row stays where it was.
        DataGridView view = Grid;
        view.Focus();
        if (also)
            view.Rows[row - 1].Selected = true;
        else
            view.CurrentCell = view.Rows[row - 1].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
        Application.DoEvents();
    }

    public void DoubleClickGrid()
    {
        // The event carries no position, so the only row information left is the current row that
        // ClickRow set.
        Call(Grid, "OnDoubleClick", EventArgs.Empty);
        Application.DoEvents();
    }

    private static void Call(Control control, string method, object arg)
    {
        // The method is looked up on Control but invoked on the instance, so the overrides in
        // ToolStrip, DataGridView or TreeView run.
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(control, new[] { arg });
    }

    public void AddType(string code, string name)
    {
        // With the root selected, 新增 adds a type; the tests expect the new type to be selected
        // afterwards, which AddItem relies on.
        Select(Root);
        Answer(Fill(code, name));
        Click("新增");
    }

    //在选中的类别下新增
    public void AddItem(string code, string name)
    {
        // Selects nothing, so the item goes under the type node that is currently selected,
        // usually the one created by the last AddType.
        Answer(Fill(code, name));
        Click("新增");
    }
}
