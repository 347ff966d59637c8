using System;
using System.Windows.Forms;

namespace Settlement10x
{
    //质量分析
    public partial class IqForm : Form
    {
        #region 质量分析
        
        #region 沉降

        //求一个工程一种类型的建筑物的最大最小沉降
        private void GetProjectsMaxAndMinVolume(TSTProject PJ, int iID)
        {
            // Running project results: FromValue/FromName hold the largest-magnitude settlement,
            // ToValue/ToName the smallest, and ThisAverageH/ThisSum a point-count-weighted
            // average. The shared fields are written only after the whole walk, because every
            // building call overwrites them.
            double FromValue = 0;
            double ToValue;
            double ThisAverageH;
            int ThisSum;
            int X;
            Building B;
            Building pB;
            string FromName = "----";
            // 100000 is only a starting value; the first contributing building replaces it anyway,
            // because ToName is still "----" at that point.
            ToValue = 100000;
            string ToName = "----";
            ThisAverageH = 0;
            ThisSum = 0;

            // Top-level buildings hang off PJ.BNext. A top-level building whose ID matches is
            // scanned as itself (pB, pB); otherwise its child layers in NextLayers are searched
            // for the ID. A top-level ID of 0 also matches when iID is 13.
            pB = PJ.BNext;
            while (pB != null)
            {
                if (pB.ThisData.BuildingID == iID || (pB.ThisData.BuildingID == 0 && iID == 13))
                {
                    // This call resets and overwrites MaxV, MinV, both names and AverageH, so they
                    // are consumed at once below; X is the number of points that fed the
                    // building's average.
                    X = GetBuildingsMaxAndMinVolume(pB, pB);
                    // A building whose call returns 0 is skipped entirely, including any extremes
                    // it found.
                    if (X != 0)
                    {
                        ThisSum += X;
                        // Each building's mean is weighted by its point count: buildings averaging
                        // 10 over 2 points and 4 over 1 point give (20 + 4) / 3 = 8.
                        ThisAverageH += AverageH * X;
                        // The "----" test lets the first contributing building set the running
                        // maximum even when its own maximum is 0.
                        if (Math.Abs(MaxV) > Math.Abs(FromValue) || FromName == "----")
                        {
                            FromName = MaxVName;
                            FromValue = MaxV;
                        }
                        if (Math.Abs(MinV) < Math.Abs(ToValue) || ToName == "----")
                        {
                            ToName = MinVName;
                            ToValue = MinV;
                        }
                    }
                }
                else
                {
                    B = pB.NextLayers;
                    while (B != null)
                    {
                        if (B.ThisData.BuildingID == iID)
                        {
                            // Passing the parent as pB makes the reported name parent.layer
                            // instead of just the layer name.
                            X = GetBuildingsMaxAndMinVolume(pB, B);
                            if (X != 0)
                            {
                                ThisSum += X;
                                ThisAverageH += AverageH * X;
                                if (Math.Abs(MaxV) > Math.Abs(FromValue) || FromName == "----")
                                {
                                    FromName = MaxVName;
                                    FromValue = MaxV;
                                }
                                if (Math.Abs(MinV) < Math.Abs(ToValue) || ToName == "----")
                                {
                                    ToName = MinVName;
                                    ToValue = MinV;
                                }
                            }
                        }
                        B = B.BNext;
                    }
                }
                pB = pB.BNext;
            }
            // With no counted points the average is set to 0 instead of dividing by zero.
            AverageH = ThisSum != 0 ? ThisAverageH / ThisSum : 0;

            // Project results go back into the same shared fields the building method uses, so
            // callers read the totals from MaxV, MinV, MaxVName, MinVName and AverageH.
            MaxVName = FromName;
            MaxV = FromValue;
            MinVName = ToName;
            MinV = ToValue;
            if (MaxVName == "----") MaxV = 0;
            if (MinVName == "----") MinV = 0;
        }

        //求一个建筑物内一种类型测点的最大最小沉降
        private int GetBuildingsMaxAndMinVolume(Building pB, Building B)
        {
            double ThisValue;
            // Offset added to every settlement computed below. It stays 0 except for ID 16, where
            // it is taken per point from the point's fData.
            double fPreTotalS = 0; //经验收敛值
            int ThisSum;
            SettlementPoints pPts;
            PointsDataDetail Temp = new PointsDataDetail();
            PointsDataDetail pPP;
            string xPart;

            // xPart is the building name, or parent.layer for a child layer; it forms the middle
            // of every reported point name.
            if (pB == B)
                xPart = m_pFun.FromBytesToString(B.ThisData.BuildingName);
            else
                xPart = m_pFun.FromBytesToString(pB.ThisData.BuildingName) + "." + m_pFun.FromBytesToString(B.ThisData.BuildingName);


            // Resets the shared results, so a caller must already have read any earlier values.
            MaxV = 0;
            MaxVName = "----";
            MinV = 100000;
            MinVName = "----";

            AverageH = 0;
            ThisSum = 0;

            // Points are reached through SNext and chained by Next; each point's raw records start
            // at PNext.
            pPts = B.SNext;
            while (pPts != null)
            {
                // Clearing Temp.Next first means that, for IDs with no fetch below (1, 2, 12, 14
                // or any unlisted ID), the point yields an empty list and is skipped, instead of
                // the previous point's records being reused.
                Temp.Next = null;
                switch (B.ThisData.BuildingID)
                {
                    case 0:
                    case 3:
                    case 4:
                    case 13: //坐标、量测、临时增加测点
                        // The reader depends on the building ID; every reader gets
                        // B.BuildingTimesDate, and the first record of its result is taken as
                        // Temp.Next.
                        Temp = m_pFun.GetPointsDataDetail(pPts.PNext, B.BuildingTimesDate);
                        break;
                    case 11: //立柱
                        {
                            // For ID 11, points of type 1 use the 11_1 reader, and all other
                            // points use the reader shared with IDs 15 and 16.
                            if (pPts.ThisData.PointsType == 1)
                                Temp = m_pFun.GetPointsDataDetail11_1(pPts.PNext, B.BuildingTimesDate);
                            else
                                Temp = m_pFun.GetPointsDataDetail16(pPts.PNext, B.BuildingTimesDate);
                            break;
                        }
                    case 15:
                    case 16: //深层沉降管、土层分层沉降管
                        Temp = m_pFun.GetPointsDataDetail16(pPts.PNext, B.BuildingTimesDate);
                        break;
                    case 1://地表裂缝量测
                        break;
                    case 2://建筑物倾斜量测
                        break;
                    case 12://量测可疑点
                        break;
                    case 14://水平位移：锚杆式水平位移计
                        break;
                }
                if (B.ThisData.BuildingID == 16) fPreTotalS = pPts.ThisData.fData; //获得土层分层沉降管的标准初始值

                // pPP moves to the last record while Temp.Next stays the first, so settlement is
                // measured from the first returned record to the last.
                pPP = Temp.Next;
                if (pPP != null)
                {
                    while (pPP.Next != null) pPP = pPP.Next;

                    switch (B.ThisData.BuildingID)
                    {
                        case 0:
                        case 3:
                        case 4:
                        case 13: //坐标、量测、临时增加测点
                            {
                                // For IDs 0, 3, 4 and 13, the last record's height is averaged,
                                // leaving out magnitudes of 99999999 or more. Such a point is
                                // counted even if it has only one record and therefore no
                                // settlement below.
                                if (Math.Abs(pPP.ThisData.fHeight) < 99999999)
                                {
                                    ThisSum++;
                                    AverageH += pPP.ThisData.fHeight;
                                }
                                break;
                            }
                        case 1://地表裂缝量测
                            break;
                        case 2://建筑物倾斜量测
                            break;
                    }
                    // A settlement needs at least two records, and both end totals must be below
                    // 99999999 in magnitude.
                    if (pPP != Temp.Next)
                        if (Math.Abs(pPP.ThisData.fTotalS) < 99999999 && Math.Abs(Temp.Next.ThisData.fTotalS) < 99999999)
                        {
                            // m_cxyName is cleared for every point so that an earlier type-1 ID-11
                            // suffix does not carry over into this point's name.
                            m_cxyName = "";
                            if (pPts.ThisData.PointsID == 11 && pPts.ThisData.PointsType == 1)
                            {
                                // For PointsID 11 with type 1, the first and last records pass
                                // through ChangeTwoPointsDataDetail_11 with cIqPointType before
                                // fTotalS is read. The name also gets an underscore suffix from
                                // GetWYType.
                                m_pFun.ChangeTwoPointsDataDetail_11(Temp.Next, pPP, m_IqCfg.ThisCfg.cIqPointType);
                                m_cxyName = "_" + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, m_pFun.GetBuildingsPointType(B));
                            }
                            // Settlement is last total minus first total plus the offset, times
                            // the settle-unit factor: totals 2.5 and 12.5, no offset and factor 1
                            // give 10.
                            ThisValue = (pPP.ThisData.fTotalS - Temp.Next.ThisData.fTotalS + fPreTotalS)
                                * m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSettleUnit];
                            // Magnitudes decide, so -15 beats 12 and is stored as -15. The name is
                            // project.xPart.point plus any suffix.
                            if (Math.Abs(ThisValue) > Math.Abs(MaxV) || MaxVName == "----")
                            {
                                MaxVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." + xPart
                                    + "." + m_pFun.FromBytesToString(pPts.ThisData.PointsName1) + m_cxyName;
                                MaxV = ThisValue;
                            }
                            // The minimum has no "----" test; a value replaces the 100000 starting
                            // value only if its magnitude is smaller.
                            if (Math.Abs(ThisValue) < Math.Abs(MinV))
                            {
                                MinVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." + xPart
                                    + "." + m_pFun.FromBytesToString(pPts.ThisData.PointsName1) + m_cxyName;
                                MinV = ThisValue;
                            }
                            // For IDs 11, 15 and 16 the average is of settlement magnitudes, not
                            // heights. The unit factor is divided back out so the sum stays in raw
                            // units, and a point is counted only when it yields a settlement.
                            switch (B.ThisData.BuildingID)
                            {
                                case 11:
                                case 15:
                                case 16:
                                    {
                                        ThisSum++;
                                        AverageH += Math.Abs(ThisValue) / m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSettleUnit];
                                        break;
                                    }
                            }
                        }
                }
                pPts = pPts.Next;
            }

            // The raw sum is converted with the height-unit factor and divided by the count; with
            // no counted points AverageH stays 0.
            if (ThisSum != 0) AverageH = AverageH * m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqHeightUnit] / ThisSum;
            if (MaxVName == "----") MaxV = 0;
            if (MinVName == "----") MinV = 0;
            // Releases the record list of the last fetched point through DeleteDataDetail and
            // keeps the returned value in Temp.Next.
            Temp.Next = m_pFun.DeleteDataDetail(Temp.Next);
            // The count weights this building's average in the project method, and a count of 0
            // makes that method skip the building.
            return ThisSum;
        }
        #endregion
        #region 速率
        //求一个工程一种类型的建筑物的最近两次最大最小速率
        private void GetProjectsLastTimesMaxAndMinSpeed(TSTProject PJ, int iID)
        {
            // Same walk and fold as the settlement version, but over rates in MaxS/MinS. The
            // average combines each building's mean rate magnitude Avs, weighted by the building's
            // point count.
            double FromValue = 0;
            double ToValue;
            double ThisAvs;
            int ThisSum;
            int X;
            Building B;
            Building pB;
            string FromName = "----";
            ToValue = 100000;
            string ToName = "----";
            ThisAvs = 0;
            ThisSum = 0;

            pB = PJ.BNext;
            while (pB != null)
            {
                if (pB.ThisData.BuildingID == iID || (pB.ThisData.BuildingID == 0 && iID == 13))
                {
                    // Overwrites MaxS, MinS, the shared names and Avs; they must be read before
                    // the next building call.
                    X = GetBuildingsLastTimesMaxAndMinSpeed(pB, pB);
                    if (X != 0)
                    {
                        ThisSum += X;
                        // Avs is already a mean of magnitudes, so this gives the mean absolute
                        // rate over all counted points: 2 points averaging 1.5 and 1 point at 3
                        // give (3 + 3) / 3 = 2.
                        ThisAvs += Math.Abs(Avs) * X;
                        if (Math.Abs(MaxS) > Math.Abs(FromValue) || FromName == "----")
                        {
                            FromName = MaxVName;
                            FromValue = MaxS;
                        }
                        if (Math.Abs(MinS) < Math.Abs(ToValue) || ToName == "----")
                        {
                            ToName = MinVName;
                            ToValue = MinS;
                        }
                    }
                }
                else
                {
                    B = pB.NextLayers;
                    while (B != null)
                    {
                        if (B.ThisData.BuildingID == iID)
                        {
                            X = GetBuildingsLastTimesMaxAndMinSpeed(pB, B);
                            if (X != 0)
                            {
                                ThisSum += X;
                                ThisAvs += Math.Abs(Avs) * X;
                                if (Math.Abs(MaxS) > Math.Abs(FromValue) || FromName == "----")
                                {
                                    FromName = MaxVName;
                                    FromValue = MaxS;
                                }
                                if (Math.Abs(MinS) < Math.Abs(ToValue) || ToName == "----")
                                {
                                    ToName = MinVName;
                                    ToValue = MinS;
                                }
                            }
                        }
                        B = B.BNext;
                    }
                }
                pB = pB.BNext;
            }
            
            // No counted points leaves the project average at 0.
            Avs = ThisSum != 0 ? ThisAvs / ThisSum : 0;

            MaxVName = FromName;
            MaxS = FromValue;
            MinVName = ToName;
            MinS = ToValue;
            if (MaxVName == "----") MaxS = 0;
            if (MinVName == "----") MinS = 0;
        }

        //求一个建筑物内一种类型测点的最近两次最大最小速率
        private int GetBuildingsLastTimesMaxAndMinSpeed(Building pB, Building B)
        {
            double ThisValue;
            int ThisSum;
            SettlementPoints pPts;
            PointsDataDetail Temp = new PointsDataDetail();
            PointsDataDetail pPP;
            string xPart;

            if (pB == B)
                xPart = m_pFun.FromBytesToString(B.ThisData.BuildingName);
            else
                xPart = m_pFun.FromBytesToString(pB.ThisData.BuildingName) + "." + m_pFun.FromBytesToString(B.ThisData.BuildingName);

            // Rates use MaxS/MinS but share MaxVName/MinVName with the settlement methods, so a
            // rate query replaces the names a settlement query left.
            MaxS = 0;
            MaxVName = "----";
            MinS = 100000;
            MinVName = "----";

            Avs = 0;
            ThisSum = 0;

            pPts = B.SNext;
            while (pPts != null)
            {
                // As in the settlement scan, this stops IDs without a reader from reusing the
                // previous point's records.
                Temp.Next = null;
                switch (B.ThisData.BuildingID)
                {
                    case 0:
                    case 3:
                    case 4:
                    case 13: //坐标、量测、临时增加测点
                        Temp = m_pFun.GetPointsDataDetail(pPts.PNext, B.BuildingTimesDate);
                        break;
                    case 11: //立柱
                        {
                            if (pPts.ThisData.PointsType == 1)
                                Temp = m_pFun.GetPointsDataDetail11_1(pPts.PNext, B.BuildingTimesDate);
                            else
                                Temp = m_pFun.GetPointsDataDetail16(pPts.PNext, B.BuildingTimesDate);
                            break;
                        }
                    case 15:
                    case 16: //深层沉降管、土层分层沉降管
                        Temp = m_pFun.GetPointsDataDetail16(pPts.PNext, B.BuildingTimesDate);
                        break;
                    case 1://地表裂缝量测
                        break;
                    case 2://建筑物倾斜量测
                        break;
                    case 12://量测可疑点
                        break;
                    case 14://水平位移：锚杆式水平位移计
                        break;
                }

                // Only the last record is read; its own fThisSubS and ThisDays give the rate, so a
                // point with a single record still counts.
                pPP = Temp.Next;
                if (pPP != null)
                {
                    while (pPP.Next != null) pPP = pPP.Next;

                    // Records whose fThisSubS magnitude is 99999999 or more, or whose ThisDays is
                    // 0 or negative, are skipped, which also keeps the division below from
                    // dividing by zero.
                    if (Math.Abs(pPP.ThisData.fThisSubS) < 99999999 && pPP.ThisData.ThisDays > 0)
                    {
                        m_cxyName = "";
                        if (pPts.ThisData.PointsID == 11 && pPts.ThisData.PointsType == 1)
                        {
                            // The name suffix is taken before ChangeTwoPointsDataDetail_11 runs,
                            // and fThisSubS is read after that call.
                            m_cxyName = "_" + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, m_pFun.GetBuildingsPointType(B));
                            m_pFun.ChangeTwoPointsDataDetail_11(Temp.Next, pPP, m_IqCfg.ThisCfg.cIqPointType);
                        }
                        // Rate is fThisSubS times the settle-unit factor, divided by ThisDays: 3
                        // over 2 days with factor 1 gives 1.5 per day.
                        ThisValue = pPP.ThisData.fThisSubS * m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSettleUnit];
                        ThisValue /= pPP.ThisData.ThisDays;
                        // Avs sums magnitudes and is divided by the count after the loop, giving
                        // this building's mean absolute rate.
                        Avs += Math.Abs(ThisValue);
                        ThisSum++;
                        if (Math.Abs(ThisValue) > Math.Abs(MaxS) || MaxVName == "----")
                        {
                            MaxVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." + xPart
                                + "." + m_pFun.FromBytesToString(pPts.ThisData.PointsName1) + m_cxyName;
                            MaxS = ThisValue;
                        }
                        if (Math.Abs(ThisValue) < Math.Abs(MinS))
                        {
                            MinVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." + xPart
                                + "." + m_pFun.FromBytesToString(pPts.ThisData.PointsName1) + m_cxyName;
                            MinS = ThisValue;
                        }
                    }
                }
                pPts = pPts.Next;
            }
            if (ThisSum != 0) Avs /= ThisSum;
            if (MaxVName == "----") MaxS = 0;
            if (MinVName == "----") MinS = 0;
            Temp.Next = m_pFun.DeleteDataDetail(Temp.Next);
            // Number of points with a usable rate; the project method skips the building when it
            // is 0.
            return ThisSum;
        }
        #endregion
        #region 沉降闭合差
        //求一个工程一种类型的建筑物的闭合差最大最小极值
        private void GetProjectsLastTimesMaxAndMinError(TSTProject PJ, int iID)
        {
            // Folds closure-error extremes like the other project methods, but the building method
            // returns no count, so every matching building is folded in and no average is kept.
            double FromValue = 0;
            double ToValue = 10000;
            Building B;
            Building pB;
            string FromName = "----";
            string ToName = "----";
            pB = PJ.BNext;
            while (pB != null)
            {
                if (pB.ThisData.BuildingID == iID || (pB.ThisData.BuildingID == 0 && iID == 13))
                {
                    // Overwrites MaxError, MinError and the shared names, which are read at once
                    // below.
                    GetBuildingsLastTimesMaxAndMinError(pB, pB);
                    if (Math.Abs(MaxError) > Math.Abs(FromValue) || FromName == "----")
                    {
                        FromName = MaxVName;
                        FromValue = MaxError;
                    }
                    if (Math.Abs(MinError) < Math.Abs(ToValue) || ToName == "----")
                    {
                        ToName = MinVName;
                        ToValue = MinError;
                    }
                }
                else
                {
                    B = pB.NextLayers;
                    while (B != null)
                    {
                        if (B.ThisData.BuildingID == iID)
                        {
                            GetBuildingsLastTimesMaxAndMinError(pB, B);
                            if (Math.Abs(MaxError) > Math.Abs(FromValue) || FromName == "----")
                            {
                                FromName = MaxVName;
                                FromValue = MaxError;
                            }
                            if (Math.Abs(MinError) < Math.Abs(ToValue) || ToName == "----")
                            {
                                ToName = MinVName;
                                ToValue = MinError;
                            }
                        }
                        B = B.BNext;
                    }
                }
                pB = pB.BNext;
            }
            MaxVName = FromName;
            MaxError = FromValue;
            MinVName = ToName;
            MinError = ToValue;
            if (MaxVName == "----") MaxError = 0;
            if (MinVName == "----") MinError = 0;
        }

        //求一个建筑物内一种类型测点的闭合差最大最小极值
        private void GetBuildingsLastTimesMaxAndMinError(Building pB, Building B)
        {
            double ThisValue;
            SettlementPoints pPts;
            SettlementPoints pTwoPoints;
            TErrorPairs perrm_Key;
            TSettlementPointData pTwoPointsErrorData;
            string xPart;

            // xPart becomes the middle part of every pair name reported below.
            if (pB == B)
                xPart = m_pFun.FromBytesToString(B.ThisData.BuildingName);
            else
                xPart = m_pFun.FromBytesToString(pB.ThisData.BuildingName) + "." + m_pFun.FromBytesToString(B.ThisData.BuildingName);
            MaxError = 0;
            MinError = 10000;
            MaxVName = "----";
            MinVName = "----";

            // If the building has an error-pair list in ENext, only those pairs are checked;
            // otherwise every pair of its points is checked.
            perrm_Key = B.ENext;
            if (perrm_Key == null)
            {
                pPts = B.SNext;
                while (pPts != null)
                {
                    // Starting pTwoPoints at pPts.Next checks each unordered pair once, in list
                    // order: points A, B and C give A-B, A-C and B-C.
                    pTwoPoints = pPts.Next;
                    while (pTwoPoints != null)
                    {
                        // The list for the pair is built in the settle unit. Its head is kept in
                        // the pTwoPointsErrorData field so it can be read and freed later, while
                        // the local variable walks to the tail.
                        pTwoPointsErrorData = m_pFun.GetOnePairErrorsPointData(pPts, pTwoPoints, B, m_IqCfg.ThisCfg.iIqSettleUnit);
                        this.pTwoPointsErrorData = pTwoPointsErrorData;
                        while (pTwoPointsErrorData.Next != null) pTwoPointsErrorData = pTwoPointsErrorData.Next;
                        if (this.pTwoPointsErrorData.Next != null) //非上下两级低水准点
                            if (Math.Abs(pTwoPointsErrorData.ThisData.H) < 99999999 && Math.Abs(this.pTwoPointsErrorData.Next.ThisData.H) < 99999999)
                            {
                                // Closure error is the tail's H minus the H of the node after the
                                // head: 5.2 and 5.0 give 0.2. No unit factor is applied here; the
                                // unit went into the list builder.
                                ThisValue = pTwoPointsErrorData.ThisData.H - this.pTwoPointsErrorData.Next.ThisData.H;
                                if (Math.Abs(ThisValue) > Math.Abs(MaxError) || MaxVName == "----")
                                {
                                    // Pair names read project.xPart[first-second].
                                    MaxVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." + xPart + "["
                                        + m_pFun.FromBytesToString(pPts.ThisData.PointsName1) + "-"
                                        + m_pFun.FromBytesToString(pTwoPoints.ThisData.PointsName1) + "]";
                                    MaxError = ThisValue;
                                }
                                if (Math.Abs(ThisValue) < Math.Abs(MinError))
                                {
                                    MinVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." + xPart + "["
                                        + m_pFun.FromBytesToString(pPts.ThisData.PointsName1) + "-"
                                        + m_pFun.FromBytesToString(pTwoPoints.ThisData.PointsName1) + "]";
                                    MinError = ThisValue;
                                }
                            }
                        // Each pair's list is released through DeletePointData before the next
                        // pair, and the field takes the returned value.
                        this.pTwoPointsErrorData = m_pFun.DeletePointData(this.pTwoPointsErrorData);
                        pTwoPoints = pTwoPoints.Next;
                    }
                    pPts = pPts.Next;
                }
            }
            else
            {
                // For each listed pair, both names are looked up among the building's points with
                // CompareBytes. The first match is used, and the pair is skipped if either name is
                // missing.
                while (perrm_Key != null)
                {
                    pPts = B.SNext;
                    while (pPts != null)
                    {
                        if (m_pFun.CompareBytes(pPts.ThisData.PointsName1, perrm_Key.ThisPair.Point1) == 0)
                        {
                            break;
                        }
                        pPts = pPts.Next;
                    }
                    pTwoPoints = B.SNext;
                    while (pTwoPoints != null)
                    {
                        if (m_pFun.CompareBytes(pTwoPoints.ThisData.PointsName1, perrm_Key.ThisPair.Point2) == 0)
                        {
                            break;
                        }
                        pTwoPoints = pTwoPoints.Next;
                    }

                    // Only pairs whose two points were both found are evaluated; the computation
                    // matches the all-pairs branch above.
                    if (pPts != null && pTwoPoints != null)
                    {
                        pTwoPointsErrorData = m_pFun.GetOnePairErrorsPointData(pPts, pTwoPoints, B, m_IqCfg.ThisCfg.iIqSettleUnit);
                        this.pTwoPointsErrorData = pTwoPointsErrorData;
                        while (pTwoPointsErrorData.Next != null) pTwoPointsErrorData = pTwoPointsErrorData.Next;
                        if (this.pTwoPointsErrorData.Next != null) //非上下两级低水准点
                            if (Math.Abs(pTwoPointsErrorData.ThisData.H) < 99999999 && Math.Abs(this.pTwoPointsErrorData.Next.ThisData.H) < 99999999)
                            {
                                ThisValue = pTwoPointsErrorData.ThisData.H - this.pTwoPointsErrorData.Next.ThisData.H;
                                if (Math.Abs(ThisValue) > Math.Abs(MaxError) || MaxVName == "----")
                                {
                                    MaxVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." + xPart + "["
                                        + m_pFun.FromBytesToString(pPts.ThisData.PointsName1) + "-"
                                        + m_pFun.FromBytesToString(pTwoPoints.ThisData.PointsName1) + "]";
                                    MaxError = ThisValue;
                                }
                                if (Math.Abs(ThisValue) < Math.Abs(MinError))
                                {
                                    MinVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." + xPart + "["
                                        + m_pFun.FromBytesToString(pPts.ThisData.PointsName1) + "-"
                                        + m_pFun.FromBytesToString(pTwoPoints.ThisData.PointsName1) + "]";
                                    MinError = ThisValue;
                                }
                            }
                        this.pTwoPointsErrorData = m_pFun.DeletePointData(this.pTwoPointsErrorData);
                    }
                    perrm_Key = perrm_Key.Next;
                }
            }
            if (MaxVName == "----") MaxError = 0;
            if (MinVName == "----") MinError = 0;
        }
        #endregion 沉降闭合差

        #region 锚杆式土层位移计
        //求一个工程一种类型的建筑物的最大最小沉降
        private void GetProjectsSCWYMaxAndMinVolume(TSTProject PJ)
        {
            // Only child layers with ID 14 are examined. Unlike the settlement version, a
            // top-level building is never scanned as itself.
            double FromValue = 0;
            double ToValue;
            double ThisAverageH;
            int ThisSum;
            int X;
            Building B;
            Building pB;
            string FromName = "----";
            ToValue = 100000;
            string ToName = "----";
            ThisAverageH = 0;
            ThisSum = 0;

            pB = PJ.BNext;
            while (pB != null)
            {
                B = pB.NextLayers;
                while (B != null)
                {
                    if (B.ThisData.BuildingID == 14)
                    {
                        // Overwrites MaxV, MinV, both names and AverageH; X counts the layer's
                        // points that have records.
                        X = GetBuildingsSCWYMaxAndMinVolume(pB, B);
                        if (X != 0)
                        {
                            ThisSum += X;
                            // The building method clears AverageH and never adds to it, so this
                            // sum and the resulting average stay 0.
                            ThisAverageH += AverageH * X;
                            if (Math.Abs(MaxV) > Math.Abs(FromValue) || FromName == "----")
                            {
                                FromName = MaxVName;
                                FromValue = MaxV;
                            }
                            if (Math.Abs(MinV) < Math.Abs(ToValue) || ToName == "----")
                            {
                                ToName = MinVName;
                                ToValue = MinV;
                            }
                        }
                    }
                    B = B.BNext;
                }
                pB = pB.BNext;
            }
            AverageH = ThisSum != 0 ? ThisAverageH / ThisSum : 0;

            MaxVName = FromName;
            MaxV = FromValue;
            MinVName = ToName;
            MinV = ToValue;
            if (MaxVName == "----") MaxV = 0;
            if (MinVName == "----") MinV = 0;
        }

        //求一个建筑物内一种类型测点的最大最小沉降
        private int GetBuildingsSCWYMaxAndMinVolume(Building pB, Building B)
        {
            double ThisValue;
            int ThisSum;
            SettlementPoints pPts;
            PointsData PD;
            PointsData PPD;

            MaxV = 0;
            MaxVName = "----";
            MinV = 100000;
            MinVName = "----";

            AverageH = 0;
            ThisSum = 0;

            // Every point with at least one record is counted below, even if its CX lists give
            // nothing to compare.
            pPts = B.SNext;
            while (pPts != null)
            {
                PD = pPts.PNext;
                if (PD != null)
                {
                    ThisSum++;
                    // PD stays on the first record and PPD moves to the last; with a single record
                    // they are the same node, so every difference is 0.
                    PPD = pPts.PNext;
                    while (PPD.Next != null) PPD = PPD.Next;

                    // The CX lists of the last and first records are walked in step and stop at
                    // the shorter one; each entry is a separate candidate for the extremes.
                    TCXData pCX = PPD.CXNext;
                    TCXData pPCX = PD.CXNext;
                    while (pCX != null && pPCX != null)
                    {
                        // Displacement is last WY minus first WY times the settle-unit factor: 4.5
                        // then 7.0 with factor 1 give 2.5.
                        ThisValue = (pCX.ThisData.WY - pPCX.ThisData.WY) * m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSettleUnit];

                        if (Math.Abs(ThisValue) > Math.Abs(MaxV) || MaxVName == "----")
                        {
                            // Names are always project.parent.layer.point, because only child
                            // layers reach this method.
                            MaxVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "."
                                + m_pFun.FromBytesToString(pB.ThisData.BuildingName) + "."
                                + m_pFun.FromBytesToString(B.ThisData.BuildingName) + "."
                                + m_pFun.FromBytesToString(pPts.ThisData.PointsName1);
                            MaxV = ThisValue;
                        }
                        if (Math.Abs(ThisValue) < Math.Abs(MinV))
                        {
                            MinVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "."
                                + m_pFun.FromBytesToString(pB.ThisData.BuildingName) + "."
                                + m_pFun.FromBytesToString(B.ThisData.BuildingName) + "."
                                + m_pFun.FromBytesToString(pPts.ThisData.PointsName1);
                            MinV = ThisValue;
                        }
                        pCX = pCX.Next;
                        pPCX = pPCX.Next;
                    }
                }

                pPts = pPts.Next;
            }
            if (MaxVName == "----") MaxV = 0;
            if (MinVName == "----") MinV = 0;
            // Point count used as the weight by the project method; 0 makes it skip the layer.
            return ThisSum;
        }
        #endregion
        #region 支承轴力、钢筋应力
        private int GetBuildingsZCZLMaxAndMinVolume(Building pB, Building B, int iKey)
        {
            // ThisValue is set only for iKey 0, 1 or 2 (WY, ThisWY or TotalWY of the chosen
            // entry); for any other iKey every point compares as 0.
            double ThisValue = 0;
            int ThisSum;
            SettlementPoints pPts;
            PointsData PD;
            PointsData PPD;
            TCXData pCX;

            MaxV = 0;
            MaxVName = "----";
            MinV = 100000;
            MinVName = "----";

            AverageH = 0;
            ThisSum = 0;

            pPts = B.SNext;
            while (pPts != null)
            {
                PD = pPts.PNext;
                if (PD != null)
                {
                    // Counted even if the value later fails the range check.
                    ThisSum++;
                    PPD = pPts.PNext;
                    while (PPD.Next != null) PPD = PPD.Next;
                    // From the point's last record, GetAZCZLData picks the entry labelled "平均",
                    // and its fields supply the compared value.
                    pCX = m_pFun.GetAZCZLData("平均", PPD);
                    switch (iKey)
                    {
                        case 0:
                            ThisValue = pCX.ThisData.WY;
                            break;
                        case 1:
                            ThisValue = pCX.ThisData.ThisWY;
                            break;
                        case 2:
                            ThisValue = pCX.ThisData.TotalWY;
                            break;
                    }
                    // Values with magnitude 99999999 or more are skipped, but the point still
                    // counts toward the returned total.
                    if (Math.Abs(ThisValue) < 99999999)
                    {
                        if (Math.Abs(ThisValue) > Math.Abs(MaxV) || MaxVName == "----")
                        {
                            MaxVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "."
                                + m_pFun.FromBytesToString(pB.ThisData.BuildingName) + "."
                                + m_pFun.FromBytesToString(B.ThisData.BuildingName) + "."
                                + m_pFun.FromBytesToString(pPts.ThisData.PointsName1);
                            MaxV = ThisValue;
                        }
                        if (Math.Abs(ThisValue) < Math.Abs(MinV))
                        {
                            MinVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "."
                                + m_pFun.FromBytesToString(pB.ThisData.BuildingName) + "."
                                + m_pFun.FromBytesToString(B.ThisData.BuildingName) + "."
                                + m_pFun.FromBytesToString(pPts.ThisData.PointsName1);
                            MinV = ThisValue;
                        }
                    }
                }

                pPts = pPts.Next;
            }

            if (MaxVName == "----") MaxV = 0;
            if (MinVName == "----") MinV = 0;
            return ThisSum;
        }

        //求一个工程一种类型的建筑物的最大最小沉降
        private void GetProjectsZCZLMaxAndMinVolume(TSTProject PJ, int iKey)
        {
            // Scans only child layers with ID 12 and passes iKey through to choose the compared
            // value. The building method leaves AverageH at 0, so the weighted average is 0 as
            // well.
            double FromValue = 0;
            double ToValue;
            double ThisAverageH;
            int ThisSum;
            int X;
            Building B;
            Building pB;
            string FromName = "----";
            ToValue = 100000;
            string ToName = "----";
            ThisAverageH = 0;
            ThisSum = 0;

            pB = PJ.BNext;
            while (pB != null)
            {
                B = pB.NextLayers;
                while (B != null)
                {
                    if (B.ThisData.BuildingID == 12)
                    {
                        // Overwrites the shared extremes and names, which are folded in at once.
                        X = GetBuildingsZCZLMaxAndMinVolume(pB, B, iKey);
                        if (X != 0)
                        {
                            ThisSum += X;
                            ThisAverageH += AverageH * X;
                            if (Math.Abs(MaxV) > Math.Abs(FromValue) || FromName == "----")
                            {
                                FromName = MaxVName;
                                FromValue = MaxV;
                            }
                            if (Math.Abs(MinV) < Math.Abs(ToValue) || ToName == "----")
                            {
                                ToName = MinVName;
                                ToValue = MinV;
                            }
                        }
                    }
                    B = B.BNext;
                }
                pB = pB.BNext;
            }
            AverageH = ThisSum != 0 ? ThisAverageH / ThisSum : 0;

            MaxVName = FromName;
            MaxV = FromValue;
            MinVName = ToName;
            MinV = ToValue;
            if (MaxVName == "----") MaxV = 0;
            if (MinVName == "----") MinV = 0;
        }
        #endregion
        #region 锚杆式土层位移速率
        //求一个工程一种类型的建筑物的最大最小沉降
        private void GetProjectsSCWYLastTimesMaxAndMinSpeed(TSTProject PJ)
        {
            // Rate counterpart for ID 14 layers, folded like the other rate method. The building
            // method leaves Avs at 0, so ThisAvs stays 0, and Avs itself is not assigned here.
            double FromValue = 0;
            double ToValue;
            double ThisAvs;
            int ThisSum;
            int X;
            Building B;
            Building pB;
            string FromName = "----";
            ToValue = 100000;
            string ToName = "----";
            ThisAvs = 0;
            ThisSum = 0;

            pB = PJ.BNext;
            while (pB != null)
            {
                B = pB.NextLayers;
                while (B != null)
                {
                    if (B.ThisData.BuildingID == 14)
                    {
                        // Overwrites MaxS, MinS and the shared names before they are folded in
                        // below.
                        X = GetBuildingsSCWYLastTimesMaxAndMinSpeed(pB, B);
                        if (X != 0)
                        {
                            ThisSum += X;
                            ThisAvs += Math.Abs(Avs) * X;
                            if (Math.Abs(MaxS) > Math.Abs(FromValue) || FromName == "----")
                            {
                                FromName = MaxVName;
                                FromValue = MaxS;
                            }
                            if (Math.Abs(MinS) < Math.Abs(ToValue) || ToName == "----")
                            {
                                ToName = MinVName;
                                ToValue = MinS;
                            }
                        }
                    }
                    B = B.BNext;
                }
                pB = pB.BNext;
            }

            MaxVName = FromName;
            MaxS = FromValue;
            MinVName = ToName;
            MinS = ToValue;
            if (MaxVName == "----") MaxS = 0;
            if (MinVName == "----") MinS = 0;
        }

        //求一个建筑物内一种类型测点的最近两次最大最小速率
        private int GetBuildingsSCWYLastTimesMaxAndMinSpeed(Building pB, Building B)
        {
            double ThisValue;
            int ThisSum;
            SettlementPoints pPts;
            PointsData PD;
            PointsData PPD;

            // Resets the shared rate results, so earlier values must already have been read.
            MaxS = 0;
            MaxVName = "----";
            MinS = 100000;
            MinVName = "----";

            Avs = 0;
            ThisSum = 0;

            pPts = B.SNext;
            while (pPts != null)
            {
                PD = pPts.PNext;
                if (PD != null)
                {
                    // Counted even if the day check below skips the point.
                    ThisSum++;
                    // PPD walks to the last record while PD trails one behind, so the rate uses
                    // the last two surveys; with a single record PD equals PPD.
                    PPD = PD;
                    while (PPD.Next != null)
                    {
                        PD = PPD;
                        PPD = PPD.Next;
                    }
                    // Surveys less than half a day apart, including a single record compared with
                    // itself, are skipped, which keeps the division below away from zero.
                    if (Math.Abs(PPD.ThisData.iTotalDays - PD.ThisData.iTotalDays) > 0.5)
                    {
                        TCXData pCX = PPD.CXNext;
                        TCXData pPCX = PD.CXNext;
                        while (pCX != null && pPCX != null)
                        {
                            // Rate is the WY difference for each CX entry times the settle-unit
                            // factor, over the day gap: WY 5 then 8 on days 10 and 13 with factor
                            // 1 gives 1 per day.
                            ThisValue = (pCX.ThisData.WY - pPCX.ThisData.WY) * m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSettleUnit];
                            ThisValue /= PPD.ThisData.iTotalDays - PD.ThisData.iTotalDays;

                            if (Math.Abs(ThisValue) > Math.Abs(MaxS) || MaxVName == "----")
                            {
                                MaxVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "."
                                    + m_pFun.FromBytesToString(pB.ThisData.BuildingName) + "."
                                    + m_pFun.FromBytesToString(B.ThisData.BuildingName) + "."
                                    + m_pFun.FromBytesToString(pPts.ThisData.PointsName1);
                                MaxS = ThisValue;
                            }
                            if (Math.Abs(ThisValue) < Math.Abs(MinS))
                            {
                                MinVName = m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "."
                                    + m_pFun.FromBytesToString(pB.ThisData.BuildingName) + "."
                                    + m_pFun.FromBytesToString(B.ThisData.BuildingName) + "."
                                    + m_pFun.FromBytesToString(pPts.ThisData.PointsName1);
                                MinS = ThisValue;
                            }
                            pCX = pCX.Next;
                            pPCX = pPCX.Next;
                        }
                    }
                }

                pPts = pPts.Next;
            }
            // Avs is reset above and never summed in this method, so it stays 0.
            if (ThisSum != 0) Avs /= ThisSum;
            if (MaxVName == "----") MaxS = 0;
            if (MinVName == "----") MinS = 0;
            // Number of points with records; the project method ignores layers that return 0.
            return ThisSum;
        }
        #endregion

        #endregion
    }
}
