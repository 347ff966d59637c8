/*
 * Turns stored monitoring readings into chart-ready series and the summary notes shown on line
 * maps. Detail records are filled in by linear interpolation or extrapolation, then filtered and
 * copied into TSettlementPointData lists. Those lists are scanned between a start and an end date,
 * and SetAMapNotes records cumulative change, change since the previous reading, rates per day and
 * running maxima. The interpolation and conversion routines treat a total settlement of 99999990.0
 * or more as a missing value. The note routines read and write a shared TMapParameters (date
 * range, TimesDate list, max notes, fh0 and iD0), and the GetHNoteUnitandDatascale* setters fill
 * its label strings. SearchCurveLine separately builds contour lines level by level over a
 * triangle net.
 */
using System;
using System.Drawing;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
    internal partial class TFunctions
    {
        /// <summary>
        /// Fills pReDetail's loads, total settlement and height from the valid readings in the list
        /// starting at pFromDetail. It interpolates between the nearest valid readings on each side
        /// of pReDetail's time. When that time lies outside them, it extrapolates from the first
        /// two or last two valid readings. A reading is valid while abs(fTotalS) &lt; 99999990.0;
        /// with no valid reading at all, the three fields get the 99999999.0 missing marker.
        /// pReDetail must not be null, and SP only chooses the sign used for height.
        /// </summary>
        public void InsertPointsDataDetail(PointsDataDetail pFromDetail, PointsDataDetail pReDetail, SettlementPoints SP)
        {
            double delta_s, delta_Loads;
            PointsDataDetail pNode1, pNode2, pNode;
            int iDays;
            Boolean bChage;
            pNode1 = null;
            pNode2 = null;

            bChage = false;
            // Looks for a bracket. pNode1 ends as the last valid reading whose ymdhm compares
            // below the target (TwoDoublesCmp with tolerance 0.5), and pNode2 as the first valid
            // reading that does not. The scan stops at pNode2, so pNode1 is the nearest earlier
            // reading only when the list is in time order.
            for (pNode = pFromDetail; pNode != null; pNode = pNode.Next)
            {
                if (Math.Abs(pNode.ThisData.fTotalS) < 99999990.0)
                {
                    if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, pReDetail.ThisData.ymdhm, 0.5) < 0)
                        pNode1 = pNode;
                    else
                    {
                        pNode2 = pNode;
                        break;
                    }
                }

            }
            // Both null means no reading passed the validity test, or the list was empty, so
            // nothing can be estimated.
            if ((pNode1 == null) && (pNode2 == null))
            {
                pReDetail.ThisData.fLoads = 99999999.0;
                pReDetail.ThisData.fTotalS = 99999999.0;
                pReDetail.ThisData.fHeight = 99999999.0;
            }
            else
            {
                // The target is before every valid reading, so it extrapolates backwards: the
                // first valid reading is the base and the next valid one gives the slope. Without
                // a second valid reading, pNode2 stays equal to pNode1, the day gap is zero and
                // the result copies the first reading.
                if (pNode1 == null)
                {
                    pNode1 = pNode2;
                    for (pNode = pNode2.Next; pNode != null; pNode = pNode.Next)
                    {
                        if (Math.Abs(pNode.ThisData.fTotalS) < 99999990.0)
                        {
                            pNode2 = pNode;
                            break;
                        }
                    }
                }
                // The target is after every valid reading. bChage records this so that, once the
                // slope is taken from the last two valid readings, the base moves to the last one.
                if (pNode2 == null)
                {
                    bChage = true;
                    pNode2 = pFromDetail;
                    pNode1 = pFromDetail;

                    // Keeps a sliding pair: after the loop pNode2 is the last valid reading and
                    // pNode1 the one before it. With a single valid reading, pNode1 is left on
                    // pFromDetail; if that is a sentinel node, pNode1 is then set to pNode2.
                    for (pNode = pFromDetail; pNode != null; pNode = pNode.Next)
                    {
                        if (Math.Abs(pNode.ThisData.fTotalS) < 99999990.0)
                        {
                            pNode1 = pNode2;
                            pNode2 = pNode;
                        }
                    }
                    if (Math.Abs(pNode1.ThisData.fTotalS) >= 99999990.0)
                        pNode1 = pNode2;
                }
                // Slopes stay 0 when the two readings share a TotalDays value or are out of order;
                // the estimate then copies the base reading and no division by zero occurs.
                // Example: pNode1 at TotalDays 10 with fTotalS 2.0 and pNode2 at TotalDays 20 with
                // fTotalS 5.0 give delta_s = 0.3 per day.
                delta_s = 0.0;
                delta_Loads = 0.0;
                if ((pNode2.ThisData.TotalDays - pNode1.ThisData.TotalDays) > 0)
                {
                    delta_s = (pNode2.ThisData.fTotalS - pNode1.ThisData.fTotalS) / (pNode2.ThisData.TotalDays - pNode1.ThisData.TotalDays);
                    delta_Loads = (pNode2.ThisData.fLoads - pNode1.ThisData.fLoads) / (pNode2.ThisData.TotalDays - pNode1.ThisData.TotalDays);
                }

                if (bChage == true)
                    pNode1 = pNode2;

                // iDays is the day count TwoDays gives between the target's date and the base
                // reading's date, and each estimate is base + slope × iDays. Continuing the
                // example, if TwoDays returns 4, fTotalS becomes 2.0 + 0.3 × 4 = 3.2; loads use
                // the same base and day count.
                iDays = TwoDays(false, pReDetail.ThisData.Year, pReDetail.ThisData.Month, pReDetail.ThisData.Day,
                    pReDetail.ThisData.cHour, pReDetail.ThisData.cMinute, pNode1.ThisData.Year, pNode1.ThisData.Month, pNode1.ThisData.Day, pNode1.ThisData.cHour, pNode1.ThisData.cMinute);

                pReDetail.ThisData.fLoads = pNode1.ThisData.fLoads + delta_Loads * iDays;
                pReDetail.ThisData.fTotalS = pNode1.ThisData.fTotalS + delta_s * iDays;
                // For point IDs 3, 4 and 13 the height moves opposite to the settlement change;
                // for every other ID it moves with it.
                if (SP.ThisData.PointsID == 3 || SP.ThisData.PointsID == 4 || SP.ThisData.PointsID == 13)
                    pReDetail.ThisData.fHeight = pNode1.ThisData.fHeight - delta_s * iDays;
                else
                    pReDetail.ThisData.fHeight = pNode1.ThisData.fHeight + delta_s * iDays;
            }
        }
        /// <summary>
        /// Replaces the shared m_font with a new System.Drawing font of that family; the size uses
        /// Font's default unit, points.
        /// </summary>
        public void SetFont(string name, int size)
        {
            m_font = new Font(name, size);
        }
        /// <summary>
        /// Same as the string overload, after FromBytesToString turns the byte array into the
        /// family name.
        /// </summary>
        public void SetFont(Byte[] name, int size)
        {
            m_font = new Font(this.FromBytesToString(name), size);
        }
        /// <summary>
        /// Builds a TSettlementPointData list from a detail list, passing each record through
        /// ChangeTwoPointsDataDetail_11 with a reference record and cType. The reference is the
        /// first record whose TimesN is at least iFromTimes. Records whose converted fTotalS is
        /// 99999990.0 or more are dropped. Returns the first built node, or null when pDetail is
        /// null or no record survives.
        /// </summary>
        public TSettlementPointData FromDetailToPointData1_11(PointsDataDetail pDetail, int iFromTimes, int cType)
        {
            TSettlementPointData pRePointData;
            TSettlementPointData pReNode;
            PointsDataDetail pFirstDetail;
            PointsDataDetail pDataNode;
            pRePointData = new TSettlementPointData();
            pRePointData.Next = null;
            pReNode = pRePointData;

            // pFirstDetail first serves only as a holder whose Next receives the reference found
            // by the search; it is reassigned to a clone inside the loop. pDataNode's initial
            // object is likewise overwritten before use.
            pFirstDetail = new PointsDataDetail();
            pDataNode = new PointsDataDetail();
            pFirstDetail.Next = null;


            PointsDataDetail pNode = pDetail;
            for (; pNode != null; pNode = pNode.Next)
            {
                if (pNode.ThisData.TimesN >= iFromTimes)
                {
                    pFirstDetail.Next = pNode;
                    break;
                }
            }
            // Falls back to the head record when none reaches iFromTimes, so the reference is
            // never null for a non-empty list.
            pNode = pFirstDetail.Next;
            if (pNode == null)
                pNode = pDetail;


            // Each pass works on Clone results rather than on the list nodes. It takes a fresh
            // clone of the reference, so every call starts from the same reference values whatever
            // the previous call did to its argument.
            for (; pDetail != null; pDetail = pDetail.Next)
            {
                pDataNode = pDetail.Clone();
                pFirstDetail = pNode.Clone();
                this.ChangeTwoPointsDataDetail_11(pFirstDetail, pDataNode, cType);
                // Only the upper bound is tested here, unlike the Math.Abs test in
                // InsertPointsDataDetail, so a large negative value is kept.
                if (pDataNode.ThisData.fTotalS < 99999990.0)
                {
                    pReNode.Next = new TSettlementPointData();
                    pReNode = pReNode.Next;
                    pReNode.Next = null;

                    pReNode.ThisData.TimesN = pDataNode.ThisData.TimesN;
                    pReNode.ThisData.Year = pDataNode.ThisData.Year;
                    pReNode.ThisData.Month = pDataNode.ThisData.Month;
                    pReNode.ThisData.Day = pDataNode.ThisData.Day;
                    pReNode.ThisData.cHour = pDataNode.ThisData.cHour;
                    pReNode.ThisData.cMinute = pDataNode.ThisData.cMinute;
                    pReNode.ThisData.ymdhm = pDataNode.ThisData.ymdhm;
                    // Field mapping: fHeight goes to Height, fTotalS to H, fThisSubS to ThisXY and
                    // fLoads to Loads. Buffer and Speed start at 0; the note routines fill Speed
                    // later.
                    pReNode.ThisData.Height = pDataNode.ThisData.fHeight;
                    pReNode.ThisData.H = pDataNode.ThisData.fTotalS;
                    pReNode.ThisData.bThisS = pDataNode.ThisData.bThisS;
                    pReNode.ThisData.ThisXY = pDataNode.ThisData.fThisSubS;
                    pReNode.ThisData.Loads = pDataNode.ThisData.fLoads;
                    pReNode.ThisData.fThisS = pDataNode.ThisData.fThisS;
                    pReNode.ThisData.fThisDy = pDataNode.ThisData.fThisDy;
                    pReNode.ThisData.Buffer = 0;
                    pReNode.ThisData.Speed = 0;
                }
            }
            return pRePointData.Next;
        }
        /// <summary>
        /// Records map notes for one point over readings dated from MapPs.iStartHDay to
        /// MapPs.iToDay. Change is measured from MapPs.fh0 and MapPs.iD0, read after GetTheStartH0
        /// succeeds; if it fails, the method returns false. pPointData is a head node whose Next
        /// holds the first reading. Per reading it notes the cumulative change, its rate since the
        /// start day and the tilt against MapPs.fDistance. For consecutive survey rounds it also
        /// notes the change and rate since the previous reading, updating each maximum note as it
        /// goes.
        /// </summary>
        public bool CalCulateSettlementNotesSPWY(TSettlementPointData pPointData, TMapParameters MapPs, string PointName, Building pB)
        {
            if (GetTheStartH0(pPointData, MapPs) == false)
                return false;
            TSettlementPointData pNode;
            double startD = this.GetymdhmDouble(MapPs.iStartHDay);
            double toD = this.GetymdhmDouble(MapPs.iToDay);
            // OldDay0 stays fixed for the whole-period rate, while OldDay, Oldfh0 and TimesNPre
            // follow the previous in-range reading.
            Int32 OldDay0 = MapPs.iD0;
            Int32 OldDay, TimesNPre;
            double fh0 = MapPs.fh0;
            double Oldfh0;
            OldDay = OldDay0;
            Oldfh0 = fh0;
            TimesNPre = -1;
            Int32 iBuildingType;
            // Building type 1 switches the per-reading change from an H difference to the
            // reading's own ThisXY value.
            iBuildingType = this.GetBuildingsPointType(pB);

            for (pNode = pPointData.Next; pNode != null; pNode = pNode.Next)
            {
                // Readings outside the date window are skipped and do not update the
                // previous-reading state.
                if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, startD, 0.5) >= 0 && this.TwoDoublesCmp(pNode.ThisData.ymdhm, toD, 0.5) <= 0)
                {
                    double TheDistans, TheSpeed, ThethisH;
                    TTimesDate pTDate;
                    // Each in-range reading must match a TimesDate entry by ymdhm; that entry's
                    // TimesN is the round number used in notes and in the consecutive-round test.
                    // A reading with no match aborts with false, and notes already recorded stay
                    // in place.
                    for (pTDate = MapPs.TimesDate.Next; pTDate != null; pTDate = pTDate.Next)
                    {
                        if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, pTDate.ThisTD.ymdhm, 0.5) == 0)
                        {
                            break;
                        }
                    }

                    if (pTDate == null)
                        return false;

                    // Cumulative change from the start value. The maximum note is replaced when
                    // the new magnitude is equal or larger, so on ties the later reading wins.
                    TheDistans = pNode.ThisData.H - fh0;
                    SetAMapNotes(MapPs.TMap_H, TheDistans, pTDate.ThisTD.TimesN, PointName, pNode, fh0);
                    if (Math.Abs(TheDistans) >= Math.Abs(MapPs.TMap_MaxH.fValue))
                        this.SetAMapNotes(MapPs.TMap_MaxH, TheDistans, pTDate.ThisTD.TimesN, PointName, pNode, fh0);
                    pNode.ThisData.Speed = 0;

                    // Average rate over the whole period: fh0 = 10.0, H = 10.6 and 30 days since
                    // the start day give TheSpeed = 0.6 / 30 = 0.02 per day. Readings on the start
                    // day itself keep Speed 0.
                    if ((pNode.ThisData.Days - OldDay0) > 0)
                    {

                        TheSpeed = TheDistans / (pNode.ThisData.Days - OldDay0);
                        this.SetAMapNotes(MapPs.TMap_HSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, fh0);
                        pNode.ThisData.Speed = TheSpeed;
                        if (Math.Abs(TheSpeed) >= Math.Abs(MapPs.TMap_MaxHSpeed.fValue))
                            this.SetAMapNotes(MapPs.TMap_MaxHSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, fh0);
                    }

                    // Tilt is the magnitude of change divided by MapPs.fDistance; it is skipped
                    // when that distance is within 0.001 of zero, so nothing is divided by it.
                    // Example: a change of −0.6 over a distance of 20 gives 0.03.
                    if (Math.Abs(MapPs.fDistance) > (0.001))
                    {
                        ThethisH = Math.Abs(TheDistans) / (MapPs.fDistance);
                        SetAMapNotes(MapPs.TMap_HTitl, ThethisH, pTDate.ThisTD.TimesN, PointName, pNode, fh0);
                        if (Math.Abs(ThethisH) >= Math.Abs(MapPs.TMap_MaxHTitl.fValue))
                            SetAMapNotes(MapPs.TMap_MaxHTitl, ThethisH, pTDate.ThisTD.TimesN, PointName, pNode, fh0);
                    }
                    // ThisSpeed is the rate since the previous in-range reading, computed whether
                    // or not the rounds are consecutive; it stays 0 when no day has passed.
                    pNode.ThisData.ThisSpeed = 0;
                    if ((pNode.ThisData.Days - OldDay) > 0)
                    {
                        if (iBuildingType == 1)
                            pNode.ThisData.ThisSpeed = pNode.ThisData.ThisXY / (pNode.ThisData.Days - OldDay);
                        else
                            pNode.ThisData.ThisSpeed = (pNode.ThisData.H - Oldfh0) / (pNode.ThisData.Days - OldDay);
                    }

                    // The since-previous notes are written only when this round number is exactly
                    // one more than the previous in-range reading's. TimesNPre starts at −1, so
                    // the first in-range reading qualifies only if its round is 0. A gap such as
                    // rounds 3 then 5 suppresses them for round 5.
                    if (TimesNPre + 1 == pTDate.ThisTD.TimesN)
                    {
                        if (iBuildingType == 1)
                            TheDistans = pNode.ThisData.ThisXY;
                        else
                            TheDistans = pNode.ThisData.H - Oldfh0;
                        // Values of 99999990.0 or more in size count as missing and produce no
                        // note.
                        if (Math.Abs(TheDistans) < 99999990.0)
                        {
                            this.SetAMapNotes(MapPs.TMap_LastTimesH, TheDistans, pTDate.ThisTD.TimesN, PointName, pNode, fh0);
                            if (Math.Abs(TheDistans) >= Math.Abs(MapPs.TMap_MaxTimeH.fValue))
                                this.SetAMapNotes(MapPs.TMap_MaxTimeH, TheDistans, pTDate.ThisTD.TimesN, PointName, pNode, fh0);
                            if ((pNode.ThisData.Days - OldDay) > 0)
                            {
                                TheSpeed = TheDistans / (pNode.ThisData.Days - OldDay);
                                this.SetAMapNotes(MapPs.TMap_LastTimesHSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, fh0);
                                if (Math.Abs(TheSpeed) >= Math.Abs(MapPs.TMap_MaxTimeHSpeed.fValue))
                                    this.SetAMapNotes(MapPs.TMap_MaxTimeHSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, fh0);
                            }
                        }
                    }
                    // The state carried to the next reading changes only here, after every note
                    // for this reading is written.
                    Oldfh0 = pNode.ThisData.H;
                    OldDay = pNode.ThisData.Days;
                    TimesNPre = pTDate.ThisTD.TimesN;
                }
            }
            return true;
        }
        /// <summary>
        /// Same scan as CalCulateSettlementNotesSPWY, without tilt or building type. It finds the
        /// start reading itself and stores its H and Days in MapPs.fh0 and MapPs.iD0. The maximum
        /// note tracks the raw reading H, and TMap_LastTimesH receives the raw H of every in-range
        /// reading. Returns false for a null list, when no start reading is found, or when an
        /// in-range reading has no TimesDate entry.
        /// </summary>
        public bool CalCulateSettlementNotesZCZL(TSettlementPointData pPointData, TMapParameters MapPs, string PointName)
        {
            if (pPointData == null)
                return false;
            TSettlementPointData pNode;
            double startD = this.GetymdhmDouble(MapPs.iStartHDay);
            double toD = this.GetymdhmDouble(MapPs.iToDay);

            //找出计时起点
            for (pNode = pPointData.Next; pNode != null; pNode = pNode.Next)
            {
                // With m_bDrawAllTimes, the start is the first reading at or after iStartHDay;
                // otherwise a reading must match iStartHDay. pNode is null after the loop only
                // when no reading qualified.
                if (MapPs.LineMapCfg.ThisCfg.m_bDrawAllTimes == true)
                {
                    if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, startD, 0.5) >= 0)
                    {
                        MapPs.fh0 = pNode.ThisData.H;
                        MapPs.iD0 = pNode.ThisData.Days;
                        break;
                    }
                }
                else
                {
                    if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, startD, 0.5) == 0)
                    {
                        MapPs.fh0 = pNode.ThisData.H;
                        MapPs.iD0 = pNode.ThisData.Days;
                        break;
                    }
                }
            }

            if (pNode == null)
                return false;
            // OldDay0 stays fixed for the whole-period rate, while OldDay and Oldfh0 follow the
            // previous in-range reading.
            Int32 OldDay0 = MapPs.iD0;
            Int32 OldDay, TimesNPre;
            double fh0 = MapPs.fh0;
            double Oldfh0;
            OldDay = OldDay0;
            Oldfh0 = fh0;
            TimesNPre = -1;

            for (pNode = pPointData.Next; pNode != null; pNode = pNode.Next)
            {
                if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, startD, 0.5) >= 0 && this.TwoDoublesCmp(pNode.ThisData.ymdhm, toD, 0.5) <= 0)
                {
                    double TheDistans, TheSpeed;
                    TTimesDate pTDate;
                    for (pTDate = MapPs.TimesDate.Next; pTDate != null; pTDate = pTDate.Next)
                    {
                        if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, pTDate.ThisTD.ymdhm, 0.5) == 0)
                        {
                            break;
                        }
                    }

                    if (pTDate == null)
                        return false;

                    TheDistans = pNode.ThisData.H - fh0;
                    this.SetAMapNotes(MapPs.TMap_H, TheDistans, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                    // Signed comparison: the note is replaced whenever the raw H is at least its
                    // current value, so a negative reading never displaces a larger positive one.
                    if (pNode.ThisData.H >= MapPs.TMap_MaxH.fValue)
                        this.SetAMapNotes(MapPs.TMap_MaxH, pNode.ThisData.H, pTDate.ThisTD.TimesN, PointName, pNode, 0);

                    this.SetAMapNotes(MapPs.TMap_LastTimesH, pNode.ThisData.H, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                    pNode.ThisData.Speed = 0;
                    if ((pNode.ThisData.Days - OldDay0) > 0)
                    {

                        TheSpeed = TheDistans / (pNode.ThisData.Days - OldDay0);
                        this.SetAMapNotes(MapPs.TMap_HSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                        pNode.ThisData.Speed = TheSpeed;
                        if (Math.Abs(TheSpeed) >= Math.Abs(MapPs.TMap_MaxHSpeed.fValue))
                            this.SetAMapNotes(MapPs.TMap_MaxHSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                    }

                    pNode.ThisData.ThisSpeed = 0;
                    if ((pNode.ThisData.Days - OldDay) > 0)
                        pNode.ThisData.ThisSpeed = (pNode.ThisData.H - Oldfh0) / (pNode.ThisData.Days - OldDay);


                    // Only the maximum since-previous change and the since-previous rate are noted
                    // here; TMap_LastTimesH was already set from H above.
                    if (TimesNPre + 1 == pTDate.ThisTD.TimesN)
                    {
                        TheDistans = pNode.ThisData.H - Oldfh0;
                        if (Math.Abs(TheDistans) >= Math.Abs(MapPs.TMap_MaxTimeH.fValue))
                            this.SetAMapNotes(MapPs.TMap_MaxTimeH, TheDistans, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                        if ((pNode.ThisData.Days - OldDay) > 0)
                        {
                            TheSpeed = TheDistans / (pNode.ThisData.Days - OldDay);
                            this.SetAMapNotes(MapPs.TMap_LastTimesHSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                            if (Math.Abs(TheSpeed) >= Math.Abs(MapPs.TMap_MaxTimeHSpeed.fValue))
                                this.SetAMapNotes(MapPs.TMap_MaxTimeHSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                        }
                    }
                    Oldfh0 = pNode.ThisData.H;
                    OldDay = pNode.ThisData.Days;
                    TimesNPre = pTDate.ThisTD.TimesN;
                }
            }
            return true;

        }
        /// <summary>
        /// Variant of CalCulateSettlementNotesZCZL in which the maximum and TMap_LastTimesH notes
        /// carry the change from the start plus the offset fLF. Passing fLF below −1 makes the
        /// start reading's H the offset, so those notes equal the raw reading H.
        /// </summary>
        public bool CalCulateSettlementNotesLF(TSettlementPointData pPointData, TMapParameters MapPs, string PointName, double fLF)
        {
            if (pPointData == null)
                return false;
            TSettlementPointData pNode;
            double startD = this.GetymdhmDouble(MapPs.iStartHDay);
            double toD = this.GetymdhmDouble(MapPs.iToDay);

            //找出计时起点
            for (pNode = pPointData.Next; pNode != null; pNode = pNode.Next)
            {
                if (MapPs.LineMapCfg.ThisCfg.m_bDrawAllTimes == true)
                {
                    if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, startD, 0.5) >= 0)
                    {
                        MapPs.fh0 = pNode.ThisData.H;
                        // Example: start H = 0.8 and fLF = −2 give fLF = 0.8; a later H of 1.1
                        // gives a change of 0.3 and a noted value of 1.1.
                        if (fLF < -1)
                            fLF = MapPs.fh0;
                        MapPs.iD0 = pNode.ThisData.Days;
                        break;
                    }
                }
                else
                {
                    if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, startD, 0.5) == 0)
                    {
                        MapPs.fh0 = pNode.ThisData.H;
                        if (fLF < -1)
                            fLF = MapPs.fh0;
                        MapPs.iD0 = pNode.ThisData.Days;
                        break;
                    }
                }
            }

            if (pNode == null)
                return false;
            Int32 OldDay0 = MapPs.iD0;
            Int32 OldDay, TimesNPre;
            double fh0 = MapPs.fh0;
            double Oldfh0;
            OldDay = OldDay0;
            Oldfh0 = fh0;
            TimesNPre = -1;

            for (pNode = pPointData.Next; pNode != null; pNode = pNode.Next)
            {
                if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, startD, 0.5) >= 0 && this.TwoDoublesCmp(pNode.ThisData.ymdhm, toD, 0.5) <= 0)
                {
                    double TheDistans, TheSpeed;
                    TTimesDate pTDate;
                    for (pTDate = MapPs.TimesDate.Next; pTDate != null; pTDate = pTDate.Next)
                    {
                        if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, pTDate.ThisTD.ymdhm, 0.5) == 0)
                        {
                            break;
                        }
                    }

                    if (pTDate == null)
                        return false;

                    TheDistans = pNode.ThisData.H - fh0;
                    this.SetAMapNotes(MapPs.TMap_H, TheDistans, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                    // fLF only shifts these two notes; TMap_H, the speeds and the since-previous
                    // notes use the change without it.
                    if ((TheDistans + fLF) >= MapPs.TMap_MaxH.fValue)
                        this.SetAMapNotes(MapPs.TMap_MaxH, TheDistans + fLF, pTDate.ThisTD.TimesN, PointName, pNode, 0);

                    this.SetAMapNotes(MapPs.TMap_LastTimesH, TheDistans + fLF, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                    pNode.ThisData.Speed = 0;
                    if ((pNode.ThisData.Days - OldDay0) > 0)
                    {

                        TheSpeed = TheDistans / (pNode.ThisData.Days - OldDay0);
                        this.SetAMapNotes(MapPs.TMap_HSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                        pNode.ThisData.Speed = TheSpeed;
                        if (Math.Abs(TheSpeed) >= Math.Abs(MapPs.TMap_MaxHSpeed.fValue))
                            this.SetAMapNotes(MapPs.TMap_MaxHSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                    }

                    pNode.ThisData.ThisSpeed = 0;
                    if ((pNode.ThisData.Days - OldDay) > 0)
                        pNode.ThisData.ThisSpeed = (pNode.ThisData.H - Oldfh0) / (pNode.ThisData.Days - OldDay);


                    if (TimesNPre + 1 == pTDate.ThisTD.TimesN)
                    {
                        TheDistans = pNode.ThisData.H - Oldfh0;
                        if (Math.Abs(TheDistans) >= Math.Abs(MapPs.TMap_MaxTimeH.fValue))
                            this.SetAMapNotes(MapPs.TMap_MaxTimeH, TheDistans, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                        if ((pNode.ThisData.Days - OldDay) > 0)
                        {
                            TheSpeed = TheDistans / (pNode.ThisData.Days - OldDay);
                            this.SetAMapNotes(MapPs.TMap_LastTimesHSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                            if (Math.Abs(TheSpeed) >= Math.Abs(MapPs.TMap_MaxTimeHSpeed.fValue))
                                this.SetAMapNotes(MapPs.TMap_MaxTimeHSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                        }
                    }
                    Oldfh0 = pNode.ThisData.H;
                    OldDay = pNode.ThisData.Days;
                    TimesNPre = pTDate.ThisTD.TimesN;
                }
            }
            return true;

        }
        /// <summary>
        /// Same steps and notes as CalCulateSettlementNotesZCZL, applied to its own list and MapPs;
        /// the maximum and last-reading notes hold raw H.
        /// </summary>
        public bool CalCulateSettlementNotesSW(TSettlementPointData pPointData, TMapParameters MapPs, string PointName)
        {
            if (pPointData == null)
                return false;
            TSettlementPointData pNode;
            double startD = this.GetymdhmDouble(MapPs.iStartHDay);
            double toD = this.GetymdhmDouble(MapPs.iToDay);

            //找出计时起点
            for (pNode = pPointData.Next; pNode != null; pNode = pNode.Next)
            {
                if (MapPs.LineMapCfg.ThisCfg.m_bDrawAllTimes == true)
                {
                    if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, startD, 0.5) >= 0)
                    {
                        MapPs.fh0 = pNode.ThisData.H;
                        MapPs.iD0 = pNode.ThisData.Days;
                        break;
                    }
                }
                else
                {
                    if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, startD, 0.5) == 0)
                    {
                        MapPs.fh0 = pNode.ThisData.H;
                        MapPs.iD0 = pNode.ThisData.Days;
                        break;
                    }
                }
            }

            if (pNode == null)
                return false;
            Int32 OldDay0 = MapPs.iD0;
            Int32 OldDay, TimesNPre;
            double fh0 = MapPs.fh0;
            double Oldfh0;
            OldDay = OldDay0;
            Oldfh0 = fh0;
            TimesNPre = -1;

            for (pNode = pPointData.Next; pNode != null; pNode = pNode.Next)
            {
                if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, startD, 0.5) >= 0 && this.TwoDoublesCmp(pNode.ThisData.ymdhm, toD, 0.5) <= 0)
                {
                    double TheDistans, TheSpeed;
                    TTimesDate pTDate;
                    for (pTDate = MapPs.TimesDate.Next; pTDate != null; pTDate = pTDate.Next)
                    {
                        if (this.TwoDoublesCmp(pNode.ThisData.ymdhm, pTDate.ThisTD.ymdhm, 0.5) == 0)
                        {
                            break;
                        }
                    }

                    if (pTDate == null)
                        return false;

                    TheDistans = pNode.ThisData.H - fh0;
                    this.SetAMapNotes(MapPs.TMap_H, TheDistans, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                    if (pNode.ThisData.H >= MapPs.TMap_MaxH.fValue)
                        this.SetAMapNotes(MapPs.TMap_MaxH, pNode.ThisData.H, pTDate.ThisTD.TimesN, PointName, pNode, 0);

                    this.SetAMapNotes(MapPs.TMap_LastTimesH, pNode.ThisData.H, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                    pNode.ThisData.Speed = 0;
                    if ((pNode.ThisData.Days - OldDay0) > 0)
                    {

                        TheSpeed = TheDistans / (pNode.ThisData.Days - OldDay0);
                        this.SetAMapNotes(MapPs.TMap_HSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                        pNode.ThisData.Speed = TheSpeed;
                        if (Math.Abs(TheSpeed) >= Math.Abs(MapPs.TMap_MaxHSpeed.fValue))
                            this.SetAMapNotes(MapPs.TMap_MaxHSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                    }

                    pNode.ThisData.ThisSpeed = 0;
                    if ((pNode.ThisData.Days - OldDay) > 0)
                        pNode.ThisData.ThisSpeed = (pNode.ThisData.H - Oldfh0) / (pNode.ThisData.Days - OldDay);


                    if (TimesNPre + 1 == pTDate.ThisTD.TimesN)
                    {
                        TheDistans = pNode.ThisData.H - Oldfh0;
                        if (Math.Abs(TheDistans) >= Math.Abs(MapPs.TMap_MaxTimeH.fValue))
                            this.SetAMapNotes(MapPs.TMap_MaxTimeH, TheDistans, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                        if ((pNode.ThisData.Days - OldDay) > 0)
                        {
                            TheSpeed = TheDistans / (pNode.ThisData.Days - OldDay);
                            this.SetAMapNotes(MapPs.TMap_LastTimesHSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                            if (Math.Abs(TheSpeed) >= Math.Abs(MapPs.TMap_MaxTimeHSpeed.fValue))
                                this.SetAMapNotes(MapPs.TMap_MaxTimeHSpeed, TheSpeed, pTDate.ThisTD.TimesN, PointName, pNode, 0);
                        }
                    }
                    Oldfh0 = pNode.ThisData.H;
                    OldDay = pNode.ThisData.Days;
                    TimesNPre = pTDate.ThisTD.TimesN;
                }
            }
            return true;

        }
        /// <summary>
        /// Sets the unit and axis label strings in MapPs for the chart kind chosen by iKey. Key 0
        /// labels the T axis by depth in the configured T unit, and 1 labels it as time in days.
        /// Key 4 labels the table by speed in MapPs.cSpeedUnit and leaves cTUnit untouched.
        /// cOnlyHUnit is always set; other keys leave the remaining labels at their previous
        /// values. The configured unit indexes must lie inside charUnit.
        /// </summary>
        public void GetHNoteUnitandDatascaleSCWY(int iKey, TMapParameters MapPs)
        {
            MapPs.cOnlyHUnit = charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit];
            switch (iKey)
            {
                case 0:			//深度－－

                    MapPs.cTUnit = "深度(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteTUnit] + ")";
                    MapPs.cHUnit = "位移(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    MapPs.cTableLabel = MapPs.cHUnit;
                    break;
                case 1:			//时间――
                    MapPs.cTUnit = "时间(d)";
                    MapPs.cHUnit = "位移(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    MapPs.cTableLabel = MapPs.cHUnit;
                    break;
                case 4:		//速度――
                    MapPs.cTableLabel = "位移速度(" + MapPs.cSpeedUnit + ")";
                    MapPs.cHUnit = "位移(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Label setter for load-count charts of horizontal displacement. cTUnit is always the
        /// load-count text, and iErrorHOrH picks value (0), difference (1) or speed (2) labels.
        /// Other values leave cHUnit and cTableLabel unchanged.
        /// </summary>
        public void GetHNoteUnitandDatascaleSPWY(int iErrorHOrH, TMapParameters MapPs)
        {
            MapPs.cOnlyHUnit = charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit];
            MapPs.cTUnit = "荷载数";
            switch (iErrorHOrH)
            {
                case 0:			//水平位移――
                    MapPs.cHUnit = "水平位移(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    MapPs.cTableLabel = MapPs.cHUnit;
                    break;
                case 1:			//水平位移差――
                    MapPs.cHUnit = "水平位移差(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    MapPs.cTableLabel = MapPs.cHUnit;
                    break;
                case 2:		//速度――
                    MapPs.cTableLabel = "水平位移速度(" + MapPs.cSpeedUnit + ")";
                    MapPs.cHUnit = "水平位移(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Same pattern for water level: 0 value, 1 difference, 2 rate of change.
        /// </summary>
        public void GetHNoteUnitandDatascaleSW(int iErrorHOrH, TMapParameters MapPs)
        {
            MapPs.cOnlyHUnit = charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit];
            MapPs.cTUnit = "荷载数";
            switch (iErrorHOrH)
            {
                case 0:			//水位――
                    MapPs.cHUnit = "水位(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    MapPs.cTableLabel = MapPs.cHUnit;
                    break;
                case 1:			//水位差――
                    MapPs.cHUnit = "水位差(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    MapPs.cTableLabel = MapPs.cHUnit;
                    break;
                case 2:		//速度――
                    MapPs.cTableLabel = "水位变化速度(" + MapPs.cSpeedUnit + ")";
                    MapPs.cHUnit = "水位(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Same pattern for strut axial force. Its labels use the fixed entry charUnit[3] instead
        /// of the configured H unit, while cOnlyHUnit still follows the configuration.
        /// </summary>
        public void GetHNoteUnitandDatascaleZCZL(int iErrorHOrH, TMapParameters MapPs)
        {
            MapPs.cOnlyHUnit = charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit];
            MapPs.cTUnit = "荷载数";
            switch (iErrorHOrH)
            {
                case 0:			//支撑轴力――
                    MapPs.cHUnit = "支撑轴力(" + charUnit[3] + ")";
                    MapPs.cTableLabel = MapPs.cHUnit;
                    break;
                case 1:			//支撑轴力差――
                    MapPs.cHUnit = "支撑轴力差(" + charUnit[3] + ")";
                    MapPs.cTableLabel = MapPs.cHUnit;
                    break;
                case 2:		//速度――
                    MapPs.cTableLabel = "支撑轴力变化速度(" + MapPs.cSpeedUnit + ")";
                    MapPs.cHUnit = "支撑轴力(" + charUnit[3] + ")";

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same pattern for crack width, using the configured H unit.
        /// </summary>
        public void GetHNoteUnitandDatascaleLF(int iErrorHOrH, TMapParameters MapPs)
        {
            MapPs.cOnlyHUnit = charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit];
            MapPs.cTUnit = "荷载数";
            switch (iErrorHOrH)
            {
                case 0:			//裂缝宽度――
                    MapPs.cHUnit = "裂缝(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    MapPs.cTableLabel = MapPs.cHUnit;
                    break;
                case 1:			//裂缝宽度差――
                    MapPs.cHUnit = "裂缝差(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
                    MapPs.cTableLabel = MapPs.cHUnit;
                    break;
                case 2:		//速度――
                    MapPs.cTableLabel = "裂缝变化速度(" + MapPs.cSpeedUnit + ")";
                    MapPs.cHUnit = "裂缝(" + charUnit[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";

                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Copies the valid records of a detail list into a new TSettlementPointData list and
        /// returns its first node, or null when none is valid. Validity is judged on fTotalS, but H
        /// and Height come from fHeight. H, Height and ThisXY are multiplied by
        /// fUnitParameter[iUnitS], which must be a valid index. Example: fHeight 12.5 with a factor
        /// of 1000 gives H = 12500.
        /// </summary>
        public TSettlementPointData FromDataDetailToTSettlementPointDataZCZL(PointsDataDetail pDetail, int iUnitS)
        {
            TSettlementPointData pRePointData;
            TSettlementPointData pReNode;

            pRePointData = new TSettlementPointData();
            pRePointData.Next = null;
            pReNode = pRePointData;
            for (; pDetail != null; pDetail = pDetail.Next)
            {
                if (pDetail.ThisData.fTotalS < 99999990.0)
                {
                    pReNode.Next = new TSettlementPointData();
                    pReNode = pReNode.Next;
                    pReNode.Next = null;

                    pReNode.ThisData.TimesN = pDetail.ThisData.TimesN;
                    pReNode.ThisData.Year = pDetail.ThisData.Year;
                    pReNode.ThisData.Month = pDetail.ThisData.Month;
                    pReNode.ThisData.Day = pDetail.ThisData.Day;
                    pReNode.ThisData.cHour = pDetail.ThisData.cHour;
                    pReNode.ThisData.cMinute = pDetail.ThisData.cMinute;
                    pReNode.ThisData.ymdhm = pDetail.ThisData.ymdhm;
                    pReNode.ThisData.Height = pDetail.ThisData.fHeight * fUnitParameter[iUnitS];
                    pReNode.ThisData.H = pDetail.ThisData.fHeight * fUnitParameter[iUnitS];
                    pReNode.ThisData.ThisXY = pDetail.ThisData.fThisSubS * fUnitParameter[iUnitS];
                    pReNode.ThisData.Loads = pDetail.ThisData.fLoads;
                    pReNode.ThisData.Speed = 0;
                    pReNode.ThisData.Buffer = 0;
                }
            }
            return pRePointData.Next;
        }
        /// <summary>
        /// Like FromDataDetailToTSettlementPointDataZCZL, but H and Height come from fTotalS scaled
        /// by fUnitParameter[iUnitS] plus the offset fLF. ThisXY is scaled without the offset.
        /// Example: fTotalS 0.25, factor 1000 and fLF 3 give H = 253.
        /// </summary>
        public TSettlementPointData FromDataDetailToTSettlementPointDataLF(PointsDataDetail pDetail, int iUnitS, double fLF)
        {
            TSettlementPointData pRePointData;
            TSettlementPointData pReNode;

            pRePointData = new TSettlementPointData();
            pRePointData.Next = null;
            pReNode = pRePointData;
            for (; pDetail != null; pDetail = pDetail.Next)
            {
                if (pDetail.ThisData.fTotalS < 99999990.0)
                {
                    pReNode.Next = new TSettlementPointData();
                    pReNode = pReNode.Next;
                    pReNode.Next = null;

                    pReNode.ThisData.TimesN = pDetail.ThisData.TimesN;
                    pReNode.ThisData.Year = pDetail.ThisData.Year;
                    pReNode.ThisData.Month = pDetail.ThisData.Month;
                    pReNode.ThisData.Day = pDetail.ThisData.Day;
                    pReNode.ThisData.cHour = pDetail.ThisData.cHour;
                    pReNode.ThisData.cMinute = pDetail.ThisData.cMinute;
                    pReNode.ThisData.ymdhm = pDetail.ThisData.ymdhm;
                    pReNode.ThisData.Height = pDetail.ThisData.fTotalS * fUnitParameter[iUnitS] + fLF;
                    pReNode.ThisData.H = pDetail.ThisData.fTotalS * fUnitParameter[iUnitS] + fLF;
                    pReNode.ThisData.ThisXY = pDetail.ThisData.fThisSubS * fUnitParameter[iUnitS];
                    pReNode.ThisData.Loads = pDetail.ThisData.fLoads;

                    pReNode.ThisData.Speed = 0;
                    pReNode.ThisData.Buffer = 0;
                }
            }
            return pRePointData.Next;
        }
        /// <summary>
        /// Writes the same PointsID cPID and PointsType cPointsType to every point in the list.
        /// Returns the list length minus one: 2 for three points, −1 for an empty list.
        /// </summary>
        public Int32 SetPointsOrderID(SettlementPoints pOrderedSP, Int32 cPID, Int32 cPointsType)
        {
            Int32 TPID;
            SettlementPoints sPoints;
            TPID = -1;
            for (sPoints = pOrderedSP; sPoints != null; sPoints = sPoints.Next)
            {
                TPID++;
                sPoints.ThisData.PointsID = cPID;
                sPoints.ThisData.PointsType = cPointsType;
            }
            return TPID;
        }
        /// <summary>
        /// Straight-line distance in the plane between the x/y coordinates of two points; for
        /// example, (0,0) and (3,4) give 5.
        /// </summary>
        public double SDistance(SettlementPoints sp1, SettlementPoints sp2)
        {
            double dist;
            dist = Math.Sqrt((sp1.ThisData.x - sp2.ThisData.x) * (sp1.ThisData.x - sp2.ThisData.x) +
                (sp1.ThisData.y - sp2.ThisData.y) * (sp1.ThisData.y - sp2.ThisData.y));
            return dist;
        }
        /// <summary>
        /// Builds contour lines over the building's triangle net, one level at a time in steps of
        /// iCurrentHint, from just below fMinH up to fMaxH + 1. Returns a head node whose Next
        /// starts the chain, or the bare head when there is no triangle net. Each level's contours
        /// get that level in h, with iType 0 when the level is a multiple of 5 × iCurrentHint and 1
        /// otherwise. iCurrentHint must be positive for the level loop to advance.
        /// </summary>
        public TContour SearchCurveLine(TMapOfBuilding pMapOfB, Int32 InsertDeg)
        {
            Int32 i, j, start;
            TContour p0, p, pDel;
            THLineData pHLine0 = new THLineData();
            p0 = new TContour();
            p0.pContour = null;
            p0.Next = null;
            if (pMapOfB.pTriangleNetOfSettlementPoints == null)
                return p0;

            p = p0;
            // Starts one step below the scaled minimum, truncated toward zero and scaled back.
            // Example: fMinH 12.3 with step 5 gives (int)(2.46 − 1) = 1, so start = 5; fMinH −3
            // gives (int)(−1.6) = −1, so start = −5.
            start = (Int32)(pMapOfB.fMinH / pMapOfB.iCurrentHint - 1.0);
            start = start * pMapOfB.iCurrentHint;
            for (i = start; i < pMapOfB.fMaxH + 1.0; i = i + pMapOfB.iCurrentHint)
            {
                // The same head object is reused for each level and cleared here, so segments from
                // the previous level are not carried over.
                pHLine0.Next = null;
                THLineData pHLineNode = pHLine0;
                THLineData pHLine;
                TTriangle pTriangle = pMapOfB.pTriangleNetOfSettlementPoints.Next;
                for (; pTriangle != null; pTriangle = pTriangle.Next)
                {
                    // Only triangles with a non-zero m_iStatus contribute. GetTwoPoints's result
                    // for level i is appended when CanInsertTheNewTempHLineData accepts it. The
                    // inner walk then moves to the tail, because the appended piece can itself be
                    // a chain.
                    if (pTriangle.m_iStatus != 0)
                    {
                        pHLine = this.GetTwoPoints(pTriangle, i);
                        if (this.CanInsertTheNewTempHLineData(pHLine0, pHLine))
                        {
                            pHLineNode.Next = pHLine;
                            pHLineNode = pHLineNode.Next;
                            for (; pHLineNode.Next != null; pHLineNode = pHLineNode.Next)
                                ;
                        }
                    }
                }
                // ChangeToContours joins this level's segments into contours using InsertDeg; a
                // null result means the level adds nothing.
                pDel = this.ChangeToContours(pHLine0, InsertDeg);

                if (pDel != null)
                {


                    p.Next = pDel;
                    p = p.Next;
                    pDel.h = i;
                    // Integer division decides the type. With step 5, level 25 gives j = 1 and
                    // remainder 0, so iType 0; level 10 gives j = 0 and remainder 10, so iType 1.
                    j = i / (5 * pMapOfB.iCurrentHint);
                    if (Math.Abs(i - j * (5 * pMapOfB.iCurrentHint)) < (1e-4))
                        pDel.iType = 0;
                    else
                        pDel.iType = 1;
                    // ChangeToContours can return several linked contours. This walk copies the
                    // level and type onto each one and leaves p on the last, so the next level
                    // appends after it.
                    for (; p.Next != null; p = p.Next)
                    {
                        p.h = pDel.h;
                        p.iType = pDel.iType;


                    }
                    p.h = pDel.h;
                    p.iType = pDel.iType;

                }
            }
            return p0;
        }
    }
}
