/*
 * Renders a curve chart for the current point into a bitmap that fits an Excel cell range, then
 * saves it as a BMP file. The range's position and size are stored in the m_Pic fields, and the
 * flags m_bProgramMap and m_bCanInsertMap are set for later insertion.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Data.OleDb;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        #region 绘制沉降图--波形图
        private void DrawASCWYline(PointsData pTimesSStartPD, PointsData pTimesLastPD, PointsData pTimesToPD, int iLineType, int iTabIndex, Excel.Worksheet Sheet, string range1, string range2)
        {
            int iResolution = 10;
            int iH = 10;
            Excel.Range range = (Excel.Range)Sheet.get_Range(range1, range2);
            // The picture is inset one point from each edge, so its width and height shrink by
            // two.
            m_PicLeft = Convert.ToSingle(range.Left) + 1;
            m_PicTop = Convert.ToSingle(range.Top) + 1;
            m_PicWidth = Convert.ToSingle(range.Width) - 2;
            m_PicHeight = Convert.ToSingle(range.Height) - 2;
            m_bProgramMap = true;
            m_bCanInsertMap = true;//默认 允许插入图像
            // When the table supplies its own map, SetAddMap handles it and no bitmap is drawn.
            if (m_RpCfg.ThisCfg.m_RpTables[iTabIndex].m_bRpAddMap)
            {
                SetAddMap(iTabIndex);
                return;
            }

            GetMapResolution();
            // Range sizes are in points (1/72 inch): a range 144 points wide at 96 dpi gives 192
            // pixels.
            iResolution = (int)(m_fMapDpiX * m_PicWidth / 72f);
            iH = (int)(m_fMapDpiY * m_PicHeight / 72f);
            m_Bitmap = m_pFun.GetABitmap(iResolution, iH);
            if (m_Bitmap == null)
            {
                // Clearing the flag marks that there is no picture to insert.
                m_bCanInsertMap = false;
                return;
            }
            m_pFun.DrawSCWYlineToBitmap(m_Bitmap, m_CoMsg, m_RpCurrentPoint, 0, pTimesSStartPD, pTimesLastPD, pTimesToPD);//绘制曲线图片

            m_sFileNameOfMap = m_pFun.GetANewFileName(Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName), ".bmp");

            // The bitmap is saved beside the data file, or beside the report while the project is unsaved.
            m_sFileNameOfMap = Path.Combine(Path.GetDirectoryName(m_cSTPjsData.STDataFileName ?? this.saveFileDialog1.FileName), m_sFileNameOfMap);
            m_Bitmap.Save(m_sFileNameOfMap, ImageFormat.Bmp);
        }
        #endregion
    }
}
