/*
 * Places a building outline picture on an Excel report sheet, taken either from an external image
 * file or from a bitmap the program draws. DrawABuildingsOutline runs first: it fixes a picture
 * box at the given range, two cells wide and two cells high, then either resolves the external
 * file through SetAddMap or draws and saves a bitmap, and in both cases records the file path.
 * InsertABuildingsOutline then reads the shared fields (box position and size, file path,
 * program-map flag) to add the picture and fit it. DeleteMap afterwards removes the file at that
 * path and the bitmap. m_bCanInsertMap is set true at the start of each drawing and is cleared by
 * any step that fails.
 */
using System;
using System.Windows.Forms;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using Microsoft.Office.Interop;
using System.IO;



namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        private void DrawABuildingsOutline(int iTabIndex, Excel.Worksheet Sheet, string range1, string range2)
        {//画一幢楼的外轮廓

            int iBmpW = 10;
            int iBmpH = 10;

            Excel.Range range = Sheet.Range[range1, range2];
            m_PicLeft = Convert.ToSingle(Convert.ToSingle(range.Left) * 1);
            m_PicTop = Convert.ToSingle(Convert.ToSingle(range.Top) * 1);
            // Excel reports the range size in points, so the box is twice the first cell range in
            // each direction.
            m_PicWidth = Convert.ToSingle(Convert.ToSingle(range.Width) * 2);//两格宽
            m_PicHeight = Convert.ToSingle(Convert.ToSingle(range.Height) * 2);//两格高
            // Both flags are reset for each building, so values left over from a previous table do
            // not carry over.
            m_bProgramMap = true;
            m_bCanInsertMap = true;

            if (m_RpCfg.ThisCfg.m_RpTables[iTabIndex].m_bRpAddMap)
            {//插入外来图形

                SetAddMap(iTabIndex);
            }
            else
            {//程序产生图

                //获取图形的真实分辨率
                GetMapResolution();

                // Points are 1/72 inch, so pixels = dpi × points / 72; a box 108 points wide at 96
                // dpi gives a bitmap 144 pixels wide, and its natural size then matches the box.
                iBmpW = (int)((m_fMapDpiX * m_PicWidth) / 72);
                iBmpH = (int)((m_fMapDpiY * m_PicHeight) / 72);//画图区

                m_Bitmap = m_pFun.GetABitmap(iBmpW, iBmpH);
                if (m_Bitmap == null)
                {//获取图形控件失败
                    m_bCanInsertMap = false;
                }
                else
                {//画轮廓

                    m_bCanInsertMap = m_pFun.DrawABuildingsOutlineToBitmap(m_Bitmap,
                        (TSTProject)m_RpCurrentProjectNode.Tag,
                        m_RpCurrentBuilding,
                        m_RpTCB);

                    m_sFileNameOfMap = m_pFun.GetANewFileName(Path.GetFileNameWithoutExtension(saveFileDialog1.FileName), ".bmp");

                    // The bitmap is saved next to the data file, or next to the chosen save file
                    // when the data file name is null.
                    m_sFileNameOfMap = Path.Combine(Path.GetDirectoryName(m_cSTPjsData.STDataFileName ?? saveFileDialog1.FileName), m_sFileNameOfMap);
                    m_Bitmap.Save(m_sFileNameOfMap, ImageFormat.Bmp);
                }
            }
        }//end of DrawABuildingsOutline

        private void InsertABuildingsOutline(Excel.Worksheet Sheet)
        {
            try
            {
                Excel.Shape shape = Sheet.Shapes.AddPicture(
                    m_sFileNameOfMap, MsoTriState.msoFalse, MsoTriState.msoTrue,
                    m_PicLeft, m_PicTop,
                    m_PicWidth, m_PicHeight);

                // A factor of 1 relative to the original size puts the picture back at its natural
                // size, replacing the width and height passed to AddPicture.
                shape.ScaleHeight(1f, MsoTriState.msoTrue, m_pFun.m_objOpt);
                shape.ScaleWidth(1f, MsoTriState.msoTrue, m_pFun.m_objOpt);

                if (m_bProgramMap == false)
                {//对于非程序插入的图形的特殊处理

                    //宽度大了就缩小
                    if (shape.Width > m_PicWidth || shape.Height > m_PicHeight)
                    {
                        float fWidthScale = m_PicWidth / shape.Width;
                        float fHeightScale = m_PicHeight / shape.Height;
                        float fMinScale;
                        // The smaller of the two ratios is used, so the aspect ratio is kept and
                        // both sides fit; for a 200×100 box and a 400×100 picture the ratios are
                        // 0.5 and 1.0, giving 0.495.
                        fMinScale = fWidthScale - 0.005f;//宽度调小一点点 
                        if (fHeightScale < fWidthScale)//高度优先
                            fMinScale = fHeightScale - 0.005f;

                        shape.ScaleHeight(fMinScale, MsoTriState.msoTrue, m_pFun.m_objOpt);
                        shape.ScaleWidth(fMinScale, MsoTriState.msoTrue, m_pFun.m_objOpt);
                    }

                    //居中
                    shape.Left += (m_PicWidth - shape.Width) / 2;
                    shape.Top += (m_PicHeight - shape.Height) / 2;

                }
            }
            catch (Exception )
            {
                MessageBox.Show("插图异常错误.未完成插图操作.");
                // Clearing the flag records that no picture was placed.
                m_bCanInsertMap = false;
            }

        }//end of InsertABuildingsOutline

        private void DeleteMap()
        {
            if (File.Exists(m_sFileNameOfMap) == true)
                File.Delete(m_sFileNameOfMap);

            // Setting the field to null after disposing lets DeleteMap run again without disposing
            // the same bitmap twice.
            if (m_Bitmap != null)
                m_Bitmap.Dispose();
            m_Bitmap = null;
        }//end of DeleteMap

        private void button3_Click(object sender, EventArgs e)
        {


            openFileDialog1.DefaultExt = "bmp";
            openFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png|所有文件(*.*)|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxMapName.Text = openFileDialog1.FileName;
            }

        }//end of button3_Click
        private void SetAddMap(int iTabIndex)
        {//设置插入外来地图

            m_bProgramMap = false;

            m_sFileNameOfMap = m_RpCfg.ThisCfg.m_RpTables[iTabIndex].m_sRpMapName;
            if (File.Exists(m_sFileNameOfMap) == false)
            {
                // When the configured path is missing, the same file name is looked for in the
                // data file's directory, and a match is written back into the configuration.
                m_sFileNameOfMap = Path.GetFileName(m_RpCfg.ThisCfg.m_RpTables[iTabIndex].m_sRpMapName);
                m_sFileNameOfMap = Path.GetDirectoryName(m_cSTPjsData.STDataFileName) + "\\" + m_sFileNameOfMap;
                if (File.Exists(m_sFileNameOfMap) == true)
                    m_RpCfg.ThisCfg.m_RpTables[iTabIndex].m_sRpMapName = m_sFileNameOfMap;
                else
                {
                    MessageBox.Show("未发现插图文件:" + m_sFileNameOfMap + ".无法进行插图操作.");
                    m_bCanInsertMap = false;
                }
            }

        }//end of SetAddMap

        private void GetMapResolution()
        {//获取地图分辨率

            // The dpi is taken from a graphics on a fresh bitmap, so it is the default resolution
            // new bitmaps get (Mono leaves a new bitmap's own resolution at 0).
            Image picture = new Bitmap(16, 16);
            Graphics graphics = Graphics.FromImage(picture);

            m_fMapDpiX = graphics.DpiX;
            m_fMapDpiY = graphics.DpiY;

            graphics.Dispose();
            picture.Dispose();
        }//end of GetMapResolution

        private int GetTotalPages(int i0, int i1, int i2, int j0, int j1, int j2)
        {
            m_iTotalPages = 0;
            // Counts the pairs the two stepped loops visit; 0..10 by 5 and 0..3 by 1 give 2 × 3 =
            // 6 pages.
            for (int i = i0; i < i1; i = i + i2)
            {
                for (int j = j0; j < j1; j = j + j2)
                    m_iTotalPages++;
            }
            // An empty range still counts as one page.
            if (m_iTotalPages == 0)//画那一块图的总页数
                m_iTotalPages = 1;

            return m_iTotalPages;
        }//end of GetTotalPages
    }//end of partial class 

}//----namespace
