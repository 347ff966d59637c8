/*
 * Picks a point's start and end records for a time span and builds the geometry behind a
 * building's settlement map. GetZCZLorCXOfTwoDay loads a point's detail list and uses
 * GetDetailSAndE to find the start and end records. It then fills a result with the end record's
 * values and the start-to-end differences. GetTheBorderOfBuilding and GetMaxMinXYOfBuilding turn
 * the building outline into a vertex list and world bounds, which the drawing methods map to
 * canvas or DXF coordinates through fMinMapX, fMinMapY, fMapScale and the centre fX0, fY0.
 * BuildTriangleNet grows a triangle list outward from a start triangle, edge by edge, and rejects
 * any candidate vertex whose new edges would cross existing edges or the border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Settlement10x {
    partial class TFunctions {
        /// <summary>
        /// Fills pDetRes for the span from pFromTM to pToTM in the detail list that
        /// GetPointsDataDetail1214 returns for SP, cUNitNum and fSD. On success, time, height,
        /// fThisSubS and ThisDays come from the end record, while fTotalS and TotalDays are end
        /// minus start. When bCanReTimeDate is set, pFromTM and pToTM are overwritten with the
        /// times of the records actually chosen, or with all zeros where none was found, so the
        /// caller sees which dates were used.
        /// </summary>
        public void GetZCZLorCXOfTwoDay( SettlementPoints SP, string cUNitNum,
            double fSD,PointsDataDetail pDetRes, TTimesDate pTD, TTimesDate pFromTM, TTimesDate pToTM,
            int iNoStartCase, int iNoStartDays, bool bToTheEnd, int iNoEndCase, int iNoEndDays,
            bool bCanReTimeDate) {
            PointsDataDetail pDet = null;
            PointsDataDetail[] pposDet = new PointsDataDetail[2];
            // Reset first so that, when no start or end record is found, the result keeps only its
            // initial values plus fSD.
            pDetRes.InitPointsDataDetail();
            pDetRes.ThisData.fSD = fSD;
            pDet = GetPointsDataDetail1214(SP, cUNitNum, fSD);
            pposDet[0] = null;
            pposDet[1] = null;
            if (GetDetailSAndE(pDet, pFromTM, pToTM, iNoStartCase, iNoStartDays, bToTheEnd, iNoEndCase, iNoEndDays, pposDet)) {
                pDetRes.ThisData.TimesN = pposDet[1].ThisData.TimesN;
                pDetRes.ThisData.Year = pposDet[1].ThisData.Year;
                pDetRes.ThisData.Month = pposDet[1].ThisData.Month;
                pDetRes.ThisData.Day = pposDet[1].ThisData.Day;
                pDetRes.ThisData.cHour = pposDet[1].ThisData.cHour;
                pDetRes.ThisData.cMinute = pposDet[1].ThisData.cMinute;

                pDetRes.ThisData.ymdhm = pposDet[1].ThisData.ymdhm;
                pDetRes.ThisData.fHeight = pposDet[1].ThisData.fHeight;
                pDetRes.ThisData.fThisSubS = pposDet[1].ThisData.fThisSubS;
                pDetRes.ThisData.ThisDays = pposDet[1].ThisData.ThisDays;
 
                // The subsidence difference is taken only when both totals are below 9.999999e7 in
                // magnitude; otherwise fTotalS keeps the value set by InitPointsDataDetail.
                // TotalDays is subtracted with no such check. E.g. an end total of 12.5 and a
                // start total of 3.0 give 9.5.
                if (Math.Abs(pposDet[1].ThisData.fTotalS) < 9.999999e7 && Math.Abs(pposDet[0].ThisData.fTotalS) < 9.999999e7)
                    pDetRes.ThisData.fTotalS = pposDet[1].ThisData.fTotalS - pposDet[0].ThisData.fTotalS;
                pDetRes.ThisData.TotalDays = pposDet[1].ThisData.TotalDays- pposDet[0].ThisData.TotalDays;
 
            }

            // Runs even when GetDetailSAndE returned false, since it may have found one end and
            // not the other; each side is written back or zeroed on its own.
            if (bCanReTimeDate) {
                if (pposDet[0] == null) {
                    pFromTM.ThisTD.TimesN = 0;
                    pFromTM.ThisTD.Year = 0;
                    pFromTM.ThisTD.Month = 0;
                    pFromTM.ThisTD.Day = 0;
                    pFromTM.ThisTD.cHour = 0;
                    pFromTM.ThisTD.cMinute = 0;
                    pFromTM.ThisTD.ymdhm = 0;
                }
                else {
                    pFromTM.ThisTD.TimesN = pposDet[0].ThisData.TimesN;
                    pFromTM.ThisTD.Year = pposDet[0].ThisData.Year;
                    pFromTM.ThisTD.Month = pposDet[0].ThisData.Month;
                    pFromTM.ThisTD.Day = pposDet[0].ThisData.Day;
                    pFromTM.ThisTD.cMinute = pposDet[0].ThisData.cMinute;
                    pFromTM.ThisTD.cHour = pposDet[0].ThisData.cHour;
                    pFromTM.ThisTD.ymdhm = pposDet[0].ThisData.ymdhm;
                }
                if (pposDet[1] == null) {
                    pToTM.ThisTD.TimesN = 0;
                    pToTM.ThisTD.Year = 0;
                    pToTM.ThisTD.Month = 0;
                    pToTM.ThisTD.Day = 0;
                    pToTM.ThisTD.cHour = 0;
                    pToTM.ThisTD.cMinute = 0;
                    pToTM.ThisTD.ymdhm = 0;
                }
                else {
                    pToTM.ThisTD.TimesN = pposDet[1].ThisData.TimesN;
                    pToTM.ThisTD.Year = pposDet[1].ThisData.Year;
                    pToTM.ThisTD.Month = pposDet[1].ThisData.Month;
                    pToTM.ThisTD.Day = pposDet[1].ThisData.Day;
                    pToTM.ThisTD.cHour = pposDet[1].ThisData.cHour;
                    pToTM.ThisTD.cMinute = pposDet[1].ThisData.cMinute;
                    pToTM.ThisTD.ymdhm = pposDet[1].ThisData.ymdhm;
                }
            }
            // The list nodes after the header are released once the needed values are copied, so
            // pposDet must not be used past this point.
            pDet.Next = DeleteDataDetail(pDet.Next);

        }
        /// <summary>
        /// One pass over the list after the header pDetail finds, for each of pTDS and pTDE, an
        /// exact match, the last node in list order that compares earlier, and the first node that
        /// compares later. Where no exact match exists, SelectFromCase chooses: 1 takes the earlier
        /// neighbour, 2 the later one, and any other result takes none. Both picks go into
        /// pDetSE[0] and pDetSE[1], and true means both were found. E.g. nodes at times 1, 3, 5 and
        /// pTDS at 4 give earlier 3 and later 5.
        /// </summary>
        public bool GetDetailSAndE(PointsDataDetail pDetail, TTimesDate    pTDS, TTimesDate    pTDE, int iNoStartCase, int iNoStartDays, bool bToTheEnd, int iNoEndCase, int iNoEndDays,
            PointsDataDetail[] pDetSE) {
            PointsDataDetail pTemps=null;
            PointsDataDetail pTempS = null;
            PointsDataDetail pTempES = null;
            PointsDataDetail pTempSLast = null;
            PointsDataDetail pTempE = null;
            PointsDataDetail pTempEE = null;
            PointsDataDetail pTempELast = null;
            pTemps = pDetail.Next;
            while (pTemps != null) {
                if (TwoDateTimesCmp(pTemps, pTDS) == 0) {
                    pTempS = pTemps;
                }
                else if (TwoDateTimesCmp(pTemps, pTDS) < 0) {
                    pTempES = pTemps;
                }
                else if (pTempSLast == null) {
                    // Only the first later node is kept, because the null test stops later ones
                    // from replacing it.
                    pTempSLast = pTemps;
                }

                if (TwoDateTimesCmp(pTemps, pTDE) == 0) {
                    pTempE = pTemps;
                }
                else if (TwoDateTimesCmp(pTemps, pTDE) < 0) {
                    pTempEE = pTemps;
                }
                else if (pTempELast == null) {
                    pTempELast = pTemps;
                }

                // Overrides any match for pTDE, so after the loop pTempE is the last node of the
                // list whenever the list is not empty.
                if (bToTheEnd) pTempE = pTemps;

                pTemps = pTemps.Next;
            }

            // iNoStartCase and iNoStartDays go straight to SelectFromCase, so the caller decides
            // whether a missing exact date falls back to the previous record, the next one or
            // neither.
            if (pTempS == null)
            switch (SelectFromCase(0, pTDS, pTempES, pTempSLast, null, null, iNoStartCase, iNoStartDays)) {
            case 1:
                pTempS = pTempES;
                break;
            case 2:
                pTempS = pTempSLast;
                break;
            default:
                break;
            }

            if (pTempE == null)
                switch (SelectFromCase(0, pTDE, pTempEE, pTempELast, null, null, iNoEndCase, iNoEndDays)) {
                case 1:
                    pTempE = pTempEE;
                    break;
                case 2:
                    pTempE = pTempELast;
                    break;
                default:
                    break;
                }

            pDetSE[0] = pTempS;
            pDetSE[1] = pTempE;
            if (pTempS == null || pTempE == null) return false;
            return true;
        }
        /// <summary>
        /// Copies the view state of pMapFrom into pMapTo field by field: the canvas and DXF writer
        /// references, height, inner margins, scroll positions, world and border bounds, scale and
        /// font heights. pMapTo then draws into the same targets with the same mapping. The
        /// building, configuration, centre and border list are not copied.
        /// </summary>
        public void SEtMapOfBuildings(TMapOfBuilding pMapFrom,TMapOfBuilding pMapTo) {
            pMapTo.Canvas = pMapFrom.Canvas;
            pMapTo.DXFR14Form = pMapFrom.DXFR14Form;
            pMapTo.iHeight = pMapFrom.iHeight;
            pMapTo.iInnerLeft = pMapFrom.iInnerLeft;
            pMapTo.iInnerRight = pMapFrom.iInnerRight;
            pMapTo.iInnerTop = pMapFrom.iInnerTop;
            pMapTo.iInnerBottom = pMapFrom.iInnerBottom;
            pMapTo.iHorzScrollBarPosition = pMapFrom.iHorzScrollBarPosition;
            pMapTo.iVertScrollBarPosition = pMapFrom.iVertScrollBarPosition;
            pMapTo.fMinMapX = pMapFrom.fMinMapX;
            pMapTo.fMinMapY = pMapFrom.fMinMapY;
            pMapTo.fMaxMapX = pMapFrom.fMaxMapX;
            pMapTo.fMaxMapY = pMapFrom.fMaxMapY;
            pMapTo.fMapScale = pMapFrom.fMapScale;
            pMapTo.iDealWithScale = pMapFrom.iDealWithScale;
            pMapTo.fCofForPrinter = pMapFrom.fCofForPrinter;
            pMapTo.iNameFontHeight = pMapFrom.iNameFontHeight;
            pMapTo.iNoteFontHeight = pMapFrom.iNoteFontHeight;
            pMapTo.fMinMapBorderX = pMapFrom.fMinMapBorderX;
            pMapTo.fMaxMapBorderX = pMapFrom.fMaxMapBorderX;
            pMapTo.fMinMapBorderY= pMapFrom.fMinMapBorderY;
            pMapTo.fMaxMapBorderY = pMapFrom.fMaxMapBorderY;

        }
        /// <summary>
        /// Draws the border list made by GetTheBorderOfBuilding, either to the canvas or as DXF
        /// polylines. A vertex whose no is 1, reached while idle, starts a run. Following vertices
        /// are joined to it, and the first vertex whose no is 0 is joined and then ends the run. In
        /// DXF mode each run is gathered into a TOutLines chain and written with PolyLineToDxf only
        /// at that closing vertex, using the colour code from GetDXFColor as layer data.
        /// </summary>
        public  void DrawingTheBorderOfBuilding(bool ToCanvas , TMapOfBuilding pMapOfB) {
 	
            double xi;
            double yi;
            TOutLines pOut = null;
            TOutLines pOut1 = null;
            TVertix pTV;
            bool bStartDrawing;
            int pLayerData;

            // The value 8 stays only on the canvas path, which never passes pLayerData on; DXF
            // output replaces it just below.
            pLayerData = 8;


            m_pen.Color = pMapOfB.CurveMapCfg.ThisCfg.m_cBuildingOutLineColor;
            if (ToCanvas == false) pLayerData = GetDXFColor(pMapOfB.CurveMapCfg.ThisCfg.m_cBuildingOutLineColor);

            
            // The pen colour is already set when this returns early; the width is set only when
            // there is a border to draw.
            if (pMapOfB.pBorderOfBuilding == null) return;
            m_pen.Width = pMapOfB.CurveMapCfg.ThisCfg.m_iBuildingOutLineWidth;
            bStartDrawing = false;
            pTV = pMapOfB.pBorderOfBuilding.Next;
            while (pTV != null) {
                // World to screen: x grows right from iInnerLeft, and y is flipped so that larger
                // world y sits higher above iInnerBottom. E.g. x 12, fMinMapX 10, fMapScale 5 and
                // iInnerLeft 40 give xi 50.
                xi = (pTV.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
                yi = pMapOfB.iInnerBottom - (pTV.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale;
                if (bStartDrawing) {
                    // DXF points use iHeight - yi, which turns the downward screen y back into an
                    // upward one.
                    if (ToCanvas) {
                        LineTo(pMapOfB.Canvas, xi, yi);
                    }
                    else
                        pOut1 = SetDxfNode( pOut1, xi, pMapOfB.iHeight - yi);
                    if (pTV.no == 0) {
                        bStartDrawing = false;
                        if (ToCanvas == false) pMapOfB.DXFR14Form.PolyLineToDxf(pOut, pLayerData);
                    }
                }
                else {
                    if (ToCanvas) {
                        MoveTo(xi, yi);
                    }
                    else {
                        // Each run gets a fresh chain; pOut keeps its head for PolyLineToDxf while
                        // pOut1 tracks the tail that SetDxfNode extends.
                        pOut = new TOutLines();
                        pOut1 = pOut;
                        pOut1.Next = null;
                        pOut1 = SetDxfNode(pOut1, xi, pMapOfB.iHeight - yi);

                    }
                    if (pTV.no == 1) bStartDrawing = true;
                }
                pTV = pTV.Next;
            }

            // The width goes back to 1 for later drawing; the colour is left as set above.
            m_pen.Width = 1;
            return;
        }
        /// <summary>
        /// Writes the building name centred horizontally on fX0, fY0 in screen terms, just above
        /// that point, when m_bDrawBuildingName is set. On map type 0, a building with the one
        /// fixed name compared here is skipped. The font is rebuilt from the configured note font
        /// name and size on every call, and its measured size sets the offsets.
        /// </summary>
        public void DrawingNameInBuilding(bool ToCanvas, TMapOfBuilding pMapOfB) {
            int mx;
            int py;
            double pox, poy;
            string tTmpStr = FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName);


            m_font = new Font(FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cNoteFontName), pMapOfB.CurveMapCfg.ThisCfg.m_iNoteFontSize);

            m_pen.Color = Color.Black;

            pox = (pMapOfB.fX0 - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
            poy = pMapOfB.iInnerBottom - (pMapOfB.fY0 - pMapOfB.fMinMapY) * pMapOfB.fMapScale;
            m_fontSize = pMapOfB.Canvas.MeasureString(tTmpStr, m_font);
            py = (int) m_fontSize.Height;
            // The outer if has no braces and governs the whole inner if, so both tests must pass
            // before anything is drawn.
            if (pMapOfB.iMapType != 0 || tTmpStr != "工作基点")
            if (pMapOfB.CurveMapCfg.ThisCfg.m_bDrawBuildingName) {
                mx = (int) m_fontSize.Width;
                // Canvas text is shifted half its width left and its full height up, so its bottom
                // centre sits on the point. DXF text uses iHeight - poy + py for the same place on
                // an upward y axis.
                if (ToCanvas)
                    TextOutA(pMapOfB.Canvas, tTmpStr, pox - mx / 2.0, poy - py);
                else {
                    pMapOfB.DXFR14Form.TextToDxf(pox - mx / 2.0, pMapOfB.iHeight - poy + py, 8, FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName));
                }
            }
        }

      
        /// <summary>
        /// Disposes every node from the given one onward, including a header if one is passed, and
        /// returns null so callers can write p = DeleteTriangles(p).
        /// </summary>
        public TTriangle DeleteTriangles(TTriangle pTriangles) {
            TTriangle pT;

            pT = null;
            while (pTriangles != null) {
                pT = pTriangles;
                pTriangles = pTriangles.Next;
                pT.Dispose();
            }
            return null;

        }
        /// <summary>
        /// Same pattern as DeleteTriangles, for vertex lists.
        /// </summary>
        public TVertix DeleteVertixes(TVertix pVertixes) {
            TVertix pTV;
            while (pVertixes != null) {
                pTV = pVertixes;
                pVertixes = pVertixes.Next;
                pTV.Dispose();
            }
            return null;
        }
        /// <summary>
        /// Releases nothing; it only returns null for the same assignment pattern.
        /// </summary>
        public TTimesDate DeleteTimesDate(TTimesDate TimesDate) {
            return null;
        }
        /// <summary>
        /// Rebuilds pBorderOfBuilding from the building's outline points. The header vertex has no
        /// 0, and its no counts the kept points. Each outline point becomes a vertex with no 1,
        /// optionally rotated. A later point within 0.002 of the current ring's first point is
        /// marked no 0 as that ring's closing vertex and is taken off the count. If the last ring
        /// stays open, a copy of its first vertex is appended with no 0 and is not counted, so
        /// every ring ends on a no 0 vertex, as DrawingTheBorderOfBuilding and
        /// IfDoNotCrossWithBorder expect.
        /// </summary>
        public void GetTheBorderOfBuilding(bool Rotation,TMapOfBuilding pMapOfB) {
            pMapOfB.pBorderOfBuilding = DeleteVertixes(pMapOfB.pBorderOfBuilding);

            double[] xxx = new double[1];
            double[] yyy = new double[1];
            TVertix pVertix1, pVertix2;

            pMapOfB.pBorderOfBuilding = new TVertix();
            pVertix2 = pMapOfB.pBorderOfBuilding;
            pVertix2.Next = null;
            pVertix2.no = 0;

         
            TOutLines pOu = pMapOfB.pBuilding.ONext;

            // With no outline, the border is just the header with no 0 and no Next, which the
            // drawing loop treats as nothing to draw.
            if (pOu == null) return;

            // Rotation parameters are computed at most once and cached on the building behind
            // HaveRotationAngleAndX0Y0; the per-point test below rotates only if that flag is set
            // afterwards.
            if ( Rotation && ( pMapOfB.pBuilding.ThisData.HaveRotationAngleAndX0Y0 == false) )
                CalculatRotationAngleAndX0Y0OfBuilding(pMapOfB.pBuilding);

            while (pOu != null) {
                xxx[0] = pOu.ThisData.x;
                yyy[0] = pOu.ThisData.y;

                if (Rotation &&  (pMapOfB.pBuilding.ThisData.HaveRotationAngleAndX0Y0) )
                    RotationTheCoords(xxx, yyy, 1, pMapOfB.pBuilding);

                pVertix2.Next = new TVertix();
                pVertix2 = pVertix2.Next;
                pVertix2.Next = null;
                pVertix2.no = 1;
                pVertix2.x = xxx[0];
                pVertix2.y = yyy[0];

                pMapOfB.pBorderOfBuilding.no++;

                pOu = pOu.Next;
            }
            // Ring detection: from each ring start, scan forward for the first vertex within
            // 0.002. It becomes the closing vertex, and the outer scan resumes after it, so the
            // next vertex starts the next ring. E.g. outline A, B, C, D, A2, with A2 at A, gives
            // no values 1, 1, 1, 1, 0 and a header count of 4.
            pVertix1 = pMapOfB.pBorderOfBuilding.Next;
            while (pVertix1 != null) {
                xxx[0] = pVertix1.x;
                yyy[0] = pVertix1.y;

                pVertix2 = pVertix1.Next;
                while (pVertix2 != null) {
                    if (DS(xxx[0], yyy[0], 0, pVertix2.x, pVertix2.y, 0) < 0.002) {
                        pVertix2.no = 0;
                        pMapOfB.pBorderOfBuilding.no--;
                        pVertix1 = pVertix2;
                        break;

                    }
                    pVertix2 =pVertix2.Next;
                }

                pVertix1 = pVertix1.Next;
            }
            // pBorderOfBuilding.Next is not null here, since the outline had at least one point.
            pVertix1 = pMapOfB.pBorderOfBuilding.Next;
            while (pVertix1.Next != null) pVertix1 = pVertix1.Next;

            // The last vertex is open, so every no 0 vertex found below has a successor. After the
            // scan, xxx and yyy hold the first vertex of the last ring, or the first vertex
            // overall when no ring was closed. E.g. outline A, B, C with no match appends a copy
            // of A.
            if (pVertix1.no != 0) {
                pVertix2 = pMapOfB.pBorderOfBuilding.Next;
                xxx[0] = pVertix2.x;
                yyy[0] = pVertix2.y;
                while (pVertix2 != null) {
                    if (pVertix2.no == 0) {
                        xxx[0] = pVertix2.Next.x;
                        yyy[0] = pVertix2.Next.y;

                    }
                    pVertix2 = pVertix2.Next;
                }
                pVertix1.Next = new TVertix();
                pVertix1 = pVertix1.Next;
                pVertix1.Next = null;
                pVertix1.no = 0;
                pVertix1.x = xxx[0];
                pVertix1.y = yyy[0];

            }

        }
        /// <summary>
        /// Rotates the point in x[0], y[0] in place about RotationX0, RotationY0 by iDirection
        /// times RotationAngle degrees. Direction 1 turns clockwise in standard axes, and -1 turns
        /// back. E.g. at 90 degrees, a point one unit right of the centre moves to one unit below
        /// it.
        /// </summary>
        public void RotationTheCoords(double[] x, double[] y, int iDirection, Building pBuilding) {
            double xxx = x[0];
            double yyy = y[0];
            double fRotationAngle = pBuilding.ThisData.RotationAngle;
            fRotationAngle = iDirection * fRotationAngle * Math.PI / 180;
            x[0] = Math.Cos(fRotationAngle) * (xxx - pBuilding.ThisData.RotationX0) + Math.Sin(fRotationAngle) * (yyy - pBuilding.ThisData.RotationY0) + pBuilding.ThisData.RotationX0;
            y[0] = Math.Cos(fRotationAngle) * (yyy - pBuilding.ThisData.RotationY0) - Math.Sin(fRotationAngle) * (xxx - pBuilding.ThisData.RotationX0) + pBuilding.ThisData.RotationY0;


        }
        /// <summary>
        /// Sets the world bounds and the centre fX0, fY0 used for mapping and for placing the name.
        /// Sources are tried in this order: the outline points, rotated when Rotation is set; then,
        /// if bBackGround is set and there is no outline, the extents stored on the project's DXF
        /// map; then settlement points. Settlement points count all of them when DrawAllPoints is
        /// set, or only those whose Checked is 7. If no source gives a point, the bounds default to
        /// 0 to 20 on both axes.
        /// </summary>
        public void GetMaxMinXYOfBuilding(bool Rotation, bool DrawAllPoints, bool bBackGround, TMapOfBuilding pMapOfB) {
            double[] xxx = new double[1];
            double[] yyy = new double[1];
            SettlementPoints pSTemp;
            TOutLines pOu;

            // Start values are inverted extremes, so the first point sets both min and max.
            pMapOfB.fMinMapX = 9.9999999E7;
            pMapOfB.fMaxMapX = -9.9999999E7;
            pMapOfB.fMinMapY = 9.9999999E7;
            pMapOfB.fMaxMapY = -9.9999999E7;
            pMapOfB.fY0 = 0;
            pMapOfB.fX0 = 0;

            // All three flags start false; bHaveMaxMinPosForTemp marks bounds taken from the DXF
            // map.
            bool bHaveMaxMinPos = false;
            bool bHaveMaxMinPosForTemp = bHaveMaxMinPos;
            bool bHaveMaxMinPos1 = bHaveMaxMinPosForTemp;
            bHaveMaxMinPos = bHaveMaxMinPos1;


            if (Rotation && (pMapOfB.pBuilding.ThisData.HaveRotationAngleAndX0Y0 == false) )
                CalculatRotationAngleAndX0Y0OfBuilding(pMapOfB.pBuilding);
            pOu = pMapOfB.pBuilding.ONext;

            while (pOu != null ) {
                xxx[0] = pOu.ThisData.x;
                yyy[0] = pOu.ThisData.y;

                bHaveMaxMinPos = true;

                if (Rotation && (pMapOfB.pBuilding.ThisData.HaveRotationAngleAndX0Y0) )
                    RotationTheCoords(xxx, yyy, 1, pMapOfB.pBuilding);
                if (xxx[0] < pMapOfB.fMinMapX) pMapOfB.fMinMapX = xxx[0];
                if (yyy[0] < pMapOfB.fMinMapY) pMapOfB.fMinMapY = yyy[0];
                if (xxx[0] > pMapOfB.fMaxMapX) pMapOfB.fMaxMapX = xxx[0];
                if (yyy[0] > pMapOfB.fMaxMapY) pMapOfB.fMaxMapY = yyy[0];

                pOu = pOu.Next;
            }

            pOu = pMapOfB.pBuilding.ONext;
            // The DXF extents hold the maximum in x, y and the minimum in u, v; they only widen
            // the current bounds.
            if (bBackGround && pOu == null && pMapOfB.pProject.pDxfMap.Next != null) {									
				if( pMapOfB.pProject.pDxfMap.LayerEntities.PositionData.ThisData.x > pMapOfB.fMaxMapX ) pMapOfB.fMaxMapX = pMapOfB.pProject.pDxfMap.LayerEntities.PositionData.ThisData.x;
				if( pMapOfB.pProject.pDxfMap.LayerEntities.PositionData.ThisData.y > pMapOfB.fMaxMapY ) pMapOfB.fMaxMapY = pMapOfB.pProject.pDxfMap.LayerEntities.PositionData.ThisData.y;
				if( pMapOfB.pProject.pDxfMap.LayerEntities.PositionData.ThisData.u < pMapOfB.fMinMapX ) pMapOfB.fMinMapX = pMapOfB.pProject.pDxfMap.LayerEntities.PositionData.ThisData.u;
				if( pMapOfB.pProject.pDxfMap.LayerEntities.PositionData.ThisData.v < pMapOfB.fMinMapY ) pMapOfB.fMinMapY = pMapOfB.pProject.pDxfMap.LayerEntities.PositionData.ThisData.v;
				bHaveMaxMinPosForTemp = true;
			}

            pSTemp = pMapOfB.pBuilding.SNext;
            // Settlement points are skipped once an outline or a DXF extent has set the bounds.
            if (!bHaveMaxMinPos  &&   !bHaveMaxMinPosForTemp){
                while (pSTemp != null) {
                    if (DrawAllPoints || pSTemp.ThisData.Checked == 7) {
                        xxx[0] = pSTemp.ThisData.x;
                        yyy[0] = pSTemp.ThisData.y;

                        if (Rotation && (pMapOfB.pBuilding.ThisData.HaveRotationAngleAndX0Y0) )
                            RotationTheCoords(xxx, yyy, 1, pMapOfB.pBuilding);
                        if (xxx[0] < pMapOfB.fMinMapX) pMapOfB.fMinMapX = xxx[0];
                        if (yyy[0] < pMapOfB.fMinMapY) pMapOfB.fMinMapY = yyy[0];
                        if (xxx[0] > pMapOfB.fMaxMapX) pMapOfB.fMaxMapX = xxx[0];
                        if (yyy[0] > pMapOfB.fMaxMapY) pMapOfB.fMaxMapY = yyy[0];
                        bHaveMaxMinPos = true;
                    }
                    pSTemp = pSTemp.Next;
                }
            }
            if ((!bHaveMaxMinPos) && !bHaveMaxMinPosForTemp && (!bHaveMaxMinPos)) {
                pMapOfB.fMinMapX = 0;
                pMapOfB.fMaxMapX = 20;
                pMapOfB.fMinMapY = 0;
                pMapOfB.fMaxMapY = 20;
            }
            // The centre is the midpoint, e.g. x from 2 to 10 gives fX0 6.
            pMapOfB.fX0 = (pMapOfB.fMaxMapX + pMapOfB.fMinMapX) / 2;
            pMapOfB.fY0 = (pMapOfB.fMaxMapY + pMapOfB.fMinMapY) / 2;

        }
        /// <summary>
        /// Returns a header triangle whose m_iStatus is the triangle count and whose Next chain
        /// holds the triangles. With fewer than two vertices after the header m_pVertixes, it
        /// returns the empty header. Without a border list, the whole vertex list is triangulated
        /// at once. With one, the list is cut into groups, each ending at a vertex with no 0 or at
        /// the list end, and each group is triangulated with its own vertices as the border.
        /// </summary>
        public TTriangle BuildTriangleNet(TVertix m_pVertixes, TVertix m_pBorderVertixes)
        {
            TTriangle pTtemp;
            TTriangle pTtemp1;
            TTriangle pTLast;

            TVertix pTemp;
            TVertix pTemp1;
            TVertix pTempNext;
            TVertix pTempxx = null;
            pTtemp = GetANewTriangleNote();
            pTemp = m_pVertixes;
            if (m_pVertixes == null) return pTtemp;
            pTemp1 = pTemp.Next;
            if (pTemp1 == null) return pTtemp;

            if (pTemp1.Next == null) return pTtemp;

            if (m_pBorderVertixes == null) return BuildSUBTriangleNet(m_pVertixes, m_pBorderVertixes);

            while (pTemp1 != null)
            {
                // The list is cut after pTemp1 for the moment, so BuildSUBTriangleNet sees only
                // this group. pTemp, the previous cut vertex, serves as the group's header, so its
                // own point is not part of the group. The link is restored before moving on.
                if (pTemp1.no == 0 || pTemp1.Next == null)
                {
                    pTempNext = pTemp1.Next;
                    pTemp1.Next = null;
                    if (m_pBorderVertixes != null)
                        pTempxx = pTemp;
                    pTtemp1 = BuildSUBTriangleNet(pTemp, pTempxx);

                    // The subnet's triangles, without its header, are appended to the end of the
                    // main chain, and its count is added.
                    pTLast = pTtemp;
                    while (pTLast.Next != null)
                        pTLast = pTLast.Next;
                    pTLast.Next = pTtemp1.Next;
                    pTtemp.m_iStatus += pTtemp1.m_iStatus;

                    pTemp1.Next = pTempNext;
                    pTemp = pTemp1;
                }
                pTemp1 = pTemp1.Next;
            }

            return pTtemp;
        }
        /// <summary>
        /// Grows a triangulation from one start triangle. pTemp is the header: its m_iStatus counts
        /// accepted triangles, and its chain grows as triangles are appended. The loop walks the
        /// chain while it grows and, for each active triangle, tries to add a neighbour across
        /// every edge that has none. It stops when no appended triangle is left unvisited. If the
        /// start triangle cannot be built, the header comes back with status 0 and the failed node
        /// linked.
        /// </summary>
        public TTriangle BuildSUBTriangleNet(TVertix pVertixes,TVertix pBorderVertixes){
            int i;
	        int j;
	        int k;
	        TTriangle pTemp;
	        TTriangle pNew;
	        TTriangle pNew1;
	        TTriangle pLast;
	        TVertix pBV;


	        pTemp =  new TTriangle();
	        pBV = pBorderVertixes;
	        // An empty border list is treated as no border.
	        if (pBorderVertixes == null)
                pBV = null;
            else if (pBorderVertixes.Next == null)
                pBV = null;

	        pTemp.m_iStatus = 0;
	        for (i = 0; i < 3; ++i) {
		        pTemp.m_pEdge[i] = null;
		        pTemp.m_pVertix[i] = null;
	        }
	        pTemp.Next = null;
	        pLast = pTemp;
	        pNew = GetANewTriangleNote();
	        pLast.Next = pNew;
	        pLast = pNew;
	        if (!BuildTheStartTriangle(pVertixes, pNew, pBV)) 
                return pTemp;
	        pTemp.m_iStatus = 1;
	        pNew = pTemp.Next;
	        while (pNew != null) {
		        if (pNew.m_iStatus != 0) {


			        for (i = 0; i < 3; ++i) {
				        if (pNew.m_pEdge[i] == null) {
					        // Edge i joins vertex i to vertex j = (i+1)%3, and k is the third
					        // vertex; e.g. i 2 gives j 0 and k 1. The new triangle takes the edge
					        // reversed as its vertices 0 and 1, so its edge 0 is the shared edge
					        // and points back to pNew, and its third vertex must lie on the far
					        // side from vertex k.
					        j = (i + 1) % 3;
					        k = i - 1;
					        if (k == -1) k = 2;
					        pNew1 = GetANewTriangleNote();
					        pNew1.m_pVertix[0] = pNew.m_pVertix[j];
					        pNew1.m_pVertix[1] = pNew.m_pVertix[i];
					        pNew1.m_pEdge[0] = pNew;
					        if (SelectTheThirdVertix(pTemp, pVertixes, pNew.m_pVertix[k], pNew1, pBV)) {
						        pTemp.m_iStatus = pTemp.m_iStatus + 1;
						        pNew1.m_iStatus = 1;
						        pNew.m_pEdge[i] = pNew1;
						        pLast.Next = pNew1;
						        pLast = pNew1;
					        } else {
                                // A failed attempt leaves pNew.m_pEdge[i] null, and that edge is
                                // not retried, since the loop never goes back to pNew.
                                pNew1.Dispose();
						        pNew1 =null;
					        }
				        }
			        }
		        }
		        pNew = pNew.Next;
	        }
	        return pTemp;
        }
        /// <summary>
        /// Makes a fresh unlinked node with status 0; it relies on the TTriangle constructor to
        /// allocate m_pEdge and m_pVertix with three slots.
        /// </summary>
        public TTriangle GetANewTriangleNote() {
	        int i;
	        TTriangle pNew =new TTriangle();

	        pNew.m_iStatus = 0;
	        for (i = 0; i < 3; ++i) {
		        pNew.m_pEdge[i] = null;
		        pNew.m_pVertix[i] = null;
	        }
	        pNew.Next = null;
	        return pNew;

        }

        /// <summary>
        /// Picks the first edge, then the third vertex with no existing net. The first two vertices
        /// whose no is not 0 fill slots 0 and 1. Without a border, slot 1 is replaced by the
        /// nearest usable vertex more than 0.02 from slot 0, searching only after the second one;
        /// if none qualifies, the build fails. With a border, the first two usable vertices form
        /// the edge as they are.
        /// </summary>
        public bool BuildTheStartTriangle(TVertix pVertixes,TTriangle pNewTriangle,TVertix pBorderVertixes){
        double MinDistance;
	        double distance;
	        TVertix pV;
	        int i;
            if (pVertixes == null) return false;


	        i = 0;

	        pV = pVertixes.Next;
	        while (pV != null) {
                if (pV.no != 0) {
                    pNewTriangle.m_pVertix[i] = pV;
                    i = i + 1;
                }
		        if (i == 2) {break;}
		        pV =pV.Next;
	        }


	        // Fewer than two usable vertices leave pV null.
	        if (pV == null) return false;
	        if (pNewTriangle.m_pVertix[0] == null) return false;
	        if (pBorderVertixes == null) {
		        pNewTriangle.m_pVertix[1] =null;
		        MinDistance = 9.9999999E7;

		        pV = pV.Next;
		        while (pV != null) {
			        if (pV.no != 0) {
				        distance = DS(pNewTriangle.m_pVertix[0].x, pNewTriangle.m_pVertix[0].y,0, pV.x, pV.y,0);
				        if (distance < MinDistance && distance > 0.02 ) {
                            pNewTriangle.m_pVertix[1] = pV;
					        MinDistance = distance;
				        }
			        }
			        pV =pV.Next;
		        }
	        }
	        if (pNewTriangle.m_pVertix[1] ==null) return false;
	        pNewTriangle.m_pVertix[2] =null;
	        // pV3 is null here, so the side test accepts either side, and the null net lets the
	        // crossing and shared-edge checks pass.
	        return SelectTheThirdVertix(null, pVertixes, null, pNewTriangle, pBorderVertixes);



        }

        /// <summary>
        /// Chooses the third vertex for pNewTriangle, whose slots 0 and 1 already hold the edge,
        /// trying every usable vertex other than those two and pV3. A candidate must keep both new
        /// edges clear of existing triangle edges and of the border, and lie on the other side of
        /// the edge from pV3. It must also pass CanBeATriangleEdge for both new edges, which raises
        /// m_iStatus when TheNewEdgeIsAnOldTriangleEdge returns 1. Among the candidates left, the
        /// largest TriangleAngle at the candidate wins, with 1E-3 as the floor. On success,
        /// pNewTriangle gets the winner's vertices and edge links and status 1.
        /// </summary>
        public bool SelectTheThirdVertix(TTriangle pTriangleNet,TVertix pVertixes,TVertix pV3,TTriangle pNewTriangle ,TVertix pBorderVertixes){
            int j;
	        double MinAngle;
	        double angle;
	        TVertix pV;
	        TVertix pVSelected;
	        TTriangle pSelectedTemp;
	        TTriangle pV1S;

	        pSelectedTemp = new TTriangle();
	        MinAngle = 1E-3;
	        pVSelected =null;

	        pV = pVertixes.Next;
	        while (pV != null) {
		        if (pV.no != 0) {

			        // Status and edge links 1 and 2 are cleared for each candidate, because the
			        // checks below may set them for that candidate alone.
			        pNewTriangle.m_iStatus = 0;

			        pNewTriangle.m_pEdge[1] = null;
			        pNewTriangle.m_pEdge[2] = null;
			        pNewTriangle.m_pVertix[2] = pV;

			        // The && chain stops at the first failure, so CanBeATriangleEdge for edge 2
			        // runs only if edge 1 passed; a status of 2 below therefore means both calls
			        // went through case 1.
			        if ((pV != pNewTriangle.m_pVertix[0] && pV != pNewTriangle.m_pVertix[1] && pV != pV3)
				        && DoNotShareAnyVertixAndDoNotCrossAnyEdge(pTriangleNet, pNewTriangle, 1)
				        && DoNotShareAnyVertixAndDoNotCrossAnyEdge(pTriangleNet, pNewTriangle, 2)
				        && IfDoNotCrossWithBorder(pBorderVertixes, pV ,pNewTriangle.m_pVertix[0])
				        && IfDoNotCrossWithBorder(pBorderVertixes, pV , pNewTriangle.m_pVertix[1])
				        && IfVertixesAtDifferentEdgeside(pNewTriangle.m_pVertix[0] , pNewTriangle.m_pVertix[1] , pV3 , pV)
				        && CanBeATriangleEdge(pTriangleNet , pNewTriangle , 1)
				        && CanBeATriangleEdge(pTriangleNet , pNewTriangle , 2)) {

				        angle = TriangleAngle( pNewTriangle.m_pVertix[0].x - pV.x , pNewTriangle.m_pVertix[0].y - pV.y , pNewTriangle.m_pVertix[1].x - pV.x , pNewTriangle.m_pVertix[1].y - pV.y );
				        // Such a candidate is taken at once and keeps the edge links set for it.
				        if (angle > 0.001 && pNewTriangle.m_iStatus == 2) {
					        pVSelected = pV;
					        for (j = 0; j < 3; ++j) {
						        pSelectedTemp.m_pVertix[j] = pNewTriangle.m_pVertix[j];
						        pSelectedTemp.m_pEdge[j] = pNewTriangle.m_pEdge[j];
					        }
					        break;
				        }

				        // After an ordinary comparison the status is cleared, and a winner's links
				        // are copied out and then cleared, so the next candidate starts clean.
				        pNewTriangle.m_iStatus = 0;
				        if (angle > MinAngle) {
					        MinAngle = angle;
					        pVSelected = pV;
					        for (j = 0; j < 3; ++j) {
						        pSelectedTemp.m_pVertix[j] = pNewTriangle.m_pVertix[j];
						        pSelectedTemp.m_pEdge[j] = pNewTriangle.m_pEdge[j];
					        }
					        pNewTriangle.m_pEdge[1] = null;
					        pNewTriangle.m_pEdge[2] = null;
				        }
			        }
		        }
		        pV =pV.Next;
	        }

	        //clear the links of the pTriangleNet to the new triangle that pSelectedTemp does not keep
	        if (pTriangleNet != null) {
                                                                                       
		        pV1S = pTriangleNet.Next;
		        while (pV1S != null) {
			        if (pV1S.m_iStatus != 0) {
				        for (j = 0; j < 3; ++j)
					        if (pV1S.m_pEdge[j] == pNewTriangle)
						        if (!(pSelectedTemp.m_pEdge[1] == pV1S || pSelectedTemp.m_pEdge[2] == pV1S))
						         pV1S.m_pEdge[j] =null;
			        }
			        pV1S =pV1S.Next;
		        }
	        }
	        //copy pSelectedTemp to pNewTriangle
	        if (pVSelected == null) return false;

	        pNewTriangle.m_iStatus = 1;
	        for (j = 0; j < 3; ++j) {
		        pNewTriangle.m_pVertix[j] = pSelectedTemp.m_pVertix[j];
		        pNewTriangle.m_pEdge[j] = pSelectedTemp.m_pEdge[j];
	        }


	        return true;



        }
        /// <summary>
        /// Returns true when segment A–B crosses no border segment at an inner point. Border
        /// segments run between consecutive vertices and start only at a vertex whose no is 1, so
        /// none joins a ring's closing vertex to the next ring. Both intersection parameters must
        /// lie strictly between about 0 and 1, so meeting at an end point does not count. A
        /// zero-length A–B returns false.
        /// </summary>
        public bool IfDoNotCrossWithBorder(TVertix pBorderVertixes,TVertix VertixA,TVertix VertixB){
            TVertix pV;
	        TStraightLineCCFC tStraightLine1 = new TStraightLineCCFC();
	        TStraightLineCCFC tStraightLine2 = new TStraightLineCCFC();
	        THLineData aHLine= new THLineData();
            if (pBorderVertixes == null) return true;
	        if (!GenerateAStraightLineCCFC(VertixA.x, VertixA.y, VertixB.x, VertixB.y, tStraightLine1)) return false;

	        pV = pBorderVertixes.Next;
	        // Relies on the border having at least one vertex after its header;
	        // BuildSUBTriangleNet passes null instead of an empty border.
	        TVertix pVtemp=pV.Next;
            while (pVtemp !=null) {
		        if (pV.no == 1) {
			        if (GenerateAStraightLineCCFC(pV.x, pV.y,pVtemp.x, pVtemp.y, tStraightLine2))
				        if (GetCrossPointofTwoStraightLineCCFC(aHLine,tStraightLine1, tStraightLine2)) 
					        if (aHLine.x2 > 0.0000001 && aHLine.x2 < 9.999999E-1 && aHLine.y2 > 0.0000001 && aHLine.y2 < 9.999999E-1)
						        return false;
		        }
		        pV = pVtemp;
                pVtemp = pVtemp.Next;
	        }

	        return true;
        }
        /// <summary>
        /// Each line is P = a + t·b. Solves line1(t) = line2(s), storing t in x2, s in y2 and the
        /// point in x1, y1; near-parallel lines, with a cross product below 1e-6, return false.
        /// E.g. (0,0)→(2,0) against (1,-1)→(1,1): temp is -4, s and t are both 0.5, and the point
        /// is (1,0).
        /// </summary>
        public  bool GetCrossPointofTwoStraightLineCCFC(THLineData CrossPoint,TStraightLineCCFC StraightLine1,TStraightLineCCFC StraightLine2){
        double temp;
	        temp = StraightLine2.bx * StraightLine1.by  -  StraightLine1.bx * StraightLine2.by;
	        if (Math.Abs(temp) < 0.000001) return false;

	        CrossPoint.y2 = ((StraightLine2.ay - StraightLine1.ay) * StraightLine1.bx + (StraightLine1.ax - StraightLine2.ax) * StraightLine1.by) / temp;
	        // With bx near zero, t is found from the y equation instead, which avoids dividing by
	        // a tiny bx.
	        if (StraightLine1.bxIsZero) {
		        if (StraightLine1.byIsZero) return false; 
		        CrossPoint.x2 = (StraightLine2.ay - StraightLine1.ay + StraightLine2.by * CrossPoint.y2) / StraightLine1.by;
	        } else
		        CrossPoint.x2 = (StraightLine2.ax - StraightLine1.ax + StraightLine2.bx * CrossPoint.y2) / StraightLine1.bx;
	        CrossPoint.x1 = StraightLine1.ax + StraightLine1.bx * CrossPoint.x2;
	        CrossPoint.y1 = StraightLine1.ay + StraightLine1.by * CrossPoint.x2;
	        return true;
        }
        /// <summary>
        /// Stores start point a and direction b = end − start, so t 0 and t 1 are the end points;
        /// fails when both direction components are below 1e-6.
        /// </summary>
        public  bool GenerateAStraightLineCCFC(double x1, double y1,double x2, double y2,TStraightLineCCFC StraightLine){
            StraightLine.ax = x1;
	        StraightLine.bx = x2 - x1;
	        StraightLine.bxIsZero = false;
            if (Math.Abs(StraightLine.bx) < 0.000001) StraightLine.bxIsZero = true;
	        StraightLine.ay = y1;
	        StraightLine.by = y2 - y1;
	        StraightLine.byIsZero = false;
            if (Math.Abs(StraightLine.by) < 0.000001) StraightLine.byIsZero = true;
	        if (StraightLine.bxIsZero && StraightLine.byIsZero)
		        return false;
	        return true;
       }
        /// <summary>
        /// Returns true when pNewVertix lies strictly on the other side of the edge line from
        /// pVertix3. Each point's signed offset from the line is taken vertically, or horizontally
        /// for a vertical line, and the product must be negative; a product below 1e-6 in size
        /// counts as on the line and fails. E.g. edge (0,0)–(2,0), pVertix3 (1,1) and new vertex
        /// (1,-1) give 1 × -1 = -1, so true.
        /// </summary>
        public  bool IfVertixesAtDifferentEdgeside(TVertix pEdgeVertix1,TVertix pEdgeVertix2,TVertix pVertix3,TVertix pNewVertix){
	       TStraightLine StraightLine = new TStraightLine();
	        double Vertix, NewVertix;

	        if (pVertix3 == null) return true;
            if (!GenerateAStraightLine(pEdgeVertix1.x, pEdgeVertix1.y, pEdgeVertix2.x, pEdgeVertix2.y, StraightLine)) return false;
	        if (StraightLine.KisTooLarge) {
		        Vertix = pVertix3.x - StraightLine.b;
		        NewVertix =pNewVertix.x - StraightLine.b;
	        }else {
		        Vertix = pVertix3.y - (StraightLine.k * pVertix3.x + StraightLine.b);
		        NewVertix = pNewVertix.y - (StraightLine.k * pNewVertix.x + StraightLine.b);
	        }
	        if (Math.Abs(Vertix * NewVertix) < 0.000001) return false;
	        if (Vertix * NewVertix > 0) return false;
	        return true;
        }
        /// <summary>
        /// Fits y = k·x + b, or x = b with KisTooLarge for a vertical edge; a horizontal edge gets
        /// k 0 and b the mean y. Fails when both points coincide within 1e-6.
        /// </summary>
        public  bool GenerateAStraightLine(double x1, double y1,double x2, double y2,TStraightLine StraightLine){
	        double dx,dy;

	        dx = x2 - x1;
	        dy = y2 - y1;
	        if (Math.Abs(dx) < 0.000001) {
                if (Math.Abs(dy) < 0.000001) return false;
                StraightLine.k = 0.0;
                StraightLine.b = (x1 + x2) / 2.0;
                StraightLine.KisTooLarge = true;
            } else if (Math.Abs(dy) < 0.000001) {
                StraightLine.k = 0.0;
                StraightLine.b = (y1 + y2) / 2.0;
                StraightLine.KisTooLarge = false;
            }else {
                StraightLine.k = dy / dx;
                StraightLine.b = y1 - StraightLine.k * x1;
                StraightLine.KisTooLarge = false;
            }
	        return true;
        }
        /// <summary>
        /// Accepts unless TheNewEdgeIsAnOldTriangleEdge returns 0; a result of 1 also raises
        /// pNewTriangle.m_iStatus, which SelectTheThirdVertix reads. With no net yet, every edge is
        /// accepted.
        /// </summary>
        public bool CanBeATriangleEdge(TTriangle pTriangleNet,TTriangle pNewTriangle,int iEdge){
            if (pTriangleNet == null) return true;
	        switch (TheNewEdgeIsAnOldTriangleEdge(pTriangleNet, pNewTriangle, iEdge)) {
            case 0:
                return false;
            case -1:
                break;
            case 1:
                pNewTriangle.m_iStatus++;
                return true;
            default:
                break;
            }
	
            return true;
        }

        /// <summary>
        /// Tests the new edge from vertex iEdge to vertex (iEdge+1)%3 against every edge of every
        /// active triangle in the net. It fails on a crossing strictly inside both segments, with
        /// parameters between 1e-8 and 1−1e-8. Edges meeting at a shared end point give parameters
        /// at 0 or 1 and pass, and parallel edges pass because no crossing point is computed.
        /// </summary>
        public  bool DoNotShareAnyVertixAndDoNotCrossAnyEdge(TTriangle pTriangleNet,TTriangle pNewTriangle,int iEdge){
	        TTriangle pV;
            int i;
            int j;
	        TVertix pVertixA;
	        TVertix pVertixB;
	        TStraightLineCCFC NewEdge = new TStraightLineCCFC(); 
	        TStraightLineCCFC OldEdge= new TStraightLineCCFC();
	        THLineData aHLine = new THLineData();

	        if (pTriangleNet == null) {
		        return true;
	        }

            i = iEdge + 1;
            if (i == 3) i = 0;
	        pVertixA = pNewTriangle.m_pVertix[iEdge];
	        pVertixB = pNewTriangle.m_pVertix[i];
	        if (!GenerateAStraightLineCCFC(pVertixA.x, pVertixA.y, pVertixB.x, pVertixB.y, NewEdge)) return false;

	        pV = pTriangleNet.Next;

	        for (; pV != null; pV = pV.Next) {
		        if (pV.m_iStatus != 0) {
			        for (i = 0; i < 3; ++i) {
				          j = i + 1;
				          if (j == 3) j = 0;
				          if (GenerateAStraightLineCCFC(pV.m_pVertix[i].x, pV.m_pVertix[i].y, pV.m_pVertix[j].x, pV.m_pVertix[j].y, OldEdge)) 
					          if( GetCrossPointofTwoStraightLineCCFC(aHLine, NewEdge, OldEdge)) 
						          if (aHLine.x2 > 0.00000001 && aHLine.x2 < 0.99999999 && aHLine.y2 > 0.00000001 && aHLine.y2 < 0.99999999) {
							          return false;
						          }
			        }
		        }
	        }
            return true;

        }
   

    }

}
