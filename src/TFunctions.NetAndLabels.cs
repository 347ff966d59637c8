/*
 * Builds and prunes linked-list triangle networks over a building's outline and its settlement
 * points, tests points against those networks, derives a building's rotation from its longest
 * outline segment, and draws point marks, value labels, the building name and a map scale either
 * to a canvas or to DXF text. Each network is a head node whose Next starts a singly linked list;
 * a removed triangle stays in the list with m_iStatus set to 0, so every scan skips status-0
 * nodes. Label placement tests candidate boxes against the building network, so that network
 * should be pruned before labels are drawn. The methods share the instance fields m_pen, m_font,
 * m_fontSize, m_fx/m_fy and m_p1/m_p2, and LineTo depends on the position left by MoveTo or the
 * previous LineTo.
 */
using System;
using System.Drawing;

namespace Settlement10x
{
    partial class TFunctions
    {
        #region 三角网构建
        /// <summary>
        /// Links the new triangle's edge iEdge (vertex iEdge to vertex iEdge+1, wrapping 2 to 0) to
        /// the first active triangle in the net that has the same two vertex objects on one of its
        /// edges. Returns 1 when that matching edge had no neighbour and both sides were linked, 0
        /// when it already had a neighbour, and -1 when no active triangle shares the edge.
        /// </summary>
        public int TheNewEdgeIsAnOldTriangleEdge(TTriangle pTriangleNet, TTriangle pNewTriangle, int iEdge)
        {
            int j;
            int iEdge1;
            TTriangle pTriangle;
            TVertix A, B;

            // Edge indices wrap so that edge 2 runs from vertex 2 back to vertex 0.
            iEdge1 = iEdge + 1;
            if (iEdge1 == 3) iEdge1 = 0;

            A = pNewTriangle.m_pVertix[iEdge];
            B = pNewTriangle.m_pVertix[iEdge1];

            pTriangle = pTriangleNet.Next;
            while (pTriangle != null)
            {
                if (pTriangle.m_iStatus != 0)
                {
                    iEdge1 = 0;
                    while (iEdge1 < 3)
                    {
                        j = iEdge1 + 1;
                        if (j == 3) j = 0;

                        // Vertices are compared by reference, in either direction, because a
                        // neighbour lists the shared edge in the opposite winding.
                        if ((pTriangle.m_pVertix[iEdge1] == A && pTriangle.m_pVertix[j] == B) ||
                            (pTriangle.m_pVertix[j] == A && pTriangle.m_pVertix[iEdge1] == B))
                        {
                            if (pTriangle.m_pEdge[iEdge1] == null)
                            {
                                // Neighbour links are set on both triangles so that either one can
                                // later find the other.
                                pNewTriangle.m_pEdge[iEdge] = pTriangle;
                                pTriangle.m_pEdge[iEdge1] = pNewTriangle;

                                return 1;
                            }
                            else
                            {
                                // Only the first matching edge is examined; an edge that already
                                // has a neighbour is not linked a second time.
                                return 0;
                            }
                        }
                        iEdge1++;
                    }
                }

                pTriangle = pTriangle.Next;
            }

            return -1;
        }

        /// <summary>
        /// Returns the angle in radians between the vectors (x1,y1) and (x2,y2), taken from the
        /// arccosine of their normalised dot product. For example, (1,0) and (0,1) give a dot of 0
        /// and an angle of about 1.5708. A zero result also stands for a degenerate or nearly
        /// collinear pair.
        /// </summary>
        public double TriangleAngle(double x1, double y1, double x2, double y2)
        {
            double dd;
            double L1, L2;

            L1 = Math.Sqrt(x1 * x1 + y1 * y1);
            L2 = Math.Sqrt(x2 * x2 + y2 * y2);

            // The threshold 10e-8 equals 1e-7, so vectors whose lengths multiply below that give 0
            // and no division by zero occurs.
            if (L1 * L2 < 10e-8) return 0;

            dd = (x1 * x2 + y1 * y2) / (L1 * L2);

            // Rounding can push the cosine slightly past ±1, where Math.Acos returns NaN, so it is
            // pulled just inside the range.
            if (Math.Abs(dd) > 1.0) {
                if (dd > 0) dd = 0.9999999999;
                else dd = -0.9999999999;
            }
            dd = Math.Acos(dd);

            // Angles within 0.045 radians of 0 or of π count as straight and are reported as 0.
            if (Math.Abs(dd) < 0.045) return 0;
            if (Math.Abs(dd - Math.PI) < 0.045) return 0;

            return dd;
        }
        /// <summary>
        /// Calls the pruning pass until it reports that nothing was removed. Because that pass
        /// already loops until stable, the second call normally returns false.
        /// </summary>
        public void DealwithTriangleNetOfBuilding(TMapOfBuilding pMapOfB)
        {
            bool bDeal;

            bDeal = true;
            while (bDeal)
            {
                bDeal = DeleteTheTriangleWithnullEdgeAndIsNotBorder(pMapOfB);
            }

        }
        /// <summary>
        /// Removes the first active triangle that has more than one linked edge lying on the
        /// building outline, then returns true. It returns false when no triangle qualifies.
        /// </summary>
        public bool DeleteTheTriangleWithEdgeButIsBorder(TMapOfBuilding pMapOfB)
        {

            TTriangle pTriangle;
            int i;

            bool DealwithTriangleNetBorder;
            int BorderEdge;

            DealwithTriangleNetBorder = true;

            // The flag is set to false before each pass and never set back to true, so this loop
            // scans the list once.
            while (DealwithTriangleNetBorder == true)
            {
                DealwithTriangleNetBorder = false;

                pTriangle = pMapOfB.pTriangleNetOfBuilding.Next;

                while (pTriangle != null)
                {
                    if (pTriangle.m_iStatus != 0)
                    {
                        BorderEdge = 0;
                        for (i = 0; i < 3; i++)
                        {
                            // Only edges with a neighbour are counted, and an edge counts when
                            // TheEdgeIsDoNotABorder returns false for it.
                            if (pTriangle.m_pEdge[i] != null)
                                if (TheEdgeIsDoNotABorder(pTriangle, i, pMapOfB) == false)
                                    BorderEdge++;
                        }

                        if (BorderEdge > 1)
                        {
                            ReMoveATriangle(pMapOfB.pTriangleNetOfBuilding, pTriangle);

                            return true;
                        }
                    }

                    pTriangle = pTriangle.Next;
                }
            }

            return DealwithTriangleNetBorder;
        }
        /// <summary>
        /// Repeatedly removes active triangles that have an open edge (no neighbour) which does not
        /// lie on the building outline, and stops after a full pass removes nothing. Removing a
        /// triangle clears its neighbours' links to it, which can give those neighbours open edges
        /// that a later pass removes. Returns true if at least one triangle was removed.
        /// </summary>
        public bool DeleteTheTriangleWithnullEdgeAndIsNotBorder(TMapOfBuilding pMapOfB)
        {

            TTriangle pTriangle;
            int i;
            bool DealwithTriangleNetBorder;
            bool bDealed = false;

            DealwithTriangleNetBorder = true;

            while (DealwithTriangleNetBorder == true)
            {
                DealwithTriangleNetBorder = false;

                pTriangle = pMapOfB.pTriangleNetOfBuilding.Next;

                while (pTriangle != null)
                {
                    if (pTriangle.m_iStatus != 0)
                    {
                        for (i = 0; i < 3; i++)
                        {
                            if (pTriangle.m_pEdge[i] == null)
                                if (TheEdgeIsDoNotABorder(pTriangle, i, pMapOfB) == true)
                                {
                                    // A triangle is removed at most once per pass; the break skips
                                    // its remaining edges.
                                    ReMoveATriangle(pMapOfB.pTriangleNetOfBuilding, pTriangle);
                                    DealwithTriangleNetBorder = true;
                                    bDealed = true;
                                    break;
                                }
                        }
                    }

                    // Removal only marks the node, so the list links stay intact and the walk can
                    // continue from the removed triangle.
                    pTriangle = pTriangle.Next;
                }
            }

            return bDealed;
        }
        /// <summary>
        /// Deactivates a triangle and clears every link that points back to it from active
        /// triangles, so those neighbours see an open edge.
        /// </summary>
        public void ReMoveATriangle(TTriangle pTriangleNet, TTriangle pTriangle)
        {

            int i;

            pTriangle.m_iStatus = 0;

            // The head node's m_iStatus is decremented once per call and works as a count kept on
            // the list head.
            pTriangleNet.m_iStatus = pTriangleNet.m_iStatus - 1;

            // The whole net is rescanned once for each linked edge of the removed triangle. Repeat
            // scans find nothing more to clear, so the result matches a single scan.
            for (i = 0; i < 3; i++)
            {
                if (pTriangle.m_pEdge[i] != null)
                {
                    int j;
                    TTriangle pTriangle2;

                    pTriangle2 = pTriangleNet.Next;

                    while (pTriangle2 != null)
                    {
                        if (pTriangle2.m_iStatus != 0)
                        {
                            for (j = 0; j < 3; j++)
                            {
                                if (pTriangle2.m_pEdge[j] == pTriangle)
                                {
                                    pTriangle2.m_pEdge[j] = null;
                                }
                            }
                        }

                        pTriangle2 = pTriangle2.Next;
                    }

                }
            }
        }

        /// <summary>
        /// Returns false when edge iEdge of the triangle runs along the building outline, and true
        /// otherwise. Both vertices must be the same objects as vertices of pBorderOfBuilding. They
        /// are adjacent in that list, or they are the first and last vertex of a run that is closed
        /// by a following vertex with no equal to 0 lying at the run's start.
        /// </summary>
        public bool TheEdgeIsDoNotABorder(TTriangle pTriangle, int iEdge, TMapOfBuilding pMapOfB)
        {
            int i, j;
            TVertix pOutLine;

            TVertix[] A = new TVertix[2];

            i = iEdge + 1;
            if (i == 3) i = 0;


            A[0] = A[1] = null;

            j = 0;
            pOutLine = pMapOfB.pBorderOfBuilding.Next;

            // A[0] receives whichever of the two vertices comes first in the outline list, so A[0]
            // always precedes A[1].
            while (pOutLine != null)
            {
                if (pOutLine == pTriangle.m_pVertix[iEdge])
                {
                    A[j] = pTriangle.m_pVertix[iEdge];
                    j++;
                }
                else
                if (pOutLine == pTriangle.m_pVertix[i])
                {
                    A[j] = pTriangle.m_pVertix[i];
                    j++;
                }
                if (j == 2)
                {
                    break;
                }

                pOutLine = pOutLine.Next;
            }

            // If either vertex is not an outline vertex, the edge cannot lie on the outline.
            if (A[0] == null || A[1] == null) return true;

            // Consecutive outline vertices form an outline segment.
            if (A[0].Next == A[1]) return false;

            // Walking from A[0] up to A[1] and meeting a vertex whose no is 0, including A[0]
            // itself, means the two vertices lie in different runs.
            pOutLine = A[0];

            while (pOutLine != A[1])
            {
                if (pOutLine.no == 0) return true;

                pOutLine = pOutLine.Next;
            }

            // With nothing after A[1], the closing segment back to A[0] cannot be confirmed.
            if (A[1].Next == null) return true;

            // Example: with the list v1, v2, v3, v4, c, where c has no 0 and sits at v1's
            // position, the edge v4–v1 passes the walk, and DS from c to v1 is below 0.01, so the
            // edge counts as the closing outline segment.
            if (A[1].Next.no==0)
            if (DS(A[1].Next.x, A[1].Next.y, 0, A[0].x, A[0].y, 0) < 0.01)
            return false;

            return true;
        }

        /// <summary>
        /// Removes each active settlement-point triangle that has a corner whose probe point lies
        /// outside the building network. The probe point is the midpoint of two points that sit one
        /// tenth of the way from the corner along its two edges.
        /// </summary>
        public void DralwithTheTrangleNetOfSettlementPoints(TMapOfBuilding pMapOfB)
        {
            int i;
            int j;
            int k;

            double[] pD = new double[3];

            double ax, ay;
            double bx, by;

            TTriangle pTriangle;

            pTriangle = pMapOfB.pTriangleNetOfSettlementPoints.Next;

            while (pTriangle != null)
            {
                if (pTriangle.m_iStatus != 0)
                {
                    //Set the divisor for each of the three edges
                    for (i = 0; i < 3; i++)
                    {
                        j = i + 1;
                        if (j == 3) j = 0;
                        // Dividing each edge offset by pD[] moves one tenth of the way along that
                        // edge, whatever its length.
                        pD[i] = 10;
                    }

                    // Example: for corner i at (0,0), k at (10,0) and j at (0,10), a is (1,0), b
                    // is (0,1), and the probe point is (0.5,0.5), just inside the corner.
                    for (i = 0; i < 3; i++)
                    {
                        k = i - 1;
                        if (k == -1) k = 2;
                        j = i + 1;
                        if (j == 3) j = 0;

                        ax = (pTriangle.m_pVertix[k].x - pTriangle.m_pVertix[i].x) / pD[k] + pTriangle.m_pVertix[i].x;
                        ay = (pTriangle.m_pVertix[k].y - pTriangle.m_pVertix[i].y) / pD[k] + pTriangle.m_pVertix[i].y;
                        bx = (pTriangle.m_pVertix[j].x - pTriangle.m_pVertix[i].x) / pD[i] + pTriangle.m_pVertix[i].x;
                        by = (pTriangle.m_pVertix[j].y - pTriangle.m_pVertix[i].y) / pD[i] + pTriangle.m_pVertix[i].y;

                        bx = (bx + ax) * 0.5;
                        by = (by + ay) * 0.5;

                        // The inside test uses odd-count mode (iKey 1). The first failing corner
                        // removes the triangle, and its remaining corners are not tested.
                        if (IfPointInTheTriangleNet(pMapOfB.pTriangleNetOfBuilding, bx, by, 1) == false)
                        {
                            ReMoveATriangle(pMapOfB.pTriangleNetOfSettlementPoints, pTriangle);
                            break;
                        }

                    }
                }

                pTriangle = pTriangle.Next;
            }
        }
        /// <summary>
        /// Tests whether (x,y) falls in active triangles of the net and returns false for a null
        /// net. When iKey is 0, it returns true as soon as any triangle contains the point.
        /// Otherwise it counts all containing triangles and returns true only when the count is
        /// odd, so a point reported by two triangles gives false.
        /// </summary>
        public bool IfPointInTheTriangleNet(TTriangle pTriangleNet, double x, double y, int iKey)
        {
            TTriangle pTriangle;

            int iCount;

            if (pTriangleNet == null) return false;

            iCount = 0;

            pTriangle = pTriangleNet.Next;

            while (pTriangle != null)
            {
                if (pTriangle.m_iStatus != 0)
                {
                    if (IfPointInTheTriangle(pTriangle, x, y))
                    {
                        if (iKey == 0)
                        {
                            return true;
                        }

                        iCount++;
                    }
                }
                pTriangle = pTriangle.Next;
            }

            if (iKey == 0)
            {
                return false;
            }


            // Example: a count of 1 gives true, and a count of 0 or 2 gives false.
            return (iCount % 2) == 1;
        }


        /// <summary>
        /// Returns false as soon as IfVertixesAtDifferentEdgeside reports true for any edge i–j
        /// when passed that edge's endpoints, the opposite vertex k and the test point. Otherwise
        /// it returns true. A temporary vertex carries the point's coordinates because that helper
        /// takes vertices.
        /// </summary>
        public bool IfPointInTheTriangle(TTriangle pTriangle, double x, double y)
        {
            int i, j, k;

            TVertix P = new TVertix();

            P.x = x;
            P.y = y;

            for (i = 0; i < 3; i++)
            {
                j = i + 1;
                if (j == 3) j = 0;
                k = i - 1;
                if (k == -1) k = 2;

                if (IfVertixesAtDifferentEdgeside(pTriangle.m_pVertix[i], pTriangle.m_pVertix[j], pTriangle.m_pVertix[k], P))
                {
                    return false;
                }
            }


            return true;
        }

        /// <summary>
        /// Sets a building's rotation angle (degrees) and origin from the segment with the largest
        /// DS value between consecutive outline points. The outline may hold several runs, and each
        /// run ends when a point comes back within 0.02 (by DS) of the run's start. The three
        /// rotation fields are reset first, so they stay 0 when the outline is empty or the longest
        /// segment is shorter than 0.01 on both axes.
        /// </summary>
        public void CalculatRotationAngleAndX0Y0OfBuilding(Building pBuilding)
        {
            pBuilding.ThisData.RotationAngle = 0;
            pBuilding.ThisData.RotationX0 = 0;
            pBuilding.ThisData.RotationY0 = 0;

            double x1, y1, x2, y2, x3, y3, x0, y0, xy, AA;

            TOutLines pOutLine;

            pOutLine = pBuilding.ONext;
            if (pOutLine == null)
                return;


            // (x1,y1) is the current run's start, (x0,y0) is the previous point, and
            // (x2,y2)–(x3,y3) holds the best segment found so far.
            x1 = pOutLine.ThisData.x;
            y1 = pOutLine.ThisData.y;

            x2 = pOutLine.ThisData.x;
            y2 = pOutLine.ThisData.y;

            x3 = pOutLine.ThisData.x;
            y3 = pOutLine.ThisData.y;

            x0 = pOutLine.ThisData.x;
            y0 = pOutLine.ThisData.y;

            xy = 0;

            pOutLine = pOutLine.Next;
            while (pOutLine != null)
            {
                // A point away from the run's start is an ordinary vertex, so the segment from the
                // previous point to it is measured.
                if (DS(pOutLine.ThisData.x, pOutLine.ThisData.y, 0, x1, y1, 0) > 0.02)
                {
                    AA = DS(x0, y0, 0, pOutLine.ThisData.x, pOutLine.ThisData.y, 0);
                    if (AA > xy)
                    {
                        xy = AA;
                        x2 = x0;
                        y2 = y0;
                        x3 = pOutLine.ThisData.x;
                        y3 = pOutLine.ThisData.y;
                    }

                    x0 = pOutLine.ThisData.x;
                    y0 = pOutLine.ThisData.y;
                }
                else
                {
                    // A point back at the start closes the run, so the point after it begins a new
                    // run. The segment that closes a run is not measured.
                    if (pOutLine.Next != null)
                    {
                        pOutLine = pOutLine.Next;
                        x1 = pOutLine.ThisData.x;
                        y1 = pOutLine.ThisData.y;
                        x0 = x1;
                        y0 = y1;
                    }
                }

                pOutLine = pOutLine.Next;
            }

            x0 = x3 - x2;
            y0 = y3 - y2;
            if (Math.Abs(x0) < 0.01 && Math.Abs(y0) < 0.01) return;

            // A mostly horizontal segment is turned to point in +x, and the endpoint with the
            // smaller x becomes the origin.
            if (Math.Abs(x0) > Math.Abs(y0))
            {
                if (x0 > 0)
                {
                    pBuilding.ThisData.RotationX0 = x2;
                    pBuilding.ThisData.RotationY0 = y2;
                }
                else
                {
                    x0 = -x0;
                    y0 = -y0;
                    pBuilding.ThisData.RotationX0 = x3;
                    pBuilding.ThisData.RotationY0 = y3;

                }
                // Example: a segment from (0,0) to (10,5) gives atan(0.5), or 26.57 degrees, with
                // the origin at (0,0). The result always lies between -45 and 45 degrees.
                AA = Math.Atan(y0 / x0);
                AA = AA * 180.0 / Math.PI;
                pBuilding.ThisData.RotationAngle = AA;
                pBuilding.ThisData.HaveRotationAngleAndX0Y0 = true;
            }
            else
            {
                // A mostly vertical segment is turned to point in +y, and the lower endpoint
                // becomes the origin.
                if (y0 > 0)
                {
                    pBuilding.ThisData.RotationX0 = x2;
                    pBuilding.ThisData.RotationY0 = y2;
                }
                else
                {
                    x0 = -x0;
                    y0 = -y0;
                    pBuilding.ThisData.RotationX0 = x3;
                    pBuilding.ThisData.RotationY0 = y3;

                }
                // Example: a segment from (0,0) to (2,10) gives atan(0.2), or 11.31 degrees,
                // stored as -11.31. The result is the negative of the segment's angle from the y
                // axis.
                AA = Math.Atan(x0 / y0);
                AA = AA * 180.0 / Math.PI;
                pBuilding.ThisData.RotationAngle = -AA;
                pBuilding.ThisData.HaveRotationAngleAndX0Y0 = true;
            }
        }

        /// <summary>
        /// Copies the building's rotation flag, angle and origin to every layer in its NextLayers
        /// chain (followed through BNext), so it is only useful after the rotation has been
        /// calculated.
        /// </summary>
        public void SetRotationAngleAndX0Y0OfBuildingToLayer(Building pBuilding)
        {
            Building pLayer;

            pLayer = pBuilding.NextLayers;

            while (pLayer != null)
            {
                pLayer.ThisData.HaveRotationAngleAndX0Y0 = pBuilding.ThisData.HaveRotationAngleAndX0Y0;
                pLayer.ThisData.RotationAngle = pBuilding.ThisData.RotationAngle;
                pLayer.ThisData.RotationX0 = pBuilding.ThisData.RotationX0;
                pLayer.ThisData.RotationY0 = pBuilding.ThisData.RotationY0;

                pLayer = pLayer.BNext;
            }
        }

        /// <summary>
        /// With KisTooLarge, the line is taken as the vertical x = b and the distance is |x − b|.
        /// Otherwise it uses y = kx + b and the perpendicular distance |y − kx − b| / √(1 + k²).
        /// For example, k = 1, b = 0 and the point (0,2) give 2/√2 ≈ 1.414.
        /// </summary>
        public double DistanceFromPointToStraightLine(double x, double y, TStraightLine StraightLine)
        {

            double dd;

            if (StraightLine.KisTooLarge)
                dd = Math.Abs(x - StraightLine.b);
            else
                dd = Math.Abs((y - StraightLine.k * x - StraightLine.b) / Math.Sqrt(
                    1.0 + StraightLine.k * StraightLine.k));

            return dd;
        }

        /// <summary>
        /// Draws every settlement point's mark and its label block, which can hold the name, the
        /// sv[0] value with its unit and the sv[1] value with the speed unit, then draws the
        /// building name and a scale text at (fX0,fY0). ToCanvas chooses between the canvas and DXF
        /// text. When pPositionPoints is given, label offsets are looked up there by
        /// "building:point", and offsets not found are computed and added, so a later call reuses
        /// them. pTriangleNet is the network that label boxes are placed against.
        /// </summary>
        public void DrawingSettlementNameAndMarks(bool ToCanvas, TMapOfBuilding pMapOfB, TTriangle pTriangleNet, TVertix pPositionPoints)
        {

            int xx;
            int yy;

            int j;
            int dSize;
            int dtextW = 0;

            int DXFColor = 0;

            // The label font is created from configuration on every call and replaces m_font.
            m_font = new Font(FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cNoteFontName),
                   (float)pMapOfB.CurveMapCfg.ThisCfg.m_iNoteFontSize);

            // dSize is half the configured mark size in pixels and also sets the gap between the
            // mark and its label.
            dSize = (int)(pMapOfB.CurveMapCfg.ThisCfg.m_iPointsMarkSize / 2.0);

            string sLow, sHigh, sd;
            double dmarkx, dmarky;
            double dw, dh, dDotsize;

            bool hashh, hashv;

            TVertix pPoint;

            pPoint = pMapOfB.pSettlementPoints.Next;

            while (pPoint != null)
            {
                // Map coordinates become device pixels: x is shifted by fMinMapX, scaled and
                // offset by iInnerLeft, and y is measured up from iInnerBottom because screen y
                // grows downward.
                dmarkx = (pPoint.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
                dmarky = pMapOfB.iInnerBottom - (pPoint.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale;

                if (pMapOfB.CurveMapCfg.ThisCfg.m_bPointsMark)
                {
                    // Points whose no is 0 are marked in silver instead of the configured colour.
                    if (pPoint.no == 0) m_pen.Color = Color.Silver;
                    else m_pen.Color = pMapOfB.CurveMapCfg.ThisCfg.m_cPointsMarkColor;

                    // The DXF colour is only computed for DXF output; canvas drawing uses
                    // m_pen.Color.
                    if (ToCanvas == false)

                        DXFColor = GetDXFColor(m_pen.Color);

                    DrawPointsMark(ToCanvas, dmarkx, dmarky, dSize, DXFColor, pMapOfB, pPoint.VertixID);
                }
                hashh = hashv = false;

                // Value lines are only built for points whose no is nonzero; otherwise the text is
                // a single space.
                if (pPoint.no != 0 && pMapOfB.CurveMapCfg.ThisCfg.m_bPointsH)
                {
                    sLow = MyFloatToStr00(pPoint.sv[0], 1.0, pMapOfB.CurveMapCfg.ThisCfg.m_iHDot);
                    sHigh = sLow + charUnit[pMapOfB.CurveMapCfg.ThisCfg.m_iHUnit];
                    hashh = true;
                }
                else
                {
                    sHigh = " ";
                }

                if (pPoint.no != 0 && pMapOfB.CurveMapCfg.ThisCfg.m_bPointsSpeed)
                {
                    sLow = MyFloatToStr00(pPoint.sv[1], 1.0, pMapOfB.CurveMapCfg.ThisCfg.m_iSpeedDot);
                    sd = sLow + pMapOfB.cSpeedUnit;
                    hashv = true;
                }
                else
                {
                    sd = " ";
                }



                // Map types below 1 never show the value lines, whatever the configuration says.
                if (pMapOfB.iMapType < 1)
                    hashh = hashv = false;

                // xx becomes the widest shown line and yy the total height of the shown lines,
                // both in pixels.
                if (pMapOfB.CurveMapCfg.ThisCfg.m_bPointsName || pMapOfB.CurveMapCfg.ThisCfg.m_bPointsH || pMapOfB.CurveMapCfg.ThisCfg.m_bPointsSpeed)
                {
                    xx = 0; yy = 0;
                    if (pMapOfB.CurveMapCfg.ThisCfg.m_bPointsName)
                    {
                        m_fontSize = pMapOfB.Canvas.MeasureString(pPoint.Name, m_font);
                        j = (int)m_fontSize.Width; if (j > xx) xx = j; yy += (int)m_fontSize.Height;
                    }

                    if (pMapOfB.CurveMapCfg.ThisCfg.m_bPointsH && hashh)
                    {
                        m_fontSize = pMapOfB.Canvas.MeasureString(sHigh, m_font);
                        j = (int)m_fontSize.Width; if (j > xx) xx = j; yy += (int)m_fontSize.Height;
                    }

                    if (pMapOfB.CurveMapCfg.ThisCfg.m_bPointsSpeed && hashv)
                    {
                        m_fontSize = pMapOfB.Canvas.MeasureString(sd, m_font);
                        j = (int)m_fontSize.Width; if (j > xx) xx = j; yy += (int)m_fontSize.Height;
                    }

                    // The block size and the mark gap (dSize + 3 pixels) are converted back to map
                    // units for the placement tests.
                    dw = xx / pMapOfB.fMapScale;
                    dh = yy / pMapOfB.fMapScale;
                    dDotsize = (dSize + 3) / pMapOfB.fMapScale;

                    m_fx[0] = pPoint.x;
                    m_fy[0] = pPoint.y;

                    TVertix vp;
                    // Stored entries keep the offset in pixels in sv[0]/sv[1], the anchor point in
                    // x/y and the block size in iFromToDate.
                    if (pPositionPoints != null)
                    {
                        vp = GetSettlementNameAndMarks(pMapOfB, pPoint.Name, pPositionPoints);
                        if (vp == null)
                        {
                            TestThePosition(pMapOfB, pTriangleNet, dw, dh, dDotsize, !pMapOfB.CurveMapCfg.ThisCfg.m_bPositionOutOfBorder, m_fx, m_fy);
                            vp = new TVertix();
                            // The offset is stored in pixels, so it stays valid if fMapScale
                            // changes later.
                            vp.sv[0] = (m_fx[0] - pPoint.x) * pMapOfB.fMapScale;
                            vp.sv[1] = (m_fy[0] - pPoint.y) * pMapOfB.fMapScale;

                            vp.x = pPoint.x;
                            vp.y = pPoint.y;

                            vp.iFromToDate[0] = xx;
                            vp.iFromToDate[1] = yy;

                            vp.Name = FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName) + ":" + pPoint.Name;

                            // The new entry goes right after the list head.
                            vp.Next = pPositionPoints.Next;
                            pPositionPoints.Next = vp;
                        }
                        else
                        {
                            // A stored entry's offset is applied to the stored anchor (vp.x,
                            // vp.y), not to the current point's coordinates.
                            m_fx[0] = vp.sv[0] / pMapOfB.fMapScale + vp.x;
                            m_fy[0] = vp.sv[1] / pMapOfB.fMapScale + vp.y;
                        }
                    }
                    else
                    {
                        TestThePosition(pMapOfB, pTriangleNet, dw, dh, dDotsize, !pMapOfB.CurveMapCfg.ThisCfg.m_bPositionOutOfBorder, m_fx, m_fy);
                    }

                    // (m_fx[0], m_fy[0]) is the label block's top-left corner in map units,
                    // converted here to pixels.
                    dmarkx = (m_fx[0] - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
                    dmarky = pMapOfB.iInnerBottom - (m_fy[0] - pMapOfB.fMinMapY) * pMapOfB.fMapScale;

                    m_fontSize = pMapOfB.Canvas.MeasureString(pPoint.Name, m_font);

                    j = (int)(m_fontSize.Width);
                    // yy is reset to the name's height even when names are hidden, so the first
                    // value line always starts one name-height below the block's top.
                    yy = (int)(m_fontSize.Height);

                    if (pMapOfB.CurveMapCfg.ThisCfg.m_bPointsName)
                        if (ToCanvas)
                        {
                            TextOutA(pMapOfB.Canvas, pPoint.Name, dmarkx + (xx - j) / 2, dmarky);
                        }
                        else
                        {
                            // DXF y counts upward, so it is mirrored with iHeight; every DXF text
                            // uses height 8.
                            pMapOfB.DXFR14Form.TextToDxf(dmarkx + (xx - j) / 2, pMapOfB.iHeight - dmarky,
                                                         8, pPoint.Name);
                        }

                    m_fontSize = pMapOfB.Canvas.MeasureString(sHigh, m_font);

                    j = (int)(m_fontSize.Width);

                    if (pMapOfB.CurveMapCfg.ThisCfg.m_bPointsH && hashh)
                    {
                        if (ToCanvas)
                            TextOutA(pMapOfB.Canvas, sHigh, dmarkx + (xx - j) / 2, dmarky + yy);
                        else
                        {
                            pMapOfB.DXFR14Form.TextToDxf(dmarkx + (xx - j) / 2, pMapOfB.iHeight - (dmarky + yy),
                                                         8, sHigh);
                        }
                        // The speed line moves down only when the value line was actually drawn.
                        yy += (int)(m_fontSize.Height);
                    }

                    m_fontSize = pMapOfB.Canvas.MeasureString(sd, m_font);
                    j = (int)(m_fontSize.Width);

                    if (pMapOfB.CurveMapCfg.ThisCfg.m_bPointsSpeed && hashv)
                        if (ToCanvas)
                        {
                            TextOutA(pMapOfB.Canvas, sd, dmarkx + (xx - j) / 2, dmarky + yy);
                        }
                        else
                        {
                            pMapOfB.DXFR14Form.TextToDxf(dmarkx + (xx - j) / 2, pMapOfB.iHeight - (dmarky + yy),
                                                         8, sd);
                        }
                }

                pPoint = pPoint.Next;
            }

            // The building name and scale are anchored at (fX0, fY0), converted to pixels like the
            // points.
            dmarkx = (pMapOfB.fX0 - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
            dmarky = pMapOfB.iInnerBottom - (pMapOfB.fY0 - pMapOfB.fMinMapY) * pMapOfB.fMapScale;

            m_fontSize = pMapOfB.Canvas.MeasureString(FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName), m_font);

            dSize = (int)(m_fontSize.Height);

            // The name is drawn only for nonzero map types and for BuildingID values other than 0
            // and 3.
            if (pMapOfB.iMapType != 0 && pMapOfB.pBuilding.ThisData.BuildingID != 0 && pMapOfB.pBuilding.ThisData.BuildingID != 3)
                if (pMapOfB.CurveMapCfg.ThisCfg.m_bDrawBuildingName)
                {
                    m_pen.Color = Color.Black;
                    dtextW = (int)(m_fontSize.Width);
                    if (ToCanvas)
                    {
                        TextOutA(pMapOfB.Canvas, FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName),
                                 dmarkx - dtextW / 2.0, dmarky);
                    }
                    else
                    {
                        // In DXF the name's baseline is raised by its text height, dSize, so the
                        // text occupies the same band as on the canvas.
                        pMapOfB.DXFR14Form.TextToDxf(dmarkx - dtextW / 2.0, pMapOfB.iHeight - dmarky + dSize,
                                                     8, FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName));
                    }
                }

            // The scale is drawn unless the map type is 0 and the building name equals the literal
            // in this condition.
            if (pMapOfB.iMapType != 0 || FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName) != "工作基点")
                if (pMapOfB.CurveMapCfg.ThisCfg.m_bDrawScaleInBuildingMap)
                {
                    // The scale is 1000 × DpiX / 25.4 divided by fMapScale, rounded. For example,
                    // with DpiX 96 and fMapScale 10 this gives 377.95 + 0.5, truncated to 378, so
                    // the text is "1:378".
                    xx = (int)(1000f * pMapOfB.Canvas.DpiX / 25.4 / pMapOfB.fMapScale + 0.5);

                    sLow = "1:" + xx.ToString();
                    m_fontSize = pMapOfB.Canvas.MeasureString(sLow, m_font);

                    xx = (int)(m_fontSize.Width);
                    // dSize now holds the scale text's height, which places the scale one line
                    // below the anchor on the canvas.
                    dSize = (int)(m_fontSize.Height);
                    if (ToCanvas)
                    {
                        TextOutA(pMapOfB.Canvas, sLow, dmarkx - xx / 2.0, dmarky + dSize);
                    }
                    else
                    {
                        pMapOfB.DXFR14Form.TextToDxf(dmarkx - xx / 2.0, pMapOfB.iHeight - dmarky,
                                                     8, sLow);

                    }
                }
            m_pen.Color = Color.Black;
        }

        /// <summary>
        /// Checks a label box whose top-left corner is (x0,y0) and which extends dw right and dh
        /// down in map units, against the side of the network chosen by InnerOrOuter (true means
        /// inside, using the odd-count test). Returns 0 if the top-left corner is on the wrong
        /// side, 2 if all four corners are on the wanted side, and 1 otherwise.
        /// </summary>
        public int TestNoteFram(TMapOfBuilding pMapOfB, TTriangle pTriangleNet, double dw, double dh, bool InnerOrOuter,
            double x0, double y0)
        {
            int iStatus;

            iStatus = 0;
            // The other three corners are only tested once the first corner passes.
            if (InnerOrOuter == IfPointInTheTriangleNet(pTriangleNet, x0, y0, 1))
            {
                iStatus = 1;
                if (InnerOrOuter == IfPointInTheTriangleNet(pTriangleNet, x0 + dw, y0, 1))
                    if (InnerOrOuter == IfPointInTheTriangleNet(pTriangleNet, x0 + dw, y0 - dh, 1))
                        if (InnerOrOuter == IfPointInTheTriangleNet(pTriangleNet, x0, y0 - dh, 1))
                            iStatus = 2;

            }

            return iStatus;
        }

        /// <summary>
        /// Moves the label corner in x[0]/y[0] to the first of eight candidate boxes around the
        /// point whose four corners all pass TestNoteFram. The candidates are tried in this order:
        /// right, left, below, above, upper right, lower left, upper left, lower right, each kept
        /// dsize away from the point. A status of 1 does not change the outcome; only a status of 2
        /// is accepted. If no candidate passes, the right-hand position is used.
        /// </summary>
        public void TestThePosition(TMapOfBuilding pMapOfB, TTriangle pTriangleNet, double dw, double dh, double dsize, bool InnerOrOuter, double[] x, double[] y)
        {

            // Example: for a point at (100,50) with dw 4, dh 2 and dsize 0.5, the right
            // candidate's corner is (100.5, 51), giving a box from y 49 to 51 that is vertically
            // centred on the point.
            int iStatus = TestNoteFram(pMapOfB, pTriangleNet, dw, dh, InnerOrOuter, x[0] + dsize, y[0] + dh * 0.5);

            double dx, dy;

            if (iStatus > 0)
            {
                dx = x[0] + dsize;
                dy = y[0] + dh * 0.5;

                if (iStatus == 2)
                {
                    x[0] = dx;
                    y[0] = dy;
                    return;
                }
            }

            iStatus = TestNoteFram(pMapOfB, pTriangleNet, dw, dh, InnerOrOuter, x[0] - dw - dsize, y[0] + dh * 0.5);
            if (iStatus > 0)

            {
                dx = x[0] - dw - dsize;
                dy = y[0] + dh * 0.5;

                if (iStatus == 2)
                {
                    x[0] = dx;
                    y[0] = dy;
                    return;
                }

            }
            // The top edge sits dsize below the point, so the box is centred horizontally beneath
            // it.
            iStatus = TestNoteFram(pMapOfB, pTriangleNet, dw, dh, InnerOrOuter, x[0] - dw * 0.5, y[0] - dsize);
            if (iStatus > 0)
            {
                dx = x[0] - dw * 0.5;
                dy = y[0] - dsize;
                if (iStatus == 2)

                {
                    x[0] = dx;
                    y[0] = dy;
                    return;
                }
            }
            // The bottom edge sits dsize above the point, so the box is centred horizontally above
            // it.
            iStatus = TestNoteFram(pMapOfB, pTriangleNet, dw, dh, InnerOrOuter, x[0] - dw * 0.5, y[0] + dh + dsize);
            if (iStatus > 0)

            {
                dx = x[0] - dw * 0.5;
                dy = y[0] + dh + dsize;
                if (iStatus == 2)
                {
                    x[0] = dx;
                    y[0] = dy;
                    return;
                }

            }
            iStatus = TestNoteFram(pMapOfB, pTriangleNet, dw, dh, InnerOrOuter, x[0] + dsize, y[0] + dh + dsize);

            if (iStatus > 0)

            {
                dx = x[0] + dsize;
                dy = y[0] + dh + dsize;
                if (iStatus == 2)
                {
                    x[0] = dx;
                    y[0] = dy;
                    return;
                }

            }
            iStatus = TestNoteFram(pMapOfB, pTriangleNet, dw, dh, InnerOrOuter, x[0] - dw - dsize, y[0] - dsize);

            if (iStatus > 0)

            {
                dx = x[0] - dw - dsize;
                dy = y[0] - dsize;
                if (iStatus == 2)

                {
                    x[0] = dx;
                    y[0] = dy;
                    return;
                }

            }
            iStatus = TestNoteFram(pMapOfB, pTriangleNet, dw, dh, InnerOrOuter, x[0] - dw - dsize, y[0] + dh + dsize);

            if (iStatus > 0)

            {
                dx = x[0] - dw - dsize;
                dy = y[0] + dh + dsize;
                if (iStatus == 2)
                {
                    x[0] = dx;
                    y[0] = dy;
                    return;
                }

            }
            iStatus = TestNoteFram(pMapOfB, pTriangleNet, dw, dh, InnerOrOuter, x[0] + dsize, y[0] - dsize);

            if (iStatus > 0)

            {
                dx = x[0] + dsize;
                dy = y[0] - dsize;
                if (iStatus == 2)

                {
                    x[0] = dx;
                    y[0] = dy;
                    return;
                }

            }
            // The fallback is the same right-hand position as the first candidate, even though
            // that position failed the test.
            dx = x[0] + dsize;
            dy = y[0] + dh * 0.5;

            x[0] = dx;
            y[0] = dy;
        }

        /// <summary>
        /// Finds the stored label entry whose Name equals "building name:point name", the same key
        /// used when entries are added while drawing. Returns null when pPositionPoints is null or
        /// no entry matches.
        /// </summary>
        public TVertix GetSettlementNameAndMarks(TMapOfBuilding pMapOfB, string PName, TVertix pPositionPoints)
        {
            if (pPositionPoints == null) return null;

            TVertix pVertix;
            string Temp;
            Temp = FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName) + ":" + PName;

            pVertix = pPositionPoints.Next;
            while (pVertix != null)
            {
                if (pVertix.Name == Temp)
                    return pVertix;
                pVertix = pVertix.Next;
            }
            // pVertix is null here because the loop only ends this way after running off the list.
            return pVertix;
        }
        #endregion

        #region 绘图

        /// <summary>
        /// Sets the start point used by the next LineTo. A coordinate whose magnitude exceeds
        /// 655350 becomes +655350, including negative values.
        /// </summary>
        public Point MoveTo(double x, double y)
        {
            if (Math.Abs(x) > 655350)
                x = 655350;
            if (Math.Abs(y) > 655350)
                y = 655350;

            m_p1 = new Point((int)x, (int)y);
            return m_p1;

        }

        /// <summary>
        /// Draws from the current position (m_p1) with m_pen, clamps coordinates the same way as
        /// MoveTo, then makes the end point the new current position so repeated calls draw a
        /// connected polyline.
        /// </summary>
        public Point LineTo(Graphics gh, double x, double y)
        {
            if (Math.Abs(x) > 655350)
                x = 655350;
            if (Math.Abs(y) > 655350)
                y = 655350;
            m_p2 = new Point((int)x, (int)y);
            gh.DrawLine(m_pen, m_p1, m_p2);
            m_p1 = m_p2;
            return m_p2;
        }

        /// <summary>
        /// Clips the end point of the segment pFrom–pTo against each side of rtClient in turn:
        /// left, right, top, then bottom. Point is a value type, so changes to pFrom only affect
        /// the later steps of this call, and a point outside two sides is clipped twice, each step
        /// using the already clipped pTo.
        /// </summary>
        public Point RV_Point(Point pFrom, Point pTo, Rectangle rtClient)
        {
            THLineData ss = new THLineData();

            TStraightLine line1 = new TStraightLine();
            TStraightLine line2 = new TStraightLine();

            // The side is represented as a line through two points on it, and pTo is replaced by
            // where the segment's line crosses it.
            if (pTo.X < rtClient.Left)
            {
                GenerateAStraightLine(pFrom.X, pFrom.Y, pTo.X, pTo.Y, line1);
                GenerateAStraightLine(rtClient.Left, 0, rtClient.Left, 100, line2);
                ss.x1 = pTo.X;
                ss.y1 = pTo.Y;

                if (GetCrossPointofTwoStraightLine(ss, line1, line2))
                {
                    pTo.X = (int)ss.x1;
                    pTo.Y = (int)ss.y1;
                }
                else
                {
                    // When no crossing is found, both X coordinates are set to the side, so the
                    // later checks work with a segment lying on that side.
                    pTo.X = rtClient.Left;
                    pFrom.X = rtClient.Left;
                }

            }


            if (pTo.X > rtClient.Right)
            {
                GenerateAStraightLine(pFrom.X, pFrom.Y, pTo.X, pTo.Y, line1);
                GenerateAStraightLine(rtClient.Right, 0, rtClient.Right, 100, line2);
                if (GetCrossPointofTwoStraightLine(ss, line1, line2))
                {
                    pTo.X = (int)ss.x1;
                    pTo.Y = (int)ss.y1;
                }
                else
                {
                    pTo.X = rtClient.Right;
                    pFrom.X = rtClient.Right;
                }

            }


            if (pTo.Y < rtClient.Top)
            {
                GenerateAStraightLine(pFrom.X, pFrom.Y, pTo.X, pTo.Y, line1);
                GenerateAStraightLine(0, rtClient.Top, 100, rtClient.Top, line2);
                if (GetCrossPointofTwoStraightLine(ss, line1, line2))
                {
                    pTo.X = (int)ss.x1;
                    pTo.Y = (int)ss.y1;
                }
                else
                {
                    pTo.Y = rtClient.Top;
                    pFrom.Y = rtClient.Top;
                }

            }


            if (pTo.Y > rtClient.Bottom)
            {
                // For the bottom side only, a failure to build the segment's line returns pTo as
                // it stands.
                if (GenerateAStraightLine(pFrom.X, pFrom.Y, pTo.X, pTo.Y, line1) == false) return pTo;
                GenerateAStraightLine(0, rtClient.Bottom, 100, rtClient.Bottom, line2);
                if (GetCrossPointofTwoStraightLine(ss, line1, line2))
                {
                    pTo.X = (int)ss.x1;
                    pTo.Y = (int)ss.y1;
                }
                else
                {
                    pTo.Y = rtClient.Bottom;
                    pFrom.Y = rtClient.Bottom;
                }

            }
            return pTo;

        }

        /// <summary>
        /// Truncates the coordinates to integers and pulls the point inside rtClient.
        /// </summary>
        public Point RV_Point(double x, double y, Rectangle rtClient)
        {

            Point pp = new Point((int)x, (int)y);

            pp = TestPointInClient(pp, rtClient);


            return pp;


        }

        /// <summary>
        /// Clamps a point that lies outside rt to one pixel inside the side it crossed. For
        /// example, with Left 0 and Right 100, x = -5 becomes 1 and x = 150 becomes 99, while a
        /// point exactly on a side is left unchanged.
        /// </summary>
        Point TestPointInClient(Point p, Rectangle rt)
        {
            if (p.X < rt.Left)
                p.X = rt.Left + 1;
            else
                if (p.X > rt.Right)
                p.X = rt.Right - 1;

            if (p.Y < rt.Top)
                p.Y = rt.Top + 1;
            else
                if (p.Y > rt.Bottom)
                p.Y = rt.Bottom - 1;

            return p;


        }
        #endregion
    }
}
