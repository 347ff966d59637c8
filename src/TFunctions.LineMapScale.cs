/*
 * Computes the numbers behind a settlement line map for one point's linked list of measurement
 * records. It finds a baseline height and day, writes cumulative, per-stage, speed and tilt
 * annotations, and gathers height, speed and load extremes. It then rounds those extremes out to
 * whole grid intervals and sizes the margins, data ranges and scales used for drawing.
 * GetTheStartH0 writes MapPs.fh0 and MapPs.iD0, which CalCulateSettlementNotesCJ and
 * GetMaxMinHAndDays read after calling it. IntToGridMaxMinHTS rounds the same iMax/iMin fields
 * that GetMaxMinHAndDays widens, and SetMapParameters copies them into the TCommonMessage for
 * GetMapScale. SetMapParameters also relies on the font heights from GetNoteHeight.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    partial class TFunctions
    {
        //************************************************************************
        public bool CalCulateSettlementNotesCJ(TSettlementPointData pPointData, TMapParameters MapPs, String PointName)
        {

            // The baseline height and day must exist before any difference can be taken; without a
            // qualifying start record the method returns false and writes no notes.
            if (!GetTheStartH0(pPointData, MapPs))
                return false;
            
            TSettlementPointData pNext;
            // Only records whose timestamp lies between the start-height day and the end day, both
            // inclusive, produce notes. The comparison goes through TwoDoublesCmp with a 0.5
            // tolerance argument. Out-of-range records are still walked but are skipped.
            double  fMapFromDay = GetymdhmDouble(MapPs.iStartHDay);
            double  fDayTo = GetymdhmDouble(MapPs.iToDay);
            int  iD0 = MapPs.iD0 ;
            // iDtmp, fHtmp and iLoadTemp hold the previous in-range record's values so per-stage
            // differences can be taken. They start at the baseline and at -1, so a first record
            // with stage number 0 is measured against the baseline.
            int  iDtmp = MapPs.iD0 ;
            double  fHtmp = MapPs.fh0 ;
            int  iLoadTemp = -1;
            pNext = pPointData.Next;
            while (pNext != null)
            {
                if ((TwoDoublesCmp(pNext.ThisData.ymdhm, fMapFromDay, 0.5) >= 0) && 
                    (TwoDoublesCmp(pNext.ThisData.ymdhm, fDayTo, 0.5) <= 0))
                {
                    double fh;

                    // A record must match a measurement-time entry with the same timestamp to get
                    // its stage number TimesN. If no entry matches, the whole method returns false
                    // and keeps any notes already written.
                    TTimesDate pTempTimesDate = MapPs.TimesDate.Next;
                    while (pTempTimesDate != null)
                    {
                        if (TwoDoublesCmp((double)(pNext.ThisData.ymdhm), (double)(pTempTimesDate.ThisTD.ymdhm), 0.5) == 0)
                            break;
                        pTempTimesDate = pTempTimesDate.Next;
                    }
                    if (pTempTimesDate == null)
                        return false;

                    // Cumulative settlement is taken against the baseline, e.g. H 12.5 with fh0
                    // 10.0 gives 2.5. A max note is replaced when the new magnitude is at least
                    // the stored one, so on a tie the later record wins.
                    double fTempsubh = pNext.ThisData.H - MapPs.fh0 ;
                    SetAMapNotes(MapPs.TMap_H, fTempsubh, pTempTimesDate.ThisTD.TimesN, PointName, pNext, MapPs.fh0);

                    if (Math.Abs(fTempsubh) >= Math.Abs(MapPs.TMap_MaxH.fValue))
                        SetAMapNotes(MapPs.TMap_MaxH, fTempsubh, pTempTimesDate.ThisTD.TimesN, PointName, pNext, MapPs.fh0);

                    // Average speed is the cumulative change divided by the days since iD0, e.g.
                    // 2.5 over 5 days gives 0.5. Speed is reset first, so a record on or before
                    // the baseline day keeps 0 and no division by zero occurs.
                    pNext.ThisData.Speed = 0d;
                    if (pNext.ThisData.Days - iD0 > 0)
                    {
                        fh = fTempsubh / (pNext.ThisData.Days - iD0);

                        SetAMapNotes(MapPs.TMap_HSpeed, fh, pTempTimesDate.ThisTD.TimesN, PointName, pNext, MapPs.fh0);
                        pNext.ThisData.Speed = fh;

                        if (Math.Abs(fh) >= Math.Abs(MapPs.TMap_MaxHSpeed.fValue))
                            SetAMapNotes(MapPs.TMap_MaxHSpeed, fh, pTempTimesDate.ThisTD.TimesN, PointName, pNext, MapPs.fh0);
                    }

                    // Tilt divides the absolute settlement by fDistance. It is skipped when the
                    // distance is near zero, with a threshold of 0.001 here and 0.0001 in the
                    // per-stage block below.
                    if (Math.Abs(MapPs.fDistance) > 0.001)
                    {
                        fh = Math.Abs(fTempsubh) / MapPs.fDistance;
                        SetAMapNotes(MapPs.TMap_HTitl, fh, pTempTimesDate.ThisTD.TimesN, PointName, pNext, MapPs.fh0);
                        if (Math.Abs(fh) >= Math.Abs(MapPs.TMap_MaxHTitl.fValue))
                            SetAMapNotes(MapPs.TMap_MaxHTitl, fh, pTempTimesDate.ThisTD.TimesN, PointName, pNext, MapPs.fh0);
                    }
                    // ThisSpeed is the rate since the previous in-range record, or since the
                    // baseline for the first one. It is computed whether or not the stage numbers
                    // are consecutive.
                    pNext.ThisData.ThisSpeed = 0;
                    if (pNext.ThisData.Days - iDtmp > 0)
                        pNext.ThisData.ThisSpeed = (pNext.ThisData.H - fHtmp) / (pNext.ThisData.Days - iDtmp);

                    // Per-stage notes are written only when this stage number is exactly one more
                    // than the previous in-range record's, e.g. 3 then 4. A gap such as 3 to 5, or
                    // a repeated stage, skips this block.
                    if (iLoadTemp + 1 == pTempTimesDate.ThisTD.TimesN)
                    {
                        fTempsubh = pNext.ThisData.H - fHtmp;
                        SetAMapNotes(MapPs.TMap_LastTimesH, fTempsubh, pTempTimesDate.ThisTD.TimesN, PointName, pNext, MapPs.fh0);
                        if (Math.Abs(fTempsubh) >= Math.Abs(MapPs.TMap_MaxTimeH.fValue))
                            SetAMapNotes(MapPs.TMap_MaxTimeH, fTempsubh, pTempTimesDate.ThisTD.TimesN, PointName, pNext, MapPs.fh0);
                        if (pNext.ThisData.Days - iDtmp > 0)
                        {
                            fh = fTempsubh / (pNext.ThisData.Days - iDtmp);
                            SetAMapNotes(MapPs.TMap_LastTimesHSpeed, fh, pTempTimesDate.ThisTD.TimesN, PointName, pNext, MapPs.fh0);
                            if (Math.Abs(fh) >= Math.Abs(MapPs.TMap_MaxTimeHSpeed.fValue))
                                SetAMapNotes(MapPs.TMap_MaxTimeHSpeed, fh, pTempTimesDate.ThisTD.TimesN, PointName, pNext, MapPs.fh0);
                        }
                        if (Math.Abs(MapPs.fDistance) > 0.0001)
                        {
                            fh = Math.Abs(fTempsubh) / MapPs.fDistance;
                            SetAMapNotes(MapPs.TMap_LastTimesHTitl, fh, pTempTimesDate.ThisTD.TimesN, PointName, pNext, MapPs.fh0);
                            if (Math.Abs(fh) >= Math.Abs(MapPs.TMap_MaxTimeHTitl.fValue))
                                SetAMapNotes(MapPs.TMap_MaxTimeHTitl, fh, pTempTimesDate.ThisTD.TimesN, PointName, pNext, MapPs.fh0);
                        }
                    }
                    // The trailing values advance for every in-range record, including records
                    // that skipped the stage block, so the next stage difference starts from here.
                    fHtmp = pNext.ThisData.H;
                    iDtmp = pNext.ThisData.Days;
                    iLoadTemp = pTempTimesDate.ThisTD.TimesN;
                }
                pNext = pNext.Next;
            }
            return true;
        }
        //************************************************************************

        public bool GetTheStartH0(TSettlementPointData pPointData, TMapParameters MapPs)
        {
            double fMapFromDay;
            // The target is the start-height day, not the map's from-day that GetFirstPoint uses.
            double fMapFromDayCompare = GetymdhmDouble(MapPs.iStartHDay);
            bool  bFound;
            // The list head carries no measurement; data starts at its Next node.
            if (pPointData == null)
                return false;
            TSettlementPointData pThisPoint = pPointData.Next;
            while (pThisPoint != null)
            {
                fMapFromDay = pThisPoint.ThisData.ymdhm;
                // With m_bDrawAllTimes the first record at or after the start day is accepted.
                // Otherwise only a record matching the start day qualifies. If nothing qualifies,
                // fh0 and iD0 keep their old values and the method returns false.
                if (MapPs.LineMapCfg.ThisCfg.m_bDrawAllTimes)
                    bFound = TwoDoublesCmp(fMapFromDay, fMapFromDayCompare, 0.5) >= 0;
                else bFound = TwoDoublesCmp(fMapFromDay, fMapFromDayCompare, 0.5) == 0;
                
                if (bFound)
                {
                    // For PointsID 12, 15 or 16 the baseline height is forced to 0, so later
                    // differences are the raw H values. The baseline day still comes from the
                    // found record.
                    if ((MapPs.LineMapCfg.ThisCfg.PointsID == 12) ||
                        (MapPs.LineMapCfg.ThisCfg.PointsID ==15) ||
                        (MapPs.LineMapCfg.ThisCfg.PointsID ==16))
                        MapPs.fh0 = 0;
                    else MapPs.fh0 = pThisPoint.ThisData.H;
                    MapPs.iD0 = pThisPoint.ThisData.Days;
                    return (true);
                }

                pThisPoint = pThisPoint.Next;
            }
            return false; ;
        }

        //************************************************************************
        public void GetNoteHeight(TMapParameters MapPs)
        {
            Font font;
            // A fixed sample string is measured in the name font and then in the other font, and
            // each height is truncated to an int. These heights drive the margins in
            // SetMapParameters, and m_fontSize keeps the second measurement.
            font = new Font(FromBytesToString(MapPs.LineMapCfg.ThisCfg.m_cNameFontName), MapPs.LineMapCfg.ThisCfg.m_iNameFontSize);
            m_fontSize = MapPs.Canvas.MeasureString("测高度", font);
            MapPs.iNameFontHeight = (int)m_fontSize.Height;

            font = new Font(FromBytesToString(MapPs.LineMapCfg.ThisCfg.m_cOtherFontName), MapPs.LineMapCfg.ThisCfg.m_iOtherFontSize);
            m_fontSize = MapPs.Canvas.MeasureString("测高度", font);
            MapPs.iNoteFontHeight = (int)m_fontSize.Height;
        }
        //************************************************************************
        public void GetHNoteUnitandDatascale(int iErrorHOrH, TMapParameters MapPs)
        {
            // The unit text is indexed by m_iMapNoteHUnit into charUnit, so that setting must be a
            // valid index.
            MapPs.cOnlyHUnit = charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit];

            MapPs.cTUnit = "荷载数";

            // Value 0 or 1 sets the same label for both cHUnit and cTableLabel. Value 2 labels the
            // table by speed with cSpeedUnit while the height axis keeps its settlement label. Any
            // other value leaves both fields as they were.
            switch (iErrorHOrH)
            {
                case 0:
                    MapPs.cHUnit = "沉降" + "(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    MapPs.cTableLabel = MapPs.cHUnit;
                    break;
                case 1:
                    MapPs.cHUnit = "沉降差" + "(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    MapPs.cTableLabel = MapPs.cHUnit;
                    break;
                case 2:
                    MapPs.cTableLabel = "沉降速度" + "(" + MapPs.cSpeedUnit + ")";
                    MapPs.cHUnit = "沉降" + "(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    break;
                default:
                    break;
            }
        }

        //************************************************************************
        public void GetMaxMinHAndDays(TSettlementPointData pPointData, TMapParameters MapPs)
        {

            // If there is no baseline, the method returns without touching any extremes.
            if (!GetTheStartH0(pPointData, MapPs))
                return;
            // The incoming extremes act as seeds and are only widened. Speed limits are divided by
            // fSpeedEcof to compare with the raw Speed values, then multiplied back at the end.
            // For example, with factor 1000, seed 2 becomes 0.002, a record speed of 0.005 raises
            // it, and it is stored as 5.
            MapPs.iMaxS = MapPs.iMaxS / MapPs.fSpeedEcof;
            MapPs.iMinS = MapPs.iMinS / MapPs.fSpeedEcof;

            double fMapFromDay;
            double fMapTo;
            double fSpeedTemp;
            // The walk starts at the first record on or after iFromDay. GetFirstPoint also sets
            // MapPs.iDay0 as a side effect.
            TSettlementPointData pPoint = GetFirstPoint(pPointData, MapPs.TimesDate.Next, MapPs);

            fMapFromDay = GetymdhmDouble(MapPs.iFromDay);
            fMapTo = GetymdhmDouble(MapPs.iToDay);
            while (pPoint != null)
            {
                fSpeedTemp = pPoint.ThisData.ymdhm;
                // A result below 1 means the record is at or before fMapTo, so the upper bound is
                // inclusive.
                if ((TwoDoublesCmp(fSpeedTemp, fMapFromDay, 0.5) >= 0) && (TwoDoublesCmp(fSpeedTemp, fMapTo, 0.5) < 1))
                {
                    // Height extremes are taken against the baseline fh0, while load extremes use
                    // the raw Loads values.
                    if (pPoint.ThisData.H - MapPs.fh0 > MapPs.iMaxH)
                        MapPs.iMaxH = (pPoint.ThisData.H - MapPs.fh0 );
                    if (pPoint.ThisData.H - MapPs.fh0 < MapPs.iMinH)
                        MapPs.iMinH = (pPoint.ThisData.H - MapPs.fh0);
                    if (pPoint.ThisData.Speed > MapPs.iMaxS)
                        MapPs.iMaxS = pPoint.ThisData.Speed;
                    if (pPoint.ThisData.Speed < MapPs.iMinS)
                        MapPs.iMinS = pPoint.ThisData.Speed;
                    if (pPoint.ThisData.Loads > MapPs.iMaxT)
                        MapPs.iMaxT = pPoint.ThisData.Loads;
                    if (pPoint.ThisData.Loads < MapPs.iMinT)
                        MapPs.iMinT = pPoint.ThisData.Loads;
                }
                pPoint = pPoint.Next;
            }
            MapPs.iMaxS = MapPs.iMaxS * MapPs.fSpeedEcof;
            MapPs.iMinS = MapPs.iMinS * MapPs.fSpeedEcof;
        }
        
        //************************************************************************
        public TSettlementPointData GetFirstPoint(TSettlementPointData pPointData, TTimesDate FirstTimesDate, TMapParameters MapPs)
        {
            double d;
            TSettlementPointData pFirstPoint;
            double fPointDay;

            fPointDay = GetymdhmDouble(MapPs.iFromDay);

            // iDay0 is the TwoDays span between the map's from-day and the first measurement-time
            // entry. It is written before the null check, so even an empty call sets it.
            // FirstTimesDate is dereferenced here and so must not be null.
            MapPs.iDay0 = TwoDays(  true,  MapPs.iFromDay[0], MapPs.iFromDay[1], MapPs.iFromDay[2], MapPs.iFromDay[3], MapPs.iFromDay[4],
                                        FirstTimesDate.ThisTD.Year, FirstTimesDate.ThisTD.Month, FirstTimesDate.ThisTD.Day, FirstTimesDate.ThisTD.cHour, FirstTimesDate.ThisTD.cMinute);
            if (pPointData == null)
                return null;
            pFirstPoint = pPointData.Next;
            while (pFirstPoint != null)
            {
                d = pFirstPoint.ThisData.ymdhm;

                // The first record at or after the from-day is returned. If none exists, the
                // fallback is the first data record, which is null for an empty list.
                if (TwoDoublesCmp(d, fPointDay, 0.5) >= 0)
                    return pFirstPoint;
                pFirstPoint = pFirstPoint.Next;
            }
            pFirstPoint = pPointData.Next;
            return pFirstPoint;
        }
        //************************************************************************

        //************************************************************************
        public void IntToGridMaxMinHTS(TMapParameters MapPs, int iCofMapNoteHUnit)
        {
            // The minimum height is converted to display units by dividing by 1000 and multiplying
            // by the unit factor. It is then snapped down to a multiple of m_iMapNoteHIntever and
            // converted back. With interval 5, 12 becomes 10 and -12 becomes -15; anything within
            // 0.0001 of zero becomes 0.
            MapPs.iMinH = MapPs.iMinH / 1000 * fUnitParameter[iCofMapNoteHUnit];

            const double ZeroValue = 0.0001;
            int  iCheckI = (int)( Math.Abs(MapPs.iMinH) / MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever );
            if (Math.Abs(MapPs.iMinH) < ZeroValue)
                MapPs.iMinH = 0;
            else if (MapPs.iMinH > 0)
                MapPs.iMinH = iCheckI * MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever;
            else
                MapPs.iMinH = -(iCheckI + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever;
            MapPs.iMinH = MapPs.iMinH * 1000 / fUnitParameter[iCofMapNoteHUnit];



            // The maximum snaps upward and adds one interval even when already on a grid line.
            // With interval 5, 12 becomes 15, 10 also becomes 15, and -12 becomes -10.
            MapPs.iMaxH = MapPs.iMaxH / 1000 * fUnitParameter[iCofMapNoteHUnit];
            iCheckI = (int)(Math.Abs(MapPs.iMaxH) / MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever);

            if (Math.Abs(MapPs.iMaxH) < ZeroValue)
                MapPs.iMaxH = 0;
            else if (MapPs.iMaxH > 0)
                MapPs.iMaxH = (iCheckI + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever;
            else
                MapPs.iMaxH = -iCheckI * MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever;
            MapPs.iMaxH = MapPs.iMaxH * 1000 / fUnitParameter[iCofMapNoteHUnit];



            // If both limits land on the same value, for example both zero, the range is reset to
            // 0 up to one interval so the axis still has a span.
            if (Math.Abs(MapPs.iMaxH - MapPs.iMinH) < 0.00001)
            { 
                MapPs.iMaxH = MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever; MapPs.iMinH = 0;
                MapPs.iMaxH = MapPs.iMaxH * 1000 / fUnitParameter[iCofMapNoteHUnit];
            }
            //********************************************************************
            //***********************速度***************************************
            MapPs.iMinS = MapPs.iMinS / 1000 * fUnitParameter[iCofMapNoteHUnit];
            // Speed limits use the same down/up snapping with m_iMapSpeedIntever, converted
            // through the same height unit factor.
            iCheckI = (int)(Math.Abs(MapPs.iMinS) / MapPs.LineMapCfg.ThisCfg.m_iMapSpeedIntever);
            if (Math.Abs(MapPs.iMinS) < ZeroValue)
                MapPs.iMinS = 0;
            else if (MapPs.iMinS > 0)
                MapPs.iMinS = iCheckI * MapPs.LineMapCfg.ThisCfg.m_iMapSpeedIntever;
            else
                MapPs.iMinS = -(iCheckI + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapSpeedIntever;
            MapPs.iMinS = MapPs.iMinS * 1000 / fUnitParameter[iCofMapNoteHUnit];

            MapPs.iMaxS = MapPs.iMaxS / 1000 * fUnitParameter[iCofMapNoteHUnit];
            iCheckI = (int)(Math.Abs(MapPs.iMaxS) / MapPs.LineMapCfg.ThisCfg.m_iMapSpeedIntever);
            if (Math.Abs(MapPs.iMaxS) < ZeroValue)
                MapPs.iMaxS = 0;
            else if (MapPs.iMaxS > 0)
                MapPs.iMaxS = (iCheckI + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapSpeedIntever;
            else
                MapPs.iMaxS = -iCheckI * MapPs.LineMapCfg.ThisCfg.m_iMapSpeedIntever;
            MapPs.iMaxS = MapPs.iMaxS * 1000 / fUnitParameter[iCofMapNoteHUnit];


            // A degenerate speed range is widened to one speed interval above zero, in the same
            // way as height.
            if (Math.Abs(MapPs.iMaxS - MapPs.iMinS) < 0.00001)
            {
                MapPs.iMaxS = MapPs.LineMapCfg.ThisCfg.m_iMapSpeedIntever;
                MapPs.iMinS = 0;
                MapPs.iMaxS = MapPs.iMaxS * 1000 / fUnitParameter[iCofMapNoteHUnit];
            }

            //*****************************************************************
            //***************荷载数************************************************
            iCheckI = (int)(Math.Abs(MapPs.iMaxT) / MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever);
            // Load limits snap on m_iMapNoteTIntever directly with no unit conversion. The maximum
            // rounds up by one interval and the minimum rounds down.
            if (Math.Abs(MapPs.iMaxT) < ZeroValue)
                MapPs.iMaxT = 0;
            else if (MapPs.iMaxT > 0)
                MapPs.iMaxT = (iCheckI + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
            else
                MapPs.iMaxT = -iCheckI * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;

            iCheckI = (int)(Math.Abs(MapPs.iMinT) / MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever);
            if (Math.Abs(MapPs.iMinT) < ZeroValue)
                MapPs.iMinT = 0;
            else if (MapPs.iMinT > 0)
                MapPs.iMinT = iCheckI * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
            else
                MapPs.iMinT = -(iCheckI + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;

            // A degenerate load range becomes 0 up to one load interval.
            if (Math.Abs(MapPs.iMaxT - MapPs.iMinT) < 0.00001)
            {
                MapPs.iMaxT = MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                MapPs.iMinT = 0;
            }
        }

        //************************************************************************
        public void GetMapScale(int iWidth, int iHeight, TCommonMessage Cmg, TMapParameters MapPs, double fDpiX, double fDpiY)
        {
            // Millimetres become device pixels as dpi × mm / 25.4, e.g. 96 dpi and 254 mm gives
            // 960.
            Cmg.iMapWidth = (int)(fDpiX * iWidth / (double)25.4);
            Cmg.iMapHeight = (int)(fDpiY * iHeight / (double)25.4);

            // Margins and data ranges must be in Cmg before FromSizeSetScale runs for axes 0 and
            // 1. The resulting scales are copied back into MapPs for drawing.
            SetMapParameters(Cmg, MapPs);

            FromSizeSetScale(Cmg, 0);
            FromSizeSetScale(Cmg, 1);
            MapPs.fDrawingScaleD = Cmg.fMapScale;
            MapPs.fDrawingScaleH = Cmg.fHScale;
            MapPs.fDrawingScaleT = Cmg.fTScale;
        }
        //*******************************************************************
        //*******************************************************************
        //*******************************************************************
        public void SetMapParameters(TCommonMessage Cmg, TMapParameters MapPs)
        {
            int iCount;

            // m_font is the note font used for every text measurement below.
            m_font = new System.Drawing.Font(new System.Drawing.FontFamily(FromBytesToString(MapPs.LineMapCfg.ThisCfg.m_cOtherFontName)),
                    MapPs.LineMapCfg.ThisCfg.m_iOtherFontSize);
            
            // This counts the annotation lines printed under the map. Regression items count only
            // when regression output is on, and two of them take two lines each.
            iCount = 0;
            if (MapPs.LineMapCfg.ThisCfg.m_bOutPutTimeScale) iCount++;
            if (MapPs.LineMapCfg.ThisCfg.m_bOutPutHScale) iCount++;

            if (MapPs.LineMapCfg.ThisCfg.m_bH) iCount++;
            if (MapPs.LineMapCfg.ThisCfg.m_bMaxH) iCount++;
            if (MapPs.LineMapCfg.ThisCfg.m_bMaxTimeH) iCount++;
            if (MapPs.LineMapCfg.ThisCfg.m_bLastTimesH) iCount++;

            if (MapPs.LineMapCfg.ThisCfg.m_bHSpeed) iCount++;
            if (MapPs.LineMapCfg.ThisCfg.m_bMaxHSpeed) iCount++;
            if (MapPs.LineMapCfg.ThisCfg.m_bMaxTimeHSpeed) iCount++;
            if (MapPs.LineMapCfg.ThisCfg.m_bLastTimesHSpeed) iCount++;

            if (MapPs.LineMapCfg.ThisCfg.m_bHTitl) iCount++;
            if (MapPs.LineMapCfg.ThisCfg.m_bMaxHTitl) iCount++;
            if (MapPs.LineMapCfg.ThisCfg.m_bMaxTimeHTitl) iCount++;
            if (MapPs.LineMapCfg.ThisCfg.m_bLastTimesHTitl) iCount++;

            if (MapPs.LineMapCfg.ThisCfg.m_bRegressSettlement)
            {
                if (MapPs.LineMapCfg.ThisCfg.m_bRegressStartEndTime) iCount++;
                if (MapPs.LineMapCfg.ThisCfg.m_bR) iCount++;
                if (MapPs.LineMapCfg.ThisCfg.m_bM0) iCount++;
                if (MapPs.LineMapCfg.ThisCfg.m_bF) iCount++;
                if (MapPs.LineMapCfg.ThisCfg.m_bOupPutLastTime) iCount += 2;
                if (MapPs.LineMapCfg.ThisCfg.m_bCalculateData) iCount += 2;
            }

            // Lines are laid out two per row plus one extra row; e.g. 7 lines gives (7+1)/2+1 = 5.
            iCount = (iCount + 1) / 2 + 1;

            int iPixCount = 0;
            // When an outline is drawn, its width is added to the margins.
            if (MapPs.LineMapCfg.ThisCfg.m_bOutLine) iPixCount = MapPs.LineMapCfg.ThisCfg.m_iOutLineWidth;
            // Direction 0 means upright date labels, so the top margin comes from the font heights
            // alone. Otherwise the direction is an angle in degrees, and the sample date width
            // times its sine gives the vertical extent. Date type 6 reserves 1.5 times that.
            if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0)
            {
                Cmg.fTopMargin = (1.5 * MapPs.iNameFontHeight + 2.2 * MapPs.iNoteFontHeight + iPixCount);

            }
            else
            {
                m_fontSize = MapPs.Canvas.MeasureString(". 1999.99.99 .", m_font);
                if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType != 6)
                    Cmg.fTopMargin = 2 * MapPs.iNameFontHeight + iPixCount + m_fontSize.Width * Math.Sin((double)MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection * Math.PI / 180);
                else
                    Cmg.fTopMargin = 2 * MapPs.iNameFontHeight + iPixCount + 1.5 * m_fontSize.Width * Math.Sin((double)MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection * Math.PI / 180);

            }

            // The bottom margin holds iCount + 1 note lines plus 0.3 of a line per row. For
            // example, a height of 10 with iCount 5 gives 60 + 15 plus the outline width.
            Cmg.fBottomMargin = MapPs.iNoteFontHeight * (iCount + 1)  + MapPs.iNoteFontHeight * 0.3 * iCount + iPixCount;
            m_fontSize = MapPs.Canvas.MeasureString("9", m_font);
            
            // The right margin equals the left one plus the width of one digit and 2 more.
            Cmg.fLeftMargin = MapPs.iNoteFontHeight * 5.5 + iPixCount + 2;
            Cmg.fRightMargin = Cmg.fLeftMargin + m_fontSize.Width + 2;
            // The horizontal data range is the TwoDays span from the from-day to the to-day. In
            // design mode it may grow to the planned measurement span minus iDay0.
            Cmg.fMaxMapWidth = TwoDays( true, MapPs.iToDay[0], MapPs.iToDay[1], MapPs.iToDay[2], MapPs.iToDay[3], MapPs.iToDay[4],
                                    MapPs.iFromDay[0], MapPs.iFromDay[1], MapPs.iFromDay[2], MapPs.iFromDay[3], MapPs.iFromDay[4]);
            if (MapPs.LineMapCfg.ThisCfg.m_bDegsinMap == true)
            {
                iCount = (int)( GetMinutesOfPrefictHCof(MapPs.cUnitDaysOfPerTime) * MapPs.iDaysOfPerTime * MapPs.iMeasureTimes ) - MapPs.iDay0; 
                if (Cmg.fMaxMapWidth < iCount)  Cmg.fMaxMapWidth = iCount;
            }
            //********d***********
            if (Cmg.fMaxMapWidth == 0)
                Cmg.fMaxMapWidth = 10;

            //********H***********
            if (MapPs.LineMapCfg.ThisCfg.m_bPartLine)
                Cmg.fMaxMapHeight = MapPs.iNoteFontHeight * 1.4;
            else Cmg.fMaxMapHeight = 0;
            Cmg.fMaxH = MapPs.iMaxH;
            Cmg.fMinH = MapPs.iMinH;
            // The loads line flag is set only when both configuration flags are on.
            Cmg.bLoadsLine = (MapPs.LineMapCfg.ThisCfg.m_bLoadsLine && MapPs.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly);
            //********T***********
            //********TPH***********
            Cmg.fMaxT = MapPs.iMaxT;
            Cmg.fMinT = MapPs.iMinT;
            // For PointsID 14 the axes are repurposed; the else binds to the inner map-type test,
            // so other points skip both branches. In map type 0, the width holds the height range
            // and the vertical axis holds loads. Otherwise, loads are replaced by the time span
            // from 0, which then becomes the vertical range.
            if (MapPs.LineMapCfg.ThisCfg.PointsID == 14)
                if (Cmg.iCurrentMapType == 0)
                {
                    Cmg.fMaxMapWidth = MapPs.iMaxH - MapPs.iMinH;
                    Cmg.fMaxH = MapPs.iMaxT;
                    Cmg.fMinH = MapPs.iMinT;
                    
                    m_fontSize = MapPs.Canvas.MeasureString("10:2008.06.20.", m_font);
                    // The right margin fits a point mark plus a sample label. Without point marks,
                    // it is halved and 12 is added.
                    Cmg.fRightMargin = MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize + m_fontSize.Width + 12;
                    if ( MapPs.LineMapCfg.ThisCfg.m_bPointMarks == false )
                        Cmg.fRightMargin = Cmg.fRightMargin / 2 + 12;
                }
                else
                {
                    MapPs.iMaxT = Cmg.fMaxMapWidth;
                    MapPs.iMinT = 0;
                    Cmg.fMaxT = MapPs.iMaxT;
                    Cmg.fMinT = MapPs.iMinT;
                    Cmg.fMaxMapWidth = MapPs.iMaxH - MapPs.iMinH;
                    Cmg.fMaxH = Cmg.fMaxT;
                    Cmg.fMinH = 0;
                    
                    m_fontSize = MapPs.Canvas.MeasureString("5" , m_font);
                    // The left margin grows by half a point mark and one digit width. The right
                    // margin is sized for a mark plus a sample distance label.
                    Cmg.fLeftMargin = Cmg.fLeftMargin + MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize/2 + m_fontSize.Width;
                    m_fontSize = MapPs.Canvas.MeasureString("50.0m .", m_font);
                    Cmg.fRightMargin = MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize + m_fontSize.Width + 12;
                }

        }
    }
}
