/*
 * Reads a DXF drawing and writes its contours and labelled points into a building or pit chosen
 * from the project tree. When the form is shown it lists the candidate buildings, and choosing one
 * fills a second list with the nodes that may receive points. On OK the file is loaded and its
 * circles, arcs, lines, polylines and ellipses become point chains. Open chains whose ends meet
 * are stitched together, the result is flattened into m_OutLinesHeader, and text entities are
 * collected into m_TVertixHeader. Coordinates are then divided by the chosen unit factor before
 * they are merged into the Building objects and the tree.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class LoadBuildingDxfForm : Form
    {
        /// <summary>
        /// Helper that supplies the unit factors in fUnitParameter, the DS comparisons, the DXF
        /// loader and the tree and point utilities used throughout this form.
        /// </summary>
        private TFunctions m_cFun;
        /// <summary>
        /// Building or pit node picked in comboBox1. Its Building tag receives the outline and
        /// supplies the border that points snap to. It stays null until a selection is made, which
        /// keeps the OK button disabled.
        /// </summary>
        private TreeNode m_BorderInNode = null;
        /// <summary>
        /// Node chosen in comboBox2 under which point nodes are looked up and added. It is reset to
        /// null whenever comboBox1 changes and stays null if comboBox2 ends up empty.
        /// </summary>
        private TreeNode m_PointsInNode = null;
        private TreeNode m_ProjectNode;     //工程树
        private TreeNode m_BuildingNode;
        private TreeNode m_BuildingLayerNode;
        /// <summary>
        /// Sentinel heads whose Next carries the data. On every OK click, GetBorderLine refills the
        /// text-point list and DealWithContourOutLines refills the outline list.
        /// </summary>
        private TVertix m_TVertixHeader = new TVertix();
        private TOutLines m_OutLinesHeader = new TOutLines();

        /// <summary>
        /// The tree nodes are only stored here. The combo boxes are filled in the Shown handler, so
        /// the lists mean nothing before the form is shown. BuildingNode may be null, in which case
        /// every child of ProjectNode is offered.
        /// </summary>
        public LoadBuildingDxfForm(TreeNode ProjectNode,TreeNode BuildingNode,TreeNode BuildingLayerNode)
        {
            InitializeComponent();

            m_ProjectNode = ProjectNode;
            m_BuildingNode = BuildingNode;
            m_BuildingLayerNode = BuildingLayerNode;
            m_cFun = new TFunctions();
            m_cFun.AdjustToLabel(label4, textBox1);
            m_cFun.AdjustToLabel(label6, comboBox3);
            m_cFun.AdjustToLabel(label3, comboBox1);
            m_cFun.AdjustToLabel(label3, checkBox1);
            m_cFun.AdjustToLabel(label5, comboBox2);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The point-import options only apply while automatic point import is on, so the panel
            // is hidden otherwise.
            panel1.Visible = checkBox1.Checked;
        }

        private void LoadBuildingDxfForm_Shown(object sender, EventArgs e)
        {
            TreeNode node;
            ComboBoxItem pComboBoxItem;
            int nIndex = 0;

            // Index 0 is the first unit in the designer list. The DS tolerances and AdjustUnit
            // both index fUnitParameter with this value, so it must not stay at -1.
            comboBox3.SelectedIndex = 0;

            comboBox1.Items.Clear();

            // When a building is given, only that one is offered. Otherwise each child of the
            // project node becomes a choice and the first entry is selected.
            if (m_BuildingNode != null)
            {
                pComboBoxItem = new ComboBoxItem(m_BuildingNode.Text, m_BuildingNode);
                comboBox1.Items.Add(pComboBoxItem);
            }
            else
            {
                node = m_ProjectNode.FirstNode;
                for (; node != null; node = node.NextNode)
                {
                    pComboBoxItem = new ComboBoxItem(node.Text,node);
                    if (node == m_BuildingNode)
                        nIndex = comboBox1.Items.Add(pComboBoxItem);
                    else
                        comboBox1.Items.Add(pComboBoxItem);
                }
            }
            // Setting SelectedIndex raises comboBox1_SelectedIndexChanged, which sets
            // m_BorderInNode and fills comboBox2. An empty list means the project has no building
            // or pit, so the dialog closes after the message.
            if (comboBox1.Items.Count > 0)  comboBox1.SelectedIndex = nIndex;
            else
            {
                MessageBox.Show("请先为工程:" + m_ProjectNode.Text + " 添加基坑/建筑物。");
                Close();
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Shared by the text changes of textBox1 and comboBox1. OK is enabled only when the
            // path names an existing file and a building has been chosen.
            if (System.IO.File.Exists(textBox1.Text) && m_BorderInNode != null)
                button2.Enabled = true;
            else
                button2.Enabled = false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Assigning the file name raises textBox1_TextChanged, which re-evaluates the OK
            // button.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBox1.Text = openFileDialog1.FileName;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            string sText = comboBox1.Text.Trim();
            // The loader's result is headed by a sentinel, so an empty Next means nothing usable
            // was read.
            TDxfMap pDxfMapHeader = m_cFun.LoadADxfFile(textBox1.Text);
            if (pDxfMapHeader.Next != null)
            {
                // Order matters here. GetBorderLine builds both lists in raw drawing units, with
                // its tolerances scaled by the unit factor. Only afterwards does AdjustUnit divide
                // every coordinate by that factor.
                GetBorderLine(pDxfMapHeader);                   //获取轮廓线
                AdjustUnit();                                   //调整单位
                DialogResult result;                            //用户对话框返回值
                TOutLines pOutLines;
                Building pBuilding;
                // The question is asked whenever new outline points exist. Yes replaces the
                // building's outline chain with the new one. No keeps the old chain but puts the
                // new points in front of it. Cancel leaves the building unchanged.
                if (m_OutLinesHeader.Next != null)              //导入沉降缝、剪力墙、基坑边线、天井等信息
                {
                    pBuilding = (Building)m_BorderInNode.Tag;
                    result = MessageBox.Show(m_BorderInNode.Text + " 的轮廓坐标已存在。替换原有轮廓坐标吗?", 
                                             "输入建筑物/基坑轮廓坐标", MessageBoxButtons.YesNoCancel, 
                                             MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        pBuilding.ONext = m_OutLinesHeader.Next;
                    }
                    else if (result == DialogResult.No)
                    {
                        pOutLines = m_OutLinesHeader;
                        // Walk to the tail of the new chain so the existing chain can be attached
                        // after it.
                        for (; pOutLines.Next != null; pOutLines = pOutLines.Next);
                        pOutLines.Next = pBuilding.ONext;
                        pBuilding.ONext = m_OutLinesHeader.Next;
                    }
                }
                else
                    MessageBox.Show("所选 Dxf 文件中没有轮廓点。");
                //导入监测点信息
                if (checkBox1.Checked)
                    if (m_PointsInNode == null)
                        MessageBox.Show("无 监测点导入 节点。");
                    else if (m_TVertixHeader.Next != null)       //导入监测点
                    {
                        pBuilding = (Building)m_PointsInNode.Tag;
                        // Each text point is matched by exact name against the existing child
                        // nodes. A match is updated only when checkBox3 is checked, and a missing
                        // name creates a new point. Duplicate names in the file hit the same point
                        // twice. Example: 'A' at (1,2) then 'A' at (3,4), with no existing 'A',
                        // gives one point at (3,4) with checkBox3 checked and at (1,2) without it.
                        for (TVertix pVertix = m_TVertixHeader.Next;pVertix != null ; pVertix = pVertix.Next)
                        {
                            SettlementPoints pSp = PointInBuilding(pVertix);
                            if (pSp != null)                //存在监测点
                            {
                                if (!checkBox3.Checked)     //不更新
                                    pSp = null;
                            }
                            else
                                pSp = AddAPoint(pVertix);
                            // New points were already placed by AddAPoint. SetToPoint is still
                            // applied so that they can also be snapped to the border.
                            if (pSp != null)
                                SetToPoint(pSp, pVertix);
                        }
                        // For BuildingID 16 (a crack, per the message) a point named 长度 is needed.
                        // If none exists and the user agrees, the first text point is renamed and
                        // a new point is created from it. That point gets Checked 5 in AddAPoint.
                        if (pBuilding.ThisData.BuildingID == 16)    //裂缝,要有长度测点
                            if( m_cFun.GetASettlementPoints(pBuilding, "长度") == null)
                                if (MessageBox.Show("该裂缝还没有长度节点，需要添加吗?", "裂缝长度测点信息",
		                                    MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk, 
                                            MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                    {
                                        m_TVertixHeader.Next.Name = "长度";
                                        AddAPoint(m_TVertixHeader.Next);
                                    }
                    }
                    else
                        MessageBox.Show("所选 Dxf 文件中没有监测点。");
            }
            else
                MessageBox.Show("所选 Dxf 文件中没有所需数据。");
        }

        //调整图像单位
        private void AdjustUnit()
        {
            // Divides every outline coordinate (x, y, z) and every text point (x, y) by the factor
            // of the unit chosen in comboBox3. It must run once per GetBorderLine, because a
            // second pass would divide again. Example: with factor f, a raw x of 2500 becomes
            // 2500/f.
            TVertix pVertix;
            for (TOutLines pOutLines = m_OutLinesHeader.Next; pOutLines != null; pOutLines = pOutLines.Next)
            {
                pOutLines.ThisData.x = pOutLines.ThisData.x / m_cFun.fUnitParameter[comboBox3.SelectedIndex];
                pOutLines.ThisData.y = pOutLines.ThisData.y / m_cFun.fUnitParameter[comboBox3.SelectedIndex];
                pOutLines.ThisData.z = pOutLines.ThisData.z / m_cFun.fUnitParameter[comboBox3.SelectedIndex];
            }
            pVertix = m_TVertixHeader.Next;
            for (; pVertix != null; pVertix = pVertix.Next)
            {
                pVertix.x = pVertix.x / m_cFun.fUnitParameter[comboBox3.SelectedIndex];
                pVertix.y = pVertix.y / m_cFun.fUnitParameter[comboBox3.SelectedIndex];
            }
        }

        //添加监测点
        private SettlementPoints AddAPoint(TVertix pVertix)
        {
            TreeNode pTreeNode;
            SettlementPoints pSettlementPoint;
            int nType,PointsType=0;
            // Points are always created on the node chosen in comboBox2, and they take the type of
            // that node's Building.
            Building pBuilding = (Building)m_PointsInNode.Tag;

            nType = pBuilding.ThisData.BuildingID;
            // BuildingID 0 is mapped to type 13 before the point is created.
            if(nType == 0)  nType = 13;
            //若是水平位移,则选定水平位移类型
            if (nType == 11)
            {
                // A result of 100 from GetBuildingsPointType is treated as undecided, so the user
                // is asked. Yes gives type 1 (coordinates) and No keeps 0 (distance).
                PointsType = m_cFun.GetBuildingsPointType(pBuilding);
                if ( PointsType == 100)
                {
                    PointsType = 0;
                    if (MessageBox.Show("请选择 " + m_BorderInNode.Text + " 的水平位移观测值数据类型：坐标(Yes),距离(No)。",
                                        "选择水平位移观测值数据类型",
		                                MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk, 
                                        MessageBoxDefaultButton.Button1)==DialogResult.Yes)
                        PointsType = 1;
                }
            }
            //添加监测
            pSettlementPoint = new SettlementPoints(nType,PointsType);
            pSettlementPoint.ThisData.x = pVertix.x;
            pSettlementPoint.ThisData.y = pVertix.y;
            // The point is pushed onto the front of the SNext list, while its tree node is
            // appended at the end of the children. The list order and the tree order are therefore
            // opposite.
            pSettlementPoint.Next = pBuilding.SNext;
            pBuilding.SNext = pSettlementPoint;
            pBuilding.ThisData.PointsNumber++;
            pTreeNode = new TreeNode(pVertix.Name);
            // A 长度 point of type 16 gets Checked 5, and that value also becomes the node's state
            // image below.
            if (nType == 16 && pVertix.Name == "长度")  pSettlementPoint.ThisData.Checked = 5;
            pTreeNode.Tag = pSettlementPoint;
            m_PointsInNode.Nodes.Add(pTreeNode);
            // The node text is copied into the fixed name bytes, so the node and the point data
            // carry the same name.
            m_cFun.CopyStringToBytes(pTreeNode.Text, pSettlementPoint.ThisData.PointsName1);
            pTreeNode.ImageIndex = m_cFun.GetAImageIndex(nType);
            pTreeNode.StateImageIndex = pSettlementPoint.ThisData.Checked;
            return pSettlementPoint;
        }

        //设置监测点
        private void SetToPoint(SettlementPoints sp,TVertix pVertix)
        {
            // The snap target is the outline of m_BorderInNode, which the OK handler has just
            // updated. The point itself may belong to a different node chosen in comboBox2.
            Building pBuilding = (Building)m_BorderInNode.Tag;
            sp.ThisData.x = pVertix.x;
            sp.ThisData.y = pVertix.y;
            // With checkBox2 checked, SetPointToBorder may change the coordinates that were just
            // set.
            if (checkBox2.Checked)
                m_cFun.SetPointToBorder(sp, pBuilding);
        }

        //监测点是否在建筑物/基坑中
        private SettlementPoints PointInBuilding(TVertix pVertix)
        {
            // Linear search of the direct children of m_PointsInNode by exact text. The first
            // match wins, and null means the name is new.
            TreeNode node = m_PointsInNode.FirstNode;
            SettlementPoints sp = null;
            for (; node != null; node = node.NextNode)
            {
                if (node.Text == pVertix.Name)
                {
                    sp = (SettlementPoints)node.Tag;
                    break;
                }
            }
            return sp;
        }

        //线
        public THLineData DxfLINES(TDxfEntity pLayerEntities)
        {
            // Each entity converter returns a header node followed by one node per point in x1/y1.
            // The header's x2 holds the point count and its y2 the closure flag: 10 is closed, 0
            // is open, and DealWithContourOutLines treats anything below 5 as open.
            THLineData LLine;
            TPositionOfDxfEntities pDxfPosition = pLayerEntities.PositionData;
            // The endpoints are x/y and u/v. When their DS does not exceed 0.01·f (f being the
            // unit factor), the line is dropped by returning null, which InsertToContourLines
            // ignores.
            if (m_cFun.DS(pDxfPosition.ThisData.x, pDxfPosition.ThisData.y, 0, pDxfPosition.ThisData.u, pDxfPosition.ThisData.v, 0) > 0.01 * m_cFun.fUnitParameter[comboBox3.SelectedIndex])
            {
                LLine = new THLineData(); LLine.Next = null;
                THLineData LLForm = LLine;
                LLine.x2 = 2.0; LLine.y2 = 0;
                LLForm.Next = new THLineData();
                LLForm = LLForm.Next; LLForm.Next = null;
                LLForm.x1 = pDxfPosition.ThisData.x;
                LLForm.y1 = pDxfPosition.ThisData.y;
                LLForm.Next = new THLineData();
                LLForm = LLForm.Next; LLForm.Next = null;
                LLForm.x1 = pDxfPosition.ThisData.u;
                LLForm.y1 = pDxfPosition.ThisData.v;
            }
            else
                LLine = null;
            return LLine;
        }

        //多义线
        public THLineData DxfPOLYLINES(TDxfEntity pLayerEntities)
        {
            TPositionOfDxfEntities pDxfPosition;
            THLineData LLine, LLForm, LLTo;
            int nLine = 0;
            //轮廓线	 
            LLine = new THLineData();
            LLine.Next = null;
            LLForm = LLine;
            // The vertices start after PositionData. The first vertex is always kept, and any
            // later one only when its DS from the last kept vertex exceeds 0.01·f.
            pDxfPosition = pLayerEntities.PositionData.Next;
            for (; pDxfPosition != null; pDxfPosition = pDxfPosition.Next)
            {
                LLTo = new THLineData();
                LLTo.x1 = pDxfPosition.ThisData.x;
                LLTo.y1 = pDxfPosition.ThisData.y;
                LLTo.Next = null;
                if (nLine == 0)
                {
                    nLine++;
                    LLForm.Next = LLTo;
                    LLForm = LLForm.Next;
                }
                else if (m_cFun.DS(LLForm.x1, LLForm.y1, 0, LLTo.x1, LLTo.y1, 0) > 0.01 * m_cFun.fUnitParameter[comboBox3.SelectedIndex])
                {
                    nLine++;
                    LLForm.Next = LLTo;
                    LLForm = LLForm.Next;
                }
            }
            LLine.x2 = nLine;
            LLine.y2 = 0;
            if (nLine > 2)                 //闭合的线: ,精度要求在0.005米,Fres=1,最接近的赋给LLFrom
            {
                pDxfPosition = pLayerEntities.PositionData.Next;
                // Example with f = 1: vertices (0,0), (10,0), (10,10), (0,0.003) are all kept. The
                // last lies 0.003 from the first, under 0.005, so it is moved onto (0,0) and the
                // chain is closed without an extra point.
                if (Math.Sqrt((pDxfPosition.ThisData.x - LLForm.x1) * (pDxfPosition.ThisData.x - LLForm.x1) + (pDxfPosition.ThisData.y - LLForm.y1) * (pDxfPosition.ThisData.y - LLForm.y1)) < 0.005 * m_cFun.fUnitParameter[comboBox3.SelectedIndex])
                {
                    LLForm.x1 = pDxfPosition.ThisData.x;
                    LLForm.y1 = pDxfPosition.ThisData.y;
                    LLine.y2 = 10;
                }
                else if (Math.Abs(pLayerEntities.ThisData.fres - 1) < 0.00001 || Math.Abs(pLayerEntities.ThisData.fres - 129) < 0.00001)
                {
                    LLForm.Next = new THLineData();
                    LLForm = LLForm.Next;
                    LLForm.x1 = pDxfPosition.ThisData.x;
                    LLForm.y1 = pDxfPosition.ThisData.y;
                    LLForm.Next = null;
                    LLine.x2 = LLine.x2 + 1; LLine.y2 = 10;
                }
            }
            else if (nLine < 2)
            {
                MessageBox.Show("闭合轮廓点数小于" + (nLine + 1).ToString() + "，已被忽略。");
                LLine = null;
            }
            return LLine;
        }

        //椭圆			
        public THLineData DxfELLIPSE(TDxfEntity pLayerEntities)
        {
            THLineData LLine, LLForm, LLTo;
            int nLine = 0;
            double fMajor = 0, fMinor = 0, fAngle;
            //椭圆	 
            fMajor = m_cFun.DS(pLayerEntities.PositionData.ThisData.u, pLayerEntities.PositionData.ThisData.v, 0, 0, 0, 0);
            fMinor = fMajor * pLayerEntities.ThisData.fres;
            fAngle = -m_cFun.GetAngle(pLayerEntities.PositionData.ThisData.u, pLayerEntities.PositionData.ThisData.v);

            double fCos = Math.Cos(fAngle), fSin = Math.Sin(fAngle);
            double x, y, xx, yy;
            // Start and end parameters come from the next position node. An end below the start is
            // wrapped by 2π.
            x = pLayerEntities.PositionData.Next.ThisData.x;
            y = pLayerEntities.PositionData.Next.ThisData.y;
            if (y < x) y = y + 2 * Math.PI;
            LLine = new THLineData();
            LLine.Next = null;
            LLForm = LLine;
            // Samples are taken every 0.09 from the start while below the end, and then the exact
            // end point is added. Example: start 0 and end 2π give 70 samples (0 to 6.21) plus the
            // end, so 71 points. The result is flagged closed.
            while (x < y)
            {
                LLTo = new THLineData();
                xx = fMajor * Math.Cos(x);
                yy = fMinor * Math.Sin(x);
                LLTo.x1 = pLayerEntities.PositionData.ThisData.x + xx * fCos + yy * fSin; //圆心,加对应坐标
                LLTo.y1 = pLayerEntities.PositionData.ThisData.y - xx * fSin + yy * fCos;
                LLTo.Next = null;
                x = x + 0.09;
                nLine++;
                LLForm.Next = LLTo;
                LLForm = LLForm.Next;
            }
            LLine.x2 = nLine;
            LLine.y2 = 0;
            LLForm.Next = new THLineData();
            LLForm = LLForm.Next;
            xx = fMajor * Math.Cos(y);
            yy = fMinor * Math.Sin(y);
            LLForm.x1 = pLayerEntities.PositionData.ThisData.x + xx * fCos + yy * fSin;
            LLForm.y1 = pLayerEntities.PositionData.ThisData.y - xx * fSin + yy * fCos;
            LLForm.Next = null;
            LLine.x2 = LLine.x2 + 1;
            LLine.y2 = 10;
            return LLine;
        }

        //圆
        public THLineData DxfCIRCLE(TDxfEntity pLayerEntities)
        {
            THLineData LLine, LLForm, LLTo;
            int nLine = 0;
            double x = 0;

            //圆	 
            LLine = new THLineData();
            LLine.Next = null;
            LLForm = LLine;
            // fres is used as the radius. Sampling from 0 in steps of 0.09 gives 70 points (angles
            // 0 to 6.21). A final point at angle 0 repeats the first, giving x2 = 71 and a closed
            // flag.
            while (x < 2 * Math.PI)
            {
                LLTo = new THLineData();
                LLTo.x1 = pLayerEntities.PositionData.ThisData.x + pLayerEntities.ThisData.fres * Math.Cos(x); //圆心,加对应坐标
                LLTo.y1 = pLayerEntities.PositionData.ThisData.y + pLayerEntities.ThisData.fres * Math.Sin(x);
                LLTo.Next = null;
                x = x + 0.09;
                nLine++;
                LLForm.Next = LLTo;
                LLForm = LLForm.Next;
            }
            LLine.x2 = nLine;
            LLine.y2 = 0;
            LLForm.Next = new THLineData();
            LLForm = LLForm.Next;
            LLForm.x1 = pLayerEntities.PositionData.ThisData.x + pLayerEntities.ThisData.fres * Math.Cos(0); //圆心,加对应坐标
            LLForm.y1 = pLayerEntities.PositionData.ThisData.y + pLayerEntities.ThisData.fres * Math.Sin(0);
            LLForm.Next = null;
            LLine.x2 = LLine.x2 + 1;
            LLine.y2 = 10;
            return LLine;
        }

        //弧
        public THLineData DxfARC(TDxfEntity pLayerEntities)
        {
            THLineData LLine, LLForm, LLTo;
            int nLine = 0;
            double x = 0, y = 0;
            LLine = new THLineData();
            LLine.Next = null;
            LLForm = LLine;
            // u and v are the start and end angles in degrees, converted here to radians.
            x = (Math.PI * pLayerEntities.PositionData.ThisData.u) / 180.0;
            y = (Math.PI * pLayerEntities.PositionData.ThisData.v) / 180.0;
            // The end is wrapped by 2π when it lies at or before the start. One step is then taken
            // off the end before sampling so the last sample does not land almost on the exact end
            // point added below. The start is always sampled, so an arc shorter than one step still
            // keeps both its ends.
            if (y <= x) y = y + 2 * Math.PI;
            y = y - 0.09;

            // Example: 0° to 90° gives y = π/2 − 0.09 ≈ 1.481, so samples fall at 0, 0.09, …, 1.44
            // (17 points). The exact end at π/2 then makes 18. The arc stays open (y2 = 0) so it
            // can be joined to its neighbours.
            while (x < y || nLine == 0)
            {
                LLTo = new THLineData();
                LLTo.x1 = pLayerEntities.PositionData.ThisData.x + pLayerEntities.ThisData.fres * Math.Cos(x);
                LLTo.y1 = pLayerEntities.PositionData.ThisData.y + pLayerEntities.ThisData.fres * Math.Sin(x);
                LLTo.Next = null;
                x = x + 0.09;
                nLine++;
                LLForm.Next = LLTo;
                LLForm = LLForm.Next;
            }
            LLine.x2 = nLine;
            LLine.y2 = 0;
            LLForm.Next = new THLineData();
            LLForm = LLForm.Next;
            y = y + 0.09;
            LLForm.x1 = pLayerEntities.PositionData.ThisData.x + pLayerEntities.ThisData.fres * Math.Cos(y);
            LLForm.y1 = pLayerEntities.PositionData.ThisData.y + pLayerEntities.ThisData.fres * Math.Sin(y);
            LLForm.Next = null;
            LLine.x2 = LLine.x2 + 1;
            return LLine;
        }
        //文本
        public TVertix GetADxfTEXT(TDxfEntity pLayerEntities,TVertix pTVertix)
        {
            // Appends one text point after pTVertix and returns the new tail, so GetBorderLine
            // keeps appending in reading order. The insertion point becomes x/y, and the trimmed
            // text becomes the name used to match existing points.
            pTVertix.Next = new TVertix();
            pTVertix = pTVertix.Next;
            pTVertix.x = pLayerEntities.PositionData.ThisData.x;
            pTVertix.y = pLayerEntities.PositionData.ThisData.y;
            pTVertix.Name = pLayerEntities.ThisData.cText.Trim();
            return pTVertix;
        }

        //由DXF生成棱线轮廓坐标数据文件
        public void GetBorderLine(TDxfMap pDxfMapHeader)
        {
            TDxfMap pDxfMap;
            TDxfEntity pLayerEntities;
            TVertix pTempVertix;
            THLineData pLine = null;

            // The text-point list is cleared here, but m_OutLinesHeader is only rebuilt in
            // DealWithContourOutLines.
            m_TVertixHeader.Next = null;
            // pContour is a sentinel that collects one entry per converted entity.
            TContour pContour = new TContour();
            pContour.Next = null;
            pTempVertix = m_TVertixHeader;
            pDxfMap = pDxfMapHeader.Next;
            for (; pDxfMap != null; pDxfMap = pDxfMap.Next)
            {
                pLayerEntities = pDxfMap.LayerEntities.Next;
                // Layers with a negative iStandardflags are skipped entirely.
                if (pDxfMap.ThisData.iStandardflags >= 0)
                    for (; pLayerEntities != null; pLayerEntities = pLayerEntities.Next)
                    {
                        // Entity codes 7 and 9, and any code without a case, produce nothing.
                        switch (pLayerEntities.ThisData.iEntityCode)
                        {
                            case 1:     //圆
                                pLine = DxfCIRCLE(pLayerEntities);
                                InsertToContourLines(pLine, pContour);
                                break;
                            case 2:     //弧
                                pLine = DxfARC(pLayerEntities);
                                InsertToContourLines(pLine, pContour);
                                break;
                            case 3:     //线
                                pLine = DxfLINES(pLayerEntities);
                                InsertToContourLines(pLine, pContour);
                                break;
                            case 4:     //多义线
                            case 5:
                            case 6:
                                pLine = DxfPOLYLINES(pLayerEntities);
                                InsertToContourLines(pLine, pContour);
                                break;
                            case 7:
                                break;
                            case 8:     //文本:文本控制点
                                pTempVertix = GetADxfTEXT(pLayerEntities, pTempVertix);
                                break;
                            case 9:
                                break;
                            case 10:    //椭圆
                                pLine = DxfELLIPSE(pLayerEntities);
                                InsertToContourLines(pLine, pContour);
                                break;
                        }
                    }
            }
            DealWithContourOutLines(pContour);                  //处理轮廓线
        }

        //连接轮廓线
        private void DealWithContourOutLines(TContour ContourOutLines)
        {
            TOutLines pContourOutLines;
            THLineData LLForm, LTo, LFirst, LLBack, LTemp, LLBackTo, LTemp1;
            TContour pContour, pFirstToContour;
            bool bInsert = false;

            // First pass: each open contour A is compared with every later open contour B. When an
            // end of A lies within 0.005·f of an end of B (by DS), B's points are spliced into A
            // and B is marked used by nulling pContour. The shared end appears only once, so A's
            // count grows by B's count minus one.
            pContour = ContourOutLines.Next;      //开始查找
            for (; pContour != null; pContour = pContour.Next)
            {
                if (pContour.pContour != null)
                    if (pContour.pContour.y2 < 5)       //未封闭
                    {
                        pFirstToContour = pContour.Next;    //后面开始查找
                        while (pFirstToContour != null)
                        {
                            bInsert = false;
                            if (pFirstToContour.pContour != null)
                                if (pFirstToContour.pContour.y2 < 5)     //未封闭
                                {
                                    // LLForm and LTemp are A's first and last points; LLBack and
                                    // LTemp1 are B's first and last points.
                                    LLForm = pContour.pContour.Next;   //始末端点
                                    for (LTemp = LLForm; LTemp.Next != null; LTemp = LTemp.Next) { }
                                    LLBack = pFirstToContour.pContour.Next;
                                    for (LTemp1 = LLBack; LTemp1.Next != null; LTemp1 = LTemp1.Next) { }
                                    // Case where A's first point meets B's first point. B's points
                                    // after its first are moved one by one to A's front, which
                                    // reverses them. The joined chain now runs from B's last point
                                    // to A's last point, and if those meet, A is closed and the
                                    // scan for A ends.
                                    if (m_cFun.DS(LLForm.x1, LLForm.y1, 0, LLBack.x1, LLBack.y1, 0) < 0.005 * m_cFun.fUnitParameter[comboBox3.SelectedIndex])  //正向左对左,第2为逆向
                                    {
                                        LFirst = pContour.pContour;
                                        for (LTo = LLBack.Next; LTo != null; LTo = LLBackTo)
                                        {
                                            LLBackTo = LTo.Next;
                                            LTo.Next = LFirst.Next;
                                            LFirst.Next = LTo;
                                        }
                                        LFirst.x2 = LFirst.x2 + pFirstToContour.pContour.x2 - 1;
                                        pFirstToContour.pContour = null;     //轮廓使用标记
                                        if (m_cFun.DS(LTemp1.x1, LTemp1.y1, 0, LTemp.x1, LTemp.y1, 0) < 0.005 * m_cFun.fUnitParameter[comboBox3.SelectedIndex]) { LFirst.y2 = 10; break; }
                                        bInsert = true;
                                    }
                                    else if (m_cFun.DS(LLForm.x1, LLForm.y1, 0, LTemp1.x1, LTemp1.y1, 0) < 0.005 * m_cFun.fUnitParameter[comboBox3.SelectedIndex])
                                    {
                                        LFirst = pContour.pContour;
                                        LTemp1.Next = LFirst.Next.Next;
                                        LFirst.Next = LLBack;
                                        LFirst.x2 = LFirst.x2 + pFirstToContour.pContour.x2 - 1;
                                        pFirstToContour.pContour = null;
                                        if (m_cFun.DS(LLBack.x1, LLBack.y1, 0, LTemp.x1, LTemp.y1, 0) < 0.005 * m_cFun.fUnitParameter[comboBox3.SelectedIndex]) { LFirst.y2 = 10; break; }
                                        bInsert = true;
                                    }
                                    else if (m_cFun.DS(LTemp.x1, LTemp.y1, 0, LLBack.x1, LLBack.y1, 0) < 0.005 * m_cFun.fUnitParameter[comboBox3.SelectedIndex])
                                    {
                                        LFirst = pContour.pContour;
                                        LTemp.Next = LLBack.Next;
                                        LFirst.x2 = LFirst.x2 + pFirstToContour.pContour.x2 - 1;
                                        pFirstToContour.pContour = null;
                                        if (m_cFun.DS(LLForm.x1, LLForm.y1, 0, LTemp1.x1, LTemp1.y1, 0) < 0.005 * m_cFun.fUnitParameter[comboBox3.SelectedIndex]) { LFirst.y2 = 10; break; }
                                        bInsert = true;
                                    }
                                    else if (m_cFun.DS(LTemp.x1, LTemp.y1, 0, LTemp1.x1, LTemp1.y1, 0) < 0.005 * m_cFun.fUnitParameter[comboBox3.SelectedIndex])
                                    {
                                        LFirst = LTemp;
                                        for (LTo = LLBack; LTo.Next.Next != null; LTo = LTo.Next) { }
                                        LTo.Next = null;
                                        for (LTo = pFirstToContour.pContour; LTo.Next != null; LTo = pFirstToContour.pContour)
                                        {
                                            for (LLBackTo = LTo; LLBackTo.Next.Next != null; LLBackTo = LLBackTo.Next) { }
                                            LFirst.Next = LLBackTo.Next; LFirst = LFirst.Next;
                                            LLBackTo.Next = null;
                                        }
                                        LFirst = pContour.pContour;
                                        LFirst.x2 = LFirst.x2 + pFirstToContour.pContour.x2 - 1;
                                        pFirstToContour.pContour = null;
                                        if (m_cFun.DS(LLForm.x1, LLForm.y1, 0, LLBack.x1, LLBack.y1, 0) < 0.005 * m_cFun.fUnitParameter[comboBox3.SelectedIndex]) { LFirst.y2 = 10; break; }
                                        bInsert = true;
                                    }
                                }
                            // After a join A's ends have moved, so the scan restarts at the
                            // contour after A to retry contours it had already passed.
                            if (bInsert)
                                pFirstToContour = pContour.Next;    //本轮廓查找
                            else
                                pFirstToContour = pFirstToContour.Next;
                        }
                    }
            }

            // Second pass: the points of every surviving contour are copied in order into one
            // TOutLines chain. Open contours get their first point repeated at the end.
            m_OutLinesHeader.Next = null;
            pContourOutLines = m_OutLinesHeader;
            pContour = ContourOutLines.Next;
            for (; pContour != null; pContour = pContour.Next)
            {
                if (pContour.pContour != null)
                {
                    LTemp = pContour.pContour.Next;
                    for (; LTemp != null; LTemp = LTemp.Next)
                    {
                        pContourOutLines.Next = new TOutLines();
                        pContourOutLines = pContourOutLines.Next;
                        pContourOutLines.ThisData.x = LTemp.x1;
                        pContourOutLines.ThisData.y = LTemp.y1;
                    }
                    if (pContour.pContour.y2 < 5)
                    {
                        pContourOutLines.Next = new TOutLines();
                        pContourOutLines = pContourOutLines.Next;
                        pContourOutLines.ThisData.x = pContour.pContour.Next.x1;
                        pContourOutLines.ThisData.y = pContour.pContour.Next.y1;
                    }
                }
            }
        }

        private void InsertToContourLines(THLineData FromOutLines, TContour ToContourOutLines)
        {
            // Null results from the converters are ignored. Entries are pushed in front of the
            // sentinel's Next, so contours end up in reverse reading order.
            if (FromOutLines == null)  return;
            TContour pContour = new TContour();
            pContour.pContour = FromOutLines;
            pContour.Next = ToContourOutLines.Next;
            ToContourOutLines.Next = pContour;
        }

        //选择建筑物或基坑名称
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the building resets the point target and rebuilds comboBox2.
            ComboBoxItem item = (ComboBoxItem)comboBox1.SelectedItem;
            m_BorderInNode = (TreeNode)item.Value;
            comboBox2.Items.Clear();
            m_PointsInNode = null;
            Building pBuilding = (Building)m_BorderInNode.Tag;
            int nIndex = 0;
            // For BuildingID 1 or 2 the points go to one of the building's child nodes, with
            // m_BuildingLayerNode preselected when it is among them. Other buildings take points
            // on their own node.
            if (pBuilding.ThisData.BuildingID == 1 || pBuilding.ThisData.BuildingID == 2)
            {
                TreeNode node = m_BorderInNode.FirstNode;
                for (; node != null; node = node.NextNode)
                {
                    item = new ComboBoxItem(node.Text,node);
                    if (node == m_BuildingLayerNode)
                        nIndex = comboBox2.Items.Add(item);     
                    else
                        comboBox2.Items.Add(item);
                }
            }
            else
            {
                item = new ComboBoxItem(m_BorderInNode.Text,m_BorderInNode);
                comboBox2.Items.Add(item);
            }
            // An empty comboBox2 (building 1 or 2 without children) leaves m_PointsInNode null,
            // which the OK handler reports. Because Clear reset the index, selecting here raises
            // comboBox2_SelectedIndexChanged.
            if(comboBox2.Items.Count>0)     comboBox2.SelectedIndex = nIndex;
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sets the node that AddAPoint and PointInBuilding work on.
            ComboBoxItem item = (ComboBoxItem)comboBox2.SelectedItem;
            m_PointsInNode = (TreeNode)item.Value;
        }
    }
}
