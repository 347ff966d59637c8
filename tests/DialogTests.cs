/*
 * Opens MainForm's project dialogs through their private menu handlers and works their controls by
 * reflection while each dialog's modal loop runs. Drive starts a timer before calling the handler;
 * the timer hands over the dialog once it is visible, and the action ends by clicking a button
 * that closes it, which lets the handler return. The tests then check what the dialogs wrote back:
 * the project header and its tree node, the lock state, the base-point settings and the saved
 * flag. They also check the report tree and the Word document made from a template.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

// The project dialogs opened by MainForm's menu handlers: 工程监测管理, 工作基点稳定性分析 and
// 变形分析报告.
public class DialogTests
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Field and Call find private members by name; a wrong name leaves GetField or GetMethod
    /// returning null, and the call throws.
    /// </summary>
    static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

    static void Call(object o, string name, params object[] args) { o.GetType().GetMethod(name, Any).Invoke(o, args); }

    // The main window on data, its first project current.
    static MainForm Main(TSettlementData data)
    {
        MainForm main = new MainForm();
        main.m_PJSForm.m_cSTPjsData = data;
        main.m_PJSForm.m_cCurrentPjsName = "t.pjs10";
        // The tree is built from data and the first project node selected, which the handlers take
        // as the current project; each test hides the shown tree window at its end.
        main.m_cFun.BuildProjectsTree(main.m_PJSForm.ProjectTreeView, data, (int)CurveMapType.cmt_None);
        main.m_PJSForm.Show();
        main.m_PJSForm.ProjectTreeView.SelectedNode = main.m_PJSForm.ProjectTreeView.Nodes[0];
        return main;
    }

    // Runs the menu handler while a timer, ticking in the dialog's modal loop, hands the dialog of
    // type T to act once it is shown.
    static void Drive<T>(Action<T> act, MainForm main, string handler) where T : Form
    {
        // The timer stops before act runs, so act runs once; if no visible T ever appears, the
        // handler still returns and done stays false, failing the test.
        bool done = false;
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
                if (f is T t && t.Visible)
                {
                    timer.Stop();
                    done = true;
                    act(t);
                    return;
                }
        };
        timer.Start();
        Call(main, handler, null, EventArgs.Empty);
        timer.Dispose();
        Assert.True(done);
    }

    /// <summary>
    /// Reads a header field of the project, kept as bytes, back as a string.
    /// </summary>
    static string Text(TSTProject pj, Func<ProjectData, byte[]> field) { return TestData.Fun.FromBytesToString(field(pj.ThisPJ)); }

    [Fact]
    public void ProjectManagementWritesTheHeaderAndRenamesTheProjectNode()
    {
        TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.99 }));
        MainForm main = Main(data);
        TSTProject pj = data.PNext;

        Drive<PjsManagerForm>(f =>
        {
            Assert.Equal("工程1", Field<TextBox>(f, "textBoxName").Text);
            Field<TextBox>(f, "textBoxName").Text = "工程2";
            Field<TextBox>(f, "textBoxBuildUnit").Text = "建设单位甲";
            // Index 2 is the status that GetABuildingStatus later names 暂停监测.
            Field<ComboBox>(f, "comboBoxStatus").SelectedIndex = 2;
            Field<CheckBox>(f, "checkBoxLogin").Checked = true;
            Field<TextBox>(f, "textBoxLoginPassword").Text = "pw";
            Field<Button>(f, "button1").PerformClick();
        }, main, "PJSManager_Click");

        Assert.Equal("工程2", Text(pj, p => p.ProjectName));
        Assert.Equal("工程2", main.m_PJSForm.ProjectTreeView.Nodes[0].Text);
        Assert.Equal("建设单位甲", Text(pj, p => p.BuildUnit));
        Assert.Equal("暂停监测", main.m_cFun.GetABuildingStatus(pj.ThisPJ.Status));
        Assert.True(pj.ThisPJ.HaveLoginPassword);
        Assert.Equal("pw", Text(pj, p => p.LoginPassword));
        // The next time the tree is built the project opens locked.
        main.m_cFun.BuildProjectsTree(main.m_PJSForm.ProjectTreeView, data, (int)CurveMapType.cmt_None);
        Assert.False(pj.ThisPJ.CanLogin);
        main.m_PJSForm.Hide();
    }

    // 确定 marks the project unsaved only when the header changed.
    [Fact]
    public void ProjectManagementMarksAChangedHeaderUnsaved()
    {
        TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0 }));
        MainForm main = Main(data);
        // The flag is set first, so an OK with nothing changed can be seen to leave it set.
        data.bSTDataSaved = true;
        Drive<PjsManagerForm>(f => Field<Button>(f, "button1").PerformClick(), main, "PJSManager_Click");
        Assert.True(data.bSTDataSaved);
        Drive<PjsManagerForm>(f => { Field<TextBox>(f, "textBoxWorkers").Text = "张三"; Field<Button>(f, "button1").PerformClick(); }, main, "PJSManager_Click");
        Assert.False(data.bSTDataSaved);
        main.m_PJSForm.Hide();
    }

    [Fact]
    public void ProjectLockedByItsEditPasswordTakesChangesOnlyOnceUnlocked()
    {
        TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.99 }));
        TSTProject pj = data.PNext;
        // An edit password makes the project open locked: its node starts with state image 2,
        // which becomes 1 once it is unlocked.
        pj.ThisPJ.HaveEditPassword = true;
        TestData.Fun.CopyStringToBytes("abc", pj.ThisPJ.EditPassword);
        MainForm main = Main(data);
        TreeNode pjNode = main.m_PJSForm.ProjectTreeView.Nodes[0];
        Assert.Equal(2, pjNode.StateImageIndex);

        Drive<PjsManagerForm>(f =>
        {
            // Until the password is typed and 解锁 is clicked, the header group and OK stay
            // disabled.
            Assert.False(Field<GroupBox>(f, "groupBoxHeader").Enabled);
            Assert.False(Field<Button>(f, "button1").Enabled);
            Field<TextBox>(f, "textBoxPassword").Text = "abc";
            Field<Button>(f, "buttonUnlock").PerformClick();
            Assert.True(Field<GroupBox>(f, "groupBoxHeader").Enabled);
            Field<TextBox>(f, "textBoxSetName").Text = "某地";
            Field<Button>(f, "button1").PerformClick();
        }, main, "PJSManager_Click");

        Assert.True(pj.ThisPJ.CanEdit);
        Assert.Equal(1, pjNode.StateImageIndex);
        Assert.Equal("某地", Text(pj, p => p.SetName));
        main.m_PJSForm.Hide();
    }

    [Fact]
    public void BasePointStabilityComparesEachChangeWithItsLimitAndKeepsTheSettings()
    {
        // Working base points: both sink 1 mm; K1's levelling ran over 4 stations, K2's length was
        // not given (1).
        TSettlementData data = TestData.Project(3, ("K1", new[] { 10.0, 9.999 }), ("K2", new[] { 10.0, 9.999 }));
        data.PNext.BNext.SNext.PNext.Next.ThisData.Loads = 4;
        MainForm main = Main(data);
        // Marked saved so the dialog's change of settings can be seen to clear it.
        data.bSTDataSaved = true;

        Drive<BassDefForm>(f =>
        {
            string[] lines = Field<RichTextBox>(f, "richTextBox1").Lines;
            // m0 = 0.3 mm: limits 2·√2·0.3·√4 = 1.70 and 2·√2·0.3 = 0.85
            Assert.Contains(lines, l => l.StartsWith("K1  第2期") && l.Contains("累计变化:1.00mm  限差:±1.70mm  稳定"));
            Assert.Contains(lines, l => l.StartsWith("K2  第2期") && l.Contains("限差:±0.85mm  不稳定"));
            // With m0 raised to 0.5, K2's limit becomes 2·√2·0.5 = 1.41 mm, above its 1.00 mm
            // change, so both points are now stable.
            Field<NumericUpDown>(f, "numericUpDownM0").Value = 0.5m;
            Field<Button>(f, "buttonAnalyse").PerformClick();
            lines = Field<RichTextBox>(f, "richTextBox1").Lines;
            Assert.Contains(lines, l => l.StartsWith("K2  第2期") && l.Contains("限差:±1.41mm  稳定"));
            Assert.Contains("全部稳定.", lines);
            // Choosing the road option is stored as m_bStationOrRoad false, next to the new m0.
            Field<RadioButton>(f, "radioButtonRoad").Checked = true;
            Field<Button>(f, "button1").PerformClick();
        }, main, "工作基点稳定性分析ToolStripMenuItem_Click");

        Assert.Equal(0.5, data.PNext.Cfg.ThisData.m_fDefm0);
        Assert.False(data.PNext.Cfg.ThisData.m_bStationOrRoad);
        Assert.False(data.bSTDataSaved);
        main.m_PJSForm.Hide();
    }

    [Fact]
    public void AnalysisReportListsTheSettlementKindsAndCopiesTheTemplateIntoANewDocument()
    {
        // A foundation pit holding a horizontal-displacement layer beside the settlement building.
        TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.99 }), ("A2", new[] { 10.0, 9.98 }));
        TSettlementData other = TestData.Project(11, ("S1", new[] { 0.0, 1.0 }));
        TestData.Fun.CopyStringToBytes("基坑", other.PNext.BNext.ThisData.BuildingName);
        // The other project's building is linked after 楼1; in the report tree it comes first and
        // lists no points, while 楼1 lists A1 and A2.
        data.PNext.BNext.BNext = other.PNext.BNext;
        MainForm main = Main(data);
        string template = System.IO.Path.GetTempFileName();
        // The template holds a placeholder, which the assertion below expects in the new document
        // unchanged.
        System.IO.File.WriteAllText(template, "变形分析报告 $$工程名称$$");
        int shown = 0;

        Drive<Report_STForm>(f =>
        {
            TreeNode pjNode = Field<TreeView>(f, "ProjectTreeView").Nodes[0];
            Assert.Equal(new[] { "基坑", "楼1" }, pjNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Empty(pjNode.Nodes[0].Nodes);
            Assert.Equal(new[] { "A1", "A2" }, pjNode.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Field<TextBox>(f, "textBoxDot").Text = template;
            // An error box would open in its own modal loop; count it there and close it.
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) => { foreach (Form m in Application.OpenForms.Cast<Form>().ToArray()) if (m.Modal && m != f) { shown++; m.Close(); } };
            t.Start();
            Field<Button>(f, "button1").PerformClick();
            t.Dispose();
            // The new document, added after the template was opened, holds the template's text.
            var word = Field<Microsoft.Office.Interop.Word.Application>(f, "m_Word");
            Assert.NotNull(word);
            Assert.Equal("变形分析报告 $$工程名称$$", word.Documents.Cast<Microsoft.Office.Interop.Word._Document>().Last().Content.Text);
            f.Close();
        }, main, "ST_Report_Click");

        // No other modal window opened while the report was being made.
        Assert.Equal(0, shown);
        System.IO.File.Delete(template);
        main.m_PJSForm.Hide();
    }
}
