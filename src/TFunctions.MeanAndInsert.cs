/*
 * Builds averaged settlement series over a building's monitoring points, and builds ordered point
 * lists from a name string. GetOneSectionMeanData chooses between two private averaging routines.
 * One fills readings a point missed by linear interpolation, through InsertAllPointsData and
 * InsertAPointsData for type-1 coordinate points and InsertPointsDataDetail for the rest, then
 * divides by the point count. The other averages only the readings that exist, counts each field
 * separately and drops periods with no valid total. Both return one node per observation period,
 * and the first node's Days field carries the count of interpolated or missed readings; the Show
 * methods append progress lines to an optional RichTextBox.
 */
namespace Settlement10x
{
    internal partial class TFunctions
    {
        /// <summary>
        /// Returns a header node followed by copies of the named points, in the order the names
        /// appear after the first colon of ZKT. A name is kept only if its point exists in cTCB
        /// with Checked equal to 7. Each copy takes its names, coordinates (rotated when Rotation
        /// is set), MeasureNumber, fData and PNext from the building's point. Example: "默认:A,B,C"
        /// with only A and C checked gives header→A→C, or header→A→C→A when the loop closure at the
        /// end applies.
        /// </summary>
        public SettlementPoints GetPointsOrderFromString(bool Default, string ZKT, bool Rotation, Building cTCB, TLineMapCfg LineMapCfg)
        {
            int iCount = 0;
            // Indexing [1] needs at least one ':' in ZKT; otherwise Split returns a single element
            // and an IndexOutOfRangeException is thrown. Text after a second colon is ignored.
            string sNames = ZKT.Split(new char[] { ':' })[1];
            string[] Names = sNames.Split(new char[] { ',' });
            int iPointsType = GetBuildingsPointType(cTCB);
            // The default flag comes from the string's own prefix and, together with
            // m_bLoadsLineTypeOnly, decides whether the list is closed into a loop at the end.
            bool bDefault = ZKT.Contains("默认:");
            // Head carries only the IDs; the real entries start at Head.Next, so callers see an
            // empty result as Head.Next == null.
            SettlementPoints Head = new SettlementPoints(LineMapCfg.ThisCfg.PointsID, iPointsType);
            Head.Next = null;
            SettlementPoints Tail = Head;
            SettlementPoints SP;
            for (int k = 0; k < Names.Length; k++)
            {
                SP = GetASettlementPoints(cTCB, Names[k]);
                // Unknown names (null result) and unchecked points are skipped, so iCount counts
                // only the entries actually appended.
                if (SP != null && SP.ThisData.Checked == 7)
                {
                    Tail.Next = new SettlementPoints(LineMapCfg.ThisCfg.PointsID, iPointsType);
                    Tail = Tail.Next;
                    CopyStringToBytes(Names[k], Tail.ThisData.PointsName1);
                    Tail.Next = null;
                    iCount++;
                }
            }
            // A line needs at least two points; with fewer, the chain built so far is dropped and
            // only the bare header is returned.
            if (iCount < 2)
            {
                Head.Next = null;
                return Head;
            }
            // Rotation parameters are computed once per building and flagged by
            // HaveRotationAngleAndX0Y0, which the rotation check inside the loop below tests.
            if (Rotation && !cTCB.ThisData.HaveRotationAngleAndX0Y0) CalculatRotationAngleAndX0Y0OfBuilding(cTCB);
            // Second pass: each appended node is matched by name against the building's point list
            // and filled from the first match.
            for (SP = Head.Next; SP != null; SP = SP.Next)
            {
                for (Tail = cTCB.SNext; Tail != null; Tail = Tail.Next)
                {
                    if (CompareBytes(SP.ThisData.PointsName1, Tail.ThisData.PointsName1) == 0)
                    {
                        CopyBytesToBytes(Tail.ThisData.PointsName1, SP.ThisData.PointsName1);
                        CopyBytesToBytes(Tail.ThisData.PointsName2, SP.ThisData.PointsName2);
                        // m_fx and m_fy serve as one-element scratch arrays because
                        // RotationTheCoords works on arrays; the count 1 rotates just this point.
                        m_fx[0] = Tail.ThisData.x;
                        m_fy[0] = Tail.ThisData.y;
                        if (Rotation && cTCB.ThisData.HaveRotationAngleAndX0Y0) RotationTheCoords(m_fx, m_fy, 1, cTCB);
                        SP.ThisData.x = m_fx[0];
                        SP.ThisData.y = m_fy[0];
                        SP.ThisData.MeasureNumber = Tail.ThisData.MeasureNumber;
                        SP.ThisData.fData = Tail.ThisData.fData;
                        // PNext is a reference assignment, so the new node points at the same
                        // observation list as the building's point rather than a copy.
                        SP.PNext = Tail.PNext;
                        break;
                    }
                }
            }
            // When the first and last names differ, a copy of the first point is appended so the
            // line returns to its start; if they already match, nothing is added.
            if (bDefault && LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                // SP is non-null here because the count check above guarantees at least two
                // entries.
                SP = Head.Next;
                Tail = Head;
                while (Tail.Next != null) Tail = Tail.Next;
                if (CompareBytes(SP.ThisData.PointsName1, Tail.ThisData.PointsName1) != 0)
                {
                    Tail.Next = new SettlementPoints(LineMapCfg.ThisCfg.PointsID, iPointsType);
                    Tail = Tail.Next;
                    CopyBytesToBytes(SP.ThisData.PointsName1, Tail.ThisData.PointsName1);
                    CopyBytesToBytes(SP.ThisData.PointsName2, Tail.ThisData.PointsName2);
                    Tail.ThisData.x = SP.ThisData.x;
                    Tail.ThisData.y = SP.ThisData.y;
                    Tail.ThisData.MeasureNumber = SP.ThisData.MeasureNumber;
                    Tail.PNext = SP.PNext;
                    Tail.ThisData.PointsID = SP.ThisData.PointsID;
                    Tail.ThisData.fData = SP.ThisData.fData;
                    Tail.Next = null;
                }
            }
            return Head;
        }

        /// <summary>
        /// Optionally clears the text box, logs which missing-value policy is in use, then
        /// delegates: iMeanType 1 selects the interpolating average, and any other value selects
        /// the average that ignores missing readings. A null REdit turns off all logging.
        /// </summary>
        public TSettlementPointData GetOneSectionMeanData(Building B, int iMeanType, int FromTime, bool SelectAll, int iUnitS, int cType, System.Windows.Forms.RichTextBox REdit, bool REditClear)
        {
            if (REditClear && REdit != null) REdit.Clear();
            if (iMeanType == 1)
            {
                if (REdit != null) REdit.AppendText("对于漏测观测值的处理方式:线性内插补齐后求平均\n");
                return GetOneSectionMeanDataIns(B, FromTime, SelectAll, iUnitS, cType, REdit);
            }
            if (REdit != null) REdit.AppendText("对于漏测观测值的处理方式:不考虑漏测情况\n");
            return GetOneSectionMeanData(B, FromTime, SelectAll, iUnitS, cType, REdit);
        }

        /// <summary>
        /// Interpolating average. For each selected point with data, a missing reading at FromTime
        /// or a later period is filled by linear interpolation. For every period from FromTime on,
        /// the change of fTotalS since FromTime is added to H, and sums are kept for Buffer, ThisXY
        /// and Loads; all sums are then divided by the number of contributing points. Example:
        /// point A (totals 10 then 14) and point B (20 then 22), unit factor 1, give H = (4 + 2) /
        /// 2 = 3 at the later period.
        /// </summary>
        private TSettlementPointData GetOneSectionMeanDataIns(Building B, int FromTime, bool SelectAll, int iUnitS, int cType, System.Windows.Forms.RichTextBox REdit)
        {
            TSettlementPointData Head = new TSettlementPointData();
            TSettlementPointData Cur;
            TSettlementPointData FromPD = null;
            TSettlementPointData Prev;
            PointsData PD;
            bool bCoordsXY = false;
            SettlementPoints SP;
            TTimesDate TD;
            PointsDataDetail Detail = new PointsDataDetail();
            PointsDataDetail FromDetail = null;
            PointsDataDetail FromData = new PointsDataDetail();
            PointsDataDetail CurDetail = null;
            PointsDataDetail CurData = new PointsDataDetail();
            // Returns null when there are no observation periods, or when FromTime exceeds the
            // header's TimesN minus one.
            if (B.BuildingTimesDate.Next == null) return null;
            if (FromTime > B.BuildingTimesDate.ThisTD.TimesN - 1) return null;
            Head.Next = null;
            Cur = Head;
            // One output node per observation period with all accumulators zeroed; FromPD marks
            // the start period's node. If no period has TimesN equal to FromTime, FromPD stays
            // null and nothing is accumulated.
            for (TD = B.BuildingTimesDate.Next; TD != null; TD = TD.Next)
            {
                Cur.Next = new TSettlementPointData();
                Cur = Cur.Next;
                Cur.Next = null;
                Cur.ThisData.Year = TD.ThisTD.Year;
                Cur.ThisData.Month = TD.ThisTD.Month;
                Cur.ThisData.Day = TD.ThisTD.Day;
                Cur.ThisData.cHour = TD.ThisTD.cHour;
                Cur.ThisData.cMinute = TD.ThisTD.cMinute;
                Cur.ThisData.TimesN = TD.ThisTD.TimesN;
                Cur.ThisData.ymdhm = TD.ThisTD.ymdhm;
                Cur.ThisData.Days = 0;
                Cur.ThisData.Height = 0d;
                Cur.ThisData.H = 0d;
                Cur.ThisData.ThisXY = 0d;
                Cur.ThisData.Loads = 0d;
                Cur.ThisData.Speed = 0d;
                Cur.ThisData.Buffer = 0d;
                if (Cur.ThisData.TimesN == FromTime) FromPD = Cur;
            }
            // iCount is the divisor for the averages; iInsertNum counts interpolated readings
            // across all points and is also passed through InsertAllPointsData.
            int iCount = 0;
            int iInsertNum = 0;
            for (SP = B.SNext; SP != null; SP = SP.Next)
            {
                // A point takes part only if it is checked (Checked == 7), or SelectAll is set,
                // and it has at least one observation.
                if ((SelectAll || SP.ThisData.Checked == 7) && SP.PNext != null)
                {
                    iCount++;
                    // Clearing Next first guarantees an empty detail list for PointsID 14, which
                    // builds nothing.
                    Detail.Next = null;
                    switch (SP.ThisData.PointsID)
                    {
                        case 3:
                        case 4:
                        case 13:
                            Detail = GetPointsDataDetail(SP.PNext, B.BuildingTimesDate);
                            break;
                        case 11:
                            // Type-1 coordinate points are first completed for every period by
                            // InsertAllPointsData. cType 0 also sets bCoordsXY, which keeps the
                            // averaged ThisXY values at the end instead of the per-period H
                            // differences.
                            if (SP.ThisData.PointsType == 1)
                            {
                                if (cType == 0) bCoordsXY = true;
                                PD = InsertAllPointsData(SP, B.BuildingTimesDate, iInsertNum, REdit);
                                if (PD != null)
                                {
                                    // The running interpolation count comes back in the first
                                    // node's iTotalDays; it is moved into iInsertNum and the field
                                    // is reset to 0 before conversion.
                                    iInsertNum = PD.ThisData.iTotalDays;
                                    PD.ThisData.iTotalDays = 0;
                                }
                                Detail = GetPointsDataDetail11_1(PD, B.BuildingTimesDate);
                            }
                            else Detail = GetPointsDataDetail16(SP.PNext, B.BuildingTimesDate);
                            break;
                        case 15:
                        case 16:
                            Detail = GetPointsDataDetail16(SP.PNext, B.BuildingTimesDate);
                            break;
                        case 12:
                            Detail = GetPointsDataDetail1214(SP, "平均", 0d);
                            break;
                        case 14:
                            break;
                    }
                    // For each period from the start period on, the start reading and the current
                    // reading are looked up. A record matches only if its time agrees within 0.5
                    // and both fTotalS and fHeight are below 9.999999e+07.
                    for (Cur = FromPD; Cur != null; Cur = Cur.Next)
                    {
                        for (FromDetail = Detail.Next; FromDetail != null; FromDetail = FromDetail.Next)
                        {
                            if (TwoDoublesCmp(FromDetail.ThisData.ymdhm, FromPD.ThisData.ymdhm, 0.5) == 0
                                && System.Math.Abs(FromDetail.ThisData.fTotalS) < 9.999999e+07
                                && System.Math.Abs(FromDetail.ThisData.fHeight) < 9.999999e+07)
                                break;
                        }
                        // A missing start reading gets its date fields from FromPD and is passed
                        // to InsertPointsDataDetail with the point's records; this case is not
                        // counted in iInsertNum or logged.
                        if (FromDetail == null)
                        {
                            FromData.ThisData.TimesN = FromPD.ThisData.TimesN;
                            FromData.ThisData.Year = FromPD.ThisData.Year;
                            FromData.ThisData.Month = FromPD.ThisData.Month;
                            FromData.ThisData.Day = FromPD.ThisData.Day;
                            FromData.ThisData.cHour = FromPD.ThisData.cHour;
                            FromData.ThisData.cMinute = FromPD.ThisData.cMinute;
                            FromData.ThisData.ymdhm = FromPD.ThisData.ymdhm;
                            InsertPointsDataDetail(Detail.Next, FromData, SP);
                        }
                        else FromData = FromDetail.Clone();
                        for (CurDetail = Detail.Next; CurDetail != null; CurDetail = CurDetail.Next)
                        {
                            if (TwoDoublesCmp(Cur.ThisData.ymdhm, CurDetail.ThisData.ymdhm, 0.5) == 0
                                && System.Math.Abs(CurDetail.ThisData.fTotalS) < 9.999999e+07
                                && System.Math.Abs(CurDetail.ThisData.fHeight) < 9.999999e+07)
                                break;
                        }
                        // A missing current reading is handled the same way, but it is counted
                        // and, when a text box is given, logged with its running number.
                        if (CurDetail == null)
                        {
                            CurData.ThisData.TimesN = Cur.ThisData.TimesN;
                            CurData.ThisData.Year = Cur.ThisData.Year;
                            CurData.ThisData.Month = Cur.ThisData.Month;
                            CurData.ThisData.Day = Cur.ThisData.Day;
                            CurData.ThisData.cHour = Cur.ThisData.cHour;
                            CurData.ThisData.cMinute = Cur.ThisData.cMinute;
                            CurData.ThisData.ymdhm = Cur.ThisData.ymdhm;
                            iInsertNum++;
                            InsertPointsDataDetail(Detail.Next, CurData, SP);
                            if (REdit != null) ShowInsertPointsData(CurData, SP, iInsertNum, PointsShowHourAndMin(B.BuildingTimesDate), REdit);
                        }
                        else CurData = CurDetail.Clone();
                        // If a value is still absent after interpolation, the point leaves the
                        // divisor and its remaining periods are skipped; sums it already added to
                        // earlier periods remain.
                        if (System.Math.Abs(FromData.ThisData.fTotalS) > 9.999999e+07 || System.Math.Abs(CurData.ThisData.fTotalS) > 9.999999e+07)
                        {
                            iCount--;
                            break;
                        }
                        // For type-1 coordinate points, both readings are adjusted together by
                        // ChangeTwoPointsDataDetail_11 according to cType before they are summed.
                        if (SP.ThisData.PointsID == 11 && SP.ThisData.PointsType == 1) ChangeTwoPointsDataDetail_11(FromData, CurData, cType);
                        // H accumulates the change since the start period, scaled to the requested
                        // unit by fUnitParameter[iUnitS].
                        Cur.ThisData.H = Cur.ThisData.H + (CurData.ThisData.fTotalS - FromData.ThisData.fTotalS) * fUnitParameter[iUnitS];
                        // For PointsID 16, Buffer accumulates the change plus the point's fData
                        // offset; for other kinds it accumulates the raw fHeight. Buffer later
                        // becomes the averaged Height.
                        if (SP.ThisData.PointsID == 16) Cur.ThisData.Buffer = Cur.ThisData.Buffer + (CurData.ThisData.fTotalS - FromData.ThisData.fTotalS + SP.ThisData.fData);
                        else Cur.ThisData.Buffer = Cur.ThisData.Buffer + CurData.ThisData.fHeight;
                        Cur.ThisData.ThisXY = Cur.ThisData.ThisXY + CurData.ThisData.fThisSubS * fUnitParameter[iUnitS];
                        Cur.ThisData.Loads = Cur.ThisData.Loads + CurData.ThisData.fLoads;
                    }
                    // The point's detail list goes through DeleteDataDetail before the next point
                    // reuses Detail.
                    Detail.Next = DeleteDataDetail(Detail.Next);
                }
                else if (REdit != null)
                {
                    // The log explains each excluded point: either it has no observations yet, or
                    // it was not selected.
                    if (SP.PNext == null) REdit.AppendText("测点: " + FromBytesToString(SP.ThisData.PointsName1) + " 还没有开始监测.\n");
                    if (!SelectAll && SP.ThisData.Checked != 7) REdit.AppendText("没有选择测点: " + FromBytesToString(SP.ThisData.PointsName1) + ",该点将不参加平均值计算.\n");
                }
            }
            // Every period node is divided by the same iCount, so nodes before FromTime stay at
            // zero.
            if (iCount > 0)
            {
                Cur = Head.Next;
                Prev = Cur;
                for (; Cur != null; Cur = Cur.Next)
                {
                    Cur.ThisData.H = Cur.ThisData.H / iCount;
                    Cur.ThisData.Buffer = Cur.ThisData.Buffer / iCount;
                    Cur.ThisData.ThisXY = Cur.ThisData.ThisXY / iCount;
                    Cur.ThisData.Loads = Cur.ThisData.Loads / iCount;
                    // Unless bCoordsXY is set, ThisXY becomes the change of mean H from the
                    // previous node, or the absent marker when the previous node is not the
                    // immediately preceding period. Prev starts as the first node itself, so the
                    // first node always gets the marker. Example: mean H 2.5 at period 3 and 3.0
                    // at period 4 gives ThisXY 0.5 at period 4.
                    if (!bCoordsXY)
                    {
                        Cur.ThisData.ThisXY = 9.9999999e+07;
                        if (Prev.ThisData.TimesN + 1 == Cur.ThisData.TimesN) Cur.ThisData.ThisXY = Cur.ThisData.H - Prev.ThisData.H;
                    }
                    Cur.ThisData.Height = Cur.ThisData.Buffer;
                    Prev = Cur;
                }
            }
            else Head.Next = null;
            // The first node's Days field is reused to hand the interpolation count back to the
            // caller.
            if (Head.Next != null) Head.Next.ThisData.Days = iInsertNum;
            if (REdit != null)
            {
                REdit.AppendText("\n");
                if (iInsertNum == 0) REdit.AppendText("本监测项目没有漏测观测值.\n");
                else REdit.AppendText("在计算平均值过程中,共内插了 " + iInsertNum.ToString() + " 个漏测观测值.\n");
                REdit.AppendText("线性内插点数:" + iInsertNum.ToString() + "\n");
            }
            return Head.Next;
        }

        /// <summary>
        /// Average that skips missing readings. Each field is summed over the points that have a
        /// valid value at that period and divided by its own count. Days counts valid fTotalS for
        /// H, Speed counts valid fHeight for Buffer and Loads, and Height counts valid fThisSubS
        /// for ThisXY. Example: three points, one lacking period 5, with changes 2 and 4 give H = 3
        /// there.
        /// </summary>
        private TSettlementPointData GetOneSectionMeanData(Building B, int FromTime, bool SelectAll, int iUnitS, int cType, System.Windows.Forms.RichTextBox REdit)
        {
            TSettlementPointData Head = new TSettlementPointData();
            TSettlementPointData Cur;
            TSettlementPointData FromPD = null;
            int iMissNum = 0;
            SettlementPoints SP;
            TTimesDate TD;
            PointsDataDetail Detail = new PointsDataDetail();
            // The start period's time is kept so each point's start reading can be found by time
            // rather than by period number.
            double fFromYmdhm = 0d;
            if (B.BuildingTimesDate.Next == null) return null;
            if (FromTime > B.BuildingTimesDate.ThisTD.TimesN - 1) return null;
            Head.Next = null;
            Cur = Head;
            for (TD = B.BuildingTimesDate.Next; TD != null; TD = TD.Next)
            {
                Cur.Next = new TSettlementPointData();
                Cur = Cur.Next;
                Cur.Next = null;
                Cur.ThisData.Year = TD.ThisTD.Year;
                Cur.ThisData.Month = TD.ThisTD.Month;
                Cur.ThisData.Day = TD.ThisTD.Day;
                Cur.ThisData.cHour = TD.ThisTD.cHour;
                Cur.ThisData.cMinute = TD.ThisTD.cMinute;
                Cur.ThisData.TimesN = TD.ThisTD.TimesN;
                Cur.ThisData.ymdhm = TD.ThisTD.ymdhm;
                Cur.ThisData.Days = 0;
                Cur.ThisData.H = 0d;
                Cur.ThisData.Loads = 0d;
                Cur.ThisData.Speed = 0d;
                Cur.ThisData.Buffer = 0d;
                Cur.ThisData.ThisXY = 0d;
                Cur.ThisData.Height = 0d;
                if (TD.ThisTD.TimesN == FromTime)
                {
                    fFromYmdhm = TD.ThisTD.ymdhm;
                    FromPD = Cur;
                }
            }
            for (SP = B.SNext; SP != null; SP = SP.Next)
            {
                if ((SelectAll || SP.ThisData.Checked == 7) && SP.PNext != null)
                {
                    Detail.Next = null;
                    switch (SP.ThisData.PointsID)
                    {
                        case 3:
                        case 4:
                        case 13:
                            Detail = GetPointsDataDetail(SP.PNext, B.BuildingTimesDate);
                            break;
                        // In this routine, coordinate points of every type are read through
                        // GetPointsDataDetail16, with no interpolation and no coordinate
                        // adjustment.
                        case 11:
                            Detail = GetPointsDataDetail16(SP.PNext, B.BuildingTimesDate);
                            break;
                        case 15:
                        case 16:
                            Detail = GetPointsDataDetail16(SP.PNext, B.BuildingTimesDate);
                            break;
                        case 12:
                            Detail = GetPointsDataDetail1214(SP, "平均", 0d);
                            break;
                        case 14:
                            break;
                    }
                    // Start is the point's reading at the start period. It stays null when no
                    // record matches the start time, and it is set to null when that record's
                    // total is absent.
                    PointsDataDetail Start = Detail.Next;
                    for (; Start != null; Start = Start.Next)
                    {
                        if (TwoDoublesCmp(Start.ThisData.ymdhm, fFromYmdhm, 0.5) == 0)
                        {
                            if (System.Math.Abs(Start.ThisData.fTotalS) >= 9.999999e+07) Start = null;
                            break;
                        }
                    }
                    for (Cur = FromPD; Cur != null; Cur = Cur.Next)
                    {
                        // The search begins at Start, so only records from Start onward in the
                        // list can match a period.
                        PointsDataDetail Found = Start;
                        for (; Found != null; Found = Found.Next)
                        {
                            if (TwoDoublesCmp(Found.ThisData.ymdhm, Cur.ThisData.ymdhm, 0.5) == 0)
                            {
                                if (System.Math.Abs(Found.ThisData.fTotalS) < 9.999999e+07)
                                {
                                    // Each field is added only when its own value is valid, and
                                    // its counter moves with it. A point can therefore count
                                    // toward Buffer in a period while not counting toward H.
                                    Cur.ThisData.H = Cur.ThisData.H + (Found.ThisData.fTotalS - Start.ThisData.fTotalS) * fUnitParameter[iUnitS];
                                    Cur.ThisData.Days = Cur.ThisData.Days + 1;
                                }
                                if (System.Math.Abs(Found.ThisData.fHeight) < 9.999999e+07)
                                {
                                    if (SP.ThisData.PointsID == 16) Cur.ThisData.Buffer = Cur.ThisData.Buffer + (Found.ThisData.fTotalS - Start.ThisData.fTotalS + SP.ThisData.fData);
                                    else Cur.ThisData.Buffer = Cur.ThisData.Buffer + Found.ThisData.fHeight;
                                    Cur.ThisData.Loads = Cur.ThisData.Loads + Found.ThisData.fLoads;
                                    Cur.ThisData.Speed = Cur.ThisData.Speed + 1d;
                                }
                                if (System.Math.Abs(Found.ThisData.fThisSubS) < 9.999999e+07)
                                {
                                    Cur.ThisData.ThisXY = Cur.ThisData.ThisXY + Found.ThisData.fThisSubS * fUnitParameter[iUnitS];
                                    Cur.ThisData.Height = Cur.ThisData.Height + 1d;
                                }
                                break;
                            }
                        }
                        // A period with no matching record is counted as missed and logged; Found
                        // is also null for every period when Start is null.
                        if (Found == null)
                        {
                            iMissNum++;
                            if (REdit != null) ShowInsertPointsData(Start, Cur, SP, iMissNum, PointsShowHourAndMin(B.BuildingTimesDate), REdit);
                        }
                        // Without a usable start reading, one miss is logged for the first period,
                        // and that log line states the point is excluded. The rest of the point's
                        // periods are then skipped.
                        if (Start == null) break;
                    }
                    Detail.Next = DeleteDataDetail(Detail.Next);
                }
                else if (REdit != null)
                {
                    if (SP.PNext == null) REdit.AppendText("测点: " + FromBytesToString(SP.ThisData.PointsName1) + " 还没有开始监测.\n");
                    if (!SelectAll && SP.ThisData.Checked != 7) REdit.AppendText("没有选择测点: " + FromBytesToString(SP.ThisData.PointsName1) + ",该点将不参加平均值计算.\n");
                }
            }
            // Divides each sum by its own count; the > 0.5 tests treat the double counters as "at
            // least one". Height, having served as ThisXY's counter, is then overwritten with the
            // averaged Buffer.
            for (Cur = Head.Next; Cur != null; Cur = Cur.Next)
            {
                if (Cur.ThisData.Days != 0) Cur.ThisData.H = Cur.ThisData.H / Cur.ThisData.Days;
                if (Cur.ThisData.Speed > 0.5)
                {
                    Cur.ThisData.Buffer = Cur.ThisData.Buffer / Cur.ThisData.Speed;
                    Cur.ThisData.Loads = Cur.ThisData.Loads / Cur.ThisData.Speed;
                }
                if (Cur.ThisData.Height > 0.5) Cur.ThisData.ThisXY = Cur.ThisData.ThisXY / Cur.ThisData.Height;
                Cur.ThisData.Height = Cur.ThisData.Buffer;
            }
            // Unlinks nodes whose H count is zero, meaning no valid total from any point, which
            // includes every period before FromTime. Kept nodes get Days reset to 0 so the field
            // can carry the miss count.
            TSettlementPointData Prev = Head;
            Cur = Head.Next;
            while (Cur != null)
            {
                if (Cur.ThisData.Days == 0)
                {
                    Prev.Next = Cur.Next;
                    Cur = Prev.Next;
                }
                else
                {
                    Cur.ThisData.Days = 0;
                    Prev = Cur;
                    Cur = Cur.Next;
                }
            }
            // The first kept node's Days holds the number of missed readings for the caller.
            if (Head.Next != null) Head.Next.ThisData.Days = iMissNum;
            if (REdit != null)
            {
                REdit.AppendText("\n");
                if (iMissNum == 0) REdit.AppendText("本监测项目没有漏测观测值.\n");
                else REdit.AppendText("在计算平均值过程中,选择了不考虑漏测情况,共发现 " + iMissNum.ToString() + " 个漏测观测值.\n");
                REdit.AppendText("漏测观测值点数:" + iMissNum.ToString() + "\n");
            }
            return Head.Next;
        }

        /// <summary>
        /// Builds a new per-period list for one coordinate point. Each period takes Height, x, y,
        /// bThisS, ThisS and ThisDy from the observation with the same time (within 0.5), and
        /// periods without one are filled by InsertAPointsData. iInsertNum seeds the running count
        /// so numbering continues across points, and the updated count is returned in the first
        /// node's iTotalDays. Loads is not copied from the observations.
        /// </summary>
        public PointsData InsertAllPointsData(SettlementPoints pSP, TTimesDate pTD, int iInsertNum, System.Windows.Forms.RichTextBox REdit)
        {
            PointsData Head = new PointsData();
            Head.ThisData.iTotalDays = iInsertNum;
            TTimesDate pTDHead = pTD;
            pTD = pTD.Next;
            PointsData Cur = Head;
            for (; pTD != null; pTD = pTD.Next)
            {
                Cur.Next = new PointsData();
                Cur = Cur.Next;
                Cur.ThisData.Year = pTD.ThisTD.Year;
                Cur.ThisData.Month = pTD.ThisTD.Month;
                Cur.ThisData.Day = pTD.ThisTD.Day;
                Cur.ThisData.cHour = pTD.ThisTD.cHour;
                Cur.ThisData.cMinute = pTD.ThisTD.cMinute;
                Cur.ThisData.TimesN = pTD.ThisTD.TimesN;
                // bdy marks a period as still missing; it is cleared when a matching observation
                // is found, or by InsertAPointsData once a value is filled in.
                Cur.ThisData.bdy = true;
                for (PointsData PD = pSP.PNext; PD != null; PD = PD.Next)
                {
                    if (TwoDoublesCmp(GetymdhmDouble(PD), GetymdhmDouble(Cur), 0.5) == 0)
                    {
                        Cur.ThisData.Height = PD.ThisData.Height;
                        Cur.ThisData.x = PD.ThisData.x;
                        Cur.ThisData.y = PD.ThisData.y;
                        Cur.ThisData.bThisS = PD.ThisData.bThisS;
                        Cur.ThisData.ThisS = PD.ThisData.ThisS;
                        Cur.ThisData.ThisDy = PD.ThisData.ThisDy;
                        Cur.ThisData.bdy = false;
                        break;
                    }
                }
            }
            // Gaps are filled in period order. Because InsertAPointsData clears bdy, a gap filled
            // earlier can serve as a neighbour for a later gap.
            for (Cur = Head.Next; Cur != null; Cur = Cur.Next)
            {
                if (Cur.ThisData.bdy)
                {
                    // The count is advanced before logging so each log line shows its own running
                    // number.
                    Head.ThisData.iTotalDays = Head.ThisData.iTotalDays + 1;
                    InsertAPointsData(Cur, Head);
                    if (REdit != null) ShowInsertPointsDataXY(Cur, pSP, Head.ThisData.iTotalDays, PointsShowHourAndMin(pTDHead), REdit);
                }
            }
            // Head is a local header and is not returned, so the total is copied to the first real
            // node.
            if (Head.Next != null) Head.Next.ThisData.iTotalDays = Head.ThisData.iTotalDays;
            return Head.Next;
        }

        /// <summary>
        /// Writes one line per interpolated reading: running number padded to two characters, point
        /// name, two-digit period and date, then the value labelled by PointsID. The labels are
        /// settlement in m with 5 decimals (3, 4, 13), horizontal displacement in mm (11 with type
        /// 0), water level in m (15), crack in mm (16) and strut axial force in kN (12). Other
        /// cases, including 14 and type-1 points, write an empty line.
        /// </summary>
        public void ShowInsertPointsData(PointsDataDetail pReDetail, SettlementPoints SP, int iInsertNum, bool bShowHM, System.Windows.Forms.RichTextBox REdit)
        {
            string sDate = ShowDateTime(bShowHM, pReDetail);
            string sHead = iInsertNum.ToString("d").PadLeft(2) + ",测点:" + FromBytesToString(SP.ThisData.PointsName1)
                + " 线性内插第 " + pReDetail.ThisData.TimesN.ToString("d2") + " 期(" + sDate;
            string sLine = "";
            switch (SP.ThisData.PointsID)
            {
                case 3:
                case 4:
                case 13:
                    sLine = sHead + ")沉降观测值:" + pReDetail.ThisData.fHeight.ToString("f5") + "m";
                    break;
                case 11:
                    if (SP.ThisData.PointsType == 0) sLine = sHead + ")水平位移观测值:" + pReDetail.ThisData.fHeight.ToString("f3") + "mm";
                    break;
                case 15:
                    sLine = sHead + ")水位观测值:" + pReDetail.ThisData.fHeight.ToString("f3") + "m";
                    break;
                case 16:
                    sLine = sHead + ")裂缝观测值:" + pReDetail.ThisData.fHeight.ToString("f2") + "mm";
                    break;
                case 12:
                    sLine = sHead + ")支撑轴力数据:" + pReDetail.ThisData.fHeight.ToString("f2") + "kN";
                    break;
                case 14:
                    break;
            }
            REdit.AppendText(sLine + "\n");
        }

        /// <summary>
        /// Logs a missed reading for the non-interpolating average, naming the point, the period
        /// and the kind given by GetABuildingIDName. A null Detail0 means the start-period reading
        /// itself was absent, and the line then says the point is left out of the average.
        /// </summary>
        public void ShowInsertPointsData(PointsDataDetail Detail0, TSettlementPointData pPD, SettlementPoints SP, int iInsertNum, bool bShowHM, System.Windows.Forms.RichTextBox REdit)
        {
            string sDate = ShowDateTime(bShowHM, pPD);
            string sLine = iInsertNum.ToString("d").PadLeft(2) + ",测点:" + FromBytesToString(SP.ThisData.PointsName1)
                + " 漏测第 " + pPD.ThisData.TimesN.ToString("d2") + " 期(" + sDate + ")" + GetABuildingIDName(SP.ThisData.PointsID);
            if (Detail0 == null) sLine = sLine + "计算开始期观测值,该点将不参加平均值计算.";
            else sLine = sLine + "观测值.";
            REdit.AppendText(sLine + "\n");
        }

        /// <summary>
        /// Logs an interpolated coordinate pair, x and y to 5 decimals in m; only type-1 points
        /// produce text, and other types write an empty line.
        /// </summary>
        public void ShowInsertPointsDataXY(PointsData pRePD, SettlementPoints SP, int iInsertNum, bool bShowHM, System.Windows.Forms.RichTextBox REdit)
        {
            string sDate = ShowDateTimePD(bShowHM, pRePD);
            string sLine = "";
            if (SP.ThisData.PointsType == 1)
            {
                sLine = iInsertNum.ToString("d").PadLeft(2) + ",测点:" + FromBytesToString(SP.ThisData.PointsName1)
                    + " 线性内插第 " + pRePD.ThisData.TimesN.ToString("d2") + " 期(" + sDate
                    + ")水平位移坐标观测值:x=" + pRePD.ThisData.x.ToString("f5") + ",y=" + pRePD.ThisData.y.ToString("f5") + "m";
            }
            REdit.AppendText(sLine + "\n");
        }

        /// <summary>
        /// Fills the missing node pRePD by linear interpolation or extrapolation over the list
        /// after pSP. Only valid neighbours count: x below the absent marker and bdy false. Before
        /// is the last valid node earlier than pRePD, and After is the first valid node at or after
        /// it. x, y, Height and Loads are then advanced from Base at a per-day rate.
        /// </summary>
        public void InsertAPointsData(PointsData pRePD, PointsData pSP)
        {
            double fSpeed;
            double fLoadsSpeed = 0d;
            double fDate = GetymdhmDouble(pRePD);
            double fDateBefore, fDateAfter;
            PointsData Base;
            PointsData Before = null;
            PointsData After = null;
            for (Base = pSP.Next; Base != null; Base = Base.Next)
            {
                if (System.Math.Abs(Base.ThisData.x) < 9.999999e+07 && !Base.ThisData.bdy)
                {
                    if (TwoDoublesCmp(GetymdhmDouble(Base), fDate, 0.5) < 0) Before = Base;
                    else
                    {
                        After = Base;
                        break;
                    }
                }
            }
            // With no valid neighbour at all, x and y get the absent marker, Loads becomes 0, and
            // bdy stays set.
            if (Before == null && After == null)
            {
                pRePD.ThisData.Loads = 0d;
                pRePD.ThisData.x = 9.9999999e+07;
                pRePD.ThisData.y = 9.9999999e+07;
                return;
            }
            // For a gap ahead of all valid data, extrapolation uses the first valid node and the
            // next valid one; if there is no next valid node, After stays equal to Before.
            if (Before == null)
            {
                Before = After;
                for (Base = After.Next; Base != null; Base = Base.Next)
                {
                    if (System.Math.Abs(Base.ThisData.x) < 9.999999e+07 && !Base.ThisData.bdy)
                    {
                        After = Base;
                        break;
                    }
                }
            }
            // For a gap after all valid data, the walk leaves After on the last valid node and,
            // when there are at least two, Before on the valid node before it.
            if (After == null)
            {
                After = pSP.Next;
                Before = pSP.Next;
                for (Base = pSP.Next; Base != null; Base = Base.Next)
                {
                    if (System.Math.Abs(Base.ThisData.x) < 9.999999e+07 && !Base.ThisData.bdy)
                    {
                        Before = After;
                        After = Base;
                    }
                }
            }
            Base = Before;
            fSpeed = 0d;
            // iDays is the span between the neighbours as computed by TwoDays. When it is not
            // positive, all rates stay zero and values are copied unchanged from Base.
            int iDays = TwoDays(false, After.ThisData.Year, After.ThisData.Month, After.ThisData.Day, After.ThisData.cHour, After.ThisData.cMinute, Before.ThisData.Year, Before.ThisData.Month, Before.ThisData.Day, Before.ThisData.cHour, Before.ThisData.cMinute);
            if (iDays > 0)
            {
                // When After carries its own per-period change (bThisS), that change divided by
                // 1000 sets the x rate instead of the coordinate difference. Example: ThisS 10
                // over 10 days gives 0.001 per day, so a gap 4 days after Before gets x = Before.x
                // + 0.004.
                if (After.ThisData.bThisS) fSpeed = After.ThisData.ThisS / 1000d / iDays;
                else fSpeed = (After.ThisData.x - Before.ThisData.x) / iDays;
                fLoadsSpeed = (After.ThisData.Loads - Before.ThisData.Loads) / iDays;
            }
            fDateBefore = GetymdhmDouble(Before);
            fDateAfter = GetymdhmDouble(After);
            // A gap later than After is extrapolated from After; all other gaps start from Before.
            if (fDate > fDateAfter) Base = After;
            int iInsertDays = TwoDays(false, pRePD.ThisData.Year, pRePD.ThisData.Month, pRePD.ThisData.Day, pRePD.ThisData.cHour, pRePD.ThisData.cMinute, Base.ThisData.Year, Base.ThisData.Month, Base.ThisData.Day, Base.ThisData.cHour, Base.ThisData.cMinute);
            pRePD.ThisData.Loads = Base.ThisData.Loads + fLoadsSpeed * iInsertDays;
            pRePD.ThisData.x = Base.ThisData.x + fSpeed * iInsertDays;
            // When the gap lies strictly between the neighbours, After's stored change loses the
            // part now given to the gap, so it measures from the inserted node. In the example
            // above, 10 becomes 10 - 0.001 * 4 * 1000 = 6.
            if (After.ThisData.bThisS && fDate < fDateAfter && fDate > fDateBefore)
                After.ThisData.ThisS = After.ThisData.ThisS - fSpeed * iInsertDays * 1000d;
            fSpeed = 0d;
            if (iDays > 0)
            {
                // y follows the same rule, with ThisDy as After's own change.
                if (After.ThisData.bThisS) fSpeed = After.ThisData.ThisDy / 1000d / iDays;
                else fSpeed = (After.ThisData.y - Before.ThisData.y) / iDays;
            }
            pRePD.ThisData.y = Base.ThisData.y + fSpeed * iInsertDays;
            if (After.ThisData.bThisS && fDate < fDateAfter && fDate > fDateBefore)
                After.ThisData.ThisDy = After.ThisData.ThisDy - fSpeed * iInsertDays * 1000d;
            fSpeed = 0d;
            // Height always uses the plain difference between the two neighbours.
            if (iDays > 0) fSpeed = (After.ThisData.Height - Before.ThisData.Height) / iDays;
            pRePD.ThisData.Height = Base.ThisData.Height + fSpeed * iInsertDays;
            // Clearing bdy lets this node serve as a valid neighbour for later gaps in the same
            // list.
            pRePD.ThisData.bdy = false;
        }
    }
}
