/*
 * Lets the user pick report options for the monitored object currently selected in the shared tree
 * state held by m_CoMsg, and writes title, note, date, unit, page and signature text into Excel
 * worksheets. Each repaint runs ReportTablesForm_Paint, which reloads only when the target node
 * changes: it fetches the object's report configuration into m_RpCfg and calls
 * SetReportParamaters. That method fills the period and table-type lists and then calls
 * comboBoxTableType_SelectedIndexChanged, which copies the chosen table's saved settings into the
 * controls and hides or disables options by data type and table index. The AddTabel helpers take a
 * worksheet and cell addresses and write the current control values there. Closing the form
 * disposes the data set and shuts down Excel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Data.OleDb;

using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Excel application handle. ReportTablesForm_FormClosing passes it to QuitExcel and stores
        /// the result back in this field.
        /// </summary>
        Excel.Application m_Excel = null;
        Excel.Workbook m_ExcelBook = null;
        Excel.Worksheet m_TabsSheet = null;
        Excel.Workbook m_XLTTabsBook = null;
        Excel.Worksheet m_XLTTabsSheet = null;

        /// <summary>
        /// Shared helper object. Control layout, combo filling, configuration lookup, unit lookup
        /// and Excel shutdown all go through it.
        /// </summary>
        TFunctions m_pFun = new TFunctions();

        /// <summary>
        /// Report configuration for the current target, replaced in the paint handler whenever the
        /// target changes. ThisCfg holds the clamped period indexes and an m_RpTables entry for
        /// each table-type list position.
        /// </summary>
        public SysCfgRP m_RpCfg = null;

        /// <summary>
        /// Tree node last used as the report target. The paint handler compares it with a freshly
        /// computed node to decide whether to reload everything.
        /// </summary>
        TreeNode m_RpTCBNode = null;
        Building m_RpTCB = null;
        Building m_RpCurrentBuilding = null;                    //当前选中的建筑物
        SettlementPoints m_RpCurrentPoint = null;              //当前选中的测点;
        /// <summary>
        /// One-element arrays passed to GetSpeedUnit and GetTitlUnit in SetUnitAndEcof. Because
        /// arrays are passed by reference, those calls can write a value back into element 0.
        /// </summary>
        double[] m_fSpeedEcof = new double[1];
        double[] m_fTitlEcof = new double[1];

        bool m_bAddedPoint = false;
        int m_iRepaired = 0;
        /// <summary>
        /// Both slots are filled with new objects in the constructor, so neither is null after
        /// construction.
        /// </summary>
        PointsDataDetail[] m_pDetailRES = new PointsDataDetail[2];
        /// <summary>
        /// Fixed label texts. The second differs from the first only by the surrounding
        /// parentheses.
        /// </summary>
        string m_sRepair = "修复";
        string m_sRepairKH = "(修复)";
        string m_cAdded = "增补";
        string m_sFileNameOfMap = "";

        System.Drawing.Bitmap m_Bitmap = null;
        bool m_bProgramMap = true;
        bool m_bCanInsertMap = true;

        /// <summary>
        /// Stores the shared message, system config and project data in fields. Every paint reads
        /// the current selection from the message object, and button4_Click marks the project data
        /// unsaved.
        /// </summary>
        public ReportTablesForm(TCommonMessage CoMsg, SysConfig cfg, TSettlementData cSTPjsData)
        {
            // Must run before the panel4 subscription and the control setup below, since it
            // creates those controls.
            InitializeComponent();
            // Mono paints no form covered by its controls, so the top panel's paint runs the form's.
            panel4.Paint += ReportTablesForm_Paint;

            m_CoMsg = CoMsg;
            m_cfg = cfg;
            m_cSTPjsData = cSTPjsData;

            // Fills both detail slots so later code can use either entry without a null check.
            m_pDetailRES[0] = new PointsDataDetail();
            m_pDetailRES[1] = new PointsDataDetail();

            // Clears the page-progress label that AddTabelPages rewrites during export.
            label11.Text = "";

            // Loads the unit-name list from a text file, with a default name. CmBoxUnit_Leave
            // saves new entries back to the same file name.
            m_pFun.SetUnitName(CmBoxUnit, "ST10UnitName.txt", "示例测绘单位");

            // Positions the option controls once, after they exist.
            AdjustNoteBoxDis();
        }
        //调整报表选项控件位置
        private void AdjustNoteBoxDis()
        {
            // Each call places its second control relative to the first. Calls are ordered so an
            // anchor is placed before it anchors another control, for example CmBoxTabS, then
            // label4, then CmBoxTabE.
            m_pFun.AdjustToLabel(label7, CmBoxSS);
            m_pFun.AdjustToLabel(label6, CmBoxTabS);
            m_pFun.AdjustToLabel(CmBoxTabS, label4);
            m_pFun.AdjustToLabel(label4, CmBoxTabE);

            // button4 and CmBoxTabE both take label4 as their anchor.
            m_pFun.AdjustToLabel(label4, button4);

            m_pFun.AdjustToLabel(CmBoxTabE, label1);
            m_pFun.AdjustToLabel(label201, comboBoxTableType);
            m_pFun.AdjustToLabel(label201, comboBoxDataType);
            m_pFun.AdjustToLabel(label8, TableName);
            m_pFun.AdjustToLabel(checkBoxAddMap, textBoxMapName);
            m_pFun.AdjustToLabel(checkBoxPages, comboBoxPage);
            m_pFun.AdjustToLabel(label9, textBoxPage);
            m_pFun.AdjustToLabel(ChBoxTabUnit, CmBoxUnit);
            m_pFun.AdjustToLabel(label10, textBoxUnit);
            // textBoxLeft is anchored on ChBoxTabUnit, the same anchor as CmBoxUnit.
            m_pFun.AdjustToLabel(ChBoxTabUnit, textBoxLeft);

            m_pFun.AdjustToLabel(checkBoxLeft, comboBoxLeft);
            m_pFun.AdjustToLabel(checkBoxMiddle, comboBoxMiddle);
            m_pFun.AdjustToLabel(checkBoxRight, comboBoxRight);
        }

        /// <summary>
        /// Runs on every repaint, so it does real work only when the target changes. That happens
        /// when the computed target node differs from m_RpTCBNode, or when a different
        /// deep-displacement point is selected.
        /// </summary>
        public void ReportTablesForm_Paint(object sender, PaintEventArgs e)
        {
            // The report target node is derived from the current building node and building layer
            // node.
            TreeNode rpTCBNode = m_pFun.GetTCBNode(m_CoMsg.CurrentBuildingNode, m_CoMsg.CurrentBuildingLayerNode);
            bool bSetPointType = false;

            // A point change forces a reload only for deep-displacement points, since those
            // reports are built per point. Selecting other kinds of point leaves the form as it
            // is.
            if (m_CoMsg.CurrentPointNode != null && m_RpCurrentPointNode != m_CoMsg.CurrentPointNode)
            {
                SettlementPoints sPoint = (SettlementPoints)m_CoMsg.CurrentPointNode.Tag;
                if (sPoint.ThisData.PointsID == (int)DataType.DeepDisplacement)
                    bSetPointType = true;
            }

            // Groups and buttons are disabled first. Every early return below then leaves them
            // disabled, and only the full success path at the end enables them again.
            if (bSetPointType || m_RpTCBNode != rpTCBNode)
            {
                groupBox4.Enabled = false;
                groupBox3.Enabled = false;
                button1.Enabled = false;
                button2.Enabled = false;

                // The node is stored before the null check, so later paints with the same null
                // node do not retry the reload.
                m_RpTCBNode = rpTCBNode;
                if (m_RpTCBNode == null)
                    return;

                m_RpTCB = (Building)(m_RpTCBNode.Tag);


                // Takes a snapshot of the current selection. Titles and sign names are built from
                // these fields, not from whatever is selected later.
                m_RpCurrentProjectNode = m_CoMsg.CurrentProjectNode;
                m_RpCurrentBuildingNode = m_CoMsg.CurrentBuildingNode;
                m_RpCurrentBuildingLayerNode = m_CoMsg.CurrentBuildingLayerNode;
                m_RpCurrentPointNode = m_CoMsg.CurrentPointNode;
                m_RpCurrentBuilding = m_CoMsg.CurrentBuilding;
                

                label3.Text = m_pFun.GetABuildingIDName(m_RpTCB.ThisData.BuildingID);
                // A deep-displacement target needs a selected point. Without one the method shows
                // a red prompt and stops, leaving the controls disabled.
                if (m_RpTCB.ThisData.BuildingID == (int)DataType.DeepDisplacement && m_RpCurrentPointNode == null)
                {
                    LabeTimes.Text = "请选择测点.";
                    LabeTimes.BackColor = Color.Red;
                    return;
                }

                m_CurrentPBLName = m_pFun.GetFullName(m_RpCurrentProjectNode, m_RpCurrentBuildingNode, m_RpTCBNode, false);
                this.Text = ("报表:" + m_CurrentPBLName);
                label5.Text = ("报表对象:" + m_CurrentPBLName);

                if (m_RpTCB.ThisData.BuildingID == (int)DataType.DeepDisplacement)
                {
                    // For deep displacement, the report name also carries the point's node text.
                    m_CurrentPBLName = m_CurrentPBLName + "-" + m_RpCurrentPointNode.Text;
                    m_RpCurrentPoint = (SettlementPoints)(m_RpCurrentPointNode.Tag);
                    // A point with no PNext has no observation data, so the reload stops here.
                    if (m_RpCurrentPoint.PNext == null)
                    {
                        LabeTimes.Text = m_RpCurrentPointNode.Text + " 无观测数据.";
                        LabeTimes.BackColor = Color.Red;
                        return;
                    }
                }

                // TimesN of 1 or less counts as no data. For example, TimesN = 1 gives 1 - 1 = 0 <
                // 1, so the red message is shown and the controls stay disabled.
                if (m_RpTCB.BuildingTimesDate.ThisTD.TimesN - 1 < 1)
                {
                    LabeTimes.Text = m_RpTCBNode.Text + " 无观测数据.";
                    LabeTimes.BackColor = Color.Red;
                }
                else
                {
                    LabeTimes.BackColor = groupBox3.BackColor;
                    // The configuration must be loaded before SetReportParamaters, which reads and
                    // clamps its fields. It is looked up by the building ID and point type.
                    m_RpCfg = m_pFun.GetRpSysConfig(m_cfg, m_RpTCB.ThisData.BuildingID, m_pFun.GetBuildingsPointType(m_RpTCB));
                    SetReportParamaters();

                    groupBox4.Enabled = true;
                    groupBox3.Enabled = true;
                    button1.Enabled = true;
                    button2.Enabled = true;
                }
            }
        }

        //重新设置工程设置参数
        private void SetReportParamaters()
        {
            // The table-date checkbox text is rebuilt with today's date each time the parameters
            // are reset.
            DateTime blueDate = DateTime.Now;
            ChBoxTabTime.Text = ("制表日期:" + blueDate.Date.ToLongDateString());

            // All three period lists are emptied before refilling, so counts taken below reflect
            // only the new target.
            CmBoxTabS.Items.Clear();
            CmBoxTabE.Items.Clear();
            CmBoxSS.Items.Clear();

            if (m_RpTCB.ThisData.BuildingID == (int)DataType.DeepDisplacement)
            {
                // Deep-displacement periods come from the selected point. All other types take
                // them from the building's observation times, and the number of periods shown is
                // the item count of CmBoxTabE.
                m_pFun.AddTimesDatesToComboBox50(m_RpCurrentPoint, CmBoxTabS, CmBoxTabE, CmBoxSS);
                LabeTimes.Text = m_RpCurrentPointNode.Text + " 共观测 " + CmBoxTabE.Items.Count.ToString() + " 期数据.";
            }
            else
            {
                m_pFun.AddTimesDatesToComboBox(m_RpTCB.BuildingTimesDate, CmBoxTabS, CmBoxTabE);
                // The start-of-calculation list is filled from the same times, with no paired end
                // box.
                m_pFun.AddTimesDatesToComboBox(m_RpTCB.BuildingTimesDate, CmBoxSS, null);
                LabeTimes.Text = m_RpTCBNode.Text + " 共观测 " + CmBoxTabE.Items.Count.ToString() + " 期数据.";
            }

            // A saved end period outside 1..count falls back to the last period. With 10 items and
            // a saved value of 12, the value becomes 10 and the selected index becomes 9.
            if (m_RpCfg.ThisCfg.m_iRpToTime < 1 || m_RpCfg.ThisCfg.m_iRpToTime > CmBoxTabE.Items.Count)
                m_RpCfg.ThisCfg.m_iRpToTime = CmBoxTabE.Items.Count;
            CmBoxTabE.SelectedIndex = m_RpCfg.ThisCfg.m_iRpToTime - 1;

            // A saved start period or calculation start outside the list range falls back to the
            // first period, index 0.
            if (m_RpCfg.ThisCfg.m_iRpFromTime < 1 || m_RpCfg.ThisCfg.m_iRpFromTime > CmBoxTabS.Items.Count)
                m_RpCfg.ThisCfg.m_iRpFromTime = 1;
            CmBoxTabS.SelectedIndex = m_RpCfg.ThisCfg.m_iRpFromTime - 1;

            if (m_RpCfg.ThisCfg.m_iRpSStart < 1 || m_RpCfg.ThisCfg.m_iRpSStart > CmBoxSS.Items.Count)
                m_RpCfg.ThisCfg.m_iRpSStart = 1;
            CmBoxSS.SelectedIndex = m_RpCfg.ThisCfg.m_iRpSStart - 1;

            // Units and coefficients are refreshed here because a new target brings a new
            // configuration.
            SetUnitAndEcof();

            // Sets label7 and refills the table-type list for each data type. The position of each
            // entry in that list is the index used for m_RpTables and for the switches in
            // comboBoxTableType_SelectedIndexChanged.
            switch (m_RpTCB.ThisData.BuildingID)
            {
                //沉降
                case (int)DataType.Settlement:
                case (int)DataType.WorkBasePoint:
                case (int)DataType.BaseHeightDiff:
                case (int)DataType.SettlementLayer:
                    label7.Text = "沉降计算开始期:";

                    comboBoxTableType.Items.Clear();
                    comboBoxTableType.Items.Add(" 1:高程成果表");
                    comboBoxTableType.Items.Add(" 2:沉降监测成果表(无略图)");
                    comboBoxTableType.Items.Add(" 3:沉降点高程成果表");
                    comboBoxTableType.Items.Add(" 4:沉降数据汇总表");
                    comboBoxTableType.Items.Add(" 5:沉降观测报告");
                    comboBoxTableType.Items.Add(" 6:沉降监测成果表(含略图)");
                    comboBoxTableType.Items.Add(" 7:沉降监测成果表(含略图-附沉降量)");
                    comboBoxTableType.Items.Add(" 8:沉降观测表");
                    comboBoxTableType.Items.Add(" 9:沉降观测记录C4-4");
                    comboBoxTableType.Items.Add("10:建筑物沉降观测记录TJ37");
                    comboBoxTableType.Items.Add("11:综合分析表");
                    comboBoxTableType.Items.Add("12:沉降观测记录表");
                    comboBoxTableType.Items.Add("13:建筑物沉降观测记录NJ");
                    comboBoxTableType.Items.Add("14:建筑物沉降观测记录NJ(无略图)");
                    comboBoxTableType.Items.Add("15:沉降观测成果表NF");
                    comboBoxTableType.Items.Add("16:竖向位移监测日报表");
                    comboBoxTableType.Items.Add("17:竖向位移监测日报表(图)");
                    comboBoxTableType.Items.Add("18:建筑物沉降观测成果表JS");
                    comboBoxTableType.Items.Add("19:沉降监测数据表");
                    comboBoxTableType.Items.Add("20:沉降观测记录表2");
                    comboBoxTableType.Items.Add("21:沉降观测成果表");

                    comboBoxDataType.Items.Clear();
                    // The two note texts state opposite sign conventions. A table's m_iRpNote
                    // picks which one is used.
                    comboBoxDataType.Items.Add("注：表中沉降数据正号（已省略）为下沉，负号为上隆。");
                    comboBoxDataType.Items.Add("注：表中沉降数据正号（已省略）为上隆，负号为下沉。");

                    break;
                //位移
                case (int)DataType.HorzDisplacement:
                    label7.Text = "位移计算开始期:";

                    // For distance points the list skips tables 3 and 4. List index 2 is therefore
                    // table " 5:", and the index no longer equals the displayed number minus one.
                    if (m_pFun.GetBuildingsPointType(m_RpTCB) == (int)MonitoringPoint.DistancePoint)
                    {
                        comboBoxTableType.Items.Clear();
                        comboBoxTableType.Items.Add(" 1:水平位移观测成果表");
                        comboBoxTableType.Items.Add(" 2:水平位移观测记录");
                        comboBoxTableType.Items.Add(" 5:水平位移和竖向位移监测日报表");
                        comboBoxTableType.Items.Add(" 6:水平位移和竖向位移监测日报表(图)");
                        comboBoxTableType.Items.Add(" 7:水平位移观测成果表2");

                        comboBoxDataType.Items.Clear();
                        comboBoxDataType.Items.Add("注:水平位移正号(已省略)表示向建筑物/基坑内位移，负号(-)表示向外位移。");
                        comboBoxDataType.Items.Add("注:水平位移正号(已省略)表示向建筑物/基坑外位移，负号(-)表示向内位移。");
                    }
                    else
                    {
                        // In this branch comboBoxDataType is not refilled, and the selection
                        // handler disables bRpNote for it.
                        comboBoxTableType.Items.Clear();
                        comboBoxTableType.Items.Add(" 1:水平位移观测成果表");
                        comboBoxTableType.Items.Add(" 2:水平位移观测记录");
                        comboBoxTableType.Items.Add(" 3:水平位移坐标观测成果表");
                        comboBoxTableType.Items.Add(" 4:水平位移坐标观测记录");
                        comboBoxTableType.Items.Add(" 5:水平位移和竖向位移监测日报表");
                        comboBoxTableType.Items.Add(" 6:水平位移和竖向位移监测日报表(图)");
                        comboBoxTableType.Items.Add(" 7:水平位移观测成果表2");
                    }
                    break;
                //轴力

                case (int)DataType.AxialForce:
                    label7.Text = "轴力计算开始期:";

                    comboBoxTableType.Items.Clear();
                    comboBoxTableType.Items.Add(" 1:支撑轴力监测成果表");
                    comboBoxTableType.Items.Add(" 2:支撑轴力监测日报表");
                    comboBoxTableType.Items.Add(" 3:支撑轴力监测日报表(图)");

                    comboBoxDataType.Items.Clear();
                    comboBoxDataType.Items.Add("注:轴力正值（已省略）为支撑受拉，负值为支撑受压。");
                    comboBoxDataType.Items.Add("注:轴力正值（已省略）为支撑受压，负值为支撑受拉。");
                    break;

                //测斜
                case (int)DataType.DeepDisplacement:
                    label7.Text = "位移计算开始期:";

                    comboBoxTableType.Items.Clear();
                    comboBoxTableType.Items.Add(" 1:倾斜观测成果表");
                    comboBoxTableType.Items.Add(" 2:倾斜观测记录表");
                    comboBoxTableType.Items.Add(" 3:深层水平位移监测日报表");

                    comboBoxDataType.Items.Clear();
                    comboBoxDataType.Items.Add("注：表中位移变化量正号（已省略）为偏向建筑物/基坑内侧，负号为偏向基坑外侧。");
                    comboBoxDataType.Items.Add("注：表中位移变化量正号（已省略）为偏向建筑物/基坑外侧，负号为偏向基坑内侧。");

                    break;
                //水位
                case (int)DataType.WaterLevel:
                    label7.Text = "水位计算开始期:";

                    comboBoxTableType.Items.Clear();
                    comboBoxTableType.Items.Add(" 1:变形监测水位观测记录");
                    comboBoxTableType.Items.Add(" 2:水位观测记录");
                    comboBoxTableType.Items.Add(" 3:地下水位监测日报表");
                    comboBoxTableType.Items.Add(" 4:地下水位监测日报表(图)");
                    comboBoxTableType.Items.Add(" 5:水位观测成果表");

                    comboBoxDataType.Items.Clear();
                    comboBoxDataType.Items.Add("注:水位变化正号(已省略)表示水位下降，负号表示水位上升。");
                    comboBoxDataType.Items.Add("注:水位变化正号(已省略)表示水位上升，负号表示水位下降。");

                    break;
                //裂缝
                case (int)DataType.Crackmeter:
                    label7.Text = "裂缝计算开始期:";

                    comboBoxTableType.Items.Clear();
                    comboBoxTableType.Items.Add(" 1:变形监测裂缝观测");
                    comboBoxTableType.Items.Add(" 2:裂缝观测记录BJ");
                    comboBoxTableType.Items.Add(" 3:裂缝观测记录SH");
                    comboBoxTableType.Items.Add(" 4:裂缝监测日报表");
                    comboBoxTableType.Items.Add(" 5:裂缝观测成果表");

                    comboBoxDataType.Items.Clear();
                    comboBoxDataType.Items.Add("注:裂缝宽度变化正号（已省略）为裂缝变宽，负号为裂缝变窄。");
                    comboBoxDataType.Items.Add("注:裂缝宽度变化正号（已省略）为裂缝变窄，负号为裂缝变宽。");
                    break;
            }
            //设置报表类型
            if (m_RpCfg.ThisCfg.m_iRpCurrentTable < 1 || m_RpCfg.ThisCfg.m_iRpCurrentTable > comboBoxTableType.Items.Count)
                m_RpCfg.ThisCfg.m_iRpCurrentTable = 1;
            // A saved table index outside the list falls back to 1. The handler is also called
            // directly so the controls follow the configuration even when no selection event is
            // raised.
            comboBoxTableType.SelectedIndex = m_RpCfg.ThisCfg.m_iRpCurrentTable - 1;
            comboBoxTableType_SelectedIndexChanged(null, null);
        }


        //窗口关闭时释放数据集并退出Excel
        private void ReportTablesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposes the data set, then quits Excel. The handle returned by QuitExcel replaces
            // m_Excel.
            RP_dataSet.Dispose();

            m_Excel = m_pFun.QuitExcel(m_Excel);
        }

        //--------------------------------------------------------------------
        //  控制报表显示
        //--------------------------------------------------------------------
        private void comboBoxTableType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // iCurrent indexes m_RpTables, so every table type keeps its own saved options. The
            // list order built in SetReportParamaters must match that array.
            int iCurrent = comboBoxTableType.SelectedIndex;
            bRpNote.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpNote;
            comboBoxDataType.SelectedIndex = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_iRpNote;

            TableName.Text = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_sRpTableName;
            ChBoxAddP.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpTableNameAddP;
            checkBoxAddBP.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpTableNameAddBP;

            checkBoxAddMap.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpAddMap;
            textBoxMapName.Text = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_sRpMapName;

            // m_bRpHaveMap controls whether the map checkbox, the map name box and button3 are
            // shown at all.
            checkBoxAddMap.Visible = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpHaveMap;
            textBoxMapName.Visible = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpHaveMap;
            button3.Visible = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpHaveMap;

            checkBoxPages.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpTablePageNum;
            comboBoxPage.SelectedIndex = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_iRpPosition;
            textBoxPage.Text = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_sRpTablePageName;

            ChBoxTabUnit.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpViewUnit;
            // The saved unit index is applied only when it lies inside the current unit list.
            // Otherwise the previous selection is kept.
            if (m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_iRpCurrentUnitName > -1 &&
                        m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_iRpCurrentUnitName < CmBoxUnit.Items.Count)
                CmBoxUnit.SelectedIndex = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_iRpCurrentUnitName;
            textBoxUnit.Text = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_sRpViewUnitName;

            ChBoxLeft.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpTableLeft;
            textBoxLeft.Text = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_sRpTableLeftName;
            checkBoxLeft.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bAutoSignLeft;
            comboBoxLeft.SelectedIndex = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_iAutoSignLeft;

            ChBoxMiddle.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpTableMiddle;
            textBoxMiddle.Text = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_sRpTableMiddleName;
            checkBoxMiddle.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bAutoSignMiddle;
            comboBoxMiddle.SelectedIndex = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_iAutoSignMiddle;

            ChBoxRight.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpTableRight;
            textBoxRight.Text = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_sRpTableRightName;
            checkBoxRight.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bAutoSignRight;
            comboBoxRight.SelectedIndex = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_iAutoSignRight;

            ChBoxAddBName.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpAddBuildingName;
            ChBoxTabTime.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpTime;
            checkBoxAllPoint.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bRpForAllPoints;
            checkBoxAllErrors.Checked = m_RpCfg.ThisCfg.m_RpTables[iCurrent].m_bCheckBoxAllErrors;

            // Resets shared controls to enabled and visible before the per-type switches below
            // hide or disable some of them.
            bRpNote.Enabled = true;
            ChBoxTabTime.Visible = true;
            checkBoxAllPoint.Visible = true;
            checkBoxAllErrors.Visible = true;
            ChBoxMiddle.Enabled = true;
            ChBoxRight.Enabled = true;

            int bID = m_RpTCB.ThisData.BuildingID;

            //水平位移
            if (bID == (int)DataType.HorzDisplacement)
            {
                // Horizontal displacement never shows the all-errors option. The case numbers are
                // list indexes: for distance points index 2 is table " 5:".
                checkBoxAllErrors.Visible = false;
                if (m_pFun.GetBuildingsPointType(m_RpTCB) == (int)MonitoringPoint.DistancePoint)
                {
                    switch (iCurrent)
                    {
                        case 0:
                            ChBoxMiddle.Enabled = false;
                            break;
                        case 1:
                            ChBoxMiddle.Enabled = false;
                            break;
                        case 2:
                            ChBoxTabTime.Visible = false;
                            break;
                        case 3:
                            ChBoxTabTime.Visible = false;
                            break;
                        case 4:
                            ChBoxTabTime.Visible = false;
                            break;
                    }
                }
                else
                {
                    // Coordinate-type horizontal displacement disables the note option entirely.
                    bRpNote.Enabled = false;

                    switch (iCurrent)
                    {
                        case 0:
                            ChBoxMiddle.Enabled = false;
                            break;
                        case 1:
                            ChBoxMiddle.Enabled = false;
                            break;
                        case 2:
                            ChBoxTabTime.Visible = false;
                            break;
                        case 3:
                            ChBoxMiddle.Enabled = false;
                            break;
                        case 4:
                            ChBoxTabTime.Visible = false;
                            break;
                        case 5:
                            ChBoxTabTime.Visible = false;
                            break;
                        case 6:
                            ChBoxTabTime.Visible = false;
                            break;
                    }
                }
            }
            //轴力
            else if (bID == (int)DataType.AxialForce)
            {
                // Axial force hides all-errors. Indexes 1 and 2 are the daily reports, which hide
                // the date option.
                checkBoxAllErrors.Visible = false;
                switch (iCurrent)
                {
                    case 0:
                        break;
                    case 1:
                        ChBoxTabTime.Visible = false;
                        break;
                    case 2:
                        ChBoxTabTime.Visible = false;
                        break;
                    case 3:
                        ChBoxTabTime.Visible = false;
                        break;
                }
            }
            //沉降
            else if (bID == (int)DataType.Settlement || bID == (int)DataType.WorkBasePoint ||
                            bID == (int)DataType.BaseHeightDiff || bID == (int)DataType.SettlementLayer)
            {
                // Settlement types always use the first note text, and the note list is locked.
                comboBoxDataType.SelectedIndex = 0;
                comboBoxDataType.Enabled = false;
                switch (iCurrent)
                {
                    case 4:
                        // Index 4 is the settlement report, which is generated from the main menu.
                        // The selection moves to index 5 (table 6), while the rest of this call
                        // still applies the index-4 settings.
                        MessageBox.Show("生成沉降观测报告见主菜单[查询/报表]/[变形分析报告]");
                        comboBoxTableType.SelectedIndex = 5;
                        break;
                    // Index 10 (table 11) is the only settlement table that shows the all-errors
                    // option.
                    case 10:
                        checkBoxAllErrors.Visible = true;
                        break;
                    case 7:
                    case 9: //沉降观测记录C4-4
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 18:
                    case 20:
                        ChBoxTabTime.Visible = false;
                        checkBoxAllErrors.Visible = false;
                        break;
                    // Index 17 (table 18) also disables the middle and right signature options.
                    case 17:
                        ChBoxTabTime.Visible = false;
                        checkBoxAllErrors.Visible = false;
                        ChBoxMiddle.Enabled = false;
                        ChBoxRight.Enabled = false;
                        break;
                    default:
                        ChBoxTabTime.Visible = true;
                        checkBoxAllErrors.Visible = false;
                        break;
                }
            }
            else if (bID == (int)DataType.DeepDisplacement)
            {
                // Deep-displacement reports are per point, so the all-points option is hidden.
                checkBoxAllPoint.Visible = false;
                checkBoxAllErrors.Visible = false;

                switch (iCurrent)
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        ChBoxTabTime.Visible = false;
                        break;
                }
            }
            else if (bID == (int)DataType.WaterLevel)
            {
                checkBoxAllErrors.Visible = false;
                switch (iCurrent)
                {
                    case 0:
                        ChBoxMiddle.Enabled = false;
                        break;
                    case 1:
                        ChBoxMiddle.Enabled = false;
                        break;
                    case 2:
                    case 3:
                    case 4:
                        ChBoxTabTime.Visible = false;
                        break;
                }
            }
            else if (bID == (int)DataType.Crackmeter)
            {
                checkBoxAllErrors.Visible = false;
                switch (iCurrent)
                {
                    case 0:
                        ChBoxMiddle.Enabled = false;
                        break;
                    case 1:
                        ChBoxMiddle.Enabled = false;
                        break;
                    case 2:
                        ChBoxMiddle.Enabled = false;
                        break;
                    case 3:
                    case 4:
                        ChBoxTabTime.Visible = false;
                        break;
                }
            }

            // The checkbox handlers are called directly so dependent controls follow the values
            // just loaded, even where no check state changed.
            bRpNote_CheckedChanged(null, null);
            checkBoxPages_CheckedChanged(null, null);
            ChBoxTabUnit_CheckedChanged(null, null);
            ChBoxLeft_CheckedChanged(null, null);
            ChBoxMiddle_CheckedChanged(null, null);
            ChBoxRight_CheckedChanged(null, null);
            checkBoxAddMap_CheckedChanged(null, null);
        }

        //编辑测量单位
        private void CmBoxUnit_Leave(object sender, EventArgs e)
        {
            // A trimmed, non-empty name not already in the list is appended, and the whole list is
            // saved to the same file the constructor reads.
            string strHave = CmBoxUnit.Text.Trim();
            if (!String.IsNullOrEmpty(strHave))
                if (CmBoxUnit.Items.IndexOf(CmBoxUnit.Text) < 0)
                {
                    CmBoxUnit.Items.Add(strHave);
                    m_pFun.SaveUnitName(CmBoxUnit, "ST10UnitName.txt");
                }
        }


        private void panel5_MouseEnter(object sender, EventArgs e)
        {
            // Moving the mouse over panel5 moves focus to button2, so a control being edited, such
            // as CmBoxUnit, loses focus.
            button2.Focus();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // The dialog receives m_RpCfg. On OK the project data is marked unsaved and the units
            // are recomputed from the possibly changed configuration. The dialog is disposed in
            // both cases.
            TCustomIQTabDisplayForm pForm = new TCustomIQTabDisplayForm(m_RpCfg, null, 1);
            if (pForm.ShowDialog() == DialogResult.OK)
            {
                m_cSTPjsData.bSTDataSaved = false;
                SetUnitAndEcof();
            }
            pForm.Dispose();
        }

        private void SetUnitAndEcof()
        {
            // Reads the unit indexes from the configuration and stores the unit strings in
            // m_cSpeedUnit and m_cTitlUnit. The coefficients go through the one-element arrays.
            m_cSpeedUnit = m_pFun.GetSpeedUnit(m_RpCfg.ThisCfg.m_iRpSpeedUnit, m_RpCfg.ThisCfg.m_iRpSettleUnit, m_fSpeedEcof);
            m_cTitlUnit = m_pFun.GetTitlUnit(m_RpCfg.ThisCfg.m_iRpClinUnit, m_fTitlEcof);
        }


        private void AddTabelPages(Excel.Worksheet Sheet, string sNum, string sTotal, string pLeft, string pRight)
        {
            // The progress label is updated on every call, even when page numbers are off. Refresh
            // repaints it at once during a long export. With sNum "2" and sTotal "5" the label
            // reads "第2页 共5页", and the cell gets the textBoxPage text plus two spaces plus the
            // same words.
            string sPN = "第" + sNum + "页 共" + sTotal + "页";
            label11.Text = sPN;
            label11.Refresh();

            string pageName = textBoxPage.Text.Trim() + "  第" + sNum + "页 共" + sTotal + "页";

            if (!checkBoxPages.Checked)
                return;

            // Page position 0 writes to the pLeft cell. Any other position writes to pRight.
            if (comboBoxPage.SelectedIndex == 0)
            {
                Excel.Range range1 = (Excel.Range)((Excel._Worksheet)Sheet).get_Range(pLeft, m_pFun.m_objOpt);
                range1.set_Value(Type.Missing, pageName);
            }
            else
            {
                Excel.Range range1 = (Excel.Range)((Excel._Worksheet)Sheet).get_Range(pRight, m_pFun.m_objOpt);
                range1.set_Value(Type.Missing, pageName);
            }
        }
        private void AddTabelTitle(Excel.Worksheet Sheet, string range1, string range2)
        {
            // Prefixes are added from the inside out. With table "T", deep-displacement point
            // "P1", no layer node, target node "B1" and project "PJ", the title becomes "P1-T",
            // then "B1-P1-T", then "PJ-B1-P1-T". When a layer node exists, the building node text
            // is added before the target node text.
            Excel.Range exlRange11 = (Excel.Range)((Excel._Worksheet)Sheet).get_Range(range1, range2);
            string tbName = TableName.Text;

            if (checkBoxAddBP.Checked)
            {
                if (m_RpTCB.ThisData.BuildingID == (int)DataType.DeepDisplacement)
                    tbName = m_RpCurrentPointNode.Text + "-" + tbName;

                if (m_RpCurrentBuildingLayerNode == null)
                    tbName = m_RpTCBNode.Text + "-" + tbName;
                else
                    tbName = m_RpCurrentBuildingNode.Text + "-" + m_RpTCBNode.Text + "-" + tbName;
            }
            if (ChBoxAddP.Checked)
                tbName = m_RpCurrentProjectNode.Text + "-" + tbName;

            exlRange11.set_Value(Type.Missing, tbName);
        }
        private void AddTabelNote(Excel.Worksheet Sheet, string range1, string range2, bool bClear)
        {
            // When the option is off, the cell is emptied only if bClear is true; otherwise its
            // existing text stays. The date, unit, left, middle and right helpers follow the same
            // rule.
            Excel.Range exlRange11 = (Excel.Range)((Excel._Worksheet)Sheet).get_Range(range1, range2);

            if (!bRpNote.Checked)
            {
                if (bClear)
                { 
                    exlRange11.set_Value(Type.Missing, "");
                }
            }
            else
                exlRange11.set_Value(Type.Missing, comboBoxDataType.Text);
        }
        private void AddTabelDate(Excel.Worksheet Sheet, string range1, string range2, bool bClear)
        {
            // Writes the checkbox's own text, which SetReportParamaters built with today's date.
            Excel.Range exlRange11 = (Excel.Range)((Excel._Worksheet)Sheet).get_Range(range1, range2);

            if (!ChBoxTabTime.Checked)
            {
                if (bClear)
                {
                    exlRange11.set_Value(Type.Missing, "");
                }
            }
            else
            {
                exlRange11.set_Value(Type.Missing, ChBoxTabTime.Text);
            }
        }
        private void AddTabelMeasureUnit(Excel.Worksheet Sheet, string range1, string range2, bool bClear)
        {
            // The cell gets the prefix text directly followed by the selected unit name, with no
            // separator.
            Excel.Range exlRange11 = (Excel.Range)((Excel._Worksheet)Sheet).get_Range(range1, range2);

            if (!ChBoxTabUnit.Checked)
            {
                if (bClear)
                {
                    exlRange11.set_Value(Type.Missing, "");
                }
            }
            else
                exlRange11.set_Value(Type.Missing, textBoxUnit.Text + CmBoxUnit.Text);
        }

        /// <summary>
        /// Index 0 returns the project's workers, 1 the target's workers and 2 its checker, each
        /// converted from bytes. Any other index returns an empty string.
        /// </summary>
        private string GetSignName(int iIndex)
        {
            TSTProject tp = null;
            string sName = "";
            switch (iIndex)
            {
                case 0:
                    tp = (TSTProject)(m_RpCurrentProjectNode.Tag);
                    sName = m_pFun.FromBytesToString(tp.ThisPJ.Workers);
                    break;
                case 1:
                    sName = m_pFun.FromBytesToString(m_RpTCB.ThisData.Workers);
                    break;
                case 2:
                    sName = m_pFun.FromBytesToString(m_RpTCB.ThisData.Checker);
                    break;
            }

            return sName;
        }
        private void AddTabelLeft(Excel.Worksheet Sheet, string range1, string range2, bool bClear)
        {
            // The plain label is written first. If automatic signing is on, the cell is
            // overwritten with the label plus the name from GetSignName, so it holds one form or
            // the other.
            Excel.Range exlRange11 = (Excel.Range)((Excel._Worksheet)Sheet).get_Range(range1, range2);

            if (!ChBoxLeft.Checked)
            {
                if (bClear)
                {
                    exlRange11.set_Value(Type.Missing, "");
                }
            }
            else
            {
                exlRange11.set_Value(Type.Missing, textBoxLeft.Text);

                if (!checkBoxLeft.Checked)
                    return;
                exlRange11.set_Value(Type.Missing, textBoxLeft.Text + GetSignName(comboBoxLeft.SelectedIndex));
            }
        }

        private void AddTabelMiddle(Excel.Worksheet Sheet, string range1, string range2, bool bClear)
        {
            // Same pattern as AddTabelLeft, using the middle controls.
            Excel.Range exlRange11 = (Excel.Range)((Excel._Worksheet)Sheet).get_Range(range1, range2);

            if (!ChBoxMiddle.Checked)
            {
                if (bClear)
                {
                    exlRange11.set_Value(Type.Missing, "");
                }
            }
            else
            {
                exlRange11.set_Value(Type.Missing, textBoxMiddle.Text);

                if (!checkBoxMiddle.Checked)
                    return;
                exlRange11.set_Value(Type.Missing, textBoxMiddle.Text + GetSignName(comboBoxMiddle.SelectedIndex));
            }
        }
        private void AddTabelRight(Excel.Worksheet Sheet, string range1, string range2, bool bClear)
        {
            // Same pattern as AddTabelLeft, using the right controls.
            Excel.Range exlRange11 = (Excel.Range)((Excel._Worksheet)Sheet).get_Range(range1, range2);

            if (!ChBoxRight.Checked)
            {
                if (bClear)
                {
                    exlRange11.set_Value(Type.Missing, "");
                }
            }
            else
            {
                exlRange11.set_Value(Type.Missing, textBoxRight.Text);

                if (!checkBoxRight.Checked)
                    return;
                exlRange11.set_Value(Type.Missing, textBoxRight.Text + GetSignName(comboBoxRight.SelectedIndex));
            }
        }
    }
}
