/*
 * Draws settlement charts either on a Windows Forms canvas or into a DXF file: axis labels, point
 * markers, and data lines in straight, dashed or smoothed-curve styles. Mode 0 plots the H
 * difference between two parallel point lists against scaled Loads, with y growing down from
 * iInnerTop. Mode 1 plots H minus fh0 against Days minus iD0, growing up from iInnerBottom, and
 * only for points from the node whose TimesN equals iFromTimes up to iToDay. GetTheStartH0 and
 * GetTheFromDay0 must succeed before any mode-1 drawing; GetTheFromDay0 writes iD0 into the shared
 * TMapParameters. For curves, CalcalatQSCWY builds a unit tangent per point, OldHimetLineSCWY
 * turns each pair of points into cubic samples, and DrawingCurveSCWY strokes those samples.
 */
namespace Settlement10x
{
    using System;
    using System.Linq;
    using System.Drawing;
    using System.Windows.Forms;
    using MySql.Data.MySqlClient;

    partial class TFunctions
    {
        ////////////////////////////////////////////////////////////////////SCWY//////////

        public void DrawingMapNoteOfSCWY(bool ToCanvas, int iKey, TCommonMessage Cmg, TMapParameters MapPs)
        {
            // Draws the numeric labels for both chart axes and the two axis titles. The canvas and
            // DXF branches use the same coordinates, except that DXF y is flipped as iHeight - iy.
            // The H labels run across the top, the T labels down the left side (or up it when iKey
            // is not 0), and a rotated unit caption sits beside the T labels.
            int i, j = 0, tempI;
            int ix = 0, iy = 0, h;
            double tt;

            SetFont(MapPs.LineMapCfg.ThisCfg.m_cOtherFontName, MapPs.LineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pen.Color = Color.Black;
            m_pen.Width = 1;

            // Loop bound in raw H units; j is the offset from iMinH, and it is what gets
            // multiplied by the horizontal scale.
            i = (int)(MapPs.iMaxH - MapPs.iMinH + 1);
            // The magnitude is converted to display units and rounded first, and the sign is put
            // back afterwards, so rounding is symmetric. Example with a factor of 1000: iMinH =
            // -2.6 gives 2.6 + 0.5 = 3.1, then 3, then -3.
            tempI = (int)(Math.Abs(MapPs.iMinH) * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] / 1000 + 0.5);
            if (MapPs.iMinH < 0.00001) tempI = -tempI;
            j = 0;
            while (j < i)
            {
                ix = (int)(j * MapPs.fDrawingScaleD + MapPs.iInnerLeft);
                // Every H label sits on one row, 1.2 font heights above the plot's inner top.
                iy = (int)(MapPs.iInnerTop - 1.2 * MapPs.iNoteFontHeight);
                h = (int)TextSize(MapPs.Canvas, tempI.ToString(), 0);
                // Subtracting half of the mode-0 text measure centres the label on its tick.
                ix -= h / 2;
                if (ToCanvas) TextOutA(MapPs.Canvas, ix, iy, tempI.ToString());
                else MapPs.DXFR14Form.TextToDxf(ix, MapPs.iHeight - iy, 8, tempI.ToString());
                // j moves in raw units while tempI moves in display units. The interval is
                // converted back through 1000 / factor; with a factor of 1000 and an interval of
                // 5, both move by 5 per tick.
                j += (int)(MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever * 1000 / fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit]);
                tempI += MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever;
            }
            // When the loop ends, tempI has already been stepped past the last printed label. Its
            // width plus a 5-pixel gap places the table label to the right of the last H label.
            ix = ix + 5 + (int)TextSize(MapPs.Canvas, tempI.ToString(), 0);
            if (ToCanvas) TextOutA(MapPs.Canvas, ix, iy, MapPs.cTableLabel);
            else MapPs.DXFR14Form.TextWithRotationToDxf(ix, MapPs.iHeight - iy, 8, MapPs.cTableLabel, 0);

            // The T axis uses the same counting scheme, but with no unit conversion: j and tempI
            // move by the same interval.
            i = (int)(MapPs.iMaxT - MapPs.iMinT + 1);
            tempI = (int)(Math.Abs(MapPs.iMinT) + 0.5);
            if (MapPs.iMinT < 0.00001) tempI = -tempI;
            j = 0;
            while (j < i)
            {
                h = (int)TextSize(MapPs.Canvas, tempI.ToString(), 0);
                // Right-aligns the label against the inner left edge, leaving a 3-pixel gap plus
                // half a point marker so that markers on the axis do not cover the text.
                ix = MapPs.iInnerLeft - h - 3 - MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize / 2;
                // With iKey 0, values grow downward from the top edge; otherwise they grow upward
                // from the bottom edge, matching how mode 0 and mode 1 place their points.
                if (iKey == 0) iy = (int)(j * MapPs.fDrawingScaleH + MapPs.iInnerTop);
                else iy = (int)(MapPs.iInnerBottom - j * MapPs.fDrawingScaleH);
                // Lifts the text by half a font height so that the label is vertically centred on
                // its tick.
                iy -= MapPs.iNoteFontHeight / 2;
                if (ToCanvas) TextOutA(MapPs.Canvas, ix, iy, tempI.ToString());
                else MapPs.DXFR14Form.TextToDxf(ix, MapPs.iHeight - iy, 8, tempI.ToString());

                j += MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                tempI += MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
            // Undoes the final step so that tempI holds the last label actually printed.
            tempI -= MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
            // If the last tick falls more than 0.4 short of iMaxT, iMaxT is also printed with one
            // decimal at its exact position. Example: iMinT 0, iMaxT 12, interval 5 prints 0, 5
            // and 10; tempI returns to 10, |12 - 10| > 0.4, so "12.0" is added.
            if (Math.Abs(MapPs.iMaxT - tempI) > 0.4)
            {
                tt = MapPs.iMaxT;
                String strParam = tt.ToString("f1");
                h = (int)TextSize(MapPs.Canvas, strParam, 0);
                ix = MapPs.iInnerLeft - h - 3 - MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize / 2;
                if (iKey == 0) iy = (int)((MapPs.iMaxT - MapPs.iMinT) * MapPs.fDrawingScaleH + MapPs.iInnerTop);
                else iy = (int)(MapPs.iInnerBottom - (MapPs.iMaxT - MapPs.iMinT) * MapPs.fDrawingScaleH);
                iy -= MapPs.iNoteFontHeight / 2;
                if (ToCanvas) TextOutA(MapPs.Canvas, ix, iy, strParam);
                else MapPs.DXFR14Form.TextToDxf(ix, MapPs.iHeight - iy, 8, strParam);
            }
            h = (int)TextSize(MapPs.Canvas, MapPs.cTUnit, 0);
            // The caption is turned 90 degrees, so its length runs vertically; adding half of it
            // to the mid-height centres the caption along the axis.
            iy = (MapPs.iInnerBottom + MapPs.iInnerTop + h) / 2;
            // Places the caption 3.8 mode-1 text measures left of the plot area, clear of the T
            // labels.
            ix = (int)(MapPs.iInnerLeft - 3.8 * TextSize(MapPs.Canvas, MapPs.cTUnit, 1));
            // The canvas turns the text by -90 while DXF gets 90, because DXF y is flipped
            // relative to the canvas.
            if (ToCanvas) TextOutA(MapPs.Canvas, -90, ix, iy, MapPs.cTUnit);
            else MapPs.DXFR14Form.TextWithRotationToDxf(ix, MapPs.iHeight - iy, 8, MapPs.cTUnit, 90);
        }

        /// <summary>
        /// Draws one marker per plotted point with DrawingAMark, then, if requested, a legend entry
        /// made of a sample marker and the point name at the right of the plot. In mode 1,
        /// pPointData0 advances in step with pPointData but its values are never read. It must
        /// still have at least as many nodes as are walked, because q.Next is dereferenced on each
        /// step.
        /// </summary>
        public void DrawingPointMarksSCWY(Boolean ToCanvas, int iMapType, int dxfColor, int iMarkType, int iDrawMarkExamples, String cPName,
            TSettlementPointData pPointData, TSettlementPointData pPointData0, TMapParameters MapPs)
        {
            double ix, iy;
            int h;
            double dTemp = 0;
            TSettlementPointData p, q = null;

            if (iMapType == 1)
            {
                // In mode 1, drawing stops silently when either lookup fails; GetTheFromDay0
                // supplies iD0 for the Days offset below.
                if (!GetTheStartH0(pPointData, MapPs)) return;
                if (!GetTheFromDay0(pPointData, MapPs)) return;
                // Upper time limit; points whose ymdhm compares past this value end the loop.
                dTemp = GetymdhmDouble(MapPs.iToDay);
                // The search starts at the head itself, and the first node whose TimesN equals
                // iFromTimes becomes the first plotted point. If no node matches, p ends up null
                // and nothing is drawn.
                p = pPointData;
                while (p != null)
                {
                    if (p.ThisData.TimesN == MapPs.iFromTimes)
                    {
                        break;
                    }
                    p = p.Next;
                }
                q = pPointData0;
            }
            else
            {
                // In mode 0 the head nodes are skipped, and both lists are read from their second
                // node in lockstep.
                p = pPointData.Next;
                q = pPointData0.Next;
            }
            while (p != null)
            {
                if (iMapType == 1 && TwoDoublesCmp(p.ThisData.ymdhm, dTemp, 0.5) > 0) { break; }

                if (iMapType == 0)
                {
                    // Mode 0 x is the H difference between the two lists at the same position,
                    // offset by iMinH. y is Loads converted with the T unit factor and measured
                    // downward from the inner top.
                    ix = (p.ThisData.H - q.ThisData.H - MapPs.iMinH) * MapPs.fDrawingScaleD + MapPs.iInnerLeft;
                    iy = (p.ThisData.Loads * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteTUnit] - MapPs.iMinT) * MapPs.fDrawingScaleH + MapPs.iInnerTop;
                }
                else
                {
                    // Mode 1 x is H relative to fh0. y is the number of days since iD0, measured
                    // upward from the inner bottom.
                    ix = (p.ThisData.H - MapPs.fh0 - MapPs.iMinH) * MapPs.fDrawingScaleD + MapPs.iInnerLeft;
                    iy = MapPs.iInnerBottom - (p.ThisData.Days - MapPs.iD0) * MapPs.fDrawingScaleH;
                }
                DrawingAMark(ToCanvas, dxfColor, iMarkType, ix, iy, MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize, MapPs);
                p = p.Next;
                q = q.Next;
            }

            // The legend row height is the larger of the font height and the marker size, so that
            // neither text nor markers overlap between rows.
            h = MapPs.iNoteFontHeight;
            if (h < MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize) h = MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize;
            // A value of -1 means no legend entry. Otherwise it is the row index; example: row 2
            // with h 12 puts the sample at iInnerTop + 36.
            if (iDrawMarkExamples != -1)
            {
                ix = MapPs.iInnerRight + 5 + MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize / 2.0;
                iy = MapPs.iInnerTop + (iDrawMarkExamples + 1) * h;
                DrawingAMark(ToCanvas, dxfColor, iMarkType, ix, iy, MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize, MapPs);
                // The name starts half a marker plus one character width to the right of the
                // sample marker's centre.
                ix += ((MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize) / 2.0 + TextSize(MapPs.Canvas, "0", 0));
                // Raised by half a row so that the text lines up with the marker.
                iy -= (h / 2.0);
                if (ToCanvas) TextOutA(MapPs.Canvas, ix, iy, cPName);
                else MapPs.DXFR14Form.TextToDxf(ix, MapPs.iHeight - iy, 8, cPName);
            }
        }

        /// <summary>
        /// Finds the first data node after the head whose ymdhm matches iFromDay, and stores that
        /// node's Days in MapPs.iD0, which mode-1 plotting uses as the day origin. Returns false
        /// for a null list or when no node matches, and then the mode-1 drawers draw nothing.
        /// </summary>
        public bool GetTheFromDay0(TSettlementPointData pPointData, TMapParameters MapPs)
        {
            TSettlementPointData p;
            if (pPointData == null) return (false);
            p = pPointData.Next;
            while (p != null)
            {
                if (TwoDoublesCmp(p.ThisData.ymdhm, GetymdhmDouble(MapPs.iFromDay), 0.5) == 0)
                {
                    MapPs.iD0 = p.ThisData.Days;
                    return (true);
                }
                p = p.Next;
            }
            return (false);
        }

        public void DrawingSettlementPointDataLinesSCWY(Boolean ToCanvas, int iMapType, int iLineType, Color cLineColor,
            TSettlementPointData PointData, TSettlementPointData PointData0, TMapParameters MapPs)
        {
            // Colour 8 is only a default for the canvas path, where ColorNo is not used. For DXF
            // output it is replaced by the mapping of the line colour.
            int ColorNo = 8;
            m_pen.Color = cLineColor;
            if (!ToCanvas) ColorNo = GetDXFColor(cLineColor);
            // Line types: 0 is a smoothed solid curve, 1 a straight polyline, 2 a smoothed broken
            // curve, 3 a dashed straight line on the canvas (and a plain polyline in DXF), and 4
            // draws nothing.
            switch (iLineType)
            {
                case 0:
                    DrawingCurveSCWY(ToCanvas, iMapType, ColorNo, true, PointData, PointData0, MapPs);
                    break;
                case 1:
                    DrawingSolidtLineSCWY(ToCanvas, iMapType, ColorNo, PointData, PointData0, MapPs);
                    break;
                case 2:
                    // Passing false selects the broken-stroke branch of DrawingCurveSCWY.
                    DrawingCurveSCWY(ToCanvas, iMapType, ColorNo, false, PointData, PointData0, MapPs);
                    break;
                case 3:
                    if (ToCanvas) DrawingDottLineSCWY(iMapType, PointData, PointData0, MapPs);
                    else DrawingSolidtLineSCWY(false, iMapType, ColorNo, PointData, PointData0, MapPs);
                    break;
                case 4:
                    break;
            }
        }
        /// <summary>
        /// Draws straight segments between consecutive points as dashes roughly 5 pixels long, on
        /// the canvas only. The on/off state in penDown carries across segments, so the dash
        /// pattern continues through the corners instead of restarting at each point.
        /// </summary>
        public void DrawingDottLineSCWY(int iMapType, TSettlementPointData pPointData, TSettlementPointData pPointData0, TMapParameters MapPs)
        {
            double x0, y0 = 0, x1 = 0, y1 = 0;
            double slope, intercept, from, to, pos, other, dist, step;
            double dir = 0;
            bool penDown;
            double dTemp = 0;
            TSettlementPointData pp, qq;
            if (iMapType == 1)
            {
                if (!GetTheStartH0(pPointData, MapPs)) return;
                if (!GetTheFromDay0(pPointData, MapPs)) return;
                dTemp = GetymdhmDouble(MapPs.iToDay);
                pp = pPointData;
                while (pp != null)
                {
                    if (pp.ThisData.TimesN == MapPs.iFromTimes)
                    {
                        break;
                    }
                    pp = pp.Next;
                }
                qq = pPointData0;
            }
            else
            {
                pp = pPointData.Next; qq = pPointData0.Next;
            }
            // Dash and gap length in pixels.
            step = 5;
            // The value -1000 marks that there is no previous point yet. The first point then
            // becomes its own predecessor, giving a zero-length first segment.
            x0 = -1000;
            penDown = true;
            while (pp != null)
            {
                // Reset for every point, so after the loop dir reflects only the last segment. It
                // is -1 only when that segment was sloped and was walked in reverse.
                dir = 1;
                if (iMapType == 1 && TwoDoublesCmp(pp.ThisData.ymdhm, dTemp, 0.5) > 0) { break; }

                if (iMapType == 0)
                {
                    x1 = MapPs.iInnerLeft + (pp.ThisData.H - qq.ThisData.H - MapPs.iMinH) * MapPs.fDrawingScaleD;
                    y1 = MapPs.iInnerTop + (pp.ThisData.Loads * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteTUnit] - MapPs.iMinT) * MapPs.fDrawingScaleH;
                }
                else
                {
                    x1 = MapPs.iInnerLeft + (pp.ThisData.H - MapPs.fh0 - MapPs.iMinH) * MapPs.fDrawingScaleD;
                    y1 = MapPs.iInnerBottom - (pp.ThisData.Days - MapPs.iD0) * MapPs.fDrawingScaleH;
                }
                if (Math.Abs(x0 + 1000) < 0.1)
                {
                    x0 = x1; y0 = y1;
                }
                // Vertical segment: y is walked from the smaller end to the larger end in 5-pixel
                // steps, and drawing alternates with moving. This avoids dividing by a zero dx.
                if (Math.Abs(x1 - x0) < 0.000001)
                {
                    from = y0; to = y1;
                    MoveTo(x0, y0);
                    if (y1 < y0)
                    {
                        from = y1; to = y0;
                        MoveTo(x1, y1);
                    }
                    // The bound to + 1 lets the endpoint itself be reached. Example, horizontal
                    // from x 10 to 30 with penDown true: 10 draw, 15 move, 20 draw, 25 move, 30
                    // draw, giving dashes 15–20 and 25–30.
                    for (pos = from; pos < to + 1; pos += step)
                    {
                        if (penDown) { LineTo(MapPs.Canvas, x0, pos); penDown = false; }
                        else { MoveTo(x0, pos); penDown = true; }
                    }
                }
                else if (Math.Abs(y1 - y0) < 0.000001)
                {
                    from = x0; to = x1;
                    MoveTo(x0, y0);
                    if (x1 < x0)
                    {
                        from = x1; to = x0;
                        MoveTo(x1, y1);
                    }
                    for (pos = from; pos < to + 1; pos += step)
                    {
                        if (penDown) { LineTo(MapPs.Canvas, pos, y0); penDown = false; }
                        else { MoveTo(pos, y0); penDown = true; }
                    }
                }
                else
                {
                    // Sloped segment: the line is written as y = slope*x + intercept, so that
                    // either coordinate can be solved for the other.
                    slope = (y1 - y0) / (x1 - x0);
                    intercept = y0 - slope * x0;
                    // Steep lines are walked one pixel at a time in y and shallow lines in x. This
                    // way every step moves at most about one pixel along the line and no dash is
                    // skipped.
                    if (Math.Abs(slope) > 1)
                    {
                        from = y0; to = y1; dir = 1;
                        if (y0 > y1)
                        {
                            // A segment going the other way is walked from its far end, so the
                            // walk always runs upward in the loop variable; dir records the
                            // reversal.
                            dir = -1; from = y1; to = y0;
                            x0 = x1; y0 = y1;
                        }
                        MoveTo(x0, y0);
                        for (pos = from; pos < to + 1; pos++)
                        {
                            other = (pos - intercept) / slope;
                            dist = Math.Sqrt((other - x0) * (other - x0) + (pos - y0) * (pos - y0));
                            // The pen toggles once the walked distance since the last toggle
                            // passes 4.5 pixels. (x0, y0) then moves to the toggle point.
                            if (dist > step - 0.5)
                            {
                                if (penDown) { LineTo(MapPs.Canvas, other, pos); penDown = false; }
                                else { MoveTo(other, pos); penDown = true; }
                                x0 = other; y0 = pos;
                            }
                        }
                    }
                    else
                    {
                        from = x0; to = x1; dir = 1;
                        if (x0 > x1)
                        {
                            dir = -1; from = x1; to = x0;
                            x0 = x1; y0 = y1;
                        }
                        MoveTo(x0, y0);
                        for (pos = from; pos < to + 1; pos++)
                        {
                            other = slope * pos + intercept;
                            dist = Math.Sqrt((pos - x0) * (pos - x0) + (other - y0) * (other - y0));
                            if (dist > step - 0.5)
                            {
                                if (penDown) { LineTo(MapPs.Canvas, pos, other); penDown = false; }
                                else { MoveTo(pos, other); penDown = true; }
                                x0 = pos; y0 = other;
                            }
                        }
                    }
                }
                // The next segment starts at this point, whatever toggle point the walk stopped
                // on.
                x0 = x1; y0 = y1;
                pp = pp.Next;
                qq = qq.Next;
            }
            // Finishes the final stretch to the last point, unless the last segment was walked in
            // reverse, in which case its walk already ended at that point.
            if (dir > 0) LineTo(MapPs.Canvas, x1, y1);
        }
        /// <summary>
        /// Joins consecutive points with straight lines. On the canvas it uses MoveTo for the first
        /// point and LineTo for the rest. For DXF it collects the points into a TOutLines chain
        /// whose first node is an empty head, and emits that chain as one polyline at the end.
        /// </summary>
        public void DrawingSolidtLineSCWY(Boolean ToCanvas, int iMapType, int ColorNo, TSettlementPointData pPointData,
            TSettlementPointData pPointData0, TMapParameters MapPs)
        {
            double ix, iy;
            double dTemp = 0;
            bool StartZero;
            TOutLines FL = null, p = null;
            FL = null;
            StartZero = true;
            TSettlementPointData pp, qq;
            if (iMapType == 1)
            {
                if (!GetTheStartH0(pPointData, MapPs)) return;
                if (!GetTheFromDay0(pPointData, MapPs)) return;
                dTemp = GetymdhmDouble(MapPs.iToDay);
                pp = pPointData;
                while (pp != null)
                {
                    if (pp.ThisData.TimesN == MapPs.iFromTimes)
                    {
                        break;
                    }
                    pp = pp.Next;
                }
                qq = pPointData0;
            }
            else
            {
                pp = pPointData.Next; qq = pPointData0.Next;
            }
            while (pp != null)
            {
                if (iMapType == 1 && TwoDoublesCmp(pp.ThisData.ymdhm, dTemp, 0.5) > 0) { break; }

                if (iMapType == 0)
                {
                    ix = ((pp.ThisData.H - qq.ThisData.H - MapPs.iMinH) * MapPs.fDrawingScaleD + MapPs.iInnerLeft);
                    iy = ((pp.ThisData.Loads * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteTUnit] - MapPs.iMinT) * MapPs.fDrawingScaleH + MapPs.iInnerTop);
                }
                else
                {
                    ix = ((pp.ThisData.H - MapPs.fh0 - MapPs.iMinH) * MapPs.fDrawingScaleD + MapPs.iInnerLeft);
                    iy = MapPs.iInnerBottom - ((pp.ThisData.Days - MapPs.iD0) * MapPs.fDrawingScaleH);
                }
                if (StartZero)
                {
                    if (ToCanvas) MoveTo(ix, iy);
                    else
                    {
                        // The head node stays empty; SetDxfNode appends after it, and its return
                        // value is kept as the tail for the next append.
                        FL = new TOutLines(); p = FL; p.Next = null;
                        // DXF y grows upward, so canvas y is flipped against iHeight.
                        p = SetDxfNode(p, ix, MapPs.iHeight - iy);
                    }
                }
                else
                {
                    if (ToCanvas) LineTo(MapPs.Canvas, ix, iy);
                    else p = SetDxfNode(p, ix, MapPs.iHeight - iy);
                }
                StartZero = false;
                qq = qq.Next;
                pp = pp.Next;
            }
            // If no point was in range, FL is still null when it is handed over.
            if (!ToCanvas)
                MapPs.DXFR14Form.PolyLineToDxf(FL, ColorNo);
        }
        /// <summary>
        /// Draws a smooth curve through the points in three passes over the lists. The first pass
        /// stores a unit tangent for each point in the LS chain, and the second fills in the start
        /// tangent. The third samples a cubic between each pair of points into the AA chain. The
        /// samples are then stroked solid (canvas or DXF) or broken (canvas only). The list walks
        /// are repeated for each pass, because every pass uses up pp and qq.
        /// </summary>
        public void DrawingCurveSCWY(Boolean ToCanvas, int iMapType, int ColorNo, bool SolidOrDot, TSettlementPointData pPointData,
            TSettlementPointData pPointData0, TMapParameters MapPs)
        {
            int num;
            double h, w, d, n;
            double x0 = 0, y0 = 0, z;
            Boolean Start0;
            TOutLines L = null, TPDxf;
            TSettlementPointData pp, qq, qn;
            TSettlementPointData qs = null;
            TVertix LS, AA, Hp, Hq, Hs;
            double dTemp = 0;
            if (iMapType == 1)
            {
                if (!GetTheStartH0(pPointData, MapPs)) return;
                if (!GetTheFromDay0(pPointData, MapPs)) return;
                dTemp = GetymdhmDouble(MapPs.iToDay);
                pp = pPointData;
                while (pp != null)
                {
                    if (pp.ThisData.TimesN == MapPs.iFromTimes)
                    {
                        break;
                    }
                    pp = pp.Next;
                }
                qq = pPointData0;
            }
            else
            {
                pp = pPointData.Next;
                qq = pPointData0.Next;
            }
            // LS is an empty head. LS.Next is reserved for the tangent at the first point, which
            // the second pass fills in. Each node appended after it holds the tangent at the
            // following data point.
            LS = new TVertix();
            LS.Next = new TVertix();
            Hs = LS.Next;
            Hs.Next = null;
            Start0 = true;
            while (pp != null)
            {
                if (iMapType == 1 && TwoDoublesCmp(pp.ThisData.ymdhm, dTemp, 0.5) > 0) { break; }
                Hs.Next = new TVertix();
                Hs = Hs.Next;
                Hs.Next = null;
                // CalcalatQSCWY writes the tangent at pp.Next, not at pp, into the new node; this
                // keeps the chain aligned one position behind the data.
                CalcalatQSCWY(iMapType, pp, qq, Hs, MapPs);
                qq = qq.Next;
                pp = pp.Next;
            }

            if (iMapType == 1)
            {
                if (!GetTheStartH0(pPointData, MapPs)) return;
                if (!GetTheFromDay0(pPointData, MapPs)) return;
                dTemp = GetymdhmDouble(MapPs.iToDay);
                qq = pPointData0;
                pp = pPointData;
                while (pp != null)
                {
                    if (pp.ThisData.TimesN == MapPs.iFromTimes)
                    {
                        break;
                    }
                    pp = pp.Next;
                }
                // qn is the second plotted point. With fewer than two points there is no segment,
                // and the method returns without drawing.
                qn = (pp != null) ? pp.Next : null;
                qq = pPointData0;
            }
            else
            {
                qq = pPointData0.Next;
                // qs pairs with qn in the reference list; it is read only for the mode-0 start
                // tangent.
                qs = qq.Next;
                pp = pPointData.Next;
                qn = (pp != null) ? pp.Next : null;
            }
            if (qn == null) return;
            Hs = LS.Next;
            // The start tangent is the direction of the first segment. In mode 0, component x lies
            // on the load axis and y on the H-difference axis, which matches how OldHimetLineSCWY
            // orders its coordinates.
            if (iMapType == 0)
            {
                h = (qn.ThisData.Loads - pp.ThisData.Loads) * MapPs.fDrawingScaleH * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteTUnit];
                w = (qn.ThisData.H - qs.ThisData.H - pp.ThisData.H + qq.ThisData.H) * MapPs.fDrawingScaleD;
            }
            else
            {
                h = (qn.ThisData.H - pp.ThisData.H) * MapPs.fDrawingScaleD;
                w = (qn.ThisData.Days - pp.ThisData.Days) * MapPs.fDrawingScaleH;
            }

            z = Math.Sqrt(h * h + w * w);
            // A first segment of zero length gets a zero tangent rather than a division by zero.
            if (z < 0.000001)
            {
                h = 0; w = 0;
            }
            else
            {
                h = h / z;
                w = w / z;
            }
            Hs.x = h;
            Hs.y = w;

            if (iMapType == 1)
            {
                if (!GetTheStartH0(pPointData, MapPs)) return;
                if (!GetTheFromDay0(pPointData, MapPs)) return;
                dTemp = GetymdhmDouble(MapPs.iToDay);
                pp = pPointData;
                while (pp != null)
                {
                    if (pp.ThisData.TimesN == MapPs.iFromTimes)
                    {
                        break;
                    }
                    pp = pp.Next;
                }
                qq = pPointData0;
            }
            else
            {
                pp = pPointData.Next;
                qq = pPointData0.Next;
            }
            // AA is an empty head that collects the sampled curve points; Hq is its tail.
            AA = new TVertix(); Hq = AA; Hq.Next = null;
            Hs = LS.Next;
            // The qn check above guarantees that pp is not null here. Each iteration handles the
            // segment from pp to pp.Next, using tangent Hs at its start and Hs.Next at its end.
            while (pp.Next != null)
            {
                // Stops before any segment whose end lies past iToDay, so the curve ends at the
                // last point in range.
                if (iMapType == 1 && TwoDoublesCmp(pp.Next.ThisData.ymdhm, dTemp, 0.5) > 0) { break; }
                Hq = OldHimetLineSCWY(iMapType, pp, qq, Hs, Hq, MapPs);
                Hs = Hs.Next; qq = qq.Next;
                pp = pp.Next;
            }
            if (SolidOrDot)
            {
                if (ToCanvas)
                {
                    Hp = AA.Next;
                    if (Hp != null)
                    {
                        // The samples are relative to the inner origin. Mode 0 keeps load in x, so
                        // x and y are swapped onto the screen's vertical and horizontal axes; mode
                        // 1 flips y upward from the inner bottom.
                        if (iMapType == 0)
                            MoveTo(Hp.y + MapPs.iInnerLeft, Hp.x + MapPs.iInnerTop);
                        else
                            MoveTo(Hp.x + MapPs.iInnerLeft, MapPs.iInnerBottom - Hp.y);
                        while (Hp != null)
                        {
                            if (iMapType == 0)
                                LineTo(MapPs.Canvas, Hp.y + MapPs.iInnerLeft, Hp.x + MapPs.iInnerTop);
                            else
                                LineTo(MapPs.Canvas, Hp.x + MapPs.iInnerLeft, MapPs.iInnerBottom - Hp.y);
                            Hp = Hp.Next;
                        }
                    }
                }
                else
                {
                    Hp = AA.Next;
                    if (Hp != null)
                    {
                        // Builds the same vertex sequence as the canvas path into a TOutLines
                        // chain, with y flipped against iHeight, and emits it as one DXF polyline.
                        L = new TOutLines(); TPDxf = L; TPDxf.Next = null;
                        if (iMapType == 0)
                            TPDxf = SetDxfNode(TPDxf, Hp.y + MapPs.iInnerLeft, MapPs.iHeight - (Hp.x + MapPs.iInnerTop));
                        else
                            TPDxf = SetDxfNode(TPDxf, Hp.x + MapPs.iInnerLeft, MapPs.iHeight - (MapPs.iInnerBottom - Hp.y));
                        while (Hp != null)
                        {
                            if (iMapType == 0)
                                TPDxf = SetDxfNode(TPDxf, Hp.y + MapPs.iInnerLeft, MapPs.iHeight - (Hp.x + MapPs.iInnerTop));
                            else
                                TPDxf = SetDxfNode(TPDxf, Hp.x + MapPs.iInnerLeft, MapPs.iHeight - (MapPs.iInnerBottom - Hp.y));
                            Hp = Hp.Next;
                        }
                        MapPs.DXFR14Form.PolyLineToDxf(L, ColorNo);
                    }
                }
            }
            else
            {
                Hp = AA.Next;
                if (Hp != null)
                {
                    if (iMapType == 0)
                        MoveTo(Hp.y + MapPs.iInnerLeft, Hp.x + MapPs.iInnerTop);
                    else
                        MoveTo(Hp.x + MapPs.iInnerLeft, MapPs.iInnerBottom - Hp.y);
                }
                // Broken stroke: (d, n) is the anchor point in screen (y, x), and (h, w) is the
                // current sample.
                if (Hp == null) return;
                if (iMapType == 0)
                {
                    d = Hp.x + MapPs.iInnerTop;
                    n = Hp.y + MapPs.iInnerLeft;
                }
                else
                {
                    d = MapPs.iInnerBottom - Hp.y;
                    n = Hp.x + MapPs.iInnerLeft;
                }
                // Start0 true means a dash is being drawn: samples are joined with LineTo until
                // one lies more than 10 pixels from the anchor. Start0 false means a gap: nothing
                // is drawn until a sample lies more than 5 pixels away, and there the pen moves
                // and a new dash starts.
                Start0 = true;
                while (Hp != null)
                {
                    if (iMapType == 0)
                    {
                        h = Hp.x + MapPs.iInnerTop;
                        w = Hp.y + MapPs.iInnerLeft;
                    }
                    else
                    {
                        h = MapPs.iInnerBottom - Hp.y;
                        w = Hp.x + MapPs.iInnerLeft;
                    }
                    num = 5;
                    if (Start0)
                    {
                        // x0 and y0 hold the screen y and x of the sample, which is why the LineTo
                        // below passes them as (y0, x0).
                        x0 = h; y0 = w; num = 10;
                    }
                    z = Math.Sqrt((h - d) * (h - d) + (w - n) * (w - n));
                    if (z > num)
                    {
                        if (Start0) Start0 = false;
                        else
                        {
                            MoveTo(w, h);
                            Start0 = true;
                        }
                        d = h; n = w;
                    }
                    else
                    {
                        if (Start0)
                        {
                            LineTo(MapPs.Canvas, y0, x0);
                        }
                    }
                    Hp = Hp.Next;
                }
                // Draws to the last sample, whether the loop ended inside a dash or inside a gap.
                LineTo(MapPs.Canvas, w, h);
            }
            Hp = AA.Next;
        }

        /// <summary>
        /// Appends samples of one cubic Hermite segment, from Data to Data.Next, to the chain
        /// ending at HData, and returns the new tail. Positions are pixel offsets from the inner
        /// origin. QData and QData.Next supply the unit tangents at the two ends. With a chord
        /// shorter than 1e-6 nothing is added and HData is returned as passed in.
        /// </summary>
        public TVertix OldHimetLineSCWY(int iMapType, TSettlementPointData Data, TSettlementPointData Data0,
            TVertix QData, TVertix HData, TMapParameters MapPs)
        {
            double x0, y0, xn, yn, z, vx0, vy0, vxn, vyn;
            double x1, x2, x3, y1, y2, y3, t, f, h;
            if (iMapType == 0)
            {
                // Mode 0 puts load in x and the H difference in y, matching the component order
                // used by CalcalatQSCWY.
                x0 = (Data.ThisData.Loads * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteTUnit] - MapPs.iMinT) * MapPs.fDrawingScaleH;
                y0 = (Data.ThisData.H - Data0.ThisData.H - MapPs.iMinH) * MapPs.fDrawingScaleD;
            }
            else
            {
                x0 = (Data.ThisData.H - MapPs.fh0 - MapPs.iMinH) * MapPs.fDrawingScaleD;
                y0 = (Data.ThisData.Days - MapPs.iD0) * MapPs.fDrawingScaleH;
            }
            vx0 = QData.x; vy0 = QData.y;

            if (iMapType == 0)
            {
                xn = (Data.Next.ThisData.Loads * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteTUnit] - MapPs.iMinT) * MapPs.fDrawingScaleH;
                yn = (Data.Next.ThisData.H - Data0.Next.ThisData.H - MapPs.iMinH) * MapPs.fDrawingScaleD;
            }
            else
            {
                xn = (Data.Next.ThisData.H - MapPs.fh0 - MapPs.iMinH) * MapPs.fDrawingScaleD;
                yn = (Data.Next.ThisData.Days - MapPs.iD0) * MapPs.fDrawingScaleH;
            }
            vxn = QData.Next.x; vyn = QData.Next.y;
            z = Math.Sqrt((xn - x0) * (xn - x0) + (yn - y0) * (yn - y0));
            // The unit tangents are scaled by the chord length, so that the curve's bulge is in
            // proportion to the size of the segment.
            vx0 = vx0 * z; vy0 = vy0 * z;
            vxn = vxn * z; vyn = vyn * z;

            // Coefficients of P(t) = f·t³ + x3·t² + x2·t + x1. At t = 0 this gives the start point
            // with slope V0. At t = 1 it sums to xn with slope Vn: (V0+2P0−2Pn+Vn) +
            // (3Pn−Vn−2V0−3P0) + V0 + P0 = Pn.
            x1 = x0; x2 = vx0;
            x3 = 3 * xn - vxn - 2 * x2 - 3 * x1;
            f = x2 + 2 * x1 - 2 * xn + vxn;
            y1 = y0; y2 = vy0;
            y3 = 3 * yn - vyn - 2 * y2 - 3 * y1;
            h = y2 + 2 * y1 - 2 * yn + vyn;
            z = Math.Sqrt((xn - x0) * (xn - x0) + (yn - y0) * (yn - y0));
            if (z < 0.000001) return (HData);
            // A t step of 1/chord gives about one sample per pixel of chord. Example: a 20-pixel
            // chord steps t by 0.05, giving about 20 samples plus the endpoint.
            z = 1 / z;

            // The t = 0 sample repeats the closing point of the previous segment, so consecutive
            // segments join without a gap.
            for (t = 0; t < 1; t += z)
            {
                HData.Next = new TVertix(); HData = HData.Next; HData.Next = null;
                HData.x = f * t * t * t + x3 * t * t + x2 * t + x1;
                HData.y = h * t * t * t + y3 * t * t + y2 * t + y1;
            }
            // The endpoint is evaluated exactly at t = 1, because the loop stops short of 1.
            HData.Next = new TVertix(); HData = HData.Next; HData.Next = null;
            HData.x = f + x3 + x2 + x1;
            HData.y = h + y3 + y2 + y1;
            return (HData);
        }

        /// <summary>
        /// Writes into DataQ the unit tangent at Data.Next, based on the segments either side of
        /// it. In mode 0, the H values come from the difference between the two lists.
        /// </summary>
        public void CalcalatQSCWY(int iMapType, TSettlementPointData Data, TSettlementPointData Data0, TVertix DataQ, TMapParameters MapPs)
        {
            double A1, A2;
            double[] s1 = new double[2];
            double[] s2 = new double[2];
            double[] s = new double[2];
            double xx;

            TSettlementPointData p0, q0, p1, q1;
            p0 = Data;
            q0 = Data0;
            p1 = Data.Next;
            q1 = Data0.Next;

            // The node after Data does not exist, so DataQ is left as it was.
            if (p1 == null) return;
            TSettlementPointData p2 = p1.Next;
            TSettlementPointData q2 = q1.Next;
            // Data.Next is the last point, so the tangent is the direction of the final segment,
            // or zero if that segment has no length.
            if (p2 == null)
            {
                if (iMapType == 0)
                {
                    s1[0] = (p1.ThisData.Loads - p0.ThisData.Loads) * MapPs.fDrawingScaleH * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteTUnit];
                    s1[1] = (p1.ThisData.H - q1.ThisData.H - p0.ThisData.H + q0.ThisData.H) * MapPs.fDrawingScaleD;
                }
                else
                {
                    s1[0] = (p1.ThisData.H - p0.ThisData.H) * MapPs.fDrawingScaleD;
                    s1[1] = (p1.ThisData.Days - p0.ThisData.Days) * MapPs.fDrawingScaleH;
                }
                xx = Math.Sqrt(s1[0] * s1[0] + s1[1] * s1[1]);
                if (xx < 0.000001)
                {
                    s1[0] = 0;
                    s1[1] = 0;
                }
                else
                {
                    s1[0] = s1[0] / xx;
                    s1[1] = s1[1] / xx;
                }
                DataQ.x = s1[0];
                DataQ.y = s1[1];
            }
            else
            {
                if (iMapType == 0)
                {
                    s1[0] = (p1.ThisData.Loads - p0.ThisData.Loads) * MapPs.fDrawingScaleH * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteTUnit];
                    s1[1] = (p1.ThisData.H - q1.ThisData.H - p0.ThisData.H + q0.ThisData.H) * MapPs.fDrawingScaleD;
                }
                else
                {
                    s1[0] = (p1.ThisData.H - p0.ThisData.H) * MapPs.fDrawingScaleD;
                    s1[1] = (p1.ThisData.Days - p0.ThisData.Days) * MapPs.fDrawingScaleH;
                }
                if (iMapType == 0)
                {
                    s2[0] = (p2.ThisData.Loads - p1.ThisData.Loads) * MapPs.fDrawingScaleH * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteTUnit];
                    s2[1] = (p2.ThisData.H - q2.ThisData.H - p1.ThisData.H + q1.ThisData.H) * MapPs.fDrawingScaleD;
                }
                else
                {
                    s2[0] = (p2.ThisData.H - p1.ThisData.H) * MapPs.fDrawingScaleD;
                    s2[1] = (p2.ThisData.Days - p1.ThisData.Days) * MapPs.fDrawingScaleH;
                }
                A1 = Math.Sqrt(s1[0] * s1[0] + s1[1] * s1[1]);
                A2 = Math.Sqrt(s2[0] * s2[0] + s2[1] * s2[1]);
                // If either neighbouring segment has zero length, the tangent is the direction of
                // the chord from p0 to p2. If that chord also has zero length, it is (0, 1).
                if (A1 < 0.000001 || A2 < 0.000001)
                {
                    if (iMapType == 0)
                    {
                        s[0] = (p2.ThisData.Loads - p0.ThisData.Loads) * MapPs.fDrawingScaleH * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteTUnit];
                        s[1] = (p2.ThisData.H - q2.ThisData.H - p0.ThisData.H + q0.ThisData.H) * MapPs.fDrawingScaleD;
                    }
                    else
                    {
                        s[0] = (p2.ThisData.H - p0.ThisData.H) * MapPs.fDrawingScaleD;
                        s[1] = (p2.ThisData.Days - p0.ThisData.Days) * MapPs.fDrawingScaleH;
                    }
                    xx = Math.Sqrt(s[0] * s[0] + s[1] * s[1]);
                    if (xx < 0.000001)
                    {
                        s[0] = 0; s[1] = 1;
                    }
                    else
                    {
                        s[0] = s[0] / xx;
                        s[1] = s[1] / xx;
                    }
                    DataQ.x = s[0];
                    DataQ.y = s[1];
                }
                else
                {
                    // The normal case is the sum of the two unit directions, which bisects the
                    // corner. Example: s1 = (3,4) gives (0.6,0.8), s2 = (0,5) gives (0,1); the sum
                    // (0.6,1.8) has length 1.897, so the tangent is about (0.316, 0.949).
                    s1[0] = s1[0] / A1; s1[1] = s1[1] / A1;
                    s2[0] = s2[0] / A2; s2[1] = s2[1] / A2;
                    s[0] = s1[0] + s2[0]; s[1] = s1[1] + s2[1];
                    xx = Math.Sqrt(s[0] * s[0] + s[1] * s[1]);
                    // A zero sum means the path reverses direction at p1. The bisector is then
                    // undefined, and the p0-to-p2 chord is used instead, with the same (0, 1)
                    // fallback.
                    if (xx < 0.000001)
                    {
                        if (iMapType == 0)
                        {
                            s[0] = (p2.ThisData.Loads - p0.ThisData.Loads) * MapPs.fDrawingScaleH * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteTUnit];
                            s[1] = (p2.ThisData.H - q2.ThisData.H - p0.ThisData.H + q0.ThisData.H) * MapPs.fDrawingScaleD;
                        }
                        else
                        {
                            s[0] = (p2.ThisData.H - p0.ThisData.H) * MapPs.fDrawingScaleD;
                            s[1] = (p2.ThisData.Days - p0.ThisData.Days) * MapPs.fDrawingScaleH;
                        }
                        xx = Math.Sqrt(s[0] * s[0] + s[1] * s[1]);
                        if (xx < 0.000001)
                        {
                            s[0] = 0; s[1] = 1;
                        }
                        else
                        {
                            s[0] = s[0] / xx;
                            s[1] = s[1] / xx;
                        }
                        DataQ.x = s[0];
                        DataQ.y = s[1];
                    }
                    else
                    {
                        DataQ.x = s[0] / xx;
                        DataQ.y = s[1] / xx;
                    }
                }
            }
        }

        ////////////////////////////////////////////////////////////////////SCWY//////////

        public int FromSpeedGetTimesUnit(int iSpeedUnit)
        {
            // Maps a speed-unit code to a times-unit code: 7 maps to 1, 8 to 2, and any other code
            // to 0.
            int iTimesUnit = 0;
            switch (iSpeedUnit)
            {
                case 7: iTimesUnit = 1; break;
                case 8: iTimesUnit = 2; break;
            }
            return (iTimesUnit);
        }
        /// <summary>
        /// Returns a multiplier for a height-unit ID: 1 for IDs 0, 3, 4, 12, 13 and 15, and 0.001
        /// for IDs 11, 14 and 16. Any other ID returns 0, so a value multiplied by the result
        /// becomes 0.
        /// </summary>
        public double GetHeightEcof(int iID)
        {
            double dEcof = 0;
            switch (iID)
            {
                case 0:
                case 3:
                case 4:
                case 12:
                case 13:
                case 15: dEcof = 1; break;

                case 11:
                case 14:
                case 16: dEcof = 0.001; break;
            }
            return (dEcof);
        }
    }
}
