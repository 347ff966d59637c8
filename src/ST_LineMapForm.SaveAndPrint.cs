/*
 * Handles the map form's range selectors, the curve chooser, image save and print, and DXF export,
 * and also holds a few small data classes. The three range combo handlers keep the end index
 * valid, copy the 0-based selections into m_MapParameters as 1-based times, set the drawing scale
 * to -1.0 and repaint. Save, print and DXF export follow one pattern: they store the pan offsets
 * m_iDx/m_iDy and zero them, set m_iCanvasType to a non-zero value and call a synchronous Refresh,
 * then restore the offsets and canvas type and refresh again. The save and print paths keep their
 * bitmap in the m_Bitmap field, and the PrintPage handler reads that field.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Settlement10x
{
    /// <summary>
    /// Description of ST_LineMapForm.
    /// </summary>
    public partial class ST_LineMapForm : Form
    {
        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting comboBox3 from code raises its own SelectedIndexChanged handler when the
            // index changes, so that handler runs before the rest of this one.
            comboBox3.SelectedIndex=comboBox6.SelectedIndex;
            // Keeps the end after the start; with 8 items, start 5 and end 3, the end moves to
            // index 7.
            if(comboBox3.SelectedIndex >= comboBox4.SelectedIndex)
                comboBox4.SelectedIndex= comboBox4.Items.Count-1;

            // Combo indices are 0-based and the stored times are 1-based, so index 0 becomes time
            // 1.
            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes= comboBox4.SelectedIndex + 1;
            m_MapParameters.fDrawingScaleD = -1.0;
            m_bRegressed=false;

            // Data is marked unsaved only when the configured start really changes, so picking the
            // same start again leaves the saved flag alone.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime != comboBox6.SelectedIndex + 1)
            {
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = comboBox6.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved  = false;
             }

            // This handler sets m_bLoadFile, while the other two range handlers set m_bReset.
            m_bLoadFile = true;

            pictureBox1.Invalidate();
         }


        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Equal start and end also push the end to the last item, whereas comboBox4's handler
            // accepts equal indices.
            if(comboBox3.SelectedIndex >= comboBox4.SelectedIndex)
                comboBox4.SelectedIndex= comboBox4.Items.Count-1;

            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes= comboBox4.SelectedIndex + 1;
            m_MapParameters.fDrawingScaleD = -1.0;

            m_bReset=true;
            pictureBox1.Invalidate();
        }

        private void comboBox4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Assigning SelectedIndex here raises this handler again with the last index, which
            // then fails both tests.
            if(comboBox3.SelectedIndex > comboBox4.SelectedIndex ||
               comboBox4.SelectedIndex<comboBox6.SelectedIndex)
                comboBox4.SelectedIndex = comboBox4.Items.Count-1;

            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
            m_MapParameters.fDrawingScaleD = -1.0;

            m_bReset=true;
            pictureBox1.Invalidate();
        }

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and that value would be an invalid
            // index into m_iRegressDrawingList.
            if (comboBox1.SelectedIndex < 0)
                return;

            // The composite-function entry is matched by its text and maps to curve 19; every
            // other entry maps by position through m_iRegressDrawingList.
            if (comboBox1.Text == "综合函数")
                m_iCurrentRegressCurve = 19;
            else
                m_iCurrentRegressCurve = m_iRegressDrawingList[comboBox1.SelectedIndex];
            // The curve choice is always stored, but the map is reset and redrawn only when
            // m_bResetFromCatch is set.
            if(m_bResetFromCatch)
            {
                m_bReset=true;
                pictureBox1.Invalidate();
            }
        }


        private void ST_LineMapForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ShowInsertPForm != null) ShowInsertPForm.Dispose();
        }

        private void button1_Click(object sender, EventArgs e)
        {
             // The dialog title comes from the first line of its own text box.
             ShowInsertPForm.Text = ShowInsertPForm.richTextBox1.Lines[0];
             ShowInsertPForm.ShowDialog();
        }

        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            //保存 ST_LineMapForm 窗口中图象
            int iSaveDx;
            int iSaveDy;

            // The pan offsets are kept so the screen view can be restored after rendering with
            // zero offsets.
            iSaveDx=m_iDx;
            iSaveDy=m_iDy;

            saveFileDialog1.DefaultExt="png";
            saveFileDialog1.Filter="BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|"+
                                   "JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title="保存图形文件";
            saveFileDialog1.FileName=m_cMapName;

            //保存图象文件
            if(saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The bitmap is one pixel larger than the map in each dimension: an 800x600 map
                // gives 801x601. A null result ends the save without writing a file.
                m_Bitmap=m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1,m_pCommonMessage.iMapHeight + 1);
                if(m_Bitmap==null)
                    return ;
                // The finally block restores the screen state and disposes the bitmap even if
                // Refresh or Save throws.
                try
                {
                m_iCanvasType=1;
                m_iDx = 0;
                m_iDy = 0;
                pictureBox1.Refresh();

                // The lowercase extension picks the format, so "map.JPG" saves as JPEG; any other
                // extension, or none, saves as PNG.
                switch(Path.GetExtension(saveFileDialog1.FileName).ToLower())
                {
                case ".bmp":
                        m_Bitmap.Save(saveFileDialog1.FileName,System.Drawing.Imaging.ImageFormat.Bmp);
                        break;

                case ".jpeg":
                case ".jpg":
                        m_Bitmap.Save(saveFileDialog1.FileName,System.Drawing.Imaging.ImageFormat.Jpeg);
                        break;

                case ".png":
                        m_Bitmap.Save(saveFileDialog1.FileName,System.Drawing.Imaging.ImageFormat.Png);
                        break;

                default:
                        m_Bitmap.Save(saveFileDialog1.FileName,System.Drawing.Imaging.ImageFormat.Png);
                        break;
                }

                }
                finally
                {
                m_iCanvasType=0;
                m_iDx=iSaveDx;
                m_iDy=iSaveDy;
                pictureBox1.Refresh();
                m_Bitmap.Dispose();
                m_Bitmap=null;
                }
            }
        }

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The bitmap is drawn at its own pixel size from the page origin, so m_Bitmap must
            // still exist while the preview renders pages.
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
        }

        private void PrintPicture_Click(object sender, EventArgs e)
        {
            //打印 ST_LineMapForm 窗口中图象
            int iSaveDx;
            int iSaveDy;

            iSaveDx=m_iDx;
            iSaveDy=m_iDy;

            // Unlike the save path, this one has no try/finally, and the screen is restored before
            // the preview opens.
            m_Bitmap=m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1,m_pCommonMessage.iMapHeight + 1);
            if(m_Bitmap==null)
                return ;
            m_iCanvasType=1;
            m_iDx=0;
            m_iDy=0;
            pictureBox1.Refresh();
            m_iCanvasType=0;
            m_iDx=iSaveDx;
            m_iDy=iSaveDy;
            pictureBox1.Refresh();

            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();

            pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printDocument1_PrintPage);
            // With OriginAtMargins, point (0,0) in PrintPage is the top-left margin corner rather
            // than the paper corner.
            pd.OriginAtMargins = true;  // 以页边距的位置为打印开始位置
            pd.DocumentName = m_cMapName;

            m_pFun.SetPageMargins(pd,m_Bitmap);

            printPreviewDialog1.Document = pd;
            // ShowDialog blocks until the preview closes, so the bitmap and document are disposed
            // only after every page has been drawn.
            printPreviewDialog1.ShowDialog();

            m_Bitmap.Dispose();
            m_Bitmap=null;
            pd.Dispose();
        }

        private void DXFR141_Click(object sender, EventArgs e)
        {
            //保存 LineMapForm 窗口中图象

            int iSaveDx;
            int iSaveDy;

            iSaveDx=m_iDx;
            iSaveDy=m_iDy;

            saveFileDialog1.DefaultExt="dxf";
            saveFileDialog1.Filter="AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title="存成 dxf 格式图形文件";
            saveFileDialog1.FileName=m_cMapName;

            if(saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Each export uses a new TDXFR14Form, which is disposed after the file is written.
                m_DXFR14Form=new TDXFR14Form();

                // Canvas type 3 is used for DXF export, whereas the bitmap save and print paths
                // use 1.
                m_iCanvasType=3;
                m_iDx=0;
                m_iDy=0;

                // The export starts from unit scale and zero offsets, matching the zeroed pan
                // offsets.
                m_DXFR14Form.AdjustScale=1.0;
                m_DXFR14Form.fOffsetX=0.0;
                m_DXFR14Form.fOffsetY=0.0;

                pictureBox1.Refresh();
                m_iCanvasType=0;
                m_iDx=iSaveDx;
                m_iDy=iSaveDy;
                pictureBox1.Refresh();

                // The file is written after both refreshes have run and the screen state has been
                // restored.
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);

                m_DXFR14Form.Dispose();
                m_DXFR14Form=null;
            }
        }
    }
    /// <summary>
    /// TOutLines data structure as a link list
    /// </summary>
    public class TOutLines
    {
        public OutLine  ThisData;
        /// <summary>
        /// Singly linked list; a null Next marks the last node.
        /// </summary>
        public TOutLines Next;

        public TOutLines()  // Constructor to initialize links
        {
            Next=null;

            ThisData.x=0.0;
            ThisData.y=0.0;
            ThisData.z=0.0;
            ThisData.iKey=0;

            ThisData.re=new byte[32];
            ThisData.re.Initialize();
        }

        public TOutLines Clone()// create a copy of current object
        {
            // MemberwiseClone makes a shallow copy: the copy's Next points to the same following
            // node, and the re byte array is shared.
            return (TOutLines)this.MemberwiseClone();
        }
    }
    /// <summary>
    /// TDxfMap data structure as a link list
    /// </summary>
    public class TDxfMap
    {
        public TDxfMapData ThisData;
        public TDxfMap Next;
        public TDxfEntity LayerEntities;

        private TFunctions  Fun=new TFunctions();

        public TDxfMap()  // constructor to initialize module
        {
            // Each layer starts with its own entity head node, whose Next is cleared below.
            LayerEntities=new TDxfEntity();

            Next = null;

            ThisData.cLayerName     = "";
            ThisData.iStandardflags = 0;
            ThisData.iColorOfLayer  = 7;

            LayerEntities.Next = null;
        }
    }



    /// <summary>
    /// define a public class to describe some public message of the system
    /// </summary>
	public class TCommonMessage
	{
        public int iCurrentMapType;

        public SysConfig m_pSysconfig ;

		public bool StringGridOnEniting;
		public TreeNode CurrentNode ;
        public TreeNode CurrentPointNode ;
		public TreeNode CurrentProjectNode;
		public TreeNode CurrentBuildingNode;
        public TreeNode CurrentBuildingLayerNode;

		public TSTProject		CurrentProject;
		public Building			CurrentBuilding;
		public Building			CurrentBuildingLayer;
		public SettlementPoints	CurrentPoint;

        public String PointName1;
        public String PointName2;
        public bool bLoadsLine;

        public double fScaleParameterT;     //T轴上比例系数
        public double fScaleParameterH;     //H轴上比例系数
        public double fTScale;           //绘图时T轴上比例
        public double fHScale;           //绘图时H轴上比例
        public double fMapScale;

        /// <summary>
        /// The save and print bitmaps are sized from these values plus one.
        /// </summary>
        public int iMapWidth;
        public int iMapHeight;
        public double fLeftMargin;
        public double fRightMargin;
        public double fTopMargin;
        public double fBottomMargin;
        public double fMaxMapWidth;
        public double fMaxMapHeight;

        public double fMaxH;        //图中H的最大值
        public double fMinH;        //图中H的最小值
        public double fMaxT;        //图中T的最大值
        public double fMinT;        //图中T的最小值
        public TCommonMessage()
		{

        }

        /// <summary>
        /// Shallow copy: numeric fields are copied, but the tree nodes, project, building, point
        /// and config references are shared with the original.
        /// </summary>
        public TCommonMessage Clone()   // create a copy of current object
        {
            return (TCommonMessage)this.MemberwiseClone();
        }
	}


    /// <summary>
    /// Used for sort functions in class TPage according to suffixes
    /// </summary>
    public class TNodesSort : System.Collections.IComparer
    {
        /// <summary>
        /// Shorter text sorts first, and only texts of equal length are compared as strings: "P2"
        /// sorts before "P10", while "P10" and "P12" are compared with string.Compare.
        /// </summary>
        public int Compare(object x, object y)
        {
            TreeNode xNode	= x as TreeNode;
            TreeNode yNode	= y as TreeNode;

            if (xNode.Text.Length == yNode.Text.Length) return string.Compare(xNode.Text,yNode.Text);
            else if(xNode.Text.Length > yNode.Text.Length)	return 1;
            else	return -1;
        }
    }
}
