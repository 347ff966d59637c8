/*
 * Builds the configuration dialog from item tables when it is shown, not in the designer. Derived
 * constructors choose the edited data, the window letter, the page titles and the rows. Load then
 * adds one tab page per title, holding that page's rows for the window, with a control chosen by
 * each field's runtime type. OK reads every control back into the boxed copy by reflection,
 * converting to the field's old type, and calls SaveCfgData, which derived dialogs override to
 * store the copy on their own entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// 绘图配置: edits one TLineMapCfg entry of the project configuration. Each item row is
    /// {page, field of TLineMapCfgData, caption, choices, windows}. The windows letters say which
    /// graph windows draw with the field (L 过程线/差过程线/平均过程线, map types 0-2; M 组合及速度
    /// 过程线, 3-6; Z 展开图, 7; S 截面图, 8; C 深层位移曲线), and only the rows of the window being
    /// configured are shown. Choices are "a|b|c" for an index, "FONT" for a font name, or empty: the
    /// control then follows the field's type. The dialogs of the other kinds derive from this one and
    /// add or change rows. OK writes every shown control back into the entry.
    /// </summary>
    public partial class TLineMapCfgFrom : Form
    {
        /// <summary>
        /// Choice lists: the field stores the position in the list, so 2 in UNITS means mm and 1 in
        /// LINES means 折线.
        /// </summary>
        protected const string LINES = "光滑曲线|折线|光滑点线|虚线|阶梯线";
        protected const string DASH = "实线|虚线";
        protected const string UNITS = "m|cm|mm|kN";
        protected const string SPEEDS = "/d|/30d|/60d|/100d|/180d|/年|/730d|/时|/分";

        /// <summary>
        /// Column 0 is the page index as text; a row whose page has no title in m_sPages is never
        /// shown.
        /// </summary>
        protected static readonly string[][] m_aLineItems = {
            new string[] {"0", "m_iSettlementLineType", "曲线线型", LINES, "LMC"},
            new string[] {"0", "m_cSettlementLineColor", "曲线颜色", "", "LMZSC"},
            new string[] {"0", "m_bPointMarks", "绘测点标志", "", "LMC"},
            new string[] {"0", "m_iPointMarksSize", "测点标志尺寸", "", "LMZSC"},
            new string[] {"0", "m_cPointMarksColor", "测点标志颜色", "", "LMZS"},
            new string[] {"0", "m_bLoadsLine", "绘荷载线", "", "LMZSC"},
            new string[] {"0", "m_bLoadsLineTypeOnly", "荷载线绘于图上方", "", "LMZC"},
            new string[] {"0", "m_iLoadsLineType", "荷载线线型", LINES, "LM"},
            new string[] {"0", "m_cLoadsLineColor", "荷载线颜色", "", "LMZSC"},
            new string[] {"0", "m_bPartLine", "绘分段约束线", "", "LMZS"},
            new string[] {"0", "m_iPartLineType", "分段约束线线型", DASH, "LMS"},
            new string[] {"0", "m_cPartLineColor", "分段约束线颜色", "", "LM"},
            new string[] {"0", "m_bMeanLoadsValue", "数值轴反向绘制", "", "LMZC"},
            new string[] {"0", "m_bDegsinMap", "按设计监测周期绘图(监测线)", "", "LM"},
            new string[] {"0", "m_iFromTime", "起始期次", "", "LMZSC"},
            new string[] {"0", "m_bDrawAllTimes", "各测点从其首次观测绘起", "", "M"},
            new string[] {"0", "m_iMeanType", "平均值计算", "不考虑漏测|线性内插补齐漏测", "LM"},
            new string[] {"0", "m_iSpeedType", "速度类型", "平均速度|本期速度", "MC"},
            new string[] {"1", "m_iMapNoteDateType", "时间注记类型", "年.月.日|年.月|月.日|年|月|天数|每期观测日期|月.日_时|日_时|小时数|日_时:分|时:分|分钟数", "LMC"},
            new string[] {"1", "m_iMapNoteDateIntever", "时间注记间隔", "", "LM"},
            new string[] {"1", "m_iMapNoteDateDirection", "时间注记角度(度)", "", "LMC"},
            new string[] {"1", "m_iMapNoteHIntever", "H 注记间隔", "", "LMZC"},
            new string[] {"1", "m_iMapNoteHUnit", "H 单位", UNITS, "LMZSC"},
            new string[] {"1", "m_iMapNoteHDot", "H 小数位数", "", "LZSC"},
            new string[] {"1", "m_iMapNoteTIntever", "T 注记间隔", "", "LMZC"},
            new string[] {"1", "m_iMapNoteTUnit", "T 单位", UNITS, "LZSC"},
            new string[] {"1", "m_iMapNoteTDot", "T 小数位数", "", "LMZS"},
            new string[] {"1", "m_iMapSpeedIntever", "速度注记间隔", "", "LMC"},
            new string[] {"1", "m_iSpeedUnit", "速度时间单位", SPEEDS, "LMZSC"},
            new string[] {"1", "m_iSpeedDot", "速度小数位数", "", "LZSC"},
            new string[] {"1", "m_iClinUnit", "倾斜单位", "‰|%", "LZS"},
            new string[] {"1", "m_iClinDot", "倾斜小数位数", "", "LZS"},
            new string[] {"1", "m_bOutLine", "绘外框线", "", "LMZS"},
            new string[] {"1", "m_iOutLineWidth", "外框线宽", "", "LMZS"},
            new string[] {"1", "m_bHGrid", "绘水平网格线", "", "LMZ"},
            new string[] {"1", "m_iHGridLineType", "水平网格线型", DASH, "LMZ"},
            new string[] {"1", "m_cHGridLineColor", "水平网格线颜色", "", "LMZ"},
            new string[] {"1", "m_bVGrid", "绘垂直网格线", "", "LMZ"},
            new string[] {"1", "m_iVGridLineType", "垂直网格线型", DASH, "LMZ"},
            new string[] {"1", "m_cVGridLineColor", "垂直网格线颜色", "", "LMZ"},
            new string[] {"1", "m_iMapWidth", "图幅宽度(mm)", "", "LMZSC"},
            new string[] {"1", "m_iMapHeight", "图幅高度(mm)", "", "LMZSC"},
            new string[] {"2", "m_bOutPutTimeScale", "注记时间比例", "", "LMZSC"},
            new string[] {"2", "m_bOutPutHScale", "注记变形比例", "", "LMZSC"},
            new string[] {"2", "m_bWriteTimesOnMap", "注记期次", "", "LZSC"},
            new string[] {"2", "m_cWriteTimesOnMapColor", "期次注记颜色", "", "L"},
            new string[] {"2", "m_bH", "注记累计变形量", "", "LMZSC"},
            new string[] {"2", "m_bMaxH", "注记最大变形量", "", "LMZSC"},
            new string[] {"2", "m_bMaxTimeH", "注记最大本期变形量", "", "LMZSC"},
            new string[] {"2", "m_bLastTimesH", "注记最后一期变形量", "", "LMZSC"},
            new string[] {"2", "m_bHSpeed", "注记累计变形速度", "", "LMZSC"},
            new string[] {"2", "m_bMaxHSpeed", "注记最大变形速度", "", "LMZSC"},
            new string[] {"2", "m_bMaxTimeHSpeed", "注记最大本期变形速度", "", "LMZSC"},
            new string[] {"2", "m_bLastTimesHSpeed", "注记最后一期变形速度", "", "LMZSC"},
            new string[] {"2", "m_bHTitl", "注记累计斜率", "", "LM"},
            new string[] {"2", "m_bMaxHTitl", "注记最大斜率", "", "LM"},
            new string[] {"2", "m_bMaxTimeHTitl", "注记最大本期斜率", "", "LM"},
            new string[] {"2", "m_bLastTimesHTitl", "注记最后一期斜率", "", "LM"},
            new string[] {"3", "m_bRegressSettlement", "回归分析", "", "L"},
            new string[] {"3", "m_bRegressAllData", "用全部数据回归", "", "L"},
            new string[] {"3", "m_iRegressFrom", "回归起始期次", "", "L"},
            new string[] {"3", "m_iRegressTo", "回归终止期次", "", "L"},
            new string[] {"3", "m_bRegressFunction", "回归函数", "直线|幂函数|幂函数(S)|指数函数(1)|指数函数(2)|指数函数(S1)|指数函数(S2)|对数函数(1)|对数函数(2)|双曲线函数(1)|双曲线函数(2)|最大值函数|指数饱和函数|多项式|富立叶级数", "L"},
            new string[] {"3", "m_iRegressSettlementCurveType", "回归曲线线型", DASH, "L"},
            new string[] {"3", "m_cRegressSettlementCurveColor", "回归曲线颜色", "", "L"},
            new string[] {"3", "m_bRegressSettlementSpeedCurve", "绘回归速度曲线", "", "L"},
            new string[] {"3", "m_iRegressSettlementSpeedCurveType", "回归速度曲线线型", DASH, "L"},
            new string[] {"3", "m_cRegressSettlementSpeedCurveColor", "回归速度曲线颜色", "", "L"},
            new string[] {"3", "m_bRegressStartEndTime", "注记回归函数及期次", "", "L"},
            new string[] {"3", "m_bM0", "注记回归标准差", "", "L"},
            new string[] {"3", "m_bR", "注记相关系数", "", "L"},
            new string[] {"3", "m_bF", "注记显著性检验", "", "L"},
            new string[] {"3", "m_bOupPutLastTime", "注记预测速度日期", "", "L"},
            new string[] {"3", "m_bCalculateData", "注记预测变形量", "", "L"},
            new string[] {"3", "m_fPrefictSpeed", "预测控制速度", "", "LC"},
            new string[] {"3", "m_cPrefictSpeedType", "预测速度单位", "mm/100d|mm/d|mm/小时|mm/分钟", "LC"},
            new string[] {"3", "m_fPrefictH", "预测时长", "", "LC"},
            new string[] {"3", "m_cPrefictHType", "预测时长单位", "天|小时|分钟", "LC"},
            new string[] {"4", "m_bMapName", "绘图名", "", "LMZSC"},
            new string[] {"4", "m_iMapNameType", "图名格式", "工程-建筑物-测点-图名|[工程]-[建筑物]-[测点]-图名|建筑物-测点-图名|[建筑物]-[测点]-图名|测点-图名|[测点]-图名", "LMZSC"},
            new string[] {"4", "m_cMapName", "图名", "", "ZS"},
            new string[] {"4", "m_cNameFontName", "图名字体", "FONT", "LMZSC"},
            new string[] {"4", "m_iNameFontSize", "图名字号", "", "LMZSC"},
            new string[] {"4", "m_cOtherFontName", "注记字体", "FONT", "LMZSC"},
            new string[] {"4", "m_iOtherFontSize", "注记字号", "", "LMZSC"},
        };
        // Coordinate displacement (PointsID 11) draws one of the XY, X and Y displacements.
        protected static readonly string[][] m_aPointTypeItems = {
            new string[] {"0", "m_cPointType", "位移类型", "XY坐标平面|X轴方向|Y轴方向", "LMZS"},
            new string[] {"0", "m_bPointTypeXY", "组合图绘XY坐标平面位移", "", "M"},
            new string[] {"0", "m_bPointTypeX", "组合图绘X轴方向位移", "", "M"},
            new string[] {"0", "m_bPointTypeY", "组合图绘Y轴方向位移", "", "M"},
        };

        /// <summary>
        /// Supplies the byte/string conversions used for text and font fields.
        /// </summary>
        internal TFunctions m_pFun = new TFunctions();
        /// <summary>
        /// Stays unset in dialogs built through the protected constructor; those dialogs override
        /// SaveCfgData.
        /// </summary>
        protected TLineMapCfg m_pLineMapCfg;
        protected int m_iMapType;
        protected object m_oCfgData;                //boxed copy of the edited data, written back on OK
        protected string m_sWindow;                 //letter of the window being configured
        /// <summary>
        /// Page titles, indexed by column 0 of the rows; derived dialogs may replace them before
        /// Load runs.
        /// </summary>
        protected string[] m_sPages = { "曲线", "坐标与网格", "注记", "回归与预测", "字体与图名" };
        /// <summary>
        /// Per-dialog copies of the rows, so SetItem can change them without touching the static
        /// tables shared by every dialog.
        /// </summary>
        protected List<string[]> m_aItems = new List<string[]>();
        /// <summary>
        /// Holds one control per shown field, keyed by field name. OK walks this map to write
        /// values back, so fields whose rows were filtered out keep their values.
        /// </summary>
        internal Dictionary<string, Control> m_cItemControls = new Dictionary<string, Control>();

        /// <summary>
        /// For derived dialogs that set the data, window and rows themselves.
        /// </summary>
        protected TLineMapCfgFrom()
        {
            InitializeComponent();
        }

        public TLineMapCfgFrom(TLineMapCfg pLineMapCfg, int iMapType) : this()
        {
            m_pLineMapCfg = pLineMapCfg;
            m_iMapType = iMapType;
            m_oCfgData = pLineMapCfg.ThisCfg;
            // Map types up to 2, negatives included, get L; 3 to 6 get M; 7 gets Z; anything
            // larger gets S. This constructor never picks C.
            m_sWindow = iMapType <= 2 ? "L" : iMapType <= 6 ? "M" : iMapType == 7 ? "Z" : "S";
            AddItems(m_aLineItems);
        }

        protected void AddItems(string[][] aItems)
        {
            foreach (string[] item in aItems) m_aItems.Add((string[])item.Clone());
        }

        // Sets column iCol (2 caption, 3 choices, 4 windows) of the row of sField.
        protected void SetItem(string sField, int iCol, string sValue)
        {
            // Changes every row that names sField; an unknown field changes nothing.
            foreach (string[] item in m_aItems) if (item[1] == sField) item[iCol] = sValue;
        }

        /// <summary>
        /// Runs when the dialog is first shown, so everything set by derived constructors is in
        /// place by then.
        /// </summary>
        private void TLineMapCfgFrom_Load(object sender, EventArgs e)
        {
            // Controls fill a 290-px column from the top, and a new column starts to the right
            // when the next control would pass 350 px. With y at 332, any control taller than 18
            // px starts column two at x = 298, y = 8.
            const int iColumnWidth = 290, iPageHeight = 350;
            int iColumns = 1;
            for (int iPage = 0; iPage < m_sPages.Length; iPage++)
            {
                TabPage page = new TabPage(m_sPages[iPage]);
                int x = 8, y = 8;
                foreach (string[] item in m_aItems)
                {
                    // A row is shown only if its page is this one and its window letters contain
                    // the current letter; m_bDrawAllTimes, marked M, appears only for letter M.
                    if (item[0] != iPage.ToString() || item[4].IndexOf(m_sWindow) < 0) continue;
                    // The field is read from the boxed copy by name, and its runtime type decides
                    // which control is built.
                    Control c = CreateItemControl(m_oCfgData.GetType().GetField(item[1]).GetValue(m_oCfgData), item);
                    if (y + c.Height > iPageHeight)
                    {
                        x += iColumnWidth;
                        y = 8;
                    }
                    // A check box carries its own caption. Other controls get a 120-px label, with
                    // the control placed 122 px right of the column start.
                    if (c is CheckBox) c.SetBounds(x, y, iColumnWidth - 10, 22);
                    else
                    {
                        Label label = new Label();
                        label.Text = item[2];
                        label.SetBounds(x, y + 4, 120, 16);
                        page.Controls.Add(label);
                        c.SetBounds(x + 122, y, iColumnWidth - 132, c.Height);
                    }
                    page.Controls.Add(c);
                    m_cItemControls[item[1]] = c;
                    // Each row advances by the control height, at least 22, plus 5 px, so a 150-px
                    // control takes 155.
                    y += Math.Max(c.Height, 22) + 5;
                    // The column count comes from x: x = 8 gives 1 and x = 298 gives 2.
                    iColumns = Math.Max(iColumns, x / iColumnWidth + 1);
                }
                // A page with no rows for this window is left out of the tab control.
                if (page.Controls.Count > 0) tabControl1.TabPages.Add(page);
            }
            // The width grows to fit the columns used plus 40 px, but never drops below the
            // current width. Two columns need exactly 620, three widen the dialog to 910, and the
            // anchored tab control widens with it.
            ClientSize = new Size(Math.Max(ClientSize.Width, iColumns * iColumnWidth + 40), ClientSize.Height);
        }

        /// <summary>
        /// The tests run in this order: bool, Color, bool[], byte[], an index with choices, then
        /// any other number. GetItemValue decodes the controls to match.
        /// </summary>
        private Control CreateItemControl(object value, string[] item)
        {
            if (value is bool)
            {
                CheckBox box = new CheckBox();
                box.Text = item[2];
                box.Checked = (bool)value;
                return box;
            }
            if (value is Color)
            {
                Button button = new Button();
                button.BackColor = (Color)value;
                button.Height = 22;
                button.Click += new EventHandler(ColorButton_Click);
                return button;
            }
            if (value is bool[])
            {
                CheckedListBox list = new CheckedListBox();
                list.CheckOnClick = true;
                list.Height = 150;
                string[] names = item[3].Split('|');
                // Each choice name needs a matching array entry; entries past the last name are
                // not listed.
                for (int i = 0; i < names.Length; i++) list.Items.Add(names[i], ((bool[])value)[i]);
                return list;
            }
            if (value is byte[])
            {
                // FromBytesToString blanks the bytes after the terminator, so it reads a copy.
                string s = m_pFun.FromBytesToString((byte[])((byte[])value).Clone());
                if (item[3] == "FONT")
                {
                    ComboBox font = new ComboBox();
                    foreach (FontFamily f in FontFamily.Families) font.Items.Add(f.Name);
                    // The font box stays editable, so a stored name that is not an installed
                    // family still shows and can be typed.
                    font.Text = s;
                    return font;
                }
                TextBox text = new TextBox();
                text.Text = s;
                return text;
            }
            if (item[3] != "")
            {
                // Any field that reaches this point with choices is unboxed as an int and becomes
                // a fixed drop-down list of those names.
                ComboBox box = new ComboBox();
                box.DropDownStyle = ComboBoxStyle.DropDownList;
                box.Items.AddRange(item[3].Split('|'));
                // An index without a choice shows no selection and is kept on OK.
                if ((int)value >= 0 && (int)value < box.Items.Count) box.SelectedIndex = (int)value;
                return box;
            }
            // Remaining numbers get a ±100000 spinner, with two decimals for doubles. A stored
            // 250000 shows as 100000, and OK then writes that back.
            NumericUpDown number = new NumericUpDown();
            number.Minimum = -100000;
            number.Maximum = 100000;
            if (value is double) number.DecimalPlaces = 2;
            number.Value = Math.Max(number.Minimum, Math.Min(number.Maximum, Convert.ToDecimal(value)));
            return number;
        }

        /// <summary>
        /// The old field value supplies the target type and, for arrays, the length, so each field
        /// keeps its type.
        /// </summary>
        private object GetItemValue(Control c, object old)
        {
            if (c is CheckBox) return ((CheckBox)c).Checked;
            if (c is Button) return c.BackColor;
            if (c is CheckedListBox)
            {
                // Starts from a copy of the old array, so entries beyond the listed names keep
                // their values and the field receives a new array.
                bool[] b = (bool[])((bool[])old).Clone();
                for (int i = 0; i < ((CheckedListBox)c).Items.Count; i++) b[i] = ((CheckedListBox)c).GetItemChecked(i);
                return b;
            }
            if (c is NumericUpDown)
            {
                if (old is double) return (double)((NumericUpDown)c).Value;
                return (int)((NumericUpDown)c).Value;
            }
            // Text boxes and font boxes both reach this branch, before the ComboBox case below;
            // the trimmed text goes into a fresh buffer as long as the old one.
            if (old is byte[])
            {
                byte[] b = new byte[((byte[])old).Length];
                m_pFun.CopyStringToBytes(c.Text.Trim(), b);
                return b;
            }
            // A list with nothing selected keeps the old index.
            return ((ComboBox)c).SelectedIndex < 0 ? old : ((ComboBox)c).SelectedIndex;
        }

        private void ColorButton_Click(object sender, EventArgs e)
        {
            // The colour dialog opens on the current colour; Cancel leaves the button unchanged.
            colorDialog1.Color = ((Button)sender).BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK) ((Button)sender).BackColor = colorDialog1.Color;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Only fields with a shown control are written. SetValue changes the boxed copy in
            // place, so SaveCfgData stores every edit.
            foreach (KeyValuePair<string, Control> p in m_cItemControls)
            {
                FieldInfo fi = m_oCfgData.GetType().GetField(p.Key);
                fi.SetValue(m_oCfgData, GetItemValue(p.Value, fi.GetValue(m_oCfgData)));
            }
            SaveCfgData();
            // Cancel never reaches this handler, so the entry is left untouched.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Dialogs on other configuration entries override this to unbox the copy into their own
        /// entry.
        /// </summary>
        protected virtual void SaveCfgData()
        {
            m_pLineMapCfg.ThisCfg = (TLineMapCfgData)m_oCfgData;
        }
    }
}
