/*
 * Tests that open the statistics, pair-difference and query windows through the main window's
 * handlers on a three-point building, and check their grids, texts and Excel and text exports.
 * Private fields and handlers are reached by reflection. Window calls a menu handler, takes the
 * single MDI child of the wanted type and pumps messages until a loaded predicate holds. Drive and
 * SaveAs start a timer before calling a handler that blocks in a modal loop; the timer answers the
 * dialog from inside that loop. Tests that accept display settings set bSTDataSaved back to true
 * before the main window is disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Settlement10x;
using Xunit;

// Statistics and query: 沉降量统计 and 沉降差统计 (ST_PointsDetailForm, ST_PointsDetailErrorForm),
// 查询 (IqForm) and 设置显示属性 (TCustomIQTabDisplayForm), opened through the main window's handlers
// on three settlement points, with their Excel and text exports.
public class QueryTests
{
    /// <summary>
    /// Static members are not included, so a static name gives null from GetField or GetMethod and
    /// the helpers below throw NullReferenceException.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// GetField on the runtime type with these flags does not return private fields declared in a
    /// base class.
    /// </summary>
    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

    /// <summary>
    /// Handlers are called with a null sender. An exception thrown inside one reaches the test
    /// wrapped in TargetInvocationException.
    /// </summary>
    static void Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Any).Invoke(o, args);

    // Settlements (mm) A1: 0 2 5 10, A2: 0 1 3 4, A3: 0 -1 0 1; A2 is 5 m from A1, A3 10 m.
    static TSettlementData Data()
    {
        // Heights are in metres; settlement is first minus current times 1000, e.g. A1 10.000 −
        // 9.990 = 10 mm, and A3's 10.001 is a rise of −1 mm.
        TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.998, 9.995, 9.990 }),
            ("A2", new[] { 10.0, 9.999, 9.997, 9.996 }), ("A3", new[] { 10.0, 10.001, 10.0, 9.999 }));
        int i = 0;
        // Walks the first building's points in list order A1, A2, A3 and places them at (3i, 4i),
        // i.e. (0,0), (3,4), (6,8), so 3-4-5 triangles give the distances.
        for (SettlementPoints p = data.PNext.BNext.SNext; p != null; p = p.Next, i++) { p.ThisData.x = 3 * i; p.ThisData.y = 4 * i; }
        return data;
    }

    // The main window on the building, its dongle message closed; later dialogs are driven by the test.
    static MainWindow Open(TSettlementData data)
    {
        MainWindow w = new MainWindow(data, 0);
        ((Timer)typeof(MainWindow).GetField("closer", Any).GetValue(w)).Stop();
        return w;
    }

    static T Window<T>(MainWindow w, string handler, Func<T, bool> loaded) where T : Form
    {
        Call(w.Main, handler, null, EventArgs.Empty);
        // Single throws on zero or several children of type T, so each test may have only one such
        // window open.
        T f = w.Main.MdiChildren.OfType<T>().Single();
        MassLineTests.Pump(() => loaded(f));
        return f;
    }

    // Runs handler while a timer, ticking in the modal loop of the dialog it shows, drives that dialog.
    static void Drive<T>(Action<T> drive, Action handler) where T : Form
    {
        // The timer must be started before handler, which does not return until the dialog closes;
        // a WinForms timer ticks on the UI thread, inside that modal loop.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            T d = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            // Ticks before the dialog is visible are skipped.
            if (d == null) return;
            // Stopped before drive so the dialog is driven once; drive must close the dialog, or
            // handler never returns.
            timer.Stop();
            drive(d);
        };
        timer.Start();
        handler();
        timer.Dispose();
    }

    // Runs handler, answering the save dialog dlg it shows (Mono's own dialog form) with a new file.
    static string SaveAs(FileDialog dlg, string ext, Action handler)
    {
        // A random name in the temp folder keeps runs apart; the caller deletes the file
        // afterwards.
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            // These private fields belong to Mono's FileDialog. form stays null until the dialog
            // is built.
            Form f = (Form)typeof(FileDialog).GetField("form", Any).GetValue(dlg);
            if (f == null || !f.Visible) return;
            timer.Stop();
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dlg)).Text = file;
            ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dlg)).PerformClick();
        };
        timer.Start();
        handler();
        timer.Dispose();
        return file;
    }

    static HSSFWorkbook ReadXls(string file)
    {
        HSSFWorkbook book;
        // The using block closes the stream before the delete; the workbook has already been read
        // into memory.
        using (var fs = File.OpenRead(file)) book = new HSSFWorkbook(fs);
        File.Delete(file);
        return book;
    }

    /// <summary>
    /// StringCellValue needs a text cell, so the numbers asserted through it, like "4.0", must be
    /// written as strings.
    /// </summary>
    static string Cell(ISheet s, int row, int col) => s.GetRow(row).GetCell(col).StringCellValue;

    /// <summary>
    /// Convert.ToString turns a null cell value into "".
    /// </summary>
    static string[] Column(DataGridView g, int col) => g.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[col].Value)).ToArray();

    [Fact]
    public void SettlementStatisticsGiveEachPointsLargestSettlement()
    {
        using (MainWindow w = Open(Data()))
        {
            var f = Window<ST_PointsDetailForm>(w, "ST_Value_Click", x => !x.m_bLoadFile);
            Assert.Equal("沉降量统计分析:工程1/楼1/沉降", f.Text);
            TabControl tabs = Field<TabControl>(f, "tabControl1");
            Assert.Equal(new[] { "测点汇总", "A1", "A2", "A3" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
            DataGridView all = Field<DataGridView>(f, "dataGridView_ST");
            // 最后一期: the last period of each point.
            Assert.Equal(new[] { "10.0", "4.0", "1.0" }, Column(all, 6));
            // Column 8 is column 6 divided by 3, the span from the first to the fourth period:
            // 10/3 = 3.333, 4/3 = 1.333, 1/3 = 0.333.
            Assert.Equal(new[] { "3.333", "1.333", "0.333" }, Column(all, 8));
            // Over all periods the largest magnitude wins, the earlier of equal ones: A3's -1.0 of period 2.
            Field<CheckBox>(f, "checkBox1").Checked = false;
            Assert.Equal(new[] { "10.0", "4.0", "-1.0" }, Column(all, 6));
            // Column 1 of A3's row names the period its value was taken from.
            Assert.StartsWith("[02]", Column(all, 1)[2]);

            tabs.SelectedIndex = 1;
            // Each point tab keeps its grid in Tag, filled once the tab is selected.
            DataGridView a1 = (DataGridView)tabs.TabPages[1].Tag;
            // The change from the previous period: A1 0→2→5→10 gives 2, 3, 5; the first period has
            // none and shows "/".
            Assert.Equal(new[] { "/", "2.0", "3.0", "5.0" }, Column(a1, 4));
            Assert.Equal(new[] { "0.0", "2.0", "5.0", "10.0" }, Column(a1, 5));
        }
    }

    [Fact]
    public void SettlementDifferenceStatisticsOfThePairsChosenInTheDialog()
    {
        using (MainWindow w = Open(Data()))
        {
            string[] offered = null;
            Drive<CheckListItemForm>(d =>
            {
                offered = d.ItemListBox.Items.Cast<string>().ToArray();
                d.ItemListBox.SetItemChecked(0, true);
                d.ItemListBox.SetItemChecked(1, true);
                d.button1.PerformClick();
            }, () => Call(w.Main, "ST_Error_Click", null, EventArgs.Empty));
            // All three pairs are offered, in point order, when the building stores none.
            Assert.Equal(new[] { "A1～A2", "A1～A3", "A2～A3" }, offered);
            var f = w.Main.MdiChildren.OfType<ST_PointsDetailErrorForm>().Single();
            MassLineTests.Pump(() => !f.m_bLoadFile);
            DataGridView all = Field<DataGridView>(f, "dataGridView_ST");
            Assert.Equal(new[] { "A1～A2", "A1～A3" }, Column(all, 0));
            // Differences of the last period: A1−A2 = 10 − 4 = 6, A1−A3 = 10 − 1 = 9.
            Assert.Equal(new[] { "6.0", "9.0" }, Column(all, 6));
            Assert.Equal(new[] { "5.0", "10.0" }, Column(all, 9));
            // Column 11 is column 6 over the distance in column 9: 6/5 = 1.2, 9/10 = 0.9.
            Assert.Equal(new[] { "1.2", "0.9" }, Column(all, 11));
        }
    }

    [Fact]
    public void StoredErrorPairsAreTheOnlyPairsOffered()
    {
        TSettlementData data = Data();
        TErrorPairs ep = new TErrorPairs();
        // Stored as A3, A1 but offered as A1～A3, in point order.
        TestData.Fun.CopyStringToBytes("A3", ep.ThisPair.Point1);
        TestData.Fun.CopyStringToBytes("A1", ep.ThisPair.Point2);
        data.PNext.BNext.ENext = ep;
        TreeView tree = new TreeView();
        TestData.Select(data, tree);
        using (var d = new CheckListItemForm(tree.Nodes[0].Nodes[0]))
            Assert.Equal(new[] { "A1～A3" }, d.ItemListBox.Items.Cast<string>());
    }

    [Fact]
    public void StatisticsExportWritesEveryTabAsASheet()
    {
        using (MainWindow w = Open(Data()))
        {
            var f = Window<ST_PointsDetailForm>(w, "ST_Value_Click", x => !x.m_bLoadFile);
            string file = SaveAs(Field<SaveFileDialog>(f, "saveFileDialog1"), ".xls", () => Call(f, "SaveData_Click", null, EventArgs.Empty));
            HSSFWorkbook book = ReadXls(file);
            Assert.Equal(new[] { "测点汇总", "A1", "A2", "A3" }, Enumerable.Range(0, book.NumberOfSheets).Select(i => book.GetSheetAt(i).SheetName));
            ISheet all = book.GetSheet("测点汇总");
            Assert.Equal("累计沉降量(mm)", Cell(all, 0, 6));
            Assert.Equal("A2", Cell(all, 2, 0));
            Assert.Equal("4.0", Cell(all, 2, 6));
            Assert.Equal("-1.0", Cell(book.GetSheet("A3"), 2, 5));
        }
    }

    [Fact]
    public void DisplaySettingsAcceptedChangeTheUnitsTheGridShows()
    {
        TSettlementData data = Data();
        using (MainWindow w = Open(data))
        {
            var f = Window<ST_PointsDetailForm>(w, "ST_Value_Click", x => !x.m_bLoadFile);
            // Set first, so the false asserted afterwards can only come from accepting the dialog.
            data.bSTDataSaved = true;
            Drive<TCustomIQTabDisplayForm>(d =>
            {
                ((ComboBox)d.m_cItemControls["m_iRpSettleUnit"]).SelectedIndex = 1;
                ((NumericUpDown)d.m_cItemControls["m_iRpSettleDot"]).Value = 2;
                d.button1.PerformClick();
            }, () => Call(f, "SetDisplay_Click", null, EventArgs.Empty));
            DataGridView all = Field<DataGridView>(f, "dataGridView_ST");
            Assert.Equal("累计沉降量(cm)", all.Columns[6].HeaderText);
            // Unit index 1 is cm with two decimals: 10 mm → 1.00, 4 → 0.40, 1 → 0.10.
            Assert.Equal(new[] { "1.00", "0.40", "0.10" }, Column(all, 6));
            Assert.False(data.bSTDataSaved);
            data.bSTDataSaved = true;       // else closing the main window asks to save
        }
    }

    /// <summary>
    /// The title changes from the bare 查询 to one naming the project once the window has loaded.
    /// </summary>
    static IqForm Query(MainWindow w) => Window<IqForm>(w, "IqItem_Click", x => x.Text != "查询");

    static void Run(IqForm f, int kind)
    {
        // comboBox5 selects the query kind: 0 gives the summary text, 1 the points, 2 their mean,
        // 3 the pairs.
        Field<ComboBox>(f, "comboBox5").SelectedIndex = kind;
        Call(f, "button1_Click", null, EventArgs.Empty);
    }

    [Fact]
    public void QueryOfTheBuildingGivesItsSummaryPointsMeanAndPairs()
    {
        using (MainWindow w = Open(Data()))
        {
            IqForm f = Query(w);
            Assert.Equal("查询:工程1", f.Text);
            Assert.Equal(13, f.m_iIqID);
            RichTextBox text = Field<RichTextBox>(f, "richTextBox1");
            DataGridView grid = Field<DataGridView>(f, "IQ_GridView");

            Run(f, 0);
            Assert.Contains("累计沉降量最大的沉降点:工程1.楼1.A1, 累计沉降量:10.0(mm).", text.Text);
            // A1 goes from 5 to 10 mm in the last period, 5 mm in one day.
            Assert.Contains("最后一期本期最大沉降速度:5.000mm/d, 点名:工程1.楼1.A1.", text.Text);
            Assert.Contains("工程最大累计沉降差点对:工程1.楼1[A1-A3], 累计沉降差:9.0(mm).", text.Text);

            Run(f, 1);
            Assert.Equal(new[] { "楼1.沉降.A1(4)", "楼1.沉降.A2(4)", "楼1.沉降.A3(2)" }, Column(grid, 0));
            // A3 peaks at period 2 because its −1.0 and its later 1.0 are equal in magnitude and
            // the earlier one wins; the suffix is (from period, to period).
            Assert.Equal(new[] { "10.0(1,4)", "4.0(1,4)", "-1.0(1,2)" }, Column(grid, 4));

            Run(f, 2);
            Assert.Equal("楼1.沉降.平均(4)", Column(grid, 0)[0]);
            // The mean of 10, 4 and 1 mm is 5.0.
            Assert.Equal("5.0(1,4)", Column(grid, 4)[0]);

            Run(f, 3);
            Assert.Equal("楼1.沉降[A1]～[A3](4)", Column(grid, 0)[0]);
            // L is the distance between A1 and A3, 10 m.
            Assert.Equal("9.0(1,4,L=10.0m)", Column(grid, 4)[0]);
        }
    }

    [Fact]
    public void QueryOfOnePeriodDrillsDownToThePointDoubleClicked()
    {
        using (MainWindow w = Open(Data()))
        {
            IqForm f = Query(w);
            Field<ComboBox>(f, "comboBox1").SelectedIndex = 2;
            // Index 2 in both boxes limits the query to period 3, compared with period 1: A1 5, A2
            // 3, A3 0 mm.
            Field<ComboBox>(f, "comboBox2").SelectedIndex = 2;
            Run(f, 1);
            DataGridView grid = Field<DataGridView>(f, "IQ_GridView");
            Assert.Equal(new[] { "楼1.沉降.A1(3)", "楼1.沉降.A2(3)", "楼1.沉降.A3(3)" }, Column(grid, 0));
            Assert.Equal(new[] { "5.0(1,3)", "3.0(1,3)", "0.0(1,3)" }, Column(grid, 4));

            grid.CurrentCell = grid[0, 1];
            // Row 1 (A2) is made current first, so the double click narrows the grid to A2 alone.
            Call(f, "IQ_GridView_DoubleClick", null, EventArgs.Empty);
            Assert.Contains("点名:工程1.楼1.沉降.A2", Field<RichTextBox>(f, "richTextBox1").Text);
            Assert.Equal(new[] { "3.0(1,3)" }, Column(grid, 4));
        }
    }

    [Fact]
    public void QueryResultsAreSavedAsTextAndAsAnExcelTableInTheChosenUnits()
    {
        TSettlementData data = Data();
        using (MainWindow w = Open(data))
        {
            IqForm f = Query(w);
            Run(f, 1);
            Drive<TCustomIQTabDisplayForm>(d =>
            {
                ((ComboBox)d.m_cItemControls["iIqSettleUnit"]).SelectedIndex = 1;
                d.button1.PerformClick();
            }, () => Call(f, "button2_Click", null, EventArgs.Empty));
            SaveFileDialog dlg = Field<SaveFileDialog>(f, "saveFileDialog1");

            // The same dialog serves both the text and the Excel export.
            string txt = SaveAs(dlg, ".txt", () => Call(f, "SaveAsFile_Click", null, EventArgs.Empty));
            string[] lines = File.ReadAllLines(txt);
            File.Delete(txt);
            Assert.Contains("名称:工程1.楼1.沉降", lines);

            ISheet s = ReadXls(SaveAs(dlg, ".xls", () => Call(f, "SaveAsExcel_Click", null, EventArgs.Empty))).GetSheetAt(0);
            Assert.Equal("工程1-楼1-沉降点查询结果", Cell(s, 0, 0));
            Assert.Equal("累计沉降量(cm)", Cell(s, 1, 4));
            Assert.Equal("楼1.沉降.A1(4)", Cell(s, 2, 0));
            // 10 mm is written as 1.0 cm, keeping the one decimal.
            Assert.Equal("1.0(1,4)", Cell(s, 2, 4));
            Assert.False(data.bSTDataSaved);
            // Accepting the settings marked the data unsaved; resetting it keeps the main window
            // from asking to save when it closes.
            data.bSTDataSaved = true;
        }
    }
}
