/*
 * Helper methods that turn monitoring codes into label text, walk the project's linked lists of
 * buildings, measuring points and survey rounds, and check selected items against warning limits.
 * CheckWarnings is the entry point: it finds the survey round whose TimesN equals the item's
 * WarningFrom, then picks a CheckMaxSettlementWarning method by BuildingID. That method compares
 * each checked point's change from that round to the latest round, and its latest rate, against
 * MaxSettlement and MaxSettlementSpeed. Each breach goes through TestIfContinueWarning, which
 * either asks in a message box (no text box) or writes into the RichTextBox, and its result
 * decides whether the scan stops. The building's warning flags are read and written back across
 * these calls, so answering No turns that kind of warning off for the building.
 */
using System;

namespace Settlement10x
{
    partial class TFunctions
    {
        #region Tools.cs

        // m_cWarnPointType;	//监测项目类型:[0]XY平面[1]X向[2]Y向
        public string GetWYType(int cWarnPointType, int ispwy)
        {
            string st = "";
            // Any ispwy other than 1 gives the distance label whatever cWarnPointType is; with
            // ispwy 1, codes 0 to 2 choose the plane, X or Y label and any other code leaves the
            // empty string.
            if (1 != ispwy)
            {
                st = "距离";
            }
            else
            {
                switch (cWarnPointType)
                {
                    case 0: st = "XY坐标平面"; break;
                    case 1: st = "X轴方向"; break;
                    case 2: st = "Y轴方向"; break;
                }
            }
            return st;
        }
        public string GetWYType_XY(int cWarnPointType, int ispwy)
        {
            // Same choice as GetWYType, but ispwy 1 yields a short suffix (_XY, _X, _Y); the non-1
            // branch still returns the full distance word, not a suffix.
            string st = "";
            if (1 != ispwy)
            {
                st = "距离";
            }
            else
            {
                switch (cWarnPointType)
                {
                    case 0: st = "_XY"; break;
                    case 1: st = "_X"; break;
                    case 2: st = "_Y"; break;
                }
            }
            return st;
        }
        public string GetWYMassType(TLineMapCfg cCfg, int ispwy)
        {
            string st = "";
            // N counts how many of the three point-type flags are set, and the label survives only
            // when exactly one is. With XY and X both set, N is 2 and the result is empty even
            // though st was overwritten.
            int N = 0;
            if (1 != ispwy)
            {
                st = "(距离)";
            }
            else
            {
                if (cCfg.ThisCfg.m_bPointTypeXY)
                {
                    N++;
                    st = "(XY坐标平面)";
                }
                if (cCfg.ThisCfg.m_bPointTypeX)
                {
                    N++;
                    st = "(X轴方向)";
                }
                if (cCfg.ThisCfg.m_bPointTypeY)
                {
                    N++;
                    st = "(Y轴方向)";
                }
                if (1 != N)
                {
                    st = "";
                }
            }
            return st;
        }
        public void AppendText(System.Windows.Forms.RichTextBox textBox, string st)
        {
            // Each call adds one line, because a newline is appended after st.
            textBox.AppendText(st + "\n");
        }

        public string GetABuildingStatus(int cStatus)
        {
            string st = "";
            // The undefined label is the default; only status codes 0, 1 and 2 replace it with
            // monitoring, ended and paused.
            st = "未定义";
            switch (cStatus)
            {
                case 0: st = "正在监测"; break;
                case 1: st = "结束监测"; break;
                case 2: st = "暂停监测"; break;
            }
            return st;
        }
        public int GetBaseMaxTataTimes(TSTProject PJ)
        {
            Building pB;
            // Every building in the list is scanned and each one with BuildingID 3 overwrites
            // iRes, so the last such building decides. TimesN minus one is returned, e.g. 5 rounds
            // give 4; with no match the result is 0.
            int iRes = 0;
            pB = PJ.BNext;
            while (pB != null)
            {
                if (pB.ThisData.BuildingID == 3)
                {
                    iRes = pB.BuildingTimesDate.ThisTD.TimesN - 1;
                }
                pB = pB.BNext;
            }
            return iRes;
        }
        public double GetBaseLineLongOfProject(TSTProject PJ)
        {
            Building pB;
            double dRes = 0;
            SettlementPoints pS; PointsData pP, pSP;
            // Stops at the first building whose decoded name equals the base-point height
            // difference label.
            pB = PJ.BNext;
            while (pB != null)
            {
                if (FromBytesToString(pB.ThisData.BuildingName) == "基点高差")
                {
                    break;
                }
                pB = pB.BNext;
            }
            // With no such building pB is null and the sum stays 0.
            if (pB != null)
            {
                pS = pB.SNext;
                while (pS != null)
                {
                    // pSP starts as the first record and ends as the last one, so a point with no
                    // records leaves pSP null and adds nothing; each other point adds the Loads of
                    // its last record.
                    pP = pS.PNext; pSP = pP;
                    while (pP != null)
                    {
                        pSP = pP;
                        pP = pP.Next;
                    }
                    if (pSP != null)
                        dRes += pSP.ThisData.Loads;
                    pS = pS.Next;
                }
            }
            return dRes;
        }
        public int GetMaxTataTimes(TSTProject PJ, int iID)
        {
            Building pB, pB1;
            // iRes starts at 0, so a building with TimesN 0 (giving -1) never raises the result,
            // and no match returns 0.
            int iRes = 0;
            pB = PJ.BNext;
            while (pB != null)
            {
                // BuildingID 0 also counts as a match when iID is 13.
                if ((pB.ThisData.BuildingID == iID) || (pB.ThisData.BuildingID == 0 && iID == 13))
                {
                    if (pB.BuildingTimesDate.ThisTD.TimesN - 1 > iRes)
                        iRes = pB.BuildingTimesDate.ThisTD.TimesN - 1;
                }
                else
                {
                    // Only when the top-level building does not match are its NextLayers children
                    // searched, following BNext; the children of a matching building are not
                    // visited.
                    pB1 = pB.NextLayers;
                    while (pB1 != null)
                    {
                        if (pB1.ThisData.BuildingID == iID)
                        {
                            if (pB1.BuildingTimesDate.ThisTD.TimesN - 1 > iRes)
                                iRes = pB1.BuildingTimesDate.ThisTD.TimesN - 1;
                        }
                        pB1 = pB1.BNext;
                    }
                }
                pB = pB.BNext;
            }
            return iRes;
        }

        public string GetTimesUnitString(int iUnit)
        {
            // Unit codes 0, 1 and 2 mean days, hours and minutes; any other code gives an empty
            // string.
            string st = "";
            switch (iUnit)
            {
                case 0: st = "天"; break;
                case 1: st = "小时"; break;
                case 2: st = "分钟"; break;
            }
            return st;
        }
        public void GetHOfTwoDayFromMean(TSettlementPointData pData, PointsDataDetail pDetRes, TTimesDate pTD,
            TTimesDate pFromTM, TTimesDate pToTM, int iNoStartCase, int iNoStartDays, bool bToTheEnd, int iNoEndCase, int iNoEndDays)
        {
            TSettlementPointData p, pF, pT, pFB, pFE, pTB, pTE;
            PointsDataDetail p1, p2;

            // pDetRes is reset first, so if no start and end pair is resolved it is left in its
            // initialized state.
            pDetRes.InitPointsDataDetail();
            pF = null; pFB = null; pT = null; pTB = null; pFE = null; pTE = null;
            // One pass classifies each record against both target times. An exact match goes to pF
            // or pT, each earlier record overwrites pFE or pTE, and only the first later record is
            // kept in pFB or pTB. In a time-ordered list these end as the nearest earlier and
            // nearest later records.
            p = pData.Next;
            while (p != null)
            {
                if (TwoDateTimesCmp(p, pFromTM) == 0)
                    pF = p;
                else if (TwoDateTimesCmp(p, pFromTM) < 0)
                    pFE = p;
                else if (pFB == null)
                    pFB = p;

                if (TwoDateTimesCmp(p, pToTM) == 0)
                    pT = p;
                else if (TwoDateTimesCmp(p, pToTM) < 0)
                    pTE = p;
                else if (pTB == null)
                    pTB = p;
                // With bToTheEnd, pT is overwritten on every record, so it ends as the last record
                // whatever pToTM holds, and the end search below is skipped for a non-empty list.
                if (bToTheEnd)
                    pT = p;
                p = p.Next;
            }
            // With no exact start match, the nearest earlier and later records are copied into
            // temporary details holding only the time fields. SelectFromCase, driven by
            // iNoStartCase and iNoStartDays, then returns 0 to leave no start, 1 to take the
            // earlier record or 2 to take the later one.
            if (pF == null)
            {
                if (pFE == null)
                {
                    p1 = null;
                }
                else
                {
                    p1 = new PointsDataDetail();
                    p1.ThisData.TimesN = pFE.ThisData.TimesN;
                    p1.ThisData.Year = pFE.ThisData.Year;
                    p1.ThisData.Month = pFE.ThisData.Month;
                    p1.ThisData.Day = pFE.ThisData.Day;
                    p1.ThisData.cHour = pFE.ThisData.cHour;
                    p1.ThisData.cMinute = pFE.ThisData.cMinute;
                    p1.ThisData.ymdhm = pFE.ThisData.ymdhm;
                }
                if(pFB == null)
                {
                    p2 = null;
                }
                else
                {
                    p2 = new PointsDataDetail();
                    p2.ThisData.TimesN = pFB.ThisData.TimesN;
                    p2.ThisData.Year = pFB.ThisData.Year;
                    p2.ThisData.Month = pFB.ThisData.Month;
                    p2.ThisData.Day = pFB.ThisData.Day;
                    p2.ThisData.cHour = pFB.ThisData.cHour;
                    p2.ThisData.cMinute = pFB.ThisData.cMinute;
                    p2.ThisData.ymdhm = pFB.ThisData.ymdhm;
                }
                switch (SelectFromCase(0, pFromTM, p1, p2, null, null, iNoStartCase, iNoStartDays))
                {
		            case 0: break;
		            case 1: pF = pFE; break;//pFE
		            case 2: pF = pFB; break;//pFB
                }
            }

            // The end time is resolved the same way, using iNoEndCase and iNoEndDays.
            if (pT == null)
            {

                if (pTE == null)
                {
                    p1 = null;
                }
                else
                {
                    p1 = new PointsDataDetail();
                    p1.ThisData.TimesN = pTE.ThisData.TimesN;
                    p1.ThisData.Year = pTE.ThisData.Year;
                    p1.ThisData.Month = pTE.ThisData.Month;
                    p1.ThisData.Day = pTE.ThisData.Day;
                    p1.ThisData.cHour = pTE.ThisData.cHour;
                    p1.ThisData.cMinute = pTE.ThisData.cMinute;
                    p1.ThisData.ymdhm = pTE.ThisData.ymdhm;
                }
                if(pTB == null)
                {
                    p2 = null;
                }
                else
                {
                    p2 = new PointsDataDetail();
                    p2.ThisData.TimesN = pTB.ThisData.TimesN;
                    p2.ThisData.Year = pTB.ThisData.Year;
                    p2.ThisData.Month = pTB.ThisData.Month;
                    p2.ThisData.Day = pTB.ThisData.Day;
                    p2.ThisData.cHour = pTB.ThisData.cHour;
                    p2.ThisData.cMinute = pTB.ThisData.cMinute;
                    p2.ThisData.ymdhm = pTB.ThisData.ymdhm;
                }
                switch (SelectFromCase(0, pToTM, p1, p2, null, null, iNoEndCase, iNoEndDays))
                {
                    case 0: break;
                    case 1: pT = pTE; break;
                    case 2: pT = pTB; break;
                }
            }

            // The result is filled only when both ends are resolved; its time fields and loads
            // come from the end record, and fHeight from that record's Buffer field.
            if (pF != null && pT != null)
            {
                pDetRes.ThisData.TimesN = pT.ThisData.TimesN;
                pDetRes.ThisData.Year = pT.ThisData.Year;
                pDetRes.ThisData.Month = pT.ThisData.Month;
                pDetRes.ThisData.Day = pT.ThisData.Day;
                pDetRes.ThisData.cHour = pT.ThisData.cHour;
                pDetRes.ThisData.cMinute = pT.ThisData.cMinute;
                pDetRes.ThisData.ymdhm = pT.ThisData.ymdhm;
                pDetRes.ThisData.fHeight = pT.ThisData.Buffer;
                // Walks from the list head to the record just before pT; pData serves as a header
                // node whose own data is not read here.
                p = pData;
                while (p.Next != pT)
                {
                    p = p.Next;
                }
                // If pT is the first record, the step change and step days are zero. If the
                // previous record is the immediately preceding round (TimesN one less), fThisSubS
                // takes pT's ThisXY and ThisDays the time between them; otherwise both keep their
                // reset values.
                if (p == pData)
                {
                    pDetRes.ThisData.fThisSubS = 0;
                    pDetRes.ThisData.ThisDays = 0;
                }
                else if (p.ThisData.TimesN + 1 == pT.ThisData.TimesN)
                {
                    pDetRes.ThisData.fThisSubS = pT.ThisData.ThisXY;
                    pDetRes.ThisData.ThisDays = TwoDays(true, pT.ThisData.Year, pT.ThisData.Month, pT.ThisData.Day,
                        pT.ThisData.cHour, pT.ThisData.cMinute,
                        p.ThisData.Year, p.ThisData.Month, p.ThisData.Day,
                        p.ThisData.cHour, p.ThisData.cMinute);
                }
                // Total change is end H minus start H, e.g. H 12.5 at the start and 10.0 at the
                // end gives -2.5, with TotalDays measured between the same two records by TwoDays.
                pDetRes.ThisData.fTotalS = pT.ThisData.H - pF.ThisData.H;
                pDetRes.ThisData.TotalDays = TwoDays(true, pT.ThisData.Year, pT.ThisData.Month, pT.ThisData.Day,
                    pT.ThisData.cHour, pT.ThisData.cMinute,
                    pF.ThisData.Year, pF.ThisData.Month, pF.ThisData.Day,
                    pF.ThisData.cHour, pF.ThisData.cMinute);
                pDetRes.ThisData.fLoads = pT.ThisData.Loads;
            }
            // The rounds actually used are written back into pFromTM and pToTM so the caller can
            // see them; an unresolved end has every time field set to 0.
            if (pF == null)
            {
                pFromTM.ThisTD.TimesN = 0;
                pFromTM.ThisTD.Year = 0;
                pFromTM.ThisTD.Month = 0;
                pFromTM.ThisTD.Day = 0;
                pFromTM.ThisTD.cHour = 0;
                pFromTM.ThisTD.cMinute = 0;
                pFromTM.ThisTD.ymdhm = 0;
            }
            else
            {
                pFromTM.ThisTD.TimesN = pF.ThisData.TimesN;
                pFromTM.ThisTD.Year = pF.ThisData.Year;
                pFromTM.ThisTD.Month = pF.ThisData.Month;
                pFromTM.ThisTD.Day = pF.ThisData.Day;
                pFromTM.ThisTD.cHour = pF.ThisData.cHour;
                pFromTM.ThisTD.cMinute = pF.ThisData.cMinute;
                pFromTM.ThisTD.ymdhm = pF.ThisData.ymdhm;
            }
            if (pT == null)
            {
                pToTM.ThisTD.TimesN = 0;
                pToTM.ThisTD.Year = 0;
                pToTM.ThisTD.Month = 0;
                pToTM.ThisTD.Day = 0;
                pToTM.ThisTD.cHour = 0;
                pToTM.ThisTD.cMinute = 0;
                pToTM.ThisTD.ymdhm = 0;
            }
            else
            {
                pToTM.ThisTD.TimesN = pT.ThisData.TimesN;
                pToTM.ThisTD.Year = pT.ThisData.Year;
                pToTM.ThisTD.Month = pT.ThisData.Month;
                pToTM.ThisTD.Day = pT.ThisData.Day;
                pToTM.ThisTD.cHour = pT.ThisData.cHour;
                pToTM.ThisTD.cMinute = pT.ThisData.cMinute;
                pToTM.ThisTD.ymdhm = pT.ThisData.ymdhm;
            }
        }

        public string GetFullName(TSTProject P, Building pCurrentB, Building pTCB, bool bItem)
        {
            // Joins project, building and item names with hyphens. When the current building is
            // the item itself, the name appears once; otherwise both appear. bItem appends the
            // type name taken from the item's BuildingID.
            string st = "";
            st = FromBytesToString(P.ThisPJ.ProjectName);
            if (pCurrentB == pTCB)
            {
                st = st + "-" + FromBytesToString(pTCB.ThisData.BuildingName);
            }
            else
            {
                st = st + "-" + FromBytesToString(pCurrentB.ThisData.BuildingName) + "-" + FromBytesToString(pTCB.ThisData.BuildingName);
            }
            if (bItem)
                st = st + "-" + GetABuildingIDName(pTCB.ThisData.BuildingID);
            return st;
        }

        public string GetFullName(System.Windows.Forms.TreeNode P, System.Windows.Forms.TreeNode pCurrentB, System.Windows.Forms.TreeNode pTCB, bool bItem)
        {
            // Tree-node form of the same naming: the parts come from node texts, and with bItem
            // the item node's Tag is cast to Building to read its BuildingID.
            string st = "";
            st = P.Text;
            if (pCurrentB == pTCB)
            {
                st = st + "-" + pTCB.Text;
            }
            else
            {
                st = st + "-" + pCurrentB.Text + "-" + pTCB.Text;
            }
            if (bItem)
            {
                Building pB = (Building)pTCB.Tag;
                st = st + "-" + GetABuildingIDName(pB.ThisData.BuildingID);
            }
            return st;
        }
        public void CheckWarnings(TSTProject P, Building pCurrentB, Building pTCB, System.Windows.Forms.RichTextBox pRE, bool bWrite)
        {
            TTimesDate TD0;
            // A null pRE means interactive mode, where TestIfContinueWarning shows message boxes
            // instead of writing text.
            if (pRE != null)
                pRE.Clear();
            // Only items whose Checked value is 6 or 7 are examined; anything else gets the
            // not-selected note (when a box exists) and stops.
            if (pTCB.ThisData.Checked != 6 && pTCB.ThisData.Checked != 7)
            {
                if (pRE != null)
                    AppendText(pRE, "未选择");
                return;
            }
            // The comparison base is the round whose TimesN equals WarningFrom; if the item has no
            // rounds or none matches, nothing is checked.
            TD0 = pTCB.BuildingTimesDate.Next;
            if (TD0 == null)
                return;
            while (TD0 != null)
            {
                if (TD0.ThisTD.TimesN == pTCB.ThisData.WarningFrom)
                {
                    break;
                }
                TD0 = TD0.Next;
            }
            if (TD0 == null)
                return;
            if(pRE != null && bWrite)
                AppendText(pRE, GetFullName(P, pCurrentB, pTCB, true) + "报警信息:");
            // Without a text box the settlement-type check runs only while a settlement or speed
            // warning is still enabled; with a box it always runs. IDs 0, 3, 4, 11, 13, 15 and 16
            // share the point-detail check, 12 uses the axial-force check, 14 the per-depth check,
            // and other IDs are skipped.
            if(pTCB.ThisData.WarningSettlement || pTCB.ThisData.WarningSpeed || pRE != null)
                switch (pTCB.ThisData.BuildingID)
                {
                    case 0:
                    case 3:
                    case 4:
                    case 11:
                    case 13:
                    case 15:
                    case 16:
                        CheckMaxSettlementWarning13(P, pCurrentB, pTCB, pRE, bWrite, TD0); break;
                    case 12:
                        CheckMaxSettlementWarning12(P, pCurrentB, pTCB, pRE, bWrite, TD0); break;
                    case 14:
                        CheckMaxSettlementWarning14(P, pCurrentB, pTCB, pRE, bWrite, TD0); break;
                }
            // In check-only mode the box was cleared at the start and TestIfContinueWarning
            // replaces its content with a single over-limit line, so text here means a breach was
            // already found and the second check is skipped.
            if(pRE != null && !bWrite) if (pRE.Lines.Length > 0) return;
            // The error-type check follows the same enabling rule with WarningErrors and
            // WarningTitle and applies only to IDs 0 and 13.
            if(pTCB.ThisData.WarningErrors || pTCB.ThisData.WarningTitle || pRE != null)
                switch (pTCB.ThisData.BuildingID)
                {
                    case 0:
                    case 13:
                        CheckMaxErrorSettlementWarning13(P, pCurrentB, pTCB, pRE, bWrite, TD0); break;
                }
        }
        public bool TestIfContinueWarning(bool[] pbWarn, string st, System.Windows.Forms.RichTextBox pRE, bool bWrite)
        {
	        // pbWarn is a one-element array so the caller's flag can be changed; callers copy a
	        // building warning flag in and store it back after the call.
	        bool bRes = true;
	        if(pRE == null)
	        {
		        // A message is shown only while the flag is true. Answering No clears it, so later
		        // breaches of that kind are not shown; the result stays true in this mode.
		        if(pbWarn[0])
		            if (System.Windows.Forms.MessageBox.Show(st + ",继续吗?", "报警信息",
				        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk,
				        System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
			        pbWarn[0] = false;	//	不继续查询；
	        }
	        else
	        {
		        // Check-only mode clears the box, writes a single over-limit line and returns
		        // false so the caller stops at the first breach; writing mode appends the full
		        // message and lets the scan go on.
		        if(!bWrite)
		        {
			        pRE.Clear();
			        AppendText(pRE, "超限");
			        bRes = false;               //不继续查询；
		        }
		        else
			        AppendText(pRE, st);
	        }
            return bRes;
        }
        public void CheckMaxSettlementWarning13(TSTProject P, Building pCurrentB, Building pTCB, System.Windows.Forms.RichTextBox pRE, bool bWrite, TTimesDate TD0)
        {
	        PointsDataDetail p, p2;
	        SettlementPoints pS;
	        double dValue;
	        // iMiPerUnit scales the change into the display unit, dBase is added as an offset, and
	        // iCXUnit indexes charUnit for the unit suffix; all three are set per point from the
	        // building ID.
	        double	dBase = 0;
            int iMiPerUnit = 0, iCXUnit = 0;    //毫米/单位；
	        string stUnit;
	        bool bContinue;
            bool[] bTempWarning = new bool[1];
	        string stTemp = "";

	        bContinue = true;
	        stUnit = GetABuildingIDItemUnit(pTCB.ThisData.BuildingID);
	        pS = pTCB.SNext;
            while (pS != null)
	        {
		        // Only points whose Checked value is 7 are tested.
		        if(pS.ThisData.Checked == 7)
		        {	//	选中的测点；
                    // The ID sets the scale and which routine builds the point's detail list into
                    // m_pPubDetail. For example, with IDs 0, 3, 4 and 13 a change of 0.0123
                    // becomes 12.3 after multiplying by 1000, and ID 16 adds the point's fData as
                    // a base.
                    switch(pTCB.ThisData.BuildingID)
                    {
                        case 0:
                        case 3:
                        case 4:
                        case 13:
                            iMiPerUnit = 1000; dBase = 0;
				            iCXUnit = 2;
				            m_pPubDetail = GetPointsDataDetail(pS.PNext, pTCB.BuildingTimesDate);
                            break;
                        case 15:
                            iMiPerUnit = 100; dBase = 0;
				            iCXUnit = 1;
				            m_pPubDetail = GetPointsDataDetail16(pS.PNext, pTCB.BuildingTimesDate);
                            break;
                        case 11:
                            iMiPerUnit = 1; dBase = 0;
				            iCXUnit = 2;
                            if (pS.ThisData.PointsType == 1)
                                m_pPubDetail = GetPointsDataDetail11_1(pS.PNext, pTCB.BuildingTimesDate);    // 11还要分单面和广义角
                            else
                                m_pPubDetail = GetPointsDataDetail16(pS.PNext, pTCB.BuildingTimesDate);
                            break;
                        case 16:
                            iMiPerUnit = 1; dBase = pS.ThisData.fData;
				            iCXUnit = 2;
				            m_pPubDetail = GetPointsDataDetail16(pS.PNext, pTCB.BuildingTimesDate);
                            break;
                    }
			        // Finds the base record: the last detail whose ymdhm is at or before the base
			        // round's time (within 0.5), stopping at an exact match. If every record is
			        // later, the first record is kept.
			        p2 = m_pPubDetail.Next;	p = p2;
			        while(p2 != null)
			        {
				        if(TwoDoublesCmp(p2.ThisData.ymdhm, TD0.ThisTD.ymdhm, 0.5) <= 0)
					        p = p2;
				        if(TwoDoublesCmp(p2.ThisData.ymdhm, TD0.ThisTD.ymdhm, 0.5) == 0)
				        {
					        break;
				        }
				        p2 = p2.Next;
			        }
			        // p2 keeps the base and p moves on to the last record, so the checks compare
			        // the base with the latest round.
			        p2 = p;
			        if(p != null)
				        while(p.Next != null)
					        p = p.Next;
			        // Zeroing the base's step change means that when the base is also the latest
			        // record, the speed check sees no change.
			        if(p2 != null)
				        p2.ThisData.fThisSubS = 0;
                    // For ID 11 points of type 1, the two records are adjusted for the warn
                    // direction by ChangeTwoPointsDataDetail_11, and the unit label gets the
                    // direction name.
                    if (pTCB.ThisData.BuildingID == 11 &&
                        pS.ThisData.PointsType == 1)
                    {   //11，测斜；
                        ChangeTwoPointsDataDetail_11(p2, p, pTCB.ThisData.cWarnPointType);
                        stUnit = GetABuildingIDItemUnit(pTCB.ThisData.BuildingID) + "-" + GetWYType(pTCB.ThisData.cWarnPointType,1);
                    }

			        // Totals at or above 9.999999e+07 skip both checks for this point.
			        if(p != null && p2 != null)
				        if(p.ThisData.fTotalS < 9.999999e+07 && p2.ThisData.fTotalS < 9.999999e+07)
				        {
					        // Change since the base, scaled and offset. For example, totals 0.020
					        // and 0.005 with scale 1000 give 15.0, which breaches a limit of 10 or
					        // -10 because both sides are compared as absolute values.
					        dValue =(p.ThisData.fTotalS - p2.ThisData.fTotalS) * iMiPerUnit + dBase;
                            if (System.Math.Abs(dValue) > System.Math.Abs(pTCB.ThisData.MaxSettlement))
                            {
                                if (pCurrentB == pTCB)
                                {
                                    stTemp = "报警:" + FromBytesToString(P.ThisPJ.ProjectName) + "-" + FromBytesToString(pTCB.ThisData.BuildingName) +
                                        "-" + FromBytesToString(pS.ThisData.PointsName1) + "的最大" + stUnit + "(绝对值)超限!(" +
                                        dValue.ToString("f2") + " > " +
                                    pTCB.ThisData.MaxSettlement.ToString("f2") + charUnit[iCXUnit] + ")";
                                }
                                else
                                {
                                    stTemp = "报警:" + FromBytesToString(P.ThisPJ.ProjectName) + "-" + FromBytesToString(pCurrentB.ThisData.BuildingName) +
                                        "-" + FromBytesToString(pTCB.ThisData.BuildingName) + "-" + FromBytesToString(pS.ThisData.PointsName1) +
                                        "的最大" + stUnit + "(绝对值)超限!(" + dValue.ToString("f2") + " > " +
                                    pTCB.ThisData.MaxSettlement.ToString() + charUnit[iCXUnit] + ")";
                                }
                                bTempWarning[0] = pTCB.ThisData.WarningSettlement;
                                bContinue = TestIfContinueWarning(bTempWarning, stTemp, pRE, bWrite);
                                pTCB.ThisData.WarningSettlement = bTempWarning[0];
                            }
				            // The rate check runs only if the scan was not stopped, the latest
				            // record spans a positive number of days and its step change holds
				            // data. Rate is the scaled step change over ThisDays times
				            // GetSpeedEcof, e.g. 3 mm over 2 days gives 1.5 times that factor.
				            if(bContinue)
					            if(p.ThisData.ThisDays > 0)
						            if(p.ThisData.fThisSubS < 9.999999e+07)
						            {
							            dValue = p.ThisData.fThisSubS * iMiPerUnit;
                                        dValue = dValue / p.ThisData.ThisDays * GetSpeedEcof(pTCB.ThisData.iSpeedUnit);

                                        if (System.Math.Abs(dValue) > System.Math.Abs(pTCB.ThisData.MaxSettlementSpeed))
                                        {
                                            if (pCurrentB == pTCB)
                                            {
                                                stTemp = "报警:" + FromBytesToString(P.ThisPJ.ProjectName) + "-" + FromBytesToString(pTCB.ThisData.BuildingName) +
                                                    "-" + FromBytesToString(pS.ThisData.PointsName1) +
                                                    "的末期" + stUnit + "速率(绝对值)超限!(" + dValue.ToString("f4") + GetSpeedUnit(pTCB.ThisData.iSpeedUnit, iCXUnit, null) +
                                                    " > " + pTCB.ThisData.MaxSettlementSpeed.ToString("f4") + GetSpeedUnit(pTCB.ThisData.iSpeedUnit, iCXUnit, null) + ")";
                                            }
                                            else
                                            {
                                                stTemp = "报警:" + FromBytesToString(P.ThisPJ.ProjectName) + "-" + FromBytesToString(pCurrentB.ThisData.BuildingName) +
                                                    "-" + FromBytesToString(pTCB.ThisData.BuildingName) + "-" + FromBytesToString(pS.ThisData.PointsName1) +
                                                    "的末期" + stUnit + "速率(绝对值)超限!(" + dValue.ToString("f4") + GetSpeedUnit(pTCB.ThisData.iSpeedUnit, iCXUnit, null) +
                                                    " > " + pTCB.ThisData.MaxSettlementSpeed.ToString("f4") + GetSpeedUnit(pTCB.ThisData.iSpeedUnit, iCXUnit, null) + ")";
                                            }
                                            bTempWarning[0] = pTCB.ThisData.WarningSpeed;
                                            bContinue = TestIfContinueWarning(bTempWarning, stTemp, pRE, bWrite);
                                            pTCB.ThisData.WarningSpeed = bTempWarning[0];
                                        }
						            }
				        }
			        // The detail list built for this point is released before either early return
			        // below.
			        m_pPubDetail.Next = DeleteDataDetail(m_pPubDetail.Next);
			        // bContinue is false only after a breach in check-only mode, which ends the
			        // scan at once.
			        if(!bContinue)
				        return;
                    // In interactive mode, once both kinds of warning have been declined nothing
                    // more can be shown, so the remaining points are skipped.
                    if (!pTCB.ThisData.WarningSettlement && !pTCB.ThisData.WarningSpeed && pRE == null) 
						return;		//	本建筑物沉降无需报警
		        }
		        pS = pS.Next;
	        }
        }
        public void CheckMaxSettlementWarning12(TSTProject P, Building pCurrentB, Building pTCB, System.Windows.Forms.RichTextBox pRE, bool bWrite, TTimesDate TD0)
        {
	        SettlementPoints pS;
	        PointsData p, p2, p3;
	        TCXData pCX, pCX1;
	        double	dValue;
	        bool bContinue;
            bool[] bTempWarning = new bool[1];
	        string stTemp = "";

	        bContinue = true;
	        pS = pTCB.SNext;
            while (pS != null)
	        {
                if (pS.ThisData.Checked == 7)
                {	//	选中的测点；
                    // Points with no records are skipped.
                    p2 = pS.PNext;
                    if (p2 != null)
                    {
                        // The base is the last record whose TimesN is at or below the base
                        // round's, stopping at an exact match; the first record is kept when all
                        // are later.
                        p = p2;
                        while (p2 != null)
                        {
                            if (p2.ThisData.TimesN <= TD0.ThisTD.TimesN) p = p2;
                            if (p2.ThisData.TimesN == TD0.ThisTD.TimesN)
                            {
                                break;
                            }
                            p2 = p2.Next;
                        }
                        p2 = p;
                        // p ends as the latest record and p3 as the one just before it. When the
                        // base is already the last record, the loop does not run and p3 is the
                        // base.
                        p3 = p;
                        while (p.Next != null)
                        {
                            p3 = p;
                            p = p.Next;
                        }
                        // Each unit in the latest record's list must have a unit with the same
                        // UnitNum in the base record, but the limit check uses the latest WY
                        // itself, not a difference, and shows the limit in kN.
                        pCX = p.CXNext;
                        while (pCX != null)
                        {
                            pCX1 = GetAUnitNumsZCZLCXData(p2.CXNext, pCX.ThisData.UnitNum);
                            if (pCX1 != null)
                                if (pCX.ThisData.WY < 9.999999e+07)
                                {
                                    dValue = pCX.ThisData.WY;
                                    if (System.Math.Abs(dValue) > System.Math.Abs(pTCB.ThisData.MaxSettlement))
                                    {
                                        stTemp = "报警:" + FromBytesToString(P.ThisPJ.ProjectName) + "-" + FromBytesToString(pCurrentB.ThisData.BuildingName) +
                                            "-" + FromBytesToString(pTCB.ThisData.BuildingName) + "-" + FromBytesToString(pS.ThisData.PointsName1) + "-" + FromBytesToString(pCX.ThisData.UnitNum) +
                                            "的最大支撑轴力超限!(" + dValue.ToString("f2") + ">" +
                                            pTCB.ThisData.MaxSettlement.ToString("f2") + "kN)";
                                        bTempWarning[0] = pTCB.ThisData.WarningSettlement;
                                        bContinue = TestIfContinueWarning(bTempWarning, stTemp, pRE, bWrite);
                                        pTCB.ThisData.WarningSettlement = bTempWarning[0];
                                    }
                                }

                            // The rate pairs the unit with the same UnitNum in the previous record
                            // and applies only when the two records are more than half a day
                            // apart. For example, TotalWY 850 and 820 over 2 days gives 15 times
                            // GetSpeedEcof, using the absolute difference.
                            pCX1 = GetAUnitNumsZCZLCXData(p3.CXNext, pCX.ThisData.UnitNum);
                            if (bContinue)
                                if (pCX1 != null)
                                {
                                    if (System.Math.Abs(p.ThisData.iTotalDays - p3.ThisData.iTotalDays) > 0.5)
                                        if (pCX.ThisData.WY < 9.999999e+07 &&
                                            pCX1.ThisData.WY < 9.999999e+07)
                                        {
                                            dValue = pCX.ThisData.TotalWY - pCX1.ThisData.TotalWY;
                                            dValue = System.Math.Abs(dValue) / (p.ThisData.iTotalDays - p3.ThisData.iTotalDays) * GetSpeedEcof(pTCB.ThisData.iSpeedUnit);

                                            if (System.Math.Abs(dValue) > System.Math.Abs(pTCB.ThisData.MaxSettlementSpeed))
                                            {
                                                stTemp = "报警:" + FromBytesToString(P.ThisPJ.ProjectName) + "-" + FromBytesToString(pCurrentB.ThisData.BuildingName) +
                                                    "-" + FromBytesToString(pTCB.ThisData.BuildingName) + "-" + FromBytesToString(pS.ThisData.PointsName1) + "-" + FromBytesToString(pCX.ThisData.UnitNum) +
                                                    "的末期支撑轴力变化速率(绝对值)超限!(" + dValue.ToString("f2") + GetSpeedUnit(pTCB.ThisData.iSpeedUnit, 3, null) +
                                                    " > " + pTCB.ThisData.MaxSettlementSpeed.ToString("f2") + GetSpeedUnit(pTCB.ThisData.iSpeedUnit, 3, null) + ")";
                                                bTempWarning[0] = pTCB.ThisData.WarningSpeed;
                                                bContinue = TestIfContinueWarning(bTempWarning, stTemp, pRE, bWrite);
                                                pTCB.ThisData.WarningSpeed = bTempWarning[0];
                                            }
                                        }
                                }
					        // The same stop rules as the other checks are applied after every
					        // unit, not only after every point.
					        if(!bContinue)
						        return;
                            if (!pTCB.ThisData.WarningSettlement && !pTCB.ThisData.WarningSpeed && pRE == null)
								return;		//	本建筑物沉降无需报警

					        pCX = pCX.Next;
				        }
			        }
		        }
		        pS = pS.Next;
	        }   
        }
        public void CheckMaxSettlementWarning14(TSTProject P, Building pCurrentB, Building pTCB, System.Windows.Forms.RichTextBox pRE, bool bWrite, TTimesDate TD0)
        {
	        SettlementPoints pS;
	        PointsData p, p2;
	        TCXData pCX, pCX1;
	        double	dValue;
	        bool bContinue;
            bool[] bTempWarning = new bool[1];
	        string stTemp = "";

	        bContinue = true;
	        pS = pTCB.SNext;
            while (pS != null)
	        {
		        if(pS.ThisData.Checked == 7)
		        {	//	选中的测点；
			        p2 = pS.PNext;
			        if(p2 != null)
			        {
                        p = p2;
                        while (p2 != null)
				        {
                            // The base is picked by comparing TimesN with WarningFrom directly,
                            // which gives the same round as TD0 because CheckWarnings found TD0 by
                            // that value.
                            if (p2.ThisData.TimesN <= pTCB.ThisData.WarningFrom) 
                                p = p2;
					        if(p2.ThisData.TimesN == pTCB.ThisData.WarningFrom)
					        {
						        break;
					        }
					        p2 = p2.Next;
				        }
				        p2 = p;
				        while(p.Next != null)
				        {
					        p = p.Next;
				        }
                        // The latest and base lists are walked in step and paired by position. The
                        // walk ends when either list runs out.
                        pCX = p.CXNext;
                        pCX1 = p2.CXNext;
						while(pCX != null && pCX1 != null)
						{
							// Displacement at this depth since the base, in mm and compared as
							// absolute values; e.g. WY 18.4 now and 3.1 at the base gives 15.3.
							dValue = pCX.ThisData.WY - pCX1.ThisData.WY;
							if(System.Math.Abs(dValue) > System.Math.Abs(pTCB.ThisData.MaxSettlement))
							{
								stTemp = "报警:" + FromBytesToString(P.ThisPJ.ProjectName) + "-" + FromBytesToString(pCurrentB.ThisData.BuildingName) +
									"-" + FromBytesToString(pTCB.ThisData.BuildingName) + "-" + FromBytesToString(pS.ThisData.PointsName1) + 
									"在深度" + pCX.ThisData.SD.ToString("f1") + "m" + "的最大位移(绝对值)超限!(" + dValue.ToString("f2") + 
									" > " + pTCB.ThisData.MaxSettlement.ToString("f2") + "mm)";
                                bTempWarning[0] = pTCB.ThisData.WarningSettlement;
                                bContinue = TestIfContinueWarning(bTempWarning, stTemp, pRE, bWrite);
                                pTCB.ThisData.WarningSettlement = bTempWarning[0];
							}
							// The rate divides this depth's ThisWY by the latest record's
							// iThisDays and is checked only when more than half a day has passed.
							if(bContinue)
								if(System.Math.Abs(p.ThisData.iThisDays) > 0.5)
								{
									dValue = pCX.ThisData.ThisWY / p.ThisData.iThisDays * GetSpeedEcof(pTCB.ThisData.iSpeedUnit);

                                    if (System.Math.Abs(dValue) > System.Math.Abs(pTCB.ThisData.MaxSettlementSpeed))
									{
										stTemp = "报警:" + FromBytesToString(P.ThisPJ.ProjectName) + "-" + FromBytesToString(pCurrentB.ThisData.BuildingName) +
											"-" + FromBytesToString(pTCB.ThisData.BuildingName) + "-" + FromBytesToString(pS.ThisData.PointsName1) +
											"在深度" + pCX.ThisData.SD.ToString("f1") + "m" + "的末期位移速率(绝对值)超限!(" + dValue.ToString("f3") + 
											GetSpeedUnit(pTCB.ThisData.iSpeedUnit, 2, null) + " > " + pTCB.ThisData.MaxSettlementSpeed.ToString("f3") + GetSpeedUnit(pTCB.ThisData.iSpeedUnit, 2, null) + ")";
                                        bTempWarning[0] = pTCB.ThisData.WarningSpeed;
                                        bContinue = TestIfContinueWarning(bTempWarning, stTemp, pRE, bWrite);
                                        pTCB.ThisData.WarningSpeed = bTempWarning[0];
									}
								}
							// Stops after a breach in check-only mode, or in interactive mode once
							// both warning kinds have been declined.
							if(!bContinue)
								return;
                            if (!pTCB.ThisData.WarningSettlement && !pTCB.ThisData.WarningSpeed && pRE == null)
								return;		//	本建筑物沉降无需报警
							pCX = pCX.Next;
                            pCX1 = pCX1.Next;
						}
			        }
		        }
		        pS = pS.Next;
	        }   
        }
        #endregion
    }
}
