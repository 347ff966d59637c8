/*
 * Reads a DXF text file into a linked structure, computes map scales and sizes from a shared
 * TCommonMessage, and draws a direction mark either to a canvas or as DXF lines. LoadADxfFile
 * walks the file as code/value line pairs and passes each SECTION to LoadADxfSECTION, which hands
 * off to the header, layer-table or entity parser. Each parser returns the index of the last line
 * it consumed, and the caller's for-loop increment moves on from there. The parsers share the
 * instance fields m_sDxfLine, m_iDxfCode and m_cDxfGroupName for the current pair. The m_bHave*
 * flags decide whether entity coordinates may still widen the extents kept on the head node's
 * LayerEntities.PositionData, where x,y hold the maxima and u,v the minima. FromSizeSetScale and
 * FromScaleSetSize are inverse computations on the same TCommonMessage fields.
 */
namespace Settlement10x
{
    using System;
    using System.Text;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using System.IO;

    internal partial class TFunctions
    {
        //绘制坐标方向标志(i,j,为相对于绘制点, 是绘制成 i+i0),
        public void DrawingCoordDirectionMark(bool ToCanvas, double i0, double j0, bool Rotation, TMapOfBuilding pMapOfB)
        {
            // Draws six segments in a local frame offset by (i0, j0). The first V runs (1,-21) →
            // (6,-16) → (11,-21), with a stem from (6,-16) to (6,-8). The second V runs (0,3) →
            // (6,-3) → (12,3), with a stem from (6,-3) to (6,23). ToCanvas picks either canvas
            // MoveTo/LineTo or one standalone DXF line per segment.
            double xx, yy, nx, ny, xx0, yy0, ao;
            double w = 0;
            int iColor = 8;
            // With no map nothing is drawn, and the shared pen is left exactly as it was.
            if (pMapOfB == null) return;
            if (Rotation)
            {
               // w is computed whenever rotation is requested. It is used only if the building
               // flag below also allows rotation.
               w = pMapOfB.pBuilding.ThisData.RotationAngle;//顺时钟转动度, 当为角度值时
               w = -((double)w) * Math.PI / 180;//转为弧度, 逆时钟转动为负
               // Rotation stays true only when the building records both an angle and an origin.
               // Otherwise w is ignored and the glyph is drawn unrotated.
               Rotation = Rotation && pMapOfB.pBuilding.ThisData.HaveRotationAngleAndX0Y0;
            }
            // m_pen is shared with other drawing code. Its width and colour are set here for the
            // mark and reset at the end of the method.
            m_pen.Width = (float)pMapOfB.CurveMapCfg.ThisCfg.m_iYMarkLineWidth;
            m_pen.Color = Color.Blue;
            if (!ToCanvas)
                iColor = GetDXFColor(m_pen.Color);
            xx = 1; yy = -21;
            if (Rotation)
            {
                xx0 = xx; yy0 = yy;
                // Together with the negation of w, this rotates the point by RotationAngle in the
                // direction that takes +x toward +y. Example: RotationAngle 90 gives w = -π/2, so
                // (1,-21) becomes x = 0·1 + (-1)(-21) = 21 and y = 0·(-21) - (-1)(1) = 1.
                xx = Math.Cos(w) * xx0 + Math.Sin(w) * yy0;
                yy = Math.Cos(w) * yy0 - Math.Sin(w) * xx0;
            }
            // On the canvas this only places the pen. In DXF mode nothing is emitted here; the
            // start point survives in nx,ny for the next segment.
            if (ToCanvas) MoveTo(xx + i0, yy + j0);

            // The previous vertex becomes the start of the next segment. The DXF path needs both
            // ends explicitly, because it has no pen position.
            nx = xx;
            ny = yy;
            xx = 6;
            yy = -16;
            if (Rotation)
            {
                xx0 = xx; yy0 = yy;
                xx = Math.Cos(w) * xx0 + Math.Sin(w) * yy0;
                yy = Math.Cos(w) * yy0 - Math.Sin(w) * xx0;
            }
            // DrawingALineToDxf receives the new end point first and the remembered start second.
            // Both are shifted by (i0, j0), and pMapOfB.iHeight is passed along with them.
            if (ToCanvas) LineTo(pMapOfB.Canvas, xx + i0, yy + j0);
            else DrawingALineToDxf(pMapOfB.DXFR14Form, pMapOfB.iHeight, iColor, xx + i0, yy + j0, nx + i0, ny + j0);

            nx = xx;
            ny = yy;
            xx = 11;
            yy = -21;
            if (Rotation)
            {
                xx0 = xx; yy0 = yy;
                xx = Math.Cos(w) * xx0 + Math.Sin(w) * yy0;
                yy = Math.Cos(w) * yy0 - Math.Sin(w) * xx0;
            }
            if (ToCanvas) LineTo(pMapOfB.Canvas, xx + i0, yy + j0);
            else DrawingALineToDxf(pMapOfB.DXFR14Form, pMapOfB.iHeight, iColor, xx + i0, yy + j0, nx + i0, ny + j0);
            // The point returns to the apex (6,-16) so the vertical stem starts there. This is a
            // move, not a drawn segment.
            xx = 6;
            yy = -16;
            if (Rotation)
            {
                xx0 = xx; yy0 = yy;
                xx = Math.Cos(w) * xx0 + Math.Sin(w) * yy0;
                yy = Math.Cos(w) * yy0 - Math.Sin(w) * xx0;
            }
            // The canvas pen jumps back to the apex. The DXF path gets the same effect by loading
            // the apex into nx,ny below.
            if (ToCanvas) MoveTo(xx + i0, yy + j0);
            nx = xx;
            ny = yy;
            xx = 6;
            yy = -8;
            if (Rotation)
            {
                xx0 = xx; yy0 = yy;
                xx = Math.Cos(w) * xx0 + Math.Sin(w) * yy0;
                yy = Math.Cos(w) * yy0 - Math.Sin(w) * xx0;
            }
            if (ToCanvas) LineTo(pMapOfB.Canvas, xx + i0, yy + j0);
            else DrawingALineToDxf(pMapOfB.DXFR14Form, pMapOfB.iHeight, iColor, xx + i0, yy + j0, nx + i0, ny + j0);
            // Second V. Its points are handled exactly like the first one: rotate if allowed, then
            // offset by (i0, j0).
            xx = 0;
            yy = 3;
            if (Rotation)
            {
                xx0 = xx; yy0 = yy;
                xx = Math.Cos(w) * xx0 + Math.Sin(w) * yy0;
                yy = Math.Cos(w) * yy0 - Math.Sin(w) * xx0;
            }
            if (ToCanvas) MoveTo(xx + i0, yy + j0);
            nx = xx;
            ny = yy;
            xx = 6;
            yy = -3;
            if (Rotation)
            {
                xx0 = xx; yy0 = yy;
                xx = Math.Cos(w) * xx0 + Math.Sin(w) * yy0;
                yy = Math.Cos(w) * yy0 - Math.Sin(w) * xx0;
            }
            if (ToCanvas) LineTo(pMapOfB.Canvas, xx + i0, yy + j0);
            else DrawingALineToDxf(pMapOfB.DXFR14Form, pMapOfB.iHeight, iColor, xx + i0, yy + j0, nx + i0, ny + j0);

            nx = xx;
            ny = yy;
            xx = 12;
            yy = 3;
            if (Rotation)
            {
                xx0 = xx; yy0 = yy;
                xx = Math.Cos(w) * xx0 + Math.Sin(w) * yy0;
                yy = Math.Cos(w) * yy0 - Math.Sin(w) * xx0;
            }
            if (ToCanvas) LineTo(pMapOfB.Canvas, xx + i0, yy + j0);
            else DrawingALineToDxf(pMapOfB.DXFR14Form, pMapOfB.iHeight, iColor, xx + i0, yy + j0, nx + i0, ny + j0);
            // The point returns to the second apex (6,-3) to start the long stem without drawing.
            xx = 6;
            yy = -3;
            if (Rotation)
            {
                xx0 = xx; yy0 = yy;
                xx = Math.Cos(w) * xx0 + Math.Sin(w) * yy0;
                yy = Math.Cos(w) * yy0 - Math.Sin(w) * xx0;
            }
            if (ToCanvas) MoveTo(xx + i0, yy + j0);
            nx = xx;
            ny = yy;
            xx = 6;
            // The stem from (6,-3) to (6,23) is 26 units long, the longest segment of the glyph.
            yy = 23;
            if (Rotation)
            {
                xx0 = xx; yy0 = yy;
                xx = Math.Cos(w) * xx0 + Math.Sin(w) * yy0;
                yy = Math.Cos(w) * yy0 - Math.Sin(w) * xx0;
            }
            if (ToCanvas) LineTo(pMapOfB.Canvas, xx + i0, yy + j0);
            else DrawingALineToDxf(pMapOfB.DXFR14Form, pMapOfB.iHeight, iColor, xx + i0, yy + j0, nx + i0, ny + j0);

            // Restores width 1 and black so later drawing on the shared pen does not inherit the
            // blue mark settings.
            m_pen.Width = 1;
            m_pen.Color = Color.Black;
        }
        //返回 DateInterval 的时间间隔与 iNoteCStr2 单位的比值,
        public int GetMapNoteDateInteverCof(int iMapNoteDateType)
        {
            // Maps a date-type code to a multiplier. Codes 7, 8 and 9 give 60; codes 10, 11 and 12
            // give 1. Every other value, including 0 to 6 and negatives, gives the default below.
            int iResult = 1;
            switch (iMapNoteDateType)
            {
                case 7:
                    iResult = 60;
                    break;
                case 8:
                    iResult = 60;
                    break;
                case 9:
                    iResult = 60;
                    break;
                case 10:
                    iResult = 1;
                    break;
                case 11:
                    iResult = 1;
                    break;
                case 12:
                    iResult = 1;
                    break;
                default:
                    // 24*60 = 1440 is returned for any code not listed above.
                    iResult = 24 * 60;
                    break;
            }
            return iResult;
        }
        //方案的: 比例设置与大小设置相并存的问题：以下通过内存地图求出比例与大小：
        //ByWidthOrHeight=0:从 宽度 反求出比例尺fMapScale 与 高度比例尺 fHScale
        //ByWidthOrHeight=1:从 高度 反求出 fHScale, fMapScale
        //FromSizeSetScale,FromScaleSetSize:比例与大小从属关系, 根据函数的输入格式判定 (原来是两套功能一套软件，现在变为一套功能) .
        //                  有横坐标的是从 比例设置 -> 大小设置 ; 无横坐标的是 大小设置 -> 比例设置
        public void FromSizeSetScale(TCommonMessage pComMeg, int ByWidthOrHeight)
        {
            // Derives scales from the current map size and margins. ByWidthOrHeight 0 sets
            // fMapScale (and, for type 8, fHScale and iMapHeight). Any other value sets the
            // height-side scales (and, for type 8, fMapScale and iMapWidth).
            int iW;
            double d;
            // Map types outside 0 to 8 match no case and leave pComMeg unchanged.
            switch (pComMeg.iCurrentMapType)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    if (ByWidthOrHeight == 0)//按宽度对应的比例
                    {
                        // The usable width is truncated to int. Example: iMapWidth 800 with
                        // margins 50 and 30 gives iW = 720, and a fMaxMapWidth of 360 then gives
                        // fMapScale 2.0.
                        iW = (int)(pComMeg.iMapWidth - pComMeg.fLeftMargin - pComMeg.fRightMargin);
                        // A near-zero content width would divide by almost nothing, so the scale
                        // falls back to 1.
                        if (Math.Abs(pComMeg.fMaxMapWidth) < (double)1E-6)
                        {
                            d = 1;
                        }
                        else
                        {
                            d = Math.Abs(iW) / pComMeg.fMaxMapWidth;
                        }
                        // The clamp tests only the magnitude, so a tiny result becomes 1e-6. A
                        // larger negative result, which needs a negative fMaxMapWidth, passes
                        // through unchanged.
                        if (Math.Abs(d) < 1e-6)
                            d = 1e-6;
                        pComMeg.fMapScale = d;
                    }
                    else
                    {
                        //Height:  T ,[h1] 共用一个判定 fTScale
                        iW = (int)(pComMeg.iMapHeight - pComMeg.fTopMargin - pComMeg.fBottomMargin - pComMeg.fMaxMapHeight);

                        // The height left after margins and fMaxMapHeight is split with integer
                        // division. With bLoadsLine, half goes to the T band (500 → 250);
                        // otherwise two thirds (500 → 333) are used only to size fTScale.
                        if (pComMeg.bLoadsLine)
                            iW = (int)(iW / 2);
                        else
                            iW = (int)(iW * 2 / 3);
                        // A T range within 0.01 of zero would give a huge scale, so fTScale falls
                        // back to 1.
                        if (Math.Abs(pComMeg.fMaxT - pComMeg.fMinT) > 0.01)
                        {
                            d = iW / (pComMeg.fMaxT - pComMeg.fMinT);
                        }
                        else
                        {
                            d = 1;
                        }
                        pComMeg.fTScale = d;
                        if (pComMeg.bLoadsLine)
                        {
                            // fTopMargin is changed in place by the T band height. Example: 40 +
                            // 50·5 = 290. A second call therefore starts from the enlarged margin.
                            pComMeg.fTopMargin = pComMeg.fTopMargin + (pComMeg.fMaxT - pComMeg.fMinT) * d;      //将落时间坐标下的高度位置, 变为真正的坐标高, 从下往上走
                        }

                        // Recomputed after the margin change, so with bLoadsLine the H scale gets
                        // only the height below the T band.
                        iW = (int)(pComMeg.iMapHeight - pComMeg.fTopMargin - pComMeg.fBottomMargin - pComMeg.fMaxMapHeight);
                        if (Math.Abs(pComMeg.fMaxH - pComMeg.fMinH) < (double)1E-6)
                        {
                            d = 1;
                        }
                        else
                        {
                            // Example continued: 600 - 290 - 40 - 20 = 250 pixels over an H range
                            // of 10 gives fHScale 25. This uses the signed range; only the zero
                            // test uses its magnitude.
                            d = Math.Abs(iW) / (pComMeg.fMaxH - pComMeg.fMinH);
                        }
                        if (Math.Abs(d) < 1e-6)
                            d = 1e-6;
                        pComMeg.fHScale = d;
                    }
                    break;
                case 7:
                    // Type 7 has no fMaxMapHeight band and no T band. Its height scale uses the
                    // full height between the top and bottom margins.
                    if (ByWidthOrHeight == 0)//按宽度对应的比例
                    {
                        iW = (int)(pComMeg.iMapWidth - pComMeg.fLeftMargin - pComMeg.fRightMargin);
                        if (Math.Abs(pComMeg.fMaxMapWidth) < (double)1E-6)
                        {
                            d = 1;
                        }
                        else
                        {
                            d = Math.Abs(iW) / pComMeg.fMaxMapWidth;
                        }
                        if (Math.Abs(d) < 1e-6)
                            d = 1e-6;
                        pComMeg.fMapScale = d;
                    }
                    else
                    {
                        // Unlike types 0 to 6, fMaxMapHeight is not subtracted here. The whole
                        // inner height maps onto fMaxH - fMinH.
                        iW = (int)(pComMeg.iMapHeight - pComMeg.fTopMargin - pComMeg.fBottomMargin);

                        if (Math.Abs(pComMeg.fMaxH - pComMeg.fMinH) < (double)1E-6)
                        {
                            d = 1;
                        }
                        else
                        {
                            d = Math.Abs(iW) / (pComMeg.fMaxH - pComMeg.fMinH);
                        }
                        if (Math.Abs(d) < 1e-6)
                            d = 1e-6;
                        pComMeg.fHScale = d;
                    }
                    break;
                case 8:
                    if (ByWidthOrHeight == 0)//按宽度对应的比例
                    {
                        // Type 8 splits the usable width into four units of iW. The map body takes
                        // 2·iW - 15, a 15-pixel gap follows, and two H bands of iW each fill the
                        // rest.
                        iW = (int)((pComMeg.iMapWidth - pComMeg.fLeftMargin - pComMeg.fRightMargin) / 4);
                        if (Math.Abs(pComMeg.fMaxMapWidth) < (double)1E-6)
                        {
                            // With no content width the scale falls back to 0.1, not 1 as in the
                            // other cases.
                            d = 0.1;
                        }
                        else
                        {
                            // Example: iMapWidth 1000 with margins 50 and 30 gives iW = 920/4 =
                            // 230. The body is then 445 pixels, and fMaxMapWidth 100 gives
                            // fMapScale 4.45.
                            d = Math.Abs(2 * iW - 15) / pComMeg.fMaxMapWidth;//fMaxMapWidth>0
                        }
                        if (Math.Abs(d) < 1e-6)
                            d = 1e-6;
                        pComMeg.fMapScale = d;
                        // When fMinH is negative each band covers the full H range and keeps
                        // fLeftMargin of its iW. Otherwise the band covers 0 to fMaxH.
                        if (pComMeg.fMinH < 0)
                        {
                            if (Math.Abs(pComMeg.fMaxH - pComMeg.fMinH) < (double)1E-6)
                            {
                                d = 1;
                            }
                            else
                            {
                                // Here iW is an int and the margin a double, so the division is
                                // floating point. fHScale·(fMaxH - fMinH) + fLeftMargin then
                                // equals iW again.
                                d = (iW - pComMeg.fLeftMargin) / (pComMeg.fMaxH - pComMeg.fMinH);//fMaxH-fMinH>0
                            }
                        }
                        else
                        {
                            if (Math.Abs(pComMeg.fMaxH) < (double)1E-6)
                            {
                                d = 1;
                            }
                            else
                            {
                                // Example: iW 230 with fMaxH 46 gives fHScale 5, so each band is
                                // 230 pixels.
                                d = iW / pComMeg.fMaxH;//fMaxH>0
                            }
                        }
                        if (Math.Abs(d) < 1e-6)
                            d = 1e-6;
                        pComMeg.fHScale = d;

                        // Height is rebuilt from the same parts as the width. In the example this
                        // gives 4.45·fMaxMapHeight + 15 + 2·230 + top + bottom, and the body plus
                        // gap plus bands sum back to 4·iW.
                        if (pComMeg.fMinH < 0)//走时图像的高度
                            pComMeg.iMapHeight = (int)(pComMeg.fMapScale * pComMeg.fMaxMapHeight + 15 + 2 * (pComMeg.fHScale * (pComMeg.fMaxH - pComMeg.fMinH) + pComMeg.fLeftMargin) + pComMeg.fTopMargin + pComMeg.fBottomMargin);
                        else
                            pComMeg.iMapHeight = (int)(pComMeg.fMapScale * pComMeg.fMaxMapHeight + 15 + 2 * pComMeg.fHScale * pComMeg.fMaxH + pComMeg.fTopMargin + pComMeg.fBottomMargin);
                    }
                    else
                    {
                        // Height-driven mirror of the width case. It takes quarters of the inner
                        // height, scales fMaxMapHeight into 2·iW - 15, and then rebuilds
                        // iMapWidth.
                        iW = (int)((pComMeg.iMapHeight - pComMeg.fTopMargin - pComMeg.fBottomMargin) / 4);
                        if (Math.Abs(pComMeg.fMaxMapHeight) < (double)1E-6)
                        {
                            d = 1;
                        }
                        else
                        {
                            d = Math.Abs(2 * iW - 15) / pComMeg.fMaxMapHeight;
                        }
                        if (Math.Abs(d) < 1e-6)
                            d = 1e-6;
                        pComMeg.fMapScale = d;
                        if (pComMeg.fMinH < 0)
                        {
                            if (Math.Abs(pComMeg.fMaxH - pComMeg.fMinH) < (double)1E-6)
                            {
                                d = 1;
                            }
                            else
                            {
                                d = (iW - pComMeg.fLeftMargin) / (pComMeg.fMaxH - pComMeg.fMinH);
                            }
                        }
                        else
                        {
                            if (Math.Abs(pComMeg.fMaxH) < (double)1E-6)
                            {
                                d = 1;
                            }
                            else
                            {
                                d = iW / pComMeg.fMaxH;
                            }
                        }
                        if (Math.Abs(d) < 1e-6)
                            d = 1e-6;
                        pComMeg.fHScale = d;

                        // Uses the same width expression as FromScaleSetSize type 8. Apart from
                        // int truncation and the /4, this reproduces the inner width plus both
                        // margins.
                        if (pComMeg.fMinH < 0)
                            pComMeg.iMapWidth = (int)(pComMeg.fMapScale * pComMeg.fMaxMapWidth + 15 + 2 * (pComMeg.fHScale * (pComMeg.fMaxH - pComMeg.fMinH) + pComMeg.fLeftMargin) + pComMeg.fLeftMargin + pComMeg.fRightMargin);
                        else
                            pComMeg.iMapWidth = (int)(pComMeg.fMapScale * pComMeg.fMaxMapWidth + 15 + 2 * pComMeg.fHScale * pComMeg.fMaxH + pComMeg.fLeftMargin + pComMeg.fRightMargin);
                    }
                    break;
            }
        }
        /// <summary>
        /// The inverse of FromSizeSetScale: iMapWidth and iMapHeight are rebuilt from the stored
        /// scales. Map types outside 0 to 8 leave both sizes untouched.
        /// </summary>
        public void FromScaleSetSize(TCommonMessage pComMeg)
        {
            switch (pComMeg.iCurrentMapType)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    // Example: fMapScale 2.0 over fMaxMapWidth 360 with margins 50 and 30 gives
                    // iMapWidth 800.
                    pComMeg.iMapWidth = (int)(pComMeg.fMapScale * pComMeg.fMaxMapWidth + pComMeg.fLeftMargin + pComMeg.fRightMargin);
                    pComMeg.iMapHeight = (int)(pComMeg.fHScale * (pComMeg.fMaxH - pComMeg.fMinH) + pComMeg.fTopMargin + pComMeg.fBottomMargin + pComMeg.fMaxMapHeight);
                    // The T band height fTScale·(fMaxT - fMinT) is added on top of the H band only
                    // when bLoadsLine is set.
                    if (pComMeg.bLoadsLine)
                        pComMeg.iMapHeight = (int)(pComMeg.iMapHeight + pComMeg.fTScale * (pComMeg.fMaxT - pComMeg.fMinT));
                    break;
                case 7:
                    pComMeg.iMapWidth = (int)(pComMeg.fMapScale * pComMeg.fMaxMapWidth + pComMeg.fLeftMargin + pComMeg.fRightMargin);
                    pComMeg.iMapHeight = (int)(pComMeg.fHScale * (pComMeg.fMaxH - pComMeg.fMinH) + pComMeg.fTopMargin + pComMeg.fBottomMargin);
                    break;
                case 8:
                    // For type 8 both sizes use the body + 15 + two-band layout. The
                    // negative-fMinH form counts fLeftMargin inside each band.
                    if (pComMeg.fMinH < 0)
                    {
                        pComMeg.iMapWidth = (int)(pComMeg.fMapScale * pComMeg.fMaxMapWidth + 15 + 2 * (pComMeg.fHScale * (pComMeg.fMaxH - pComMeg.fMinH) + pComMeg.fLeftMargin) + pComMeg.fLeftMargin + pComMeg.fRightMargin);
                        pComMeg.iMapHeight = (int)(pComMeg.fMapScale * pComMeg.fMaxMapHeight + 15 + 2 * (pComMeg.fHScale * (pComMeg.fMaxH - pComMeg.fMinH) + pComMeg.fLeftMargin) + pComMeg.fTopMargin + pComMeg.fBottomMargin);
                    }
                    else
                    {
                        pComMeg.iMapWidth = (int)(pComMeg.fMapScale * pComMeg.fMaxMapWidth + 15 + 2 * pComMeg.fHScale * pComMeg.fMaxH + pComMeg.fLeftMargin + pComMeg.fRightMargin);
                        pComMeg.iMapHeight = (int)(pComMeg.fMapScale * pComMeg.fMaxMapHeight + 15 + 2 * pComMeg.fHScale * pComMeg.fMaxH + pComMeg.fTopMargin + pComMeg.fBottomMargin);
                    }
                    break;
            }
        }
        //=======================================
        //（1）删除 DXF 地图
        public TDxfMap DeleteADxfMap(TDxfMap pDxfMap)
        {
            // Always returns null, and neither walks nor changes the list it is given.
            return null;
        }
        public TDxfMap LoadADxfFile(string cDxfFileName)
        {
            // Builds a head TDxfMap that carries the file version and the overall extents; real
            // layers are linked after it through Next. Missing or unreadable files still return
            // this head, with the fallback extents applied.
            TDxfMap pDxfMap;
            string[] FileLines = null;
            int iLine;
            //连表头 shuju 定义
            pDxfMap = new TDxfMap();
            // The head's layer name is later set to the $ACADVER string, or stays empty if no
            // accepted version is read.
            pDxfMap.ThisData.cLayerName = "";
            pDxfMap.ThisData.iStandardflags = 0;
            pDxfMap.ThisData.iColorOfLayer = 7;
            pDxfMap.LayerEntities.Next = null;
            pDxfMap.Next = null;

            // The sentinels start the maxima (x, y) very low and the minima (u, v) very high. This
            // lets the first coordinate seen through GetMaxMinX/Y replace both.
            pDxfMap.LayerEntities.PositionData.ThisData.x = (double)-9.9999999E7;
            pDxfMap.LayerEntities.PositionData.ThisData.y = -99999999;
            pDxfMap.LayerEntities.PositionData.ThisData.u = 99999999;
            pDxfMap.LayerEntities.PositionData.ThisData.v = 99999999;
            //连表头 shuju 定义
            this.m_bHaveMinY = this.m_bHaveMaxY = (this.m_bHaveMinX = (this.m_bHaveMaxX = false));
            // A missing file skips parsing entirely and falls through to the default-extent check
            // below.
            if (File.Exists(cDxfFileName))
            {
                try
                {
                    // ReadAllLines opens and reads synchronously, so a file locked by another
                    // process fails here. The catch then reports it and leaves FileLines null.
                    FileLines = File.ReadAllLines(cDxfFileName, Encoding.Default);//同步打开,容易知道文件是否在被使用
                }
                catch (Exception e)
                {
                    MessageBox.Show("文件:" + cDxfFileName + " 正在被另一应用程序使用,无法打开." + e.Message);
                    FileLines = null;
                }
                if (FileLines != null)
                {
                    //FileLines * 文件的文档数组及CASE文本标示
                    for (iLine = 0; iLine < FileLines.Length; iLine++)
                    {
                        m_sDxfLine = FileLines[iLine].Trim();
                        // Each pass consumes a code line and its value line. A non-numeric code
                        // line throws from Convert.ToInt32 outside the try and reaches the caller.
                        m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                        iLine++;

                        m_sDxfLine = FileLines[iLine].Trim();
                        m_cDxfGroupName = m_sDxfLine;
                        if (m_iDxfCode == 0)
                        {
                            if (m_cDxfGroupName == "SECTION")
                            {
                                // The section parser returns the index of the last line it
                                // consumed. The loop's iLine++ then lands on the next code line.
                                iLine = this.LoadADxfSECTION(FileLines, iLine, pDxfMap); /*SECTION*/
                            }
                        }
                    }
                }
            }
            // If no header extent or entity coordinate ever replaced the sentinels, the extents
            // become max (100,100) and min (-100,-100). Only x and u are checked.
            if (Math.Abs(pDxfMap.LayerEntities.PositionData.ThisData.x) > 99999990 || Math.Abs(pDxfMap.LayerEntities.PositionData.ThisData.u) > 99999990)
            {
                pDxfMap.LayerEntities.PositionData.ThisData.x = 100;
                pDxfMap.LayerEntities.PositionData.ThisData.y = 100;
                pDxfMap.LayerEntities.PositionData.ThisData.u = -100;
                pDxfMap.LayerEntities.PositionData.ThisData.v = -100;
            }
            return pDxfMap;
        }
        public int LoadADxfSECTION(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            int iLine;
            // Starts on the code line after the SECTION name. HEADER, TABLES and ENTITIES are each
            // handed off once and end this call. Other sections are walked pair by pair until
            // 0/ENDSEC.
            for (iLine = iLineNum + 1; iLine < cFileLines.Length; iLine++)
            {
                m_sDxfLine = cFileLines[iLine].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                iLine++;
                m_sDxfLine = cFileLines[iLine].Trim();
                m_cDxfGroupName = ""; //当值不确定的时候, 防止取 上次的值
                m_cDxfGroupName = m_sDxfLine;
                // The TABLES section goes to the layer parser, which reads only the LAYER table
                // and stops at its ENDTAB.
                if (m_iDxfCode == 2)
                {
                    if (m_cDxfGroupName == "HEADER")
                    {//HEADER 段
                        iLine = LoadADxfHEADER(cFileLines, iLine, HeaderOfDxfMap);
                        break;
                    }
                    else if (m_cDxfGroupName == "TABLES")
                    {//TABLES 段
                        iLine = LoadADxfAcDbLayer(cFileLines, iLine, HeaderOfDxfMap);
                        break;
                    }
                    else if (m_cDxfGroupName == "ENTITIES")
                    {//ENTITIES 段
                        iLine = LoadADxfENTITIES(cFileLines, iLine, HeaderOfDxfMap);
                        break;
                    }
                }
                else if (m_iDxfCode == 0 && m_cDxfGroupName == "ENDSEC")
                {
                    break;
                }
            }
            // Returns the last consumed index: the ENDSEC value line, whatever the sub-parser
            // returned, or the array length when the loop runs out.
            return iLine;
        }
        public int LoadADxfENTITIES(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            //iLine:解析 ENTITIES 段 的 实体 名称, 实体跳转
            m_iDxfCode = -1;//认为当前的code不确定 
            // Skips the section's leading pairs until a code 0 line, leaving iLine on that code
            // line. If none is found before the end, the index is returned unchanged.
            int iLine;
            for (iLine = iLineNum + 1; iLine < cFileLines.Length; iLine++)
            {
                m_sDxfLine = cFileLines[iLine].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                if (m_iDxfCode == 0)
                {
                    break;
                }
                iLine++;
                m_sDxfLine = cFileLines[iLine].Trim();
            }
            if (m_iDxfCode != 0)
                return iLine;

            ///( Entity without layer
            iLine++;
            // From here each iteration expects iLine to sit on an entity type name, the value of a
            // code 0 pair. Each loader must therefore return the index just before the next type
            // name.
            for (; iLine < cFileLines.Length; iLine++)
            {
                m_sDxfLine = cFileLines[iLine].Trim();
                m_cDxfGroupName = m_sDxfLine;
                // Either ENDSEC or EOF ends the entity scan. The returned index is that name line.
                if (m_cDxfGroupName == "ENDSEC")
                {
                    break;
                }
                else if (m_cDxfGroupName == "EOF")
                {
                    break;
                }

                // The type name selects the loader. TEXT and MTEXT share a loader, and HATCH goes
                // to LoadNextEntity.
                if (m_cDxfGroupName == "CIRCLE") iLine = LoadACIRCLE(cFileLines, iLine, HeaderOfDxfMap);
                else if (m_cDxfGroupName == "ARC") iLine = LoadAnARC(cFileLines, iLine, HeaderOfDxfMap);
                else if (m_cDxfGroupName == "LINE") iLine = LoadALINE(cFileLines, iLine, HeaderOfDxfMap);
                else if (m_cDxfGroupName == "LWPOLYLINE") iLine = LoadALWPOLYLINE(cFileLines, iLine, HeaderOfDxfMap);
                else if (m_cDxfGroupName == "POLYLINE") iLine = LoadAPOLYLINE(cFileLines, iLine, HeaderOfDxfMap);
                else if (m_cDxfGroupName == "SPLINE")
                {
                    iLine = LoadASPLINE(cFileLines, iLine, HeaderOfDxfMap);
                }
                else if (m_cDxfGroupName == "POINT") iLine = LoadAPOINT(cFileLines, iLine, HeaderOfDxfMap);
                else if ((m_cDxfGroupName == "TEXT") || (m_cDxfGroupName == "MTEXT")) iLine = LoadATEXT(cFileLines, iLine, HeaderOfDxfMap);
                else if (m_cDxfGroupName == "HATCH") iLine = LoadNextEntity(cFileLines, iLine, HeaderOfDxfMap);
                else if (m_cDxfGroupName == "ELLIPSE") iLine = LoadAELLIPSE(cFileLines, iLine, HeaderOfDxfMap);
                else
                {
                    // Every unlisted entity type goes through DefaultLoad, which must still
                    // advance iLine past that entity.
                    iLine = DefaultLoad(cFileLines, iLine, HeaderOfDxfMap);
                }
            }
            return iLine;
        }
        public int LoadADxfAcDbLayer(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            //iLine:解析 LAYER 段 的 群 403 1~4
            m_iDxfCode = -1;//认为当前的code不确定 
            // Makes three passes. It finds the 2/LAYER table name, then skips the table header
            // pairs up to the first code 0, then reads each LAYER entry until ENDTAB.
            int iLine;
            for (iLine = iLineNum + 1; iLine < cFileLines.Length; iLine++)
            {
                m_sDxfLine = cFileLines[iLine].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                iLine++;
                m_cDxfGroupName = ""; //当值不确定的时候, 防止取 上次的值
                m_sDxfLine = cFileLines[iLine].Trim();
                m_cDxfGroupName = m_sDxfLine;
                if (m_iDxfCode == 2 && m_cDxfGroupName == "LAYER")
                {
                    break;
                }
            }
            // With no LAYER table, no layers are created and AddAnEntity will find no layer to
            // attach entities to.
            if (m_iDxfCode != 2)
                return iLine;
            iLine++;
            for (; iLine < cFileLines.Length; iLine++)
            {
                m_sDxfLine = cFileLines[iLine].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                if (m_iDxfCode == 0)
                {
                    break;
                }
                iLine++;
                m_cDxfGroupName = ""; //当值不确定的时候, 防止取 上次的值
                m_sDxfLine = cFileLines[iLine].Trim();
                m_cDxfGroupName = m_sDxfLine;
            }
            if (m_iDxfCode != 0)
                return iLine;
            ////LAYER 段
            iLine++;
            // This scan moves one line at a time, not in pairs. After each layer, the outer
            // iLine++ steps from the code 0 line onto the next object name.
            for (; iLine < cFileLines.Length; iLine++)
            {
                m_cDxfGroupName = ""; //当值不确定的时候, 防止取 上次的值
                m_sDxfLine = cFileLines[iLine].Trim();
                m_cDxfGroupName = m_sDxfLine;
                if (m_cDxfGroupName == "LAYER")
                {
                    //新建 "层内实体的 链的表头"
                    TDxfMap pLayer = new TDxfMap();
                    pLayer.LayerEntities.Next = null;

                    //地图 反向 添加一个层
                    pLayer.Next = HeaderOfDxfMap.Next;
                    HeaderOfDxfMap.Next = pLayer;
                    //(  ------출력 목록 채우기    ----///
                    iLine++;
                    for (; iLine < cFileLines.Length; iLine++)
                    {
                        m_sDxfLine = cFileLines[iLine].Trim();
                        m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                        if (m_iDxfCode == 0)
                        {
                            // A negative colour on group 62 overrides whatever flags group 70
                            // supplied with -1. Because the check runs at the entry's end, the
                            // order of 62 and 70 does not matter.
                            if (pLayer.ThisData.iColorOfLayer < 0)
                                pLayer.ThisData.iStandardflags = -1;
                            break;//多层中的一层
                        }
                        iLine++;
                        m_sDxfLine = cFileLines[iLine].Trim();
                        // Only name (2), flags (70) and colour (62) are kept. Every other group
                        // code of the entry is read and discarded.
                        switch (m_iDxfCode)
                        {
                            case 2:
                                pLayer.ThisData.cLayerName = m_sDxfLine;
                                break;
                            case 70:
                                pLayer.ThisData.iStandardflags = Convert.ToInt32(m_sDxfLine);
                                break;
                            case 62:
                                pLayer.ThisData.iColorOfLayer = Convert.ToInt32(m_sDxfLine);
                                break;
                            default:
                                break;
                        }
                    }//)------ 출력 목록 채우기     ----///.
                }
                else if (m_cDxfGroupName == "ENDTAB")
                {
                    break;
                }
            }
            return iLine;
        }
        public int LoadADxfHEADER(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            // Reads pairs until a value of ENDSEC, with any code. Only $ACADVER, $EXTMAX and
            // $EXTMIN are acted on; each consumes its following pairs itself.
            int iLine;
            for (iLine = iLineNum + 1; iLine < cFileLines.Length; iLine++)
            {
                m_sDxfLine = cFileLines[iLine].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                iLine++;
                m_cDxfGroupName = ""; //当值不确定的时候, 防止取 上次的值
                m_sDxfLine = cFileLines[iLine].Trim();
                m_cDxfGroupName = m_sDxfLine;
                if (m_cDxfGroupName == "ENDSEC")
                {
                    break;
                }
                else if (m_cDxfGroupName == "$ACADVER")//HEADER 段的版本 1 
                {
                    iLine++;
                    m_sDxfLine = cFileLines[iLine].Trim();
                    m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                    iLine++;
                    m_cDxfGroupName = ""; //当值不确定的时候, 防止取 上次的值
                    m_sDxfLine = cFileLines[iLine].Trim();
                    m_cDxfGroupName = m_sDxfLine;
                    // Only code 1 with AC1014, AC1015 or AC1018 is accepted and stored as the
                    // head's name. Anything else asks the user, and accepting leaves the name
                    // empty.
                    if (m_iDxfCode != 1 || (
                        m_cDxfGroupName != "AC1014" && m_cDxfGroupName != "AC1015" && m_cDxfGroupName != "AC1018"))
                    {
                        // Unless the user answers Yes, iLine is set to the array length. That ends
                        // this loop, and the caller's increments then also end the section and
                        // file loops.
                        if (MessageBox.Show("Dxf 文件版本有问题，您确认是 AutoCAD R14/2000/2002/2004 的Dxf吗?",
                            "数据更新信息",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
                            iLine = cFileLines.Length;//跳出
                    }
                    else HeaderOfDxfMap.ThisData.cLayerName = m_cDxfGroupName;
                }
                else if (m_cDxfGroupName == "$EXTMAX")
                {
                    //x,y=MaxValute
                    iLine++;
                    // Exactly two pairs are read, so 10 and 20 may come in either order. A
                    // following 30 pair is then consumed as an ordinary pair by the outer loop.
                    // Each stored value sets its m_bHave flag, which stops entity points from
                    // widening that extent.
                    m_sDxfLine = cFileLines[iLine].Trim();
                    m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                    iLine++;
                    m_cDxfGroupName = ""; //当值不确定的时候, 防止取 上次的值
                    m_sDxfLine = cFileLines[iLine].Trim();
                    m_cDxfGroupName = m_sDxfLine;
                    if (m_iDxfCode == 10)
                    {
                        HeaderOfDxfMap.LayerEntities.PositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        m_bHaveMaxX = true;
                    }
                    else if (m_iDxfCode == 20)
                    {
                        HeaderOfDxfMap.LayerEntities.PositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        m_bHaveMaxY = true;
                    }
                    iLine++;
                    m_sDxfLine = cFileLines[iLine].Trim();
                    m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                    iLine++;
                    m_cDxfGroupName = ""; //当值不确定的时候, 防止取 上次的值
                    m_sDxfLine = cFileLines[iLine].Trim();
                    m_cDxfGroupName = m_sDxfLine;
                    if (m_iDxfCode == 10)
                    {
                        HeaderOfDxfMap.LayerEntities.PositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        m_bHaveMaxX = true;
                    }
                    else if (m_iDxfCode == 20)
                    {
                        HeaderOfDxfMap.LayerEntities.PositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        m_bHaveMaxY = true;
                    }
                }
                else if (m_cDxfGroupName == "$EXTMIN")
                {
                    //u,v=MinValute
                    iLine++;
                    // Same two-pair read as $EXTMAX, but it fills the minima u (group 10) and v
                    // (group 20) and the m_bHaveMin flags.
                    m_sDxfLine = cFileLines[iLine].Trim();
                    m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                    iLine++;
                    m_cDxfGroupName = ""; //当值不确定的时候, 防止取 上次的值
                    m_sDxfLine = cFileLines[iLine].Trim();
                    m_cDxfGroupName = m_sDxfLine;
                    if (m_iDxfCode == 10)
                    {
                        HeaderOfDxfMap.LayerEntities.PositionData.ThisData.u = Convert.ToDouble(m_sDxfLine);
                        m_bHaveMinX = true;
                    }
                    else if (m_iDxfCode == 20)
                    {
                        HeaderOfDxfMap.LayerEntities.PositionData.ThisData.v = Convert.ToDouble(m_sDxfLine);
                        m_bHaveMinY = true;
                    }
                    iLine++;
                    m_sDxfLine = cFileLines[iLine].Trim();
                    m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                    iLine++;
                    m_cDxfGroupName = ""; //当值不确定的时候, 防止取 上次的值
                    m_sDxfLine = cFileLines[iLine].Trim();
                    m_cDxfGroupName = m_sDxfLine;
                    if (m_iDxfCode == 10)
                    {
                        HeaderOfDxfMap.LayerEntities.PositionData.ThisData.u = Convert.ToDouble(m_sDxfLine);
                        m_bHaveMinX = true;
                    }
                    else if (m_iDxfCode == 20)
                    {
                        HeaderOfDxfMap.LayerEntities.PositionData.ThisData.v = Convert.ToDouble(m_sDxfLine);
                        m_bHaveMinY = true;
                    }
                }
            }
            return iLine;
        }
        //---------- 加载实体 ----------
        //DXF_PARA:一个实体 组码的基本数据
        public TDxfEntity GetADxfEntityNode()
        {
            // The new entity gets code 0, colour 7, empty text and fres 1. Its PositionData node
            // is a list head, and real points are appended after it.
            TDxfEntity pAnDxfEntity = new TDxfEntity();
            pAnDxfEntity.Next = null;
            pAnDxfEntity.ThisData.iEntityCode = 0;
            pAnDxfEntity.ThisData.iColorNum = 7;
            pAnDxfEntity.PositionData.Next = null;
            pAnDxfEntity.ThisData.cText = "";
            pAnDxfEntity.ThisData.fres = 1;
            return pAnDxfEntity;
        }
        //添加一个实体
        public void AddAnEntity(string cLayerName, TDxfEntity pAnDxfEntity, TDxfMap HeaderOfDxfMap)
        {
            // Negative colours are clamped to 0 before linking.
            if (pAnDxfEntity.ThisData.iColorNum < 0)
                pAnDxfEntity.ThisData.iColorNum = 0;
            // The head node is skipped, so its version-string name never matches. An entity whose
            // layer name matches no layer is not linked anywhere.
            for (HeaderOfDxfMap = HeaderOfDxfMap.Next; HeaderOfDxfMap != null; HeaderOfDxfMap = HeaderOfDxfMap.Next)
            {
                if (cLayerName == HeaderOfDxfMap.ThisData.cLayerName)
                {
                    // Entities are prepended, so within a layer they end up in reverse load order.
                    pAnDxfEntity.Next = HeaderOfDxfMap.LayerEntities.Next;
                    HeaderOfDxfMap.LayerEntities.Next = pAnDxfEntity;
                    break;
                }
            }
        }
        public void GetMaxMinX(double x, TDxfMap HeaderOfDxfMap)
        {
            // x is widened only if the header did not supply $EXTMAX/$EXTMIN. Example: from the
            // sentinels, a first x of 5 sets both the maximum x and the minimum u to 5.
            if (!m_bHaveMaxX)
                if (x > HeaderOfDxfMap.LayerEntities.PositionData.ThisData.x)
                    HeaderOfDxfMap.LayerEntities.PositionData.ThisData.x = x;

            if (!m_bHaveMinX)
                if (x < HeaderOfDxfMap.LayerEntities.PositionData.ThisData.u)
                    HeaderOfDxfMap.LayerEntities.PositionData.ThisData.u = x;
        }
        public void GetMaxMinY(double y, TDxfMap HeaderOfDxfMap)
        {
            // Same rule for y: y holds the maximum and v the minimum, each skipped once the header
            // has supplied it.
            if (!m_bHaveMaxY)
                if (y > HeaderOfDxfMap.LayerEntities.PositionData.ThisData.y)
                    HeaderOfDxfMap.LayerEntities.PositionData.ThisData.y = y;

            if (!m_bHaveMinY)
                if (y < HeaderOfDxfMap.LayerEntities.PositionData.ThisData.v)
                    HeaderOfDxfMap.LayerEntities.PositionData.ThisData.v = y;
        }
        public TPositionOfDxfEntities GetAndInsertAPositionData(TDxfEntity pDxfEntity)
        {
            // Walks from the entity's head node to the tail on every call. Appending n points
            // therefore follows about n²/2 links.
            TPositionOfDxfEntities Next = pDxfEntity.PositionData;
            while (Next.Next != null)
            {
                Next = Next.Next;
            }
            Next.Next = new TPositionOfDxfEntities();
            Next = Next.Next;
            // The new point starts at all zeros, so any coordinate the caller does not set stays
            // 0.
            Next.ThisData.z = Next.ThisData.y = Next.ThisData.x = 0;
            Next.ThisData.w = Next.ThisData.v = Next.ThisData.u = 0;
            Next.Next = null;//加载时补上的
            return Next;
        }

    }
}
