/*
 * Checks the data-item window one user task at a time, each test inside Window.Run with a fresh
 * form and no data file. Steps go through Window as a user would: toolbar clicks, keys, tree and
 * grid clicks, with every dialog answered from the queue before the step that shows it. Asserts
 * compare what the tree or grid shows and, through Stored, what was written to the file. Row and
 * node positions follow Code order, which is the sort the stub facade's queries use.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

//辅助资料窗体的每项工作一个测试（../shared/JOBS.md），再测它们所依靠的分支
public class DataItemJobsTests
{
    /// <summary>
    /// Types are added B1 first but are listed A1 first after reopening. Reopening with Beta's node
    /// Name as formParas is expected to list Beta alone.
    /// </summary>
    [Fact]
    public void OpenListsStoredTypesInTreeAndGrid()
    {
        Window.Run(w =>
        {
            w.AddType("B1", "Beta");
            w.AddType("A1", "Alpha");
            // Reopening on the same file shows that the list is read from stored data.
            w.Form.Close();
            w.Open();
            Assert.Equal("辅助资料管理", w.Root.Text);
            Assert.Equal(new[] { "Alpha(A1)", "Beta(B1)" }, w.TypeNodes());
            Assert.Equal(new[] { "Alpha", "Beta" }, w.GridColumn("Name"));

            string beta = w.Root.Nodes[1].Name;
            w.Form.Close();
            w.Open(beta);
            Assert.Equal(new[] { "Beta(B1)" }, w.TypeNodes());
        });
    }

    /// <summary>
    /// Ax goes under Alpha, which is still selected after its AddType; adding Beta selects the
    /// root, so each type is then selected explicitly.
    /// </summary>
    [Fact]
    public void SelectingTypeListsItsItems()
    {
        Window.Run(w =>
        {
            w.AddType("A1", "Alpha");
            w.AddItem("X", "Ax");
            w.AddType("B1", "Beta");
            w.Select(w.Root.Nodes[0]);
            Assert.Equal(new[] { "Ax" }, w.GridColumn("Name"));
            w.Select(w.Root.Nodes[1]);
            Assert.Empty(w.GridColumn("Name"));
        });
    }

    [Fact]
    public void F2AtRootAddsTypeAndSelectsIt()
    {
        Window.Run(w =>
        {
            w.Answer(Window.Fill("C1", "Colour"));
            w.Key(w.Tree, Keys.F2);
            Assert.Equal("Colour(C1)", w.Tree.SelectedNode.Text);
            Assert.Equal(new[] { "Colour" }, w.Stored("DataItemType", "Name"));
        });
    }

    [Fact]
    public void F3OnGridRowEditsType()
    {
        // With the root selected the grid lists types, Alpha in row 1 and Beta in row 2. The
        // answer reads tBName before filling, proving that the dialog opened with Beta's data.
        Window.Run(w =>
        {
            w.AddType("A1", "Alpha");
            w.AddType("B1", "Beta");
            w.Select(w.Root);
            w.ClickRow(2);
            string shown = null;
            w.Answer(d => { shown = d.Controls["tBName"].Text; Window.Fill("B2", "Bravo")(d); });
            w.Key(w.Grid, Keys.F3);
            Assert.Equal("Beta", shown);
            Assert.Equal(new[] { "Alpha(A1)", "Bravo(B2)" }, w.TypeNodes());
            Assert.Equal(new[] { "Alpha", "Bravo" }, w.Stored("DataItemType", "Name"));
        });
    }

    [Fact]
    public void DeleteTypeFromGridOrTreeDeletesItAndItsItems()
    {
        // Row 1 at the root is Alpha; deleting it must also remove its item Ax from the file. Beta
        // is then deleted through the toolbar with its tree node selected.
        Window.Run(w =>
        {
            w.AddType("A1", "Alpha");
            w.AddItem("X", "Ax");
            w.AddType("B1", "Beta");
            w.Select(w.Root);
            w.ClickRow(1);
            w.Answer(Window.Press("Yes"));
            w.Key(w.Grid, Keys.Delete);
            Assert.Equal(new[] { "Beta(B1)" }, w.TypeNodes());
            Assert.Empty(w.Stored("DataItem", "Name"));

            w.Select(w.Root.Nodes[0]);
            w.Answer(Window.Press("Yes"));
            w.Click("删除");
            Assert.Empty(w.TypeNodes());
            Assert.Empty(w.Stored("DataItemType", "Name"));
        });
    }

    [Fact]
    public void NewOnTypeAddsItemUnderIt()
    {
        // ParentGUID must equal the type node's Name, and FullName joins root text, type node text
        // and item name with underscores.
        Window.Run(w =>
        {
            w.AddType("C1", "Colour");
            string typeGuid = w.Tree.SelectedNode.Name;
            w.AddItem("R", "Red");
            Assert.Equal(new[] { "Red" }, w.GridColumn("Name"));
            Assert.Equal(new[] { "Red" }, w.Stored("DataItem", "Name"));
            Assert.Equal(new[] { typeGuid }, w.Stored("DataItem", "ParentGUID"));
            Assert.Equal(new[] { "辅助资料管理_Colour(C1)_Red" }, w.Stored("DataItem", "FullName"));
        });
    }

    [Fact]
    public void EditItemFromGridRowOrCurrentRowWithTreeFocused()
    {
        // Codes G and R put Green in row 1 and Red in row 2, and the edits keep the codes, so the
        // order holds. The test covers double-click on the grid, 修改 with the tree focused, and F3
        // on the tree.
        Window.Run(w =>
        {
            w.AddType("C1", "Colour");
            w.AddItem("G", "Green");
            w.AddItem("R", "Red");
            w.ClickRow(2);
            string shown = null;
            w.Answer(d => { shown = d.Controls["tBName"].Text; Window.Fill("R", "Rouge")(d); });
            w.DoubleClickGrid();
            Assert.Equal("Red", shown);
            Assert.Equal(new[] { "Green", "Rouge" }, w.GridColumn("Name"));

            w.Select(w.Tree.SelectedNode);
            w.Answer(Window.Fill("G", "Vert"));
            w.Click("修改");
            Assert.Equal(new[] { "Rouge", "Vert" }, w.Stored("DataItem", "Name"));

            // Now the rows are Vert (G) and Rouge (R), so row 2 is Rouge. Blue appearing in
            // DataItem afterwards shows that the type node stayed selected after the F3 edit.
            w.ClickRow(2);
            w.Select(w.Tree.SelectedNode);
            w.Answer(d => { shown = d.Controls["tBName"].Text; Window.Fill("R", "Rot")(d); });
            w.Key(w.Tree, Keys.F3);
            w.AddItem("B", "Blue");
            Assert.Equal("Rouge", shown);
            Assert.Equal(new[] { "Blue", "Rot", "Vert" }, w.Stored("DataItem", "Name"));
        });
    }

    [Fact]
    public void DeleteRemovesSelectedItemsOnly()
    {
        // By code the rows are Blue, Green, Red; row 1 plus row 3 with one confirmed delete must
        // leave only Green.
        Window.Run(w =>
        {
            w.AddType("C1", "Colour");
            w.AddItem("B", "Blue");
            w.AddItem("G", "Green");
            w.AddItem("R", "Red");
            w.ClickRow(1);
            w.ClickRow(3, true);
            w.Answer(Window.Press("Yes"));
            w.Click("删除");
            Assert.Equal(new[] { "Green" }, w.Stored("DataItem", "Name"));
            Assert.Equal(new[] { "Green" }, w.GridColumn("Name"));
        });
    }

    [Fact]
    public void FindSelectsMatchingTypesInTurn()
    {
        // The tree holds Red, Blue, Rose, and Rose, added last, starts selected; the asserts fix
        // which node each press of the button or of Enter must select, first with an empty filter
        // and then with R.
        Window.Run(w =>
        {
            w.AddType("A1", "Red");
            w.AddType("B1", "Blue");
            w.AddType("C1", "Rose");
            TextBox filter = (TextBox)w.Form.Controls.Find("tBfilter", true)[0];
            Button find = (Button)w.Form.Controls.Find("btnSelect", true)[0];
            find.PerformClick();
            Assert.Equal("Rose(C1)", w.Tree.SelectedNode.Text);
            filter.Text = "R";
            find.PerformClick();
            Assert.Equal("Red(A1)", w.Tree.SelectedNode.Text);
            w.Key(filter, Keys.Enter);
            Assert.Equal("Rose(C1)", w.Tree.SelectedNode.Text);
            find.PerformClick();
            find.PerformClick();
            Assert.Equal("Red(A1)", w.Tree.SelectedNode.Text);
        });
    }

    [Fact]
    public void RefreshOrF5ReadsTheListAgain()
    {
        // The stub facade rereads the file each time NetAccesser constructs one, so an empty tree
        // after 刷新 or F5 proves that the list was fetched again.
        Window.Run(w =>
        {
            w.AddType("A1", "Alpha");
            File.Delete(w.File);
            w.Click("刷新");
            Assert.Empty(w.TypeNodes());
            w.AddType("A1", "Alpha");
            File.Delete(w.File);
            w.Key(w.Tree, Keys.F5);
            Assert.Empty(w.TypeNodes());
        });
    }

    [Fact]
    public void ExitOrEscCloses()
    {
        // A form shown with Show is disposed when it closes, so IsDisposed shows the window has
        // gone; Open gives Esc a new form.
        Window.Run(w =>
        {
            w.Click("退出");
            Assert.True(w.Form.IsDisposed);
            w.Open();
            w.Key(w.Tree, Keys.Escape);
            Assert.True(w.Form.IsDisposed);
        });
    }

    [Fact]
    public void CancelNoAndEmptyGridChangeNothing()
    {
        // With nothing queued, any dialog shown by 修改 or 删除 on the empty window fails the run.
        // After that, an edit is cancelled with a changed name, and deleting an item and a type
        // are refused with No, so nothing may change.
        Window.Run(w =>
        {
            w.Click("修改");
            w.Click("删除");
            w.Answer(Window.Press("取消"));
            w.Click("新增");
            Assert.Empty(w.TypeNodes());

            w.AddType("C1", "Colour");
            w.AddItem("R", "Red");
            w.ClickRow(1);
            w.Answer(d => { d.Controls["tBName"].Text = "Rouge"; Window.Press("取消")(d); });
            w.Click("修改");
            w.Answer(Window.Press("No"));
            w.Click("删除");
            w.Select(w.Root);
            w.ClickRow(1);
            w.Answer(Window.Press("No"));
            w.Click("删除");
            Assert.Equal(new[] { "Colour(C1)" }, w.TypeNodes());
            Assert.Equal(new[] { "Red" }, w.Stored("DataItem", "Name"));
        });
    }
}
