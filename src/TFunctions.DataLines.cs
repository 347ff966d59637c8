/*
 * Draws settlement point data, height H against elapsed Days, either onto the map canvas or as DXF
 * entities through MapPs.DXFR14Form, depending on ToCanvas. The line drawers all map a point the
 * same way. Horizontal position is iInnerLeft + (Days − iDay0) × fDrawingScaleD. Vertical position
 * is (H − (fh0 + iMinH)) × fDrawingScaleH, measured down from iInnerTop when iKey is 0 and up from
 * iInnerBottom otherwise. DXF output flips the vertical as iHeight − y. Each drawer first needs
 * GetTheStartH0 to succeed and starts from GetFirstPoint, then keeps only points whose ymdhm lies
 * in the iFromDay..iToDay window within 0.5. The curve styles take tangents from CalcalatQ and
 * sample cubic segments with OldHimetLine; the file also draws point marks and part lines with
 * their notes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MySql.Data.MySqlClient;

namespace Settlement10x
{
	internal partial class TFunctions
	{
		//============================================================
        public void DrawingAMark(bool ToCanvas, int dxfColor, int iMarkType,
            double x, double y, int iSize, TMapParameters MapPs)
		{
			/*
				x,y  the drawing position
				iSize the drawing "a" size
				iMarkType  the style of drawing
				MarkType="B1型,P1型,P2型,S1型,S2型,S3型,HL,JL,SL,HZ1,HZ2,JZ1,JZ2,SZ1,SZ2,HX,JX,SX";
						="0   1   2   3   4   5   6   7  8  9  10  11  12  13  14  15 16 17 18"
			*/
			double xd,yd,a,b,hl,x1,y1,x2,y2;
			// Picks the outline shape from iMarkType % 7 and adds a cross according to the full
			// value. Types 0–6 give only the shape, 7–13 add a diagonal X, and 14–20 add an
			// upright plus. For example, type 9 is a square (9 % 7 = 2) with an X, and type 15 is
			// an apex-up triangle (15 % 7 = 1) with a plus.
			TOutLines  Lines = null;
			TOutLines  LinesC = null;

			xd = x;  yd = y;
			hl = iSize;
			// Half-width of the triangles and square: 0.707 is about 1/√2, plus half a unit. For
			// iSize 10 this gives 0.707 × 10 / 2 + 0.5 = 4.035, so the square roughly fits inside
			// the circle of radius iSize / 2 drawn for case 0.
			a = 0.707 * iSize / 2 + 0.5;
			b = a;
			// Bounding box of side iSize centred on (x, y), used only by the cross strokes.
			// Dividing by 2.0 keeps half-sizes of odd iSize exact, so 7 gives 3.5 rather than 3.
			x1 = x - iSize / 2.0;				y1 = y - iSize / 2.0;
			x2 = x + iSize / 2.0;				y2 = y + iSize / 2.0;
			double nx1, nx2, ny1, ny2;

			nx1 = x1;		ny1 = y1;	nx2 = x2;	ny2 = y2;
            // Shapes by case: 0 circle, 1 triangle with apex up, 2 square, 3 diamond with
            // half-diagonal iSize/2, 4 triangle pointing right, 5 triangle pointing down, 6
            // triangle pointing left. Canvas y grows downward, so yd − b is the top.
            switch (iMarkType % 7)
			{
			case 0:
				// The canvas ellipse is given its top-left corner and a width of hl + 1. DXF
				// instead gets a true centre and radius, with y flipped through iHeight.
				if(ToCanvas) Ellipse(MapPs.Canvas, xd - hl / 2, yd - hl / 2, hl + 1, hl + 1);                        
				else MapPs.DXFR14Form.CircleToDxf(x, MapPs.iHeight - y, iSize / 2.0,dxfColor);
				break;
			case 1:
				if(ToCanvas)
				{
					MoveTo(xd,yd-b);
					LineTo(MapPs.Canvas,xd+b,yd+b);
					LineTo(MapPs.Canvas,xd-b,yd+b);
					LineTo(MapPs.Canvas,xd,yd-b);
				}
				else
				{
					// The DXF path builds a linked vertex list whose head is kept in Lines. Each
					// SetDxfNode call gets the current tail, and its result is kept as the new
					// tail. The y values use iHeight − y ± b, so each canvas vertex appears in the
					// same order, mirrored into DXF's upward y.
					Lines = new TOutLines();
					LinesC = Lines;
					LinesC.Next = null;
					LinesC = SetDxfNode(LinesC,x, MapPs.iHeight - y + b);
					LinesC = SetDxfNode(LinesC,x + b, MapPs.iHeight - y - b);
					LinesC = SetDxfNode(LinesC,x - b, MapPs.iHeight - y - b);
					LinesC = SetDxfNode(LinesC,x, MapPs.iHeight - y + b);
					MapPs.DXFR14Form.PolyLineToDxf(Lines,dxfColor);
				}
                break;
                case 2:
                if(ToCanvas)
				{
					MoveTo(xd-b,yd-b);
					LineTo(MapPs.Canvas,xd+b,yd-b);
					LineTo(MapPs.Canvas,xd+b,yd+b);
					LineTo(MapPs.Canvas,xd-b,yd+b);
					LineTo(MapPs.Canvas,xd-b,yd-b);
				}
				else
				{
					Lines = new TOutLines();
					LinesC = Lines;
					LinesC.Next = null;
					LinesC = SetDxfNode(LinesC,x - b, MapPs.iHeight - y + b);
					LinesC = SetDxfNode(LinesC,x + b, MapPs.iHeight - y + b);
					LinesC = SetDxfNode(LinesC,x + b, MapPs.iHeight - y - b);
					LinesC = SetDxfNode(LinesC,x - b, MapPs.iHeight - y - b);
					LinesC = SetDxfNode(LinesC,x - b, MapPs.iHeight - y + b);
					MapPs.DXFR14Form.PolyLineToDxf(Lines,dxfColor);
				}
                break;
                case 3:
                if(ToCanvas)
				{
					MoveTo(xd,yd-hl/2);
					LineTo(MapPs.Canvas,xd+hl/2,yd);
					LineTo(MapPs.Canvas,xd,yd+hl/2);
					LineTo(MapPs.Canvas,xd-hl/2,yd);
					LineTo(MapPs.Canvas,xd,yd-hl/2);
				}
				else
				{
					Lines = new TOutLines();
					LinesC = Lines;
					LinesC.Next = null;
					LinesC = SetDxfNode(LinesC,x, MapPs.iHeight - y + iSize / 2.0);
					LinesC = SetDxfNode(LinesC,x + iSize / 2.0, MapPs.iHeight - y);
					LinesC = SetDxfNode(LinesC,x, MapPs.iHeight - y - iSize / 2.0);
					LinesC = SetDxfNode(LinesC,x - iSize / 2.0, MapPs.iHeight - y);
					LinesC = SetDxfNode(LinesC,x, MapPs.iHeight - y + iSize / 2.0);
					MapPs.DXFR14Form.PolyLineToDxf(Lines,dxfColor);
				}
                break;
                case 4:
                if(ToCanvas)
				{
					MoveTo(xd-b,yd-b);
					LineTo(MapPs.Canvas,xd+b,yd);
					LineTo(MapPs.Canvas,xd-b,yd+b);
					LineTo(MapPs.Canvas,xd-b,yd-b);
				}
				else
				{
					Lines = new TOutLines();
					LinesC = Lines;
					LinesC.Next = null;
					LinesC = SetDxfNode(LinesC,x - b, MapPs.iHeight - y + b);
					LinesC = SetDxfNode(LinesC,x + b, MapPs.iHeight - y);
					LinesC = SetDxfNode(LinesC,x - b, MapPs.iHeight - y - b);
					LinesC = SetDxfNode(LinesC,x - b, MapPs.iHeight - y + b);
					MapPs.DXFR14Form.PolyLineToDxf(Lines,dxfColor);
				}
                break;
                case 5:
                if(ToCanvas)
				{
					MoveTo(xd-b,yd-b);
					LineTo(MapPs.Canvas,xd+b,yd-b);
					LineTo(MapPs.Canvas,xd,yd+b);
					LineTo(MapPs.Canvas,xd-b,yd-b);
				}
				else
				{
					Lines = new TOutLines();
					LinesC = Lines;
					LinesC.Next = null;
					LinesC = SetDxfNode(LinesC,x-b, MapPs.iHeight - y+ b);
					LinesC = SetDxfNode(LinesC, x + b, MapPs.iHeight - y + b);
					LinesC = SetDxfNode(LinesC,x, MapPs.iHeight - y - b);
					LinesC = SetDxfNode(LinesC,x - b, MapPs.iHeight - y + b);
					MapPs.DXFR14Form.PolyLineToDxf(Lines,dxfColor);
				}
                break;
                case 6:
                if(ToCanvas)
				{
					MoveTo(xd+b,yd-b);
					LineTo(MapPs.Canvas,xd+b,yd+b);
					LineTo(MapPs.Canvas,xd-b,yd);
					LineTo(MapPs.Canvas,xd+b,yd-b);
				}
				else
				{
					Lines = new TOutLines();
					LinesC = Lines;
					LinesC.Next = null;
					LinesC = SetDxfNode(LinesC,x + b, MapPs.iHeight - y + b);
					LinesC = SetDxfNode(LinesC,x + b, MapPs.iHeight - y - b);
					LinesC = SetDxfNode(LinesC,x - b, MapPs.iHeight - y);
					LinesC = SetDxfNode(LinesC,x + b, MapPs.iHeight - y + b);
					MapPs.DXFR14Form.PolyLineToDxf(Lines,dxfColor);
				}
                break;
			}
			// Marks above 20 get no cross at all. Their shape is still drawn by the modulo switch
			// above.
			if(iMarkType > 6 && iMarkType < 14)
			{
				if(ToCanvas)
				{
					// On the canvas each stroke's far end is pushed out by one unit (nx2 + 1, nx1
					// − 1, ny2 + 1). The DXF strokes below run exactly corner to corner.
					MoveTo(nx1, ny1);        LineTo(MapPs.Canvas, nx2+1, ny2+1);
					MoveTo(nx2,ny1);         LineTo(MapPs.Canvas, nx1-1, ny2+1);
				}
				else
				{
					DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColor,x1,y1,x2,y2);
					DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColor,x2,y1,x1,y2);
				}
			}
			else if(iMarkType > 13 && iMarkType < 21)
			{
				if(ToCanvas)
				{
					MoveTo(nx1,y);    LineTo(MapPs.Canvas,nx2+1,y);
					MoveTo(x,ny1);          LineTo(MapPs.Canvas,x,ny2+1);
				}
				else
				{
                    DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColor, x1, y, x2, y);
                    DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColor, x, y1, x, y2);
				}
			}
		}
        /// <summary>
        /// Dispatches on iLineType. 0 is a smooth solid curve, 1 a straight polyline, 2 a dashed
        /// curve, 3 a dotted polyline on the canvas but a solid one in DXF, and 4 a stepped line.
        /// Any other value draws nothing.
        /// </summary>
        public void DrawingSettlementPointDataLines(bool ToCanvas, int iKey, int iLineType, Color cLineColor,
            TSettlementPointData PointData, TMapParameters MapPs)
		{
			// nColor keeps 8 on the canvas path, where it is passed along but only DXF output uses
			// it.
			int  nColor=8;

            // The shared pen colour is set on both paths before any drawing.
            m_pen.Color = cLineColor;
			if(!ToCanvas) nColor = GetDXFColor(cLineColor);

			switch(iLineType)
			{
			case 0:
                DrawingCurve(ToCanvas, iKey, nColor, true, PointData, MapPs);
				break;
			case 1:
                DrawingSolidtLine(ToCanvas, iKey, nColor, PointData, MapPs);
				break;
			case 2:
                DrawingCurve(ToCanvas, iKey, nColor, false, PointData, MapPs);
				break;
			case 3:
                if(ToCanvas) DrawingDottLine(iKey, PointData, MapPs);
                else DrawingSolidtLine(false, iKey, nColor, PointData, MapPs);
				break;
            case 4: //折线图
                DrawingLeaderSolidtLine(ToCanvas, iKey, nColor, PointData, MapPs);
                break;
			}
		}

        /// <summary>
        /// Draws a staircase. From each previous point the line runs across at the previous height
        /// to the new Days position, then straight up or down to the new height. For example,
        /// points at (10, 20) then (30, 50) give 10,20 → 30,20 → 30,50.
        /// </summary>
        public void DrawingLeaderSolidtLine(bool ToCanvas, int iKey, int ColorNo, TSettlementPointData pPointData, 
            TMapParameters MapPs)
        {
            double xxd, yyd, y0y = 0, yy0;
            double ymd11 = GetymdhmDouble(MapPs.iFromDay);
            double ymd22 = GetymdhmDouble(MapPs.iToDay);
            int sxayd, day0y = MapPs.iDay0;
            bool bExist = true;
            double ymd;
            TOutLines Lines = null;
            TOutLines LinesC,LinesY = null;

            LinesC = null;  bExist = true;
            // Nothing is drawn when no starting height can be set. fh0 is read right after this
            // call, so it must run first.
            if (!GetTheStartH0(pPointData, MapPs)) return;
            // Baseline height: a point whose H equals fh0 + iMinH lands exactly on iInnerTop, or
            // on iInnerBottom when iKey is not 0.
            yy0 = MapPs.fh0 + MapPs.iMinH;
            TSettlementPointData pPointDataC = GetFirstPoint(pPointData, MapPs.TimesDate.Next, MapPs);

            // iDay0 is read again after the two calls above, so any value they leave in it is the
            // one used for the x positions.
            day0y = MapPs.iDay0;
            while (pPointDataC != null)
            {
                ymd = pPointDataC.ThisData.ymdhm;
                // The time window is inclusive at both ends, with a tolerance of 0.5 on the ymdhm
                // values.
                if (TwoDoublesCmp(ymd, ymd11, 0.5) >= 0 &&
                    TwoDoublesCmp(ymd, ymd22, 0.5) <= 0)
                {
                    xxd = MapPs.iInnerLeft + (pPointDataC.ThisData.Days - day0y) * MapPs.fDrawingScaleD;
                    if (iKey == 0) yyd = MapPs.iInnerTop + (pPointDataC.ThisData.H - yy0) * MapPs.fDrawingScaleH;
                    else yyd = MapPs.iInnerBottom - (pPointDataC.ThisData.H - yy0) * MapPs.fDrawingScaleH;

                    // bExist is true only until the first in-window point, which starts the path.
                    // Every later point extends it.
                    if (bExist)
                    {
                        if (ToCanvas) MoveTo(xxd, yyd);
                        else
                        {
                            Lines = new TOutLines();
                            LinesY = Lines; LinesY.Next = null;
                            LinesY = SetDxfNode(LinesY, xxd, MapPs.iHeight - yyd);
                        }
                    }
                    else
                    {
                        // y0y holds the previous point's vertical position, so the first segment
                        // is horizontal and the second vertical. Both are repeated as DXF
                        // vertices.
                        if (ToCanvas)
                        {
                            LineTo(MapPs.Canvas, xxd, y0y); LineTo(MapPs.Canvas, xxd, yyd);
                        }
                        else
                        {
                            LinesY = SetDxfNode(LinesY, xxd, MapPs.iHeight - y0y);
                            LinesY = SetDxfNode(LinesY, xxd, MapPs.iHeight - yyd);
                        }
                    }
                    y0y = yyd;  bExist = false;
                }
                pPointDataC = pPointDataC.Next;
            }
            if (!ToCanvas) MapPs.DXFR14Form.PolyLineToDxf(Lines, ColorNo);
        }
        /// <summary>
        /// Draws a dotted polyline on the canvas only. Each segment is cut into pieces about sxAxy
        /// (5) units long that are alternately drawn and skipped. bDraw carries over between
        /// segments, so the on/off pattern continues across vertices.
        /// </summary>
        public void DrawingDottLine(int iKey, TSettlementPointData pPointData, TMapParameters MapPs)
		{
			int day0 = MapPs.iDay0;
			double x=0, y=0, xx=0, yy=0, k, kb, k1, k2, Len, sxAxy = 5, sxAy;
            double xld=0,yld=0,lx = 0,ly = 0.5;
			bool bDraw;
			
            double ymd1 = GetymdhmDouble(MapPs.iFromDay);
            double ymd2 = GetymdhmDouble(MapPs.iToDay);
            double ymd;
            if (!GetTheStartH0(pPointData, MapPs)) return;
			double hh = MapPs.fh0 + MapPs.iMinH;
            TSettlementPointData pPointDataC = GetFirstPoint(pPointData, MapPs.TimesDate.Next, MapPs);

			day0 = MapPs.iDay0;
            // xx = −1000 marks that there is no previous point yet.
            sxAxy = 5; xx = -1000;
			bDraw = true;
            while (pPointDataC != null)
            {
                // lx is reset to 1 for every list node. It only becomes −1 when a sloped segment
                // is walked from its far end.
                lx = 1;
                ymd = pPointDataC.ThisData.ymdhm;
                if (TwoDoublesCmp(ymd, ymd1, 0.5) >= 0 &&
                    TwoDoublesCmp(ymd, ymd2, 0.5) <= 0)
                {
                    xld = MapPs.iInnerLeft + (pPointDataC.ThisData.Days - day0) * MapPs.fDrawingScaleD;
                    if (iKey == 0) yld = MapPs.iInnerTop + (pPointDataC.ThisData.H - hh) * MapPs.fDrawingScaleH;
                    else yld = MapPs.iInnerBottom - (pPointDataC.ThisData.H - hh) * MapPs.fDrawingScaleH;

                    // The first in-window point becomes its own predecessor. The vertical branch
                    // then runs a single pass over a zero-length span, which flips bDraw once.
                    if (Math.Abs(xx + 1000) < 0.1) { xx = xld; yy = yld; }
                    // Vertical and horizontal segments are handled apart, because the slope
                    // formula below would divide by zero or be flat. Each steps k by 5 from the
                    // smaller coordinate to the larger, toggling between drawing and moving.
                    if (Math.Abs(xld - xx) < 0.000001)
                    {
                        k1 = yy; k2 = yld;
                        MoveTo(xx, yy);
                        if (yld < yy) { k1 = yld; k2 = yy; MoveTo(xld, yld); }
                        for (k = k1; k < k2 + 1; k += sxAxy)
                        {
                            if (bDraw) { LineTo(MapPs.Canvas, xx, k); bDraw = false; }
                            else { MoveTo(xx, k); bDraw = true; }
                        }
                    }
                    else if (Math.Abs(yld - yy) < 0.000001)
                    {
                        k1 = xx; k2 = xld;
                        MoveTo(xx, yy);
                        if (xld < xx) { k1 = xld; k2 = xx; MoveTo(xld, yld); }
                        for (k = k1; k < k2 + 1; k += sxAxy)
                        {
                            if (bDraw) { LineTo(MapPs.Canvas, k, yy); bDraw = false; }
                            else { MoveTo(k, yy); bDraw = true; }
                        }
                    }
                    else
                    {
                        // Line through the previous and current points, y = k·x + kb. It steps
                        // along the axis with the larger change one unit at a time, so steep lines
                        // do not leave gaps.
                        k = (yld - yy) / (xld - xx);
                        kb = yy - k * xx;
                        // Example: from (0, 0) to (10, 40), k = 4 and kb = 0, so y is stepped and
                        // x = y / 4. The first mark falls at y = 5, x = 1.25, where the distance
                        // from the last mark, about 5.15, first exceeds 4.5.
                        if (Math.Abs(k) > 1)
                        {
                            k1 = yy; k2 = yld; lx = 1;
                            if (yy > yld)
                            { lx = -1; k1 = yld; k2 = yy; xx = xld; yy = yld; }
                            MoveTo(xx, yy);
                            for (y = k1; y < k2 + 1; y++)
                            {
                                x = (y - kb) / k;
                                Len = Math.Sqrt((x - xx) * (x - xx) + (y - yy) * (y - yy));
                                // A dash end is placed only once the distance from the last placed
                                // mark passes sxAxy − 0.5. xx and yy then follow that mark rather
                                // than the data point.
                                if (Len > sxAxy - 0.5)
                                {
                                    if (bDraw) { LineTo(MapPs.Canvas, x, y); bDraw = false; }
                                    else { MoveTo(x, y); bDraw = true; }
                                    xx = x; yy = y;
                                }
                            }
                        }
                        else
                        {
                            k1 = xx; k2 = xld; lx = 1;
                            if (xx > xld)
                            { lx = -1; k1 = xld; k2 = xx; xx = xld; yy = yld; }
                            MoveTo(xx, yy);
                            for (x = k1; x < k2 + 1; x++)
                            {
                                y = k * x + kb;
                                Len = Math.Sqrt((x - xx) * (x - xx) + (y - yy) * (y - yy));
                                if (Len > sxAxy - 0.5)
                                {
                                    if (bDraw) { LineTo(MapPs.Canvas, x, y); bDraw = false; }
                                    else { MoveTo(x, y); bDraw = true; }
                                    xx = x; yy = y;
                                }
                            }
                        }
                    }

                    // The previous point is reset to the real data point, dropping the mark
                    // position left over from the loop.
                    xx = xld; yy = yld;
                }
                pPointDataC = pPointDataC.Next;
            }//while
            // The final stroke to the last in-window point is skipped when the last segment
            // processed was walked in reverse.
            if (lx > 0) LineTo(MapPs.Canvas, xld, yld);
		}
        /// <summary>
        /// Joins the in-window points with straight segments, either as canvas strokes or as a
        /// single DXF polyline.
        /// </summary>
        public void DrawingSolidtLine(bool ToCanvas, int iKey, int ColorNo, TSettlementPointData pPointData,
            TMapParameters MapPs)
        {
            double sxAx, sxAy,x, x0, y, y0, yy0;
            double ymd11 = GetymdhmDouble(MapPs.iFromDay);
            double ymd22 = GetymdhmDouble(MapPs.iToDay);
            int sxayd, day0 = MapPs.iDay0;
            bool bExist = true;
            double ymd,hh0=0;
            TOutLines Lines = null;
            TOutLines LinesC;

            LinesC = null; bExist = true;
            if (!GetTheStartH0(pPointData, MapPs)) return;
            yy0 = MapPs.fh0 + MapPs.iMinH;
            TSettlementPointData pPointDataC = GetFirstPoint(pPointData, MapPs.TimesDate.Next, MapPs);

            day0 = MapPs.iDay0;
            while (pPointDataC != null)
            {
                ymd = pPointDataC.ThisData.ymdhm;
                if (TwoDoublesCmp(ymd, ymd11, 0.5) >= 0 &&
                    TwoDoublesCmp(ymd, ymd22, 0.5) <= 0)
                {
                    sxAx = MapPs.iInnerLeft + (pPointDataC.ThisData.Days - day0) * MapPs.fDrawingScaleD;
                    if (iKey == 0) sxAy = MapPs.iInnerTop + (pPointDataC.ThisData.H - yy0) * MapPs.fDrawingScaleH;
                    else sxAy = MapPs.iInnerBottom - (pPointDataC.ThisData.H - yy0) * MapPs.fDrawingScaleH;

                    // The first in-window point opens the path (a MoveTo, or a new DXF list head),
                    // and later points extend it.
                    if (bExist)
                    {
                        if (ToCanvas) MoveTo(sxAx, sxAy);
                        else
                        {
                            Lines = new TOutLines();
                            LinesC = Lines; LinesC.Next = null;
                            LinesC = SetDxfNode(LinesC, sxAx, MapPs.iHeight - sxAy);
                        }
                    }
                    else
                    {
                        if (ToCanvas)
                            LineTo(MapPs.Canvas, sxAx, sxAy);
                        else LinesC = SetDxfNode(LinesC, sxAx, MapPs.iHeight - sxAy);
                    }
                    bExist = false;
                }
                pPointDataC = pPointDataC.Next;
            }
            if(!ToCanvas) MapPs.DXFR14Form.PolyLineToDxf(Lines, ColorNo);
        }
        /// <summary>
        /// Draws a smooth curve through the points in two passes. The first pass builds the tangent
        /// list. Its first real node is reserved for the first point's tangent, and each in-window
        /// point then adds the tangent CalcalatQ computes at its successor. The second pass samples
        /// a cubic between each point and the next. The TVertix values hold x along scaled H and y
        /// along scaled Days, which is why drawing uses .y for horizontal and .x for vertical.
        /// </summary>
        public void DrawingCurve(bool ToCanvas, int iKey, int ColorNo, bool SolidOrDot, 
            TSettlementPointData pPointData,TMapParameters MapPs)
		{
			double xx=0,yy=0,xp=0,yp=0,len=0,xf=5;
            int  sxa=0, day0 = MapPs.iDay0;
            double xya, yya, hh0 = 0;
			TVertix pQ=null,pData=null;
            TOutLines Lines = null;
            TOutLines LinesC;

            double ymd1 = GetymdhmDouble(MapPs.iFromDay);
            double ymd2 = GetymdhmDouble(MapPs.iToDay);
            if (!GetTheStartH0(pPointData, MapPs)) return;
            double yy0 = MapPs.fh0 + MapPs.iMinH;
            TSettlementPointData pPointDataC = GetFirstPoint(pPointData, MapPs.TimesDate.Next, MapPs);
            
            day0 = MapPs.iDay0;

            // ppPointData keeps the starting node so that both passes, and the first-tangent step,
            // can start from the same point.
            TSettlementPointData ppPointData = pPointDataC;
            TSettlementPointData pNextPointData;
            TVertix bov = new TVertix();
            // bov is a dummy head. bov.Next is the slot later filled with the first point's
            // tangent, so node n + 1 matches point n's successor.
            TVertix pQo=bov.Next = new TVertix();
            pQo.Next = null;
            TVertix pQot;
            bool bExist = true;
            double ymd;
            while (pPointDataC != null)
            {
                ymd = pPointDataC.ThisData.ymdhm;
                if (TwoDoublesCmp(ymd, ymd1, 0.5) >= 0 &&
                    TwoDoublesCmp(ymd, ymd2, 0.5) <= 0)
                {
                    pQo.Next = new TVertix();
                    pQo = pQo.Next;
                    pQo.Next = null;
                    CalcalatQ(pPointDataC, pQo, MapPs);
                }
                pPointDataC = pPointDataC.Next;
            }
            pPointDataC = ppPointData;
            pNextPointData = pPointDataC.Next;
            // With fewer than two points there is no segment, so nothing is drawn.
            if (pNextPointData == null) return;
            pQo = bov.Next;
            xx = (pNextPointData.ThisData.H - pPointDataC.ThisData.H) * MapPs.fDrawingScaleH;
            yy = (pNextPointData.ThisData.Days - pPointDataC.ThisData.Days) * MapPs.fDrawingScaleD;
            len = Math.Sqrt(xx * xx + yy * yy);
            if (len < 0.000001) { xx = 0; yy = 0; }
            else { xx /= len; yy /= len; }
            // The first point's tangent is the unit direction from it to the next point, or (0, 0)
            // when they coincide.
            pQo.x = xx; pQo.y = yy;
            pData = new TVertix(); TVertix pDataC = pData;
            pDataC.Next = null;
            pQo = bov.Next;
            pPointDataC = ppPointData;
            // Only points with a successor and a time in [from, to) start a segment. The upper
            // bound is exclusive because each segment also needs its next point. pQo advances only
            // on those points, which keeps tangents aligned with segments.
            while (pPointDataC.Next!=null)
            {
                ymd = pPointDataC.ThisData.ymdhm;
                if (TwoDoublesCmp(ymd, ymd1, 0.5) >= 0 &&
                    TwoDoublesCmp(ymd, ymd2, 0.5) < 0)
                {
                    pDataC = OldHimetLine(pPointDataC, pQo, pDataC, day0, yy0, MapPs);
                    pQo = pQo.Next;
                }
                pPointDataC = pPointDataC.Next;
            }

            // SolidOrDot true joins every sample. Horizontal is .y + iInnerLeft, and vertical is
            // .x measured from iInnerTop or iInnerBottom by iKey.
            if(SolidOrDot)
            {
                if (ToCanvas)
                {
                    pDataC = pData.Next;
                    if (pDataC != null)
                        if (iKey == 0) MoveTo(pDataC.y + MapPs.iInnerLeft, pDataC.x + MapPs.iInnerTop);
                        else MoveTo(pDataC.y + MapPs.iInnerLeft, MapPs.iInnerBottom - pDataC.x);

                    while (pDataC != null)
                    {
                        if (iKey == 0) LineTo(MapPs.Canvas, pDataC.y + MapPs.iInnerLeft, pDataC.x + MapPs.iInnerTop);
                        else LineTo(MapPs.Canvas, pDataC.y + MapPs.iInnerLeft, MapPs.iInnerBottom - pDataC.x);
                        pDataC = pDataC.Next;
                    }
                }
                else
                {
                    pDataC = pData.Next;
                    if (pDataC != null)
                    {
                        Lines = new TOutLines(); LinesC = Lines; LinesC.Next = null;
                        if (iKey == 0) LinesC = SetDxfNode(LinesC, pDataC.y + MapPs.iInnerLeft, MapPs.iHeight - (pDataC.x + MapPs.iInnerTop));
                        else LinesC = SetDxfNode(LinesC, pDataC.y + MapPs.iInnerLeft, MapPs.iHeight - (MapPs.iInnerBottom - pDataC.x));
                        while (pDataC != null)
                        {
                            if (iKey == 0) LinesC = SetDxfNode(LinesC, pDataC.y + MapPs.iInnerLeft, MapPs.iHeight - (pDataC.x + MapPs.iInnerTop));
                            else LinesC = SetDxfNode(LinesC, pDataC.y + MapPs.iInnerLeft, MapPs.iHeight - (MapPs.iInnerBottom - pDataC.x));
                            pDataC = pDataC.Next;
                        }
                        MapPs.DXFR14Form.PolyLineToDxf(Lines, ColorNo);
                    }
                }
            }
            else
            {
                // Dashed style on the canvas. xx and yy here are the screen vertical and
                // horizontal, hence the swapped LineTo(yy, xx) arguments.
                pDataC = pData.Next;
                if (pDataC == null) return;
                if (iKey == 0) MoveTo(pDataC.y + MapPs.iInnerLeft, pDataC.x + MapPs.iInnerTop);
                else MoveTo(pDataC.y + MapPs.iInnerLeft, MapPs.iInnerBottom - pDataC.x);

                if (iKey == 0) xya = pDataC.x + MapPs.iInnerTop; 
                else xya = MapPs.iInnerBottom - pDataC.x;
                yya = pDataC.y + MapPs.iInnerLeft;
                bExist = true;
                while (pDataC != null)
                {
                    if (iKey == 0) xx = pDataC.x + MapPs.iInnerTop;
                    else xx = MapPs.iInnerBottom - pDataC.x;
                    yy = pDataC.y + MapPs.iInnerLeft;
                    // The dash threshold is 5 while in a gap and 10 while drawing. Strokes
                    // therefore run until they are about 10 units from the last toggle point, then
                    // pause for about 5, measured along sample positions.
                    xf = 5;
                    if (bExist)
                    {
                        xp = xx; yp = yy; xf = 10; 
                    }

                    // When the distance from the last toggle point (xya, yya) passes the
                    // threshold, the state flips. Going from drawing to gap just stops drawing,
                    // while going from gap to drawing moves to the current sample.
                    len = Math.Sqrt((xx - xya) * (xx - xya) + (yy - yya) * (yy - yya));
                    if (len > xf)
                    {
                        if (bExist)
                        {
                            bExist = false;                                    
                        }
                        else
                        {
                            MoveTo(yy, xx);
                            bExist = true;
                        }
                        xya = xx; yya = yy;
                    }
                    else
                    {
                        if (bExist)
                        {
                            LineTo(MapPs.Canvas, yp, xp); 
                        }
                    }
                    pDataC = pDataC.Next;
                }
                // Always ends with a stroke to the last sample, whatever the dash state.
                LineTo(MapPs.Canvas,yy,xx);
            }
		}
        /// <summary>
        /// Computes the unit tangent at Data.Next in (scaled H, scaled Days) space as the
        /// normalised sum of the incoming and outgoing unit directions. For example, (3, 4) → (0.6,
        /// 0.8) and (0, 5) → (0, 1) sum to (0.6, 1.8), which normalises to about (0.316, 0.949).
        /// </summary>
        public void CalcalatQ(TSettlementPointData Data, TVertix DataQ, TMapParameters MapPs)
        {
            double len, lenm;
            double[] m1 = new double[2], m2 = new double[2], mm = new double[2];
            TSettlementPointData ppPointData = Data;
            TSettlementPointData pNextPointData = Data.Next;
            // With no next point, DataQ keeps whatever values it was created with.
            if (pNextPointData == null) return;
            TSettlementPointData pNextNextPointData = pNextPointData.Next;
            // When Data.Next is the last point, the tangent is just the incoming direction, or (0,
            // 0) if that has zero length.
            if (pNextNextPointData == null)
            {
                m1[0] = (pNextPointData.ThisData.H - ppPointData.ThisData.H) * MapPs.fDrawingScaleH;
                m1[1] = (pNextPointData.ThisData.Days - ppPointData.ThisData.Days) * MapPs.fDrawingScaleD;
                len = Math.Sqrt(m1[0] * m1[0] + m1[1] * m1[1]);
                if (len < 0.000001) { m1[0] = 0; m1[1] = 0; }
                else { m1[0] = m1[0] / len; m1[1] = m1[1] / len; }
                DataQ.x = m1[0]; DataQ.y = m1[1];
            }
            else
            {
                m1[0] = (pNextPointData.ThisData.H - ppPointData.ThisData.H) * MapPs.fDrawingScaleH;
                m1[1] = (pNextPointData.ThisData.Days - ppPointData.ThisData.Days) * MapPs.fDrawingScaleD;
                m2[0] = (pNextNextPointData.ThisData.H - pNextPointData.ThisData.H) * MapPs.fDrawingScaleH;
                m2[1] = (pNextNextPointData.ThisData.Days - pNextPointData.ThisData.Days) * MapPs.fDrawingScaleD;
                len = Math.Sqrt(m1[0] * m1[0] + m1[1] * m1[1]);
                lenm = Math.Sqrt(m2[0] * m2[0] + m2[1] * m2[1]);
                // If either neighbouring segment has zero length, the chord from Data to the point
                // after next is used instead. If that is also zero, the result is (0, 1), pure
                // Days direction.
                if (len < 0.000001 || lenm < 0.000001)
                {
                    mm[0] = (pNextNextPointData.ThisData.H - ppPointData.ThisData.H) * MapPs.fDrawingScaleH;
                    mm[1] = (pNextNextPointData.ThisData.Days - ppPointData.ThisData.Days) * MapPs.fDrawingScaleD;
                    len = Math.Sqrt(mm[0] * mm[0] + mm[1] * mm[1]);
                    if (len < 0.000001) { mm[0] = 0; mm[1] = 1; }
                    else { mm[0] /= len; mm[1] /= len; } 
                    DataQ.x = mm[0]; DataQ.y = mm[1];
                }
                else
                {
                    m1[0] = m1[0] / len; m1[1] = m1[1] / len;
                    m2[0] = m2[0] / lenm; m2[1] = m2[1] / lenm;
                    mm[0] = m1[0] + m2[0]; mm[1] = m1[1] + m2[1];
                    len = Math.Sqrt(mm[0] * mm[0] + mm[1] * mm[1]);
                    // Opposite unit directions (a reversal) sum to zero, so the same chord
                    // fallback applies.
                    if (len < 0.000001)
                    {
                        mm[0] = (pNextNextPointData.ThisData.H - ppPointData.ThisData.H) * MapPs.fDrawingScaleH;
                        mm[1] = (pNextNextPointData.ThisData.Days - ppPointData.ThisData.Days) * MapPs.fDrawingScaleD;
                        len = Math.Sqrt(mm[0] * mm[0] + mm[1] * mm[1]);
                        if (len < 0.000001) { mm[0] = 0; mm[1] = 1; }
                        else { mm[0] /= len; mm[1] /= len; } 
                        DataQ.x = mm[0]; DataQ.y = mm[1];
                    }
                    else { DataQ.x = mm[0] / len; DataQ.y = mm[1] / len; }
                }
            }

        }
        /// <summary>
        /// Samples a cubic Hermite segment from Data to Data.Next. It uses QData as the start
        /// tangent and QData.Next as the end tangent, so both nodes must exist. Positions are
        /// offsets: scaled H from h0, and scaled Days from day0. Samples are appended after HData,
        /// and the new tail is returned.
        /// </summary>
        public TVertix OldHimetLine(TSettlementPointData Data, TVertix QData, TVertix HData, int day0,
            double h0, TMapParameters MapPs)
        {
            double x0 = (Data.ThisData.H - h0) * MapPs.fDrawingScaleH;
            double y0 = (Data.ThisData.Days - day0) * MapPs.fDrawingScaleD;
            double x1, y1;
            double k1 = QData.x, l1 = QData.y;
            x1 = (Data.Next.ThisData.H - h0) * MapPs.fDrawingScaleH;
            y1 = (Data.Next.ThisData.Days - day0) * MapPs.fDrawingScaleD;
            double k2 = QData.Next.x, l2 = QData.Next.y;
            double ax, bx, cx, dx, ay, by, cy, dy, s, o;

            double len = Math.Sqrt((x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0));
            // Unit tangents are scaled by the chord length, so the bend stays in proportion to the
            // segment size.
            k1 *= len; l1 *= len; k2 *= len; l2 *= len;

            //get curtual parameter's coefficient
            dx = x0; cx = k1;
            // With these coefficients, p(s) = b·s³ + a·s² + c·s + d gives p(0) = x0 and p(1) = x1.
            // The slope is k1 at s = 0 and k2 at s = 1.
            ax = 3 * x1 - k2 - 2 * cx - 3 * dx;
            bx = cx + 2 * dx - 2 * x1 + k2;
            dy = y0; cy = l1;
            ay = 3 * y1 - l2 - 2 * cy - 3 * dy;
            by = cy + 2 * dy - 2 * y1 + l2;
            len = Math.Sqrt((x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0));
            // Coincident end points add no samples and leave the tail unchanged.
            if (len < 0.000001) return HData;
            else o = 1 / len;
            s = 0;
            // The step in s is 1/len, about one sample per unit of chord. For len 4 the samples
            // are s = 0, 0.25, 0.5, 0.75, followed by the exact end point below.
            while (s<1)
            {
                HData.Next = new TVertix();
                HData = HData.Next;
                HData.Next = null;
                HData.x = bx * s * s * s + ax * s * s + cx * s + dx;
                HData.y = by * s * s * s + ay * s * s + cy * s + dy;
                s += o;
            }
            // The end point is added at exactly s = 1, so rounding in the loop never leaves the
            // segment short.
            HData.Next = new TVertix();
            HData = HData.Next;
            HData.Next = null;
            HData.x = bx + ax + cx + dx; HData.y = by + ay + cy + dy;

            return HData;
        }
		//============================================================
		//DrawingPartLineAndNote  按条件绘制分级线注线
		//    加年月日时分过滤条件（统一显示时：将符合条件的第一天的分级线注线描绘出来）
		//------------------------------------------------------------
        public void DrawingPartLineAndNote(bool ToCanvas, TMapParameters MapPs)
		{
			// cPartLineNotes holds "[number]label" groups. For "x[3]A[7]B[12]" the times numbers
			// are 3, 7 and 12. Label A is drawn between the part lines at 3 and 7, and B between 7
			// and 12, so the last group's label is never used.
			int cycle,i,j,x0,y0,y1,y2,hl;
			int []pData;
			string []sList,sList1,sList2;
			int nColor = 8;

			m_pen.Color = MapPs.LineMapCfg.ThisCfg.m_cPartLineColor; 
            if (!ToCanvas) nColor = GetDXFColor(MapPs.LineMapCfg.ThisCfg.m_cPartLineColor);

			// Text before the first '[' is skipped. With fewer than two groups there is no pair to
			// annotate, so the method returns.
			sList = MapPs.cPartLineNotes.Split(new char[]{'['});
			cycle = sList.Length - 1;
			if(cycle<2) return;
			pData = new int[cycle];
            sList2 = new string[cycle];
			for(i=0;i<cycle;i++)
			{
				sList1 = sList[i+1].Split(new char[]{']'});
				// A non-numeric value before ']' makes Convert.ToInt32 throw a FormatException.
				// Numbers below iFromTimes are raised to it.
				pData[i] = Convert.ToInt32(sList1[0]);
				if(pData[i] < MapPs.iFromTimes) pData[i] = MapPs.iFromTimes;
				// A label of zero or one character is not stored, and that entry stays null.
				if (sList1[1].Length > 1) sList2[i] = sList1[1];
			}

            hl = 0;
            if (MapPs.LineMapCfg.ThisCfg.m_bLoadsLine &&
                MapPs.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                // When only the loads line type is shown, iInnerTop is moved up by the loads
                // panel's height so the part lines also span that panel. It is restored at the
                // end.
                hl = (int)((MapPs.iMaxT - MapPs.iMinT) * MapPs.fDrawingScaleT);
                MapPs.iInnerTop -= hl;
            }
            
            for (i = 0; i < cycle; i++)
			{
                // Converts the times number to a day offset from the start day, then to a pixel
                // column.
                pData[i] = GetDays(pData[i], MapPs);
                pData[i] = (int)(pData[i] * MapPs.fDrawingScaleD + MapPs.iInnerLeft);
				// Columns beyond the right edge are clamped. Lines are drawn only strictly between
				// the inner left and right edges, but clamped columns still bound the notes.
				if(pData[i]>MapPs.iInnerRight + 1) pData[i]=MapPs.iInnerRight;
                if (pData[i] > MapPs.iInnerLeft && pData[i] < MapPs.iInnerRight)
                {
                    if(ToCanvas)
				        DrawingVLine(pData[i], MapPs.LineMapCfg.ThisCfg.m_iPartLineType, MapPs);
				    else DrawingALineToDxf(MapPs.DXFR14Form,MapPs.iHeight,nColor,
					    pData[i], MapPs.iInnerTop,pData[i], MapPs.iInnerBottom);
                }
			}
			
			//画线测注线
			y0 = (int)(MapPs.iInnerBottom - MapPs.iNoteFontHeight*1.15);
			// y0 is the text top, 1.15 font heights above the inner bottom, and y1 is the arrow
			// line halfway down that band.
			y1 = (int)(MapPs.iInnerBottom - MapPs.iNoteFontHeight*1.15/2);
			for(i=1;i<cycle;i++)
			{
                if (pData[i] > pData[i - 1])
                {
                    // The label is centred between two adjacent part lines. It is drawn only when
                    // the right line lies beyond the left one.
                    x0 = (pData[i] + pData[i - 1]) / 2;
                    // Text width is measured with the canvas font on the DXF path as well, so DXF
                    // label placement follows the canvas metrics.
                    m_fontSize = MapPs.Canvas.MeasureString(sList2[i - 1], m_font);
                    x0 = (int)(x0 - m_fontSize.Width / 2);

                    if (ToCanvas)
                    {
                        TextOutA(MapPs.Canvas, x0, y0, sList2[i - 1]);
                        MoveTo(pData[i - 1], y1);        
                        LineTo(MapPs.Canvas, x0, y1);
                        // Two short strokes make an arrowhead pointing at the left part line. The
                        // mirrored strokes below point at the right one.
                        MoveTo(pData[i - 1] + 4, y1 - 4); 
                        LineTo(MapPs.Canvas, pData[i - 1], y1);  
                        LineTo(MapPs.Canvas, pData[i - 1] + 5, y1 + 5);

                        // x0 moves to the text's right edge, where the right-hand arrow line
                        // starts.
                        m_fontSize = MapPs.Canvas.MeasureString(sList2[i - 1], m_font);
                        x0 = (int)(x0 + m_fontSize.Width);
                        MoveTo(pData[i], y1);        LineTo(MapPs.Canvas, x0, y1);
                        MoveTo(pData[i] - 4, y1 - 4);LineTo(MapPs.Canvas, pData[i], y1);
                        LineTo(MapPs.Canvas, pData[i] - 5, y1 + 5);
                    }
                    else
                    {
                        // DXF text is placed 2 units right of and below the canvas position, with
                        // height 8.
                        MapPs.DXFR14Form.TextToDxf(x0 + 2, MapPs.iHeight - y0 - 2, 8, sList2[i - 1]);
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, nColor, pData[i - 1], y1, x0, y1);
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, nColor, pData[i - 1] + 4, y1 - 4, pData[i - 1], y1);
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, nColor, pData[i - 1], y1, pData[i - 1] + 4, y1 + 4);

                        m_fontSize = MapPs.Canvas.MeasureString(sList2[i - 1], m_font);
                        x0 = (int)(x0 + m_fontSize.Width);
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, nColor, pData[i], y1, x0, y1);
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, nColor, pData[i] - 4, y1 - 4, pData[i], y1);
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, nColor, pData[i], y1, pData[i] - 4, y1 + 4);
                    }
                }
			}

            // Undoes the iInnerTop shift made above. No return comes between the two, so the shift
            // never outlasts the call.
            MapPs.iInnerTop += hl;
		}
		//------------------------------------------------------------
		// int  GetDays(int i, TMapParameters MapPs)
		//------------------------------------------------------------
        public int GetDays(int i, TMapParameters MapPs)
		{
			TTimesDate pTimesDateC;
			int n;

			// Returns the day count from the from-day to the date of times number i. It returns 0
			// when there is no times list or no entry matches.
			if(MapPs.TimesDate==null) return 0;

			// i is clamped to 1 through TimesN − 1, where TimesN is read from the list head, so 0
			// or a negative value is treated as 1.
			if(i < 1) i=1;
            if (i > MapPs.TimesDate.ThisTD.TimesN - 1) i = MapPs.TimesDate.ThisTD.TimesN - 1;
            // The head node is skipped, and the search covers only the entries after it.
            pTimesDateC = MapPs.TimesDate.Next;
			while(pTimesDateC!=null)
			{
				if(pTimesDateC.ThisTD.TimesN == i)
				{
					break;
				}
				pTimesDateC = pTimesDateC.Next;
			}

			if(pTimesDateC==null) return 0;
			// TwoDays compares the entry's year, month, day, hour and minute with iFromDay's five
			// fields.
			n = TwoDays(true,pTimesDateC.ThisTD.Year, pTimesDateC.ThisTD.Month, pTimesDateC.ThisTD.Day, 
                pTimesDateC.ThisTD.cHour, pTimesDateC.ThisTD.cMinute, 
                MapPs.iFromDay[0], MapPs.iFromDay[1], MapPs.iFromDay[2], MapPs.iFromDay[3], MapPs.iFromDay[4]);

			return n;

		}

        /// <summary>
        /// Returns a scale factor for the given type: 1/144000 for 0, 1/1440 for 1, 1/60 for 2, and
        /// 1 for 3 or any other value.
        /// </summary>
        public double GetPrefictSpeedCof(int iType)
        {
            double x = 1;
            switch (iType)
            {
                case 0:
                    x = 1.0 / 144000;
                    break;
                case 1:
                    x = 1.0 / 24 / 60;
                    break;
                case 2:
                    x = 1.0 / 60;
                    break;
                case 3:
                    x = 1;
                    break;
            }
            return x;
        }
	}

}
