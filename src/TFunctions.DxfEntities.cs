/*
 * Turns DXF group-code and value line pairs into TDxfEntity nodes, and later draws those nodes
 * either onto a canvas or into a DXF writer. Most Load methods start just after an entity's name
 * line and read code/value pairs through the shared fields m_sDxfLine, m_iDxfCode, m_cDxfGroupName
 * and m_pPositionData. They tag a node with a numeric entity code, normally hand it to
 * AddAnEntity, and return the index of the group code 0 line that begins the next entity;
 * LoadNextEntity only skips. DrawingTheBackGround walks every layer's entity list and switches on
 * that same entity code to pick a Draw method, drawing text entities in a second pass. The Draw
 * methods here map world coordinates into the map's inner area with fMinMapX/Y, fMapScale,
 * iInnerLeft and iInnerBottom, and their DXF paths work with iHeight - y.
 */
using System;
using System.Drawing;

namespace Settlement10x
{
    partial class TFunctions
    {
        #region 2011-3-4 追加 为了实时记录DXF文件的信息
        /// <summary>
        /// Reads an ELLIPSE: 10/20 is the center, 11/21 the major-axis endpoint relative to the
        /// center, 40 the minor-to-major ratio kept in fres, and 41/42 the start and end
        /// parameters. iLineNum is the index of the entity name line. The loop starts on the first
        /// group code after it and returns the index of the next code 0 line, or cFileLines.Length
        /// if the lines run out, in which case no entity is added.
        /// </summary>
        public int LoadAELLIPSE(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            // The node from GetADxfEntityNode is only filed through AddAnEntity once a code 0 line
            // is reached.
            TDxfEntity pTempNode = GetADxfEntityNode();

            // Entity code 10 makes DrawingTheBackGround send this node to DrawADxfELLIPSE.
            pTempNode.ThisData.iEntityCode = 10;

            //已经读取了数制和对应这个图层的颜色信息
            int i = iLineNum + 1;
            // Lines come in pairs, a group code line and then its value line; i is advanced once
            // inside the body and once more by the loop, so each pass consumes exactly one pair.
            for(; i < cFileLines.Length; i++)
            {
                m_sDxfLine = cFileLines[i].Trim();
                // Convert.ToInt32 throws FormatException if the code line is not an integer, so
                // the pairing must stay aligned on code lines.
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                // Code 0 marks the start of the next entity, so the node is complete and is filed
                // under the layer name last read from group 8. The break leaves i on that code 0
                // line, and the name on line i + 1 is not read here.
                if(m_iDxfCode == 0)
                {
                    AddAnEntity(m_cDxfGroupName,  pTempNode, HeaderOfDxfMap);
                    break;
                }

                //取出数据母信息
                i++;
                m_sDxfLine = cFileLines[i].Trim();
                switch(m_iDxfCode)
                {
                    case 8:
                        // m_cDxfGroupName is a field, not a local, so an entity without a group 8
                        // is filed under whatever layer the previous entity set.
                        m_cDxfGroupName = m_sDxfLine;
                        break;
                    case 62:
                        pTempNode.ThisData.iColorNum = Convert.ToInt32(m_sDxfLine);
                        break;

                    // The center is absolute, so both of its coordinates go through
                    // GetMaxMinX/GetMaxMinY with HeaderOfDxfMap.
                    case 10:
                        pTempNode.PositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinX(pTempNode.PositionData.ThisData.x, HeaderOfDxfMap);
                        break;
                    case 20:
                        pTempNode.PositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinY(pTempNode.PositionData.ThisData.y, HeaderOfDxfMap);
                        break;
                    // 11/21 are offsets from the center, not positions, so they are stored in u/v
                    // without being passed to GetMaxMinX/GetMaxMinY.
                    case 11:
                        pTempNode.PositionData.ThisData.u = Convert.ToDouble(m_sDxfLine);
                        break;
                    case 21:
                        pTempNode.PositionData.ThisData.v = Convert.ToDouble(m_sDxfLine);
                        break;

                    case 40:
                        pTempNode.ThisData.fres = Convert.ToDouble(m_sDxfLine);
                        break;

                    //取得具体点坐标
                    case 41:
                        // Each 41 creates a new position node; DrawADxfELLIPSE reads the first
                        // node after PositionData as start parameter x and end parameter y, in
                        // radians.
                        m_pPositionData = GetAndInsertAPositionData(pTempNode);
                        m_pPositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        break;
                    // 42 writes into the node most recently created by 41, held in the shared
                    // field m_pPositionData, so it must come after 41.
                    case 42:
                        m_pPositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        break;

                    default:
                        break;
                }
            }
            return i;
        }

        /// <summary>
        /// Reads a CIRCLE: center from 10/20, radius from 40 into fres. Entity code 1 routes it to
        /// DrawADxfCIRCLE; the pair loop and return rule are the same as in LoadAELLIPSE.
        /// </summary>
        public int LoadACIRCLE(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            TDxfEntity pTempNode = GetADxfEntityNode();

            pTempNode.ThisData.iEntityCode = 1;

            //已经读取了数制和对应这个图层的颜色信息
            int i = iLineNum + 1;
            for (; i < cFileLines.Length; i++)
            {
                m_sDxfLine = cFileLines[i].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                if (m_iDxfCode == 0)
                {
                    AddAnEntity(m_cDxfGroupName, pTempNode,  HeaderOfDxfMap);
                    break;
                }

                //取出数据母信息
                i++;
                m_sDxfLine = cFileLines[i].Trim();
                switch (m_iDxfCode)
                {
                    case 8:
                        m_cDxfGroupName = m_sDxfLine;
                        break;
                    case 62:
                        pTempNode.ThisData.iColorNum = Convert.ToInt32(m_sDxfLine);
                        break;

                    case 10:
                        pTempNode.PositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinX(pTempNode.PositionData.ThisData.x, HeaderOfDxfMap);
                        break;
                    case 20:
                        pTempNode.PositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinY(pTempNode.PositionData.ThisData.y, HeaderOfDxfMap);
                        break;

                    case 40:
                        pTempNode.ThisData.fres = Convert.ToDouble(m_sDxfLine);
                        break;

                    default:
                        break;
                }
            }
            return i;
        }

        /// <summary>
        /// Reads an ARC: center from 10/20, radius from 40, and start and end angles from 50 and 51
        /// into u and v, which DrawADxfARC turns into a GDI+ start angle and sweep. Entity code 2.
        /// </summary>
        public int LoadAnARC(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            TDxfEntity pTempNode = GetADxfEntityNode();

            pTempNode.ThisData.iEntityCode = 2;

            //已经读取了数制和对应这个图层的颜色信息
            int i = iLineNum + 1;
            for (; i < cFileLines.Length; i++)
            {
                m_sDxfLine = cFileLines[i].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                if (m_iDxfCode == 0)
                {
                    AddAnEntity(m_cDxfGroupName, pTempNode, HeaderOfDxfMap);
                    break;
                }

                //取出数据母信息
                i++;
                m_sDxfLine = cFileLines[i].Trim();
                switch (m_iDxfCode)
                {
                    case 8:
                        m_cDxfGroupName = m_sDxfLine;
                        break;
                    case 62:
                        pTempNode.ThisData.iColorNum = Convert.ToInt32(m_sDxfLine);
                        break;

                    case 10:
                        pTempNode.PositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinX(pTempNode.PositionData.ThisData.x, HeaderOfDxfMap);
                        break;
                    case 20:
                        pTempNode.PositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinY(pTempNode.PositionData.ThisData.y, HeaderOfDxfMap);
                        break;

                    case 40:
                        pTempNode.ThisData.fres = Convert.ToDouble(m_sDxfLine);
                        break;
                    // Angles are kept as read, in degrees measured counter-clockwise from the x
                    // axis as DXF defines them; no conversion to radians happens here.
                    case 50:
                        pTempNode.PositionData.ThisData.u = Convert.ToDouble(m_sDxfLine);
                        break;
                    case 51:
                        pTempNode.PositionData.ThisData.v = Convert.ToDouble(m_sDxfLine);
                        break;

                    default:
                        break;
                }
            }
            return i;
        }

        /// <summary>
        /// Reads a LINE with its start point in x/y (10/20) and its end point in u/v (11/21). Both
        /// ends are absolute positions, so all four values pass through GetMaxMinX/GetMaxMinY.
        /// Entity code 3.
        /// </summary>
        public int LoadALINE(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            TDxfEntity pTempNode = GetADxfEntityNode();

            pTempNode.ThisData.iEntityCode = 3;

            //已经读取了数制和对应这个图层的颜色信息
            int i = iLineNum + 1;
            for (; i < cFileLines.Length; i++)
            {
                m_sDxfLine = cFileLines[i].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                if (m_iDxfCode == 0)
                {
                    AddAnEntity(m_cDxfGroupName, pTempNode, HeaderOfDxfMap);
                    break;
                }

                //取出数据母信息
                i++;
                m_sDxfLine = cFileLines[i].Trim();
                switch (m_iDxfCode)
                {
                    case 8:
                        m_cDxfGroupName = m_sDxfLine;
                        break;
                    case 62:
                        pTempNode.ThisData.iColorNum = Convert.ToInt32(m_sDxfLine);
                        break;

                    case 10:
                        pTempNode.PositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinX(pTempNode.PositionData.ThisData.x, HeaderOfDxfMap);
                        break;
                    case 20:
                        pTempNode.PositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinY(pTempNode.PositionData.ThisData.y, HeaderOfDxfMap);
                        break;

                    case 11:
                        pTempNode.PositionData.ThisData.u = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinX(pTempNode.PositionData.ThisData.u, HeaderOfDxfMap);
                        break;
                    case 21:
                        pTempNode.PositionData.ThisData.v = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinY(pTempNode.PositionData.ThisData.v, HeaderOfDxfMap);
                        break;

                    default:
                        break;
                }
            }
            return i;
        }

        /// <summary>
        /// Reads an LWPOLYLINE whose vertices arrive as repeated 10/20 pairs; each 10 creates a
        /// position node and the following 20 fills its y. Entity code 4.
        /// </summary>
        public int LoadALWPOLYLINE(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            TDxfEntity pTempNode = GetADxfEntityNode();

            pTempNode.ThisData.iEntityCode = 4;
            // fres holds the group 70 flags and starts at 0, so a polyline without group 70 is
            // drawn open; DrawADxfLWPOLYLINE closes the shape only when fres is 1.
            pTempNode.ThisData.fres = 0;

            //已经读取了数制和对应这个图层的颜色信息
            int i = iLineNum + 1;
            for (; i < cFileLines.Length; i++)
            {
                //共通的部分
                m_sDxfLine = cFileLines[i].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);

                if (m_iDxfCode == 0)
                {
                    AddAnEntity(m_cDxfGroupName, pTempNode, HeaderOfDxfMap);
                    break;
                }

                //取出数据母信息
                i++;
                m_sDxfLine = cFileLines[i].Trim();
                switch (m_iDxfCode)
                {
                    case 8:
                        m_cDxfGroupName = m_sDxfLine;
                        break;
                    case 62:
                        pTempNode.ThisData.iColorNum = Convert.ToInt32(m_sDxfLine);
                        break;
                    case 70:
                        pTempNode.ThisData.fres = Convert.ToDouble(m_sDxfLine);
                        break;

                    case 10:
                        // The new node is kept in m_pPositionData so the next 20 can complete it;
                        // for example the pairs 10=0, 20=0, 10=5, 20=0 yield two nodes, (0,0) and
                        // (5,0).
                        m_pPositionData = GetAndInsertAPositionData(pTempNode);
                        m_pPositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinX(m_pPositionData.ThisData.x, HeaderOfDxfMap);
                        break;

                    // The y goes into whatever node m_pPositionData holds, so each 20 must follow
                    // its own 10.
                    case 20:
                        m_pPositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinY(m_pPositionData.ThisData.y, HeaderOfDxfMap);
                        break;

                    default:
                        break;
                }
            }
            return i;
        }

        /// <summary>
        /// Reads an old-style POLYLINE, whose vertices are separate VERTEX entities closed by
        /// SEQEND. The first loop reads the header up to the first VERTEX; the second collects
        /// vertex coordinates until SEQEND; the code/value pairs of SEQEND are then skipped. Entity
        /// code 5. If the lines run out before VERTEX or SEQEND, the method returns without adding
        /// the node.
        /// </summary>
        public int LoadAPOLYLINE(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            TDxfEntity pTempNode = GetADxfEntityNode();
            // cTt keeps the layer name from the header's group 8, because the case 0 branches
            // below overwrite m_cDxfGroupName with entity names such as VERTEX.
            string cTt = "";

            pTempNode.ThisData.iEntityCode = 5;
            pTempNode.ThisData.fres = 0;

            //已经读取了数制和对应这个图层的颜色信息
            int i = iLineNum + 1;
            // Unlike the other loaders, code 0 does not stop this loop by itself: its value is
            // read as an entity name, and only the name VERTEX ends the header. The header's own
            // 10/20 pair has no case here, so it never becomes a vertex.
            for (; i < cFileLines.Length; i++)
            {
                //共通的部分
                m_sDxfLine = cFileLines[i].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                i++;
                m_sDxfLine = cFileLines[i].Trim();
                switch (m_iDxfCode)
                {
                    case 0:
                        m_cDxfGroupName = m_sDxfLine;
                        break;
                    case 8:
                        m_cDxfGroupName = m_sDxfLine;
                        cTt = m_cDxfGroupName;
                        break;
                    case 62:
                        pTempNode.ThisData.iColorNum = Convert.ToInt32(m_sDxfLine);
                        break;
                    case 70:
                        pTempNode.ThisData.fres = Convert.ToDouble(m_sDxfLine);
                        break;
                }

                if (m_iDxfCode == 0 && m_cDxfGroupName == "VERTEX")
                {
                    break;
                }
            }

            //图元全体
            i++;
            // i was moved past the VERTEX name line just before this loop, so it starts on the
            // first group code of the first vertex. Each VERTEX's 10 creates one node and its 20
            // fills the y; other vertex codes fall to default.
            for (; i < cFileLines.Length; i++)
            {
                m_sDxfLine = cFileLines[i].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);

                i++;
                m_sDxfLine = cFileLines[i].Trim();
                switch (m_iDxfCode)
                {
                    case 0:
                        m_cDxfGroupName = m_sDxfLine;
                        break;

                    case 10:
                        m_pPositionData = GetAndInsertAPositionData(pTempNode);
                        m_pPositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinX(m_pPositionData.ThisData.x, HeaderOfDxfMap);
                        break;

                    case 20:
                        m_pPositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinY(m_pPositionData.ThisData.y, HeaderOfDxfMap);
                        break;

                    default:
                        break;
                }

                // On SEQEND the node is filed under the header's layer in cTt, i steps past the
                // SEQEND name, and the inner loop skips SEQEND's pairs up to the next code 0. Both
                // loops then stop, so the returned index points at that code 0 line.
                if (m_iDxfCode == 0 && m_cDxfGroupName == "SEQEND")
                {
                    AddAnEntity(cTt, pTempNode, HeaderOfDxfMap);
                    i++;
                    for (; i < cFileLines.Length; i++)
                    {
                        m_sDxfLine = cFileLines[i].Trim();
                        m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                        if (m_iDxfCode == 0)
                            break;
                        i++;
                    }
                    break;
                }
            }
            return i;
        }

        /// <summary>
        /// Reads a SPLINE from its fit points (11/21) only; control points in 10/20 fall to
        /// default, so a spline given only by control points gets no position nodes. Entity code 6,
        /// which DrawingTheBackGround draws through DrawADxfPOLYLINE just like code 5.
        /// </summary>
        public int LoadASPLINE(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            TDxfEntity pTempNode = GetADxfEntityNode();

            pTempNode.ThisData.iEntityCode = 6;
            pTempNode.ThisData.fres = 0;

            //已经读取了数制和对应这个图层的颜色信息
            int i = iLineNum + 1;
            for (; i < cFileLines.Length; i++)
            {
                m_sDxfLine = cFileLines[i].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                if (m_iDxfCode == 0)
                {
                    AddAnEntity(m_cDxfGroupName, pTempNode, HeaderOfDxfMap);
                    break;
                }

                //取出数据母信息
                i++;
                m_sDxfLine = cFileLines[i].Trim();
                switch (m_iDxfCode)
                {
                    case 8:
                        m_cDxfGroupName = m_sDxfLine;
                        break;
                    case 62:
                        pTempNode.ThisData.iColorNum = Convert.ToInt32(m_sDxfLine);
                        break;
                    case 70:
                        // Group 70 flags go into fres, as for LWPOLYLINE.
                        pTempNode.ThisData.fres = Convert.ToDouble(m_sDxfLine);
                        break;

                    case 11:
                        m_pPositionData = GetAndInsertAPositionData(pTempNode);
                        m_pPositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinX(m_pPositionData.ThisData.x, HeaderOfDxfMap);
                        break;

                    case 21:
                        m_pPositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinY(m_pPositionData.ThisData.y, HeaderOfDxfMap);
                        break;

                    default:
                        break;
                }
            }
            return i;
        }

        /// <summary>
        /// Fallback for entity types without their own loader: keeps only layer, color and a single
        /// 10/20 point, with entity code 9 for DrawADxfDefault.
        /// </summary>
        public int DefaultLoad(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            TDxfEntity pTempNode = null;

            pTempNode = GetADxfEntityNode();
            pTempNode.ThisData.iEntityCode = 9;

            // bPX and bPY record whether 10 and 20 were both seen; at the next code 0 the node is
            // added only if both are true, so entities without a full point are dropped.
            bool bPX = false, bPY = false;

            //已经读取了数制和对应这个图层的颜色信息
            int i = iLineNum + 1;
            for (; i < cFileLines.Length; i++)
            {
                m_sDxfLine = cFileLines[i].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                if (m_iDxfCode == 0)
                {
                    if (bPX && bPY)
                        AddAnEntity(m_cDxfGroupName, pTempNode, HeaderOfDxfMap);
                    break;
                }

                //取出数据母信息
                i++;
                m_sDxfLine = cFileLines[i].Trim();
                switch (m_iDxfCode)
                {
                    case 8:
                        m_cDxfGroupName = m_sDxfLine;
                        break;
                    case 62:
                        pTempNode.ThisData.iColorNum = Convert.ToInt32(m_sDxfLine);
                        break;

                    case 10:
                        pTempNode.PositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinX(pTempNode.PositionData.ThisData.x, HeaderOfDxfMap);
                        bPX = true;
                        break;

                    case 20:
                        pTempNode.PositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinY(pTempNode.PositionData.ThisData.y, HeaderOfDxfMap);
                        bPY = true;
                        break;

                    default:
                        break;
                }
            }
            return i;
        }

        /// <summary>
        /// Skips an entity without storing anything: it consumes the code/value pairs and returns
        /// the index of the next code 0 line, or cFileLines.Length at the end.
        /// </summary>
        public int LoadNextEntity(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            int i = iLineNum + 1;
            for (; i < cFileLines.Length; i++)
            {
                m_sDxfLine = cFileLines[i].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                if (m_iDxfCode == 0)
                {
                    break;
                }
                i++;
                m_sDxfLine = cFileLines[i].Trim();
            }

            return i;
        }

        /// <summary>
        /// Reads a POINT: layer, color and the 10/20 position, with entity code 7 for
        /// DrawADxfPOINT.
        /// </summary>
        public int LoadAPOINT(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            TDxfEntity pTempNode = GetADxfEntityNode();

            pTempNode.ThisData.iEntityCode = 7;

            //已经读取了数制和对应这个图层的颜色信息
            int i = iLineNum + 1;
            for (; i < cFileLines.Length; i++)
            {
                m_sDxfLine = cFileLines[i].Trim();
                m_iDxfCode = Convert.ToInt32(m_sDxfLine);
                if (m_iDxfCode == 0)
                {
                    AddAnEntity(m_cDxfGroupName, pTempNode, HeaderOfDxfMap);
                    break;
                }

                //取出数据母信息
                i++;
                m_sDxfLine = cFileLines[i].Trim();
                switch (m_iDxfCode)
                {
                    case 8:
                        m_cDxfGroupName = m_sDxfLine;
                        break;
                    case 62:
                        pTempNode.ThisData.iColorNum = Convert.ToInt32(m_sDxfLine);
                        break;
                    case 10:
                        pTempNode.PositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinX(pTempNode.PositionData.ThisData.x, HeaderOfDxfMap);
                        break;
                    case 20:
                        pTempNode.PositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinY(pTempNode.PositionData.ThisData.y, HeaderOfDxfMap);
                        break;
                    default:
                        break;
                }
            }
            return i;
        }

        /// <summary>
        /// Reads a TEXT: insertion point from 10/20, height from 40, content from group 1, and
        /// rotation either from 50 or derived from 11/21. Entity code 8, which DrawingTheBackGround
        /// draws only in its second pass.
        /// </summary>
        public int LoadATEXT(string[] cFileLines, int iLineNum, TDxfMap HeaderOfDxfMap)
        {
            TDxfEntity pTempNode = GetADxfEntityNode();

            pTempNode.ThisData.iEntityCode = 8;

            // Defaults describe a rotation of almost zero: fres near 0 degrees and (u, v) near (1,
            // 0), the cosine and sine of 0, so a TEXT with neither 50 nor 11/21 keeps a
            // zero-degree direction.
            pTempNode.ThisData.fres = 0.000000001;

            pTempNode.PositionData.ThisData.u = 0.9999999999;
            pTempNode.PositionData.ThisData.v = 0.0000000001;

            //已经读取了数制和对应这个图层的颜色信息
            int i = iLineNum + 1;
            for (; i < cFileLines.Length; i++)
            {
                m_sDxfLine = cFileLines[i].Trim();
                if (m_sDxfLine == null)
                    break;

                m_iDxfCode = Convert.ToInt32(m_sDxfLine);

                if (m_iDxfCode == 0)
                {
                    AddAnEntity(m_cDxfGroupName, pTempNode, HeaderOfDxfMap);
                    break;
                }

                //取出数据母信息
                i++;
                m_sDxfLine = cFileLines[i].Trim();
                switch (m_iDxfCode)
                {
                    case 8:
                        m_cDxfGroupName = m_sDxfLine;
                        break;
                    case 62:
                        pTempNode.ThisData.iColorNum = Convert.ToInt32(m_sDxfLine);
                        break;

                    case 10:
                        pTempNode.PositionData.ThisData.x = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinX(pTempNode.PositionData.ThisData.x, HeaderOfDxfMap);
                        break;
                    case 20:
                        pTempNode.PositionData.ThisData.y = Convert.ToDouble(m_sDxfLine);
                        GetMaxMinY(pTempNode.PositionData.ThisData.y, HeaderOfDxfMap);
                        break;

                    // Text height goes into the position's z, because fres is used for the
                    // rotation angle.
                    case 40:
                        pTempNode.PositionData.ThisData.z = Convert.ToDouble(m_sDxfLine);
                        break;

                    //文字内容
                    case 1:
                        // The raw line, not the trimmed one, is split on ';'. With two or more
                        // pieces, the second piece is used with '}' turned into a space; otherwise
                        // the whole line is used. The result is trimmed, so "abc;Hello}" gives
                        // "Hello" and "Hello" stays "Hello".
                        pTempNode.ThisData.cText = "?";

                        string[] cTt = cFileLines[i].Split(';');
                        if (cTt != null)
                        {
                            if (cTt.Length > 1)
                                pTempNode.ThisData.cText = cTt[1].Replace('}',' ');
                            else
                                pTempNode.ThisData.cText = cTt[0];
                            pTempNode.ThisData.cText = pTempNode.ThisData.cText.Trim();
                        }
                        break;

                    // 50 is the rotation in degrees; u and v become its cosine and sine, so 90
                    // gives u of about 0 and v of 1.
                    case 50:
                        pTempNode.ThisData.fres = Convert.ToDouble(m_sDxfLine);
                        pTempNode.PositionData.ThisData.u = Math.Cos(pTempNode.ThisData.fres * Math.PI / 180);
                        pTempNode.PositionData.ThisData.v = Math.Sin(pTempNode.ThisData.fres * Math.PI / 180);
                        break;
                    case 11:
                        pTempNode.PositionData.ThisData.u = Convert.ToDouble(m_sDxfLine);
                        break;
                    case 21:
                        pTempNode.PositionData.ThisData.v = Convert.ToDouble(m_sDxfLine);
                        // After 21, fres is rebuilt from u as the arccosine in degrees, but only
                        // while |u| is below 0.9999999. When v is below 0.000001 the angle becomes
                        // 360 minus fres, so u = 0, v = -1 gives 90 and then 270. With |u| at 1
                        // the arccosine step is skipped and the earlier fres is used for the v
                        // test.
                        if (Math.Abs(pTempNode.PositionData.ThisData.u) < 0.9999999)
                            pTempNode.ThisData.fres = Math.Acos(pTempNode.PositionData.ThisData.u) * 180 / Math.PI;
                        if (pTempNode.PositionData.ThisData.v < 0.000001)
                            pTempNode.ThisData.fres = 360 - pTempNode.ThisData.fres;
                        break;

                    default:
                        break;
                }
            }
            return i;
        }
        #endregion 追加

        #region 以下是作图部分
        /// <summary>
        /// Draws every entity of every layer whose iStandardflags is not negative, either onto
        /// pMapOfB.Canvas (ToCanvas true) or into pMapOfB.DXFR14Form. m_font is replaced on each
        /// call, and pen and brush share one colour chosen by map type.
        /// </summary>
        public void DrawingTheBackGround(bool ToCanvas, TMapOfBuilding pMapOfB)
        {
            m_font = new Font("宋体", 9);
            
            // iMapType 0 uses DxfBackGroundColor; any other value uses
            // DxfBackGroundColorOfBuilding.
            if (pMapOfB.iMapType == 0)
            {
                m_brush.Color = pMapOfB.pProject.ThisPJ.DxfBackGroundColor;
                m_pen.Color = pMapOfB.pProject.ThisPJ.DxfBackGroundColor;
            }
            else
            {
                m_brush.Color = pMapOfB.pProject.ThisPJ.DxfBackGroundColorOfBuilding;
                m_pen.Color = pMapOfB.pProject.ThisPJ.DxfBackGroundColorOfBuilding;
            }

            // The layer list and each entity list are walked from Next, so their head nodes are
            // never drawn.
            TDxfMap pNode = pMapOfB.pProject.pDxfMap.Next;
            TDxfEntity pTemp;

            while (pNode != null)
            {
                //共通的部分
                pTemp = pNode.LayerEntities.Next;
                //将该图层的状态作为图层状态的判别基准。如果该层的状态是消除状态，将不进行处理了
                if (pNode.ThisData.iStandardflags >= 0)
                {
                    while (pTemp != null)
                    {
                        // Entity codes match those set by the loaders: 1 circle, 2 arc, 3 line, 4
                        // LWPOLYLINE, 5 POLYLINE and 6 SPLINE (both through DrawADxfPOLYLINE), 7
                        // point, 9 default, 10 ellipse. Code 8, text, is left for the second pass,
                        // and codes without a case are ignored.
                        switch (pTemp.ThisData.iEntityCode)
                        {
                            case 1: DrawADxfCIRCLE(ToCanvas, pTemp, pMapOfB); break;
                            case 2: DrawADxfARC(ToCanvas, pTemp, pMapOfB); break;
                            case 3: DrawADxfLINE(ToCanvas, pTemp, pMapOfB); break;
                            case 4: DrawADxfLWPOLYLINE(ToCanvas, pTemp, pMapOfB); break;
                            case 5: DrawADxfPOLYLINE(ToCanvas, pTemp, pMapOfB); break;
                            case 6: DrawADxfPOLYLINE(ToCanvas, pTemp, pMapOfB); break;
                            case 7: DrawADxfPOINT(ToCanvas, pTemp, pMapOfB); break;
                            case 8: break;
                            case 9: DrawADxfDefault(ToCanvas, pTemp, pMapOfB); break;
                            case 10: DrawADxfELLIPSE(ToCanvas, pTemp, pMapOfB); break;
                        }
                        pTemp = pTemp.Next;
                    }
                }
                pNode = pNode.Next;
            }

            // The second pass draws only text, after all other entities of all layers, so on the
            // canvas text is painted over the geometry; it uses the same iStandardflags >= 0 rule.
            pNode = pMapOfB.pProject.pDxfMap.Next;
            while (pNode != null)
            {
                pTemp = pNode.LayerEntities.Next;
                if (pNode.ThisData.iStandardflags >= 0)
                {
                    while (pTemp != null)
                    {
                        if (pTemp.ThisData.iEntityCode == 8)
                            DrawADxfTEXT(ToCanvas, pTemp, pMapOfB);
                        pTemp = pTemp.Next;
                    }
                }
                pNode = pNode.Next;
            }
            // Pen and brush go back to black so drawing after this call does not keep the
            // background colour.
            m_brush.Color = Color.Black;
            m_pen.Color = Color.Black;
        }

        /// <summary>
        /// Draws an ELLIPSE as a polyline by stepping its parameter from the start value to the end
        /// value in 0.09 rad steps and then adding the exact end point. On the canvas it uses
        /// MoveTo/LineTo; for DXF it collects the points in a TOutLines list and writes them as one
        /// polyline.
        /// </summary>
        public void DrawADxfELLIPSE(bool ToCanvas, TDxfEntity pLayerEntities, TMapOfBuilding pMapOfB)
        {
            double x, y;
            TOutLines pOutLines;
            TOutLines pStart = null;
            pOutLines = null;

            double fC=0, fa;
            // fC scales the cosine term and fa = fC times the ratio in fres scales the sine term,
            // so fC acts as the major semi-axis and fa as the minor one; fC 10 with ratio 0.5
            // gives fa 5.
            fC = DS(pLayerEntities.PositionData.ThisData.u, pLayerEntities.PositionData.ThisData.v, 0, 0, 0, 0);    //C
            fa = fC * pLayerEntities.ThisData.fres;    //a
            // sita is the negated GetAngle result for the major-axis vector (u, v); the point
            // formulas below rotate by -sita, which is a rotation by GetAngle's value.
            double sita = -GetAngle(pLayerEntities.PositionData.ThisData.u, pLayerEntities.PositionData.ThisData.v);
            double fctr_A, fctr_B, fax, fby, dsx, dsy;
            double cst = Math.Cos(sita), snt = Math.Sin(sita);
            // Start and end parameters come from the first node after PositionData, filled by
            // groups 41/42 in LoadAELLIPSE, so that node must exist.
            fctr_A = pLayerEntities.PositionData.Next.ThisData.x;
            fctr_B = pLayerEntities.PositionData.Next.ThisData.y;
            // An end below the start means the range wraps past 2π; adding 2π keeps the loop
            // increasing, so start 5.0 and end 1.0 become 5.0 to about 7.28.
            if (fctr_B < fctr_A)
                fctr_B += 2 * Math.PI;
            // Point on the unrotated ellipse, (fC·cos t, fa·sin t), which is then rotated and
            // offset by the center to give world coordinates dsx, dsy.
            fax = fC * Math.Cos(fctr_A);
            fby = fa * Math.Sin(fctr_A);
            dsx = pLayerEntities.PositionData.ThisData.x + fax * cst + fby * snt;
            dsy = pLayerEntities.PositionData.ThisData.y - fax * snt + fby * cst;
            // World to screen: x grows from iInnerLeft and y is measured upward from iInnerBottom.
            // With fMinMapX 100, scale 2 and iInnerLeft 10, world x 105 gives 20; with fMinMapY 50
            // and iInnerBottom 500, world y 60 gives 480.
            x = (dsx - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft; //最小X
            y = pMapOfB.iInnerBottom - (dsy - pMapOfB.fMinMapY) * pMapOfB.fMapScale;//最小Y
            //判断是打印还是输出Dxf
            if (ToCanvas)
                MoveTo(x, y);
            else
            {
                pOutLines = new TOutLines();
                pStart = pOutLines;
                pStart.Next = null;
                // pOutLines keeps the list's head for PolyLineToDxf, while pStart is replaced by
                // SetDxfNode's result and passed to the next call. y is written as iHeight - y, so
                // with height 600 a screen y of 480 becomes 120.
                pStart = SetDxfNode(pStart, x, pMapOfB.iHeight - y);
            }
            // A step of 0.09 rad is about 5.2 degrees, so a full ellipse from 0 to 2π takes about
            // 70 segments.
            fctr_A += 0.09;
            while (fctr_A < fctr_B)
            {
                fax = fC * Math.Cos(fctr_A);
                fby = fa * Math.Sin(fctr_A);
                dsx = pLayerEntities.PositionData.ThisData.x + fax * cst + fby * snt;
                dsy = pLayerEntities.PositionData.ThisData.y - fax * snt + fby * cst;
               
                x = (dsx - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft; //最小X
                y = pMapOfB.iInnerBottom - (dsy - pMapOfB.fMinMapY) * pMapOfB.fMapScale;//最小Y

                if (ToCanvas)
                    LineTo(pMapOfB.Canvas, x, y);
                else
                    pStart = SetDxfNode(pStart, x, pMapOfB.iHeight - y);

                fctr_A += 0.09;
            }
            // The stepping loop stops before reaching fctr_B, so the end parameter is drawn
            // exactly here.
            fax = fC * Math.Cos(fctr_B);
            fby = fa * Math.Sin(fctr_B);
            dsx = pLayerEntities.PositionData.ThisData.x + fax * cst + fby * snt;
            dsy = pLayerEntities.PositionData.ThisData.y - fax * snt + fby * cst;
            x = (dsx - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft; //最小X
            y = pMapOfB.iInnerBottom - (dsy - pMapOfB.fMinMapY) * pMapOfB.fMapScale;//最小Y
            if (ToCanvas)
                LineTo(pMapOfB.Canvas, x, y);
            else
                pStart = SetDxfNode(pStart, x, pMapOfB.iHeight - y);
            //判断是打印还是输出Dxf
            if (!ToCanvas)
                pMapOfB.DXFR14Form.PolyLineToDxf(pOutLines, pLayerEntities.ThisData.iColorNum);
        }

        /// <summary>
        /// Draws a CIRCLE as an ellipse in the square box around the mapped center, or writes it
        /// with CircleToDxf using the flipped y.
        /// </summary>
        public void DrawADxfCIRCLE(bool ToCanvas, TDxfEntity pLayerEntities, TMapOfBuilding pMapOfB)
        {
            double x, y, R;
            TPositionOfDxfEntities pTempPosition = pLayerEntities.PositionData;
            x = (pTempPosition.ThisData.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft; //最小X
            y = pMapOfB.iInnerBottom - (pTempPosition.ThisData.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale;//最小Y
            R = pLayerEntities.ThisData.fres * pMapOfB.fMapScale;
            // The radius is raised to at least 0.6 after scaling, so radius 0.1 at scale 2 becomes
            // 0.2 and then 0.6, and a tiny circle still has a visible size.
            if (R < 0.6) R = 0.6;
            if (ToCanvas)
            {
                Ellipse(pMapOfB.Canvas, x - R, y - R, 2 * R, 2 * R);
            }
            else
                pMapOfB.DXFR14Form.CircleToDxf(x, pMapOfB.iHeight - y, R, pLayerEntities.ThisData.iColorNum);
        }

        /// <summary>
        /// Draws an ARC with the same mapping and 0.6 minimum radius as a circle; the DXF branch
        /// passes the stored angles u and v unchanged, with only the center's y flipped.
        /// </summary>
        public void DrawADxfARC(bool ToCanvas, TDxfEntity pLayerEntities, TMapOfBuilding pMapOfB)
        {
            double x, y, R,fcof;
            TPositionOfDxfEntities pTempPosition = pLayerEntities.PositionData;
            x = (pTempPosition.ThisData.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft; //最小X
            y = pMapOfB.iInnerBottom - (pTempPosition.ThisData.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale;//最小Y
            R = pLayerEntities.ThisData.fres * pMapOfB.fMapScale;
            if (R < 0.6) R = 0.6;
            fcof = pMapOfB.fCofForPrinter;

            // GDI+ angles run clockwise because y is flipped. Start 360 - v with sweep v - u
            // reproduces the counter-clockwise DXF arc. For example, u = 30 and v = 90 give start
            // 270 and sweep 60. An arc crossing 0 degrees (u = 350, v = 10) gets 360 added to its
            // sweep: start 350 and sweep 20.
            if (ToCanvas)
            {
                if (Math.Abs(x) > 655350f) x = 655300f;
                if (Math.Abs(y) > 655350f) y = 655350f;
                if (Math.Abs(R) > 655350f) R = 655400f;
                double fSweep = pTempPosition.ThisData.v - pTempPosition.ThisData.u;
                if (fSweep < 0) fSweep += 360;
                pMapOfB.Canvas.DrawArc(m_pen, (int)(x - R), (int)(y - R), (int)(2 * R), (int)(2 * R),
                                               (float)(360 - pTempPosition.ThisData.v), (float)fSweep);
            }
            else
                pMapOfB.DXFR14Form.ArcToDxf(x, pMapOfB.iHeight - y, R, pTempPosition.ThisData.u, pTempPosition.ThisData.v, pLayerEntities.ThisData.iColorNum);
        }

        /// <summary>
        /// Draws a LINE from mapped (x, y) to mapped (u, v). On the canvas MoveTo sets the start
        /// and LineTo draws to the end; otherwise DrawingALineToDxf receives the screen coordinates
        /// together with iHeight.
        /// </summary>
        public void DrawADxfLINE(bool ToCanvas, TDxfEntity pLayerEntities, TMapOfBuilding pMapOfB)
        {
            double x, y, pointX, pointY;
            TPositionOfDxfEntities pTempPosition = pLayerEntities.PositionData;
            x = (pTempPosition.ThisData.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft; //最小X
            y = pMapOfB.iInnerBottom - (pTempPosition.ThisData.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale;//最小Y

            pointX = (pTempPosition.ThisData.u - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft; //最小X
            pointY = pMapOfB.iInnerBottom - (pTempPosition.ThisData.v - pMapOfB.fMinMapY) * pMapOfB.fMapScale;//最小Y

            if (ToCanvas)
            {
                MoveTo(x, y);
                LineTo(pMapOfB.Canvas, pointX, pointY);
            }
            else
                DrawingALineToDxf(pMapOfB.DXFR14Form, pMapOfB.iHeight, pLayerEntities.ThisData.iColorNum, x, y, pointX, pointY);
        }

        /// <summary>
        /// Draws an LWPOLYLINE through its vertex nodes in list order, starting at
        /// PositionData.Next, so at least one vertex node must exist. For DXF the points are
        /// collected in a TOutLines list and written with PolyLineToDxf.
        /// </summary>
        public void DrawADxfLWPOLYLINE(bool ToCanvas, TDxfEntity pLayerEntities, TMapOfBuilding pMapOfB)
        {
            double x, y;
            TOutLines pOutLines;
            TOutLines pStart = null;
            pOutLines = null;
            TPositionOfDxfEntities pTempPosition = pLayerEntities.PositionData.Next;
            x = (pTempPosition.ThisData.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft; //最小X
            y = pMapOfB.iInnerBottom - (pTempPosition.ThisData.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale;//最小Y
            //判断是打印还是输出Dxf
            if (ToCanvas)
                MoveTo(x, y);
            else
            {
                pOutLines = new TOutLines();
                pStart = pOutLines;
                pStart.Next = null;
                pStart = SetDxfNode(pStart, x, pMapOfB.iHeight - y);
            }

            // The first vertex was already used for MoveTo or the first DXF node, so the walk
            // continues from the second.
            pTempPosition = pTempPosition.Next;
            while (pTempPosition != null)
            {

                x = (pTempPosition.ThisData.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft; //最小X
                y = pMapOfB.iInnerBottom - (pTempPosition.ThisData.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale;//最小Y

                if (ToCanvas)
                    LineTo(pMapOfB.Canvas, x, y);
                else
                    pStart = SetDxfNode(pStart, x, pMapOfB.iHeight - y);

                pTempPosition = pTempPosition.Next;
            }
            //判断某多边形闭合性
            if (Math.Abs(pLayerEntities.ThisData.fres - 1) < 0.001)
            {
                // For a closed polyline (fres within 0.001 of 1, the group 70 value) the first
                // vertex is repeated at the end, so a square of 4 vertices gives 5 points.
                pTempPosition = pLayerEntities.PositionData.Next;
                x = (pTempPosition.ThisData.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft; //最小X
                y = pMapOfB.iInnerBottom - (pTempPosition.ThisData.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale;//最小Y
                if (ToCanvas)
                    LineTo(pMapOfB.Canvas, x, y);
                else
                    pStart = SetDxfNode(pStart, x, pMapOfB.iHeight - y);
            }

            //判断是打印还是输出Dxf
            if (!ToCanvas)
                pMapOfB.DXFR14Form.PolyLineToDxf(pOutLines, pLayerEntities.ThisData.iColorNum);
        }
        #endregion
    }
}
