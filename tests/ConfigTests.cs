/*
 * Each test builds a settlement project with TestData, shows a drawing window (or the main form)
 * and reaches its private MapCfg_Click or menu item through reflection. AcceptDialog runs that
 * handler while a timer edits and accepts the modal dialog it opens. The result is then checked by
 * counting magenta pixels in a fresh Paint, by reading a control, or by reading the stored config.
 * Every test sets bSTDataSaved to true just before the dialog and expects it to be false
 * afterwards.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

// Drawing configuration: a setting changed in a 绘图配置 dialog and accepted there reaches the
// window's next drawing.
public class ConfigTests
{
    /// <summary>
    /// NonPublic is included so the tests can reach private designer fields such as pictureBox1 and
    /// handlers such as MapCfg_Click.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// A wrong member name makes GetField return null, so the test fails with a
    /// NullReferenceException.
    /// </summary>
    static object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }

    static void Call(object o, string name, params object[] args) { o.GetType().GetMethod(name, Any).Invoke(o, args); }

    // Runs the handler while a timer, ticking in the dialog's modal loop, finds the drawing-config
    // dialog it shows: one of type T is edited and accepted with its OK button, any other is
    // cancelled. Returns the dialog found.
    static TLineMapCfgFrom AcceptDialog<T>(Action<T> edit, Action handler) where T : TLineMapCfgFrom
    {
        TLineMapCfgFrom shown = null;
        // A Windows Forms timer ticks on the UI thread, so it still fires inside the modal loop
        // while handler() is blocked in the dialog.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
                if (f is TLineMapCfgFrom d && d.Visible)
                {
                    // The timer stops at the first visible dialog, so the edit and the button
                    // click happen only once.
                    timer.Stop();
                    shown = d;
                    if (d is T t)
                    {
                        edit(t);
                        d.button1.PerformClick();
                    }
                    else d.button2.PerformClick();
                    return;
                }
        };
        timer.Start();
        // If no dialog opens, shown stays null and the handler returns.
        handler();
        timer.Dispose();
        return shown;
    }

    // The window paints as Mono paints it (its picture's first paint checks the tree selection),
    // then its picture is painted once more into a bitmap.
    static Bitmap Paint(Form w)
    {
        // This lets the window's pending Show and paint messages run before the second paint.
        Application.DoEvents();
        PictureBox box = (PictureBox)Field(w, "pictureBox1");
        Bitmap bmp = new Bitmap(box.Width, box.Height);
        using (Graphics g = Graphics.FromImage(bmp))
            Call(w, "pictureBox1_Paint", box, new PaintEventArgs(g, box.ClientRectangle));
        return bmp;
    }

    static int Count(Bitmap bmp, Color c)
    {
        int n = 0;
        for (int x = 0; x < bmp.Width; x++)
            for (int y = 0; y < bmp.Height; y++)
                if (bmp.GetPixel(x, y).ToArgb() == c.ToArgb()) n++;
        return n;
    }

    [Fact]
    public void GridColourSetInTheLineDialogIsDrawnByTheCombinedSettlementWindow()
    {
        TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.0, 8.5, 8.0 }), ("A2", new[] { 10.0, 9.5, 9.0, 8.0 }));
        TCommonMessage cm = TestData.Select(data, new TreeView());
        cm.CurrentPoint = null;
        ST_MassLineForm w = new ST_MassLineForm { m_pSysconfig = cm.CurrentProject.Cfg, m_pCommonMessage = cm, m_cSTPjsData = data, m_cProjectName = "t", m_iMapType = 3 };
        w.Show();
        Color magenta = Color.FromArgb(255, 0, 255);
        // Zero magenta pixels before the dialog means any found afterwards must come from the
        // accepted setting.
        Assert.Equal(0, Count(Paint(w), magenta));
        // Setting the flag to true here means the later Assert.False shows that accepting the
        // dialog marked the project unsaved.
        data.bSTDataSaved = true;

        AcceptDialog<TLineMapCfgFrom>(d => d.m_cItemControls["m_cHGridLineColor"].BackColor = magenta, () => Call(w, "MapCfg_Click", null, EventArgs.Empty));

        Assert.False(data.bSTDataSaved);
        Assert.True(Count(Paint(w), magenta) > 0);
        w.Close();
    }

    [Fact]
    public void ContourIntervalSetInTheCurveDialogIsUsedByTheProjectContourWindow()
    {
        TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.0, 8.5 }), ("A2", new[] { 10.0, 9.5, 9.0 }), ("A3", new[] { 10.0, 9.8, 9.6 }));
        TCommonMessage cm = TestData.Select(data, new TreeView());
        int x = 0;
        // The points get positions (0,0), (10,100) and (20,400).
        for (SettlementPoints p = cm.CurrentBuilding.SNext; p != null; p = p.Next, x += 10) { p.ThisData.x = x; p.ThisData.y = x * x; }
        ST_AreoContoursForm w = new ST_AreoContoursForm(cm, "t", 4) { m_cSTPjsData = data };
        w.Show();
        Paint(w);
        NumericUpDown interval = (NumericUpDown)Field(w, "numericUpDown1");
        // 5 is the interval before the dialog sets 7.
        Assert.Equal(5, interval.Value);
        data.bSTDataSaved = true;

        AcceptDialog<TCurveMapCfgForm>(d => ((NumericUpDown)d.m_cItemControls["m_iHIntVer"]).Value = 7, () => Call(w, "MapCfg_Click", null, EventArgs.Empty));

        // The window is repainted after the dialog, and then its own interval control must show 7.
        Paint(w);
        Assert.Equal(7, interval.Value);
        Assert.False(data.bSTDataSaved);
        w.Close();
    }

    [Fact]
    public void LineColourSetInTheUnfoldedGraphDialogIsDrawnByTheSettlementUnfoldedGraph()
    {
        TSettlementData data = TestData.Project(0, ("A1", new[] { 10.0, 9.0, 8.5 }), ("A2", new[] { 10.0, 9.5, 9.0 }), ("A3", new[] { 10.0, 9.8, 9.6 }));
        TCommonMessage cm = TestData.Select(data, new TreeView());
        int x = 0;
        for (SettlementPoints p = cm.CurrentBuilding.SNext; p != null; p = p.Next, x += 10) { p.ThisData.x = x; p.ThisData.y = x * x; }
        ST_ZhanKai1Form w = new ST_ZhanKai1Form(cm, "t") { m_cSTPjsData = data };
        w.Show();
        Color magenta = Color.FromArgb(255, 0, 255);
        Assert.Equal(0, Count(Paint(w), magenta));
        data.bSTDataSaved = true;

        AcceptDialog<TGradientMapCfg1Form>(d => d.m_cItemControls["m_cSettlementLineColor"].BackColor = magenta, () => Call(w, "MapCfg_Click", null, EventArgs.Empty));

        Assert.True(Count(Paint(w), magenta) > 0);
        Assert.False(data.bSTDataSaved);
        w.Close();
    }

    [Fact]
    public void ConfigMenuItemOpensItsKindsDialogOnTheCurrentProjectsEntry()
    {
        TSettlementData data = TestData.Project(11, ("S1", new[] { 0.0, 1.0 }));
        MainForm main = new MainForm();
        main.m_PJSForm.m_cSTPjsData = data;
        main.m_cFun.BuildProjectsTree(main.m_PJSForm.ProjectTreeView, data, (int)CurveMapType.cmt_None);
        main.m_PJSForm.Show();
        // Selecting the first node makes the project the tree's current entry, where the menu item
        // looks for it.
        main.m_PJSForm.ProjectTreeView.SelectedNode = main.m_PJSForm.ProjectTreeView.Nodes[0];
        data.bSTDataSaved = true;

        TLineMapCfgFrom shown = AcceptDialog<TSPWYLineMapCfgFrom>(d => ((ComboBox)d.m_cItemControls["m_cPointType"]).SelectedIndex = 2, () => ((ToolStripMenuItem)Field(main, "SPWYMassCFG")).PerformClick());

        Assert.IsType<TSPWYLineMapCfgFrom>(shown);
        Assert.Equal("水平位移过程线组合绘图配置", shown.Text);
        // The index 2 picked in the combo box must be the one stored in the project's config.
        Assert.Equal(2, main.m_cFun.GetALineMapCfg(data.PNext.Cfg, 11, 3).ThisCfg.m_cPointType);
        Assert.False(data.bSTDataSaved);
        // The form is hidden, not closed.
        main.m_PJSForm.Hide();
    }
}
