/*
 * Prepares building maps of measurement points for drawing. It fits the scaled map extent into a
 * drawing area using scrollbar offsets. It rebuilds one building's border, triangle nets and point
 * list, and widens an aggregate map object (pMapOfPjs) to cover them. GetSettlementPoints walks
 * the building's SettlementPoints chain and asks GetHOfTwoDay (or GetZCZLorCXOfTwoDay for IDs 12
 * and 14) for each point's change between two dates; it scales that change with GetUnitParameter
 * and the speed factor from GetSpeedUnit, and records the extremes in the TMap_ note objects.
 * Values whose magnitude reaches about 99999999.9 act as "no value" markers throughout: the range
 * checks skip them and MyFloatToStr00 prints them as "--". The aggregate's min/max fields only
 * ever widen, so AdjustDrawingRect sees the union of every building merged into it.
 */
using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
    internal partial class TFunctions
    {
        /// <summary>
        /// Centres the scaled map extent in an Mw by Mh area, shifts it by the scrollbar positions
        /// and writes the four inner edges. With bAdjust set, the map cannot scroll fully out of
        /// view: the left edge may not pass two thirds of the width and the right edge may not fall
        /// below one third, and the scrollbar position is recomputed to match a clamped edge.
        /// Example: Mw=900 and mw=300 with scroll -400 give left=300+400=700&gt;600, so left
        /// becomes 599 and scroll becomes 300-599=-299.
        /// </summary>
        public void AdjustDrawingRect(int Mw, int Mh, TMapOfBuilding pMapOfPjs,bool bAdjust)
        {
            // mw is reused three times: first as the scaled width, then as the scaled height
            // including both borders, then as the bare scaled height.
            int mw;
            //调整横向
            mw=(int)((pMapOfPjs.fMaxMapX-pMapOfPjs.fMinMapX)*pMapOfPjs.fMapScale);
            pMapOfPjs.iInnerLeft=(Mw-mw)/2-pMapOfPjs.iHorzScrollBarPosition;
            if(bAdjust)
            if (pMapOfPjs.iInnerLeft>2*Mw/3)
            {
                pMapOfPjs.iInnerLeft=2*Mw/3-1;
                pMapOfPjs.iHorzScrollBarPosition=(Mw-mw)/2-pMapOfPjs.iInnerLeft;
            }
            // The right edge is derived from the possibly clamped left edge, so the left clamp
            // must run first.
            pMapOfPjs.iInnerRight=mw+pMapOfPjs.iInnerLeft;
            if(bAdjust)
            if (pMapOfPjs.iInnerRight<Mw/3)
            {
                // If both clamps would fire, this one runs last and also moves the left edge, so
                // it decides the final position.
                pMapOfPjs.iInnerRight=Mw/3+1;
                pMapOfPjs.iInnerLeft=pMapOfPjs.iInnerRight-mw;
                pMapOfPjs.iHorzScrollBarPosition=(Mw-mw)/2-pMapOfPjs.iInnerLeft;
            }

            //调整纵向
            mw=(int)((pMapOfPjs.fMaxMapY-pMapOfPjs.fMinMapY)*pMapOfPjs.fMapScale+pMapOfPjs.fMinMapBorderY+pMapOfPjs.fMaxMapBorderY);
            // The vertical centring uses the height including fMinMapBorderY and fMaxMapBorderY,
            // and iInnerTop is pushed down by the top border so that border space lies above the
            // data.
            pMapOfPjs.iInnerTop=(int)((Mh-mw)/2-pMapOfPjs.iVertScrollBarPosition+pMapOfPjs.fMinMapBorderY);
            if(bAdjust)
            if (pMapOfPjs.iInnerTop>2*Mh/3)
            {
                pMapOfPjs.iInnerTop=2*Mh/3-1;
                pMapOfPjs.iVertScrollBarPosition=(int)((Mh-mw)/2-pMapOfPjs.iInnerTop+pMapOfPjs.fMinMapBorderY);
            }
            // The bottom edge is the top plus the bare scaled height, so the bottom border lies
            // outside the range iInnerTop..iInnerBottom.
            mw=(int)((pMapOfPjs.fMaxMapY-pMapOfPjs.fMinMapY)*pMapOfPjs.fMapScale);
            pMapOfPjs.iInnerBottom=mw+pMapOfPjs.iInnerTop;
            if(bAdjust)
            if (pMapOfPjs.iInnerBottom+pMapOfPjs.fMaxMapBorderY<Mh/3)
            {
                // The lower clamp counts the bottom border: the bottom edge plus that border must
                // reach at least one third of Mh.
                pMapOfPjs.iInnerBottom=(int)(Mh/3-pMapOfPjs.fMaxMapBorderY);
                pMapOfPjs.iInnerTop=pMapOfPjs.iInnerBottom-mw;
                // The scroll position is rebuilt from the bare height by subtracting both borders;
                // the sum is computed in float and then truncated to int.
                pMapOfPjs.iVertScrollBarPosition=(int)((Mh-mw-pMapOfPjs.fMinMapBorderY-pMapOfPjs.fMaxMapBorderY)/2f-pMapOfPjs.iInnerTop+pMapOfPjs.fMinMapBorderY);
            }
        }

        /// <summary>
        /// Maps a tilt unit code to its label and writes a scale factor into fTitlEcof[0]. Code 0
        /// gives "‰" with factor 1, and code 1 gives "%" with factor 0.1. Any other code returns a
        /// single space and leaves fTitlEcof untouched; for codes 0 and 1 the array must have at
        /// least one element.
        /// </summary>
        public string GetTitlUnit(int iTitlUnit, double[] fTitlEcof)
        {
            string sTitlUnit=" ";
            switch (iTitlUnit)
            {
                case 0://‰
                    sTitlUnit="‰";
                    fTitlEcof[0]=1;
                break;
                case 1://%
                    sTitlUnit="%";
                    fTitlEcof[0]=0.1;
                break;
            }
            return sTitlUnit;
        }

        /// <summary>
        /// Builds a speed label from charUnit[iSUnit] plus a period suffix, and the factor that
        /// turns a per-day rate into that period. For day-based periods the factor is the day count
        /// times fDaysToDHM[0]; the hour and minute codes 7 and 8 use the fixed values 60 and 1.
        /// Example: code 1 gives "/30d" and 30*fDaysToDHM[0]. Unknown codes fall back to the
        /// per-day case. iSUnit must be a valid index into charUnit.
        /// </summary>
        public string GetSpeedUnit(int iSpeedUnit, int iSUnit, double[] fSpeedEcof)
        {
            double fSpdEcof;
            string sSpeedUnit=" ";
            switch (iSpeedUnit)
            {
                case 0://mm/d
                    sSpeedUnit=charUnit[iSUnit] + "/d";
                    fSpdEcof=1*fDaysToDHM[0];
                break;
                case 1://mm/30d
                    sSpeedUnit=charUnit[iSUnit] + "/30d";
                    fSpdEcof=30*fDaysToDHM[0];
                break;
                case 2://mm/60d
                    sSpeedUnit=charUnit[iSUnit] + "/60d";
                    fSpdEcof=60*fDaysToDHM[0];
                break;
                case 3://mm/100d
                    sSpeedUnit=charUnit[iSUnit] + "/100d";
                    fSpdEcof=100*fDaysToDHM[0];
                break;
                case 4://mm/180d
                    sSpeedUnit=charUnit[iSUnit] + "/180d";
                    fSpdEcof=180*fDaysToDHM[0];
                break;
                case 5://mm/年
                    sSpeedUnit=charUnit[iSUnit] + "/年";
                    fSpdEcof=365*fDaysToDHM[0];
                break;
                case 6://mm/730d
                    sSpeedUnit=charUnit[iSUnit] + "/730d";
                    fSpdEcof=730*fDaysToDHM[0];
                break;
                case 7://mm/时
                    sSpeedUnit=charUnit[iSUnit] + "/时";
                    fSpdEcof=60;
                break;
                case 8://mm/分
                    sSpeedUnit=charUnit[iSUnit] + "/分";
                    fSpdEcof=1;
                break;
                default:
                    sSpeedUnit=charUnit[iSUnit] + "/d";
                    fSpdEcof=1*fDaysToDHM[0];
                    break;
            }
            // fSpeedEcof may be null when only the label is wanted; the factor is written back
            // only when an array is passed.
            if(fSpeedEcof!=null) fSpeedEcof[0]=fSpdEcof;
            return sSpeedUnit;
        }

        /// <summary>
        /// Returns the same factor as GetSpeedUnit for the same code, without building a label. The
        /// two switches must stay in step, or labels and values will disagree.
        /// </summary>
        public double GetSpeedEcof(int iSpeedUnit)
        {
            double fSpdEcof;
            switch (iSpeedUnit)
            {
                case 0://mm/d
                    fSpdEcof = 1 * fDaysToDHM[0];
                    break;
                case 1://mm/30d
                    fSpdEcof = 30 * fDaysToDHM[0];
                    break;
                case 2://mm/60d
                    fSpdEcof = 60 * fDaysToDHM[0];
                    break;
                case 3://mm/100d
                    fSpdEcof = 100 * fDaysToDHM[0];
                    break;
                case 4://mm/180d
                    fSpdEcof = 180 * fDaysToDHM[0];
                    break;
                case 5://mm/年
                    fSpdEcof = 365 * fDaysToDHM[0];
                    break;
                case 6://mm/730d
                    fSpdEcof = 730 * fDaysToDHM[0];
                    break;
                case 7://mm/时
                    fSpdEcof = 60;
                    break;
                case 8://mm/分
                    fSpdEcof = 1;
                    break;
                default:
                    fSpdEcof = 1 * fDaysToDHM[0];
                    break;
            }
            return fSpdEcof;
        }

        /// <summary>
        /// Rebuilds one building map (tMap) and widens the aggregate pMapOfPjs to include it. The
        /// border vertices are regenerated before the extent and before the border triangle net is
        /// built, and the settlement points are regenerated before their own net. Extents and
        /// heights with a magnitude of 9.999999E7 or more are the unset markers and are not merged,
        /// so a building without data does not stretch the aggregate.
        /// </summary>
        public void ReSetDrawBuildings(bool Rotation, bool DrawAllPoints, bool bBackGround,
            TMapOfBuilding tMap, TMapOfBuilding pMapOfPjs)
        {
            // The field is replaced by what DeleteVertixes returns before GetTheBorderOfBuilding
            // fills it again.
            tMap.pBorderOfBuilding=DeleteVertixes(tMap.pBorderOfBuilding);
            GetTheBorderOfBuilding(Rotation,tMap);
            GetMaxMinXYOfBuilding(Rotation, DrawAllPoints, bBackGround, tMap);//get fMinMapX...of the tMap
            #region 设置CDrawObjOfPjs中的fMinMapX...
            if(Math.Abs(tMap.fMinMapX)<9.999999E7)
                if (tMap.fMinMapX < pMapOfPjs.fMinMapX) pMapOfPjs.fMinMapX =tMap.fMinMapX;
            if(Math.Abs(tMap.fMinMapY)<9.999999E7)
                if (tMap.fMinMapY < pMapOfPjs.fMinMapY) pMapOfPjs.fMinMapY =tMap.fMinMapY;
            if(Math.Abs(tMap.fMaxMapX)<9.999999E7)
                if (tMap.fMaxMapX > pMapOfPjs.fMaxMapX) pMapOfPjs.fMaxMapX =tMap.fMaxMapX;
            if(Math.Abs(tMap.fMaxMapY)<9.999999E7)
                if (tMap.fMaxMapY > pMapOfPjs.fMaxMapY) pMapOfPjs.fMaxMapY =tMap.fMaxMapY;
            #endregion End of 设置CDrawObjOfPjs中的fMinMapX...

            tMap.pTriangleNetOfBuilding=DeleteTriangles(tMap.pTriangleNetOfBuilding);
            // The border list is passed as both arguments for the border net; the settlement point
            // net further down passes null as its second argument.
            tMap.pTriangleNetOfBuilding=BuildTriangleNet(tMap.pBorderOfBuilding,tMap.pBorderOfBuilding);
            DealwithTriangleNetOfBuilding(tMap);

            tMap.pSettlementPoints=DeleteVertixes(tMap.pSettlementPoints);
            // Buildings with BuildingID 1 or 2 skip point collection; GetMaxPointsMarkSize ignores
            // the same IDs.
            if (tMap.pBuilding.ThisData.BuildingID != 1 && tMap.pBuilding.ThisData.BuildingID != 2)
                GetSettlementPoints(Rotation, DrawAllPoints, tMap,"",true);

            #region 设置CDrawObjOfPjs的沉降点 fMinH、fMaxH
            // Only heights that GetSettlementPoints set from real values pass this test; its
            // starting values of 99999999.9 and -99999999.9 fail the magnitude check.
            if(Math.Abs(tMap.fMinH)<9.999999E7)
                if (tMap.fMinH < pMapOfPjs.fMinH)
                    pMapOfPjs.fMinH =tMap.fMinH;
            if(Math.Abs(tMap.fMaxH)<9.999999E7)
                if (tMap.fMaxH > pMapOfPjs.fMaxH)
                    pMapOfPjs.fMaxH =tMap.fMaxH;
            #endregion End of 设置CDrawObjOfPjs的沉降点fMinH、fMaxH

            tMap.pTriangleNetOfSettlementPoints=DeleteTriangles(tMap.pTriangleNetOfSettlementPoints);
            tMap.pTriangleNetOfSettlementPoints=BuildTriangleNet(tMap.pSettlementPoints,null);
        }
        /// <summary>
        /// Walks every building map after the head node pMapOfPjs and returns the largest marker
        /// size among buildings that have settlement points and show markers, never less than 4.
        /// The head itself is not examined, and buildings with BuildingID 1 or 2 are skipped.
        /// Example: marked buildings with sizes 3 and 6 give 6; if no building is marked, the
        /// result is 4.
        /// </summary>
        public int GetMaxPointsMarkSize(TMapOfBuilding pMapOfPjs)
        {
            int iMaxSize;
            TMapOfBuilding tMap;
            tMap = pMapOfPjs.Next;
            iMaxSize = 4;
            for(; tMap !=null;tMap=tMap.Next){
                if (tMap.pBuilding.ThisData.BuildingID != 1 && tMap.pBuilding.ThisData.BuildingID != 2)
                    if(tMap.pSettlementPoints.Next!=null)
                        if (tMap.CurveMapCfg.ThisCfg.m_bPointsMark)
                            if(tMap.CurveMapCfg.ThisCfg.m_iPointsMarkSize>iMaxSize)
                                iMaxSize=tMap.CurveMapCfg.ThisCfg.m_iPointsMarkSize;
            }

            return iMaxSize;
        }

        /// <summary>
        /// Formats fValue*fParam with iDotNum decimals, for iDotNum from 0 to 9, using the current
        /// culture. Values within 1 of ±99999999.9 are the no-data marker and become "--". Any
        /// other digit count returns an empty string. Example: fValue 1.5, fParam 2 and iDotNum 1
        /// give "3.0".
        /// </summary>
        public string MyFloatToStr00(double fValue, double fParam, int iDotNum)
        {
            string sRetString = "";
            if (Math.Abs(Math.Abs(fValue) - 99999999.9) < 1)
                sRetString = "--";
            else
            {
                switch (iDotNum)
                {
                    case 0:
                        sRetString = (fValue*fParam).ToString("f0");
                        break;
                    case 1:
                        sRetString = (fValue*fParam).ToString("f1");
                        break;
                    case 2:
                        sRetString = (fValue*fParam).ToString("f2");
                        break;
                    case 3:
                        sRetString = (fValue*fParam).ToString("f3");
                        break;
                    case 4:
                        sRetString = (fValue*fParam).ToString("f4");
                        break;
                    case 5:
                        sRetString = (fValue*fParam).ToString("f5");
                        break;
                    case 6:
                        sRetString = (fValue*fParam).ToString("f6");
                        break;
                    case 7:
                        sRetString = (fValue*fParam).ToString("f7");
                        break;
                    case 8:
                        sRetString = (fValue*fParam).ToString("f8");
                        break;
                    case 9:
                        sRetString = (fValue*fParam).ToString("f9");
                        break;
                    default:
                        break;
                }
            }
            return sRetString;
        }

        /// <summary>
        /// Decides whether a point joins the map. A non-blank name filter wins: the point is taken
        /// when its name occurs anywhere inside the trimmed filter, so a filter listing several
        /// names matches each of them, and DrawAllPoints and Checked are ignored. Without a filter,
        /// the point is taken when DrawAllPoints is set or its Checked value is 7.
        /// </summary>
        public bool TestAddSettlementPoints(bool DrawAllPoints,SettlementPoints SP,string aPNameString)
        {
            if(aPNameString.Trim()!="")
            {
                return aPNameString.Trim().Contains(FromBytesToString(SP.ThisData.PointsName1));
            }
            else
                if(DrawAllPoints || SP.ThisData.Checked==7) return true; else return false;

        }
        /// <summary>
        /// 计算某个地面建筑物图对象的各个点
        /// </summary>
        /// <param name="Rotation">是否旋转的参数</param>
        /// <param name="DrawAllPoints">是否绘制（全部）点</param>
        /// <param name="pMapOfB">建筑物</param>
        public bool GetSettlementPoints(bool Rotation, bool DrawAllPoints,
            TMapOfBuilding pMapOfB,string aPNameString,bool bShowWarnning)
        {
            // Rebuilds pMapOfB.pSettlementPoints as a head node followed by one TVertix for each
            // selected point, in chain order. A vertex's no is set to 1 only when the point has
            // Checked 7 and usable values, or in the special building case below; the head's no
            // counts these vertices. sv[0] holds the scaled change between the two dates, sv[1]
            // holds the rate, and h takes one of them by the parity of iMapType. The method
            // returns true only when at least three counted vertices remain after duplicates are
            // removed.
            double[] x;double[] y;
            double fZCZL;double fRes;
            TVertix vSPs;TVertix vSPs_1;
            SettlementPoints pSP;
            int iRepeat;
            TTimesDate vFromTM = new TTimesDate();TTimesDate vToTM = new TTimesDate();
            PointsDataDetail pRes;
            PointsDataDetail pThePointsDataDetail = new PointsDataDetail();
            double fStartTime;double fToTime;
            string aPointsName1;
            double[] fSpdEcof=new double[1];

            // One-element arrays are used because RotationTheCoords takes arrays and a count,
            // which is 1 here.
            x=new double[1];
            y=new double[1];

            DeleteVertixes(pMapOfB.pSettlementPoints);

            // The head vertex carries no coordinates. Its no field is the running count, and vSPs
            // serves as the tail pointer for appending.
            vSPs = new TVertix();
            vSPs.Next = null;
            vSPs.no = 0;
            pMapOfB.pSettlementPoints=vSPs;

            // The rotation angle and origin are computed once per building and reused. If they are
            // still missing afterwards, the coordinates below are used unrotated.
            if (Rotation)
                if(!pMapOfB.pBuilding.ThisData.HaveRotationAngleAndX0Y0)
                    CalculatRotationAngleAndX0Y0OfBuilding(pMapOfB.pBuilding);

            // Each extreme starts at the opposite marker so the first real value replaces it; an
            // extreme that is never updated keeps its ±99999999.9 marker.
            SetAMapNotes(pMapOfB.TMap_MaxH, -99999999.9, 0, " ", null, 0);
            SetAMapNotes(pMapOfB.TMap_MinH, 99999999.9, 0, " ", null, 0);
            SetAMapNotes(pMapOfB.TMap_MaxHSpeed, -99999999.9, 0, " ", null, 0);
            SetAMapNotes(pMapOfB.TMap_MinHSpeed, 99999999.9, 0, " ", null, 0);

            pMapOfB.fMinH = 99999999.9;
            pMapOfB.fMaxH = -99999999.9;

            // The speed factor is stored on the map so that every point's rate below uses the same
            // period.
            pMapOfB.cSpeedUnit = GetSpeedUnit(pMapOfB.CurveMapCfg.ThisCfg.m_iSpeedUnit, pMapOfB.CurveMapCfg.ThisCfg.m_iHUnit, fSpdEcof);
            pMapOfB.fSpeedEcof = fSpdEcof[0];

            // iDays is the span TwoDays reports between iStartHDay and iToDay. Each point's
            // TotalDays is compared with it to see whether the point covers the whole requested
            // span.
            pMapOfB.iDays = TwoDays(true,pMapOfB.iToDay[0],pMapOfB.iToDay[1],pMapOfB.iToDay[2],pMapOfB.iToDay[3],pMapOfB.iToDay[4],
                pMapOfB.iStartHDay[0],pMapOfB.iStartHDay[1],pMapOfB.iStartHDay[2],pMapOfB.iStartHDay[3],pMapOfB.iStartHDay[4]);

            // Both requested bounds are kept as ymdhm doubles, so the code can detect after each
            // lookup whether the dates actually used were moved.
            fStartTime=GetymdhmDouble(pMapOfB.iStartHDay);
            fToTime=GetymdhmDouble(pMapOfB.iToDay);


            for (pSP = pMapOfB.pBuilding.SNext; pSP!=null; pSP = pSP.Next)
            {
                // pRes is a new object for each point; GetHOfTwoDay also resets it through
                // InitPointsDataDetail.
                pRes = new PointsDataDetail();
                if (TestAddSettlementPoints(DrawAllPoints, pSP,aPNameString))
                {

                    vSPs.Next = new TVertix();
                    vSPs=vSPs.Next;

                    x[0] = pSP.ThisData.x;
                    y[0] = pSP.ThisData.y;
                    if (Rotation && pMapOfB.pBuilding.ThisData.HaveRotationAngleAndX0Y0)
                        RotationTheCoords(x, y, 1, pMapOfB.pBuilding);
                    vSPs.Name = FromBytesToString(pSP.ThisData.PointsName1);
                    vSPs.x = x[0];
                    vSPs.y = y[0];
                    vSPs.no = 0;
                    vSPs.VertixID = pSP.ThisData.PointsID;
                    vSPs.Next = null;
                    vSPs.sv[0] = 0;
                    vSPs.sv[1] = 0;
                    vSPs.h = 0;
                    vSPs.iFromToDate[0] = 0;
                    vSPs.iFromToDate[7] = 0;

                    // vFromTM and vToTM are refilled with the requested dates for every point,
                    // because GetHOfTwoDay, called with bCanReTimeDate true, overwrites them with
                    // the dates it actually used.
                    vFromTM.ThisTD.TimesN = pMapOfB.iStartHTimes;//ThisTD.TimesN
                    vFromTM.ThisTD.ymdhm = fStartTime;//ThisTD.ymdhm
                    vFromTM.ThisTD.Year = pMapOfB.iStartHDay[0];//ThisTD.Year
                    vFromTM.ThisTD.Month = pMapOfB.iStartHDay[1];//ThisTD.Month
                    vFromTM.ThisTD.Day = pMapOfB.iStartHDay[2];//ThisTD.Day
                    vFromTM.ThisTD.cHour = pMapOfB.iStartHDay[3];
                    vFromTM.ThisTD.cMinute = pMapOfB.iStartHDay[4];

                    vToTM.ThisTD.TimesN = pMapOfB.iToTimes;
                    vToTM.ThisTD.ymdhm = fToTime;
                    vToTM.ThisTD.Year = pMapOfB.iToDay[0];
                    vToTM.ThisTD.Month = pMapOfB.iToDay[1];
                    vToTM.ThisTD.Day = pMapOfB.iToDay[2];
                    vToTM.ThisTD.cHour = pMapOfB.iToDay[3];
                    vToTM.ThisTD.cMinute = pMapOfB.iToDay[4];

                    // fZCZL is an extra offset that is non-zero only for PointsID 16, where it is
                    // the point's fData. It is added into the change and removed again before the
                    // rate is computed.
                    fZCZL = 0;

                    // IDs 3, 4, 11, 13, 15 and 16 get their change from GetHOfTwoDay, and IDs 12
                    // and 14 scan the point's CX records. Other IDs call neither, so their dates
                    // stay as requested.
                    switch (pSP.ThisData.PointsID)
                    {
                        case 3:
                        case 4:
                        case 11:
                        case 13:
                        case 15:
                            //选取起始时间点
                            GetHOfTwoDay(pSP,pRes, pMapOfB.pBuilding.BuildingTimesDate, vFromTM,
                                vToTM, pMapOfB.CurveMapCfg.ThisCfg.m_iNoStartCase,
                                pMapOfB.CurveMapCfg.ThisCfg.m_iNoStartDays, pMapOfB.CurveMapCfg.ThisCfg.m_bToTheEnd,
                                pMapOfB.CurveMapCfg.ThisCfg.m_iNoEndCase, pMapOfB.CurveMapCfg.ThisCfg.m_iNoEndDays,1==1,
                                pMapOfB.CurveMapCfg.ThisCfg.m_cPointType);
                            break;
                        case 16:
                            fZCZL = pSP.ThisData.fData;
                            GetHOfTwoDay(pSP,pRes,pMapOfB.pBuilding.BuildingTimesDate, vFromTM,
                                vToTM, pMapOfB.CurveMapCfg.ThisCfg.m_iNoStartCase, pMapOfB.CurveMapCfg.ThisCfg.m_iNoStartDays,
                                pMapOfB.CurveMapCfg.ThisCfg.m_bToTheEnd, pMapOfB.CurveMapCfg.ThisCfg.m_iNoEndCase, 
                                pMapOfB.CurveMapCfg.ThisCfg.m_iNoEndDays,1==1,pMapOfB.CurveMapCfg.ThisCfg.m_cPointType);
                            break;
                        case 12:
                        case 14:
                            // TimesN = -1 marks that no result has been kept yet, so the first
                            // record's result is taken as it is. After that, for ID 14, a usable
                            // result replaces the kept one if both kept values are markers or if
                            // its absolute fTotalS is larger. Clone is used because pRes is passed
                            // into the next call again. ID 12 stops after the first record.
                            pThePointsDataDetail = new PointsDataDetail();
                            pThePointsDataDetail.ThisData.TimesN = -1;
                            PointsData thePointsData = pSP.PNext;
                            TCXData theCXData = null;
                            if (thePointsData != null) theCXData = thePointsData.CXNext;
                            for (; theCXData != null; theCXData = theCXData.Next)
                            {
                                GetZCZLorCXOfTwoDay(pSP, FromBytesToString(theCXData.ThisData.UnitNum), 
                                    theCXData.ThisData.SD, pRes,
                                    pMapOfB.pBuilding.BuildingTimesDate, vFromTM, vToTM,
                                    pMapOfB.CurveMapCfg.ThisCfg.m_iNoStartCase, pMapOfB.CurveMapCfg.ThisCfg.m_iNoStartDays,
                                    pMapOfB.CurveMapCfg.ThisCfg.m_bToTheEnd, pMapOfB.CurveMapCfg.ThisCfg.m_iNoEndCase, 
                                    pMapOfB.CurveMapCfg.ThisCfg.m_iNoEndDays,1==1);


                                    if (pThePointsDataDetail.ThisData.TimesN == -1)
                                        pThePointsDataDetail = pRes.Clone();
                                    else
                                    {
                                        if (Math.Abs(pRes.ThisData.fTotalS) < 9.999999E7 &&
                                            Math.Abs(pRes.ThisData.fHeight) < 9.999999E7)
                                        {
                                            if (Math.Abs(pThePointsDataDetail.ThisData.fTotalS) > 9.999999E7 &&
                                                Math.Abs(pThePointsDataDetail.ThisData.fHeight) > 9.999999E7)
                                                pThePointsDataDetail = pRes.Clone();
                                            else
                                                if (Math.Abs(pRes.ThisData.fTotalS) > Math.Abs(pThePointsDataDetail.ThisData.fTotalS))
                                                    pThePointsDataDetail = pRes.Clone();
                                        }
                                    }
                                   
                                if (pSP.ThisData.PointsID == 12) break;
                            }
                            // With no CX records, pRes becomes the new object whose TimesN is -1.
                            pRes = pThePointsDataDetail;
                            break;
                    }
              
                    // A point is flagged when TwoDoublesCmp with tolerance 0.5 finds that the
                    // dates used differ from the requested ones, or that the requested start
                    // equals the end. iFromToDate[0] is -1 for a partial span and 0 when TotalDays
                    // equals iDays, and [7] holds TotalDays when fTotalS is usable. Entries
                    // [1]-[3], [8] and [9] hold the start used, and [4]-[6], [10] and [11] hold
                    // the end used.
                    if (TwoDoublesCmp(vFromTM.ThisTD.ymdhm, fStartTime, 0.5) != 0
                        || TwoDoublesCmp(vToTM.ThisTD.ymdhm, fToTime, 0.5) != 0
                        || TwoDoublesCmp(fStartTime, fToTime, 0.5) == 0)
                    {
                        pMapOfB.bWithDifferentDate = true;
                        vSPs.iFromToDate[0] = -1;
                        if (Math.Abs(pRes.ThisData.fTotalS) < 9.999999E7) vSPs.iFromToDate[7] = pRes.ThisData.TotalDays;

                        if (pRes.ThisData.TotalDays == pMapOfB.iDays)
                            vSPs.iFromToDate[0] = 0;
                        // A span of zero days turns fTotalS into the marker, so the point gets no
                        // values below.
                        if (pRes.ThisData.TotalDays == 0)
                            pRes.ThisData.fTotalS = 99999999.9;

                        vSPs.iFromToDate[1] = vFromTM.ThisTD.Year;
                        vSPs.iFromToDate[2] = vFromTM.ThisTD.Month;
                        vSPs.iFromToDate[3] = vFromTM.ThisTD.Day;
                        vSPs.iFromToDate[8] = vFromTM.ThisTD.cHour;
                        vSPs.iFromToDate[9] = vFromTM.ThisTD.cMinute;

                        vSPs.iFromToDate[4] = vToTM.ThisTD.Year;
                        vSPs.iFromToDate[5] = vToTM.ThisTD.Month;
                        vSPs.iFromToDate[6] = vToTM.ThisTD.Day;
                        vSPs.iFromToDate[10] = vToTM.ThisTD.cHour;
                        vSPs.iFromToDate[11] = vToTM.ThisTD.cMinute;

                    }

                    // In map type 0, a building with this literal name counts each point whose
                    // Checked is 7 but sets its fTotalS to the marker. The point is therefore
                    // counted without values, and the different-date flag is cleared for the
                    // building.
                    if (pMapOfB.iMapType == 0)
                    {
                        if(FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName)=="工作基点")
                        {
                            pMapOfB.bWithDifferentDate = false;
                            if (pSP.ThisData.Checked == 7)
                            {
                                vSPs.Name = "工作基点-";
                                vSPs.Name = FromBytesToString(pSP.ThisData.PointsName1);
                                pMapOfB.pSettlementPoints.no++;
                                vSPs.no = 1;
                                pRes.ThisData.fTotalS = 99999999.9;
                            }
                        }
                    }

                    // Only points with both fTotalS and fHeight usable get values. Other points
                    // stay in the list with sv and h at 0 and no at 0, so they are left out of the
                    // count and the duplicate check.
                    if (Math.Abs(pRes.ThisData.fTotalS) < 9.999999E7 &&
                        Math.Abs(pRes.ThisData.fHeight) < 9.999999E7)
                    {
                        if(pSP.ThisData.Checked==7) {
                            pMapOfB.pSettlementPoints.no ++;
                            vSPs.no = 1;
                        }

                        // Map types 0, 4 and 5 label extremes as building name, "-", point name;
                        // other types use the point name alone.
                        if (pMapOfB.iMapType == 0 || pMapOfB.iMapType == 4 || pMapOfB.iMapType == 5)
                            aPointsName1 = FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName) + "-" + FromBytesToString(pSP.ThisData.PointsName1);
                        else
                            aPointsName1 = FromBytesToString(pSP.ThisData.PointsName1);

                        // Example: unit factor 0.1, fTotalS 25 and fZCZL 0 give fRes 2.5. For ID
                        // 12, sv[0] is the scaled fHeight rather than the change, and its unit
                        // factor is 1.
                        fRes = GetUnitParameter(vSPs.VertixID, pMapOfB.CurveMapCfg.ThisCfg.m_iHUnit) * (pRes.ThisData.fTotalS + fZCZL);

                        if(pSP.ThisData.PointsID==12)
                            vSPs.sv[0] = GetUnitParameter(vSPs.VertixID, pMapOfB.CurveMapCfg.ThisCfg.m_iHUnit) * pRes.ThisData.fHeight;
                        else
                            vSPs.sv[0] = fRes;
                        if (vSPs.sv[0] > pMapOfB.TMap_MaxH.fValue)
                            SetAMapNotes(pMapOfB.TMap_MaxH, vSPs.sv[0], pRes.ThisData.TimesN, aPointsName1, null, 0);
                        if (vSPs.sv[0] < pMapOfB.TMap_MinH.fValue)
                            SetAMapNotes(pMapOfB.TMap_MinH, vSPs.sv[0], pRes.ThisData.TimesN, aPointsName1, null, 0);
                        
                        // Rates need a positive day count. The max-speed note is reset from its
                        // marker to 0 first, so any non-zero rate replaces it. Extremes are chosen
                        // by absolute value but stored with their sign. Example: fRes 2.5, fZCZL
                        // 0, factor 30 and TotalDays 10 give sv[1] = 30*2.5/10 = 7.5.
                        if (pRes.ThisData.TotalDays > 0)
                        {
                            if(Math.Abs(pMapOfB.TMap_MaxHSpeed.fValue)>99999991)
                                pMapOfB.TMap_MaxHSpeed.fValue=0;
           
                            vSPs.sv[1] = pMapOfB.fSpeedEcof * (fRes - GetUnitParameter(vSPs.VertixID, pMapOfB.CurveMapCfg.ThisCfg.m_iHUnit) * fZCZL) / pRes.ThisData.TotalDays;
                            if (Math.Abs(vSPs.sv[1]) > Math.Abs(pMapOfB.TMap_MaxHSpeed.fValue))
                                SetAMapNotes(pMapOfB.TMap_MaxHSpeed, vSPs.sv[1], pRes.ThisData.TimesN, aPointsName1, null, 0);
                            if (Math.Abs(vSPs.sv[1]) < Math.Abs(pMapOfB.TMap_MinHSpeed.fValue))
                                SetAMapNotes(pMapOfB.TMap_MinHSpeed, vSPs.sv[1], pRes.ThisData.TimesN, aPointsName1, null, 0);
                        }

                        // An even iMapType shows the change sv[0] and an odd one shows the rate
                        // sv[1]; the same parity picks the range stored just below.
                        vSPs.h = vSPs.sv[pMapOfB.iMapType % 2];

                    }
                }
            }

            if(pMapOfB.iMapType%2==0)
            {
                pMapOfB.fMinH = pMapOfB.TMap_MinH.fValue;
                pMapOfB.fMaxH = pMapOfB.TMap_MaxH.fValue;
            }
            else
            {
                pMapOfB.fMinH = pMapOfB.TMap_MinHSpeed.fValue;
                pMapOfB.fMaxH = pMapOfB.TMap_MaxHSpeed.fValue;
            }

            //去掉位置相近的测点
            try
            {
                // For each counted vertex, any later counted vertex within 0.02 map units,
                // measured by DS with z set to 0, is uncounted and the head count drops by one.
                // The earlier vertex of a close pair is kept. With bShowWarnning set and iMapType
                // above 1, the first pair and then the total number of duplicates are shown. An
                // exception ends the check and keeps the counts reached so far.
                iRepeat = 0;
                for (vSPs = pMapOfB.pSettlementPoints.Next; vSPs != null; vSPs = vSPs.Next)
                {
                    if (vSPs.no != 0)
                    {
                        for (vSPs_1 = vSPs.Next; vSPs_1 != null; vSPs_1 = vSPs_1.Next)
                        {
                            if (vSPs_1.no != 0)
                                if (DS(vSPs.x, vSPs.y, 0, vSPs_1.x, vSPs_1.y, 0) < 0.02)
                                {
                                    if (bShowWarnning && iRepeat == 0 && pMapOfB.iMapType > 1)
                                        MessageBox.Show("沉降点位置重复:" + vSPs.Name + " ; " + vSPs_1.Name);
                                    iRepeat++;
                                    vSPs_1.no = 0;
                                    pMapOfB.pSettlementPoints.no--;
                                }
                        }
                    }
                }
                if (bShowWarnning && iRepeat != 0 && pMapOfB.iMapType > 1)
                    MessageBox.Show("共发现 " + iRepeat.ToString() + " 个位置重复的沉降点.");
            }
            catch (Exception)
            {
            }

            // Fewer than three counted vertices return false, although the vertex list stays
            // filled.
            if (pMapOfB.pSettlementPoints.no < 3)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Euclidean distance between two 3D points; GetSettlementPoints passes z = 0 for both
        /// points to get a plane distance.
        /// </summary>
        public double DS(double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            return Math.Sqrt((X2 - X1) * (X2 - X1) + (Y2 - Y1) * (Y2 - Y1) + (Z2 - Z1) * (Z2 - Z1));
        }

        //求点的单位变换系数
        public double GetUnitParameter(int PID, int iHUnit)
        {
            // Gives the factor that turns a point's stored value into display unit iHUnit. IDs 3,
            // 4, 13 and 15 use the shared fUnitParameter table. IDs 11, 14 and 16 use the local
            // three-entry table, so iHUnit must be 0 to 2 for them; for example, ID 16 with unit 1
            // gives 0.1. ID 12 is unscaled, and any other ID yields 0, which zeroes its values.
            double[] fHPara = new double[3];
            double fUnitPara = 0;
            fHPara[0] = 0.001;//fHDivM
            fHPara[1] = 0.1; //fHDivDm
            fHPara[2] = 1; //fHDivCm
            switch (PID)
            {
                case 3:
                case 4:
                case 13:
                case 15:
                    fUnitPara = fUnitParameter[iHUnit];
                    break;
                case 11:
                case 14: //地下水位标|地下温度点
                case 16:
                    fUnitPara = fHPara[iHUnit];
                    break;
                case 12:
                    fUnitPara = 1;
                    break;

            }

            return fUnitPara;
        }

        /// <summary>
        /// Computes the change of point SP between two dates. It fetches the point's detail chain
        /// with a GetPointsDataDetail variant chosen by ID; ID 14 fetches none. GetDetailSAndE then
        /// picks the start and end records into pThePointsDataDetail2[0] and [1]. pDetRes takes the
        /// end record's date, height and last step, plus the end-minus-start differences of fTotalS
        /// and TotalDays. With bCanReTimeDate set, pFromTM and pToTM are overwritten with the dates
        /// of the picked records, or with zeros when a record is missing.
        /// </summary>
        public void GetHOfTwoDay(SettlementPoints SP,
            PointsDataDetail pDetRes, TTimesDate pTD,
            TTimesDate pFromTM, TTimesDate pToTM, int iNoStartCase, int iNoStartDays,
            bool bToTheEnd, int iNoEndCase, int iNoEndDays, bool bCanReTimeDate,
            int cPointType)
        {
            PointsDataDetail pThePointsDataDetail1 = new PointsDataDetail();
            PointsDataDetail[] pThePointsDataDetail2 = new PointsDataDetail[2];

            // pDetRes is reset first, so if no pair is picked the caller sees its initial values.
            pDetRes.InitPointsDataDetail();
            PointsData thePointsData = SP.PNext;
            pThePointsDataDetail1.Next = null;

            switch (SP.ThisData.PointsID)
            {
                case 3://垂直位移点(沉降点)
                case 4:
                case 13://标尺式沉降点
                    pThePointsDataDetail1 = GetPointsDataDetail(thePointsData, pTD);
                    break;
                case 12://裂缝观测点:平均开裂值
                    pThePointsDataDetail1 = GetPointsDataDetail1214(SP, "平均", 0);
                    break;
                case 11://地下水位标
                    if (SP.ThisData.PointsType == 1)//测杆式地下水位测点
                        pThePointsDataDetail1 = GetPointsDataDetail11_1(thePointsData, pTD);
                    else//观测管式地下水位测点
                        pThePointsDataDetail1 = GetPointsDataDetail16(thePointsData, pTD);
                    break;
                case 15://引张线测点,竖向位移
                case 16://地下温度点
                    pThePointsDataDetail1 = GetPointsDataDetail16(thePointsData, pTD);
                    break;
                case 14:
                    break;
            }

            pThePointsDataDetail2[0] = null;
            pThePointsDataDetail2[1] = null;
            if (GetDetailSAndE(pThePointsDataDetail1, pFromTM, pToTM, 
                iNoStartCase, iNoStartDays, bToTheEnd, 
                iNoEndCase,iNoEndDays,pThePointsDataDetail2))
            {
                pDetRes.ThisData.TimesN = pThePointsDataDetail2[1].ThisData.TimesN;
                pDetRes.ThisData.Year = pThePointsDataDetail2[1].ThisData.Year;
                pDetRes.ThisData.Month = pThePointsDataDetail2[1].ThisData.Month;
                pDetRes.ThisData.Day = pThePointsDataDetail2[1].ThisData.Day;
                pDetRes.ThisData.cHour = pThePointsDataDetail2[1].ThisData.cHour;
                pDetRes.ThisData.cMinute = pThePointsDataDetail2[1].ThisData.cMinute;
                pDetRes.ThisData.ymdhm = pThePointsDataDetail2[1].ThisData.ymdhm;

                // Rod-type water-level points (PointsType 1) are converted after the date fields
                // are copied but before the values are, so pDetRes receives the converted values.
                if (SP.ThisData.PointsID == 11 && SP.ThisData.PointsType == 1)//测杆式地下水位测点
                    ChangeTwoPointsDataDetail_11(pThePointsDataDetail2[0],
                        pThePointsDataDetail2[1],cPointType);

                pDetRes.ThisData.fHeight = pThePointsDataDetail2[1].ThisData.fHeight;
                pDetRes.ThisData.fThisSubS = pThePointsDataDetail2[1].ThisData.fThisSubS;
                pDetRes.ThisData.ThisDays = pThePointsDataDetail2[1].ThisData.ThisDays;
                // Example: start fTotalS 3 and end fTotalS 10 give 7; TotalDays of 20 and 50 give
                // 30.
                pDetRes.ThisData.fTotalS = pThePointsDataDetail2[1].ThisData.fTotalS - pThePointsDataDetail2[0].ThisData.fTotalS;
                pDetRes.ThisData.TotalDays = pThePointsDataDetail2[1].ThisData.TotalDays - pThePointsDataDetail2[0].ThisData.TotalDays;
            }
            if (bCanReTimeDate)
            {
                if (pThePointsDataDetail2[0] == null)
                {
                    pFromTM.ThisTD.TimesN =0;
                    pFromTM.ThisTD.Year =0;
                    pFromTM.ThisTD.Month =0;
                    pFromTM.ThisTD.Day =0;
                    pFromTM.ThisTD.cHour = 0;
                    pFromTM.ThisTD.cMinute = 0;
                    pFromTM.ThisTD.ymdhm = 0;
                }
                else
                {
                    pFromTM.ThisTD.TimesN = pThePointsDataDetail2[0].ThisData.TimesN;
                    pFromTM.ThisTD.Year = pThePointsDataDetail2[0].ThisData.Year;
                    pFromTM.ThisTD.Month = pThePointsDataDetail2[0].ThisData.Month;
                    pFromTM.ThisTD.Day = pThePointsDataDetail2[0].ThisData.Day;
                    pFromTM.ThisTD.cHour = pThePointsDataDetail2[0].ThisData.cHour;
                    pFromTM.ThisTD.cMinute = pThePointsDataDetail2[0].ThisData.cMinute;
                    pFromTM.ThisTD.ymdhm = pThePointsDataDetail2[0].ThisData.ymdhm;
                }

                if (pThePointsDataDetail2[1] == null)
                {
                    pToTM.ThisTD.TimesN =0;
                    pToTM.ThisTD.Year = 0;
                    pToTM.ThisTD.Month =0;
                    pToTM.ThisTD.Day = 0;
                    pToTM.ThisTD.cHour= 0;
                    pToTM.ThisTD.cMinute = 0;
                    pToTM.ThisTD.ymdhm = 0;
                }
                else
                {
                    pToTM.ThisTD.TimesN = pThePointsDataDetail2[1].ThisData.TimesN;
                    pToTM.ThisTD.Year = pThePointsDataDetail2[1].ThisData.Year;
                    pToTM.ThisTD.Month = pThePointsDataDetail2[1].ThisData.Month;
                    pToTM.ThisTD.Day = pThePointsDataDetail2[1].ThisData.Day;
                    pToTM.ThisTD.cHour = pThePointsDataDetail2[1].ThisData.cHour;
                    pToTM.ThisTD.cMinute = pThePointsDataDetail2[1].ThisData.cMinute;
                    pToTM.ThisTD.ymdhm = pThePointsDataDetail2[1].ThisData.ymdhm;
                }
            }

            // The rest of the fetched chain is replaced by what DeleteDataDetail returns once the
            // picked values have been copied out.
            pThePointsDataDetail1.Next = DeleteDataDetail(pThePointsDataDetail1.Next);

        }

        /// <summary>
        /// Rewrites the start and end records in place according to cType, scaling by 1000. Type 0
        /// treats fThisSubS/fThisLoad and fTotalS/fTotalLoad as vector components. It sets the end
        /// total to the length of the end-minus-start difference and zeroes the start, so the later
        /// end-minus-start subtraction keeps that length; for example, differences of 0.003 and
        /// 0.004 give 5. Type 1 scales height, step and total. Type 2 replaces them with
        /// fHeightLast, fThisLoad and fTotalLoad, scaled. Other types change nothing.
        /// </summary>
        public void ChangeTwoPointsDataDetail_11(PointsDataDetail pDetFrom,PointsDataDetail pDetTo,int cType)
        {
            double fBaseChange = 1000;
            if (pDetFrom == null || pDetTo == null) return;
            switch (cType)
            {
                case 0:
                    //高程
                    pDetTo.ThisData.fThisSubS = Math.Sqrt(pDetTo.ThisData.fThisSubS * pDetTo.ThisData.fThisSubS + pDetTo.ThisData.fThisLoad * pDetTo.ThisData.fThisLoad)
                            * fBaseChange;
                    pDetTo.ThisData.fTotalS = Math.Sqrt((pDetTo.ThisData.fTotalS - pDetFrom.ThisData.fTotalS) * (pDetTo.ThisData.fTotalS - pDetFrom.ThisData.fTotalS)
                                 + (pDetTo.ThisData.fTotalLoad - pDetFrom.ThisData.fTotalLoad) * (pDetTo.ThisData.fTotalLoad - pDetFrom.ThisData.fTotalLoad))
                                 * fBaseChange;
                    pDetTo.ThisData.fHeight=pDetTo.ThisData.fTotalS;
                    pDetFrom.ThisData.fThisSubS=0;
                    pDetFrom.ThisData.fHeight = 0;
                    pDetFrom.ThisData.fTotalS = 0;
                    break;
                case 1:
                    //地下水位
                    pDetTo.ThisData.fHeight *= fBaseChange;
                    pDetTo.ThisData.fThisSubS *= fBaseChange;
                    pDetTo.ThisData.fTotalS *= fBaseChange;

                    // The start record is scaled only when it is a separate object, so a record
                    // shared as both start and end is not scaled twice.
                    if (pDetFrom != pDetTo)
                    {
                        pDetFrom.ThisData.fHeight *= fBaseChange;
                        pDetFrom.ThisData.fThisSubS *= fBaseChange;
                        pDetFrom.ThisData.fTotalS *= fBaseChange;
                    }
                    break;
                case 2:
                    //上浮量
                    pDetTo.ThisData.fHeight = pDetTo.ThisData.fHeightLast * fBaseChange;
                    pDetTo.ThisData.fThisSubS = pDetTo.ThisData.fThisLoad * fBaseChange;
                    pDetTo.ThisData.fTotalS = pDetTo.ThisData.fTotalLoad * fBaseChange;
                    if (pDetFrom != pDetTo)
                    {
                        pDetFrom.ThisData.fHeight = pDetFrom.ThisData.fHeightLast * fBaseChange;
                        pDetFrom.ThisData.fThisSubS = pDetFrom.ThisData.fThisLoad * fBaseChange;
                        pDetFrom.ThisData.fTotalS = pDetFrom.ThisData.fTotalLoad * fBaseChange;
                    }
                    break;
            }
        }
    }
}
