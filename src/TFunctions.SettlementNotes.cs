/*
 * Writes the caption and statistic notes of a settlement chart, either onto a GDI+ canvas or into
 * a DXF drawing, depending on a ToCanvas flag. DrawingSetSettlemenNote is the entry point: it sets
 * the note font, writes a title line, then formats each enabled statistic and places it with
 * GetNotePosition and NoteOut. When the configuration asks for it, DrawNoteMark also draws a cross
 * with the period number at that statistic's point on the chart. GetNotePosition fills a
 * two-column grid, keeping its state in single-element arrays that the main method shares across
 * every call. GetDateString1 and GetPrefictSpeedUnit build date and unit text from the charYMDHM
 * separator table and a fixed code list.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace Settlement10x
{
    partial class TFunctions
    {
        #region < 方法 >

             #region No5.14
        /// <summary>
        /// Maps codes 0 to 3 to speed-unit strings, per 100 days, per day, per hour and per minute;
        /// any other code falls through the switch and returns an empty string.
        /// </summary>
        public string GetPrefictSpeedUnit(int iType)
        {
            string Result = "";
            switch (iType)
            {
                case 0:
                    Result = "mm/100d";
                    break;
                case 1:
                    Result = "mm/d";
                    break;
                case 2:
                    Result = "mm/小时";
                    break;
                case 3:
                    Result = "mm/分钟";
                    break;
            }
            return Result;
        }
         //4.4  日期格式
        public string GetDateString1(Int32 iMapNoteDateType, Int32[] iDate, int iKey)
            {
                // Builds a date string field by field: iDate[0] is padded to four digits, the rest
                // to two (for example 5 becomes "05"), each followed by the separator charYMDHM[k,
                // iKey]. iMapNoteDateType chooses how many fields are used, so iDate must hold at
                // least three, four or five elements for the matching case.
                string s;
                switch (iMapNoteDateType)
                {
                    case 7:
                    case 8:
                    case 9:
                        // Types 7 to 9 use four fields; when the fourth separator is ":", it is
                        // left off so the text does not end in a colon.
                        if (charYMDHM[3, iKey] == ":")
                        {
                            s = iDate[0].ToString("d4") + charYMDHM[0, iKey] + iDate[1].ToString("d2") + charYMDHM[1, iKey] + iDate[2].ToString("d2") + charYMDHM[2, iKey] + iDate[3].ToString("d2");
                        }
                        else
                        {
                            s = iDate[0].ToString("d4") + charYMDHM[0, iKey] + iDate[1].ToString("d2") + charYMDHM[1, iKey] + iDate[2].ToString("d2") + charYMDHM[2, iKey] + iDate[3].ToString("d2") + charYMDHM[3, iKey];
                        }
                        break;
                    case 10:
                    case 11:
                    case 12:
                        // Types 10 to 12 use all five fields, each with its trailing separator.
                        s = iDate[0].ToString("d4") + charYMDHM[0, iKey] + iDate[1].ToString("d2") + charYMDHM[1, iKey] + iDate[2].ToString("d2") + charYMDHM[2, iKey] + iDate[3].ToString("d2") + charYMDHM[3, iKey] + iDate[4].ToString("d2") + charYMDHM[4, iKey];
                        break;
                    default:
                        // Every other type uses three fields; a "_" separator after the third
                        // field means no trailing separator is written.
                        if (charYMDHM[2, iKey] == "_") //免日
                        {
                            s = iDate[0].ToString("d4") + charYMDHM[0, iKey] + iDate[1].ToString("d2") + charYMDHM[1, iKey] + iDate[2].ToString("d2");
                        }
                        else
                        {
                            s = iDate[0].ToString("d4") + charYMDHM[0, iKey] + iDate[1].ToString("d2") + charYMDHM[1, iKey] + iDate[2].ToString("d2") + charYMDHM[2, iKey];
                        }
                        break;
                }
                return s;
            }
        //5.14
        public void GetNotePosition(int i0, int i1, int[] n, int[] i, int[] j, Double NoteH)
            {
                // Alternates notes between two columns, using n[0] as a toggle. When n[0] is 1,
                // the note goes in the left column (i0), the row advances by NoteH and n becomes
                // 2. Otherwise the note goes in the right column (i1) on the same row and n
                // returns to 1. So each left note starts a new row and the next note sits beside
                // it. Callers can set n[0] to 1 beforehand to force a new row.
                if (n[0] == 1)
                {
                    i[0] = i0;
                    // The sum is truncated to int after each step. With j=505 and NoteH=13.0 the
                    // row moves to 518.
                    j[0] = (int)(j[0] + NoteH);
                    n[0] = 2;
                }
                else
                {
                    i[0] = i1;
                    n[0] = 1;
                }
            }
        
        
        //5.14
        public void DrawNoteMark(bool ToCanvas, int iKey, TMapNotes MapNotes, TMapParameters MapPs)
            {
                // Marks the chart point of one statistic with a cross and writes its period number
                // iTimes next to it. The cross goes to the canvas with MoveTo/LineTo or to the DXF
                // with DrawingALineToDxf. iColor stays 8 unless exporting to DXF.
                Double X, Y;
                int iColor = 8, itmp;

                // itmp is half the cross size, taken from the point-mark setting; the pen colour
                // comes from the configuration.
                itmp = MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize;
                m_pen.Color = MapPs.LineMapCfg.ThisCfg.m_cWriteTimesOnMapColor;
                if (!ToCanvas)
                {
                    iColor = GetDXFColor(m_pen.Color);
                }
                // Turns the day count into an x pixel: for example, iInnerLeft 50, Days 30, iDay0
                // 10 and scale 2 give X = 50 + 20 × 2 = 90.
                X = MapPs.iInnerLeft + (MapNotes.PData.ThisData.Days - MapPs.iDay0) * MapPs.fDrawingScaleD;
                // iKey selects the vertical direction. For 0, values grow downward from iInnerTop;
                // for 1, they grow upward from iInnerBottom. Both use H minus fh0 and iMinH,
                // scaled by fDrawingScaleH.
                if (iKey == 0)
                {
                    Y = MapPs.iInnerTop + (MapNotes.PData.ThisData.H - MapNotes.fh0 - MapPs.iMinH) * MapPs.fDrawingScaleH;
                }
                else
                {
                    Y = MapPs.iInnerBottom - (MapNotes.PData.ThisData.H - MapNotes.fh0 - MapPs.iMinH) * MapPs.fDrawingScaleH;
                }
                // Points more than 2 units outside the inner plot rectangle get no mark and no
                // number.
                if (X < MapPs.iInnerLeft - 2 || X > MapPs.iInnerRight + 2 || Y < MapPs.iInnerTop - 2 || Y > MapPs.iInnerBottom + 2)
                {
                    return;
                }
                // The label width is measured on MapPs.Canvas even for DXF output, so a canvas
                // must exist in both modes; the width is used to centre the number under the
                // cross.
                m_fontSize = MapPs.Canvas.MeasureString(MapNotes.iTimes.ToString(), m_font);
                if (ToCanvas)
                {
                    // The canvas cross runs from -itmp to itmp+1 on each axis, one unit longer
                    // than the DXF cross.
                    MoveTo(X - itmp, Y);
                    LineTo(MapPs.Canvas, X + itmp + 1, Y);
                    MoveTo(X, Y - itmp);
                    LineTo(MapPs.Canvas, X, Y + itmp + 1);
                    // Near the right edge, the number goes to the right of the cross, centred on
                    // it vertically. Elsewhere it is centred horizontally just below the cross.
                    if (X > MapPs.iInnerRight - 2)
                    {
                        TextOutA(MapPs.Canvas, X + itmp, Y - MapPs.iNoteFontHeight / 2, MapNotes.iTimes.ToString());
                    }
                    else
                    {
                        TextOutA(MapPs.Canvas, X - m_fontSize.Width / 2, Y + itmp + 2, MapNotes.iTimes.ToString());
                    }
                }
                else
                {
                    // DXF lines use the colour from GetDXFColor. The text calls below pass 8
                    // instead.
                    DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, iColor, X - itmp, Y, X + itmp, Y);
                    DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, iColor, X, Y - itmp, X, Y + itmp);

                    if (X > MapPs.iInnerRight - 2)
                    {
                        // DXF y runs upward, so each canvas y is converted as iHeight minus y.
                        MapPs.DXFR14Form.TextToDxf(X + itmp, MapPs.iHeight - (Y - MapPs.iNoteFontHeight / 2), 8, MapNotes.iTimes.ToString());
                    }
                    else
                    {
                        MapPs.DXFR14Form.TextToDxf(X - m_fontSize.Width / 2, MapPs.iHeight - (Y + itmp), 8, MapNotes.iTimes.ToString());
                    }
                }
            }
         //6.14
        public void NoteOut(int i,int j,string Note,Boolean ToCanvas,TMapParameters MapPs)
        {
                // Writes one note at canvas position (i, j). For DXF output, y is flipped against
                // iHeight and the text is sent with the value 8, the same as the other DXF text
                // calls.
                if (ToCanvas)
                {
                    TextOutA(MapPs.Canvas, i, j, Note);
                }
                else
                {
                    MapPs.DXFR14Form.TextToDxf(i, MapPs.iHeight - j, 8, Note);
                }
        }
           #endregion
        
        
        //7.14
        #region 绘图-绘制沉降图标记 -》 主过程

        public void DrawingSetSettlemenNote(Boolean ToCanvas,int iKey,TMapParameters MapPs,int iMapType,string sFItemName,string sItemName,
                                          string  sNItemName, string sKuanDu, double cof)
        {
                

                // Draws the chart caption and statistic notes. The title line goes first at the
                // bottom left. Then each statistic enabled in LineMapCfg.ThisCfg takes the next
                // grid slot from GetNotePosition, in a fixed order: scales, cumulative, maximum,
                // this-period maximum, last period, slopes, then regression notes. The cof
                // parameter divides every height or speed value before it is formatted.
                int NoteLeft, NoteTonLeft, NotBottom;
                String Title, S;
                double NoteNo;
                // One-element arrays let GetNotePosition change the column, row and toggle that
                // this method keeps for all notes.
                int[] iX = new int[1];
                int[] n = new int[1];
                int[] iY = new int[1];
                
                
                //'绘制标签
                SetFont(MapPs.LineMapCfg.ThisCfg.m_cOtherFontName, MapPs.LineMapCfg.ThisCfg.m_iOtherFontSize);
                
                // The left column starts 5 units inside the plot. The right column starts 20 units
                // past the plot's horizontal middle.
                NoteLeft = MapPs.iInnerLeft + 5;
                NoteTonLeft = (MapPs.iInnerLeft + MapPs.iInnerRight) / 2 + 20;
                // With iInnerBottom 500 and a font height of 10, NotBottom is 500 + 5 − 13 = 492.
                // The title then sits at 505 and the first statistic row at 518.
                NotBottom = (int)(MapPs.iInnerBottom + MapPs.iNoteFontHeight / 2 - MapPs.iNoteFontHeight * 1.3);
                
                
                // Starting the toggle at 1 puts the first statistic in the left column on a new
                // row below the title.
                n[0] = 1;
                // NoteNo is the row pitch, 1.3 font heights. After this, when split lines are on
                // and iKey is 1, MapPs.iInnerBottom is reduced by 1.4 font heights on the shared
                // MapPs. Label positions are already fixed, but DrawNoteMark clipping and y use
                // the reduced value, and the change remains after this method returns.
                NoteNo = MapPs.iNoteFontHeight * 1.3;
                
                //序列2
                if (MapPs.LineMapCfg.ThisCfg.m_bPartLine && iKey == 1)
                    MapPs.iInnerBottom = MapPs.iInnerBottom - (int)(MapPs.iNoteFontHeight * 1.4);
                
                
                 //序列号和起始日
                S = GetDateString1(MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType, MapPs.iStartHDay, 0);
                // The title joins the item names, the start date from GetDateString1 (with iKey 0
                // separators), the start period, and the range of periods that is plotted.
                Title = sItemName + sNItemName + "计算从" + S + "(第" + MapPs.iStartHTimes.ToString() + "期)开始." + "绘图从第" + MapPs.iFromTimes.ToString() +
                "期到第" + MapPs.iToTimes.ToString() + "期.";
                iX[0] = NoteLeft;
                iY[0] = (int)(NotBottom + NoteNo);
                if (ToCanvas)
                {
                    TextOutA(MapPs.Canvas, iX[0], iY[0], Title);
                }
                else
                {
                    MapPs.DXFR14Form.TextToDxf(iX[0], MapPs.iHeight - iY[0], 8, Title);
                }
                //'时间准比
                if (MapPs.LineMapCfg.ThisCfg.m_bOutPutTimeScale)
                {
                    // DpiX / 25.4 turns dots per inch into dots per millimetre. That is divided by
                    // the day scale and the date-interval factor, and the ratio is printed with
                    // two decimals.
                    Title = "时间比例 1:" + (MapPs.Canvas.DpiX / 25.4 / MapPs.fDrawingScaleD / GetMapNoteDateInteverCof(MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType)).ToString("f2");
                    // The time-scale and size-scale notes take a grid slot even in DXF mode, but
                    // are written only to the canvas, so later notes keep the same layout in both
                    // outputs.
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    if (ToCanvas)
                    {
                        TextOutA(MapPs.Canvas, iX[0], iY[0], Title);
                    }
                }
                //'尺寸比例
                if (MapPs.LineMapCfg.ThisCfg.m_bOutPutHScale)
                {
                    // The label word depends on iMapType: types 4 to 6 get a speed-scale caption,
                    // type 1 a difference-scale caption, and all others a plain scale caption.
                    switch (iMapType)
                    {
                        case 4:
                        case 5:
                        case 6:
                            // For example, DpiY 96 and fDrawingScaleH 0.5 give 96 / 25.4 / 0.5 ≈
                            // 7.559, printed as "1:7.6".
                            Title = sItemName + sNItemName + "速度比例 1:" + (MapPs.Canvas.DpiY / 25.4 / MapPs.fDrawingScaleH).ToString("f1");
                            break;
                        case 1:
                            Title = sItemName + sNItemName + "差比例 1:" + (MapPs.Canvas.DpiY / 25.4 / MapPs.fDrawingScaleH).ToString("f1");
                            break;
                        default:
                            Title = sItemName + sNItemName + "比例 1:" + (MapPs.Canvas.DpiY / 25.4 / MapPs.fDrawingScaleH).ToString("f1");
                            break;
                    }
                    
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    if (ToCanvas)
                    {
                        TextOutA(MapPs.Canvas, iX[0], iY[0], Title);
                    }
                }
                //'累计
                if (MapPs.LineMapCfg.ThisCfg.m_bH)
                {
                    // An iTimes of 0 means the statistic has no value, so "----" is printed and no
                    // mark is drawn. Every statistic block below follows this pattern.
                    if (MapPs.TMap_H.iTimes == 0)
                    {
                        Title = "累计" + MapPs.cHUnit + sNItemName + "----";
                    }
                    else
                    {
                        //'MapNotes 写序列
                        if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                        {
                            // The chart mark is drawn before the note text and only when writing
                            // period numbers on the map is enabled.
                            DrawNoteMark(ToCanvas, iKey, MapPs.TMap_H, MapPs);
                        }
                        
                        // The value is divided by cof, then formatted by MyFloatToStr00 using the
                        // unit factor chosen by m_iMapNoteHUnit and the configured number of
                        // decimals.
                        S = MyFloatToStr00(MapPs.TMap_H.fValue / cof, fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                        // With more than one point, the note adds the point's cName before the
                        // period number and its caption uses the "maximum" wording; with a single
                        // point, only the period is shown.
                        if (MapPs.iPointNo > 1)
                        {
                            Title = "最大累计" + MapPs.cHUnit + sNItemName + ":" + S + "(" + MapPs.TMap_H.cName + "," + MapPs.TMap_H.iTimes.ToString() + ")";
                        }
                        else
                        {
                            Title = "累计" + MapPs.cHUnit + sNItemName + ":" + S + "(" + MapPs.TMap_H.iTimes.ToString() + ")";
                        }
                    }
                    
                    // The slot is taken even for the "----" placeholder, so the grid layout does
                    // not depend on which values exist.
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                //'累计速度
                if (MapPs.LineMapCfg.ThisCfg.m_bHSpeed)
                {
                    if (MapPs.TMap_HSpeed.iTimes == 0)
                    {
                        Title = "累计" + MapPs.cHUnit + sNItemName + "速度:----";
                    }
                    else
                    {
                        //'MapNotes 写序列
                        if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                        {
                            DrawNoteMark(ToCanvas, iKey, MapPs.TMap_HSpeed, MapPs);
                        }
                        
                        // Speed values are first multiplied by fSpeedEcof, then divided by cof.
                        // They use the speed decimal setting and end with cSpeedUnit.
                        S = MyFloatToStr00(MapPs.TMap_HSpeed.fValue * MapPs.fSpeedEcof / cof, fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iSpeedDot);
                        
                        
                        if (MapPs.iPointNo > 1)
                        {
                            Title = "最大累计" + MapPs.cHUnit + sNItemName + "速度:" + S + MapPs.cSpeedUnit + "(" + MapPs.TMap_HSpeed.cName + "," + MapPs.TMap_HSpeed.iTimes.ToString() + ")";
                        }
                        else
                        {
                            Title = "累计" + MapPs.cHUnit + sNItemName + "速度:" + S + MapPs.cSpeedUnit + "(" + MapPs.TMap_HSpeed.iTimes.ToString() + ")";
                        }
                    }
                    
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                //'最大
                if (MapPs.LineMapCfg.ThisCfg.m_bMaxH)
                {
                    if (MapPs.TMap_MaxH.iTimes == 0)
                    {
                        // This caption is built from sFItemName and sKuanDu instead of sNItemName,
                        // so the caller's names decide what the "most" statistic is called.
                        Title = "最" + sFItemName + MapPs.cHUnit + sKuanDu + ":" + "----";
                    }
                    else
                    {
                        //'MapNotes 写序列
                        if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                        {
                            DrawNoteMark(ToCanvas, iKey, MapPs.TMap_MaxH, MapPs);
                        }
                        
                        S = MyFloatToStr00(MapPs.TMap_MaxH.fValue / cof, fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                        if (MapPs.iPointNo > 1)
                        {
                            Title = "最" + sFItemName + MapPs.cHUnit + sKuanDu + ":" + S + "(" + MapPs.TMap_MaxH.cName + "," + MapPs.TMap_MaxH.iTimes.ToString() + ")";
                        }
                        else
                        {
                            Title = "最" + sFItemName + MapPs.cHUnit + sKuanDu + ":" + S + "(" + MapPs.TMap_MaxH.iTimes.ToString() + ")";
                        }
                    }
                    
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                //'最大速度
                if (MapPs.LineMapCfg.ThisCfg.m_bMaxHSpeed)
                {
                    if (MapPs.TMap_MaxHSpeed.iTimes == 0)
                    {
                        Title = "最大" + MapPs.cHUnit + sNItemName + "速度:----";
                    }
                    else
                    {
                        //'MapNotes 写序列
                        if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                        {
                            DrawNoteMark(ToCanvas, iKey, MapPs.TMap_MaxHSpeed, MapPs);
                        }
                        S = MyFloatToStr00(MapPs.TMap_MaxHSpeed.fValue * MapPs.fSpeedEcof / cof, fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iSpeedDot);
                        if (MapPs.iPointNo > 1)
                        {
                            Title = "最大" + MapPs.cHUnit + sNItemName + "速度:" + S + MapPs.cSpeedUnit + "(" + MapPs.TMap_MaxHSpeed.cName + "," + MapPs.TMap_MaxHSpeed.iTimes.ToString() + ")";
                        }
                        else
                        {
                            Title = "最大" + MapPs.cHUnit + sNItemName + "速度:" + S + MapPs.cSpeedUnit + "(" + MapPs.TMap_MaxHSpeed.iTimes.ToString() + ")";
                        }
                    }
                    
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                //'本期最大
                if (MapPs.LineMapCfg.ThisCfg.m_bMaxTimeH)
                {
                    // The this-period statistics repeat the cumulative pattern, reading from
                    // TMap_MaxTimeH and TMap_MaxTimeHSpeed.
                    if (MapPs.TMap_MaxTimeH.iTimes == 0)
                    {
                        Title = "最大本期" + MapPs.cHUnit + sNItemName + ":" + "----";
                    }
                    else
                    {
                        //'MapNotes 写序列
                        if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                        {
                            DrawNoteMark(ToCanvas, iKey, MapPs.TMap_MaxTimeH, MapPs);
                        }
                        
                        S = MyFloatToStr00(MapPs.TMap_MaxTimeH.fValue / cof, fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                        if (MapPs.iPointNo > 1)
                        {
                            Title = "最大本期" + MapPs.cHUnit + sNItemName + ":" + S + "(" + MapPs.TMap_MaxTimeH.cName + "," + MapPs.TMap_MaxTimeH.iTimes.ToString() + ")";
                        }
                        else
                        {
                            Title = "最大本期" + MapPs.cHUnit + sNItemName + ":" + S + "(" + MapPs.TMap_MaxTimeH.iTimes.ToString() + ")";
                        }
                    }
                    
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                //'本期最大速度
                if (MapPs.LineMapCfg.ThisCfg.m_bMaxTimeHSpeed)
                {
                    if (MapPs.TMap_MaxTimeHSpeed.iTimes == 0)
                    {
                        Title = "最大本期" + MapPs.cHUnit + sNItemName + "速度:----";
                    }
                    else
                    {
                        //'MapNotes 写序列
                        if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                        {
                            DrawNoteMark(ToCanvas, iKey, MapPs.TMap_MaxTimeHSpeed, MapPs);
                        }
                        S = MyFloatToStr00(MapPs.TMap_MaxTimeHSpeed.fValue * MapPs.fSpeedEcof / cof, fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iSpeedDot);
                        if (MapPs.iPointNo > 1)
                        {
                            Title = "最大本期" + MapPs.cHUnit + sNItemName + "速度:" + S + MapPs.cSpeedUnit + "(" + MapPs.TMap_MaxTimeHSpeed.cName + "," + MapPs.TMap_MaxTimeHSpeed.iTimes.ToString() + ")";
                        }
                        else
                        {
                            Title = "最大本期" + MapPs.cHUnit + sNItemName + "速度:" + S + MapPs.cSpeedUnit + "(" + MapPs.TMap_MaxTimeHSpeed.iTimes.ToString() + ")";
                        }
                    }
                    
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                
                //'最后一期
                if (MapPs.LineMapCfg.ThisCfg.m_bLastTimesH)
                {
                    if (MapPs.TMap_LastTimesH.iTimes == 0)
                    {
                        Title = "最后一期" + MapPs.cHUnit + sKuanDu + ":" + "----";
                    }
                    else
                    {
                        //'MapNotes 写序列
                        if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                        {
                            DrawNoteMark(ToCanvas, iKey, MapPs.TMap_LastTimesH, MapPs);
                        }
                        S = MyFloatToStr00(MapPs.TMap_LastTimesH.fValue / cof, fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                        if (MapPs.iPointNo > 1)
                        {
                            // With several points, the last-period caption also includes
                            // sFItemName, which the single-point caption leaves out.
                            Title = "最后一期最" + sFItemName + MapPs.cHUnit + sKuanDu + ":" + S + "(" + MapPs.TMap_LastTimesH.cName + "," + MapPs.TMap_LastTimesH.iTimes.ToString() + ")";
                        }
                        else
                        {
                            Title = "最后一期" + MapPs.cHUnit + sKuanDu + ":" + S + "(" + MapPs.TMap_LastTimesH.iTimes.ToString() + ")";
                        }
                    }
                    
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                //'最后一期
                if (MapPs.LineMapCfg.ThisCfg.m_bLastTimesHSpeed)
                {
                    if (MapPs.TMap_LastTimesHSpeed.iTimes == 0)
                    {
                        Title = "最后一期" + MapPs.cHUnit + sNItemName + "速度:" + "----";
                    }
                    else
                    {
                        //'MapNotes 写序列
                        if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                        {
                            DrawNoteMark(ToCanvas, iKey, MapPs.TMap_LastTimesHSpeed, MapPs);
                        }
                        S = MyFloatToStr00(MapPs.TMap_LastTimesHSpeed.fValue * MapPs.fSpeedEcof / cof, fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iSpeedDot);
                        if (MapPs.iPointNo > 1)
                        {
                            Title = "最后一期最大" + MapPs.cHUnit + sNItemName + "速度:" + S + MapPs.cSpeedUnit + "(" + MapPs.TMap_LastTimesHSpeed.cName + "," + MapPs.TMap_LastTimesHSpeed.iTimes.ToString() + ")";
                        }
                        else
                        {
                            Title = "最后一期" + MapPs.cHUnit + sNItemName + "速度:" + S + MapPs.cSpeedUnit + "(" + MapPs.TMap_LastTimesHSpeed.iTimes.ToString() + ")";
                        }
                    }
                    
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                //'累计差
                if (MapPs.LineMapCfg.ThisCfg.m_bHTitl)
                {
                    if (MapPs.TMap_HTitl.iTimes == 0)
                    {
                        Title = "累计斜率:" + "----";
                    }
                    else
                    {
                        //'MapNotes 写序列
                        if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                        {
                            DrawNoteMark(ToCanvas, iKey, MapPs.TMap_HTitl, MapPs);
                        }
                        // Slope values are scaled only by fTitlEcof, with a unit factor of 1 and
                        // the inclination decimal setting. They ignore cof and never include a
                        // point name.
                        S = MyFloatToStr00(MapPs.TMap_HTitl.fValue * MapPs.fTitlEcof, 1, MapPs.LineMapCfg.ThisCfg.m_iClinDot);
                        Title = "累计斜率:" + S + MapPs.cTitlUnit + "(" + MapPs.TMap_HTitl.iTimes.ToString() + ")";
                    }
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                //'最大差
                if (MapPs.LineMapCfg.ThisCfg.m_bMaxHTitl)
                {
                    if (MapPs.TMap_MaxHTitl.iTimes == 0)
                    {
                        Title = "最大斜率:" + "----";
                    }
                    else
                    {
                        //'MapNotes 写序列
                        if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                        {
                            DrawNoteMark(ToCanvas, iKey, MapPs.TMap_MaxHTitl, MapPs);
                        }
                        S = MyFloatToStr00(MapPs.TMap_MaxHTitl.fValue * MapPs.fTitlEcof, 1, MapPs.LineMapCfg.ThisCfg.m_iClinDot);
                        Title = "最大斜率:" + S + MapPs.cTitlUnit + "(" + MapPs.TMap_MaxHTitl.iTimes.ToString() + ")";
                    }
                    
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                //'最后一期斜率
                if (MapPs.LineMapCfg.ThisCfg.m_bLastTimesHTitl)
                {
                    if (MapPs.TMap_LastTimesHTitl.iTimes == 0)
                    {
                        Title = "最后一期斜率:" + "----";
                    }
                    else
                    {
                        //'MapNotes 写序列
                        if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                        {
                            DrawNoteMark(ToCanvas, iKey, MapPs.TMap_LastTimesHTitl, MapPs);
                        }
                        S = MyFloatToStr00(MapPs.TMap_LastTimesHTitl.fValue * MapPs.fTitlEcof, 1, MapPs.LineMapCfg.ThisCfg.m_iClinDot);
                        Title = "最后一期斜率:" + S + MapPs.cTitlUnit + "(" + MapPs.TMap_LastTimesHTitl.iTimes.ToString() + ")";
                    }
                    
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                //'最大本期差
                if (MapPs.LineMapCfg.ThisCfg.m_bMaxTimeHTitl)
                {
                    if (MapPs.TMap_MaxTimeHTitl.iTimes == 0)
                    {
                        Title = "最大本期斜率:" + "----";
                    }
                    else
                    {
                        //'MapNotes 写序列
                        if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                        {
                            DrawNoteMark(ToCanvas, iKey, MapPs.TMap_MaxTimeHTitl, MapPs);
                        }
                        S = MyFloatToStr00(MapPs.TMap_MaxTimeHTitl.fValue * MapPs.fTitlEcof, 1, MapPs.LineMapCfg.ThisCfg.m_iClinDot);
                        Title = "最大本期斜率:" + S + MapPs.cTitlUnit + "(" + MapPs.TMap_MaxTimeHTitl.iTimes.ToString() + ")";
                    }
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                
                //'回归分析
                if (!MapPs.bCanNoteRegress) return;
                
                // When MapPs.bCanNoteRegress is false, the method returns before this point, so
                // none of the regression or prediction notes below are drawn.
                if (MapPs.LineMapCfg.ThisCfg.m_bRegressStartEndTime)
                {
                    Title = "回归分析:" + MapPs.cRegressFunctionName + "(" + MapPs.iRegressStartTimes.ToString() + "-" + MapPs.iRegressEndTimes.ToString() + "期)";
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                if (MapPs.LineMapCfg.ThisCfg.m_bM0)
                {
                    // The regression standard deviation is scaled and formatted like a height
                    // value and printed with a ± sign and cOnlyHUnit.
                    S = MyFloatToStr00(MapPs.fRegressM0 / cof, fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                    Title = "回归标准差:" + "m0=±" + S + MapPs.cOnlyHUnit;
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                if (MapPs.LineMapCfg.ThisCfg.m_bR)
                {
                    // The correlation coefficient and F value below are printed with three fixed
                    // decimals and no unit scaling.
                    Title = "相关系数:" + "r=" + MapPs.fRegressR.ToString("f3");
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                if (MapPs.LineMapCfg.ThisCfg.m_bF)
                {
                    Title = "显著性检验:" + "F=" + MapPs.fRegressF.ToString("f3");
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                
                if (MapPs.LineMapCfg.ThisCfg.m_bOupPutLastTime)
                {
                    Title = GetPrefictSpeedDateString(MapPs);
                    // The prediction text is built first; if bPrefictSpeedDateOk is then true, the
                    // toggle is reset so this note starts a new row in the left column.
                    if (MapPs.bPrefictSpeedDateOk) n[0] = 1;
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                
                if (MapPs.LineMapCfg.ThisCfg.m_bCalculateData)
                {
                    Title = GetPrefictHString(MapPs);
                    // The calculated-height note always starts a new left-column row, whatever
                    // slot the previous note used.
                    n[0] = 1;
                    GetNotePosition(NoteLeft, NoteTonLeft, n, iX, iY, NoteNo);
                    NoteOut(iX[0], iY[0], Title, ToCanvas, MapPs);
                }
                
                
            }//绘制完毕！


        #endregion

        #endregion
    }
}
