/*
 * Drives the graph menu of a settlement combined-lines window through its own menu items, and
 * checks the files, sizes and scales they produce against the map size held in the TCommonMessage.
 * Menu items and dialog controls are private fields, reached by reflection. A menu click blocks
 * inside the dialog's modal loop, so each answering timer is started before the click, and its
 * ticks run inside that loop. Each test opens its own window with MassLine, so the tests share no
 * window state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

// The graph windows' shared menu (设定图幅尺寸和比例尺, 保存图形, 保存图形(AutoCAD DXF)), on the settlement
// combined-lines window. Its dialogs are answered by a timer, as a user would answer them.
public class GraphMenuTests
{
    /// <summary>
    /// Looks the field up on t when given, otherwise on the object's runtime type. Private fields
    /// declared on a base class are not returned from a derived type, so fields of FileDialog need
    /// t. A wrong name makes GetField return null, and the GetValue call then throws.
    /// </summary>
    static object Field(object o, string name, Type t = null) =>
        (t ?? o.GetType()).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

    /// <summary>
    /// PerformClick runs the handler at once and returns only after any modal dialog it opened has
    /// closed.
    /// </summary>
    static void Menu(Form f, string item) => ((ToolStripMenuItem)Field(f, item)).PerformClick();

    // Runs answer on the first dialog that find returns once it is up.
    static Timer WhenShown(Func<Form> find, Action<Form> answer)
    {
        // A WinForms timer ticks through the message loop, so it keeps firing while a modal dialog
        // runs its own loop.
        Timer t = new Timer { Interval = 100 };
        t.Tick += (s, e) =>
        {
            Form d = find();
            // Until the dialog exists and is visible, the tick does nothing and the timer polls
            // again.
            if (d == null || !d.Visible) return;
            // The timer is stopped and disposed before answer runs, so a tick that arrives while
            // answer pumps messages cannot answer the dialog a second time.
            t.Stop();
            t.Dispose();
            answer(d);
        };
        t.Start();
        // The timer is returned so a caller whose dialog may never appear can dispose it.
        return t;
    }

    // Types the file name into the window's save dialog and presses its save button.
    static void AnswerSaveDialog(Form f, string fileName)
    {
        // The window's own save dialog; its inner form, file name box and save button are fields
        // declared on FileDialog.
        FileDialog dlg = (FileDialog)Field(f, "saveFileDialog1");
        WhenShown(() => (Form)Field(dlg, "form", typeof(FileDialog)), d =>
        {
            ((ComboBox)Field(dlg, "fileNameComboBox", typeof(FileDialog))).Text = fileName;
            ((Button)Field(dlg, "openSaveButton", typeof(FileDialog))).PerformClick();
        });
    }

    static string NewDir()
    {
        // Format "N" is the GUID without hyphens, which gives every call a fresh folder.
        string dir = Path.Combine(Path.GetTempPath(), "graphmenu" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // 沉降过程线组合 of two points with four daily readings, opened as MainForm opens it.
    static ST_MassLineForm MassLine(out TCommonMessage cm)
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 10.0, 9.998, 9.995, 9.990 }), ("P2", new[] { 10.0, 9.997, 9.996, 9.992 }));
        cm = TestData.Select(data, new TreeView());
        ST_MassLineForm f = new ST_MassLineForm();
        // These are the fields MainForm sets on the window; m_bHaveLoadedDate false leaves the
        // curve loading to the first paint.
        f.m_pSysconfig = cm.CurrentProject.Cfg;
        f.m_pCommonMessage = cm;
        f.m_cSTPjsData = data;
        f.m_cProjectName = "工程1";
        f.m_bHaveLoadedDate = false;
        f.m_iMapType = 3;
        f.Text = "沉降过程线组合:工程1/楼1";
        // DoEvents lets the first paint run, and Refresh redraws at once, so the curves are loaded
        // and drawn before any menu is used.
        f.Show();
        Application.DoEvents();
        f.Refresh();
        return f;
    }

    [Fact]
    public void DxfExportHoldsTheDrawingInAValidFile()
    {
        ST_MassLineForm f = MassLine(out TCommonMessage cm);
        string file = Path.Combine(NewDir(), "沉降.dxf");
        // The answer is armed before the click, because the click does not return until the save
        // dialog closes.
        AnswerSaveDialog(f, file);
        Menu(f, "DXFR141");
        f.Close();

        // The file is read as code page 936 (GBK), the encoding its Chinese texts are written in.
        string[] lines = File.ReadAllLines(file, Encoding.GetEncoding(936));
        Assert.Equal("0", lines[0]);
        Assert.True(lines.Length % 2 == 0);
        // A DXF file is a list of line pairs, a group code followed by its value, so the lines are
        // paired two by two.
        var pairs = Enumerable.Range(0, lines.Length / 2).Select(i => (code: int.Parse(lines[2 * i].Trim()), value: lines[2 * i + 1])).ToList();
        // Sections in the order of an R2000 file, each closed, then EOF.
        var sections = pairs.Select((p, i) => (p, i)).Where(x => x.p.code == 0 && x.p.value == "SECTION").Select(x => pairs[x.i + 1].value).ToList();
        // Each section's name is the value of the pair after its SECTION pair.
        Assert.Equal(new[] { "HEADER", "TABLES", "BLOCKS", "ENTITIES", "OBJECTS" }, sections);
        Assert.Equal(5, pairs.Count(p => p.code == 0 && p.value == "ENDSEC"));
        Assert.Equal((0, "EOF"), pairs.Last());
        // AC1015 is the $ACADVER value of an R2000 file.
        Assert.Equal("AC1015", pairs[pairs.FindIndex(p => p.value == "$ACADVER") + 1].value);
        // Every object has its own handle, all below $HANDSEED.
        long seed = Convert.ToInt64(pairs[pairs.FindIndex(p => p.value == "$HANDSEED") + 1].value, 16);
        // The count starts at TABLES because $HANDSEED's own value is written with group code 5 in
        // the header. Codes 5 and 105 are the two handle codes.
        var handles = pairs.Skip(pairs.FindIndex(p => p.value == "TABLES")).Where(p => p.code == 5 || p.code == 105).Select(p => Convert.ToInt64(p.value, 16)).ToList();
        Assert.Equal(handles.Count, handles.Distinct().Count());
        Assert.True(handles.Max() < seed);

        // The entities: the sheet border first, the marks of P1 (circles: four readings and the key),
        // the curves as polylines, and the texts in GBK.
        int start = pairs.FindIndex(p => p.value == "ENTITIES"), end = pairs.FindIndex(start, p => p.value == "ENDSEC");
        // Each code-0 pair starts a new entity, and the pairs that follow it up to the next code 0
        // belong to that entity.
        var entities = new List<List<(int code, string value)>>();
        for (int i = start + 1; i < end; i++)
            if (pairs[i].code == 0) entities.Add(new List<(int, string)> { pairs[i] }); else entities.Last().Add(pairs[i]);
        var border = entities[0];
        Assert.Equal("LWPOLYLINE", border[0].value);
        double[] xs = border.Where(p => p.code == 10).Select(p => double.Parse(p.value)).ToArray();
        double[] ys = border.Where(p => p.code == 20).Select(p => double.Parse(p.value)).ToArray();
        // Five vertices make a closed rectangle with the first corner repeated.
        Assert.Equal(5, xs.Length);
        // With zero digits of precision, the border's width and height must match the map size
        // once rounded.
        Assert.Equal(cm.iMapWidth, xs.Max() - xs.Min(), 0);
        Assert.Equal(cm.iMapHeight, ys.Max() - ys.Min(), 0);
        Assert.Equal(5, entities.Count(e => e[0].value == "CIRCLE"));
        // At least one polyline has over 100 vertices, so the curves are written as dense point
        // lists, not as a few segments.
        Assert.Contains(entities, e => e[0].value == "LWPOLYLINE" && e.Count(p => p.code == 10) > 100);
        var texts = entities.Where(e => e[0].value == "MTEXT").Select(e => e.First(p => p.code == 1).value).ToList();
        // MTEXT inline font codes: font 宋体, not bold or italic, charset 134 (the GB2312 charset),
        // pitch 2.
        Assert.Contains("{\\f宋体|b0|i0|c134|p2;P1}", texts);
        Assert.Contains("{\\f宋体|b0|i0|c134|p2;P2}", texts);
        Assert.Contains(texts, t => t.Contains("工程1-楼1-沉降-沉降过程线组合"));
    }

    [Fact]
    public void PictureSavesInTheFormatOfItsExtensionAndLoads()
    {
        ST_MassLineForm f = MassLine(out TCommonMessage cm);
        string dir = NewDir();
        // All three formats are saved from the same window, each with a fresh dialog answer.
        foreach (var (ext, format) in new[] { ("png", ImageFormat.Png), ("bmp", ImageFormat.Bmp), ("jpg", ImageFormat.Jpeg) })
        {
            string file = Path.Combine(dir, "沉降过程线." + ext);
            AnswerSaveDialog(f, file);
            Menu(f, "PictureSaveToFile");
            // Image.FromFile keeps the file locked until the image is disposed.
            using (Bitmap b = (Bitmap)Image.FromFile(file))
            {
                // RawFormat comes from the file's content, so this checks the encoder that was
                // used, not only the file name.
                Assert.Equal(format.Guid, b.RawFormat.Guid);
                // The border runs from pixel 0 to pixel iMapWidth inclusive; a map 600 wide gives
                // a 601-pixel picture.
                Assert.Equal(cm.iMapWidth + 1, b.Width);
                Assert.Equal(cm.iMapHeight + 1, b.Height);
                // The sheet border is drawn at the picture's left edge, whatever the window's pan.
                Assert.True(b.GetPixel(0, b.Height / 2).GetBrightness() < 0.5);
            }
        }
        f.Close();
    }

    [Fact]
    public void PageSizeDialogSetsTheSheetAndScaleTheWindowDraws()
    {
        ST_MassLineForm f = MassLine(out TCommonMessage cm);
        // Pixels per inch of the window, used to turn millimetres into pixels.
        double dpiX = (double)Field(f, "m_fDpiX"), dpiY = (double)Field(f, "m_fDpiY");
        // shown proves the dialog came up and was answered; without it, the asserts could pass on
        // the old size.
        bool shown = false;
        WhenShown(() => Application.OpenForms.OfType<TAdjustMapSizeForm>().FirstOrDefault(), d =>
        {
            shown = true;
            ((TextBox)Field(d, "textBox1")).Text = "200";
            ((TextBox)Field(d, "textBox2")).Text = "150";
            ((Button)Field(d, "button1")).PerformClick();
        });
        Menu(f, "SetMapScale");
        Assert.True(shown);
        f.Refresh();
        // At 96 dpi, 200 mm is 755.9 px. The range allows 2 px of rounding down and 1 px up.
        Assert.InRange(cm.iMapWidth, dpiX * 200 / 25.4 - 2, dpiX * 200 / 25.4 + 1);
        Assert.InRange(cm.iMapHeight, dpiY * 150 / 25.4 - 2, dpiY * 150 / 25.4 + 1);

        // 按比例尺: 沉降比例 1:0.5 draws a millimetre of settlement two millimetres high.
        WhenShown(() => Application.OpenForms.OfType<TAdjustMapSizeForm>().FirstOrDefault(), d =>
        {
            ((RadioButton)Field(d, "radioButton2")).Checked = true;
            ((TextBox)Field(d, "textBox4")).Text = "0.5";
            ((Button)Field(d, "button1")).PerformClick();
        });
        Menu(f, "SetMapScale");
        f.Refresh();
        // At 96 dpi the expected scale is 7.559 px per millimetre of settlement.
        Assert.Equal(2 * dpiY / 25.4, ((TMapParameters)Field(f, "m_MapParameters")).fDrawingScaleH, 9);
        f.Close();
    }

    [Fact]
    public void PrintPreviewCentresThePictureOnThePageItSuits()
    {
        ST_MassLineForm f = MassLine(out TCommonMessage cm);
        Margins m = null;
        bool landscape = false;
        // The picture is wider than high: the window offers a landscape page, which is taken.
        Timer offer = WhenShown(() => Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.GetType().Name == "MessageBoxForm"),
            mb => mb.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick());
        // Reads the page settings the window gave its document, then closes the preview so the
        // click returns.
        WhenShown(() => Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault(), pp =>
        {
            PrintDocument doc = ((PrintPreviewDialog)pp).Document;
            m = doc.DefaultPageSettings.Margins;
            landscape = doc.DefaultPageSettings.Landscape;
            pp.Close();
        });
        Menu(f, "PrintPicture");
        // The offer timer is disposed here in case the message box never appeared, since WhenShown
        // disposes a timer only after it answers.
        offer.Dispose();
        f.Close();
        Assert.True(landscape);
        Assert.True(m.Left > 0 && m.Top > 0);
        // Equal left and right margins, and equal top and bottom margins, put the picture in the
        // middle of the page.
        Assert.Equal(m.Left, m.Right);
        Assert.Equal(m.Top, m.Bottom);
    }
}
