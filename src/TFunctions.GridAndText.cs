/*
 * Draws the axis grid, frame and labels of a line chart, either onto a GDI+ Graphics canvas or,
 * when ToCanvas is false, as polylines sent to a TDXFR14Form with screen Y flipped against
 * iHeight. DrawingMapLineAndGrid runs the grid pass in a fixed order: outer border, horizontal
 * lines over the value range, an optional load band above the plot, vertical lines by date, then
 * the inner frame. While it works it shifts MapPs.iInnerTop and iInnerBottom, and it puts them
 * back before returning. The line helpers read those same fields, so they draw within whatever
 * bounds are current when they are called. The text helpers share m_font, m_brush and m_fontSize,
 * and they clamp coordinates before drawing.
 */
namespace Settlement10x
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal partial class TFunctions
    {
        ///////////////////////
        // 绘制线化坐标图网格
        ///////////////////////
        public void DrawingMapLineAndGrid(bool ToCanvas, TCommonMessage Cmg, TMapParameters MapPs)
        {
            // LoadHeight keeps the pixel height of the load band until the end, where it moves
            // iInnerTop back down. It stays 0 when no load band is drawn, so the divider line at
            // the end is skipped.
            int i, j, k, LoadHeight, WorkHeight = 0;
            // max is reused for several bounds in turn: the value range, then the load range, then
            // the map width. In the all-data date case it ends up holding the offset of the last
            // record drawn.
            double max;
            // 8 is the DXF colour passed to the border. Later steps overwrite ColorNo with the
            // grid colours, so the closing divider line uses the vertical grid colour.
            int ColorNo = 8;
            m_pen.Color = Color.Black; // 绘制外边框

            // 绘制外边框
            if (MapPs.LineMapCfg.ThisCfg.m_bOutLine)
                DrawingMapBorder(ToCanvas, Cmg.iMapWidth, Cmg.iMapHeight, MapPs.iHorzScrollBarPosition,
                    MapPs.iVertScrollBarPosition, MapPs.LineMapCfg.ThisCfg.m_iOutLineWidth, MapPs.DXFR14Form, MapPs.Canvas, MapPs.iHeight, ColorNo);

            // 绘制水平网格
            m_pen.Width = 1;
            // Width is reset here because DrawingMapBorder leaves the pen at the outline width on
            // the canvas path.
            m_pen.Color = MapPs.LineMapCfg.ThisCfg.m_cHGridLineColor; // 设置水平网格线颜色
            if (!ToCanvas) ColorNo = GetDXFColor(MapPs.LineMapCfg.ThisCfg.m_cHGridLineColor);
            // The +1.0 lets the loop include a line at the top of the range: with iMinH 0, iMaxH
            // 100 and a step of 50, lines are drawn at 0, 50 and 100.
            max = MapPs.iMaxH - MapPs.iMinH + 1.0;
            i = 0;
            while (i < max)
            {
                // Value offsets map to rows below iInnerTop. An offset of 40 at scale 2.5 with
                // iInnerTop 30 gives row 130.
                j = (int)(i * MapPs.fDrawingScaleH + MapPs.iInnerTop);// 注意总会偏差一行象素
                // When the grid line is switched off, only 4-pixel ticks are drawn at the left and
                // right edges.
                if (ToCanvas)
                {
                    if (MapPs.LineMapCfg.ThisCfg.m_bHGrid) DrawingHLine(j, MapPs);
                    else
                    {
                        MoveTo(MapPs.iInnerLeft, j);
                        LineTo(MapPs.Canvas, MapPs.iInnerLeft + 4, j);
                        MoveTo(MapPs.iInnerRight - 4, j);
                        LineTo(MapPs.Canvas, MapPs.iInnerRight, j);
                    }
                }
                else
                {
                    if (MapPs.LineMapCfg.ThisCfg.m_bHGrid) DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, MapPs.iInnerLeft, j, MapPs.iInnerRight, j);
                    else
                    {
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, MapPs.iInnerLeft, j, MapPs.iInnerLeft + 4, j);
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, MapPs.iInnerRight - 4, j, MapPs.iInnerRight, j);
                    }
                }
                // The step is the configured interval times 1000, divided by the unit factor and
                // truncated. For example, interval 5 with factor 100 gives 50.
                i += (int)(MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever * 1000.0 / fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit]);
            }
            LoadHeight = 0; WorkHeight = 0;
            if (MapPs.LineMapCfg.ThisCfg.m_bPartLine) // 绘制数据线化分割线
            {
                // The band below the data is 1.4 font heights tall. Raising iInnerBottom by that
                // amount keeps the vertical lines and bottom ticks out of the band, and it is
                // lowered again before the frame is drawn.
                WorkHeight = (int)(MapPs.iNoteFontHeight * 1.4);
                MapPs.iInnerBottom = MapPs.iInnerBottom - WorkHeight;
                // With the horizontal grid on, no separate divider line is drawn at the raised
                // bottom.
                if (!MapPs.LineMapCfg.ThisCfg.m_bHGrid)
                {
                    if (ToCanvas)
                    {
                        MoveTo(MapPs.iInnerLeft, MapPs.iInnerBottom);
                        LineTo(MapPs.Canvas, MapPs.iInnerRight, MapPs.iInnerBottom);
                    }
                    else
                    {
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, MapPs.iInnerLeft, MapPs.iInnerBottom, MapPs.iInnerRight, MapPs.iInnerBottom);
                    }
                }
            }
            // The load band is added only when both load flags are set.
            if ((MapPs.LineMapCfg.ThisCfg.m_bLoadsLine) && (MapPs.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly))
            {
                LoadHeight = (int)((MapPs.iMaxT - MapPs.iMinT) * MapPs.fDrawingScaleT);
                // This temporarily grows the plot upward by the load range in pixels (range 50 at
                // scale 2 gives 100 px), so the load grid and the outer frame cover the band.
                // iInnerTop is lowered again by the same height after the frame is drawn.
                MapPs.iInnerTop = MapPs.iInnerTop - LoadHeight;
                max = MapPs.iMaxT - MapPs.iMinT + 1.0;
                // Starting at one interval rather than at 0 leaves out a line at the raised top
                // edge, where the frame is drawn later.
                i = MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                while (i < max)
                {
                    // Rows are measured from the raised top, so offset 0 falls on the top of the
                    // load band.
                    j = (int)(i * MapPs.fDrawingScaleT + MapPs.iInnerTop);// 注意总会偏差一行象素
                    if (ToCanvas)
                    {
                        if (MapPs.LineMapCfg.ThisCfg.m_bHGrid) DrawingHLine(j, MapPs);
                        else
                        {
                            MoveTo(MapPs.iInnerLeft, j);
                            LineTo(MapPs.Canvas, MapPs.iInnerLeft + 4, j);
                            MoveTo(MapPs.iInnerRight - 4, j);
                            LineTo(MapPs.Canvas, MapPs.iInnerRight, j);
                        }
                    }
                    else
                    {
                        if (MapPs.LineMapCfg.ThisCfg.m_bHGrid) DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, MapPs.iInnerLeft, j, MapPs.iInnerRight, j);
                        else
                        {
                            DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, MapPs.iInnerLeft, j, MapPs.iInnerLeft + 4, j);
                            DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, MapPs.iInnerRight - 4, j, MapPs.iInnerRight, j);
                        }
                    }
                    i += MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                }
            }

            // 绘制水平网格完毕
            max = Cmg.fMaxMapWidth;
            // Vertical lines run from the left edge up to fMaxMapWidth in date units, scaled by
            // fDrawingScaleD.
            m_pen.Width = 1;                // 绘笔类型为一个象素
            m_pen.Color = MapPs.LineMapCfg.ThisCfg.m_cVGridLineColor; // 设置垂直网格线颜色
            if (!ToCanvas) ColorNo = GetDXFColor(MapPs.LineMapCfg.ThisCfg.m_cVGridLineColor);
            // Type 6 places a line at each recorded time. Other types use a fixed date interval.
            if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6) // 如果选择全部数据
            {
                TTimesDate Item;
                // The walk starts two nodes past the list head.
                Item = MapPs.TimesDate.Next.Next;
                while (Item != null)
                {
                    // Only records whose TimesN lies within iFromTimes..iToTimes, inclusive, get a
                    // line. Others are passed over.
                    if ((Item.ThisTD.TimesN >= MapPs.iFromTimes) && (Item.ThisTD.TimesN <= MapPs.iToTimes))//在天数列表中?
                    {
                        // TwoDays, given the record's date and the start date held in iFromDay,
                        // yields the x offset in date units. max keeps the last such offset for
                        // the fill-in step below.
                        max = TwoDays(true, Item.ThisTD.Year, Item.ThisTD.Month, Item.ThisTD.Day, Item.ThisTD.cHour, Item.ThisTD.cMinute,
                                MapPs.iFromDay[0], MapPs.iFromDay[1], MapPs.iFromDay[2], MapPs.iFromDay[3], MapPs.iFromDay[4]);
                        j = (int)(max * MapPs.fDrawingScaleD + MapPs.iInnerLeft);// 注意总会偏差一行象素
                        if (ToCanvas)
                        {
                            if (MapPs.LineMapCfg.ThisCfg.m_bVGrid) DrawingVLine(j, MapPs.LineMapCfg.ThisCfg.m_iVGridLineType, MapPs);
                            else // 线类型为无
                            {
                                MoveTo(j, MapPs.iInnerTop);   // 线类型为无,则绘制一点线
                                LineTo(MapPs.Canvas, j, MapPs.iInnerTop + 4); //,线类型为无,则绘制一点
                                MoveTo(j, MapPs.iInnerBottom); // 线类型为无,则绘制一点线
                                LineTo(MapPs.Canvas, j, MapPs.iInnerBottom - 4); // 线类型为无,则绘制一点
                            }
                        }
                        else
                        {
                            // In DXF output, the edge ticks are drawn for every record whether or
                            // not the full line is also drawn.
                            if (MapPs.LineMapCfg.ThisCfg.m_bVGrid)
                                DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, j, MapPs.iInnerTop, j, MapPs.iInnerBottom);
                            DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, j, MapPs.iInnerTop, j, MapPs.iInnerTop + 4);
                            DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, j, MapPs.iInnerBottom, j, MapPs.iInnerBottom - 4);
                        }
                    }
                    Item = Item.Next;
                }
                // If the last record falls short of the map width, lines continue at a fixed step
                // from it. For example, last offset 300, step 100 and width 550 give lines at 400
                // and 500.
                if (max < Cmg.fMaxMapWidth)
                {
                    // The step is the coefficient from GetMinutesOfPrefictHCof for
                    // cUnitDaysOfPerTime, times iDaysOfPerTime, truncated. j starts one step past
                    // the last record.
                    i = (int)(GetMinutesOfPrefictHCof(MapPs.cUnitDaysOfPerTime) * MapPs.iDaysOfPerTime);
                    j = (int)(max + i);
                    while (j < Cmg.fMaxMapWidth)
                    {
                        k = (int)(j * MapPs.fDrawingScaleD + MapPs.iInnerLeft);// 注意总会偏差一行象素
                        if (ToCanvas)
                        {
                            if (MapPs.LineMapCfg.ThisCfg.m_bVGrid) DrawingVLine(k, MapPs.LineMapCfg.ThisCfg.m_iVGridLineType, MapPs);
                            else // 线类型为无
                            {
                                MoveTo(k, MapPs.iInnerTop);   // 线类型为无,则绘制一点线
                                LineTo(MapPs.Canvas, k, MapPs.iInnerTop + 4); //,线类型为无,则绘制一点
                                MoveTo(k, MapPs.iInnerBottom); // 线类型为无,则绘制一点线
                                LineTo(MapPs.Canvas, k, MapPs.iInnerBottom - 4); // 线类型为无,则绘制一点
                            }
                        }
                        else
                        {
                            if (MapPs.LineMapCfg.ThisCfg.m_bVGrid)
                                DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, k, MapPs.iInnerTop, k, MapPs.iInnerBottom);
                            else // 线类型为无
                            {
                                DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, k, MapPs.iInnerTop, k, MapPs.iInnerTop + 4);
                                DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, k, MapPs.iInnerBottom, k, MapPs.iInnerBottom - 4);
                            }
                        }
                        j = j + i;
                    }
                }
            }
            else
            {
                // The interval is the date-type coefficient times the configured count. A
                // coefficient of 24 with interval 7 gives 168, so lines fall at 168, 336 and
                // onward below fMaxMapWidth. No line is drawn at 0, where the frame edge lies.
                i = GetMapNoteDateInteverCof(MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateIntever;

                j = i;

                while (j < max)
                {
                    k = (int)(j * MapPs.fDrawingScaleD + MapPs.iInnerLeft);// 注意总会偏差一行象素
                    if (ToCanvas)
                    {
                        // On the canvas, the edge ticks are drawn even when the full line is. The
                        // DXF branch draws one or the other.
                        if (MapPs.LineMapCfg.ThisCfg.m_bVGrid)
                            DrawingVLine(k, MapPs.LineMapCfg.ThisCfg.m_iVGridLineType, MapPs);
                        MoveTo(k, MapPs.iInnerTop);
                        LineTo(MapPs.Canvas, k, MapPs.iInnerTop + 4);
                        MoveTo(k, MapPs.iInnerBottom);
                        LineTo(MapPs.Canvas, k, MapPs.iInnerBottom - 4);
                    }
                    else
                    {
                        if (MapPs.LineMapCfg.ThisCfg.m_bVGrid)
                            DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, k, MapPs.iInnerTop, k, MapPs.iInnerBottom);
                        else // 线类型为无
                        {
                            DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, k, MapPs.iInnerTop, k, MapPs.iInnerTop + 4);
                            DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, k, MapPs.iInnerBottom, k, MapPs.iInnerBottom - 4);
                        }
                    }

                    j += i;
                }
            }
            // 绘制垂直网格完毕

            MapPs.iInnerBottom = MapPs.iInnerBottom + WorkHeight;
            // iInnerBottom is back at its full value here, so the frame encloses the lower band.
            // iInnerTop still includes the load band, so the frame encloses that too.
            if (ToCanvas)
            {
                // The frame uses a black 1-pixel pen on the canvas, while the DXF frame uses
                // colour 7.
                m_pen.Color = Color.Black;
                m_pen.Width = 1;
                MoveTo(MapPs.iInnerLeft, MapPs.iInnerTop);
                LineTo(MapPs.Canvas, MapPs.iInnerRight, MapPs.iInnerTop);
                LineTo(MapPs.Canvas, MapPs.iInnerRight, MapPs.iInnerBottom);
                LineTo(MapPs.Canvas, MapPs.iInnerLeft, MapPs.iInnerBottom);
                LineTo(MapPs.Canvas, MapPs.iInnerLeft, MapPs.iInnerTop);
            }
            else
                DrawingADxfRect(MapPs.DXFR14Form, MapPs.iHeight, 7, MapPs.iInnerLeft, MapPs.iInnerTop, MapPs.iInnerRight, MapPs.iInnerTop,
                        MapPs.iInnerRight, MapPs.iInnerBottom, MapPs.iInnerLeft, MapPs.iInnerBottom);

            // This returns iInnerTop to its value on entry. The divider line then marks where the
            // load band meets the plot, and only when a band was drawn.
            MapPs.iInnerTop = MapPs.iInnerTop + LoadHeight;
            if (LoadHeight != 0)
                if (ToCanvas)
                {
                    MoveTo(MapPs.iInnerLeft, MapPs.iInnerTop);
                    LineTo(MapPs.Canvas, MapPs.iInnerRight, MapPs.iInnerTop);
                }
                else
                    DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, ColorNo, MapPs.iInnerLeft, MapPs.iInnerTop, MapPs.iInnerRight, MapPs.iInnerTop);
        }


        /// <summary>
        /// Type 0 draws a solid line, type 1 a dotted one, and any other type draws nothing. The
        /// line spans iInnerTop to iInnerBottom as they stand at the time of the call.
        /// </summary>
        public void DrawingVLine(int X, int iVLineType, TMapParameters MapPs)
        {
            switch (iVLineType)
            {
                case 0:
                    MoveTo(X, MapPs.iInnerTop);
                    LineTo(MapPs.Canvas, X, MapPs.iInnerBottom);
                    break;
                case 1:
                    DrawingVDotLine(X, MapPs);
                    break;
            }
        }

        /// <summary>
        /// This steps down in 5-pixel strides, alternating a MoveTo with a LineTo, so it starts
        /// with a gap. With top 0 and bottom 22, it draws 5–10 and 15–20, and the final LineTo adds
        /// 20–22.
        /// </summary>
        public void DrawingVDotLine(int X, TMapParameters MapPs)
        {
            int i;
            bool f;
            f = true;
            MoveTo(X, MapPs.iInnerTop);
            i = MapPs.iInnerTop + 5;
            while (i < (MapPs.iInnerBottom + 1))
            {
                if (f)
                {
                    MoveTo(X, i);
                    f = false;
                }
                else
                {
                    LineTo(MapPs.Canvas, X, i);
                    f = true;
                }
                i += 5;
            }
            LineTo(MapPs.Canvas, X, MapPs.iInnerBottom);
        }

        /// <summary>
        /// This builds a two-point TOutLines list on a fresh head node and passes the head to
        /// PolyLineToDxf. Each SetDxfNode result is fed to the next call. Y becomes iHeight minus
        /// Y, so with iHeight 600, screen row 100 is written at 500.
        /// </summary>
        public void DrawingALineToDxf(TDXFR14Form DXFR14Form, int iHeight, int ColorNo, double FromX, double FromY, double ToX, double ToY)
        {
            TOutLines TempOL;															//坐标列表
            TOutLines DxfOutLine = null;
            DxfOutLine = new TOutLines();
            DxfOutLine.Next = null;
            TempOL = DxfOutLine;
            TempOL = SetDxfNode(TempOL, FromX, iHeight - FromY);
            TempOL = SetDxfNode(TempOL, ToX, iHeight - ToY);
            DXFR14Form.PolyLineToDxf(DxfOutLine, ColorNo);
        }

        /// <summary>
        /// This works like DrawingVLine, but reads the type from m_iHGridLineType and spans
        /// iInnerLeft to iInnerRight.
        /// </summary>
        public void DrawingHLine(int Y, TMapParameters MapPs)
        {
            switch (MapPs.LineMapCfg.ThisCfg.m_iHGridLineType)
            {
                case 0:
                    MoveTo(MapPs.iInnerLeft, Y);
                    LineTo(MapPs.Canvas, MapPs.iInnerRight, Y);
                    break;
                case 1:
                    DrawingHDotLine(Y, MapPs);
                    break;
            }
        }

        /// <summary>
        /// Unlike the vertical version, this starts with a dash. With left 0, it draws 0–5, moves
        /// to 10, draws 10–15, and so on, with a final LineTo to iInnerRight.
        /// </summary>
        public void DrawingHDotLine(int Y, TMapParameters MapPs)
        {
            int i;
            bool f;
            f = true;
            MoveTo(MapPs.iInnerLeft, Y);
            i = MapPs.iInnerLeft + 5;
            while (i < (MapPs.iInnerRight + 1))
            {
                if (f)
                {
                    LineTo(MapPs.Canvas, i, Y);
                    f = false;
                }
                else
                {
                    MoveTo(i, Y);
                    f = true;
                }
                i += 5;
            }
            LineTo(MapPs.Canvas, MapPs.iInnerRight, Y);
        }

        /// <summary>
        /// On the canvas, corners are shifted by the scroll positions and inset by half the outline
        /// width. For example, width 4 on an 800-wide map with no scroll gives x from 2 to 798. The
        /// DXF rectangle ignores scroll and runs from hw to the full width and height. The canvas
        /// path leaves m_pen.Width at the outline width.
        /// </summary>
        public void DrawingMapBorder(bool ToCanvas, int iMapWidth, int iMapHeight, int iHorz, int iVert, int iOutLineWidth, TDXFR14Form DXFR14Form, Graphics Canvas, int iHeight, int ColorNo)
        {
            int x, y;
            int hw = iOutLineWidth / 2;

            if (ToCanvas)
            {
                x = (int)(iMapWidth - iHorz - hw);
                y = (int)(iMapHeight - iVert - hw);
                m_pen.Width = iOutLineWidth;
                MoveTo(hw - iHorz, hw - iVert);
                LineTo(Canvas, x, hw - iVert);
                LineTo(Canvas, x, y);
                LineTo(Canvas, hw - iHorz, y);
                LineTo(Canvas, hw - iHorz, hw - iVert);
            }
            else
            {
                x = iMapWidth;
                y = iMapHeight;
                DrawingADxfRect(DXFR14Form, iHeight, ColorNo, hw, hw, x, hw, x, y, hw, y);
            }
        }

        /// <summary>
        /// This writes five nodes, the four corners and then the first corner again, so the
        /// polyline closes. Y is flipped as in DrawingALineToDxf.
        /// </summary>
        public void DrawingADxfRect(TDXFR14Form DXFR14Form, int iHeight, int ColorNo, double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            TOutLines TempOL;															//坐标列表
            TOutLines DxfOutLine = null;
            DxfOutLine = new TOutLines();
            DxfOutLine.Next = null;
            TempOL = DxfOutLine;
            TempOL = SetDxfNode(TempOL, x1, iHeight - y1);
            TempOL = SetDxfNode(TempOL, x2, iHeight - y2);
            TempOL = SetDxfNode(TempOL, x3, iHeight - y3);
            TempOL = SetDxfNode(TempOL, x4, iHeight - y4);
            TempOL = SetDxfNode(TempOL, x1, iHeight - y1);
		   DXFR14Form.PolyLineToDxf(DxfOutLine, ColorNo);
        }

        // 填充文字区域
        public void FillTextAreo(Graphics gs, Color cl, string st, double x, double y)
        {
            // Any coordinate with a magnitude over 655350 is set to 655350, so -700000 also
            // becomes +655350. The fill covers the string's measured size in m_font, truncated to
            // whole pixels, and the measure is left in m_fontSize.
            if (Math.Abs(x) > 655350) x = 655350;
            if (Math.Abs(y) > 655350) y = 655350;
            m_brush.Color = cl;
            m_fontSize = gs.MeasureString(st, m_font);
            gs.FillRectangle(m_brush, (int)x, (int)y, (int)(m_fontSize.Width), (int)(m_fontSize.Height));
            m_brush.Color = Color.Black;
        }

        // 填充反白文字
        public void TextOutA(Graphics gs, Color cBackColor, Color cFrontColor, double x, double y, string st)
        {
            // This fills the measured background, draws the text in the front colour, then sets
            // the brush back to black so later plain TextOutA calls draw in black.
            if (Math.Abs(x) > 655350) x = 655350;
            if (Math.Abs(y) > 655350) y = 655350;
            FillTextAreo(gs, cBackColor, st, x, y);
            m_brush.Color = cFrontColor;
            gs.DrawString(st, m_font, m_brush, (float)x, (float)y);
            m_brush.Color = Color.Black;
        }

        // 绘制文字
        public void TextOutA(Graphics gs, string st, double x, double y)
        {
            // Text is drawn in whatever colour m_brush holds at the time.
            if (Math.Abs(x) > 655350) x = 655350;
            if (Math.Abs(y) > 655350) y = 655350;
            gs.DrawString(st, m_font, m_brush, (float)x, (float)y);
        }

        /// <summary>
        /// This matches the previous overload, with the arguments in a different order.
        /// </summary>
        public void TextOutA(Graphics gs, double x, double y, string st)
        {
            if (Math.Abs(x) > 655350) x = 655350;
            if (Math.Abs(y) > 655350) y = 655350;
            gs.DrawString(st, m_font, m_brush, (float)x, (float)y);
        }

        /// <summary>
        /// Byte input is turned into text by FromBytesToString before drawing.
        /// </summary>
        public void TextOutA(Graphics gs, double x, double y, byte[] bt)
        {
            if (Math.Abs(x) > 655350) x = 655350;
            if (Math.Abs(y) > 655350) y = 655350;
            gs.DrawString(FromBytesToString(bt), m_font, m_brush, (float)x, (float)y);
        }

        // 绘制文字角度
        public void TextOutA(Graphics gs, double angle, double x, double y, string st)
        {
            // RotateAt turns by angle degrees around (x, y), so the text pivots on its own anchor.
            // Afterwards the transform is set to identity, not to any transform gs had before the
            // call.
            Matrix nmx = new System.Drawing.Drawing2D.Matrix();
            if (Math.Abs(x) > 655350) x = 655350;
            if (Math.Abs(y) > 655350) y = 655350;
            PointF pf = new PointF((float)x, (float)y); // 定位点
            nmx.RotateAt((float)angle, pf);
            gs.Transform = nmx;
            TextOutA(gs, x, y, st);
            nmx.Reset();
            gs.Transform = nmx;
        }

        /// <summary>
        /// The bytes are converted first, then the rotated string overload does the drawing.
        /// </summary>
        public void TextOutA(Graphics gs, double angle, double x, double y, byte[] bt)
        {
            TextOutA(gs, angle, x, y, FromBytesToString(bt));
        }

        // 计算文字长度
        public float TextSize(Graphics gs, string st, int hw)
        {
            // hw 0 returns the width and any other value returns the height. The measure also
            // overwrites m_fontSize, which FillTextAreo uses as well.
            m_fontSize = gs.MeasureString(st, m_font);
            if (hw == 0) return m_fontSize.Width; else return m_fontSize.Height;
        }

        public float TextSize(Graphics gs, byte[] bt, int hw)
        {
            return TextSize(gs, FromBytesToString(bt), hw);
        }
    }
}
