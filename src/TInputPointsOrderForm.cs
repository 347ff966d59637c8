/*
 * Lets the user build, save and delete ordered chains of survey points by clicking on a plan
 * drawing of a building, and keeps a separate list for a report record. On Shown the form builds
 * its own chain of sequence strings from the building's chain, and every add or delete edits that
 * chain and the combo box together. The building's chain is replaced only if the user says yes
 * when the form closes. While a sequence is being entered, MouseMove picks the point under the
 * cursor and rubber-bands a line to it, DoubleClick appends it to the chain headed by OrderedSP,
 * and Paint redraws the plan, the chain and the button states.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Settlement10x
{
    //插入测点顺序窗体
    public class TInputPointsOrderForm : Form
    {
        //定义
        public TMapOfBuilding MapOfBHeader = new TMapOfBuilding();
        public bool HaveSelectedAnOrder = false;
        /// <summary>
        /// Screen-coordinate endpoints of the rubber-band line; RV_LineTo moves m_p2 into m_p1 so
        /// successive LineTo calls chain.
        /// </summary>
        private Point m_p1 = Point.Empty;
        private Point m_p2 = Point.Empty;
        /// <summary>
        /// Point of TotalOrderedSP under the cursor, or null when none lies within 5 pixels;
        /// DoubleClick appends it and then clears it.
        /// </summary>
        public SettlementPoints SelectedSP = null;
        /// <summary>
        /// Negative means no target yet, and DrawInsertLine draws nothing until MouseMove sets a
        /// real position.
        /// </summary>
        private double fDrawToX = -100;
        private double fDrawToY = 0;
        private bool bHasStarted = false;               //起始测点是否已经确定了？
        private int iPointNums = 0;                     //当前插入点序列中的点数量
        /// <summary>
        /// Dummy header of the form's working chain of sequence strings; real entries start at
        /// Next, and FormClosing hands only those to the building.
        /// </summary>
        private ByteStrings512 NewByteStrings512 = null;
        /// <summary>
        /// Count of entries after the NewByteStrings512 header; a new combo item is numbered with
        /// it, so with 4 entries the next is prefixed "5:".
        /// </summary>
        private int NewZKTNum = 0;
        private bool ZKTChenged = false;                //测点序列表是否变化了
        private TFunctions m_pFun = new TFunctions();
        public bool cCloseDraftMapForm = false;

        private System.ComponentModel.IContainer components = null;

        private Panel panel1;
        public PictureBox pictureBox1;
        private Label label1;
        private Button button2;
        private Button button1;
        public ComboBox comboBox1;
        private Button button3;

        private TCurveMapCfg m_pCurveMapCfg;            // 绘图配置指针
        public SettlementPoints TotalOrderedSP;         //总的测点ID指针
        public SettlementPoints OrderedSP;              //当前画面上的插入点序列指针
        public SettlementPoints LastSP;                 //插入点序列的最后一个点的指针
        public ByteStrings512 m_cDelectedZKTString;     //删除掉的测点序列
        public ByteStrings512 m_cNewDelectedZKTString;  //新删除掉的测点序列
        public string cpName1;                          //起始点名
        public string cpName2;                          //终止点名
        public TSTProject CurrentProject;               //当前工程名
        public Building CurrentBuilding;                //当前房屋指针
        private TLineMapCfg m_pLineMapCfg;

        //以下为程序代码

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TInputPointsOrderForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button3 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(872, 33);
            this.panel1.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(744, 3);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(40, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "删除";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(704, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(40, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "加入";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(65, 4);
            this.comboBox1.MaxLength = 510;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(633, 20);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "测点序列:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 33);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(872, 455);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.pictureBox1_PreviewKeyDown);
            this.pictureBox1.Resize += new System.EventHandler(this.pictureBox1_Resize);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(784, 3);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(40, 23);
            this.button3.TabIndex = 4;
            this.button3.Text = "取消";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // TInputPointsOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(872, 488);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimizeBox = false;
            this.Name = "TInputPointsOrderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "平面略图";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TInputPointsOrderForm_FormClosing);
            this.Shown += new System.EventHandler(this.TInputPointsOrderForm_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //构造函数
        public TInputPointsOrderForm(TLineMapCfg pLineMapCfg)
            : base()
        {
            // MouseWheel is wired here rather than in the designer block.
            InitializeComponent();
            pictureBox1.MouseWheel += new MouseEventHandler(this.pictureBox1_MouseWheel);
            m_pLineMapCfg = pLineMapCfg;
            OrderedSP = null;
            LastSP = null;
            SelectedSP = null;
            cpName1 = "";
            cpName2 = "";
            CurrentBuilding = null;
            // Empty header; sequences deleted in this session are pushed in after it and joined to
            // m_cDelectedZKTString only if the user saves.
            m_cNewDelectedZKTString = new ByteStrings512();

            //建立绘图配置结构
            m_pCurveMapCfg = new TCurveMapCfg(1, m_pLineMapCfg.ThisCfg.PointsID);
            // Switches off the name, scale, date, day-count, maximum and date-range flags on the
            // config that both map nodes share.
            m_pCurveMapCfg.ThisCfg.m_bMapName = false;
            m_pCurveMapCfg.ThisCfg.m_bMapScale = false;
            m_pCurveMapCfg.ThisCfg.m_bTimesDate = false;

            m_pCurveMapCfg.ThisCfg.m_bTimesDays = false;
            m_pCurveMapCfg.ThisCfg.m_bMaxH = false;
            m_pCurveMapCfg.ThisCfg.m_bMaxSpeed = false;
            m_pCurveMapCfg.ThisCfg.m_bFromToDateOfBuildings = false;
            m_pCurveMapCfg.ThisCfg.m_iNoStartCase = 3;
            m_pCurveMapCfg.ThisCfg.m_iNoEndCase = 4;
            m_pCurveMapCfg.ThisCfg.m_iPointsMarkSize = 8;

            MapOfBHeader.Next = new TMapOfBuilding();
            MapOfBHeader.CurveMapCfg = m_pCurveMapCfg;
            MapOfBHeader.Next.CurveMapCfg = m_pCurveMapCfg;
            // Zero makes the next frame draw fill in both map nodes before drawing.
            MapOfBHeader.iDealWithScale = 0;
            HaveSelectedAnOrder = false;
        }

        //画
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // Focus lets PreviewKeyDown receive Escape while a sequence is in progress.
            if (bHasStarted) pictureBox1.Focus();
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

            TMapOfBuilding lineMapHeader;
            SettlementPoints pp;
            int x, y;
            Graphics Canvas = e.Graphics;

            //绘大楼第一层平面图外框
            DrawTheFramOfBuilding(Canvas);
            // Without a parsed sequence only the frame is drawn, and the button states below are
            // left as they were.
            if (OrderedSP == null) return;

            m_pFun.m_pen.Width = 3;
            lineMapHeader = MapOfBHeader.Next;

            pp = OrderedSP.Next;
            for (; pp != null; pp = pp.Next)
            {
                // World to screen: x grows right from iInnerLeft and y is flipped up from
                // iInnerBottom; with fMinMapX 0, scale 2 and iInnerLeft 20, world x 10 gives 40,
                // and with fMinMapY 0 and iInnerBottom 400, world y 10 gives 380.
                x = (int)((pp.ThisData.x - lineMapHeader.fMinMapX) * lineMapHeader.fMapScale + lineMapHeader.iInnerLeft);
                y = (int)(lineMapHeader.iInnerBottom - (pp.ThisData.y - lineMapHeader.fMinMapY) * lineMapHeader.fMapScale);

                // The first point of the chain gets a larger blue disc to mark where the sequence
                // starts.
                if (pp == OrderedSP.Next)
                {
                    m_pFun.m_brush.Color = Color.Blue;
                    m_pFun.FillEllipse(Canvas, x - 6, y - 6, 12, 12);
                }

                if (pp.Next != null)
                {
                    // The segment joining the points named cpName1 and cpName2, in either
                    // direction, is drawn red with dots at both ends; every other segment is plain
                    // blue.
                    if (
                        (m_pFun.CompareBytes(pp.ThisData.PointsName1, cpName1) == 0
                        && m_pFun.CompareBytes(pp.Next.ThisData.PointsName1, cpName2) == 0)
                        ||
                        (m_pFun.CompareBytes(pp.ThisData.PointsName1, cpName2) == 0
                        && m_pFun.CompareBytes(pp.Next.ThisData.PointsName1, cpName1) == 0)
                        )
                    {
                        m_pFun.m_pen.Color = Color.Red;
                        m_pFun.m_brush.Color = Color.Red;

                        m_pFun.FillEllipse(Canvas, x - 3, y - 3, 6, 6);
                        m_pFun.MoveTo(x, y);

                        x = (int)((pp.Next.ThisData.x - lineMapHeader.fMinMapX) * lineMapHeader.fMapScale + lineMapHeader.iInnerLeft);
                        y = (int)(lineMapHeader.iInnerBottom - (pp.Next.ThisData.y - lineMapHeader.fMinMapY) * lineMapHeader.fMapScale);

                        m_pFun.LineTo(Canvas, x, y);
                        m_pFun.FillEllipse(Canvas, x - 3, y - 3, 6, 6);
                    }
                    else
                    {
                        m_pFun.m_pen.Color = Color.Blue;
                        m_pFun.MoveTo(x, y);
                        x = (int)((pp.Next.ThisData.x - lineMapHeader.fMinMapX) * lineMapHeader.fMapScale + lineMapHeader.iInnerLeft);
                        y = (int)(lineMapHeader.iInnerBottom - (pp.Next.ThisData.y - lineMapHeader.fMinMapY) * lineMapHeader.fMapScale);
                        m_pFun.LineTo(Canvas, x, y);
                    }
                }
            }

            m_pFun.m_pen.Width = 1;
            // Add needs a started sequence with at least two points, Delete works only when
            // nothing is being entered, and Cancel only while something is.
            button1.Enabled = bHasStarted && iPointNums > 1;
            button2.Enabled = !bHasStarted;
            button3.Enabled = bHasStarted;

            if (SelectedSP == null) return;

            //绘临时加入点
            pp = SelectedSP;
            x = (int)((pp.ThisData.x - lineMapHeader.fMinMapX) * lineMapHeader.fMapScale + lineMapHeader.iInnerLeft);
            y = (int)(lineMapHeader.iInnerBottom - (pp.ThisData.y - lineMapHeader.fMinMapY) * lineMapHeader.fMapScale);

            m_pFun.m_brush.Color = Color.Yellow;
            m_pFun.FillEllipse(Canvas, x - 5, y - 5, 10, 10);
            m_pFun.m_pen.Color = Color.Black;
            m_pFun.m_brush.Color = Color.Black;
        }

        //绘大楼首层平面图
        private void DrawTheFramOfBuilding(Graphics Canvas)
        {
            // With no building, or a building whose ONext is null, nothing is drawn, and the mouse
            // handlers also see no layout.
            if (CurrentBuilding == null) return;
            if (CurrentBuilding.ONext == null) return;

            MapOfBHeader.Canvas = Canvas;
            // The map nodes are set up only when iDealWithScale is zero, which the constructor and
            // Resize force; the day range passed is 1 to TimesN minus 1 of the building's times
            // data.
            if (MapOfBHeader.iDealWithScale == 0)
            {
                MapOfBHeader.pBuilding = CurrentBuilding;
                MapOfBHeader.Canvas = Canvas;
                MapOfBHeader.pProject = CurrentProject;
                MapOfBHeader.TimesDate = CurrentBuilding.BuildingTimesDate;
                MapOfBHeader.iMapType = 0;
                MapOfBHeader.iDealWithScale = 0;

                MapOfBHeader.Next.pBuilding = CurrentBuilding;
                MapOfBHeader.Next.Canvas = Canvas;
                MapOfBHeader.Next.pProject = CurrentProject;
                MapOfBHeader.Next.TimesDate = CurrentBuilding.BuildingTimesDate;
                MapOfBHeader.Next.iMapType = 0;
                MapOfBHeader.Next.iDealWithScale = 0;

                m_pFun.SetFromDayAndToDayOfBuildingByCFG(MapOfBHeader, 1, MapOfBHeader.Next.TimesDate.ThisTD.TimesN - 1, false);
            }

            m_pFun.m_pen.Color = Color.Black;
            m_pFun.m_brush.Color = Color.Black;
            m_pFun.m_pen.Width = 1;
            m_pFun.DrawBuildings(true, true, pictureBox1.Width, pictureBox1.Height, false, true, false, false, MapOfBHeader, null, 1);

            m_pFun.TextOutA(Canvas,10, 2, "选择测点后双击鼠标左键，最后点击【加入】.");
        }

        private void pictureBox1_Resize(object sender, EventArgs e)
        {
            // Resetting the flag makes the next paint set up the map nodes again for the new size.
            MapOfBHeader.iDealWithScale = 0;
            pictureBox1.Refresh();
        }

        //鼠标移动
        private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (CurrentBuilding == null) return;
            // pBuilding is set only by the first frame draw, so this also skips moves made before
            // the plan has been drawn once.
            if (MapOfBHeader.pBuilding == null) return;

            TMapOfBuilding lineMapHeader;
            SettlementPoints pp;
            int x, y;
            bool bSelected = false;

            lineMapHeader = MapOfBHeader.Next;

            // Finds the first point within 5 pixels of the cursor; if none is found the loop ends
            // with pp null, which clears SelectedSP.
            pp = TotalOrderedSP.Next;
            for (; pp != null; pp = pp.Next)
            {
                x = (int)((pp.ThisData.x - lineMapHeader.fMinMapX) * lineMapHeader.fMapScale + lineMapHeader.iInnerLeft);
                y = (int)(lineMapHeader.iInnerBottom - (pp.ThisData.y - lineMapHeader.fMinMapY) * lineMapHeader.fMapScale);

                if (m_pFun.DS(e.X, e.Y, 0, x, y, 0) < 5)
                {
                    bSelected = true;
                    break;
                }
            }
            SelectedSP = pp;

            // The line end snaps to the chosen point's screen position, and otherwise follows the
            // cursor.
            if (bSelected)
            {
                fDrawToX = (SelectedSP.ThisData.x - lineMapHeader.fMinMapX) * lineMapHeader.fMapScale + lineMapHeader.iInnerLeft;
                fDrawToY = lineMapHeader.iInnerBottom - (SelectedSP.ThisData.y - lineMapHeader.fMinMapY) * lineMapHeader.fMapScale;
            }
            else
            {
                fDrawToX = e.X;
                fDrawToY = e.Y;
            }

            // Refresh repaints at once, erasing the previous reversible line, so the new line must
            // be drawn after it or the repaint would wipe it.
            pictureBox1.Refresh();

            DrawInsertLine(lineMapHeader);
        }

        //画插入点的连线
        private void DrawInsertLine(TMapOfBuilding pMapOfB)
        {
            // Nothing to draw until a first point exists, or before the mouse has given a
            // position.
            if (LastSP == null) return;
            if (fDrawToX < 0) return;
            int x, y;

            x = (int)((LastSP.ThisData.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft);
            y = (int)(pMapOfB.iInnerBottom - (LastSP.ThisData.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale);

            // The line runs from the last point of the sequence to the snapped point or cursor.
            RV_MoveTo(x, y);
            RV_LineTo(fDrawToX, fDrawToY);

        }
        //转移到指定点
        private void RV_MoveTo(double x, double y)
        {
            m_p1 = new Point((int)x, (int)y);
            // ControlPaint.DrawReversibleLine works in screen coordinates, so the point is
            // converted here.
            m_p1 = this.pictureBox1.PointToScreen(m_p1);
        }

        //反画直线
        private void RV_LineTo(double x, double y)
        {
            m_p2 = new Point((int)x, (int)y);
            m_p2 = this.pictureBox1.PointToScreen(m_p2);
            Point tp1 = new Point(m_p1.X, m_p1.Y), tp2 = new Point(m_p2.X, m_p2.Y);
            // Each endpoint is passed through RV_Point together with the other endpoint and the
            // picture box's screen rectangle before drawing.
            tp1 = m_pFun.RV_Point(tp2, tp1, this.pictureBox1.RectangleToScreen(pictureBox1.ClientRectangle));
            tp2 = m_pFun.RV_Point(tp1, tp2, this.pictureBox1.RectangleToScreen(pictureBox1.ClientRectangle));
            ControlPaint.DrawReversibleLine(tp1, tp2, Color.Red);
            m_p1 = m_p2;
        }

        /// <summary>
        /// 重排测点插入顺序
        /// </summary>
        /// <returns></returns>
        private SettlementPoints ReOrderPointsOrder()
        {
            return null;
        }

        //选中一个点后，双击鼠标
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click only acts when the cursor is on a point.
            if (SelectedSP == null) return;

            SettlementPoints sp;

            // While a sequence is in progress: picking a point already in it other than the first
            // cuts the chain back to that point, picking the first point offers to close the loop,
            // and any new point is appended.
            if (bHasStarted)
            {
                //判断是否已经有此点，如果有则闭合
                sp = OrderedSP.Next;
                for (; sp != null; sp = sp.Next)
                {
                    if (m_pFun.CompareBytes(SelectedSP.ThisData.PointsName1, sp.ThisData.PointsName1) == 0)
                    {
                        // Backtracking, for example in A→B→C double-clicking B leaves A→B with B
                        // as the last point.
                        if (sp != OrderedSP.Next)
                        {
                            sp.Next = null;
                            LastSP = sp;
                        }
                        else
                        {
                            // Closing needs at least two points; if the first point is also the
                            // last, nothing happens.
                            if (sp != LastSP)
                            {
                                switch (MessageBox.Show("测点序列已闭合,加入吗?","测点序列", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1))
                                {
                                    case DialogResult.Yes:
                                        // Yes appends a repeat of the first point, so A→B→C
                                        // becomes A→B→C→A, and saves it at once through
                                        // button1_Click.
                                        LastSP.Next = new SettlementPoints(m_pLineMapCfg.ThisCfg.PointsID, m_pFun.GetBuildingsPointType(CurrentBuilding));
                                        LastSP = LastSP.Next;
                                        m_pFun.CopyBytesToBytes(SelectedSP.ThisData.PointsName1, LastSP.ThisData.PointsName1);
                                        LastSP.ThisData.x = SelectedSP.ThisData.x;
                                        LastSP.ThisData.y = SelectedSP.ThisData.y;
                                        LastSP.Next = null;
                                        button1_Click(null, null);
                                        break;
                                    case DialogResult.No:
                                        // No cuts the chain back to the first point alone.
                                        sp.Next = null;
                                        LastSP = sp;
                                        break;
                                }
                            }
                        }
                        break;
                    }
                }
                //原来序列中没有此点，要加入
                if (sp == null)
                {
                    iPointNums++;
                    LastSP.Next = new SettlementPoints(m_pLineMapCfg.ThisCfg.PointsID, m_pFun.GetBuildingsPointType(CurrentBuilding));
                    LastSP = LastSP.Next;
                    m_pFun.CopyBytesToBytes(SelectedSP.ThisData.PointsName1, LastSP.ThisData.PointsName1);
                    LastSP.ThisData.x = SelectedSP.ThisData.x;
                    LastSP.ThisData.y = SelectedSP.ThisData.y;
                    LastSP.Next = null;
                }
            }
            else
            {
                // The first double-click starts a new chain that hangs directly off OrderedSP's
                // header, replacing whatever was shown before.
                iPointNums++;
                bHasStarted = true;
                LastSP = new SettlementPoints(m_pLineMapCfg.ThisCfg.PointsID, m_pFun.GetBuildingsPointType(CurrentBuilding));
                m_pFun.CopyBytesToBytes(SelectedSP.ThisData.PointsName1, LastSP.ThisData.PointsName1);
                LastSP.ThisData.x = SelectedSP.ThisData.x;
                LastSP.ThisData.y = SelectedSP.ThisData.y;
                LastSP.Next = null;
                OrderedSP.Next = LastSP;
            }

            // Writes the sequence entered so far into the combo box's text.
            if (LastSP != null) comboBox1.Text = m_pFun.GetPointsOrderString(OrderedSP);
            SelectedSP = null;
            pictureBox1.Refresh();

        }

        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {

        }

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            if (pictureBox1.Focused) pictureBox1.Focus();
        }

        private void TInputPointsOrderForm_Shown(object sender, EventArgs e)
        {
            ByteStrings512 pBS;

            // The building's chain is not edited directly; new nodes with their own 512-byte
            // buffers are filled from it, so answering No on close leaves the building as it was.
            NewByteStrings512 = new ByteStrings512();
            NewByteStrings512.Next = null;
            ByteStrings512 TNewZKT = NewByteStrings512;
            NewZKTNum = 0;

            pBS = CurrentBuilding.ZKTNext;
            while (pBS != null)
            {
                TNewZKT.Next = new ByteStrings512();
                TNewZKT = TNewZKT.Next;
                TNewZKT.Bytes.Bytes512 = m_pFun.GetNewBytes(512);
                m_pFun.CopyBytesToBytes(pBS.Bytes.Bytes512, TNewZKT.Bytes.Bytes512);
                pBS = pBS.Next;
                NewZKTNum++;
            }

            // Selecting the building's current entry raises SelectedIndexChanged, which parses it
            // into OrderedSP; CurrentBuilding must be set before the form is shown.
            comboBox1.SelectedIndex = CurrentBuilding.ThisData.CurrentZKT;

        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items have the form number, colon, sequence; text without a colon, such as an
            // in-progress sequence, is not parsed.
            if (!comboBox1.Text.Contains(":")) return; 
            // Builds a fresh OrderedSP chain from the entry and drops any sequence being entered.
            OrderedSP = m_pFun.GetPointsOrderFromString(true,comboBox1.Text.Trim(),true, CurrentBuilding, m_pLineMapCfg);
            bHasStarted = false;
            iPointNums = 0;
            LastSP = null;
            pictureBox1.Refresh();
        }

        //加入测点序列表
        private void button1_Click(object sender, EventArgs e)
        {
            //先在CurrentBuilding的测点序列表中找，若没有，则加一个
            ByteStrings512 pBS = null;

            //将测点序列表转为字符串并在界面加入
            string strOrder = m_pFun.GetPointsOrderString(OrderedSP);
            // An existing identical sequence gives its item index, and in that case it is only
            // selected, not added again.
            int index = TestOldString(strOrder);
            if (index < 0)
            {
                // Walks to the tail of the working chain and appends a new node holding the
                // sequence string.
                pBS = this.NewByteStrings512;
                while (pBS.Next != null)
                {
                    pBS = pBS.Next;
                }
                pBS.Next = new ByteStrings512();
                pBS = pBS.Next;
                pBS.Bytes.Bytes512 = m_pFun.GetNewBytes(512);
                m_pFun.CopyStringToBytes(strOrder, pBS.Bytes.Bytes512);
                this.NewZKTNum++;
                index = this.comboBox1.Items.Add(this.NewZKTNum.ToString() + ":" + strOrder);
            }

            //刷新界面
            this.comboBox1.SelectedIndex = index;
            comboBox1.Text = this.comboBox1.Items[index].ToString();
            ZKTChenged = true;
        }

        //测试是否已经有了此测点序列表
        private int TestOldString(string str)
        {
            //测试已有的测点序列表
            for (int i = 0; i < this.comboBox1.Items.Count; i++)
            {
                string s1 = str;
                string s2 = comboBox1.Items[i].ToString();

                // Compares against the part after the first colon, so item "3:xyz" is matched by
                // "xyz".
                if (s1 == s2.Split(':')[1])
                {
                    MessageBox.Show("测点序列:" + str + " 已经加入过，不能重复加入。");
                    return i;
                }
            }
            return -1;
        }
        //删除
        private void button2_Click(object sender, EventArgs e)
        {
            // Nothing is selected, so nothing is deleted and the shown chain stays.
            if (comboBox1.SelectedIndex < 0) return;

            //先清除光条显示信息
            OrderedSP.Next = null;
            bHasStarted = false;
            iPointNums = 0;
            LastSP = null;

            //从物件的测点序列表中删除
            if (!comboBox1.Text.Contains(":")) return;
            string s1 = comboBox1.Text;
            ByteStrings512 pBS, pBS1;

            string s2 = s1.Split(':')[1];
            pBS = null;
            pBS1 = null;
            int iIndex;

            //从NewByteStrings512测点序列表中删除记录
            //搜索所有记录
            pBS = NewByteStrings512;
            // Looks ahead through Next so that a match can be unlinked from its predecessor; only
            // the first match is removed.
            while (pBS.Next != null)
            {
                if (m_pFun.CompareBytes(pBS.Next.Bytes.Bytes512, s2) == 0)
                {
                    pBS1 = pBS.Next;
                    pBS.Next = pBS.Next.Next;
                    NewZKTNum--;

                    //将删除掉的测点序列加入删除掉的链记
                    pBS1.Next = this.m_cNewDelectedZKTString.Next;
                    this.m_cNewDelectedZKTString.Next = pBS1;
                    break;
                }
                pBS = pBS.Next;
            }

            //删除界面显示
            iIndex = comboBox1.SelectedIndex;
            comboBox1.Items.RemoveAt(comboBox1.SelectedIndex);
            comboBox1.Text = "";
            if (comboBox1.Items.Count > 0)
            {
                // Keeps a selection next to the removed item: with three items, deleting index 2
                // selects index 1, and deleting index 0 selects the new index 0.
                if (iIndex == comboBox1.Items.Count)
                    comboBox1.SelectedIndex = iIndex - 1;
                else
                    comboBox1.SelectedIndex = iIndex;
            }
            ZKTChenged = true;
        }

        private void TInputPointsOrderForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ByteStrings512 pBS1 = null, pBS2 = null;

            // Unchanged lists close without asking.
            if (ZKTChenged)
            {
                switch (MessageBox.Show("您是否保存对测点序列的编辑修改?", "测点序列",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1))
                {
                    case DialogResult.Yes:
                        pBS2 = pBS1 = NewByteStrings512.Next;
                        // The building takes over the working chain after its dummy header, along
                        // with its count.
                        CurrentBuilding.ZKTNext = pBS2;
                        CurrentBuilding.ThisData.ZKTNum = this.NewZKTNum;

                        //将删除掉的测点序列，加入总的删除表中
                        pBS2 = m_cDelectedZKTString;
                        // Walks to the tail of the overall deleted list and joins this session's
                        // deletions there; m_cDelectedZKTString must be set before closing.
                        while (pBS2.Next != null)
                            pBS2 = pBS2.Next;
                        pBS2.Next = this.m_cNewDelectedZKTString.Next;
                        break;
                    case DialogResult.No:
                        break;
                    default:
                        break;
                }
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Abandons the sequence being entered; the drawn chain stays until the next first
            // double-click replaces it.
            bHasStarted = false;
            iPointNums = 0;
            LastSP = null;
            pictureBox1.Refresh();
        }

        private void pictureBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Key value 27 is Escape, which cancels like the Cancel button.
            if (e.KeyValue == 27) button3_Click(null, null);
        }

    }

    /// <summary>
    /// One node of a chain of report records held as strings; records link through Next, and each
    /// has its own sub-table node.
    /// </summary>
    class ChenJiangGuance
    {
        public int iKey;                                //主关键字
        public string sNum;                             //序号
        public string sGCRQ;                            //工程日期
        public string sXXJD;                            //仪器精度
        public string sJGTS;                            //施工阶段
        public string sAVGBCXC;                         //一个工程日期内最大相应的本次最大沉降差
        public string sAVGLJXC;                         //一个工程日期内最小相应的累计最大沉降差
        public string sAVGXCSD;                         //该阶段内的平均沉降速度（mm/30天）
        public string sDRAWIMAGE;                       //此项和以下两项都为图形说明，使用时应拆分
        public string sDRAWIMAGE2;
        public string sDRAWIMAGE3;
        public string sJZDBZ;                           //基准点布置
        public string sCJGCFF;                          //沉降观测方法
        public string sGCZQSJ;                          //工程周期时间
        public string sSJFX;                            //数据分析
        public ChenJiangGuance_Sub Next_Sub;            //子表
        public ChenJiangGuance Next;                    //当前对象的下一个对象指针

        /// <summary>
        /// Text fields start empty and the number starts at "0", except the three method
        /// paragraphs, which start as template text in which asterisks mark blanks to fill in.
        /// </summary>
        public ChenJiangGuance()
        {
            iKey = 0;
            sNum = "0";
            sGCRQ = "";                                   //工程日期
            sXXJD = "";                                   //仪器精度
            sJGTS = "";                                   //施工阶段
            sAVGBCXC = "";                                //一个工程日期内最大相应的本次最大沉降差
            sAVGLJXC = "";                                //一个工程日期内最小相应的累计最大沉降差
            sAVGXCSD = "";                                //该阶段内的平均沉降速度（mm/30天）
            sDRAWIMAGE = "";
            sDRAWIMAGE2 = "";
            sDRAWIMAGE3 = "";
            sJZDBZ = "观测工作水准点均设在距沉降物件*米以外的地方，固定基准点设在距沉降物*米以外的地方；沉降观测点均采用南京市统一的隐蔽式标准件，具体位置详见沉降观测点位略图。";
            sCJGCFF = "水准点采用闭合、附件路线，由***精密水准和***米钢尺按二等水准精度进行观测，并进行严密平差计算。为求得微小的沉降量，沉降观测点仍采用闭合、附件路线，按二等水准精度进行观测，读数取至0.01mm，并由程序计算机控制，二次读数之差不得超出0.3mm。外业结束后，及时将观测记录输入电脑，并进行平差计算，求出各点高程，存入数据库。";
            sGCZQSJ = "自****年**月**日开始对该楼进行沉降观测，至****年**月**日结束。首次观测于柱子建成，承重墙建成观测二次，钢屋架建成观测三次，共进行三次观测。";
            sSJFX = "";
            //子表
            Next_Sub = new ChenJiangGuance_Sub();
            Next = null;
        }
    }

    //子表: ChenJiangGuance.Next_Sub holds one; nothing reads or fills its rows.
    class ChenJiangGuance_Sub
    {
    }

}
