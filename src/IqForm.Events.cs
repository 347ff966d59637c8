/*
 * Handles the query window's events: a query button runs one of four query modes chosen in
 * comboBox5 (project information, point detail, per-building means, or point-pair differences),
 * writes a text report into richTextBox1 and fills IQ_GridView through display routines. The
 * handlers share form state. IqState and WhichShow record which query and which renderer ran last,
 * ShowState picks the sort, and the IqCurrent* fields hold the selected project, building, layer,
 * point or pair. Double-clicking a grid row parses its first cell into names, moves that selection
 * one level down or up and reruns the query. Header clicks and menu items change ShowState and
 * redraw with the last renderer, and results can be saved as text or as an Excel workbook named
 * after the current selection.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class IqForm : Form
    {
        #region 定义变量

        /// <summary>
        /// Singly linked node carrying one point's statistics; lists of these are chained through
        /// Next and usually start with a dummy head whose own fields are not used.
        /// </summary>
        private class statisData
        {
            public int Order;
            public string PointsName;
            public int TimesN;
            public double fSD;
            public double Height;
            public double TimesV;
            public double TimesS;
            public int Days;
            public double Volue;
            public double Speed;
            public string SVFromTo;
            public  statisData Next;
            /// <summary>
            /// Construction goes through InitStatisData, so a new node and a reset node start from
            /// the same values.
            /// </summary>
            public statisData()
            {
                InitStatisData();
            }
            public void InitStatisData()
            {
                // Next, Order, Days, TimesN and fSD start at zero or null, while Height, TimesV,
                // TimesS, Volue and Speed all start at 9.9999999e+07 and the two strings get fixed
                // dash text.
                Next = null;
                Order = 0;
                Days = 0;
                TimesN = 0;
                fSD = 0;
                Height = 9.9999999e+07;
                TimesV = 9.9999999e+07;
                TimesS = 9.9999999e+07;
                Volue = 9.9999999e+07;
                Speed = 9.9999999e+07;
                SVFromTo = "(-,-)";
                PointsName = "-.-.-";
            }
        };

        /// <summary>
        /// Node of the list used by the from-to path; APoint refers to a statisData entry and Next
        /// to the following node.
        /// </summary>
        private class BuildingsPoint
        {
            public int Order;
            public statisData APoint;
            public BuildingsPoint Next;
            public BuildingsPoint()
            {
                // Order starts at -1 and both links at null, which is also the state of the header
                // node that CalculateProjectBuildingsErrorsInfPointsFromTo creates.
                Order = -1;
                APoint = null;
                Next = null;
            }
        };

        #endregion
        #region	定	义	功	能	函	数
        /** calculate statition subsidence by projrct */
        private void CalculateProjectBuildingsErrorsInfPointsOneTime(TSTProject PJ)
        {
            // Walks every top-level building of the project and joins the per-building point lists
            // into one list. statis is a dummy head and p always points at its last node. After
            // each per-building call, the chain hanging from Pointsstatis.Next is spliced onto p
            // and p is walked to its new end. Nodes are linked, not copied. Example: building A
            // yields a1→a2 and B yields b1, giving statis→a1→a2→b1. The splice has to follow each
            // call directly, because the next call is read through the same Pointsstatis field.
            Building b ;
            Building TBuilding;
            statisData statis = new statisData();
            statis.Next = null;
            statisData p = statis;
            // Buildings are taken in chain order from PJ.BNext, so the joined list keeps the
            // project's building order.
            for (b = PJ.BNext; b != null; b = b.BNext)
            {
                // In the ground-level case the building itself is calculated with the fixed layer
                // name. Every other building is handled through its layer chain NextLayers, with
                // the building name as the first name.
                if (b.ThisData.BuildingID == 0 && m_iIqID == 13)	// 地面沉降
                {
                    CalculateBuildingsErrorsInfPointsOneTime(
                    b, m_pFun.FromBytesToString(b.ThisData.BuildingName), "沉降");
                    // An empty result leaves p unchanged, so a building with no points adds
                    // nothing and the next splice attaches at the same tail.
                    if (Pointsstatis.Next != null)
                    {
                        // 有数据
                        p.Next = Pointsstatis.Next;
                        while (p.Next != null)
                            p = p.Next;
                    }
                }
                else
                {
                    for (TBuilding = b.NextLayers;
                        TBuilding != null; TBuilding = TBuilding.BNext)
                    {
                        // The per-layer calculation runs for every layer, but only a layer that
                        // passes the test below has its result spliced into the joined list.
                        CalculateBuildingsErrorsInfPointsOneTime(
                        TBuilding,
                        m_pFun.FromBytesToString(b.ThisData.BuildingName),
                        m_pFun.FromBytesToString(TBuilding.ThisData.BuildingName));
                        // A layer is kept when its BuildingID equals the queried type. For the
                        // BID_COORDDISPLACEMENT query, a layer is also kept when its point type is
                        // TYPE_COORDPOINT.
                        if (TBuilding.ThisData.BuildingID == m_iIqID ||
                            ( m_iIqID == (int)(BUILDINGS_INDEX.BID_COORDDISPLACEMENT)
                            && m_pFun.GetBuildingsPointType(TBuilding) == POINTSTYPE_INDEX.TYPE_COORDPOINT)
                            )
                        {
                            // Same empty check as the ground-level case: p only moves when this
                            // layer produced at least one node.
                            if (Pointsstatis.Next != null)
                            {
                                // 有数据
                                p.Next = Pointsstatis.Next;
                                while (p.Next != null)
                                    p = p.Next;
                            }
                        }
                    }
                }
            }
            // Pointsstatis now holds the dummy head of the joined list, so readers start from
            // Pointsstatis.Next, the same shape the per-building calls leave behind.
            Pointsstatis = statis;
            return ;
        }

        private void CalculateProjectBuildingsErrorsInfPointsFromTo(TSTProject PJ)
        {
            // Same joining scheme as the single-period version, but for a from-to range, built
            // from BuildingsPoint nodes read through m_BuildingsPoint. Here the layer filter is
            // checked before the per-layer call, so a layer that fails it is never calculated.
            // statis is the dummy head and p the tail, advanced after every splice.
            Building b ;
            Building TBuilding;
            BuildingsPoint statis= new BuildingsPoint();
            statis.Next = null;
            statis.APoint = null;
            BuildingsPoint p = statis;
            for (b = PJ.BNext; b != null; b = b.BNext)
            {
                if (b.ThisData.BuildingID == 0 && m_iIqID == 13)	// 地面沉降
                {
                    CalculateBuildingsErrorsInfPointsFromTo(
                        b, m_pFun.FromBytesToString(b.ThisData.BuildingName), "沉降");
                    // 有数据
                    p.Next = m_BuildingsPoint.Next;
                    while(p.Next != null)
                        p = p.Next;
                }
                else
                {
                    for (TBuilding = b.NextLayers; TBuilding != null; TBuilding = TBuilding.BNext)
                    {
                        // Same layer filter as the single-period path: a matching BuildingID, or a
                        // coordinate point type during a coordinate-displacement query.
                        if (TBuilding.ThisData.BuildingID == m_iIqID ||
                            (m_iIqID == (int)(BUILDINGS_INDEX.BID_COORDDISPLACEMENT)
                            && m_pFun.GetBuildingsPointType(TBuilding) == POINTSTYPE_INDEX.TYPE_COORDPOINT)
                            )
                        { 
                            CalculateBuildingsErrorsInfPointsFromTo(
                                TBuilding,
                                m_pFun.FromBytesToString(b.ThisData.BuildingName),
                                m_pFun.FromBytesToString(TBuilding.ThisData.BuildingName));
                            // 有数据
                            p.Next = m_BuildingsPoint.Next;
                            while (p.Next != null)
                                p = p.Next;
                        }
                    }
                }
            }
            // m_BuildingsPoint is replaced only after the loop, because each per-layer call inside
            // the loop is read back through this same field.
            m_BuildingsPoint = statis;  // 有数据
            return ;
        }

        // 显示工程点差项目查询结果
        private void DisplayProjectsBuildingsErrorsIformation(TSTProject PJ)
        {
            // Equal TimesN on the From and To periods means one period is selected. That case uses
            // the single-period calculation and the detail view; any other pair uses the range
            // calculation and the from-to view.
            if (pTimesFromTD.ThisTD.TimesN == pTimesToTD.ThisTD.TimesN)
            {
                SetMenuItemForBuildingsErrorsIQ(" ");
                // 计算工程一个时段所有建筑物点差项目的平均沉降值
                // 输出到内存
                CalculateProjectBuildingsErrorsInfPointsOneTime(PJ);
                // 设置显示类型
                WhichShow = 0;
                // WhichShow was set just above, so that SetWhichShow can redraw with the matching
                // renderer when the sort changes later.
                m_pFun.AppendText(richTextBox1, "");
                m_pFun.AppendText(richTextBox1, "工程建筑物" + m_pFun.GetABuildingIDName(m_iIqID) + "点差项目查询结果:");
                m_pFun.AppendText(richTextBox1, ThisTateString);

                InquireString = "名称:" + m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName);
                m_pFun.AppendText(richTextBox1, InquireString);
                // Coordinate-displacement queries add a line with the chosen displacement
                // direction, which GetWYType derives from cIqPointType.
                if (m_iIqID == (int)(BUILDINGS_INDEX.BID_COORDDISPLACEMENT))
                {
                    m_cxyName = "坐标位移方向选择: " + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, 1);
                    m_pFun.AppendText(richTextBox1, m_cxyName);
                }
                m_pFun.AppendText(richTextBox1, "");
                WriteIqRange();
                m_pFun.AppendText(richTextBox1, "");

                // The detail renderer reads the joined list left in Pointsstatis, so it must run
                // after the calculation above.
                ShowPointsDetailIformation();
            }
            else
            {
                SetMenuItemForBuildingsErrorsIQ("(主查询)");
                // 计算工程从Form到To时段所有建筑物点差项目的平均沉降值
                // 输出到内存
                CalculateProjectBuildingsErrorsInfPointsFromTo(PJ);
                // 设置显示类型
                WhichShow = 1;
                m_pFun.AppendText(richTextBox1, "");
                m_pFun.AppendText(richTextBox1, "工程建筑物" + m_pFun.GetABuildingIDName(m_iIqID) + "点差项目查询结果:");
                m_pFun.AppendText(richTextBox1, ThisTateString);

                InquireString = "名称:" + m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName);
                m_pFun.AppendText(richTextBox1, InquireString);
                if (m_iIqID == (int)(BUILDINGS_INDEX.BID_COORDDISPLACEMENT))
                {
                    m_cxyName = "坐标位移方向选择: " + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, 1);
                    m_pFun.AppendText(richTextBox1, m_cxyName);
                }
                WriteIqRange();
                // The from-to renderer reads the list left in m_BuildingsPoint by the range
                // calculation earlier in this branch.
                ShowBuildingsPointsDetailIformationFromTo();
            }
        }

        #endregion
        #region   菜单、按钮按下响应消息
        // 查询开始
        private void button1_Click(object sender, System.EventArgs e)
        {
            // Reads the start, from and to periods as the TTimesDate Value of the selected
            // ComboBoxItem in comboBox6, comboBox1 and comboBox2. When comboBox6 has no items,
            // label28's text is shown and the method stops before any result state is touched.
            if (comboBox6.Items.Count > 0)
            {
                ComboBoxItem top = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
                pTimesSStartTD = (TTimesDate)(top.Value);
                top = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
                pTimesFromTD = (TTimesDate)(top.Value);
                top = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
                pTimesToTD = (TTimesDate)(top.Value);
            }
            else
            {
                MessageBox.Show(label28.Text);
                return;
            }
            // The previous run's result lists, period list and display type are cleared, so each
            // query builds its output from empty.
            Pointsstatis = null;
            Pointsstatis = null;
            m_BuildingsPoint = null;
            TimesDate = null;
            WhichShow = 0;

            // 删除所有
            ErrorsPairs = m_pFun.DeleteErrorsPairs(ErrorsPairs);
            // The report text box is emptied before writing, and the query parameters are saved
            // before the mode switch uses them.
            richTextBox1.Clear();

            m_pFun.AppendText(richTextBox1, "");

            SaveInquireParamaters();

            m_iInsertMeanPointNums = 0;

            // comboBox5's index picks the query, and IqState is set to that index plus one; the
            // double-click handler reads IqState to decide how to move the selection.
            // m_SpeedOrClin is 1 only for the difference query.
            switch (comboBox5.SelectedIndex)
            {
                case 0://项目查询
                    IqState = 1;
                    m_SpeedOrClin = 0;
                    // Mode 0 writes project and building information only when the matching
                    // configuration flags are set, and then applies units and coefficients from
                    // m_IqCfg.
                    if (m_IqCfg.ThisCfg.bIqProjectInformation)
                        DisplayProjectInformation(IqCurrentProject);				// 项目信息
                    if (m_IqCfg.ThisCfg.bIqBuildingInformation)
                        DisplayBuildingsInformation(IqCurrentProject);				// 建筑物信息
                    SetUnitAndEcof(m_IqCfg);
                    break;
                case 1:
                    IqState = 2;
                    m_SpeedOrClin = 0;
                    // IqTCB is read only after GetIqTCB has been called here, and the most
                    // specific selection wins: a current point first, then IqTCB, then the whole
                    // project. For a point, a BuildingID below 10 passes IqTCB's own name with the
                    // fixed layer name. Otherwise the current building's name and IqTCB's name are
                    // passed as building and layer.
                    GetIqTCB();
                    if (IqCurrentPoint != null)
                    {
                        // 显示点信息
                        if (IqTCB.ThisData.BuildingID < 10)
                            DisplayPointsDetailIformation(IqCurrentPoint, IqTCB,
                                m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName)
                                , "沉降");
                        else
                            DisplayPointsDetailIformation(IqCurrentPoint, IqTCB,
                                m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName)
                                , m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName));
                    }
                    else if (IqTCB != null)
                    {
                        // 显示建筑物信息
                        if (IqTCB == IqCurrentBuilding)
                            DisplayBuildingsPointsIformation(IqTCB, m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName), "沉降");
                        else
                            DisplayBuildingsPointsIformation(IqTCB,
                                m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName),
                                m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName));
                    }
                    else
                        DisplayProjectsPointsIformation(IqCurrentProject);
                    break;
                case 2:
                    IqState = 3;
                    m_SpeedOrClin = 0;
                    GetIqTCB();
                    // When IqTCB is the current building itself, the building's own name and the
                    // fixed layer name are passed. When IqTCB differs, it is treated as a layer
                    // under IqCurrentBuilding.
                    if (IqTCB != null)
                    {
                        if (IqTCB == IqCurrentBuilding)
                            DisplayBuildingsPointsIMeanformation(IqTCB, m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName), "沉降");
                        else
                            DisplayBuildingsPointsIMeanformation(IqTCB,
                                m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName),
                                m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName));
                    }
                    else				// 显示项目信息
                        DisplayProjectsBuildingsPointsIMeanIformation(IqCurrentProject);
                    break;
                case 3:
                    IqState = 4;
                    m_SpeedOrClin = 1;
                    GetIqTCB();
                    // The single-pair view runs only when both P1 and P2 are set. With one or
                    // neither set, the building or project difference view is shown instead.
                    if (IqCurrentErrorsPairs.P1 != null && IqCurrentErrorsPairs.P2 != null)
                    {
                        SetMenuItemForBuildingsErrorsIQ(" ");
                        if (IqTCB == IqCurrentBuilding)
                            CalculateBuildingsOnePairErrorsFromTo(
                                IqCurrentErrorsPairs.P1,
                                IqCurrentErrorsPairs.P2,
                                IqTCB,
                                m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName),
                                "沉降");
                        else
                            CalculateBuildingsOnePairErrorsFromTo(
                                IqCurrentErrorsPairs.P1,
                                IqCurrentErrorsPairs.P2,
                                IqTCB,
                                m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName),
                                m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName));

                        // WhichShow 0 makes later sort changes redraw through
                        // ShowPointsDetailIformation, the same renderer used at the end of this
                        // block.
                        WhichShow = 0;
                        m_pFun.AppendText(richTextBox1, "\n");
                        // Nodes whose text is one of the two literals get a heading built from the
                        // node text; any other node gets the building-type heading.
                        if (IqCurrentBuildingNode.Text == "工作基点" || IqCurrentBuildingNode.Text == "基点高差")
                            m_pFun.AppendText(richTextBox1, IqCurrentBuildingNode.Text + "差项目查询结果:\n");
                        else
                            m_pFun.AppendText(richTextBox1, "建筑物" + m_pFun.GetABuildingIDName(m_iIqID) + "点差项目查询结果:\n");
                        m_pFun.AppendText(richTextBox1, ThisTateString + "\n");
                        // The point line has the form node.layer[P1]～[P2], using the same
                        // separators that the double-click handler strips out of a grid cell.
                        InquireString = "点名:" + IqCurrentBuildingNode.Text + "."
                            + m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName) + "["
                            + m_pFun.FromBytesToString(IqCurrentErrorsPairs.P1.ThisData.PointsName1) + "]～["
                            + m_pFun.FromBytesToString(IqCurrentErrorsPairs.P2.ThisData.PointsName1) + "]";
                        m_pFun.AppendText(richTextBox1, InquireString);
                        // The direction line is added only when P1 has PointsID 11 and the
                        // coordinate point type.
                        if (IqCurrentErrorsPairs.P1.ThisData.PointsID == 11
                            && IqCurrentErrorsPairs.P1.ThisData.PointsType == (int)(POINTSTYPE_INDEX.TYPE_COORDPOINT))
                        {
                            m_cxyName = "坐标位移方向选择: " + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, 1);
                            m_pFun.AppendText(richTextBox1, m_cxyName + "\n");
                        }

                        m_pFun.AppendText(richTextBox1, "\n");
                        WriteIqRange();
                        m_pFun.AppendText(richTextBox1, "\n");
                        ShowPointsDetailIformation();
                    }
                    else if (IqTCB != null)
                    {
                        // 显示建筑物信息
                        if (IqTCB == IqCurrentBuilding)
                            DisplayBuildingsPointsErrorIformation(IqTCB, m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName), "沉降");
                        else
                            DisplayBuildingsPointsErrorIformation(IqTCB,
                                m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName),
                                m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName));
                    }
                    else
                        DisplayProjectsBuildingsErrorsIformation(IqCurrentProject);
                    break;
            }
        }
        
        // 右对齐序号
        private void IQ_GridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Draws the 1-based row number into the row header, right-aligned and vertically
            // centred. The text rectangle is 6 pixels narrower than the header, leaving a margin
            // at the right. Example: row index 0 shows "1".
            System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(e.RowBounds.Location.X,
                e.RowBounds.Location.Y,
                IQ_GridView.RowHeadersWidth - 6,
                e.RowBounds.Height);
            System.Windows.Forms.TextRenderer.DrawText(e.Graphics,
                (e.RowIndex + 1).ToString(),
                IQ_GridView.RowHeadersDefaultCellStyle.Font,
                rectangle,
                IQ_GridView.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
        /// <summary>
        /// Redraws the grid with the renderer of the last query: 0 is the single-period detail view
        /// and 1 the from-to view, and any other value draws nothing. Callers set ShowState first,
        /// because the renderers sort by it.
        /// </summary>
        private void SetWhichShow()
        {
            switch (WhichShow)
            {
                case 0:
                    ShowPointsDetailIformation();
                    break;
                case 1:
                    ShowBuildingsPointsDetailIformationFromTo();
                    break;
            }
        }
        // h(m)
        private void Height_Click(object sender, System.EventArgs e)
        {
            // ShowState values 0 to 4 follow the menu items h, v1, s1, all v1 and all s1; -1, set
            // by TimasName_Click, sorts by the first column.
            ShowState = 0;
            SetWhichShow();
        }

        // v1(mm)
        private void TimeV1_Click(object sender, System.EventArgs e)
        {
            ShowState = 1;
            SetWhichShow();
        }

        // s1(mm)
        private void TimeS1_Click(object sender, System.EventArgs e)
        {
            ShowState = 2;
            SetWhichShow();
        }

        // v1(mm)
        private void AllV1_Click(object sender, System.EventArgs e)
        {
            ShowState = 3;
            SetWhichShow();
        }

        // s1(mm)
        private void AllS1_Click(object sender, System.EventArgs e)
        {
            ShowState = 4;
            SetWhichShow();
        }

        /// <summary>
        /// Maps the clicked column to a sort. Data columns start at index 1, one per menu item in
        /// a fixed order: h, v1, s1, all v1, all s1. A disabled item keeps its column, hidden.
        /// </summary>
        private void ReOrderStringGrid()
        {
            // Example: with every item enabled, a click in column 3 reaches TimeS1 and sets
            // ShowState 2. If TimeV1 is disabled, column 2 matches nothing and the method returns
            // with ShowState unchanged.
            if (IQ_GridView.CurrentCell == null)
                return;
            int ShowIndex = 1;
            if (iHeight.Enabled)
            {
                if (IQ_GridView.CurrentCell.ColumnIndex == ShowIndex)
                {
                    Height_Click(null, null);
                    return;
                }
            }
            ShowIndex++;
            if (TimeV1.Enabled)
            {
                if (IQ_GridView.CurrentCell.ColumnIndex == ShowIndex)
                {
                    TimeV1_Click(null, null);
                    return;
                }
            }
            ShowIndex++;

            if (TimeS1.Enabled)
            {
                if (IQ_GridView.CurrentCell.ColumnIndex == ShowIndex)
                {
                    TimeS1_Click(null, null);
                    return;
                }
            }
            ShowIndex++;
            if (AllV1.Enabled)
            {
                if (IQ_GridView.CurrentCell.ColumnIndex == ShowIndex)
                {
                    AllV1_Click(null, null);
                    return;
                }
            }
            ShowIndex++;
            // A column index above 5 matches no item, so nothing is redrawn.
            if (AllS1.Enabled)
                if (IQ_GridView.CurrentCell.ColumnIndex == ShowIndex)
                {
                    AllS1_Click(null, null);
                    return;
                }
        }

        private TreeNode FromNameGetNode(TreeNode node, string name)
        {
            // Searches node and its following siblings through NextNode for the first exact Text
            // match, without descending into children; a null start returns null. The result is
            // also left in the shared PubNode field, which holds null after a miss.
            PubNode = node;
            while (PubNode != null)
            {
                if (PubNode.Text == name)
                    return PubNode;
                PubNode = PubNode.NextNode;
            }
            return null;
        }
        private void IQ_GridView_DoubleClick(object sender, System.EventArgs e)
        {
            if (IQ_GridView.CurrentCell == null)
                return;
            // A double-click outside column 0 only re-sorts. Column 0 moves the selection and then
            // reruns the query.
            if (IQ_GridView.CurrentCell.ColumnIndex != 0)		// reget iq type  order type
            {
                ReOrderStringGrid();
                return;
            }
            // An empty first cell gives no names to select, so the query is simply rerun when
            // button1 is enabled.
            if (string.IsNullOrEmpty(Convert.ToString(IQ_GridView.CurrentCell.Value)))
            {
                if (button1.Enabled)
                    button1_Click(null, null);
                return;
            }
            string temps = IQ_GridView.CurrentCell.Value.ToString();
            // Separator characters become spaces, then doubled spaces are removed one character at
            // a time until none are left. Example: "A.B[1]～[2]" becomes "A B 1   2" after
            // trimming, then "A B 1 2", so ts is {A, B, 1, 2}. Those are read as building, layer,
            // first point and second point.
            temps = temps.Replace('.', ' ');
            temps = temps.Replace('[', ' ');
            temps = temps.Replace(']', ' ');
            temps = temps.Replace('～', ' ');
            temps = temps.Replace(')', ' ');
            temps = temps.Replace('(', ' ');
            temps = temps.Trim();
            bool Yes = true;
            int iPos;
            while (Yes)
            {
                Yes = false;
                iPos = temps.IndexOf("  ");
                if (iPos > -1)
                {
                    temps = temps.Remove(iPos, 1);
                    Yes = true;
                }
            }

            string[] ts = temps.Split(' ');
            if (ts == null)
                return;
            // Fewer than two names cannot identify a building and layer, so the query is just
            // rerun.
            if (ts.Length < 2)
            {
                if (button1.Enabled)
                    button1_Click(null, null);
                return;
            }

            // Each IqState branch either steps up a level by clearing the deepest selection, or
            // steps down by looking names up among the current tree node's children.
            GetIqTCB();

            switch (IqState)
            {
                case 2:	// view points information

                    // At point level the point is cleared, so the rerun shows its building again.
                    if (IqCurrentPoint != null)	            // view a point of the project
                    {
                        IqCurrentPoint = null;
                        IqCurrentPointNode = null;
                    }
                    else if (IqTCB == null)		            // project
                    {
                        // All four building and layer fields are cleared first, so a failed lookup
                        // leaves nothing selected and the rerun stays at project level. The
                        // building is matched by ts[0] among the project node's children. For
                        // layered buildings and pits, the layer is then matched by ts[1] among
                        // that building's children.
                        IqCurrentBuildingNode = null;
                        IqCurrentBuilding = null;
                        IqCurrentBuildingLayerNode = null;
                        IqCurrentBuildingLayer = null;
                        PubNode = FromNameGetNode(IqCurrentProjectNode.FirstNode, ts[0]);  // 建筑物节点
                        if (PubNode != null)
                        {
                            IqCurrentBuildingNode = PubNode;
                            IqCurrentBuilding = (Building)IqCurrentBuildingNode.Tag;
                            if (IqCurrentBuilding.ThisData.BuildingID == (int)BUILDINGS_INDEX.BID_LAYEREDBUILDING || IqCurrentBuilding.ThisData.BuildingID == (int)BUILDINGS_INDEX.BID_LAYEREDPIT)
                            {
                                PubNode = FromNameGetNode(IqCurrentBuildingNode.FirstNode, ts[1]);
                                if (PubNode != null)
                                {
                                    IqCurrentBuildingLayerNode = PubNode;
                                    IqCurrentBuildingLayer = (Building)IqCurrentBuildingLayerNode.Tag;
                                }
                            }

                            // The query parameters are reapplied from the three combo boxes only
                            // after a building was found.
                            SetInquireParamaters(comboBox6.SelectedIndex,
                                    comboBox1.SelectedIndex, comboBox2.SelectedIndex);
                        }

                    }
                    else
                    {                                        // building
                        // At building level, ts[2] is looked up among IqTCBNode's children as the
                        // point to show.
                        PubNode = FromNameGetNode(IqTCBNode.FirstNode, ts[2]);
                        if (PubNode != null)
                        {
                            IqCurrentPointNode = PubNode;
                            IqCurrentPoint = (SettlementPoints)IqCurrentPointNode.Tag;
                        }
                    }
                    break;
                case 3:	// view averger time information
                    // With a building or layer selected, a double-click clears both and returns
                    // the mean view to project level.
                    if (IqTCB != null)                      // building
                    {
                        IqCurrentBuildingLayerNode = null;
                        IqCurrentBuildingLayer = null;
                        IqCurrentBuildingNode = null;
                        IqCurrentBuilding = null;

                    }
                    else
                    {
                        IqCurrentBuildingNode = null;
                        IqCurrentBuilding = null;
                        IqCurrentBuildingLayerNode = null;
                        IqCurrentBuildingLayer = null;
                        // At project level, the building and optional layer are found the same way
                        // as in the point view.
                        PubNode = FromNameGetNode(IqCurrentProjectNode.FirstNode, ts[0]);
                        if (PubNode != null)
                        {
                            IqCurrentBuildingNode = PubNode;
                            IqCurrentBuilding = (Building)IqCurrentBuildingNode.Tag;
                            if (IqCurrentBuilding.ThisData.BuildingID == (int)BUILDINGS_INDEX.BID_LAYEREDBUILDING || IqCurrentBuilding.ThisData.BuildingID == (int)BUILDINGS_INDEX.BID_LAYEREDPIT)
                            {
                                PubNode = FromNameGetNode(IqCurrentBuildingNode.FirstNode, ts[1]);
                                if (PubNode != null)
                                {
                                    IqCurrentBuildingLayerNode = PubNode;
                                    IqCurrentBuildingLayer = (Building)IqCurrentBuildingLayerNode.Tag;
                                }
                            }

                            SetInquireParamaters(comboBox6.SelectedIndex,
                                    comboBox1.SelectedIndex, comboBox2.SelectedIndex);
                        }
                    }
                    break;
                case 4:	// view points' information
                    // Clearing P1 alone is enough to leave the pair view, because the query needs
                    // both P1 and P2; the rerun then shows the building's differences.
                    if (IqCurrentErrorsPairs.P1 != null)
                    {
                        IqCurrentErrorsPairs.P1 = null;
                    }
                    else if (IqTCB == null)
                    {
                        IqCurrentBuildingNode = null;
                        IqCurrentBuilding = null;
                        IqCurrentBuildingLayerNode = null;
                        IqCurrentBuildingLayer = null;
                        PubNode = FromNameGetNode(IqCurrentProjectNode.FirstNode, ts[0]);
                        if (PubNode != null)
                        {
                            IqCurrentBuildingNode = PubNode;
                            IqCurrentBuilding = (Building)IqCurrentBuildingNode.Tag;
                            if (IqCurrentBuilding.ThisData.BuildingID == (int)BUILDINGS_INDEX.BID_LAYEREDBUILDING
                                || IqCurrentBuilding.ThisData.BuildingID == (int)BUILDINGS_INDEX.BID_LAYEREDPIT)
                            {
                                PubNode = FromNameGetNode(IqCurrentBuildingNode.FirstNode, ts[1]);
                                if (PubNode != null)
                                {
                                    IqCurrentBuildingLayerNode = PubNode;
                                    IqCurrentBuildingLayer = (Building)IqCurrentBuildingLayerNode.Tag;
                                }
                            }

                            SetInquireParamaters(comboBox6.SelectedIndex,
                                    comboBox1.SelectedIndex, comboBox2.SelectedIndex);
                        }
                    }
                    else
                    {
                        // Both ends are cleared before the lookup, so a name that isn't found
                        // leaves that end null and the pair view is not shown.
                        IqCurrentErrorsPairs.P1 = null;
                        IqCurrentErrorsPairs.P2 = null;
                        PubNode = FromNameGetNode(IqTCBNode.FirstNode, ts[2]);
                        if (PubNode != null)
                            IqCurrentErrorsPairs.P1 = (SettlementPoints)PubNode.Tag;

                        PubNode = FromNameGetNode(IqTCBNode.FirstNode, ts[3]);
                        if (PubNode != null)
                            IqCurrentErrorsPairs.P2 = (SettlementPoints)PubNode.Tag;
                    }
                    break;
            }
            // Every branch ends here, and the query is rerun with the new selection only when
            // button1 is enabled.
            if (button1.Enabled)
                button1_Click(null, null);
        } // end function 

        // 点击列头进行排序
        private void IQ_GridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Column 0 gives ShowState -1, the sort by the first column; column 1 gives 0, the h
            // sort, and each further column adds one.
            ShowState = e.ColumnIndex - 1;
            SetWhichShow();
        }

        // 按编号排序
        private void TimasName_Click(object sender, System.EventArgs e)
        {
            ShowState = -1;
            SetWhichShow();
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // All six items are unchecked first, so at most one ends up checked. A ShowState
            // outside -1 to 4, such as one set by a header click on column 6, leaves none checked.
            TimasName.Checked = false;
            iHeight.Checked = false;
            TimeV1.Checked = false;
            TimeS1.Checked = false;
            AllV1.Checked = false;
            AllS1.Checked = false;
            switch (ShowState)
            {
                case -1:
                    TimasName.Checked = true;
                    // The by-first-column item's text is rebuilt from column 0's current header
                    // each time the menu opens.
                    TimasName.Text = "按" + IQ_GridView.Columns[0].HeaderText + "排序";
                    break;
                case 0:
                    iHeight.Checked = true;
                    break;
                case 1:
                    TimeV1.Checked = true;
                    break;
                case 2:
                    TimeS1.Checked = true;
                    break;
                case 3:
                    AllV1.Checked = true;
                    break;
                case 4:
                    AllS1.Checked = true;
                    break;
            }
        }

        private string GetIQName1()
        {
            // Builds the selection part of an output name: the project node text, followed by
            // building, layer, point or pair as the query mode allows, each joined with "-".
            // Example: mode 3 with project P, building B, layer L and points whose PointsName1 are
            // 1 and 2 gives "P-B-L-(1～2)". Mode 0 uses the project text alone.
            string IQName = IqCurrentProjectNode.Text;
            switch (comboBox5.SelectedIndex)
            {
                case 0:
                    break;
                case 1:
                    if (IqCurrentBuildingNode != null)
                        IQName = IQName + "-" + IqCurrentBuildingNode.Text;
                    if (IqCurrentBuildingLayerNode != null)
                        IQName = IQName + "-" + IqCurrentBuildingLayerNode.Text;
                    if (IqCurrentPointNode != null)
                        IQName = IQName + "-" + IqCurrentPointNode.Text;
                    break;
                case 2:
                    // In modes 2 and 3, building and layer are added only when GetIqTCB leaves
                    // IqTCB set, or in mode 3 when a full pair is chosen.
                    GetIqTCB();
                    if (IqTCB != null)
                    {
                        if (IqCurrentBuildingNode != null)
                            IQName = IQName + "-" + IqCurrentBuildingNode.Text;
                        if (IqCurrentBuildingLayerNode != null)
                            IQName = IQName + "-" + IqCurrentBuildingLayerNode.Text;
                    }
                    break;
                case 3:
                    GetIqTCB();
                    if (IqCurrentErrorsPairs.P1 != null && IqCurrentErrorsPairs.P2 != null)
                    {
                        if (IqCurrentBuildingNode != null)
                            IQName = IQName + "-" + IqCurrentBuildingNode.Text;
                        if (IqCurrentBuildingLayerNode != null)
                            IQName = IQName + "-" + IqCurrentBuildingLayerNode.Text;
                        IQName = IQName + "-(" + m_pFun.FromBytesToString(IqCurrentErrorsPairs.P1.ThisData.PointsName1) + "～"
                            + m_pFun.FromBytesToString(IqCurrentErrorsPairs.P2.ThisData.PointsName1) + ")";
                    }
                    else if (IqTCB != null)
                    {
                        if (IqCurrentBuildingNode != null)
                            IQName = IQName + "-" + IqCurrentBuildingNode.Text;
                        if (IqCurrentBuildingLayerNode != null)
                            IQName = IQName + "-" + IqCurrentBuildingLayerNode.Text;
                    }
                    break;
            }
            return IQName;
        }
        private string GetIQName()
        {
            // Appends a mode-specific suffix built from the building-type name of m_iIqID. The
            // result is the default file name for both saves and the Excel title row.
            string IQName = GetIQName1();
            switch (comboBox5.SelectedIndex)
            {
                case 0:
                    IQName = IQName + "-" + m_pFun.GetABuildingIDName(m_iIqID) + "查询结果";
                    break;
                case 1:
                    IQName = IQName + "-" + m_pFun.GetABuildingIDName(m_iIqID) + "点查询结果";
                    break;
                case 2:
                    IQName = IQName + "-平均" + m_pFun.GetABuildingIDName(m_iIqID) + "查询结果";
                    break;
                case 3:
                    IQName = IQName + "-" + m_pFun.GetABuildingIDName(m_iIqID) + "差查询结果";
                    break;
            }
            return IQName;
        }
        // 另存为文本文件
        private void SaveAsFile_Click(object sender, System.EventArgs e)
        {
            saveFileDialog1.DefaultExt = "txt";
            saveFileDialog1.Filter = "文本文件(*.txt)|*.txt";
            saveFileDialog1.Title = "保存查询结果";
            saveFileDialog1.FileName = GetIQName();
            // The text is written from richTextBox1.Lines, one line per entry, using
            // Encoding.Default, the platform's default encoding.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // RichTextBox.SaveFile(PlainText) writes the Chinese text as '?' under Mono.
                System.IO.File.WriteAllLines(saveFileDialog1.FileName, richTextBox1.Lines, System.Text.Encoding.Default);
            }
        }

        #region 将查询结果显示要Excel表格工作单中
        // 另存为Excel表格
        private void SaveAsExcel_Click(object sender, System.EventArgs e)
        {
            string temp = "";
            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog1.Title = "保存查询结果";
            saveFileDialog1.FileName = GetIQName();
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // m_Excel is kept across exports, and a null from GetExcel ends the export before
                // any workbook is touched.
                m_Excel = m_pFun.GetExcel(m_Excel);
                if (m_Excel == null)
                    return;
                m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
                // The sheet name uses the selection part plus a short mode suffix, so it is
                // shorter than the full title from GetIQName.
                switch (comboBox5.SelectedIndex)
                {
                    case 0:
                        temp = GetIQName1() + "-" + m_pFun.GetABuildingIDName(m_iIqID);
                        break;
                    case 1:
                        temp = GetIQName1() + "-" + m_pFun.GetABuildingIDName(m_iIqID) + "点";
                        break;
                    case 2:
                        temp = GetIQName1() + "-平均" + m_pFun.GetABuildingIDName(m_iIqID);
                        break;
                    case 3:
                        temp = GetIQName1() + "-" + m_pFun.GetABuildingIDName(m_iIqID) + "差";
                        break;
                }
                Excel.Worksheet m_ExcelSheet = m_pFun.GetSheet(m_ExcelBook, temp);

                // Row 1 holds the title across all grid columns, row 2 the column headers, and
                // rows from 3 onward the grid cells; every block starts in column 1.
                m_pFun.SetSheetTitel(IQ_GridView, 0, IQ_GridView.ColumnCount, GetIQName(), m_ExcelSheet, 1, 1, false, Excel.XlHAlign.xlHAlignCenter);
                m_pFun.SetSheetHeader(IQ_GridView, 0, IQ_GridView.ColumnCount, m_ExcelSheet, 1, 2, false);
                m_pFun.SetSheetCells(IQ_GridView, 0, IQ_GridView.ColumnCount, 0, IQ_GridView.RowCount, m_ExcelSheet, 1, 3, false, 0);

                // The book is saved to the chosen path and Excel is left visible. The instance is
                // quit only when the form closes.
                m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
                m_Excel.Visible = true;
            }
        }
        #endregion
        // 窗口关闭事件
        private void IqForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposes the dataset and quits any Excel instance kept from earlier exports;
            // QuitExcel's return value replaces m_Excel.
            IQDataSet.Dispose();
            // 关闭Excel
            m_Excel = m_pFun.QuitExcel(m_Excel);
        }

        private void groupBox1_MouseHover(object sender, System.EventArgs e)
        {
            // Moving focus to button1 raises Leave on a text box being edited, so its day count is
            // checked before the button is used.
            button1.Focus();
        }
        #region 检查输入
        // 始查询天

        private void textBox3_Leave(object sender, System.EventArgs e)
        {
            // The typed text is passed to iToInt with 0 and the configured start-day value, and
            // the returned value is written back as text.
            textBox3.Text = m_pFun.iToInt(textBox3.Text, (int)(0), m_IqCfg.ThisCfg.iIqNoSStartDays, false).ToString();
        }

        // 起查询天数
        private void textBox1_Leave(object sender, System.EventArgs e)
        {
            // Same check as the start-day box, using the configured from-day value iIqNoFromDays.
            textBox1.Text = m_pFun.iToInt(textBox1.Text, (int)(0), m_IqCfg.ThisCfg.iIqNoFromDays, false).ToString();
        }

        // 末查询天数
        private void textBox2_Leave(object sender, System.EventArgs e)
        {
            // Same check again, using the configured to-day value iIqNoToDays.
            textBox2.Text = m_pFun.iToInt(textBox2.Text, (int)(0), m_IqCfg.ThisCfg.iIqNoToDays, false).ToString();
        }
        #endregion
        #endregion
    }
}
