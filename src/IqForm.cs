/*
 * Drives the query settings panel of a settlement-monitoring form, with the results shown in a
 * grid. The host posts the selected tree node and query item through TCommonMessage and m_iIqID.
 * On paint, TestCurrentNode notices a change and runs comboBox8_SelectedIndexChanged. That handler
 * resolves the target building or layer with GetIqTCB, loads its SysCfgIQ, and calls
 * SetInquireParamaters to fill the period combo boxes and check boxes. The start, from and to
 * combo handlers keep start ≤ from ≤ to. The combo boxes are disabled while they are repopulated,
 * so their handlers skip the half-built lists.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    public partial class IqForm : Form
    {
        /// <summary>
        /// Designer container; the Excel, statistics and display fields below are only declared
        /// here and not used by the shown methods.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Excel.Application m_Excel = null;
        private Excel.Workbook m_ExcelBook = null;
        /// <summary>
        /// Plain working state; none of the shown methods reads or writes it.
        /// </summary>
        private int IqState = 0;
        private TSTProject IqCurrentProject = null;
        private Building IqCurrentBuilding = null;
        private SettlementPoints IqCurrentPoint = null;
        /// <summary>
        /// Created once and reused; TestCurrentNode only clears P1 on each node change, so the rest
        /// of the pair keeps its earlier contents.
        /// </summary>
        private TErrorsPairs IqCurrentErrorsPairs = new TErrorsPairs();
        /// <summary>
        /// Last CommonMessage.CurrentNode that TestCurrentNode applied; a mismatch with the host's
        /// node triggers a full refresh on the next paint.
        /// </summary>
        private TreeNode CurrentNode = null;
        private TTimesDate TimesSStartTD = new TTimesDate();
        private TTimesDate TimesFromTD = new TTimesDate();
        private TTimesDate TimesToTD = new TTimesDate();
        private TSettlementPointData pBuildingMeanPointData = null;
        private TSettlementPointData pTwoPointsErrorData = null;
        /// <summary>
        /// Scratch buffers of year, month, day, hour and minute; GetBuildingsFirstAndLastDate fills
        /// them, and element 0 equal to zero means the building has no periods.
        /// </summary>
        private int[] FirstDate = new int[5];
        private int[] LastDate = new int[5];

        private statisData Pointsstatis = null;
        private TTimesDate pProjectsTimesDate = null;
        private string[] IqItem = new string[5];
        private bool[] ShowItemKey = new bool[5];
        private string[] ShowItem = new string[5];
        
        private int ShowState = -1;

        private int m_SpeedOrClin = 0;

        private BuildingsPoint m_BuildingsPoint = null;

        private SettlementPoints BuildingMeanSP = null;
        private TErrorsPairs ErrorsPairs = null;

        private TCommonMessage CommonMessage = null;
        private TFunctions m_pFun = new TFunctions();

        private TSettlementData m_cSTPjsData = null;
        /// <summary>
        /// Settings of the current query item; its period fields iIqSStart, iIqFromTime and
        /// iIqToTime are 1-based, while combo indices are 0-based.
        /// </summary>
        private SysCfgIQ m_IqCfg = null;
        /// <summary>
        /// Item last applied by TestCurrentNode or comboBox8; starting at -1 means it never matches
        /// m_iIqID, which forces the first paint to refresh.
        /// </summary>
        private int m_iBakIqID = -1;
        internal int m_iIqID;                                   // 查询项目(10-16), 主窗口换项目时改写
        private SysConfig m_pSysconfig = null;

        private TreeNode IqCurrentProjectNode = null;
        private TreeNode IqCurrentBuildingNode = null;
        private Building IqCurrentBuildingLayer = null;
        private TreeNode IqCurrentBuildingLayerNode = null;
        private TreeNode IqCurrentPointNode = null;
        private Building IqTCB = null;                          // 查询项目所在的建筑物或层
        private TreeNode IqTCBNode = null;
        private TreeNode PubNode = null;

        private TTimesDate pTimesSStartTD = null;               // 所选的开始期、起始期、终止期
        private TTimesDate pTimesFromTD = null;
        private TTimesDate pTimesToTD = null;
        private TTimesDate TimesDate = null;
        private int RequireTimes;

        // 单位与换算系数(SetUnitAndEcof)
        private string cSpeedUnit;
        private string cTitlUnit;
        private double fSpeedEcof;
        private double fTitlEcof;
        private double fHeightEcof;
        private int iTimesUnit;
        /// <summary>
        /// Read from m_pFun.iDaysToDHM at index iTimesUnit in SetUnitAndEcof.
        /// </summary>
        private int iTimesEcof;

        // 统计结果
        private double MaxV, MinV, MaxS, MinS, MaxError, MinError, AverageH, Avs;
        private string MaxVName, MinVName;
        private string DateString1, DateString2;

        private string InquireString;                           // 表格的名称列及提示行
        private string ThisTateString;
        private string m_cxyName;
        private string m_aPub;
        private int WhichShow;                                  // 0:一个时段的表, 1:起讫时段的表
        private statisData CommonSD = null;
        private int m_iInsertMeanPointNums;
        /// <summary>
        /// Order matters: the controls must exist before handlers are attached and before column 0
        /// and the header cell are set.
        /// </summary>
        public IqForm(TCommonMessage CoMsg, SysConfig cfg, TSettlementData cSTPjsData, int iIqID)
        {
            InitializeComponent();
            this.IQ_GridView.MouseWheel += new MouseEventHandler(IQ_GridView_MouseWheel);
            // Replaces the grid's default cell comparison for all column sorts.
            this.IQ_GridView.SortCompare += new DataGridViewSortCompareEventHandler(IQ_GridView_SortCompare);

            this.CommonMessage = CoMsg;
            this.m_pSysconfig = cfg;
            this.m_cSTPjsData = cSTPjsData;
            this.m_iIqID = iIqID;
            
            // Row-header caption shown above the row numbers.
            this.IQ_GridView.TopLeftHeaderCell.Value = "行号"; 
            this.IQ_GridView.Columns[0].Frozen = true;
            
            // Aligns labels after InitializeComponent so the layout matches the designer's final
            // text sizes.
            this.AdjustNoteBoxDis();
        }
        /// <summary>
        /// Orders cells by the length of their text only, treating null as empty; for "9" against
        /// "10", 1 − 2 = −1, so "9" sorts first, and "12" against "31" ties at 0. Handled = true
        /// stops the default comparison from running.
        /// </summary>
        private void IQ_GridView_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            String blo = e.CellValue1 == null ? "" : e.CellValue1.ToString();
            String doc = e.CellValue2 == null ? "" : e.CellValue2.ToString();
            e.SortResult = blo.Length - doc.Length;
            e.Handled = true;
        }

        /// <summary>
        /// Pairs each label or text box with its combo box through m_pFun's JustAtLeft and
        /// AdjustToRight. SetInquireParamaters repeats the label3 call after it changes that
        /// label's text, because the label width then changes.
        /// </summary>
        private void AdjustNoteBoxDis()
        {
            this.m_pFun.JustAtLeft(this.label6, comboBox8);
            this.m_pFun.AdjustToRight(comboBox8, comboBox9);

            this.m_pFun.JustAtLeft(this.label3, comboBox6);
            this.m_pFun.JustAtLeft(this.label4, comboBox7);
            this.m_pFun.AdjustToRight(comboBox7, textBox3);

            this.m_pFun.JustAtLeft(this.label30, comboBox1);
            this.m_pFun.AdjustToRight(comboBox1, label2);

            this.m_pFun.JustAtLeft(this.label1, comboBox2);
            this.m_pFun.AdjustToRight(comboBox2, label15);

            this.m_pFun.JustAtLeft(this.label11, comboBox3);
            this.m_pFun.AdjustToRight(comboBox3, textBox1);

            this.m_pFun.JustAtLeft(this.label13, comboBox4);
            this.m_pFun.AdjustToRight(comboBox4, textBox2);

            this.m_pFun.AdjustToRight(this.label5, comboBox5);  
        }

        /// <summary>
        /// Moves the current cell one row per wheel event in the same column: a positive Delta goes
        /// up and a negative one goes down. It stops at the first and the last row, and does
        /// nothing when no cell is current.
        /// </summary>
        private void IQ_GridView_MouseWheel(object sender, MouseEventArgs e)
        {
            if (this.IQ_GridView.CurrentCell == null)
                return;
            int cid = this.IQ_GridView.CurrentCell.ColumnIndex;
            int rid = this.IQ_GridView.CurrentCell.RowIndex;
            if (e.Delta > 0)
            {
                if (rid > 0)
                    this.IQ_GridView.CurrentCell = this.IQ_GridView[cid, rid - 1];
            }
            else 
            {
                if (rid < this.IQ_GridView.Rows.Count - 1)
                    this.IQ_GridView.CurrentCell = this.IQ_GridView[cid, rid + 1];
            }
        }


        /// <summary>
        /// Paint is used as the refresh point, so the form picks up a node or item change from the
        /// host the next time it redraws, and closes itself when the check fails.
        /// </summary>
        private void IqForm_Paint(object sender, PaintEventArgs e)
        {
            if (!TestCurrentNode())
                this.Close();
        }
        /// <summary>
        /// Refreshes only when the host's node or the query item has changed since the last paint;
        /// otherwise it returns true at once. It returns false, which makes the caller close the
        /// form, when no project is selected or the project refuses login. m_iBakIqID and
        /// CurrentNode are updated before those checks, so an unchanged state does not repeat the
        /// refresh.
        /// </summary>
        private bool TestCurrentNode()
        {
            if ((CurrentNode != CommonMessage.CurrentNode) || (m_iBakIqID != m_iIqID))
            {
                m_iBakIqID = m_iIqID;
                // Disabled first so the SelectedIndex assignment below cannot run the handler
                // before the project fields are set.
                this.comboBox8.Enabled = false;
                CurrentNode = CommonMessage.CurrentNode;
                if (CommonMessage.CurrentProject == null) return false;
                IqCurrentProject = CommonMessage.CurrentProject;
                IqCurrentProjectNode = CommonMessage.CurrentProjectNode;

                if (!IqCurrentProject.ThisPJ.CanLogin)
                {
                    MessageBox.Show(" 权限错误!(登录口令) ");
                    return false;
                }
                Text = "查询:" + IqCurrentProjectNode.Text;
                IqCurrentBuilding = CommonMessage.CurrentBuilding;
                IqCurrentBuildingLayer = CommonMessage.CurrentBuildingLayer;
                IqCurrentPoint = CommonMessage.CurrentPoint;
                // Clears the stored point pair so no pair from the previous node carries over.
                IqCurrentErrorsPairs.P1 = null;
                IqCurrentBuildingNode = CommonMessage.CurrentBuildingNode;
                IqCurrentBuildingLayerNode = CommonMessage.CurrentBuildingLayerNode;
                IqCurrentPointNode = CommonMessage.CurrentPointNode;
                ThisTateString = "日期:" + m_pFun.ShowDateTime(false);
                
                this.comboBox8.Enabled = true;
                // The combo lists the items in order from 10, so m_iIqID 13 selects index 3.
                this.comboBox8.SelectedIndex = m_iIqID - 10;
                // Called directly because setting an unchanged SelectedIndex raises no event. When
                // the index did change, the handler runs twice, which yields the same state.
                this.comboBox8_SelectedIndexChanged(null, null);
            }

            return true;
        }

        /// <summary>
        /// Rebuilds everything for the chosen item: it maps the index back to an item, finds the
        /// target, loads its config and units, then refills the period controls from the config's
        /// stored 1-based selections.
        /// </summary>
        private void comboBox8_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips programmatic changes made while the combo is disabled in TestCurrentNode.
            if (!this.comboBox8.Enabled)
                return;
            m_iIqID = this.comboBox8.SelectedIndex + 10;
            // Keeps TestCurrentNode from treating this user change as a new host request on the
            // next paint.
            m_iBakIqID = m_iIqID;
            GetIqTCB();

            // The config is looked up by the target's own BuildingID when it is 3 or 4, otherwise
            // by the item; item 10 always uses config 11 with flag 1.
            int iBID = m_iIqID;
            if (IqTCB != null)
                if (IqTCB.ThisData.BuildingID == 3 || IqTCB.ThisData.BuildingID == 4)
                    iBID = IqTCB.ThisData.BuildingID;
            if (m_iIqID == 10)
                m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 11, 1);
            else
                m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, iBID, 0);
            SetUnitAndEcof(m_IqCfg);
            this.comboBox8.Enabled = true;

            // Targets with BuildingID 0, 3 or 4 lock the item choice, so the user cannot switch to
            // an item that target lacks.
            if (IqTCB != null)
                if (IqTCB.ThisData.BuildingID == 0 || IqTCB.ThisData.BuildingID == 3 || IqTCB.ThisData.BuildingID == 4)
                    this.comboBox8.Enabled = false;

            // The stored 1-based selections become 0-based indices; SetInquireParamaters clamps
            // them against the refilled lists.
            SetInquireParamaters(m_IqCfg.ThisCfg.iIqSStart - 1, m_IqCfg.ThisCfg.iIqFromTime - 1, m_IqCfg.ThisCfg.iIqToTime - 1);
        }

        /// <summary>
        /// Sets IqTCB and IqTCBNode to the building or layer that carries the current item, or to
        /// null for none. For a building with BuildingID 1 or 2, it prefers the selected layer when
        /// that layer matches. Otherwise it takes the first matching child node, where item 10 also
        /// accepts a layer whose point type is 1. Other buildings qualify only for item 13, as
        /// themselves.
        /// </summary>
        private void GetIqTCB()
        {
            IqTCBNode = null;
            IqTCB = null;
            if (IqCurrentBuilding != null)
            {
                if (IqCurrentBuilding.ThisData.BuildingID == 1 || IqCurrentBuilding.ThisData.BuildingID == 2)
                {
                    if (IqCurrentBuildingLayer != null)
                        if ((IqCurrentBuildingLayer.ThisData.BuildingID == m_iIqID) ||
                            ((m_iIqID == 10) && (m_pFun.GetBuildingsPointType(IqCurrentBuildingLayer) == 1)))
                        {
                            IqTCBNode = IqCurrentBuildingLayerNode;
                            IqTCB = IqCurrentBuildingLayer;
                        }
                    if (IqTCBNode == null)
                    {
                        // Child node tags are cast to Building, so every child of the building
                        // node must carry a Building tag.
                        IqTCBNode = IqCurrentBuildingNode.FirstNode;
                        while (IqTCBNode != null)
                        {
                            IqTCB = (Building)IqTCBNode.Tag;
                            if ((IqTCB.ThisData.BuildingID == m_iIqID) ||
                                ((m_iIqID == 10) && (m_pFun.GetBuildingsPointType(IqTCB) == 1)))
                            {
                                break;
                            }
                            IqTCBNode = IqTCBNode.NextNode;
                        }
                    }

                    // Needed because the loop leaves IqTCB holding the last child examined when
                    // none matched.
                    if (IqTCBNode == null)
                        IqTCB = null;
                }
                else
                {
                    if (m_iIqID == 13)
                    {
                        IqTCBNode = IqCurrentBuildingNode;
                        IqTCB = IqCurrentBuilding;
                    }
                }
            }
            // Whatever was found is kept only when its Checked value is 6 or 7; with any other
            // value the form treats the item as absent.
            if (IqTCB != null)
                if (IqTCB.ThisData.Checked != 6 && IqTCB.ThisData.Checked != 7)
                {
                    IqTCBNode = null;
                    IqTCB = null;
                }
        }

        /// <summary>
        /// Takes 0-based period indices, refills the start, from and to combo boxes from the
        /// target's periods or the project's, then writes the clamped selections and every option
        /// flag back to the controls. The combos stay disabled until the end, so their cross-limit
        /// handlers run only once, through the explicit calls.
        /// </summary>
        private void SetInquireParamaters(int iIqSStart, int iIqFromTime, int iIqToTime)
        {
            comboBox1.Enabled = false;
            comboBox2.Enabled = false;
            comboBox6.Enabled = false;
            comboBox1.Items.Clear();
            comboBox2.Items.Clear();
            comboBox6.Items.Clear();
            
            // Resolved again because callers may arrive after the building or item has changed.
            GetIqTCB();
            
            // The previous project-level period list is handed to m_pFun, and the returned value
            // replaces it before any new list is built.
            pProjectsTimesDate = m_pFun.DeleteTimesDate(pProjectsTimesDate);

            if (IqTCB != null)
            {
                m_pFun.AddTimesDatesToComboBox(IqTCB.BuildingTimesDate, comboBox1, comboBox2);
                // The start combo gets the same periods; the null second argument means only one
                // combo is filled.
                m_pFun.AddTimesDatesToComboBox(IqTCB.BuildingTimesDate, comboBox6, null);
                label28.Text = IqCurrentBuildingNode.Text + "-" + m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName) + ": 共观测" + comboBox1.Items.Count + "期.";
            }
            else
            {
                // Item 10 borrows the project periods of item 11, matching the config choice in
                // comboBox8_SelectedIndexChanged.
                if (m_iIqID == 10)
                    pProjectsTimesDate = m_pFun.GetTimesDateOfProjectsByID(IqCurrentProject, 11);
                else
                    pProjectsTimesDate = m_pFun.GetTimesDateOfProjectsByID(IqCurrentProject, m_iIqID);
                m_pFun.AddTimesDatesToComboBox(pProjectsTimesDate, comboBox1, comboBox2);
                m_pFun.AddTimesDatesToComboBox(pProjectsTimesDate, comboBox6, null);
                label28.Text = IqCurrentProjectNode.Text + m_pFun.GetABuildingIDName(m_iIqID) + ": 共观测" + comboBox1.Items.Count + "期.";
            }
            label3.Text = m_pFun.GetABuildingIDName(m_iIqID) + "计算开始期:";
            // Re-aligned because the new label text changes the label's width.
            m_pFun.JustAtLeft(this.label3, comboBox6);

            comboBox9.SelectedIndex = m_IqCfg.ThisCfg.cIqPointType;
            comboBox9.Visible = (m_IqCfg.ThisCfg.IqID == 11);


            // With no periods nothing can be queried, so the run button is disabled and the stored
            // selections are left untouched.
            if (comboBox6.Items.Count < 1)
            {
                button1.Enabled = false;
            }
            else
            {
                button1.Enabled = true;

                m_IqCfg.ThisCfg.iIqSStart = iIqSStart + 1;
                // Out-of-range start and from indices fall back to the first period, and an
                // out-of-range end falls back to the last. For example, with 5 periods and a
                // stored iIqToTime of 0, the index −1 is out of range, so iIqToTime becomes 5 and
                // the combo selects index 4.
                if (iIqSStart < 0 || iIqSStart > comboBox6.Items.Count - 1)
                    m_IqCfg.ThisCfg.iIqSStart = 1;
                comboBox6.SelectedIndex = m_IqCfg.ThisCfg.iIqSStart - 1;
                m_IqCfg.ThisCfg.iIqFromTime = iIqFromTime + 1;
                if (iIqFromTime < 0 || iIqFromTime > comboBox1.Items.Count - 1)
                    m_IqCfg.ThisCfg.iIqFromTime = 1;
                comboBox1.SelectedIndex = m_IqCfg.ThisCfg.iIqFromTime - 1;
                m_IqCfg.ThisCfg.iIqToTime = iIqToTime + 1;
                if (iIqToTime < 0 || iIqToTime > comboBox2.Items.Count - 1)
                    m_IqCfg.ThisCfg.iIqToTime = comboBox2.Items.Count;
                comboBox2.SelectedIndex = m_IqCfg.ThisCfg.iIqToTime - 1;

                comboBox7.SelectedIndex = m_IqCfg.ThisCfg.iIqNoSStartCase;
                textBox3.Text = m_IqCfg.ThisCfg.iIqNoSStartDays.ToString();
                comboBox3.SelectedIndex = m_IqCfg.ThisCfg.iIqNoFromCase;
                textBox1.Text = m_IqCfg.ThisCfg.iIqNoFromDays.ToString();
                comboBox4.SelectedIndex = m_IqCfg.ThisCfg.iIqNoToCase;
                textBox2.Text = m_IqCfg.ThisCfg.iIqNoToDays.ToString();

                checkBox23.Checked = m_IqCfg.ThisCfg.bIqInquaryAllData;
                checkBox19.Checked = m_IqCfg.ThisCfg.bIqProjectInformation;
                checkBox20.Checked = m_IqCfg.ThisCfg.bIqBuildingInformation;

                checkBox3.Checked = m_IqCfg.ThisCfg.bIqPOnlyInquaryCheckedPoint;

                checkBox4.Checked = m_IqCfg.ThisCfg.bIqPHeignt;
                checkBox5.Checked = m_IqCfg.ThisCfg.bIqPTVolue;
                checkBox6.Checked = m_IqCfg.ThisCfg.bIqPTSpeed;
                checkBox11.Checked = m_IqCfg.ThisCfg.bIqPAVolue;
                checkBox12.Checked = m_IqCfg.ThisCfg.bIqPASpeed;

                checkBox22.Checked = m_IqCfg.ThisCfg.bIqBOnlyUseCheckedPoint;

                checkBox13.Checked = m_IqCfg.ThisCfg.bIqBPHeignt;
                checkBox7.Checked = m_IqCfg.ThisCfg.bIqBPTVolue;
                checkBox8.Checked = m_IqCfg.ThisCfg.bIqBPTSpeed;
                checkBox15.Checked = m_IqCfg.ThisCfg.bIqBPAVolue;
                checkBox16.Checked = m_IqCfg.ThisCfg.bIqBPASpeed;

                checkBox21.Checked = m_IqCfg.ThisCfg.bIqBOnlyInquaryInputedPointPair;

                checkBox14.Checked = m_IqCfg.ThisCfg.bIqBEHeignt;
                checkBox9.Checked = m_IqCfg.ThisCfg.bIqBETVolue;
                checkBox10.Checked = m_IqCfg.ThisCfg.bIqBTGradient;
                checkBox17.Checked = m_IqCfg.ThisCfg.bIqBEAVolue;
                checkBox18.Checked = m_IqCfg.ThisCfg.bIqBEAGradient;

                // Repeated after the config fields are reloaded so the units match this config.
                SetUnitAndEcof(m_IqCfg);

                comboBox1.Enabled = true;
                comboBox2.Enabled = true;
                comboBox6.Enabled = true;
                // The display mode persists across items and defaults to the first page only on
                // first use.
                if (comboBox5.SelectedIndex < 0)
                    comboBox5.SelectedIndex = 0;
                // Builds the tab page for the mode and may disable button1 again. The comboBox6
                // handler then pulls from and to up to at least the start.
                comboBox5_SelectedIndexChanged(null, null);
                comboBox6_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// Derives display units and scale factors from the config's unit codes. fE is a
        /// one-element array that each Get call fills with its factor, so each value must be copied
        /// out before the next call overwrites it; swapping the reads would give both factors the
        /// tilt value.
        /// </summary>
        private void SetUnitAndEcof(SysCfgIQ pIqCfg)
        {
            double[] fE=new double[1];
            
            iTimesUnit = m_pFun.FromSpeedGetTimesUnit(pIqCfg.ThisCfg.iIqSpeedUnit);
            // iTimesUnit must be a valid index into iDaysToDHM or this line throws.
            iTimesEcof = m_pFun.iDaysToDHM[iTimesUnit];
            cSpeedUnit = m_pFun.GetSpeedUnit(pIqCfg.ThisCfg.iIqSpeedUnit, pIqCfg.ThisCfg.iIqSettleUnit,
                fE);
            fSpeedEcof = fE[0];
            cTitlUnit = m_pFun.GetTitlUnit(pIqCfg.ThisCfg.iIqClinUnit, fE);
            fTitlEcof = fE[0];
            fHeightEcof = m_pFun.GetHeightEcof(pIqCfg.ThisCfg.IqID);
        }
        /// <summary>
        /// Keeps from and to at least the start period. For example, with from 1 and to 2, choosing
        /// start 3 moves both to 3.
        /// </summary>
        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!comboBox6.Enabled)
                return;
            // The change to comboBox1 raises its handler, which may in turn move comboBox2.
            if (comboBox6.SelectedIndex > comboBox1.SelectedIndex)
                comboBox1.SelectedIndex = comboBox6.SelectedIndex;
            if (comboBox6.SelectedIndex > comboBox2.SelectedIndex)
                comboBox2.SelectedIndex = comboBox6.SelectedIndex;
        }

        /// <summary>
        /// The text box beside the combo is shown only for option indices 5 and up; lower options
        /// hide it but keep its text, which SaveInquireParamaters still converts.
        /// </summary>
        private void comboBox7_SelectedIndexChanged(object sender, EventArgs e)
        {
            textBox3.Visible = false;
            if (comboBox7.SelectedIndex >= 5)
                textBox3.Visible = true;  
        }

        /// <summary>
        /// Keeps from ≥ start and to ≥ from. The assignments re-enter this handler and comboBox2's,
        /// and those stop once the indices agree.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!comboBox1.Enabled)
                return;
            if (comboBox1.SelectedIndex < comboBox6.SelectedIndex)
                comboBox1.SelectedIndex = comboBox6.SelectedIndex;
            if (comboBox1.SelectedIndex > comboBox2.SelectedIndex)
                comboBox2.SelectedIndex = comboBox1.SelectedIndex;
        }
        /// <summary>
        /// Lowers from to the new end. Through comboBox1's handler, from is then raised back to at
        /// least start, and to is pulled up with it. For example, with start 2 and from 3, choosing
        /// to 1 ends at start 2, from 2, to 2.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!comboBox2.Enabled)
                return;
            if (comboBox2.SelectedIndex < comboBox1.SelectedIndex)
                comboBox1.SelectedIndex = comboBox2.SelectedIndex;
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            textBox1.Visible = false;
            if (comboBox3.SelectedIndex >= 5)
                textBox1.Visible = true; 
        }
        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            textBox2.Visible = false;
            if (comboBox4.SelectedIndex >= 5)
                textBox2.Visible = true;   
        }

        /// <summary>
        /// Rebuilds the tab control with one page for display modes 0 to 3 and relabels that page's
        /// check boxes for the item. Some mode and item pairs hide the page and disable the run
        /// button. iBID is the item unless the current building's BuildingID is 4. Items not listed
        /// in a switch keep their previous labels.
        /// </summary>
        private void comboBox5_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iBID = m_iIqID;
            if (IqCurrentBuilding != null)
                if (IqCurrentBuilding.ThisData.BuildingID == 4)
                    iBID = 4;
            tabControl1.TabPages.Clear();
            tabControl1.Visible = true;
            // Re-enabled here so a disable left by an earlier mode is cleared; later cases and the
            // final check may switch it off again.
            button1.Enabled = true;
            switch (comboBox5.SelectedIndex)
            {
                case 0:
                    tabControl1.TabPages.Add(tabPage1);
                    break;
                case 1:
                    tabControl1.TabPages.Add(tabPage2);

                    switch (iBID)
                    {
                        case 4:
                            checkBox4.Text = "基点高差";
                            checkBox5.Text = "本期变化量";
                            checkBox6.Text = "本期变化速度";
                            checkBox11.Text = "累计变化量";
                            checkBox12.Text = "累计变化速度";
                            break;
                        case 10:
                            checkBox4.Text = "观测值";
                            checkBox5.Text = "本期位移量";
                            checkBox6.Text = "本期位移速度";
                            checkBox11.Text = "累计位移量";
                            checkBox12.Text = "累计位移速度";
                            break;
                        case 11:
                            checkBox4.Text = "水平位移观测值";
                            checkBox5.Text = "本期位移量";
                            checkBox6.Text = "本期位移速度";
                            checkBox11.Text = "累计位移量";
                            checkBox12.Text = "累计位移速度";
                            break;
                        case 12:
                            checkBox4.Text = "支撑轴力";
                            checkBox5.Text = "本期变化量";
                            checkBox6.Text = "本期变化速度";
                            checkBox11.Text = "累计变化量";
                            checkBox12.Text = "累计变化速度";
                            break;
                        case 13:
                            checkBox4.Text = "高程";
                            checkBox5.Text = "本期沉降量";
                            checkBox6.Text = "本期沉降速度";
                            checkBox11.Text = "累计沉降量";
                            checkBox12.Text = "累计沉降速度";
                            break;
                        case 14:
                            checkBox4.Text = "深层位移";
                            checkBox5.Text = "本期位移量";
                            checkBox6.Text = "本期位移速度";
                            checkBox11.Text = "深层位移量";
                            checkBox12.Text = "深层位移速度";
                            break;
                        case 15:
                            checkBox4.Text = "水位";
                            checkBox5.Text = "本期变化量";
                            checkBox6.Text = "本期变化速度";
                            checkBox11.Text = "累计变化量";
                            checkBox12.Text = "累计变化速度";
                            break;
                        case 16:
                            checkBox4.Text = "裂缝宽度";
                            checkBox5.Text = "本期变化量";
                            checkBox6.Text = "本期变化速度";
                            checkBox11.Text = "累计变化量";
                            checkBox12.Text = "累计变化速度";
                            break;
                    }
                    break;
                case 2:
                    tabControl1.TabPages.Add(tabPage3);
                    switch (iBID)
                    {
                        case 4:
                            checkBox13.Text = "平均基点高差";
                            checkBox7.Text = "本期变化量";
                            checkBox8.Text = "本期变化速度";
                            checkBox15.Text = "累计变化量";
                            checkBox16.Text = "累计变化速度";
                            break;
                        case 10:
                            checkBox13.Text = "平均观测值";
                            checkBox7.Text = "本期位移量";
                            checkBox8.Text = "本期位移速度";
                            checkBox15.Text = "累计位移量";
                            checkBox16.Text = "累计位移速度";
                            break;
                        case 11:
                            checkBox13.Text = "平均水平位移观测值";
                            checkBox7.Text = "本期位移量";
                            checkBox8.Text = "本期位移速度";
                            checkBox15.Text = "累计位移量";
                            checkBox16.Text = "累计位移速度";
                            break;
                        case 12:
                            checkBox13.Text = "平均支撑轴力";
                            checkBox7.Text = "本期变化量";
                            checkBox8.Text = "本期变化速度";
                            checkBox15.Text = "累计变化量";
                            checkBox16.Text = "累计变化速度";
                            break;
                        case 13:
                            checkBox13.Text = "平均高程";
                            checkBox7.Text = "本期沉降量";
                            checkBox8.Text = "本期沉降速度";
                            checkBox15.Text = "累计沉降量";
                            checkBox16.Text = "累计沉降速度";
                            break;
                        case 14:
                            tabControl1.Visible = false;
                            button1.Enabled = false;
                            checkBox13.Text = "平均深层位移";
                            checkBox7.Text = "本期位移量";
                            checkBox8.Text = "本期位移速度";
                            checkBox15.Text = "深层位移量";
                            checkBox16.Text = "深层位移速度";
                            break;
                        case 15:
                            checkBox13.Text = "平均水位";
                            checkBox7.Text = "本期变化量";
                            checkBox8.Text = "本期变化速度";
                            checkBox15.Text = "累计变化量";
                            checkBox16.Text = "累计变化速度";
                            break;
                        case 16:
                            checkBox13.Text = "平均裂缝宽度";
                            checkBox7.Text = "本期变化量";
                            checkBox8.Text = "本期变化速度";
                            checkBox15.Text = "累计变化量";
                            checkBox16.Text = "累计变化速度";
                            break;
                    }
                    break;
                case 3:
                    tabControl1.TabPages.Add(tabPage4);
                    // Shown again first, because items 10 and 11 hide these two and the hidden
                    // state would otherwise persist into item 13.
                    checkBox10.Visible = true;
                    checkBox18.Visible = true;
                    switch (iBID)
                    {
                        case 4:
                            tabControl1.Visible = false;
                            button1.Enabled = false;
                            break;
                        case 10:
                            tabControl1.Visible = true;
                            checkBox14.Text = "位移差";
                            checkBox9.Text = "本期位移差";
                            checkBox10.Visible = false;
                            checkBox17.Text = "累计位移差";
                            checkBox18.Visible = false;
                            tabControl1.Visible = false;
                            button1.Enabled = false;
                            break;
                        case 11:
                            tabControl1.Visible = true;
                            checkBox14.Text = "水平位移值差";
                            checkBox9.Text = "本期位移差";
                            checkBox10.Visible = false;
                            checkBox17.Text = "累计位移差";
                            checkBox18.Visible = false;
                            break;
                        case 12:
                            tabControl1.Visible = false;
                            button1.Enabled = false;
                            break;
                        case 13:
                            tabControl1.Visible = true;
                            checkBox14.Text = "高差";
                            checkBox9.Text = "本期沉降差";
                            checkBox10.Text = "本期斜率";
                            checkBox17.Text = "累计沉降差";
                            checkBox18.Text = "累计斜率";
                            break;
                        case 14:
                            tabControl1.Visible = false;
                            button1.Enabled = false;
                            break;
                        case 15:
                            tabControl1.Visible = false;
                            button1.Enabled = false;
                            break;
                        case 16:
                            tabControl1.Visible = false;
                            button1.Enabled = false;
                            break;
                    }
                    break;
            }

            // Runs after the switch so its disable overrides any enable above: a selected building
            // without a matching target cannot be queried, and the reason is written to the rich
            // text box.
            if (IqCurrentBuilding != null)
                if (IqTCB == null)
                {
                    this.richTextBox1.Clear();
                    m_pFun.AppendText(richTextBox1, "工程建筑物" + IqCurrentBuildingNode.Text + "没有" + m_pFun.GetABuildingIDName(m_iIqID) + "监测项.");
                    m_pFun.AppendText(richTextBox1, "\n"); 
                    button1.Enabled = false;
                }
        }

        /// <summary>
        /// Opens the display settings dialog on m_IqCfg. On OK, the shared data is marked unsaved,
        /// units are re-derived from m_IqCfg, and the query is rerun when it is allowed.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            TCustomIQTabDisplayForm TIQ = new TCustomIQTabDisplayForm(null, m_IqCfg, 0);
            if (TIQ.ShowDialog() == DialogResult.OK)
            {
                m_cSTPjsData.bSTDataSaved = false;
                SetUnitAndEcof(m_IqCfg);
                if (button1.Enabled)
                    button1_Click(null, null);
            }

            // Needed because a form shown with ShowDialog is not disposed when it closes.
            TIQ.Dispose();
        }

        /// <summary>
        /// Copies every control back into m_IqCfg, turning combo indices into 1-based period
        /// numbers. Convert.ToInt32 throws on empty or non-numeric text, and the fields after the
        /// failing one are then not written.
        /// </summary>
        private void SaveInquireParamaters()
        {
            m_IqCfg.ThisCfg.cIqPointType = comboBox9.SelectedIndex;

            m_IqCfg.ThisCfg.iIqSStart = comboBox6.SelectedIndex + 1;
            m_IqCfg.ThisCfg.iIqNoSStartCase = comboBox7.SelectedIndex;
            m_IqCfg.ThisCfg.iIqNoSStartDays = Convert.ToInt32(textBox3.Text);
            m_IqCfg.ThisCfg.iIqFromTime = comboBox1.SelectedIndex + 1;
            m_IqCfg.ThisCfg.iIqToTime = comboBox2.SelectedIndex + 1;
            m_IqCfg.ThisCfg.iIqNoFromCase = comboBox3.SelectedIndex;
            m_IqCfg.ThisCfg.iIqNoFromDays = Convert.ToInt32(textBox1.Text);
            m_IqCfg.ThisCfg.iIqNoToCase = comboBox4.SelectedIndex;
            m_IqCfg.ThisCfg.iIqNoToDays = Convert.ToInt32(textBox2.Text);

            m_IqCfg.ThisCfg.bIqInquaryAllData = checkBox23.Checked;
            m_IqCfg.ThisCfg.bIqProjectInformation = checkBox19.Checked;
            m_IqCfg.ThisCfg.bIqBuildingInformation = checkBox20.Checked;

            m_IqCfg.ThisCfg.bIqPOnlyInquaryCheckedPoint = checkBox3.Checked;

            m_IqCfg.ThisCfg.bIqPHeignt = checkBox4.Checked;
            m_IqCfg.ThisCfg.bIqPTVolue = checkBox5.Checked;
            m_IqCfg.ThisCfg.bIqPTSpeed = checkBox6.Checked;
            m_IqCfg.ThisCfg.bIqPAVolue = checkBox11.Checked;
            m_IqCfg.ThisCfg.bIqPASpeed = checkBox12.Checked;

            m_IqCfg.ThisCfg.bIqBOnlyUseCheckedPoint = checkBox22.Checked;

            m_IqCfg.ThisCfg.bIqBPHeignt = checkBox13.Checked;
            m_IqCfg.ThisCfg.bIqBPTVolue = checkBox7.Checked;
            m_IqCfg.ThisCfg.bIqBPTSpeed = checkBox8.Checked;
            m_IqCfg.ThisCfg.bIqBPAVolue = checkBox15.Checked;
            m_IqCfg.ThisCfg.bIqBPASpeed = checkBox16.Checked;

            m_IqCfg.ThisCfg.bIqBOnlyInquaryInputedPointPair = checkBox21.Checked;

            m_IqCfg.ThisCfg.bIqBEHeignt = checkBox14.Checked;
            m_IqCfg.ThisCfg.bIqBETVolue = checkBox9.Checked;
            m_IqCfg.ThisCfg.bIqBTGradient = checkBox10.Checked;
            m_IqCfg.ThisCfg.bIqBEAVolue = checkBox17.Checked;
            m_IqCfg.ThisCfg.bIqBEAGradient = checkBox18.Checked;

            // The period fields are finally set from the TimesN of the three stored time records,
            // which replaces the combo-based values written above.
            m_IqCfg.ThisCfg.iIqSStart = TimesSStartTD.ThisTD.TimesN;

            m_IqCfg.ThisCfg.iIqFromTime = TimesFromTD.ThisTD.TimesN;
            m_IqCfg.ThisCfg.iIqToTime = TimesToTD.ThisTD.TimesN;
        }

        #region std
        /// <summary>
        /// Only drops the references; no other cleanup happens here.
        /// </summary>
        private void DeleteBuildingData()
        {
            Pointsstatis = null;
            m_BuildingsPoint = null;
        }
        /// <summary>
        /// Finds, across the project's buildings and layers carrying item iID, the first and last
        /// period dates, and leaves them in FirstDate and LastDate. Buildings with BuildingID 0
        /// also count for item 13. When no match has periods, both arrays end up all zero.
        /// </summary>
        private void GetProjectsFirstAndLastDate(TSTProject PJ, int iID)
        {
            double CTimeValue, BTimeValue, DTimeValue;
            int i;
            // Running results are kept in locals because each GetBuildingsFirstAndLastDate call
            // overwrites FirstDate and LastDate.
            int[] iD=new int[5]; 
            int[] iT=new int[5];

            iD[0] = 0;
            // Starting bounds for the comparisons: a building's dates replace them only when
            // TwoDoublesCmp, with tolerance 0.5, reports the building's value as earlier than
            // BTimeValue or later than DTimeValue.
            BTimeValue = 300109200000.1;
            DTimeValue = 100109200000.2;
            for (Building B1 = PJ.BNext; B1 != null; B1 = B1.BNext)
            {
                // A matching building is taken as a whole; its layers are searched only when the
                // building itself does not match.
                if (B1.ThisData.BuildingID == iID || (B1.ThisData.BuildingID == 0 && iID == 13))
                {
                    GetBuildingsFirstAndLastDate(B1);
                    // Buildings without periods are skipped, as their FirstDate[0] is zero.
                    if (FirstDate[0] != 0)
                    {
                        CTimeValue = m_pFun.GetymdhmDouble(FirstDate);
                        if (m_pFun.TwoDoublesCmp(CTimeValue, BTimeValue, 0.5) < 0)
                        {
                            BTimeValue = CTimeValue;
                            for (i = 0; i < 5; i++) iD[i] = FirstDate[i];
                        }
                        CTimeValue = m_pFun.GetymdhmDouble(LastDate);
                        if (m_pFun.TwoDoublesCmp(CTimeValue, DTimeValue, 0.5) > 0)
                        {
                            DTimeValue = CTimeValue;
                            for (i = 0; i < 5; i++) iT[i] = LastDate[i];
                        }
                    }
                }
                else
                {
                    for (Building B2 = B1.NextLayers; B2 != null; B2 = B2.BNext)
                    {
                        if (B2.ThisData.BuildingID == iID)
                        {
                            GetBuildingsFirstAndLastDate(B2);
                            if (FirstDate[0] != 0)
                            {
                                CTimeValue = m_pFun.GetymdhmDouble(FirstDate);
                                if (m_pFun.TwoDoublesCmp(CTimeValue, BTimeValue, 0.5) < 0)
                                {
                                    BTimeValue = CTimeValue;
                                    for (i = 0; i < 5; i++) iD[i] = FirstDate[i];
                                }
                                CTimeValue = m_pFun.GetymdhmDouble(LastDate);
                                if (m_pFun.TwoDoublesCmp(CTimeValue, DTimeValue, 0.5) > 0)
                                {
                                    DTimeValue = CTimeValue;
                                    for (i = 0; i < 5; i++) iT[i] = LastDate[i];
                                }
                            }
                        }
                    }
                }
            }

            // Written back only at the end, since FirstDate and LastDate served as scratch during
            // the loop.
            for (i = 0; i < 5; i++)
            {
                FirstDate[i] = iD[i];
                LastDate[i] = iT[i];
            }
        }
        /// <summary>
        /// Reads a building's period list into FirstDate and LastDate: the node after the head
        /// gives the first date, and the head's own record gives the last. With an empty list, only
        /// element 0 of each array is zeroed, and the other elements keep older values, so callers
        /// test element 0 alone.
        /// </summary>
        private void GetBuildingsFirstAndLastDate(Building B)
        {
            if (B.BuildingTimesDate.Next == null)
            {
                FirstDate[0] = 0;
                LastDate[0] = 0;
            }
            else
            {
                FirstDate[0] = B.BuildingTimesDate.Next.ThisTD.Year;
                FirstDate[1] = B.BuildingTimesDate.Next.ThisTD.Month;
                FirstDate[2] = B.BuildingTimesDate.Next.ThisTD.Day;
                FirstDate[3] = B.BuildingTimesDate.Next.ThisTD.cHour;
                FirstDate[4] = B.BuildingTimesDate.Next.ThisTD.cMinute;
                LastDate[0] =  B.BuildingTimesDate.ThisTD.Year;
                LastDate[1] =  B.BuildingTimesDate.ThisTD.Month;
                LastDate[2] =  B.BuildingTimesDate.ThisTD.Day;
                LastDate[3] =  B.BuildingTimesDate.ThisTD.cHour;
                LastDate[4] =  B.BuildingTimesDate.ThisTD.cMinute;
            }
        }
        #endregion
    }
}
