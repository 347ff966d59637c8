/*
 * Derives date ranges for buildings and a merged project timeline from linked date lists, computes
 * settlement and rate extremes for map notes, and draws the grid, frame and axis labels of a
 * settlement map either on screen or into a DXF drawing. Every list is walked from its head's
 * Next, and the head itself carries summary data such as the timeline's TimesN or a measurement's
 * Days and TimesN. SetTimesDateOfProjects fills a head node's TimesDate with a merged, numbered
 * timeline of the kind SetFromDayAndToDayOfBuildingByCFG searches by TimesN. Each drawing method
 * branches on ToCanvas to emit canvas strokes or DXF entities, and DXF text positions are flipped
 * as iHeight minus y.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Settlement10x
{
    partial class TFunctions
    {
        /// <summary>
        /// Clears the range fields of every node in the building list, resolves the head's start
        /// and end entries in its TimesDate by TimesN, then lets each following building adjust
        /// that range through its own date list and curve config. Returns false when the head has
        /// no dated entries or a chosen entry has year 0, and true otherwise. Example: with entries
        /// numbered 1 to 8, iFrom 3, iTo 99 and bEnd false, the start is entry 3 and, since 99
        /// never matches, the end falls back to entry 8.
        /// </summary>
        public bool SetFromDayAndToDayOfBuildingByCFG(TMapOfBuilding pMapOfB, int iFrom, int iTo, bool bEnd)
        {
            int i;
            // Scratch holders reused for every building in the last loop.
            TTimesDate ThisTD = new TTimesDate();
            TTimesDate NextTD = new TTimesDate();

            // The head is included in this reset, so its year fields are 0 before the search; the
            // fallbacks below rely on that zero to mean not found.
            TMapOfBuilding TempB = pMapOfB;
            for (; TempB != null; TempB = TempB.Next)
            {
                // Every node ends up sharing the head's TimesDate list object.
                TempB.TimesDate = pMapOfB.TimesDate;
                for (i = 0; i < 5; i++)
                {
                    TempB.iStartHDay[i] = 0;
                    TempB.iToDay[i] = 0;
                }
                TempB.iDays = 0;
                TempB.iStartHTimes = 0;
                TempB.iToTimes = 0;

                TempB.bWithDifferentDate = false;
            }
            // Both checks come after the reset, so on false every node is still left cleared.
            if (pMapOfB.TimesDate == null) return false;
            else if (pMapOfB.TimesDate.Next == null) return false;

            // The first node is the sentinel, so the search starts after it; if several entries
            // carry the same TimesN, the last match wins.
            TTimesDate Tp = pMapOfB.TimesDate.Next;
            for (; Tp != null; Tp = Tp.Next) //寻找项目开始日期和结束日期
            {
                if (Tp.ThisTD.TimesN == iFrom)
                {
                    pMapOfB.iStartHDay[0] = Tp.ThisTD.Year;
                    pMapOfB.iStartHDay[1] = Tp.ThisTD.Month;
                    pMapOfB.iStartHDay[2] = Tp.ThisTD.Day;
                    pMapOfB.iStartHDay[3] = Tp.ThisTD.cHour;
                    pMapOfB.iStartHDay[4] = Tp.ThisTD.cMinute;
                    pMapOfB.iStartHTimes = Tp.ThisTD.TimesN;
                }
                if (Tp.ThisTD.TimesN == iTo)
                {
                    pMapOfB.iToDay[0] = Tp.ThisTD.Year;
                    pMapOfB.iToDay[1] = Tp.ThisTD.Month;
                    pMapOfB.iToDay[2] = Tp.ThisTD.Day;
                    pMapOfB.iToDay[3] = Tp.ThisTD.cHour;
                    pMapOfB.iToDay[4] = Tp.ThisTD.cMinute;
                    pMapOfB.iToTimes = Tp.ThisTD.TimesN;
                }
            }
            // An entry found with year 0 also counts as not found here.
            if (pMapOfB.iStartHDay[0] == 0) //没找到，那么从第一日开始
            {
                Tp = pMapOfB.TimesDate.Next;
                pMapOfB.iStartHDay[0] = Tp.ThisTD.Year;
                pMapOfB.iStartHDay[1] = Tp.ThisTD.Month;
                pMapOfB.iStartHDay[2] = Tp.ThisTD.Day;
                pMapOfB.iStartHDay[3] = Tp.ThisTD.cHour;
                pMapOfB.iStartHDay[4] = Tp.ThisTD.cMinute;
                pMapOfB.iStartHTimes = Tp.ThisTD.TimesN;
            }
            // bEnd forces the last entry even when iTo was matched.
            if (pMapOfB.iToDay[0] == 0 || bEnd) //没找到，那么取最后一日
            {
                Tp = pMapOfB.TimesDate.Next;
                // Empty-bodied loop that stops on the final node, which exists because the earlier
                // check guaranteed at least one entry.
                for (; Tp.Next != null; Tp = Tp.Next) ;
                pMapOfB.iToDay[0] = Tp.ThisTD.Year;
                pMapOfB.iToDay[1] = Tp.ThisTD.Month;
                pMapOfB.iToDay[2] = Tp.ThisTD.Day;
                pMapOfB.iToDay[3] = Tp.ThisTD.cHour;
                pMapOfB.iToDay[4] = Tp.ThisTD.cMinute;
                pMapOfB.iToTimes = Tp.ThisTD.TimesN;
            }
            // Still reachable when the chosen entry itself holds year 0.
            if (pMapOfB.iToDay[0] == 0 || pMapOfB.iStartHDay[0] == 0) return false;
            // The end date is passed before the start date, and the result is stored on the head
            // only.
            pMapOfB.iDays = TwoDays(true,
            pMapOfB.iToDay[0], pMapOfB.iToDay[1], pMapOfB.iToDay[2], pMapOfB.iToDay[3], pMapOfB.iToDay[4],
            pMapOfB.iStartHDay[0], pMapOfB.iStartHDay[1], pMapOfB.iStartHDay[2], pMapOfB.iStartHDay[3], pMapOfB.iStartHDay[4]);
            // Computed once; these seed every building's range and serve as the reference for the
            // difference test.
            double iStartymdhm = GetymdhmDouble(pMapOfB.iStartHDay);
            double iToymdhm = GetymdhmDouble(pMapOfB.iToDay);
            TempB = pMapOfB.Next;
            // ThisTD and NextTD are reloaded from the head on each pass because the building's
            // result is read back out of these same objects after GetTDSAndTDE.
            for (; TempB != null; TempB = TempB.Next)
            {
                ThisTD.ThisTD.Year = pMapOfB.iStartHDay[0];
                ThisTD.ThisTD.Month = pMapOfB.iStartHDay[1];
                ThisTD.ThisTD.Day = pMapOfB.iStartHDay[2];
                ThisTD.ThisTD.cHour = pMapOfB.iStartHDay[3];
                ThisTD.ThisTD.cMinute = pMapOfB.iStartHDay[4];
                ThisTD.ThisTD.TimesN = pMapOfB.iStartHTimes;
                ThisTD.ThisTD.ymdhm = iStartymdhm;
                NextTD.ThisTD.Year = pMapOfB.iToDay[0];
                NextTD.ThisTD.Month = pMapOfB.iToDay[1];
                NextTD.ThisTD.Day = pMapOfB.iToDay[2];
                NextTD.ThisTD.cHour = pMapOfB.iToDay[3];
                NextTD.ThisTD.cMinute = pMapOfB.iToDay[4];
                NextTD.ThisTD.TimesN = pMapOfB.iToTimes;
                NextTD.ThisTD.ymdhm = iToymdhm;
                // Adjusts the range against this building's own date list, using its config values
                // m_iNoStartCase, m_iNoStartDays, m_iNoEndCase and m_iNoEndDays.
                GetTDSAndTDE(TempB.pBuilding.BuildingTimesDate, ThisTD, NextTD, TempB.CurveMapCfg.ThisCfg.m_iNoStartCase, TempB.CurveMapCfg.ThisCfg.m_iNoStartDays, TempB.CurveMapCfg.ThisCfg.m_iNoEndCase, TempB.CurveMapCfg.ThisCfg.m_iNoEndDays);
                TempB.iStartHDay[0] = ThisTD.ThisTD.Year;
                TempB.iStartHDay[1] = ThisTD.ThisTD.Month;
                TempB.iStartHDay[2] = ThisTD.ThisTD.Day;
                TempB.iStartHDay[3] = ThisTD.ThisTD.cHour;
                TempB.iStartHDay[4] = ThisTD.ThisTD.cMinute;
                TempB.iStartHTimes = ThisTD.ThisTD.TimesN;
                TempB.iToDay[0] = NextTD.ThisTD.Year;
                TempB.iToDay[1] = NextTD.ThisTD.Month;
                TempB.iToDay[2] = NextTD.ThisTD.Day;
                TempB.iToDay[3] = NextTD.ThisTD.cHour;
                TempB.iToDay[4] = NextTD.ThisTD.cMinute;
                TempB.iToTimes = NextTD.ThisTD.TimesN;
                // A building is flagged when either end, compared by TwoDoublesCmp with 0.5 as the
                // tolerance argument, no longer matches the head's.
                if (TwoDoublesCmp(ThisTD.ThisTD.ymdhm, iStartymdhm, 0.5) != 0
                    || TwoDoublesCmp(NextTD.ThisTD.ymdhm, iToymdhm, 0.5) != 0)
                    TempB.bWithDifferentDate = true;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the head's TimesDate as one ascending list of the distinct dates found among
        /// the selected buildings, then numbers it. A building counts when bAllBuildings is set or
        /// its Checked value is 6 or 7, and BuildingID 1, 2 and 4 are always left out.
        /// </summary>
        public void SetTimesDateOfProjects(TMapOfBuilding pMapOfPjs, bool bAllBuildings)
        {
            int First = 0;
            TMapOfBuilding MapOfPjs;
            TTimesDate iTD;
            // New sentinel: ymdhm 0 puts it before any real date, so a date earlier than every
            // entry is inserted right after it.
            iTD = new TTimesDate();
            iTD.ThisTD.ymdhm = 0;
            iTD.Next = null;
            iTD.ThisTD.TimesN = 1;

            // Whatever DeleteTimesDate returns is overwritten at once by the new sentinel.
            pMapOfPjs.TimesDate = DeleteTimesDate(pMapOfPjs.TimesDate);
            pMapOfPjs.TimesDate = iTD;
            MapOfPjs = pMapOfPjs.Next;
            for (; MapOfPjs != null; MapOfPjs = MapOfPjs.Next)
            {
                if (bAllBuildings || MapOfPjs.pBuilding.ThisData.Checked == 6 || MapOfPjs.pBuilding.ThisData.Checked == 7)
                {
                    if (MapOfPjs.pBuilding.ThisData.BuildingID != 4 && MapOfPjs.pBuilding.ThisData.BuildingID != 1 && MapOfPjs.pBuilding.ThisData.BuildingID != 2)
                    {
                        TTimesDate Next;
                        TTimesDate Tpm = MapOfPjs.pBuilding.BuildingTimesDate.Next;
                        // Each date is placed on its own, so a building's list need not be sorted.
                        for (; Tpm != null; Tpm = Tpm.Next)
                        {
                            First = 0;
                            iTD = pMapOfPjs.TimesDate;
                            // An empty merged list takes the date straight after the sentinel.
                            if (iTD.Next == null) First = 1;
                            else
                                for (; iTD.Next != null; iTD = iTD.Next)
                                {
                                    // Insert only where the date lies strictly between two
                                    // neighbours; a date that compares equal to an existing one
                                    // finds no gap and is dropped, which removes duplicates across
                                    // buildings.
                                    if (TwoDoublesCmp(Tpm.ThisTD.ymdhm, iTD.ThisTD.ymdhm, 0.5) > 0 && TwoDoublesCmp(Tpm.ThisTD.ymdhm, iTD.Next.ThisTD.ymdhm, 0.5) < 0)
                                    {
                                        First = 1;
                                        break;
                                    }
                                }
                            // No gap found means the walk ended on the last node, so a later date
                            // is appended and an equal one is not.
                            if (First == 0 && TwoDoublesCmp(Tpm.ThisTD.ymdhm, iTD.ThisTD.ymdhm, 0.5) > 0) First = 1;
                            if (First == 1)
                            {
                                // A clone is linked rather than Tpm, so the building's own list
                                // keeps its links; TimesN 0 only marks it until renumbering.
                                Next = iTD.Next;
                                iTD.Next = Tpm.Clone();
                                iTD = iTD.Next;
                                iTD.ThisTD.TimesN = 0;
                                iTD.Next = Next;
                            }
                        }
                    }
                }
            }
            // Renumbers 1, 2, 3 and so on in list order; the sentinel then holds the count plus
            // one, e.g. five dates leave it at 6.
            First = 1;
            iTD = pMapOfPjs.TimesDate.Next;
            for (; iTD != null; iTD = iTD.Next)
            {
                iTD.ThisTD.TimesN = First;
                First++;
            }
            pMapOfPjs.TimesDate.ThisTD.TimesN = First;
        }

        /// <summary>
        /// Compares each depth entry of the current measurement with the same-position entry of
        /// pPointData0 and derives the displacement dy and its daily rate. The first entry is
        /// always sent to the TMap_H note, and to TMap_HSpeed when the day gap allows. Every entry
        /// is offered to TMap_MaxH and TMap_MaxHSpeed when its absolute value equals or exceeds the
        /// stored fValue, so ties also go through.
        /// </summary>
        public void CalCulateSettlementNotesSCWY(TSettlementPointData pPointData, TSettlementPointData pPointData0, TMapParameters MapPs, string PointName)
        {
            TSettlementPointData p0, p;
            double fH0 = 0;
            p0 = pPointData0.Next;
            p = pPointData.Next;

            string MapName1;
            double dy, Speed;
            // Label is point name plus depth to one decimal, e.g. P3 with Loads 2.5 gives P3,2.5m.
            MapName1 = PointName + "," + p.ThisData.Loads.ToString("f1") + "m";
            dy = p.ThisData.H - p0.ThisData.H;
            SetAMapNotes(MapPs.TMap_H, dy, pPointData.ThisData.TimesN, MapName1, p, fH0);
            // A rate needs a positive day gap between the two measurements; e.g. dy 6 with Days 40
            // and 10 gives 0.2 per day.
            if (pPointData.ThisData.Days - pPointData0.ThisData.Days > 0)
            {
                Speed = dy / (pPointData.ThisData.Days - pPointData0.ThisData.Days);
                SetAMapNotes(MapPs.TMap_HSpeed, Speed, pPointData.ThisData.TimesN, MapName1, p, 0);
            }
            // Walks both lists in step and restarts at the first entry; p0 is advanced without a
            // null check, so pPointData0 needs at least as many entries as pPointData.
            for (; p != null; p = p.Next)
            {
                MapName1 = PointName + "," + p.ThisData.Loads.ToString("f1") + "m";
                dy = p.ThisData.H - p0.ThisData.H;
                if (Math.Abs(dy) >= Math.Abs(MapPs.TMap_MaxH.fValue)) SetAMapNotes(MapPs.TMap_MaxH, dy, pPointData.ThisData.TimesN, MapName1, p, 0);

                // Reset so an entry keeps no earlier speed when the day gap is not positive.
                p.ThisData.Speed = 0;
                if (pPointData.ThisData.Days - pPointData0.ThisData.Days > 0)
                {
                    Speed = dy / (pPointData.ThisData.Days - pPointData0.ThisData.Days);
                    p.ThisData.Speed = Speed;
                    if (Math.Abs(Speed) >= Math.Abs(MapPs.TMap_MaxHSpeed.fValue)) SetAMapNotes(MapPs.TMap_MaxHSpeed, Speed, pPointData.ThisData.TimesN, MapName1, p, 0);
                }
                p0 = p0.Next;
            }
        }
        /// <summary>
        /// Same pattern between two later measurements: dy is the current entry minus the previous
        /// one, and only TMap_MaxTimeH and TMap_MaxTimeHSpeed are offered, with the previous
        /// entry's depth in the label and the current measurement's TimesN.
        /// </summary>
        public void CalCulateSettlementNotesSCWY1(TSettlementPointData pPointData, TSettlementPointData pPointData1, TMapParameters MapPs, string PointName)
        {
            TSettlementPointData p0, p;  //p是当前水平位移数据
            p0 = pPointData.Next;   //p0是前次水平位移数据
            p = pPointData1.Next;
            double dy, Speed;
            // The previous list drives the walk, so the current list must have at least as many
            // entries.
            for (; p0 != null; p0 = p0.Next)
            {
                string MapName1 = PointName + "," + p0.ThisData.Loads.ToString("f1") + "m";

                dy = p.ThisData.H - p0.ThisData.H;  //当前测次与前次之差

                if (Math.Abs(dy) >= Math.Abs(MapPs.TMap_MaxTimeH.fValue)) SetAMapNotes(MapPs.TMap_MaxTimeH, dy, pPointData1.ThisData.TimesN, MapName1, p0, 0);
                if (pPointData1.ThisData.Days - pPointData.ThisData.Days > 0)
                {
                    Speed = dy / (pPointData1.ThisData.Days - pPointData.ThisData.Days);
                    if (Math.Abs(Speed) >= Math.Abs(MapPs.TMap_MaxTimeHSpeed.fValue)) SetAMapNotes(MapPs.TMap_MaxTimeHSpeed, Speed, pPointData1.ThisData.TimesN, MapName1, p0, 0);
                }

                p = p.Next;
            }
        }
        /// <summary>
        /// Same computation as CalCulateSettlementNotesSCWY1, written to the TMap_LastTimesH and
        /// TMap_LastTimesHSpeed notes instead.
        /// </summary>
        public void CalCulateSettlementNotesSCWY2(TSettlementPointData pPointData, TSettlementPointData pPointData1, TMapParameters MapPs, string PointName)
        {
            TSettlementPointData p0, p;
            p0 = pPointData.Next;
            p = pPointData1.Next;
            double dy, Speed;
            for (; p0 != null; p0 = p0.Next)
            {
                string MapName1 = PointName + "," + p0.ThisData.Loads.ToString("f1") + "m";
                dy = p.ThisData.H - p0.ThisData.H;
                if (Math.Abs(dy) >= Math.Abs(MapPs.TMap_LastTimesH.fValue)) SetAMapNotes(MapPs.TMap_LastTimesH, dy, pPointData1.ThisData.TimesN, MapName1, p0, 0);
                if (pPointData1.ThisData.Days - pPointData.ThisData.Days > 0)
                {
                    Speed = dy / (pPointData1.ThisData.Days - pPointData.ThisData.Days);
                    if (Math.Abs(Speed) >= Math.Abs(MapPs.TMap_LastTimesHSpeed.fValue)) SetAMapNotes(MapPs.TMap_LastTimesHSpeed, Speed, pPointData1.ThisData.TimesN, MapName1, p0, 0);
                }

                p = p.Next;
            }
        }
        /// <summary>
        /// Draws the optional outer border, time lines running down from the inner top at each
        /// m_iMapNoteTIntever step, displacement lines across from the inner left, and then the
        /// inner frame. Each grid loop advances only by its step, so a step that is not positive
        /// never ends.
        /// </summary>
        public void DrawingMapLineAndGridOfSCWY(bool ToCanvas, TCommonMessage Cmg, TMapParameters MapPs)
        {
            int i0;
            int dxfColorN = 8;

            // m_pen is shared class state; its colour and width are set before each group because
            // the canvas helpers stroke with it.
            m_pen.Color = Color.Black;
            if (MapPs.LineMapCfg.ThisCfg.m_bOutLine)
                DrawingMapBorder(ToCanvas, Cmg.iMapWidth, Cmg.iMapHeight,
              MapPs.iHorzScrollBarPosition, MapPs.iVertScrollBarPosition,
              MapPs.LineMapCfg.ThisCfg.m_iOutLineWidth,
              MapPs.DXFR14Form, MapPs.Canvas, MapPs.iHeight, 8);

            m_pen.Width = 1;
            m_pen.Color = MapPs.LineMapCfg.ThisCfg.m_cHGridLineColor;
            // DXF output uses a colour index instead of the pen; it starts at 8 and is set per
            // group.
            if (!ToCanvas) dxfColorN = GetDXFColor(MapPs.LineMapCfg.ThisCfg.m_cHGridLineColor);
            // y grows downward from the inner top, e.g. k 10 with fDrawingScaleH 2 and iInnerTop
            // 50 gives y 70.
            double t0cp = MapPs.iMaxT - MapPs.iMinT;
            double k;
            double keda = MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
            for (k = 0; k < t0cp; k += (keda))
            {
                i0 = (int)(k * MapPs.fDrawingScaleH + MapPs.iInnerTop);
                if (ToCanvas)
                {
                    // Full grid line when enabled, otherwise a 4-unit tick off the left edge.
                    if (MapPs.LineMapCfg.ThisCfg.m_bHGrid)
                        DrawingHLine(i0, MapPs);
                    else
                    {
                        MoveTo(MapPs.iInnerLeft, i0);
                        LineTo(MapPs.Canvas, MapPs.iInnerLeft + 4, i0);
                    }
                }
                else
                {
                    if (MapPs.LineMapCfg.ThisCfg.m_bHGrid)
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColorN,
                           MapPs.iInnerLeft, i0, MapPs.iInnerRight, i0);
                    else
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColorN,
                           MapPs.iInnerLeft, i0, MapPs.iInnerLeft + 4, i0);
                }
            }

            m_pen.Width = 1;
            m_pen.Color = MapPs.LineMapCfg.ThisCfg.m_cVGridLineColor;
            if (!ToCanvas) dxfColorN = GetDXFColor(MapPs.LineMapCfg.ThisCfg.m_cVGridLineColor);
            // The +1 lets a tick fall exactly on iMaxH minus iMinH.
            t0cp = MapPs.iMaxH - MapPs.iMinH + 1;
            // Converts the label interval, held in the display unit chosen by m_iMapNoteHUnit,
            // into drawing units through fUnitParameter; e.g. interval 5 with a factor of 1000
            // gives a step of 5.
            keda = MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever * 1000 / fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit];
            for (k = 0; k < t0cp; k += (keda))
            {
                i0 = (int)(k * MapPs.fDrawingScaleD + MapPs.iInnerLeft);
                // The short top tick is drawn for every step; the full line only when m_bVGrid is
                // set, with its line type on canvas.
                if (ToCanvas)
                {
                    MoveTo(i0, MapPs.iInnerTop);
                    LineTo(MapPs.Canvas, i0, MapPs.iInnerTop + 4);
                    if (MapPs.LineMapCfg.ThisCfg.m_bVGrid) DrawingVLine(i0, MapPs.LineMapCfg.ThisCfg.m_iVGridLineType, MapPs);
                }
                else
                {
                    DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColorN,
                        i0, MapPs.iInnerTop, i0, MapPs.iInnerTop + 4);
                    if (MapPs.LineMapCfg.ThisCfg.m_bVGrid)
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColorN,
                        i0, MapPs.iInnerTop, i0, MapPs.iInnerBottom);
                }
            }
            // Drawn after both grids; DXF uses colour index 7 for the frame.
            if (ToCanvas)//画内框
            {
                m_pen.Color = Color.Black;
                m_pen.Width = 1;
                MoveTo(MapPs.iInnerLeft, MapPs.iInnerTop);
                LineTo(MapPs.Canvas, MapPs.iInnerRight, MapPs.iInnerTop);
                LineTo(MapPs.Canvas, MapPs.iInnerRight, MapPs.iInnerBottom);
                LineTo(MapPs.Canvas, MapPs.iInnerLeft, MapPs.iInnerBottom);
                LineTo(MapPs.Canvas, MapPs.iInnerLeft, MapPs.iInnerTop);
            }
            else
                DrawingADxfRect(MapPs.DXFR14Form, MapPs.iHeight, 7,
                    MapPs.iInnerLeft, MapPs.iInnerTop, MapPs.iInnerRight, MapPs.iInnerTop, MapPs.iInnerRight, MapPs.iInnerBottom, MapPs.iInnerLeft, MapPs.iInnerBottom);

            if (ToCanvas)
            {
                MoveTo(MapPs.iInnerLeft, MapPs.iInnerTop);
                LineTo(MapPs.Canvas, MapPs.iInnerRight, MapPs.iInnerTop);
            }
        }
        /// <summary>
        /// Variant with time on the vertical axis, growing upward from the inner bottom. Date type
        /// 6 draws one line per measurement of the first mass point between iFromTimes and
        /// iToTimes, and any other type draws lines at a fixed interval. The displacement grid and
        /// frame then follow as in DrawingMapLineAndGridOfSCWY.
        /// </summary>
        public void DrawingMapLineAndGridOfSCWY1(bool ToCanvas, TCommonMessage Cmg, TMapParameters MapPs, TMassPointsData pMPointData)
        {
            int i0;
            int dxfColorN = 8;

            m_pen.Color = Color.Black;
            if (MapPs.LineMapCfg.ThisCfg.m_bOutLine)
                DrawingMapBorder(ToCanvas, Cmg.iMapWidth, Cmg.iMapHeight,
              MapPs.iHorzScrollBarPosition, MapPs.iVertScrollBarPosition,
              MapPs.LineMapCfg.ThisCfg.m_iOutLineWidth,
              MapPs.DXFR14Form, MapPs.Canvas, MapPs.iHeight, 8);

            m_pen.Width = 1;
            m_pen.Color = MapPs.LineMapCfg.ThisCfg.m_cVGridLineColor;
            if (!ToCanvas) dxfColorN = GetDXFColor(MapPs.LineMapCfg.ThisCfg.m_cVGridLineColor);
            // Upper limit for the interval branch; the type 6 branch reuses t0cp per measurement.
            double t0cp = MapPs.iMaxT;
            double k;
            double keda;
            if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6)
            {
                TSettlementPointData pPointData;
                TMassPointsData Tp_m = pMPointData.MNext;
                pPointData = Tp_m.PNext;

                // When GetTheStartH0 fails, only the border has been drawn before the return.
                if (!GetTheStartH0(pPointData, MapPs)) return;
                pPointData = pPointData.Next;

                // Skips to the measurement numbered iFromTimes; if none matches, pPointData ends
                // null and no time lines are drawn.
                for (; pPointData != null; pPointData = pPointData.Next)
                {
                    if (pPointData.ThisData.TimesN == MapPs.iFromTimes)
                    {
                        break;
                    }
                }
                for (; pPointData != null; pPointData = pPointData.Next)
                {
                    // Later measurements are skipped rather than ending the loop, so the rest of
                    // the list is still walked.
                    if (pPointData.ThisData.TimesN > MapPs.iToTimes)
                        continue;
                    t0cp = (pPointData.ThisData.Days - MapPs.iD0);
                    i0 = (int)(MapPs.iInnerBottom - t0cp * MapPs.fDrawingScaleH);
                    if (ToCanvas)
                    {
                        MoveTo(MapPs.iInnerLeft, i0);
                        LineTo(MapPs.Canvas, MapPs.iInnerLeft + 4, i0);
                        if (MapPs.LineMapCfg.ThisCfg.m_bHGrid) DrawingHLine(i0, MapPs);
                    }
                    else
                    {
                        if (MapPs.LineMapCfg.ThisCfg.m_bHGrid)
                            DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColorN,
                               MapPs.iInnerLeft, i0, MapPs.iInnerRight, i0);
                        else
                            DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColorN,
                                MapPs.iInnerLeft, i0, MapPs.iInnerLeft + 4, i0);
                    }
                }
            }
            else
            {
                // Starts one interval above the bottom edge, which the frame covers; fDaysToDHM[0]
                // scales the configured interval.
                k = MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateIntever * fDaysToDHM[0];
                for (; k < t0cp; k += (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateIntever * fDaysToDHM[0]))
                {
                    i0 = (int)(MapPs.iInnerBottom - k * MapPs.fDrawingScaleH);
                    if (ToCanvas)
                    {
                        MoveTo(MapPs.iInnerLeft, i0);
                        LineTo(MapPs.Canvas, MapPs.iInnerLeft + 4, i0);
                        if (MapPs.LineMapCfg.ThisCfg.m_bHGrid) DrawingHLine(i0, MapPs);
                    }
                    else
                    {
                        if (MapPs.LineMapCfg.ThisCfg.m_bHGrid)
                            DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColorN,
                               MapPs.iInnerLeft, i0, MapPs.iInnerRight, i0);
                        else
                            DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColorN,
                               MapPs.iInnerLeft, i0, MapPs.iInnerLeft + 4, i0);
                    }
                }

            }
            m_pen.Width = 1;
            m_pen.Color = MapPs.LineMapCfg.ThisCfg.m_cVGridLineColor;
            if (!ToCanvas) dxfColorN = GetDXFColor(MapPs.LineMapCfg.ThisCfg.m_cVGridLineColor);
            // Same displacement grid as in DrawingMapLineAndGridOfSCWY.
            t0cp = MapPs.iMaxH - MapPs.iMinH + 1;
            keda = MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever * 1000 / fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit];
            for (k = 0; k < t0cp; k += (keda))
            {
                i0 = (int)(k * MapPs.fDrawingScaleD + MapPs.iInnerLeft);
                if (ToCanvas)
                {
                    MoveTo(i0, MapPs.iInnerTop);
                    LineTo(MapPs.Canvas, i0, MapPs.iInnerTop + 4);
                    if (MapPs.LineMapCfg.ThisCfg.m_bVGrid) DrawingVLine(i0, MapPs.LineMapCfg.ThisCfg.m_iVGridLineType, MapPs);
                }
                else
                {
                    DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColorN,
                        i0, MapPs.iInnerTop, i0, MapPs.iInnerTop + 4);
                    if (MapPs.LineMapCfg.ThisCfg.m_bVGrid)
                        DrawingALineToDxf(MapPs.DXFR14Form, MapPs.iHeight, dxfColorN,
                        i0, MapPs.iInnerTop, i0, MapPs.iInnerBottom);
                }
            }
            if (ToCanvas)//画内框
            {
                m_pen.Color = Color.Black;
                m_pen.Width = 1;
                MoveTo(MapPs.iInnerLeft, MapPs.iInnerTop);
                LineTo(MapPs.Canvas, MapPs.iInnerRight, MapPs.iInnerTop);
                LineTo(MapPs.Canvas, MapPs.iInnerRight, MapPs.iInnerBottom);
                LineTo(MapPs.Canvas, MapPs.iInnerLeft, MapPs.iInnerBottom);
                LineTo(MapPs.Canvas, MapPs.iInnerLeft, MapPs.iInnerTop);
            }
            else
                DrawingADxfRect(MapPs.DXFR14Form, MapPs.iHeight, 7,
                    MapPs.iInnerLeft, MapPs.iInnerTop, MapPs.iInnerRight, MapPs.iInnerTop, MapPs.iInnerRight, MapPs.iInnerBottom, MapPs.iInnerLeft, MapPs.iInnerBottom);

            if (ToCanvas)
            {
                MoveTo(MapPs.iInnerLeft, MapPs.iInnerTop);
                LineTo(MapPs.Canvas, MapPs.iInnerRight, MapPs.iInnerTop);
            }
        }
        /// <summary>
        /// Writes the labels for the vertical-time layout: displacement numbers along the top with
        /// the table label above them, date labels down the left side, and the time-axis title. x
        /// follows fDrawingScaleD from the inner left and y rises from the inner bottom by
        /// fDrawingScaleH, matching the grid.
        /// </summary>
        public void DrawingMapNoteOfSCWY1(bool ToCanvas,
            TCommonMessage Cmg, TMapParameters MapPs,
            TMassPointsData pMPointData)
        {
            int Tmpint;
            int i;
            int i0 = 0;
            int iY = 0;
            int iDayCp;
            int iT;
            string TmpString = "";
            TSettlementPointData pPointData, pPointData0;

            // Spacing of date labels: the configured interval times a factor for the chosen date
            // type.
            int datenoteintever = GetMapNoteDateInteverCof(MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateIntever;
            TMassPointsData Tm_m;
            // Unit handed to the date formatters, taken from the current building's date list.
            int dt_unit = GetDateTimeUnit(GetTCB(Cmg.CurrentBuilding, Cmg.CurrentBuildingLayer).BuildingTimesDate);

            //画位移标注
            SetFont(MapPs.LineMapCfg.ThisCfg.m_cOtherFontName, MapPs.LineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pen.Color = Color.Black;
            m_pen.Width = 1;
            // Tmpint starts as the minimum displacement in display units, its magnitude rounded
            // half up; e.g. iMinH -12.3 with factor/1000 of 1 gives -12. Values under 0.00001,
            // zero included, get the minus sign, which leaves zero unchanged.
            iT = (int)(MapPs.iMaxH - MapPs.iMinH + 1);
            Tmpint = (int)(Math.Abs(MapPs.iMinH) * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] / 1000 + 0.5);
            if (MapPs.iMinH < 0.00001) Tmpint = -Tmpint;
            // i advances in drawing units while Tmpint advances by the raw interval in display
            // units, so each number matches its grid tick.
            for (i = 0; i < iT; i += (int)(MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever * 1000 / fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit]))
            {
                i0 = (int)(i * MapPs.fDrawingScaleD + MapPs.iInnerLeft);
                iDayCp = (int)TextSize(MapPs.Canvas, Tmpint.ToString(), 0);
                // Centres the number on its tick; it sits 1.2 font heights above the inner top.
                i0 -= iDayCp / 2;
                iY = (int)(MapPs.iInnerTop - 1.2 * MapPs.iNoteFontHeight);
                if (ToCanvas)
                    TextOutA(MapPs.Canvas, i0, iY, Tmpint.ToString());
                else
                    MapPs.DXFR14Form.TextToDxf(i0, MapPs.iHeight - iY, 8, Tmpint.ToString());

                Tmpint += MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever;
            }
            // The table label is centred on the left edge of the last number, one font height
            // higher; if no number was drawn, i0 and iY are still 0.
            TmpString = MapPs.cTableLabel;
            i0 += -(int)(TextSize(MapPs.Canvas, TmpString, 0) / 2);
            iY -= (MapPs.iNoteFontHeight);
            if (ToCanvas)
                TextOutA(MapPs.Canvas, i0, iY, TmpString);
            else
                MapPs.DXFR14Form.TextWithRotationToDxf(i0, MapPs.iHeight - iY, 8, TmpString, 0);

            // Types other than 6 label the range ends: iFromDay at the inner bottom and iToDay at
            // the inner top, right-aligned 3 units plus half a point mark left of the axis.
            if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType != 6)
            { //画首条时间标注
                TmpString = GetDateString0(0, MapPs.iFromDay, dt_unit);
                iDayCp = (int)TextSize(MapPs.Canvas, TmpString, 0);
                i0 = MapPs.iInnerLeft - iDayCp - 3 - MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize / 2;
                iY = MapPs.iInnerBottom - (int)(MapPs.iNoteFontHeight / 2);
                if (ToCanvas)
                    TextOutA(MapPs.Canvas, i0, iY, TmpString);
                else
                    MapPs.DXFR14Form.TextToDxf(i0, MapPs.iHeight - iY, 8, TmpString);

                TmpString = GetDateString0(0, MapPs.iToDay, dt_unit);
                iDayCp = (int)TextSize(MapPs.Canvas, TmpString, 0);
                i0 = MapPs.iInnerLeft - iDayCp - 3 - MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize / 2;
                iY = MapPs.iInnerTop - (int)(MapPs.iNoteFontHeight / 2);
                if (ToCanvas)
                    TextOutA(MapPs.Canvas, i0, iY, TmpString);
                else
                    MapPs.DXFR14Form.TextToDxf(i0, MapPs.iHeight - iY, 8, TmpString);
            }

            // Seeds the current-date state in MapPs before any interval labels are formatted.
            for (i = 0; i < 5; i++) MapPs.iCurrentDay[i] = MapPs.iFromDay[i];
            Tm_m = pMPointData.MNext;
            pPointData = Tm_m.PNext;
            // Without a start from GetTheStartH0 the method returns, leaving the date labels and
            // axis title undrawn.
            if (!GetTheStartH0(pPointData, MapPs)) return;
            MapPs.iDay0 = MapPs.iD0;
            MapPs.iCurrentDays = MapPs.iDay0;
            Tmpint = datenoteintever;
            iT = (int)MapPs.iMaxT;
            if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6)
            {
                Tm_m = pMPointData.MNext;
                pPointData = Tm_m.PNext;
                pPointData = pPointData.Next;
                // Same search as the grid; if iFromTimes is never matched, both pointers end null
                // and no date labels are drawn.
                for (; pPointData != null; pPointData = pPointData.Next)
                {
                    if (pPointData.ThisData.TimesN == MapPs.iFromTimes)
                    {
                        break;
                    }
                }
                // The first labelled measurement is the zero of the axis for the heights below.
                pPointData0 = pPointData;
                for (; pPointData != null; pPointData = pPointData.Next)
                {
                    if (pPointData.ThisData.TimesN > MapPs.iToTimes)
                        continue;
                    TmpString = ShowDateTime(false, pPointData);
                    iDayCp = (int)TextSize(MapPs.Canvas, TmpString, 0);
                    i0 = MapPs.iInnerLeft - iDayCp - 3 - MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize / 2;

                    // Height uses Days relative to that first measurement and is lowered half a
                    // font height to centre the text on its line.
                    iY = (int)(MapPs.iInnerBottom - (pPointData.ThisData.Days - pPointData0.ThisData.Days) * MapPs.fDrawingScaleH - MapPs.iNoteFontHeight / 2);
                    if (ToCanvas)
                        TextOutA(MapPs.Canvas, i0, iY, TmpString);
                    else
                        MapPs.DXFR14Form.TextToDxf(i0, MapPs.iHeight - iY, 8, TmpString);
                }
            }
            else
            {
                // Labels start one interval up, matching the grid, and stop below iMaxT.
                for (i = datenoteintever; i < iT; i += (datenoteintever))
                {
                    // GetDateNote100 gets the same arguments every time; MapPs, seeded above with
                    // iCurrentDay, iDay0 and iCurrentDays, is the only input that can make the
                    // labels differ.
                    TmpString = GetDateNote100(datenoteintever, MapPs, dt_unit);
                    iDayCp = (int)TextSize(MapPs.Canvas, TmpString, 0);
                    i0 = MapPs.iInnerLeft - iDayCp - 3 - MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize / 2;
                    iY = (int)(MapPs.iInnerBottom - i * MapPs.fDrawingScaleH - MapPs.iNoteFontHeight / 2);
                    if (ToCanvas)
                        TextOutA(MapPs.Canvas, i0, iY, TmpString);
                    else
                        MapPs.DXFR14Form.TextToDxf(i0, MapPs.iHeight - iY, 8, TmpString);
                    Tmpint += (datenoteintever);
                }
            }
            // Picks the axis title for the date type and moves it left of the axis by a multiple
            // of TextSize with 1 as its last argument; types 0 and 6 get an empty title, and an
            // unlisted type keeps the last i0.
            switch (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType)
            {
                case 0: //自动
                case 6:
                    TmpString = "";
                    break;
                case 1: //刻度间隔 年.月
                    TmpString = "时间(年.月)";
                    i0 = (int)(MapPs.iInnerLeft - 5.5 * TextSize(MapPs.Canvas, TmpString, 1));
                    break;
                case 2: //刻度间隔 月.日
                    TmpString = "时间(月.日)";
                    i0 = (int)(MapPs.iInnerLeft - 4.5 * TextSize(MapPs.Canvas, TmpString, 1));
                    break;
                case 3: //刻度间隔 年
                    TmpString = "时间(年)";
                    i0 = (int)(MapPs.iInnerLeft - 4f * TextSize(MapPs.Canvas, TmpString, 1));
                    break;
                case 4: //刻度间隔 月
                    TmpString = "时间(月)";
                    i0 = (int)(MapPs.iInnerLeft - 4 * TextSize(MapPs.Canvas, TmpString, 1));
                    break;
                case 5: //刻度间隔 日
                    TmpString = "时间(d)";
                    i0 = (int)(MapPs.iInnerLeft - 4f * TextSize(MapPs.Canvas, TmpString, 1));
                    break;
                case 7: //刻度间隔 月.日_时
                    TmpString = "时间(月.日_时)";
                    i0 = (int)(MapPs.iInnerLeft - 6f * TextSize(MapPs.Canvas, TmpString, 1));
                    break;
                case 8: //刻度间隔 日_时
                    TmpString = "时间(日_时)";
                    i0 = (int)(MapPs.iInnerLeft - 5.5 * TextSize(MapPs.Canvas, TmpString, 1));
                    break;
                case 9: //刻度间隔 小时
                    TmpString = "时间(小时)";
                    i0 = (int)(MapPs.iInnerLeft - 5 * TextSize(MapPs.Canvas, TmpString, 1));
                    break;
                case 10: //刻度间隔 日_时:分
                    TmpString = "时间(日_时:分)";
                    i0 = (int)(MapPs.iInnerLeft - 6f * TextSize(MapPs.Canvas, TmpString, 1));
                    break;
                case 11: //刻度间隔 时:分
                    TmpString = "时间(时:分)";
                    i0 = (int)(MapPs.iInnerLeft - 5f * TextSize(MapPs.Canvas, TmpString, 1));
                    break;
                case 12: //刻度间隔 分钟
                    TmpString = "时间(分钟)";
                    i0 = (int)(MapPs.iInnerLeft - 4f * TextSize(MapPs.Canvas, TmpString, 1));
                    break;
                default:
                    break;
            }
            // The vertical centre is offset by the width of cTUnit, not of the title; the canvas
            // call is passed -90 and the DXF call a rotation of 90.
            iDayCp = (int)TextSize(MapPs.Canvas, MapPs.cTUnit, 0);
            iY = (MapPs.iInnerBottom + MapPs.iInnerTop + iDayCp) / 2;
            if (ToCanvas)
                TextOutA(MapPs.Canvas, -90, i0, iY, TmpString);
            else
                MapPs.DXFR14Form.TextWithRotationToDxf(i0, MapPs.iHeight - iY, 8, TmpString, 90);
        }
    }
}
