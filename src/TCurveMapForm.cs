/*
 * Draws a plan sketch of the current building's measurement points in a picture box and lets the
 * user pick a point order with the mouse. Paint first draws the base map through TFunctions. It
 * then draws the current ordered sequence in blue, with the selected pair in red, and the
 * automatic order from the last mouse move in yellow. MouseMove builds that automatic order from
 * the cursor position and sets CanDraw, and a double-click moves it into SelectedOrderedSP. Resize
 * resets MapOfBHeader.iDealWithScale so the next paint refills the map nodes. TMapNotes is a plain
 * record of one value, its point and its time range.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using MySql.Data.MySqlClient;

namespace Settlement10x
{
    /// <summary>
    /// 测点模型图窗体
    /// </summary>
    public class TDraftMapForm : Form
    {
        public PictureBox pictureBox1;
        private IContainer components = null;

        /// <summary>
        /// 绘图要素设置
        /// </summary>
        private TCurveMapCfg m_pCurveMapCfg;

        /// <summary>
        /// 主地图
        /// </summary>
        public TMapOfBuilding MapOfBHeader = new TMapOfBuilding();
        /// <summary>
        /// Set by MouseMove when the automatic order has at least one point. Paint draws the yellow
        /// sequence only while this is true and then clears it, so a repaint not caused by a mouse
        /// move shows no yellow.
        /// </summary>
        private bool CanDraw;
        /// <summary>
        /// 排序点列
        /// </summary>
        public SettlementPoints OrderedSP;
        ///<summary>
        ///自动排序点列
        ///</summary>
        private SettlementPoints AutoOrderedSP;
        /// <summary>
        /// 选择点列
        /// </summary>
        public SettlementPoints SelectedOrderedSP;

        /// <summary>
        /// 是否已选取排序的点列
        /// </summary>
        public bool HaveSelectedAnOrder = false;

        /// <summary>
        /// 当前选择测点1的名称
        /// </summary>
        public string cpName1;
        /// <summary>
        /// 当前选择测点2的名称
        /// </summary>
        public string cpName2;

        /// <summary>
        /// Its pen and brush are shared by every drawing step, so each step sets colour and width
        /// before drawing.
        /// </summary>
        private TFunctions m_pFun = new TFunctions();
        /// <summary>
        /// 否则重新绘图会出非常异常！！
        /// </summary>

        public bool cCloseDraftMapForm = false;


        /// <summary>
        /// 当前工程
        /// </summary>
        public TSTProject CurrentProject;

        /// <summary>
        /// 当前绘图楼宇
        /// </summary>
        public Building CurrentBuilding;
        /// <summary>
        /// 图形设置参数
        /// </summary>
        private TLineMapCfg m_pLineMapCfg;

        public TDraftMapForm(TLineMapCfg pLineMapCfg)
        {
            InitializeComponent();
            // The designer code does not subscribe to the wheel event, so it is hooked up here.
            this.pictureBox1.MouseWheel += new MouseEventHandler(this.pictureBox1_MouseWheel);

            m_pLineMapCfg = pLineMapCfg;
            OrderedSP = null;
            AutoOrderedSP = null;
            SelectedOrderedSP = null;
            cpName1 = "";
            cpName2 = "";
            CurrentBuilding = null;

            // The curve settings take PointsID from the line settings. The flags below switch off
            // the name, scale, date, maximum and date-range parts of the drawing.
            m_pCurveMapCfg = new TCurveMapCfg(1, m_pLineMapCfg.ThisCfg.PointsID);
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

            // The header carries a second node in Next, and both share the one curve settings
            // object. Paint reads its scale and offset fields from Next.
            MapOfBHeader.Next = new TMapOfBuilding();
            MapOfBHeader.CurveMapCfg = m_pCurveMapCfg;
            MapOfBHeader.Next.CurveMapCfg = m_pCurveMapCfg;
            // Zero makes the first paint fill both map nodes from the current building.
            MapOfBHeader.iDealWithScale = 0;

            CanDraw = false;
            HaveSelectedAnOrder = false;
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TDraftMapForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(374, 255);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.Resize += new System.EventHandler(this.pictureBox1_Resize);
            // 
            // TDraftMapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 255);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimizeBox = false;
            this.Name = "TDraftMapForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "平面略图";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TDraftMapForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Paints in layers: base map, then the blue and red ordered sequence, then the yellow
        /// automatic order.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            TMapOfBuilding m;
            SettlementPoints p;
            int x, y;

            Graphics Canvas = e.Graphics;

            // The base map is drawn before the null check so the building shows even when no
            // ordered list is set.
            DrawTheFramOfBuilding(Canvas);

            if (this.OrderedSP == null) return;

            // Sequence lines use width 3, and it is put back to 1 after the loop.
            this.m_pFun.m_pen.Width = 3;
            m = MapOfBHeader.Next;
            p = this.OrderedSP.Next;
            while (p != null)
            {
                // Map coordinates become pixels with y flipped. For example, with fMinMapX 100, x
                // 110, fMapScale 2 and iInnerLeft 20, the pixel x is 40. With fMinMapY 100, y 105
                // and iInnerBottom 200, the pixel y is 190.
                x = (int)((p.ThisData.x - m.fMinMapX) * m.fMapScale + m.iInnerLeft);
                y = (int)((m.iInnerBottom) - ((p.ThisData.y - m.fMinMapY) * m.fMapScale));

                // The first point gets a larger 12-pixel blue disc to mark where the sequence
                // starts.
                if (p == this.OrderedSP.Next)
                {
                    this.m_pFun.m_brush.Color = Color.Blue;
                    this.m_pFun.FillEllipse(Canvas, x - 6, y - 6, 12, 12);
                }
                if (p.Next != null)
                {
                    // && binds tighter than ||, so the segment is red when its two ends are
                    // cpName1 and cpName2 in either order. CompareBytes returning 0 counts as a
                    // match.
                    if (m_pFun.CompareBytes(p.ThisData.PointsName1, cpName1) == 0
                       && m_pFun.CompareBytes(p.Next.ThisData.PointsName1, cpName2) == 0
                       || m_pFun.CompareBytes(p.ThisData.PointsName1, cpName2) == 0
                       && m_pFun.CompareBytes(p.Next.ThisData.PointsName1, cpName1) == 0)
                    {
                        m_pFun.m_pen.Color = Color.Red;
                        m_pFun.m_brush.Color = Color.Red;
                        m_pFun.FillEllipse(Canvas, x - 3, y - 3, 6, 6);
                        // MoveTo stores the start inside m_pFun, and LineTo draws from it to the
                        // next point.
                        m_pFun.MoveTo(x, y);

                        // x and y are overwritten with the next point's pixel position; the loop
                        // recomputes them for p at its top.
                        x = (int)((p.Next.ThisData.x - m.fMinMapX) * m.fMapScale + m.iInnerLeft);
                        y = (int)((m.iInnerBottom) - ((p.Next.ThisData.y - m.fMinMapY) * m.fMapScale));
                        m_pFun.LineTo(Canvas, x, y);
                        m_pFun.FillEllipse(Canvas, x - 3, y - 3, 6, 6);
                    }
                    else
                    {
                        m_pFun.m_pen.Color = Color.Blue;
                        m_pFun.MoveTo(x, y);

                        x = (int)((p.Next.ThisData.x - m.fMinMapX) * m.fMapScale + m.iInnerLeft);
                        y = (int)((m.iInnerBottom) - ((p.Next.ThisData.y - m.fMinMapY) * m.fMapScale));
                        m_pFun.LineTo(Canvas, x, y);
                    }
                }
                p = p.Next;
            }
            this.m_pFun.m_pen.Width = 1;

            // The yellow sequence is drawn only after a mouse move set CanDraw.
            if (!CanDraw) return;
            this.m_pFun.m_pen.Color = Color.Yellow;
            this.m_pFun.m_brush.Color = Color.Yellow;
            p = this.AutoOrderedSP.Next;
            while (p != null)
            {
                x = (int)((p.ThisData.x - m.fMinMapX) * m.fMapScale + m.iInnerLeft);
                y = (int)((m.iInnerBottom) - ((p.ThisData.y - m.fMinMapY) * m.fMapScale));

                // The start of the automatic order gets a 10-pixel yellow disc.
                if (p == AutoOrderedSP.Next)
                {
                    this.m_pFun.m_brush.Color = Color.Yellow;
                    this.m_pFun.FillEllipse(Canvas, x - 5, y - 5, 10, 10);
                }

                if (p.Next != null)
                {
                    // Each segment gets a filled dot at its start and an outline circle at its
                    // end.
                    m_pFun.FillEllipse(Canvas, x - 3, y - 3, 6, 6);
                    m_pFun.MoveTo(x, y);
                    x = (int)((p.Next.ThisData.x - m.fMinMapX) * m.fMapScale + m.iInnerLeft);
                    y = (int)((m.iInnerBottom) - ((p.Next.ThisData.y - m.fMinMapY) * m.fMapScale));
                    m_pFun.LineTo(Canvas, x, y);

                    m_pFun.Ellipse(Canvas, x - 3, y - 3, 6, 6);
                }

                p = p.Next;
            }
            // Pen and brush go back to black only on this path, after the yellow sequence is
            // drawn.
            CanDraw = false;
            this.m_pFun.m_pen.Color = Color.Black;
            this.m_pFun.m_brush.Color = Color.Black;
        }

        /// <summary>
        /// 绘制主地图
        /// </summary>
        /// <param name="Canvas"></param>
        private void DrawTheFramOfBuilding(Graphics Canvas)
        {
            // Nothing is drawn until a building with at least one ONext entry is set.
            if (CurrentBuilding == null) return;
            if (CurrentBuilding.ONext == null) return;

            // Each paint supplies a new Graphics, so the canvas is stored every time, not just
            // during setup.
            MapOfBHeader.Canvas = Canvas;
            // Both map nodes are refilled only when iDealWithScale is 0. That happens at
            // construction and after each resize.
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

                // The date range runs from time index 1 to TimesN - 1 of the building's dates;
                // with TimesN 5 that is 1 to 4.
                m_pFun.SetFromDayAndToDayOfBuildingByCFG(MapOfBHeader, 1, MapOfBHeader.Next.TimesDate.ThisTD.TimesN - 1, false);
            }

            //绘制底图
            m_pFun.m_pen.Color = Color.Black;
            m_pFun.m_brush.Color = Color.Black;
            m_pFun.m_pen.Width = 1;
            // Draws the base map sized to the picture box's current width and height.
            m_pFun.DrawBuildings(true, true, pictureBox1.Width, pictureBox1.Height,
               false, true, false, false, MapOfBHeader, null, 1);

            //文件说明
            int x, y;
            // The legend starts at (10, 2). Each line moves down by the text height of "1" plus 2
            // pixels.
            x = 10;
            y = 2;
            m_pFun.TextOutA(Canvas, x, y, "1.蓝线：当前测点序列.");
            y += (int)(m_pFun.TextSize(Canvas, "1", 1)) + 2;
            m_pFun.TextOutA(Canvas, x, y, "2.黄线：测点自动排序序列/当前选择点对.");
            y += (int)(m_pFun.TextSize(Canvas, "1", 1)) + 2;
            m_pFun.TextOutA(Canvas, x, y, "2.红线：当前选择点对.");
            y += (int)(m_pFun.TextSize(Canvas, "1", 1)) + 2;
            // m_bLoadsLine picks which ordering mode the legend reports. The name-order mode adds
            // a hint line naming the building ID type.
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLine)
                m_pFun.TextOutA(Canvas, x, y, "3.当前测点排序模式：自动.");
            else
            {
                m_pFun.TextOutA(Canvas, x, y, "3.当前测点排序模式：按测点名排序(同工程列表框中测点序列).");
                y += (int)(m_pFun.TextSize(Canvas, "1", 1)) + 4;
                m_pFun.TextOutA(Canvas, x, y, "自动排序:请在" + m_pFun.GetABuildingIDName(m_pLineMapCfg.ThisCfg.PointsID) + "展开图(1)/(2)绘图配置中选择[自动排列测点序列].");
            }
        }

        #region pictureBox1_Resize
        /// <summary>
        /// 分辨率改变时 pictureBox1_Resize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_Resize(object sender, EventArgs e)
        {
            MapOfBHeader.iDealWithScale = 0;  ///自动求取图形比例
            // Refresh repaints at once, so the new size is used straight away.
            pictureBox1.Refresh();
        }

        #endregion

        #region picturebox移动鼠标响应程序
        /// <summary>
        /// picturebox移动鼠标响应程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Both checks are needed: a building must be set, and a paint must have filled the
            // header.
            if (CurrentBuilding == null) return;
            if (MapOfBHeader.pBuilding == null) return;
            {
                // Builds the automatic order from the cursor position, using the Next node that
                // Paint also uses for coordinates.
                AutoOrderedSP = m_pFun.GetPointsOrder(false, e.X, e.Y, true, MapOfBHeader.Next,
                    m_pLineMapCfg.ThisCfg.PointsID);

                // A list whose head has no Next is empty, so nothing yellow is drawn.
                if (AutoOrderedSP.Next == null) CanDraw = false;
                else CanDraw = true;

                pictureBox1.Refresh();
            }
        }
        #endregion

        /// <summary>
        /// 重新确定只能选择相同类型的测点序列
        /// </summary>
        /// <returns></returns>
        private SettlementPoints ReOrderPointsOrder()
        {
            // Returns a rotated copy of OrderedSP that starts at the point matching the first
            // automatic point. It returns OrderedSP itself when the automatic order is empty.
            if (this.OrderedSP == null) return null;
            if (this.AutoOrderedSP.Next == null) return this.OrderedSP;
            {
                SettlementPoints p, Last, pOrderSP;
                // Works on a copy so OrderedSP keeps its order.
                pOrderSP = m_pFun.CopyOrderedSP(this.OrderedSP);

                p = pOrderSP.Next;
                // Starts at the head of the copy; if the first point matches, the copy is returned
                // as it is, since it already starts there.
                Last = pOrderSP; //将删除的点记录

                while (p != null)
                {
                    if (this.m_pFun.CompareBytes(p.ThisData.PointsName1, this.AutoOrderedSP.Next.ThisData.PointsName1) == 0)
                    {
                        break;
                    }

                    Last = p;
                    p = p.Next;
                }
                // When no point matches, the copy comes back unrotated.
                if (p == null || p == pOrderSP.Next) return pOrderSP;


                //p 为当前测点
                //删除当前在pOrderSP中的点列表
                SettlementPoints Last_1;
                // Walks to the tail so the front part of the list can be joined after it.
                Last_1 = pOrderSP;
                while (Last_1.Next != null)
                { Last_1 = Last_1.Next; }
                //删除重复测点
                if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                {
                    // In type-only mode, a tail whose name equals the head's marks a closed loop.
                    // The head is dropped so the rotated loop does not hold that point twice.
                    if (m_pFun.CompareBytes(Last_1.ThisData.PointsName1, pOrderSP.Next.ThisData.PointsName1) == 0)
                        pOrderSP.Next = pOrderSP.Next.Next;
                }
                //删除重复测点

                Last_1.Next = pOrderSP.Next;
                // Last is the node before p, so cutting here ends the rotated list. With A,B,C,D
                // and automatic start C: D links to A, B ends the list, and the head points at C,
                // giving C,D,A,B.
                Last.Next = null;

                pOrderSP.Next = p;

                if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                {
                    // In type-only mode a new node copying p's fields is added at the end, so the
                    // loop closes on its start: C,D,A,B,C.
                    Last.Next = new SettlementPoints(m_pLineMapCfg.ThisCfg.PointsID, 0);
                    Last = Last.Next;

                    m_pFun.CopyBytesToBytes(p.ThisData.PointsName1, Last.ThisData.PointsName1);
                    m_pFun.CopyBytesToBytes(p.ThisData.PointsName2, Last.ThisData.PointsName2);
                    Last.ThisData.x = p.ThisData.x;
                    Last.ThisData.y = p.ThisData.y;
                    Last.ThisData.MeasureNumber = p.ThisData.MeasureNumber;
                    Last.PNext = p.PNext;
                    Last.ThisData.PointsID = p.ThisData.PointsID;
                    Last.ThisData.PointsType = p.ThisData.PointsType;
                    Last.ThisData.fData = p.ThisData.fData;
                    Last.Next = null;
                }

                return pOrderSP;
            }
        }

        #region pictureBox1_DoubleClick
        /// <summary>
        /// pictureBox1_DoubleClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            // Only the first double-click on a non-empty automatic order is taken. This form never
            // clears HaveSelectedAnOrder after that, though the field is public.
            if (this.AutoOrderedSP == null) return;
            if (!HaveSelectedAnOrder)
                if (AutoOrderedSP.Next != null)
                {
                    // The list is handed over and AutoOrderedSP is cleared, so the next mouse move
                    // builds a new one.
                    SelectedOrderedSP = AutoOrderedSP;
                    AutoOrderedSP = null;
                    HaveSelectedAnOrder = true;
                }
        }
        #endregion

        /// <summary>
        /// 窗体关闭前事件 这里的目的是为了窗体关闭不会崩溃
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TDraftMapForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.cCloseDraftMapForm = true;
            // The close is always refused, so the form stays open and only the flag changes.
            e.Cancel = true;
        }


        /// <summary>
        /// picturebox滚轮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            // The window grows by the picture box size times Delta/500. One notch of 120 on a
            // 374-pixel width adds 89 pixels, and a negative Delta shrinks it. The docked picture
            // box then fires Resize.
            this.Width += (int)(this.pictureBox1.Width * e.Delta / 500.0);
            this.Height += (int)(this.pictureBox1.Height * e.Delta / 500.0);
        }

        /// <summary>
        /// 鼠标进入picturebox区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            // Wheel events go to the focused control, so the picture box takes focus on entry for
            // its wheel handler to run.
            if (!this.pictureBox1.Focused) this.pictureBox1.Focus();
        }



    }

    /// <summary>
    /// 表格笔记
    /// </summary>
    public class TMapNotes
    {
        public double fValue;     //值
        public double fSD;        //标准差
        public int iTimes;      //时次
        public string cName;       //测点名称
        public TSettlementPointData PData;
        public double fh0;        //测点高程
        public TTimesDate tFrom;
        public TTimesDate tTo;

        /// <summary>
        /// fSD starts at 0, and tFrom and tTo start as new dates, so neither is null.
        /// </summary>
        public TMapNotes(double fv, int it, string cn, TSettlementPointData pd, double fh)
        {
            fValue = fv;
            iTimes = it;
            cName = cn;
            PData = pd;
            fh0 = fh;
            tFrom = new TTimesDate();
            tTo = new TTimesDate();
            fSD = 0;
        }

        /// <summary>
        /// The empty record has no point data, a single-space name and a large fixed fValue.
        /// </summary>
        public TMapNotes()
        {
            fValue = 9.9999999e+07;
            iTimes = 0;
            cName = " ";
            PData = null;
            fh0 = 0;
            tFrom = new TTimesDate();
            tTo = new TTimesDate();
            fSD = 0;
        }
    }

}
