using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Settlement10x;
using Xunit;

// 报表: the report window opened from the main window (RP_Tab_Click) on a selected building, layer
// or point; 生成报表 fills copies of the template sheets beside the program and saves them as .xls,
// read back here with NPOI.
public class ReportTests
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    static string Exe(string name) => Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), name);

    // Runs action on the report window of the node at path while a timer, ticking in the modal
    // loops, answers the dialogs: the save dialog gets file, a header dialog is handed to header and
    // accepted (cancelled when header is null), message boxes are closed.
    static void WithReport(TSettlementData data, int[] path, Action<ReportTablesForm> action, string file = null, Action<TabHeaderForm> header = null)
    {
        data.STDataFileName = Path.Combine(Path.GetTempPath(), "报表.pjs10");
        Timer timer = new Timer { Interval = 20 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!f.Visible || !f.Modal) continue;
                if (f.GetType().Name == "DialogForm")
                {
                    f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    f.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                }
                else if (f is TabHeaderForm h && header != null)
                {
                    header(h);
                    h.AcceptButton.PerformClick();
                }
                else f.Close();
            }
        };
        timer.Start();
        MainForm main = new MainForm();
        try
        {
            main.Show();
            main.m_PJSForm.m_cSTPjsData = data;
            main.m_cFun.BuildProjectsTree(main.m_PJSForm.ProjectTreeView, data, (int)CurveMapType.cmt_None);
            TreeNode n = main.m_PJSForm.ProjectTreeView.Nodes[0];
            foreach (int i in path) n = n.Nodes[i];
            main.m_PJSForm.ProjectTreeView.SelectedNode = n;
            typeof(MainForm).GetMethod("RP_Tab_Click", Any).Invoke(main, new object[] { null, null });
            ReportTablesForm form = main.MdiChildren.OfType<ReportTablesForm>().Single();
            Application.DoEvents();
            action(form);
        }
        finally
        {
            main.Close();
            timer.Dispose();
        }
    }

    static void Click(ReportTablesForm form, string button) => typeof(ReportTablesForm).GetMethod(button, Any).Invoke(form, new object[] { null, null });

    static T Field<T>(object form, string name) => (T)typeof(ReportTablesForm).GetField(name, Any).GetValue(form);

    // 生成报表 with table type `table`; returns the first page of the saved book.
    static ISheet Generate(TSettlementData data, int[] path, int table, Action<ReportTablesForm> setup = null, Action<TabHeaderForm> header = null)
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");
        WithReport(data, path, f =>
        {
            f.comboBoxTableType.SelectedIndex = table;
            setup?.Invoke(f);
            Click(f, "button2_Click");
        }, file, header);
        HSSFWorkbook book;
        using (FileStream fs = File.OpenRead(file)) book = new HSSFWorkbook(fs);
        File.Delete(file);
        return book.GetSheet("第1页");
    }

    static string Cell(ISheet sheet, string address)
    {
        CellReference r = new CellReference(address);
        return sheet.GetRow(r.Row)?.GetCell(r.Col)?.ToString();
    }

    static void Cells(ISheet sheet, params string[] cells)
    {
        foreach (string c in cells)
        {
            string[] kv = c.Split('=');
            Assert.True(kv[1] == Cell(sheet, kv[0]), kv[0] + ": " + Cell(sheet, kv[0]));
        }
    }

    // Readings at several depths (m), one list per period, for a deep displacement point or, with one
    // reading named 平均, a strut force point.
    static TSettlementData Layered(int kind, params double[][][] points)
    {
        TSettlementData data = TestData.Project(kind, points.Select((p, i) => ("P" + (i + 1), new double[p.Length])).ToArray());
        SettlementPoints sp = data.PNext.BNext.NextLayers.SNext;
        foreach (double[][] periods in points)
        {
            int k = 0;
            for (PointsData pd = sp.PNext; pd != null; pd = pd.Next, k++)
                for (int j = periods[k].Length - 1; j >= 0; j--)
                {
                    TCXData c = new TCXData { Next = pd.CXNext };
                    c.ThisData.SD = j + 1;
                    c.ThisData.WY = periods[k][j];
                    if (kind == 12) TestData.Fun.CopyStringToBytes("平均", c.ThisData.UnitNum);
                    pd.CXNext = c;
                }
            sp = sp.Next;
        }
        return data;
    }

    [Fact]
    public void SettlementResultTableListsTheCheckedPointsFromStartToEndPeriod()
    {
        TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.99, 9.98, 9.97 }), ("A2", new[] { 10.0, 9.995, 9.99, 9.97 }),
            ("A3", new[] { 5.0, 5.001, 5.002, 5.004 }));
        ISheet page = Generate(data, new[] { 0 }, 1, f =>
        {
            f.checkBoxAllPoint.Checked = false;
            data.PNext.BNext.SNext.Next.ThisData.Checked = 0;
        });
        Cells(page, "B2=楼1-沉降监测成果表", "D4=起始高程", "D5=第 1期(m)", "E5=第 4期(m)", "F5=(mm)",
            "B6=A1", "D6=10.0000", "E6=9.9700", "F6=30.0", "G6=10.000(1天)",
            "B7=A3", "D7=5.0000", "E7=5.0040", "F7=-4.0", "G7=-2.000(1天)", "B8=", "G3=监测单位:示例测绘单位");
    }

    [Fact]
    public void HorizontalDisplacementResultTable2ShowsEachRoundAfterTheBaseRound()
    {
        TSettlementData data = TestData.Project(11, ("D1", new[] { 50.0, 50.3, 50.5, 50.4 }), ("D2", new[] { 40.0, 40.1, 40.3, 40.6 }));
        ISheet page = Generate(data, new[] { 0, 0 }, 4);
        Cells(page, "B6=第1期", "C4=第2期", "G4=第3期", "K4=第4期", "C6=观测值", "C7=(mm)",
            "A8=D1", "B8=50.0", "C8=50.3", "D8=0.3", "E8=0.3", "K8=50.4", "L8=-0.1", "M8=0.4",
            "A9=D2", "K9=40.6", "M9=0.6", "A28=平均值", "B28=45.0", "K28=45.5", "M28=0.5");
    }

    [Fact]
    public void StrutForceDailyReportGivesTheChangeSinceTheLastAndTheFirstPeriod()
    {
        TSettlementData data = Layered(12, new[] { new[] { 100.0 }, new[] { 110.0 }, new[] { 120.0 }, new[] { 130.0 } },
            new[] { new[] { 200.0 }, new[] { 195.0 }, new[] { 190.0 }, new[] { 185.0 } });
        ISheet page = Generate(data, new[] { 0, 0 }, 1);
        Cells(page, "A3=(第4期)", "A4=工程名称:工程1", "A7=监测时间:2020年01月04日",
            "B9=130.0", "C9=10.0", "D9=30.0", "B10=185.0", "C10=-5.0", "D10=-15.0");
    }

    [Fact]
    public void DeepDisplacementResultTableGivesEachDepthOfTheSelectedPoint()
    {
        TSettlementData data = Layered(14, new[] { new[] { 1.0, 2.0, 3.0 }, new[] { 1.5, 2.5, 3.0 }, new[] { 2.0, 4.0, 3.5 }, new[] { 2.5, 4.5, 3.5 } });
        ISheet page = Generate(data, new[] { 0, 0, 0 }, 0);
        Cells(page, "F4=P1", "B6=2020年01月01日(1)", "C6=2020年01月04日(4)",
            "A8=1.0", "B8=1.0", "C8=2.5", "D8=2.0", "E8=0.5", "A9=2.0", "C9=4.5", "E9=0.5", "A10=3.0", "C10=3.5", "E10=0.0", "A11=");
    }

    [Fact]
    public void WaterLevelDailyReportGivesInitialLastAndCurrentLevels()
    {
        TSettlementData data = TestData.Project(15, ("S1", new[] { 3.0, 3.2, 3.1, 3.4 }), ("S2", new[] { 4.0, 4.4, 4.5, 4.3 }));
        ISheet page = Generate(data, new[] { 0, 0 }, 2);
        Cells(page, "A3=(第4期)", "B8=初始水位", "A10=S1", "B10=3.0000", "C10=3.4000", "D10=3.1000", "E10=30.00", "G10=40.00",
            "A11=S2", "C11=4.3000", "D11=4.5000", "E11=-20.00", "G11=30.00");
    }

    [Fact]
    public void CrackRecordGivesTheWidthAndItsChanges()
    {
        TSettlementData data = TestData.Project(16, ("L1", new[] { 2.0, 2.5, 3.1, 3.0 }), ("L2", new[] { 5.0, 5.2, 5.5, 5.6 }));
        ISheet page = Generate(data, new[] { 0, 0 }, 2);
        Cells(page, "B5=2020年01月01日(1)", "B9=2020年01月04日(4)", "C9=自2020年01月03日(3)",
            "A10=L1", "B10=3.0", "C10=-0.1", "D10=1.0", "A11=L2", "B11=5.6", "C11=0.1", "D11=0.6");
    }

    // The C4-4 header dialog shows the saved header with the project's own fields filled in; what is
    // accepted there goes into the header cells and is saved for the next report of the building.
    [Fact]
    public void HeaderTypedInTheC44DialogReachesTheSheetAndTheNextReport()
    {
        string hed = Exe("工程1-楼1-报表C44.hed");
        File.Delete(hed);
        try
        {
            TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.99 }));
            string[] shown = null;
            Func<TabHeaderForm, TextBox[]> boxes = h => h.Controls.OfType<Panel>().Single().Controls.OfType<TextBox>().ToArray();
            ISheet page = Generate(data, new[] { 0 }, 8, null, h =>
            {
                Assert.IsType<C4_4HeaderForm>(h);
                TextBox[] t = boxes(h);
                t[0].Text = "C4-01";
                t[3].Text = "北门";
                t[4].Text = "BM1";
            });
            Cells(page, "G3=C4-01", "C5=工程1", "C6=北门", "F5=BM1", "B11=A1", "C11=2020年01月02日(2)", "E11=9.9900", "F11=10.0");
            Generate(data, new[] { 0 }, 8, null, h => shown = boxes(h).Select(t => t.Text).ToArray());
            Assert.Equal(new[] { "C4-01", "", "工程1", "北门", "BM1" }, shown.Take(5));
        }
        finally { File.Delete(hed); }
    }

    // 指定插图: the chosen picture goes onto every page at the table's picture area.
    [Fact]
    public void ChosenPictureIsInsertedIntoThePage()
    {
        string png = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
        using (Bitmap bmp = new Bitmap(40, 30)) bmp.Save(png, ImageFormat.Png);
        TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.99 }));
        ISheet page = Generate(data, new[] { 0 }, 5, f =>
        {
            Field<CheckBox>(f, "checkBoxAddMap").Checked = true;
            Field<TextBox>(f, "textBoxMapName").Text = png;
        });
        File.Delete(png);
        HSSFPicture picture = (HSSFPicture)((HSSFPatriarch)page.DrawingPatriarch).Children.Single();
        HSSFClientAnchor at = (HSSFClientAnchor)picture.Anchor;
        Assert.Equal(8, at.Col1);
        Assert.InRange(at.Row1, 5, 24);
    }

    // Without a chosen picture, the building's outline with its points is drawn and inserted.
    [Fact]
    public void BuildingOutlineIsDrawnIntoThePage()
    {
        TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.99 }), ("A2", new[] { 10.0, 9.98 }));
        Building b = data.PNext.BNext;
        double[][] xy = { new[] { 0.0, 0.0 }, new[] { 20.0, 0.0 }, new[] { 20.0, 10.0 }, new[] { 0.0, 10.0 }, new[] { 0.0, 0.0 } };
        TOutLines last = null;
        foreach (double[] p in xy)
        {
            TOutLines o = new TOutLines();
            o.ThisData.x = p[0]; o.ThisData.y = p[1];
            if (last == null) b.ONext = o; else last.Next = o;
            last = o;
        }
        ISheet page = Generate(data, new[] { 0 }, 5);
        Assert.Single(((HSSFPatriarch)page.DrawingPatriarch).Children);
    }

    // An unsaved project (no file name) still gets the sketch (深层位移 2) and the curve (深层位移 3).
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void PictureOfAnUnsavedProjectIsInserted(int table)
    {
        TSettlementData data = Layered(14, new[] { new[] { 1.0, 2.0 }, new[] { 1.5, 2.5 } });
        Jobs.Outline(data.PNext.BNext, 0, 10, 10);
        ISheet page = Generate(data, new[] { 0, 0, 0 }, table, f => data.STDataFileName = null);
        Assert.Single(((HSSFPatriarch)page.DrawingPatriarch).Children);
    }

    // A unit name typed into 监测单位 is kept in ST10UnitName.txt beside the program, so the next report
    // window lists it, Chinese included.
    [Fact]
    public void NewUnitNameIsListedByTheNextReportWindow()
    {
        string file = Exe("ST10UnitName.txt");
        File.Delete(file);
        try
        {
            TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.99 }));
            WithReport(data, new[] { 0 }, f =>
            {
                ComboBox unit = Field<ComboBox>(f, "CmBoxUnit");
                unit.Text = "中国测绘院";
                typeof(ReportTablesForm).GetMethod("CmBoxUnit_Leave", Any).Invoke(f, new object[] { null, EventArgs.Empty });
            });
            WithReport(data, new[] { 0 }, f =>
                Assert.Equal(new[] { "示例测绘单位", "中国测绘院" }, Field<ComboBox>(f, "CmBoxUnit").Items.Cast<string>()));
        }
        finally { File.Delete(file); }
    }

    // 报表样式 fills a copy of the table's template sheet with the header texts and units only.
    [Fact]
    public void StylePreviewFillsACopyOfTheTemplateSheet()
    {
        TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.99 }));
        WithReport(data, new[] { 0 }, f =>
        {
            f.comboBoxTableType.SelectedIndex = 3;
            Click(f, "button1_Click");
            dynamic book = Field<object>(f, "m_ExcelBook");
            dynamic sheet = book.Sheets[book.Sheets.Count];
            Assert.Equal("4_沉降数据汇总表", (string)sheet.Name);
            Assert.Equal("楼1-沉降数据汇总表", (string)sheet.get_Range("B2").Value);
            Assert.Equal("(m)", (string)sheet.get_Range("F6").Value);
            Assert.Null(sheet.get_Range("B7").Value);
        });
    }

    // Opened and painted only as Mono paints it, the window shows its building, periods and tables at once.
    [Fact]
    public void ReportWindowIsSetUpByItsFirstPaintAlone()
    {
        WithReport(TestData.Project(0, ("A1", new[] { 10.0, 9.99 })), new[] { 0 }, f =>
        {
            Assert.Equal("报表:工程1-楼1", f.Text);
            Assert.Equal(2, Field<ComboBox>(f, "CmBoxTabE").Items.Count);
            Assert.Equal(21, f.comboBoxTableType.Items.Count);
        });
    }

    // A table number saved for a longer list (an HP layer without points shares the settings of
    // building points but lists 7 tables) opens the window of building points on the first table.
    [Fact]
    public void SavedTableNumberPastTheListOpensTheFirstTable()
    {
        TSettlementData data = TestData.Project(11, ("D1", new[] { 50.0, 50.3 }));
        TestData.Fun.GetRpSysConfig(data.PNext.Cfg, 11, 0).ThisCfg.m_iRpCurrentTable = 7;
        WithReport(data, new[] { 0, 0 }, f =>
        {
            Assert.Equal(5, f.comboBoxTableType.Items.Count);
            Assert.Equal(0, f.comboBoxTableType.SelectedIndex);
        });
    }
}
