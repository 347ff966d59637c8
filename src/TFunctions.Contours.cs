/*
 * Turns per-triangle contour segments into contour polylines, then draws them, the triangle nets
 * and height labels on a canvas or writes them as DXF output. GetTwoPoints and SetATempHLineData
 * cut one triangle at an integer level into a segment, and each end of that segment records the
 * triangle edge or vertex it lies on. CanInsertTheNewTempHLineData rejects a repeated
 * edge-on-level segment. ChangeToContours links segments that share an edge into chains and adds
 * points at sharp corners through InsertAPointInTheContour. Drawing maps map coordinates to screen
 * as x' = (x - fMinMapX) * fMapScale + iInnerLeft and y' = iInnerBottom - (y - fMinMapY) *
 * fMapScale, and the pick methods invert that mapping. Lists are singly linked, most are led by a
 * header node that holds no data, and a curve's points are the x1, y1 of its nodes in order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    partial class TFunctions
    {
        #region 以下为具体实现的各种方法
        // 将等值线数据由直线集合的形式转换为用链表表示的封闭曲线或不封闭曲线。
        // pTempHLineData指向一个链表形式的等值线数据，将该数据转换成折线后，返回该折线的
        // 头指针。
        public TContour ChangeToContours(THLineData pTempHLineData, int InsertDeg)
        {
            double pp;
            THLineData u1;
            THLineData u, w, s, t;
            TVertix pv;
            bool Deal;
            // uHead is a data-free header: contours are appended after it and the method returns
            // uHead.Next, so an input with no segments after its header yields null.
            TContour uHead = new TContour();
            TContour p;

            uHead.Next = null;
            uHead.pContour = null;
            p = uHead;

            // Segments are moved out of pTempHLineData, not copied: each one taken is unlinked, so
            // the input list is empty when the method ends and its nodes belong to the returned
            // contours.
            u = pTempHLineData.Next;

            while (u != null)
            {
                pTempHLineData.Next = u.Next; //将它删除
                u.Next = null;

                p.Next = new TContour();
                p = p.Next;
                p.Next = null;
                p.pContour = u;

                // w tracks the chain's tail and s its head; a segment may join at either end, so a
                // chain started from a middle segment still grows into one contour.
                w = u;
                s = u;
                Deal = true;
                // Each pass rescans all remaining segments, and passes repeat while any pass
                // linked something, because a segment skipped early may fit only after a later one
                // has extended the chain.
                while (Deal)
                {//删除它能接着的线，直到不能盘在这个区域为止
                    t = pTempHLineData;
                    u = pTempHLineData.Next;
                    Deal = false;
                    while (u != null)
                    {//要检查到剩下最后一个数据，此数据不一定是零长度的数据
                        // Segments join when they were cut on the same triangle edge, compared by
                        // vertex pair in either order rather than by coordinates; here u starts on
                        // the edge where the tail ends, so it is appended unchanged.
                        if (w.vTo1 == u.vIn1 && w.vTo2 == u.vIn2
                            || w.vTo1 == u.vIn2 && w.vTo2 == u.vIn1)
                        {
                            // t does not advance after a removal, so t.Next is the next candidate
                            // and u is read back from it.
                            t.Next = u.Next;
                            u.Next = null;
                            w.Next = u;
                            w = w.Next;
                            u = t.Next;
                            Deal = true;
                        }
                        else if (w.vTo1 == u.vTo1 && w.vTo2 == u.vTo2
                                || w.vTo1 == u.vTo2 && w.vTo2 == u.vTo1)
                        {
                            // w->vTo intersect v->vTo
                            t.Next = u.Next;
                            u.Next = null;
                            // u ends on the tail's edge, so it is reversed, coordinates and edge
                            // pairs alike, before being appended; every node then starts where the
                            // previous one ends.
                            pp = u.x1;
                            u.x1 = u.x2;
                            u.x2 = pp;
                            pp = u.y1;
                            u.y1 = u.y2;
                            u.y2 = pp;
                            pv = u.vIn1;
                            u.vIn1 = u.vTo1;
                            u.vTo1 = pv;
                            pv = u.vIn2;
                            u.vIn2 = u.vTo2;
                            u.vTo2 = pv;
                            w.Next = u;
                            w = w.Next;
                            u = t.Next;
                            Deal = true;
                        }
                        else if (s.vIn1 == u.vIn1 && s.vIn2 == u.vIn2
                            || s.vIn1 == u.vIn2 && s.vIn2 == u.vIn1)
                        {
                            // s->vIn intersect v->vIn
                            t.Next = u.Next;
                            u.Next = s;
                            // u starts on the head's edge, so it is reversed and placed in front
                            // of s, and the contour's pContour moves to it.
                            pp = u.x1;
                            u.x1 = u.x2;
                            u.x2 = pp;
                            pp = u.y1;
                            u.y1 = u.y2;
                            u.y2 = pp;
                            pv = u.vIn1;
                            u.vIn1 = u.vTo1;
                            u.vTo1 = pv;
                            pv = u.vIn2;
                            u.vIn2 = u.vTo2;
                            u.vTo2 = pv;
                            p.pContour = u;
                            s = u;
                            u = t.Next;
                            Deal = true;
                        }
                        else if (s.vIn1 == u.vTo1 && s.vIn2 == u.vTo2
                            || s.vIn1 == u.vTo2 && s.vIn2 == u.vTo1)
                        {
                            // s->vIn intersect v->vTo
                            t.Next = u.Next;
                            // u already ends on the edge where the head starts, so it goes in
                            // front of s without reversing.
                            u.Next = s;
                            p.pContour = u;
                            s = u;
                            u = t.Next;
                            Deal = true;
                        }
                        else
                        {
                            // No match: t and u step forward together.
                            t = u;
                            u = u.Next;
                        }
                    }
                }

                // Later code reads a chain's points only from x1, y1, so a closing node carrying
                // the tail's end point is added; for a closed loop it repeats the first point,
                // which DrawingTheContoursOfBuilding uses to detect closure.
                u1 = new THLineData();
                u1.Next = null;
                u1.x1 = w.x2; u1.y1 = w.y2;
                w.Next = u1;
                u = pTempHLineData.Next;
            }

            // InsertAPointInTheContour starts from the Next of what it is given, so it receives
            // uHead before the header is dropped from the result.
            InsertAPointInTheContour(uHead, InsertDeg); // Insert A Point In The Contour
            return uHead.Next;
        }


        // 检查曲线上相邻线段的夹角，夹角较小处插入点，
        // 长度小于0.001的线段被去掉。
        public void InsertAPointInTheContour(TContour pContours, int InsertDeg)
        {
            THLineData psData, p;

            // The header of pContours is skipped, and contours whose pContour is null are passed
            // over.
            TContour pCurrentContour = pContours.Next;
            while (pCurrentContour != null)
            {
                psData = pCurrentContour.pContour;
                if (psData != null)
                {
                    p = psData.Next;
                    while (p != null)
                    {
                        // TestAngleAndInsert returns the node to test from next: Lf again after it
                        // drops a near-zero segment, or the node just before the next corner after
                        // inserting points; a null result, or a node with no Next, ends the
                        // contour.
                        psData = p = TestAngleAndInsert(psData, InsertDeg);
                        if (psData != null)
                            p = psData.Next;
                    }
                }
                pCurrentContour = pCurrentContour.Next;
            }
        }
        /// <summary>
        /// Examines the corner at u = Lf.Next between Lf and ur. A node within 0.001 of a neighbour
        /// is removed, and points are added on both sides of a sharp corner. Returns null when Lf
        /// has no successor, and u when u is the last node.
        /// </summary>
        public THLineData TestAngleAndInsert(THLineData Lf, int InsertDeg)
        {
            double Angle, x0, y0, x1, y1, x2, y2, v1, v2;
            int Num, uu;
            THLineData pv, pr;

            pv = Lf;
            THLineData u = Lf.Next;
            if (u != null)
            {
                THLineData ur = u.Next;
                if (ur != null)
                {
                    // x0, y0 and x1, y1 are the vectors from the corner u back to Lf and on to ur.
                    x0 = pv.x1 - u.x1;
                    y0 = pv.y1 - u.y1;
                    x1 = ur.x1 - u.x1;
                    y1 = ur.y1 - u.y1;
                    v1 = Math.Sqrt(x0 * x0 + y0 * y0);
                    v2 = Math.Sqrt(x1 * x1 + y1 * y1);
                    // u sits on Lf: u is unlinked and Lf returned, so the corner now formed at ur
                    // is tested from Lf.
                    if (v1 < 0.001)
                    {
                        pv.Next = ur;
                        u = pv;
                    }
                    else if (v2 < 0.001)
                    {
                        // ur sits on u: ur is unlinked instead, and Lf is returned so u is
                        // retested with its new neighbour.
                        u.Next = ur.Next;
                        u = pv;
                    }
                    else
                    {
                        // Cosine of the corner angle, clamped just inside ±1 because rounding can
                        // push it past, where Math.Acos would give NaN.
                        x2 = (x0 * x1 + y0 * y1) / (v1 * v2);
                        if (Math.Abs(x2) > 1) if (x2 > 0) x2 = 0.9999999999; else x2 = -0.9999999999;
                        Angle = Math.Acos(x2);

                        pr = u;
                        Num = 0;
                        // uu becomes the number of 10-degree steps that first exceeds Angle; as
                        // Angle stays below π, uu is at most 18 and the bound of 120 is never
                        // reached.
                        for (uu = 1; uu < 120; uu++)
                            if (Angle < Math.PI * uu / 18)
                            {
                                break;
                            }
                        // Sharper corners get more points: at 25° the loop stops at uu = 3, so Num
                        // = 9 - InsertDeg; beyond 110° uu is at least 12 and Num is at most
                        // -InsertDeg, so no points are added when InsertDeg is zero or more.
                        Num = 12 - uu - InsertDeg;

                        if (Num > 0)
                        {
                            // Num - 1 points go between Lf and u, then Num - 1 between u and ur;
                            // pr is the node just before ur, so the next call tests the corner at
                            // ur.
                            InsertHLineDatas(pv, u, Num, 0);
                            pr = InsertHLineDatas(u, ur, Num, 1);
                        }
                        // With no insertion pr is still u.
                        u = pr;
                    }
                }
            }
            return u;
        }
        /// <summary>
        /// Inserts n - 1 points between nodes L1 and L2, none when n is 1 or less. They bunch
        /// toward L2 when key is 0 and toward L1 otherwise. Returns the node now just before L2.
        /// New nodes get only x1 and y1.
        /// </summary>
        public THLineData InsertHLineDatas(THLineData L1, THLineData L2, int n, int key)
        {
            int k;
            THLineData pL1 = null;
            THLineData pQ1, pQn;

            if (key == 0)
            {//从L1开始插入Num-1个点
                pQ1 = L1;
                pQn = L2;
                pL1 = L1;
                for (k = 1; k < n; k++)
                {
                    pL1.Next = new THLineData();
                    pL1 = pL1.Next;
                    // Each new point is the midpoint of the previous point and L2, so they fall at
                    // 1/2, 3/4, 7/8 and so on of the way from L1; with n = 4, three points are
                    // placed at those fractions.
                    pL1.x1 = 0.5 * (pQn.x1 - pQ1.x1) + pQ1.x1;
                    pL1.y1 = 0.5 * (pQn.y1 - pQ1.y1) + pQ1.y1;
                    pQ1 = pL1;
                }
                // Links the last new node, or L1 itself when none were made, to L2.
                pL1.Next = L2;
            }
            else
            {//从L2开始插入Num-1个点 
                pQ1 = L1;
                pQn = L2;
                pL1 = L1;
                for (k = 1; k < n; k++)
                {
                    pL1 = new THLineData();
                    // Each new node goes directly after L1, at the midpoint of L1 and the previous
                    // new node, so along the chain the points sit at ..., 1/8, 1/4, 1/2 of the way
                    // from L1, densest near L1.
                    pL1.Next = L1.Next;
                    L1.Next = pL1;
                    pL1.x1 = 0.5 * (pQn.x1 - pQ1.x1) + pQ1.x1;
                    pL1.y1 = 0.5 * (pQn.y1 - pQ1.y1) + pQ1.y1;
                    pQn = pL1;
                }
                // After the loop pL1 is the node nearest L1, so it walks forward to the node just
                // before L2, which the caller continues from.
                while (pL1.Next != L2)
                    pL1 = pL1.Next;
            }
            return pL1;
        }
        //'和三角形某边平行或其中一条边与三角形某边重合的等值线，只作一条线来处理。
        //'先做一个数组Hint表示某三角形在某等值线的上（标志为1）、下（标志为-1）
        //'还是相交（标志为1或-1）或重合（标志为0）；当多条线重合时，也是平行线，
        //'状态也为0；'然后根据数组判定相交的两条边或顶点(和另一边的交点),作出等值线。
        //'hint为等值线的值，返回值为等值线的起始点。
        public THLineData GetTwoPoints(TTriangle pTriangle, int hint)
        {
            double Buffer;
            // Hint[i] is 1, -1 or 0 as vertex i lies above the level hint, below it, or within
            // 0.001 of it.
            int[] Hint = new int[3];
            int i, j, k, l;
            THLineData TempHLineData = new THLineData();

            // 初始化
            for (i = 0; i < 3; i++)
                if (pTriangle.m_pVertix[i] == null)
                    return null;
            //determining if the vertices/line is up or down current contour value...
            for (i = 0; i < 3; i++)
            {
                Buffer = pTriangle.m_pVertix[i].h - hint;
                if (Math.Abs(Buffer) < 0.001)
                    Hint[i] = 0;
                else if (Buffer > 0)
                    Hint[i] = 1;
                else
                    Hint[i] = -1;
            }
            //first, first check to see IF all the hint are the same....2/17/98
            if (Hint[0] == Hint[1] && Hint[1] == Hint[2])
                if (Hint[0] == 0)
                { //all three hints are the same
                    // A triangle lying flat on the level yields one segment per edge whose m_pEdge
                    // entry is null, the edges drawn and searched as border elsewhere; edge i runs
                    // from vertex i to vertex (i+1)%3, the list has no header and is null if no
                    // edge qualifies.
                    TempHLineData.Next = null;
                    THLineData pHLine = TempHLineData;
                    for (i = 0; i < 3; i++)
                    {
                        j = i + 1;
                        if (j == 3)
                            j = 0;
                        if (pTriangle.m_pEdge[i] == null)
                        {
                            pHLine.Next = SetATempHLineData(hint, pTriangle.m_pVertix[i], pTriangle.m_pVertix[i], pTriangle.m_pVertix[j], pTriangle.m_pVertix[j]);
                            pHLine = pHLine.Next;
                        }
                    }
                    return TempHLineData.Next;
                }
                else
                    return null;//three hint are the same, and they are not 0(but 1 or -1).
            else
            {//i顶点标志为0，j,k的标志相同
                // With mixed flags, the first vertex found on the level decides the result.
                for (i = 0; i < 3; i++)
                {
                    j = i + 1;
                    if (j == 3)
                        j = 0;
                    k = j + 1;
                    if (k == 3)
                        k = 0;
                    if (Hint[i] == 0)
                    {
                        // Both other vertices lie on the same side, so the level only touches the
                        // triangle at this vertex and no segment is made.
                        if (Hint[j] == Hint[k])
                            return null;
                        else if (Hint[j] * Hint[k] == 0)
                        {//标志为0的顶点p与另一点重合
                            // A second vertex is on the level, so the segment is the edge between
                            // the two; both ends are given as repeated vertices so
                            // SetATempHLineData places them on the vertices.
                            l = k;
                            if (Hint[j] == 0)
                                l = j;//l指向与p重合的点
                            return SetATempHLineData(hint, pTriangle.m_pVertix[i], pTriangle.m_pVertix[i], pTriangle.m_pVertix[l], pTriangle.m_pVertix[l]);
                        }
                        else//取标志为0的i点到其对边的另外两条边的两个交点；
                            return SetATempHLineData(hint, pTriangle.m_pVertix[i], pTriangle.m_pVertix[i], pTriangle.m_pVertix[j], pTriangle.m_pVertix[k]);
                    }
                }
                //此时，顶点标志没有为0的，但可能有两条边重合
                for (i = 0; i < 3; i++)
                {
                    // No vertex is on the level, so exactly one vertex i has the sign the other
                    // two lack; the segment joins the crossing on edge i–j to the crossing on edge
                    // i–k.
                    j = i + 1;
                    if (j == 3)
                        j = 0;
                    k = j + 1;
                    if (k == 3)
                        k = 0;
                    if (Hint[i] != Hint[j] && Hint[i] != Hint[k])
                        return SetATempHLineData(hint, pTriangle.m_pVertix[i], pTriangle.m_pVertix[j], pTriangle.m_pVertix[i], pTriangle.m_pVertix[k]);
                }
                return null;
            }
        }
        //'根据vIn1,vIn2和vTo1,vTo2两条边与等值线的两个交点，或两条边重合
        //'（只考虑直线情况）与等值线的两个交点，构造该直线的属性（链表结构）
        //'，s->vIn1=pIn1,s->vIn2=pIn2,s->vTo1=pTo1,s->vTo2=pTo2;
        //'当vIn1=vIn2,插值;vTo1=vTo2时，插值。
        public THLineData SetATempHLineData(int hint, TVertix vIn1, TVertix vIn2, TVertix vTo1, TVertix vTo2)
        {
            // The edge vertex pairs are kept so ChangeToContours can join segments cut on the same
            // edge.
            THLineData s = new THLineData();
            s.vIn1 = vIn1;
            s.vIn2 = vIn2;
            s.vTo1 = vTo1;
            s.vTo2 = vTo2;
            s.Next = null;

            double scale;
            // A repeated vertex means this end lies on that vertex itself.
            if (vIn1 == vIn2)
            {
                s.x1 = vIn1.x;
                s.y1 = vIn1.y;
            }
            else
            {
                // Linear interpolation by height: with h of 2 at vIn1, 6 at vIn2 and hint 5, scale
                // is 0.75 and the start lies three quarters of the way to vIn2.
                scale = (hint - vIn1.h) / (vIn2.h - vIn1.h);
                s.x1 = (vIn2.x - vIn1.x) * scale + vIn1.x;
                s.y1 = (vIn2.y - vIn1.y) * scale + vIn1.y;
            }
            if (vTo1 == vTo2)
            {
                s.x2 = vTo1.x;
                s.y2 = vTo1.y;
            }
            else
            {
                scale = (hint - vTo1.h) / (vTo2.h - vTo1.h);
                s.x2 = (vTo2.x - vTo1.x) * scale + vTo1.x;
                s.y2 = (vTo2.y - vTo1.y) * scale + vTo1.y;
            }
            return s;
        }
        //'函数返回值为真表示可插入，否则不可插入。
        //'关键是不能和branch交线相交（重合）。branch线是左下右上 ---- . 的交线.类型1 -- 2也算交在branch，不能插入。
        //'主要在于前后两个等值面都得考虑是否交在branch 线上。
        //'如何判定二线是否重合，若两线的长度一样，且两端点重合，则认为重合。
        public bool CanInsertTheNewTempHLineData(THLineData pTempHLineData, THLineData pNewTempHLineData)
        {
            // Returns false only for a null segment, or for an edge-on-level segment (both ends on
            // vertices) whose two vertices match, in either order, one already after the header of
            // pTempHLineData, so such an edge is kept once; all other segments are accepted.
            if (pNewTempHLineData == null) return false;
            if (pNewTempHLineData.vIn1 == pNewTempHLineData.vIn2)
            {
                if (pNewTempHLineData.vTo1 == pNewTempHLineData.vTo2)
                {//两个顶点构成的线段
                    THLineData U;
                    U = pTempHLineData.Next;
                    while (U != null)
                    {
                        if (U.vIn1 == U.vIn2 && U.vTo1 == U.vTo2)
                        {
                            if (U.vIn1 == pNewTempHLineData.vIn1
                                && U.vTo1 == pNewTempHLineData.vTo1
                                || U.vIn1 == pNewTempHLineData.vTo1
                                && U.vTo1 == pNewTempHLineData.vIn1)
                                return false;//01对称
                        }
                        U = U.Next;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Draws, exports or picks every contour of pMapOfB. Returns false when there are no
        /// contours. Returns true only in pick mode when screen point x, y lies near a contour,
        /// after writing that point's map position and the contour's h into pCatched.
        /// </summary>
        public bool DrawingTheContoursOfBuilding(bool ToCanvas, int Smoothing, bool JustInBorder, TMapOfBuilding pMapOfB, double x, double y, bool Catch, TVertix pCatched)
        {
            int iColor;
            double InX, InY, OutX, OutY;
            bool Yes;
            bool draw;
            TStraightLine Line = new TStraightLine();	// 生成用于判断的外点判定直线，判断曲线段中的各点是否在区域内，线的第一容点为{x,y}
            TOutLines OutLines, p;
            THLineData psData, pd;
            THLineData pPos = new THLineData();

            if (pMapOfB.pContours == null)
                return false;

            m_pen.Width = 1;
            TContour pCurrentTContour = pMapOfB.pContours.Next;
            while (pCurrentTContour != null)
            {
                m_pen.Color = Color.Black;
                iColor = 0;
                // Contours with iType 0 are drawn red and sent to DXF with color 1; all others are
                // black with 0.
                if (pCurrentTContour.iType == 0)
                {
                    iColor = 1;
                    m_pen.Color = Color.Red;
                }
                pd = pCurrentTContour.pContour;
                if (Smoothing == 0)
                {// 不等距型的插值
                    // Map to screen with y flipped: with fMinMapX 100, fMapScale 2 and iInnerLeft
                    // 50, map x 130 lands at screen x (130 - 100) * 2 + 50 = 110.
                    InX = (pd.x1 - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
                    InY = pMapOfB.iInnerBottom - (pd.y1 - pMapOfB.fMinMapY) * pMapOfB.fMapScale;
                    MoveTo(InX, InY);
                    OutLines = new TOutLines();
                    p = OutLines;
                    p.Next = null;
                    // DXF points use y flipped back as iHeight minus screen y.
                    p = SetDxfNode(p, InX, pMapOfB.iHeight - InY);

                    pd = pd.Next;
                    while (pd != null)
                    {
                        OutX = (pd.x1 - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
                        OutY = pMapOfB.iInnerBottom - (pd.y1 - pMapOfB.fMinMapY) * pMapOfB.fMapScale;
                        // In pick mode each segment from the previous point to this one is tested
                        // instead of drawn.
                        if (Catch)
                        {
                            // A box test on the segment's extent, widened by 2 units, comes before
                            // the line distance is computed.
                            if ((x > InX - 2 && x < OutX + 2) || (x < InX + 2 && x > OutX - 2))
                                if ((y > InY - 2 && y < OutY + 2) || (y < InY + 2 && y > OutY - 2))
                                    if (GenerateAStraightLine(InY, InX, OutY, OutX, Line))
                                        if (DistanceFromPointToStraightLine(y, x, Line) < 3) // 离曲线小于3个单位,就认为是捕捉到了
                                        {
                                            // pCatched gets the picked screen point mapped back to
                                            // map coordinates, not the nearest point of the
                                            // contour.
                                            pCatched.x = (x - pMapOfB.iInnerLeft) / pMapOfB.fMapScale + pMapOfB.fMinMapX;
                                            pCatched.y = (pMapOfB.iInnerBottom - y) / pMapOfB.fMapScale + pMapOfB.fMinMapY;
                                            pCatched.h = pCurrentTContour.h;
                                            return true;
                                        }
                            // The previous point advances only in pick mode, the only place it is
                            // read.
                            InX = OutX;
                            InY = OutY;
                        }
                        else if (ToCanvas)
                        {
                            LineTo(pMapOfB.Canvas, OutX, OutY);
                        }
                        else
                        {
                            p = SetDxfNode(p, OutX, pMapOfB.iHeight - OutY);
                        }
                        pd = pd.Next;
                    }
                    // Away from the canvas, each contour's collected points are written as one
                    // polyline.
                    if (!ToCanvas)
                    {
                        pMapOfB.DXFR14Form.PolyLineToDxf(OutLines, iColor);
                    }
                }
                else
                {// 有层次等值线
                    // A contour counts as closed when its last point lies within 0.00001 of its
                    // first.
                    psData = pd;
                    while (pd.Next != null)
                    {
                        pd = pd.Next;
                    }
                    Yes = false;
                    if (Math.Sqrt((pd.x1 - psData.x1) * (pd.x1 - psData.x1) + (pd.y1 - psData.y1) * (pd.y1 - psData.y1)) < 0.00001)
                        Yes = true;
                    // pPos acts as a header in front of the contour's first node for the smoothing
                    // routine.
                    pPos.Next = psData;
                    // The step 5 / fMapScale is 5 screen units expressed in map units; the call
                    // returns true only for a pick.
                    draw = DrawAHimetLineInBuilding(pPos, 1, Smoothing, 0.3, Yes, 5 / pMapOfB.fMapScale, JustInBorder, pMapOfB, ToCanvas, iColor, x, y, Catch, pCatched);
                    if (Catch && draw)
                    {
                        pCatched.h = pCurrentTContour.h;
                        return true;
                    }
                }
                pCurrentTContour = pCurrentTContour.Next;
            }
            return false;
        }
        /// <summary>
        /// Smooths the curve after CurveHeader, walks it in short steps and draws or exports it;
        /// with JustInBorder only the parts inside the building's triangle net are kept, cut at the
        /// border. Returns true only for a pick within 3 units, measured as x difference plus y
        /// difference.
        /// </summary>
        public bool DrawAHimetLineInBuilding(THLineData CurveHeader, double Scale, int Smoothing, double MaxD, bool Closed, double StepT, bool JustInBorder, TMapOfBuilding pMapOfB, bool ToCanvas, int iColor, double x, double y, bool Catch, TVertix pCatched)
        {
            THLineData psData, p, HimetData;
            double OutX, OutY;
            double[] x0 = new double[1];
            double[] y0 = new double[1];
            TOutLines DxfArrayHead = null, DxfArray = null;
            bool InSide = false;
            // The step is scaled and kept at no less than 0.0002 map units.
            StepT = StepT * Scale;
            if (StepT < 0.0002)
                StepT = 0.0002;
            DxfArray = null;
            DxfArrayHead = null;
            // Smoothing runs at the given level and, when that is below 5, again at the next
            // level; if either run fails nothing is drawn.
            if (!DealWithScaleAndSmoothing(CurveHeader, Scale, Smoothing, MaxD, Closed, StepT))
                return false;
            if (Smoothing < 5)//将曲线分成ｓｍｏｏｔｈ以后，为了使曲线更光滑，将曲线再分成更加光滑的ｓｍｏｏｔｈ＋１曲线
                if (!DealWithScaleAndSmoothing(CurveHeader, Scale, Smoothing + 1, MaxD, Closed, StepT))
                    return false;

            p = CurveHeader.Next;
            if (p == null)
                return false;

            // 曲线有节点(第一个点)
            OutX = (p.x1 - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
            OutY = pMapOfB.iInnerBottom - (p.y1 - pMapOfB.fMinMapY) * pMapOfB.fMapScale;
            // x0, y0 hold the previous point in map units; they are one-element arrays because
            // GetCrossPointOfCurveAndBorder reads the start point from them and writes the
            // crossing back.
            x0[0] = p.x1; y0[0] = p.y1;
            if (JustInBorder)//保证等值线不会在区域内外混杂交替
                InSide = IfPointInTheTriangleNet(pMapOfB.pTriangleNetOfBuilding, x0[0], y0[0], 1);
            else
                InSide = true;

            // On the canvas the pen moves to the first point even when it lies outside; every
            // canvas point carries the same 0.5 offset.
            if (ToCanvas)
                MoveTo(OutX + 0.5, OutY + 0.5);
            else if (InSide)
            {
                // DXF output starts here only when the first point is inside; otherwise it starts
                // at the first crossing into the region.
                DxfArrayHead = new TOutLines();
                DxfArray = DxfArrayHead;
                DxfArray.Next = null;
                DxfArray = SetDxfNode(DxfArray, OutX, pMapOfB.iHeight - OutY);
            }
            while (p.Next != null)
            {
                // 下一个点
                HimetData = HimetLine(p, p.Next, StepT);
                psData = HimetData.Next;
                HimetData = psData;
                while (HimetData != null)
                {
                    OutX = (HimetData.x1 - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
                    OutY = pMapOfB.iInnerBottom - (HimetData.y1 - pMapOfB.fMinMapY) * pMapOfB.fMapScale;
                    bool Out2;
                    // Out2 tells whether the current point is inside (always true without
                    // JustInBorder) and InSide the same for the previous point; the four
                    // combinations decide what is drawn.
                    if (JustInBorder)
                        Out2 = IfPointInTheTriangleNet(pMapOfB.pTriangleNetOfBuilding, HimetData.x1, HimetData.y1, 1);
                    else
                        Out2 = true;

                    if (Catch)
                    {
                        // A pick needs the point inside and within 3 screen units by summed x and
                        // y differences: offsets of 1 and 1.5 give 2.5 and match; h is left for
                        // the caller to set.
                        if (Out2)
                            if (Math.Abs(OutX - x) + Math.Abs(OutY - y) < 3)
                            {
                                pCatched.x = (x - pMapOfB.iInnerLeft) / pMapOfB.fMapScale + pMapOfB.fMinMapX;
                                pCatched.y = (pMapOfB.iInnerBottom - y) / pMapOfB.fMapScale + pMapOfB.fMinMapY;
                                return true;
                            }
                    }
                    else if (InSide)
                    {// 当上个点在区域内时
                        if (Out2)
                        {// 当下一点也在区域内时
                            if (ToCanvas)
                                LineTo(pMapOfB.Canvas, OutX + 0.5, OutY + 0.5);
                            else
                            {
                                // A DXF piece may have been written out at a border exit, so a new
                                // list is started when needed.
                                if (DxfArrayHead == null)
                                {
                                    DxfArrayHead = new TOutLines();
                                    DxfArray = DxfArrayHead;
                                    DxfArray.Next = null;
                                }
                                DxfArray = SetDxfNode(DxfArray, OutX, pMapOfB.iHeight - OutY);
                            }
                        }
                        else
                        {// 下一点在区域外
                            // Leaving the region: the line stops at the crossing between the
                            // previous point and this one, and for DXF the piece ending there is
                            // written out and the list cleared.
                            GetCrossPointOfCurveAndBorder(pMapOfB.pTriangleNetOfBuilding, x0, y0, HimetData.x1, HimetData.y1);
                            OutX = (x0[0] - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
                            OutY = pMapOfB.iInnerBottom - (y0[0] - pMapOfB.fMinMapY) * pMapOfB.fMapScale;
                            if (ToCanvas)
                                LineTo(pMapOfB.Canvas, OutX + 0.5, OutY + 0.5);
                            else
                            {
                                if (DxfArrayHead == null)
                                {
                                    DxfArrayHead = new TOutLines();
                                    DxfArray = DxfArrayHead;
                                    DxfArray.Next = null;
                                }
                                DxfArray = SetDxfNode(DxfArray, OutX, pMapOfB.iHeight - OutY);
                                pMapOfB.DXFR14Form.PolyLineToDxf(DxfArrayHead, iColor);
                                DxfArrayHead = null;
                            }
                        }
                    }
                    else
                    {
                        if (Out2)
                        {// 上一点在区域外，下一点在区域内
                            // Entering the region: the pen moves to, or a new DXF piece starts at,
                            // the crossing, and a line then runs on to the current point.
                            GetCrossPointOfCurveAndBorder(pMapOfB.pTriangleNetOfBuilding, x0, y0, HimetData.x1, HimetData.y1);
                            OutX = (x0[0] - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
                            OutY = pMapOfB.iInnerBottom - (y0[0] - pMapOfB.fMinMapY) * pMapOfB.fMapScale;
                            if (ToCanvas)
                                MoveTo(OutX + 0.5, OutY + 0.5);
                            else
                            {
                                if (DxfArrayHead == null)
                                {
                                    DxfArrayHead = new TOutLines();
                                    DxfArray = DxfArrayHead;
                                    DxfArray.Next = null;
                                }
                                DxfArray = SetDxfNode(DxfArray, OutX, pMapOfB.iHeight - OutY);
                            }
                            OutX = (HimetData.x1 - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
                            OutY = pMapOfB.iInnerBottom - (HimetData.y1 - pMapOfB.fMinMapY) * pMapOfB.fMapScale;
                            if (ToCanvas)
                                LineTo(pMapOfB.Canvas, OutX + 0.5, OutY + 0.5);
                            else
                            {
                                if (DxfArrayHead == null)
                                {
                                    DxfArrayHead = new TOutLines();
                                    DxfArray = DxfArrayHead;
                                    DxfArray.Next = null;
                                }
                                DxfArray = SetDxfNode(DxfArray, OutX, pMapOfB.iHeight - OutY);
                            }
                        }
                        else if (!InSide)
                        {// 上一点和当前点均在区域外
                            // Both points outside: the canvas pen just follows without drawing.
                            if (ToCanvas)
                                MoveTo(OutX + 0.5, OutY + 0.5);
                            else
                                if (DxfArrayHead != null)
                                {
                                    pMapOfB.DXFR14Form.PolyLineToDxf(DxfArrayHead, iColor);
                                    DxfArrayHead = null;
                                }

                        }
                    }

                    // The current point becomes the previous one for the next step and for the
                    // next crossing search.
                    InSide = Out2;
                    x0[0] = HimetData.x1; y0[0] = HimetData.y1;
                    psData = HimetData.Next;
                    HimetData = psData;
                }
                p = p.Next;
            }
            // Any DXF piece still open at the end of the curve is written out.
            if (!Catch)
                if (!ToCanvas)
                    if (DxfArrayHead != null)
                    {
                        pMapOfB.DXFR14Form.PolyLineToDxf(DxfArrayHead, iColor);
                        DxfArrayHead = null;
                    }
            return false;
        }
        // if JustInBorder then if px is out of Range then just line to len to the border;
        // 判断曲线是不是有内点和外点，如有，则获得穿过区域边线的交点坐标。
        public void GetCrossPointOfCurveAndBorder(TTriangle pTriangleNet, double[] x0, double[] y0, double x1, double y1)
        {
            // Finds where the step from x0[0], y0[0] to x1, y1 crosses a border edge and writes it
            // into x0[0], y0[0]; if no border edge is crossed they keep the start point.
            TStraightLineCCFC Line = new TStraightLineCCFC();
            TStraightLineCCFC Border = new TStraightLineCCFC();
            THLineData pPos = new THLineData();

            double fromx = x0[0]; double fromy = y0[0];
            // When either line cannot be built, the midpoint of the step is used instead.
            if (!GenerateAStraightLineCCFC(fromx, fromy, x1, y1, Line))
            {
                x0[0] = (fromx + x1) / 2;
                y0[0] = (fromy + y1) / 2;
                return;
            }
            // The header is skipped; reassigning the parameter leaves the caller's reference
            // unchanged.
            pTriangleNet = pTriangleNet.Next;
            while (pTriangleNet != null)
            {// 求交点
                if (pTriangleNet.m_iStatus != 0)
                {// 对于区域的每一个三角形
                    // Only active triangles are searched, and only their edges with a null m_pEdge
                    // entry; edge i runs from vertex i to vertex (i+1)%3.
                    for (int i = 0; i < 3; i++)
                        if (pTriangleNet.m_pEdge[i] == null)
                        {//顺时针
                            int j = (i + 1) % 3;
                            if (!GenerateAStraightLineCCFC(pTriangleNet.m_pVertix[i].x, pTriangleNet.m_pVertix[i].y,
                                pTriangleNet.m_pVertix[j].x, pTriangleNet.m_pVertix[j].y, Border))
                            {
                                x0[0] = (fromx + x1) / 2;
                                y0[0] = (fromy + y1) / 2;
                                return;
                            }
                            // The first crossing found is taken from pPos.x1, pPos.y1, and only
                            // when pPos.x2 and pPos.y2 both lie strictly between 1e-7 and
                            // 0.9999999; otherwise the search moves on to the next border edge.
                            if (GetCrossPointofTwoStraightLineCCFC(pPos, Line, Border))
                                if (pPos.x2 > 1e-7 && pPos.x2 < 0.9999999 && pPos.y2 > 1e-7 && pPos.y2 < 0.9999999)
                                {// 交点在边界线上
                                    x0[0] = pPos.x1;
                                    y0[0] = pPos.y1;
                                    return;
                                }

                        }
                }
                pTriangleNet = pTriangleNet.Next;
            }
        }
        /// <summary>
        /// Draws every active triangle of the building net (BorderOrPoints 0) or of the
        /// settlement-point net (any other value) in blue, then CurrentT, if given, in red; edges
        /// with a null m_pEdge entry get pen width 2, others width 1.
        /// </summary>
        public void DrawTrangleNet(int BorderOrPoints, TMapOfBuilding pMapOfB, TTriangle CurrentT)
        {
            int i, j;
            TTriangle pT;
            int[] iTitle = new int[3];

            if (BorderOrPoints == 0)
                pT = pMapOfB.pTriangleNetOfBuilding.Next;
            else
                pT = pMapOfB.pTriangleNetOfSettlementPoints.Next;

            m_pen.Color = Color.Blue;
            while (pT != null)
            {
                if (pT.m_iStatus != 0)
                {
                    // Screen coordinates are truncated to int here, unlike the contour drawing.
                    iTitle[0] = (int)((pT.m_pVertix[0].x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft);
                    iTitle[1] = (int)(pMapOfB.iInnerBottom - (pT.m_pVertix[0].y - pMapOfB.fMinMapY) * pMapOfB.fMapScale);
                    MoveTo(iTitle[0], iTitle[1]);
                    // The width is set just before the LineTo that draws edge i, from vertex i to
                    // vertex i+1, so edge 0 comes from the first LineTo and edge 2 from the
                    // closing one.
                    if (pT.m_pEdge[0] != null)
                        m_pen.Width = 1;
                    else
                        m_pen.Width = 2;
                    for (i = 1; i < 3; i++)
                    {
                        j = (int)((pT.m_pVertix[i].x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft);
                        iTitle[2] = (int)(pMapOfB.iInnerBottom - (pT.m_pVertix[i].y - pMapOfB.fMinMapY) * pMapOfB.fMapScale);
                        LineTo(pMapOfB.Canvas, j, iTitle[2]);
                        if (pT.m_pEdge[i] != null)
                            m_pen.Width = 1;
                        else
                            m_pen.Width = 2;
                    }
                    LineTo(pMapOfB.Canvas, iTitle[0], iTitle[1]);
                }
                pT = pT.Next;
            }
            // CurrentT is drawn whatever its m_iStatus.
            if (CurrentT != null)
            {
                m_pen.Color = Color.Red;
                iTitle[0] = (int)((CurrentT.m_pVertix[0].x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft);
                iTitle[1] = (int)(pMapOfB.iInnerBottom - (CurrentT.m_pVertix[0].y - pMapOfB.fMinMapY) * pMapOfB.fMapScale);
                MoveTo(iTitle[0], iTitle[1]);
                if (CurrentT.m_pEdge[0] != null)
                    m_pen.Width = 1;
                else
                    m_pen.Width = 2;
                for (i = 1; i < 3; i++)
                {
                    j = (int)((CurrentT.m_pVertix[i].x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft);
                    iTitle[2] = (int)(pMapOfB.iInnerBottom - (CurrentT.m_pVertix[i].y - pMapOfB.fMinMapY) * pMapOfB.fMapScale);
                    LineTo(pMapOfB.Canvas, j, iTitle[2]);
                    if (CurrentT.m_pEdge[i] != null)
                        m_pen.Width = 1;
                    else
                        m_pen.Width = 2;
                }
                LineTo(pMapOfB.Canvas, iTitle[0], iTitle[1]);
            }
            // The pen is reset so later drawing starts black and one unit wide.
            m_pen.Color = Color.Black;
            m_pen.Width = 1;
        }
        /// <summary>
        /// Writes each vertex's h as a label centred on its screen position, to the canvas or to
        /// DXF; the list starts with a header, and a null list draws nothing.
        /// </summary>
        public void DrawingNoteLetterings(bool ToCanvas, TVertix pNodeLetterings, TMapOfBuilding pMapOfB, Color clBack, Color clFront, int iCof)
        {
            double x, y;
            TVertix pT = pNodeLetterings;
            TVertix p;
            string a = "";
            if (pT == null) return;
            SetFont(pMapOfB.CurveMapCfg.ThisCfg.m_cNoteFontName, pMapOfB.CurveMapCfg.ThisCfg.m_iNoteFontSize);
            p = pT.Next;
            while (p != null)
            {
                // With iCof 10, h is divided by 10 and shown with one decimal, so 125 shows as
                // 12.5 (separator per current culture); otherwise h is truncated, so 12.7 shows as
                // 12.
                if (iCof == 10)   //如果是0.1，就转换成0.1的倍数再输出
                    a = (p.h / iCof).ToString("f1");
                else
                    a = ((int)p.h).ToString();
                x = (p.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
                y = pMapOfB.iInnerBottom - (p.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale;
                // Half of TextSize with selector 0 comes off x and half with selector 1 off y to
                // centre the text.
                x -= TextSize(pMapOfB.Canvas, a, 0) / 2.0;
                y -= TextSize(pMapOfB.Canvas, a, 1) / 2.0;
                // DXF text uses y flipped with iHeight, like the curve points.
                if (ToCanvas)
                    TextOutA(pMapOfB.Canvas, clBack, clFront, x, y, a);
                else
                    pMapOfB.DXFR14Form.TextToDxf(x, pMapOfB.iHeight - y, 8, a);
                p = p.Next;
            }
        }
        /// <summary>
        /// Returns the triangle containing screen point x, y, or null when none does or when
        /// fMapScale is near zero, which would make the inverse mapping divide by zero.
        /// </summary>
        public TTriangle CatchTriagle(int BorderOrPoints, TMapOfBuilding pMapOfB, double x, double y, TTriangle pCurrentT)
        {
            TTriangle pT;
            double Xx, Yy;

            if (Math.Abs(pMapOfB.fMapScale) < 0.00001)
                return null;
            // Inverse of the screen mapping: with iInnerLeft 50, fMapScale 2 and fMinMapX 100,
            // screen x 250 maps to (250 - 50) / 2 + 100 = 200.
            Xx = (x - pMapOfB.iInnerLeft) / pMapOfB.fMapScale + pMapOfB.fMinMapX;
            Yy = (pMapOfB.iInnerBottom - y) / pMapOfB.fMapScale + pMapOfB.fMinMapY;
            // The last picked triangle is tried first, without checking m_iStatus; only then is
            // the chosen net scanned for the first active triangle containing the point.
            if (pCurrentT != null)
                if (IfPointInTheTriangle(pCurrentT, Xx, Yy))
                    return pCurrentT;

            if (BorderOrPoints == 0)
                pT = pMapOfB.pTriangleNetOfBuilding.Next;
            else
                pT = pMapOfB.pTriangleNetOfSettlementPoints.Next;
            while (pT != null)
            {
                if (pT.m_iStatus != 0 && IfPointInTheTriangle(pT, Xx, Yy))
                {// 区域没有被删去
                    break;
                }
                pT = pT.Next;
            }
            // pT is null here when the scan ran off the end of the net.
            return pT;
        }
        #endregion 以上为具体实现的各种方法
    }
}
