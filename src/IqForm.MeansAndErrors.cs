/*
 * Builds building-level statistics for the current query and writes their headings to
 * richTextBox1: averages over a building's points (mean) and differences between paired points
 * (errors). Results go into singly linked statisData chains that start with an empty head node. A
 * single period leaves one chain in Pointsstatis (WhichShow 0); a period range leaves per-building
 * or per-pair chains hung off m_BuildingsPoint (WhichShow 1). The caches pBuildingMeanPointData
 * and pTwoPointsErrorData are created by the range methods before they call the one-period
 * methods. The one-period methods then reuse a cache instead of building and deleting their own,
 * so a cache must be null whenever a one-period method is called alone.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class IqForm : Form
    {
#region 工程数据计算
		/// <summary>
		/// Produces one statisData node for the building mean up to pTimesToTD, linked as
		/// Pointsstatis.Next. The node and its PointsName exist before any early return, so callers
		/// can always splice Pointsstatis.Next even when the period is rejected.
		/// </summary>
		private void CalculateBuildingsMeanInfPointsOneTime(Building B, string cB, string cBL)
		{	
			statisData pThisPointsstatis;
			bool bNewMeanData;
			PointsDataDetail pPointsDetailInf = new PointsDataDetail();

			// Working copies are handed to GetHOfTwoDayFromMean, which may move them to another
			// period. The p-prefixed originals stay unchanged for the comparisons further down.
			TimesSStartTD = pTimesSStartTD.Clone();
			TimesFromTD = pTimesFromTD.Clone();
			TimesToTD = pTimesToTD.Clone();
			TimesDate = B.BuildingTimesDate;

			// Pointsstatis is replaced on every call, so callers that gather several results must
			// read Pointsstatis.Next right after each call.
			Pointsstatis = new statisData();
			Pointsstatis.Next = null;
			pThisPointsstatis = Pointsstatis; 
            pThisPointsstatis.Next = new statisData();
            pThisPointsstatis = pThisPointsstatis.Next;
			pThisPointsstatis.PointsName = cB + "." + cBL + ".平均";

			RequireTimes = pTimesSStartTD.ThisTD.TimesN;

			if ( ShowWarningTestBuilding(B) == false)
				return;

			// bNewMeanData records ownership. The mean data is built and deleted here only when no
			// caller prepared it. When CalculateBuildingsMeanInfPointsFromTo has already filled
			// pBuildingMeanPointData, it is reused and left for that caller to delete.
			bNewMeanData = false;
			if ( pBuildingMeanPointData == null)
			{
				m_pFun.AppendText(richTextBox1, "");
				m_pFun.AppendText(richTextBox1, pThisPointsstatis.PointsName + "值计算：");

				pBuildingMeanPointData = new TSettlementPointData();

				// The negated option passes true (include every point) unless the configuration
				// restricts the mean to checked points.
				pBuildingMeanPointData.Next = m_pFun.GetOneSectionMeanData(B, 1, pTimesSStartTD.ThisTD.TimesN, !m_IqCfg.ThisCfg.bIqBOnlyUseCheckedPoint,
					m_IqCfg.ThisCfg.iIqSettleUnit, m_IqCfg.ThisCfg.cIqPointType, richTextBox1, false); 

				if (pBuildingMeanPointData.Next != null)
				{
					// The first data node's Days field holds the number of inserted mean points.
					// It is saved to m_iInsertMeanPointNums, then set to 0 before the data is used
					// for period lookups below.
					m_iInsertMeanPointNums = pBuildingMeanPointData.Next.ThisData.Days;
                    pBuildingMeanPointData.Next.ThisData.Days = 0;
				}
				bNewMeanData = true;
			}

			// Fills pPointsDetailInf with height, interval and cumulative values, and may change
			// TimesSStartTD and TimesToTD according to the configured handling when a start or end
			// period is missing.
			m_pFun.GetHOfTwoDayFromMean(pBuildingMeanPointData, pPointsDetailInf, TimesDate,
				TimesSStartTD, TimesToTD, m_IqCfg.ThisCfg.iIqNoSStartCase, m_IqCfg.ThisCfg.iIqNoSStartDays,
				false, m_IqCfg.ThisCfg.iIqNoToCase, m_IqCfg.ThisCfg.iIqNoToDays);

			// Dates match when they are within 0.5 of each other in ymdhm. If the start period was
			// moved and still has a nonzero Year, a substitution is reported. A zero Year means no
			// usable start, so the node keeps only its name and the method returns.
			if (m_pFun.TwoDoublesCmp(TimesSStartTD.ThisTD.ymdhm, pTimesSStartTD.ThisTD.ymdhm, 0.5) != 0)
				if (TimesSStartTD.ThisTD.Year != 0)
					ShowWarningChanged("无" + m_pFun.GetABuildingIDName(m_iIqID) + "计算开始期 ", pThisPointsstatis.PointsName, pTimesSStartTD, TimesSStartTD);
				else
				{
					ShowWarningReject("无" + m_pFun.GetABuildingIDName(m_iIqID) + "计算开始期 ", pThisPointsstatis.PointsName, pTimesSStartTD);
					// RequireTimes is reset to the requested period before returning, and data
					// created by this call is deleted so the cache is not left filled.
					RequireTimes = pTimesSStartTD.ThisTD.TimesN;
					if (bNewMeanData)
                        pBuildingMeanPointData = m_pFun.DeletePointData(pBuildingMeanPointData);
					return;
				}

			// The same check as for the start, applied to the end period: a substituted end is
			// reported, and a zero Year rejects the query.
			if (m_pFun.TwoDoublesCmp(TimesToTD.ThisTD.ymdhm, pTimesToTD.ThisTD.ymdhm, 0.5) != 0)
				if (TimesToTD.ThisTD.Year != 0)
					ShowWarningChanged("越界查询 ", pThisPointsstatis.PointsName, pTimesToTD, TimesToTD);
				else
				{
					ShowWarningReject("越界查询 ", pThisPointsstatis.PointsName, pTimesToTD);
					RequireTimes = pTimesToTD.ThisTD.TimesN;
					if (bNewMeanData)
                        pBuildingMeanPointData = m_pFun.DeletePointData(pBuildingMeanPointData);
					return;
				}
			pThisPointsstatis.TimesN = pPointsDetailInf.ThisData.TimesN;
			// Height is converted with the scale factor for the configured height unit. Interval
			// and cumulative values are copied as returned.
			pThisPointsstatis.Height = pPointsDetailInf.ThisData.fHeight*m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqHeightUnit];

			// Magnitudes at or above 9.999999e7 are not copied, so those fields keep their
			// defaults. Interval values are also set only when the end period comes after the
			// start period.
			if (Math.Abs(pPointsDetailInf.ThisData.fThisSubS) < 9.999999e7)
				if (pThisPointsstatis.TimesN > TimesSStartTD.ThisTD.TimesN)
				{
					pThisPointsstatis.Days = pPointsDetailInf.ThisData.ThisDays;
					pThisPointsstatis.TimesV = pPointsDetailInf.ThisData.fThisSubS;
					// Rate per day. For example, TimesV 6 over 30 days gives TimesS 0.2. Zero days
					// leaves TimesS unset instead of dividing by zero.
					if (pPointsDetailInf.ThisData.ThisDays > 0)
						pThisPointsstatis.TimesS = pThisPointsstatis.TimesV/pThisPointsstatis.Days;

				}
			if (Math.Abs(pPointsDetailInf.ThisData.fTotalS) < 9.999999e7)
			{
				pThisPointsstatis.Volue = pPointsDetailInf.ThisData.fTotalS;
				// Cumulative rate, for example Volue 12 over TotalDays 240 gives Speed 0.05. It is
				// skipped when TotalDays is not positive.
				if (pPointsDetailInf.ThisData.TotalDays > 0)
					pThisPointsstatis.Speed = pThisPointsstatis.Volue /pPointsDetailInf.ThisData.TotalDays;
			}

			// Records the periods actually used, for example "(3,7)" for start 3 and end 7, which
			// may differ from the requested ones after substitution.
			pThisPointsstatis.SVFromTo = "(" + TimesSStartTD.ThisTD.TimesN.ToString() + "," + TimesToTD.ThisTD.TimesN.ToString() + ")";

			if (bNewMeanData)
                pBuildingMeanPointData = m_pFun.DeletePointData(pBuildingMeanPointData);
		}


		/// <summary>
		/// Runs the one-period mean once for each period from pTimesFromTD up to the saved
		/// pTimesToTD. Each resulting node goes onto a chain kept under Pointsstatis_Last, and the
		/// shared mean data is built once for all of them.
		/// </summary>
		private void CalculateBuildingsMeanInfPointsFromTo(Building B, string cB, string cBL)
		{
			statisData Pointsstatis_Last;
			statisData pThisPointsstatis;
			TTimesDate pTimesToTDLast;
			TTimesDate ptrTemp;

			// pTimesToTD is overwritten by the loop and must be restored at the end, so the value
			// the caller set is kept here.
			pTimesToTDLast = pTimesToTD;

			Pointsstatis = new statisData();
			Pointsstatis.Next = null;
			pThisPointsstatis = Pointsstatis;
			Pointsstatis_Last = Pointsstatis;

			RequireTimes = pTimesSStartTD.ThisTD.TimesN;

			if (ShowWarningTestBuilding(B) == false)
				return;

			m_pFun.AppendText(richTextBox1, "");
			m_pFun.AppendText(richTextBox1, cB + "." + cBL + ".平均值计算：");

			// Filling the cache before the loop makes every inner call see a non-null
			// pBuildingMeanPointData, so the inner calls neither rebuild nor delete it.
			pBuildingMeanPointData = new TSettlementPointData();
			pBuildingMeanPointData.Next = m_pFun.GetOneSectionMeanData(B, 1, pTimesSStartTD.ThisTD.TimesN, !m_IqCfg.ThisCfg.bIqBOnlyUseCheckedPoint,
				m_IqCfg.ThisCfg.iIqSettleUnit, m_IqCfg.ThisCfg.cIqPointType, richTextBox1, false);

			if (pBuildingMeanPointData.Next != null)
			{
				m_iInsertMeanPointNums = pBuildingMeanPointData.Next.ThisData.Days;
                pBuildingMeanPointData.Next.ThisData.Days = 0;
			}

			ptrTemp = pTimesFromTD;
			// The walk stops at the saved end period. If that period is not reached by following
			// Next, the walk runs to the end of the period list.
			while (ptrTemp != null)
			{
				pTimesToTD = ptrTemp;
				this.CalculateBuildingsMeanInfPointsOneTime(B, cB, cBL);

				// At this point Pointsstatis is the temporary head from the inner call, and its
				// Next is the new node. That node is appended to the chain started at
				// Pointsstatis_Last.
				pThisPointsstatis.Next = Pointsstatis.Next;
				pThisPointsstatis = pThisPointsstatis.Next;

				if (ptrTemp == pTimesToTDLast)
					break;

				ptrTemp = ptrTemp.Next;
			}

			// Puts the collected chain back into Pointsstatis and restores the caller's end
			// period.
			Pointsstatis = Pointsstatis_Last;
			pTimesToTD = pTimesToTDLast;

            // The range method owns the cache, so it deletes the cache here and leaves it empty
            // for later one-period calls.
            pBuildingMeanPointData = this.m_pFun.DeletePointData(pBuildingMeanPointData);
		}


		/// <summary>
		/// Runs the single-period or range mean calculation, depending on whether the from and to
		/// periods have the same TimesN. It then writes the result headings and shows the details.
		/// WhichShow is set to 0 in both cases.
		/// </summary>
		private void DisplayBuildingsPointsIMeanformation(Building B, string cB, string cBL)
		{
            this.SetMenuItemForBuildingsMeanPointIQ(" ");
			this.WhichShow = 0;
			if (pTimesFromTD.ThisTD.TimesN == pTimesToTD.ThisTD.TimesN)
				CalculateBuildingsMeanInfPointsOneTime(B, cB, cBL);
			else
				CalculateBuildingsMeanInfPointsFromTo(B, cB, cBL);

			m_pFun.AppendText(richTextBox1, "");

            // The two base-point building names get a heading that uses the building's own name.
            // Any other building gets the generic heading based on the ID name.
            if (m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName) == "工作基点" ||
                m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName) == "基点高差")
			    m_pFun.AppendText(richTextBox1, m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName) + "均值查询结果:");
			else
				m_pFun.AppendText(richTextBox1, "建筑物" + m_pFun.GetABuildingIDName(m_iIqID) + "点平均值查询结果:");

			m_pFun.AppendText(richTextBox1, ThisTateString);
			InquireString = "点名:" + m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." +
				cB + "." + cBL;
			m_pFun.AppendText(richTextBox1, InquireString);
			// The coordinate displacement direction line is written only for buildings with ID 11
			// whose point type is 1.
			if (B.ThisData.BuildingID == 11)
				if (m_pFun.GetBuildingsPointType(B) == 1)
				{
					m_cxyName = "坐标位移方向选择: " + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, 1);
					m_pFun.AppendText(richTextBox1, m_cxyName);
				}
			WriteIqRange();
			ShowPointsDetailIformation();
		}



		/// <summary>
		/// Computes one mean node for each matching building or layer across the project and chains
		/// the nodes under a new head. At the end, that head becomes Pointsstatis.
		/// </summary>
		private void CalculateProjectBuildingMeanPointsOneTime(TSTProject PJ)
		{
			Building pThisBuilding;
			Building pThisBuildingLayer;
			statisData pThisStatisHead = new statisData();
			pThisStatisHead.Next = null;
			statisData pStatistem = pThisStatisHead;
			
			//First ------------------------
			pThisBuilding = PJ.BNext;
			while (pThisBuilding != null)
			{
                // When m_iIqID is 13, a top-level building with ID 0 is computed as a whole with
                // the layer label "沉降", and its layers are not visited.
                if ((pThisBuilding.ThisData.BuildingID == 0) && (m_iIqID == 13))
				{
					this.CalculateBuildingsMeanInfPointsOneTime(pThisBuilding,
						m_pFun.FromBytesToString(pThisBuilding.ThisData.BuildingName), "沉降");
					pStatistem.Next = this.Pointsstatis.Next;
					pStatistem = pStatistem.Next;
				}
				else 
				{
					pThisBuildingLayer = pThisBuilding.NextLayers;
					while (pThisBuildingLayer != null)
					{
						// A layer matches when its ID equals m_iIqID, or when m_iIqID is 10 and
						// the layer's point type is 1.
						if ((pThisBuildingLayer.ThisData.BuildingID == m_iIqID)
							|| (m_iIqID == 10 && this.m_pFun.GetBuildingsPointType(pThisBuildingLayer) == 1))
						{
							this.CalculateBuildingsMeanInfPointsOneTime(pThisBuildingLayer,
								m_pFun.FromBytesToString(pThisBuilding.ThisData.BuildingName),
								m_pFun.FromBytesToString(pThisBuildingLayer.ThisData.BuildingName));
							// Each inner call replaces Pointsstatis, so its single node is taken
							// and linked before the next layer is processed.
							pStatistem.Next = this.Pointsstatis.Next;
							pStatistem = pStatistem.Next;
						}
						pThisBuildingLayer = pThisBuildingLayer.BNext;
					}
				}
				pThisBuilding = pThisBuilding.BNext;
			}
			Pointsstatis = pThisStatisHead;
		}


		/// <summary>
		/// Runs the range mean for each matching building or layer. Each returned per-period chain
		/// is attached as APoint of a new BuildingsPoint node, giving a list of lists rooted at
		/// m_BuildingsPoint.
		/// </summary>
		private void CalculateProjectBuildingMeanFromTo(TSTProject PJ)
		{
			Building pThisBuilding;
			Building pThisBuildingLayer;

			m_BuildingsPoint = new BuildingsPoint();
			m_BuildingsPoint.Next = null;
			m_BuildingsPoint.APoint = null;
			BuildingsPoint pStaItem = m_BuildingsPoint;

			//First ------------------------
			pThisBuilding = PJ.BNext;
			while (pThisBuilding != null)
			{
                if ((pThisBuilding.ThisData.BuildingID == 0) && (m_iIqID == 13))
				{
					this.CalculateBuildingsMeanInfPointsFromTo(pThisBuilding,
                        m_pFun.FromBytesToString(pThisBuilding.ThisData.BuildingName), "沉降");
					pStaItem.Next = new BuildingsPoint();
					pStaItem = pStaItem.Next;
					pStaItem.Next = null;
					// APoint points at the first period node of that building's chain, skipping
					// the head from the inner call.
					pStaItem.APoint = this.Pointsstatis.Next;
				}
				else
				{
					pThisBuildingLayer = pThisBuilding.NextLayers;
					while (pThisBuildingLayer != null)
					{
						if ((pThisBuildingLayer.ThisData.BuildingID == m_iIqID)
							|| (m_iIqID == 10 && this.m_pFun.GetBuildingsPointType(pThisBuildingLayer) == 1))
						{
							this.CalculateBuildingsMeanInfPointsFromTo(pThisBuildingLayer,
                                m_pFun.FromBytesToString(pThisBuilding.ThisData.BuildingName),
                                m_pFun.FromBytesToString(pThisBuildingLayer.ThisData.BuildingName));
							pStaItem.Next = new BuildingsPoint();
							pStaItem = pStaItem.Next;
							pStaItem.Next = null;
							pStaItem.APoint = this.Pointsstatis.Next;
						}
						pThisBuildingLayer = pThisBuildingLayer.BNext;
					}
				}
				pThisBuilding = pThisBuilding.BNext;
			}
			// Results of a project range query live only in m_BuildingsPoint, so Pointsstatis is
			// cleared.
			Pointsstatis = null;
		}


		/// <summary>
		/// When the from and to periods have equal TimesN, runs the project-wide single-period mean
		/// and shows Pointsstatis (WhichShow 0). Otherwise runs the range version, shows
		/// m_BuildingsPoint (WhichShow 1) and suffixes the sort menu captions with "(主查询)".
		/// </summary>
		private void DisplayProjectsBuildingsPointsIMeanIformation(TSTProject PJ)
		{
			if (pTimesFromTD.ThisTD.TimesN == pTimesToTD.ThisTD.TimesN)
			{
				this.SetMenuItemForBuildingsMeanPointIQ(" ");

				this.CalculateProjectBuildingMeanPointsOneTime(PJ);

				this.WhichShow = 0;
				m_pFun.AppendText(richTextBox1, "");
				m_pFun.AppendText(richTextBox1, "工程建筑物" + m_pFun.GetABuildingIDName(m_iIqID) + "平均值查询结果:");
				m_pFun.AppendText(richTextBox1, ThisTateString);
				InquireString = "名称:" + m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName);
				m_pFun.AppendText(richTextBox1, InquireString);
				if (m_iIqID == 10)
				{
					m_cxyName = "坐标位移方向选择:" + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, 1);
					m_pFun.AppendText(richTextBox1, m_cxyName);
				}
				m_pFun.AppendText(richTextBox1, "");
				WriteIqRange();
				m_pFun.AppendText(richTextBox1, "");
				ShowPointsDetailIformation();
			}
			else
			{
				SetMenuItemForBuildingsMeanPointIQ("(主查询)");

				this.CalculateProjectBuildingMeanFromTo(PJ);

				this.WhichShow = 1;
				m_pFun.AppendText(richTextBox1, "");
				m_pFun.AppendText(richTextBox1, "工程建筑物" + m_pFun.GetABuildingIDName(m_iIqID) + "平均值查询结果:");
				m_pFun.AppendText(richTextBox1, ThisTateString);
				InquireString = "名称:" + m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName);
				m_pFun.AppendText(richTextBox1, InquireString);
				if (m_iIqID == 10)
				{
					m_cxyName = "坐标位移方向选择: " + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, 1);
					m_pFun.AppendText(richTextBox1, m_cxyName);
				}
				WriteIqRange();
				ShowBuildingsPointsDetailIformationFromTo();
			}
		}

		/// <summary>
		/// Sets the sort menu captions and the IqItem column titles for the query type, enables
		/// each item from the configuration, and checks the item selected by ShowState.
		/// IqCurrentBuilding with ID 4 overrides m_iIqID. IDs 4, 12, 14, 15 and 16 change no
		/// captions or titles.
		/// </summary>
		private void SetMenuItemForBuildingsErrorsIQ(string cItem)
		{
			int iThisBuildingID;

			iThisBuildingID = m_iIqID;
			if (IqCurrentBuilding != null)
				if (IqCurrentBuilding.ThisData.BuildingID == 4)
					iThisBuildingID = 4;

			switch (iThisBuildingID)
			{
			case 4:
				break;
			case 10:							//水平位移观测
				iHeight.Text = "按" + comboBox9.Text + "位移差递减排序" + cItem;
				TimeV1.Text = "按本期" + comboBox9.Text + "位移差递减排序" + cItem;
				AllV1.Text = "按累计" + comboBox9.Text + "位移差递减排序" + cItem;

                // In this case only columns 0, 1 and 3 get titles. Column 0 uses the height unit,
                // and columns 1 and 3 use the settlement unit. The slope columns 2 and 4 are
                // titled only for ID 13.
                this.IqItem[0] = comboBox9.Text + "位移差(" +
                                    m_pFun.charUnit[this.m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                this.IqItem[1] = "本期" + comboBox9.Text + "位移差(" +
                                    m_pFun.charUnit[this.m_IqCfg.ThisCfg.iIqSettleUnit] + ")(" +
                                    m_pFun.charTimesUnit[iTimesUnit] + ")";
                this.IqItem[3] = "累计" + comboBox9.Text + "位移差(" +
                                    m_pFun.charUnit[this.m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
				break;
			case 11:
				iHeight.Text = "按水平位移值差递减排序" + cItem;
				TimeV1.Text = "按本期水平位移差递减排序" + cItem;
				AllV1.Text = "按累计水平位移差递减排序" + cItem;

                this.IqItem[0] = "水平位移值差(" + 
                                    m_pFun.charUnit[this.m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                this.IqItem[1] = "本期水平位移差(" +
                                    m_pFun.charUnit[this.m_IqCfg.ThisCfg.iIqSettleUnit] + ")(" +
                                    m_pFun.charTimesUnit[iTimesUnit] + ")";
                this.IqItem[3] = "累计水平位移差(" +
                                    m_pFun.charUnit[this.m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
				break;
			case 12:
				break;
			case 13:						//位移与变形
				iHeight.Text = "按高差递减排序" + cItem;
				TimeV1.Text = "按本期沉降差递减排序" + cItem;
				TimeS1.Text = "按本期斜率递减排序" + cItem;
				AllV1.Text = "按累计沉降差递减排序" + cItem;
				AllS1.Text = "按累计斜率递减排序" + cItem;

                this.IqItem[0] = "高 差(" + 
                                    m_pFun.charUnit[this.m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                this.IqItem[1] = "本期沉降差(" +
                                    m_pFun.charUnit[this.m_IqCfg.ThisCfg.iIqSettleUnit] + ")(" +
                                    m_pFun.charTimesUnit[iTimesUnit] + ")";
                this.IqItem[2] = "本期斜率(" + this.cTitlUnit + ")(" +
                                    m_pFun.charTimesUnit[iTimesUnit] + ")";
                this.IqItem[3] = "累计沉降差(" +
                                    m_pFun.charUnit[this.m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                this.IqItem[4] = "累计斜率(" + this.cTitlUnit + ")";
				break;
			case 14:
				break;
			case 15:
				break;
			case 16:
				break;
			}
            iHeight.Enabled = this.m_IqCfg.ThisCfg.bIqBEHeignt;
            TimeV1.Enabled = this.m_IqCfg.ThisCfg.bIqBETVolue;
            TimeS1.Enabled = this.m_IqCfg.ThisCfg.bIqBTGradient;
            AllV1.Enabled = this.m_IqCfg.ThisCfg.bIqBEAVolue;
            AllS1.Enabled = this.m_IqCfg.ThisCfg.bIqBEAGradient;

			iHeight.Checked = false;
			TimeV1.Checked = false;
			TimeS1.Checked = false;
			AllV1.Checked = false;
			AllS1.Checked = false;

            // ShowItemKey copies the enabled state of the five items in index order 0 to 4, the
            // same order as the IqItem columns and ShowState values.
            ShowItemKey[0] = iHeight.Enabled;
            ShowItemKey[1] = TimeV1.Enabled;
            ShowItemKey[2] = TimeS1.Enabled;
            ShowItemKey[3] = AllV1.Enabled;
            ShowItemKey[4] = AllS1.Enabled;

            switch (ShowState)
            {
                case 0: iHeight.Checked = true; break;
                case 1: TimeV1.Checked = true; break;
                case 2: TimeS1.Checked = true; break;
                case 3: AllV1.Checked = true; break;
                case 4: AllS1.Checked = true; break;
                // An out-of-range ShowState falls back in the order AllV1, TimeS1, AllS1, TimeV1,
                // iHeight. For example, with AllV1 disabled and TimeS1 enabled, TimeS1 is checked
                // and ShowState becomes 2. If nothing is enabled, ShowState keeps its old value.
                default:
                    if (AllV1.Enabled == true)
                    {
                        AllV1.Checked = true;
                        ShowState = 3;
                    }
                    else if (TimeS1.Enabled == true)
                    {
                        TimeS1.Checked = true;
                        ShowState = 2;
                    }
                    else if (AllS1.Enabled == true)
                    {
                        AllS1.Checked = true;
                        ShowState = 4;
                    }
                    else if (TimeV1.Enabled == true)
                    {
                        TimeV1.Checked = true;
                        ShowState = 1;
                    }
                    else if (iHeight.Enabled == true)
                    {
                        iHeight.Checked = true;
                        ShowState = 0;
                    }
                    break;
            }
		}

		/// <summary>
		/// Produces one statisData node for the difference between points P1 and P2 up to
		/// pTimesToTD. fDs is their horizontal distance, and the slopes are derived from it. If
		/// either point has no data, a warning is shown and the node keeps only its name.
		/// </summary>
		private void CalculateBuildingsOnePairErrorsOneTime(SettlementPoints P1, SettlementPoints P2,					
			Building B, double fDs, string cB, string cBL)
		{
			statisData pThisPointsstatis;
			bool bNewMeanData;
			PointsDataDetail pPointsDetailInf = new PointsDataDetail();

			TimesSStartTD = pTimesSStartTD.Clone();
			TimesFromTD = pTimesFromTD.Clone();
			TimesToTD = pTimesToTD.Clone();
			TimesDate = B.BuildingTimesDate;

			Pointsstatis = new statisData();
			Pointsstatis.Next = null;
			pThisPointsstatis = Pointsstatis; 
			pThisPointsstatis.Next = new statisData();
			pThisPointsstatis = pThisPointsstatis.Next;
			pThisPointsstatis.PointsName = cB + "." + cBL + "[" + 
				m_pFun.FromBytesToString(P1.ThisData.PointsName1) + "]～[" +
				m_pFun.FromBytesToString(P2.ThisData.PointsName1) + "]";

			RequireTimes = pTimesSStartTD.ThisTD.TimesN;
			if (ShowWarningTestBuilding(B) == false)
				return;

			if (P1.PNext == null)
				ShowWarningNoData(m_pFun.FromBytesToString(P1.ThisData.PointsName1), " 无" + m_pFun.GetABuildingIDName(m_iIqID) + "数据.");
			else if (P2.PNext == null)
				ShowWarningNoData(m_pFun.FromBytesToString(P2.ThisData.PointsName1), " 无" + m_pFun.GetABuildingIDName(m_iIqID) + "数据.");
			else
			{
				bNewMeanData = false;
				// Same ownership rule as the mean calculation. The pair data is built and deleted
				// here only when CalculateBuildingsOnePairErrorsFromTo has not already cached it.
				if (pTwoPointsErrorData == null)
				{
					pTwoPointsErrorData = m_pFun.GetOnePairErrorsPointData(P1, P2, B, m_IqCfg.ThisCfg.iIqSettleUnit);		//SubSettUnit
					bNewMeanData = true;
				}

				m_pFun.GetHOfTwoDayFromMean(pTwoPointsErrorData, pPointsDetailInf, TimesDate,
					TimesSStartTD, TimesToTD, m_IqCfg.ThisCfg.iIqNoSStartCase, m_IqCfg.ThisCfg.iIqNoSStartDays,
					false, m_IqCfg.ThisCfg.iIqNoToCase, m_IqCfg.ThisCfg.iIqNoToDays);

				// The start and end checks work as in the mean calculation: substitution with a
				// nonzero Year is reported, a zero Year rejects the query, and data created here
				// is deleted before returning.
				if (m_pFun.TwoDoublesCmp(TimesSStartTD.ThisTD.ymdhm, pTimesSStartTD.ThisTD.ymdhm, 0.5) != 0)
					if (TimesSStartTD.ThisTD.Year != 0)
						ShowWarningChanged("无" + m_pFun.GetABuildingIDName(m_iIqID) + "计算开始期 ", pThisPointsstatis.PointsName, pTimesSStartTD, TimesSStartTD);
					else
					{
						ShowWarningReject("无" + m_pFun.GetABuildingIDName(m_iIqID) + "计算开始期 ", pThisPointsstatis.PointsName, pTimesSStartTD);
						RequireTimes = pTimesSStartTD.ThisTD.TimesN;
						if (bNewMeanData)
							pTwoPointsErrorData = m_pFun.DeletePointData(pTwoPointsErrorData);
						return;
					}

				if (m_pFun.TwoDoublesCmp(TimesToTD.ThisTD.ymdhm, pTimesToTD.ThisTD.ymdhm, 0.5) != 0)
					if (TimesToTD.ThisTD.Year != 0)
						ShowWarningChanged("越界查询 ", pThisPointsstatis.PointsName, pTimesToTD, TimesToTD);
					else
					{
						ShowWarningReject("越界查询 ", pThisPointsstatis.PointsName, pTimesToTD);
						RequireTimes = pTimesToTD.ThisTD.TimesN;
						if (bNewMeanData)
							pTwoPointsErrorData = m_pFun.DeletePointData(pTwoPointsErrorData);
						return;
					}

				pThisPointsstatis.TimesN = pPointsDetailInf.ThisData.TimesN;
				pThisPointsstatis.Height = pPointsDetailInf.ThisData.fHeight*m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqHeightUnit];
				// Unlike the mean calculation, the interval values are copied without checking
				// that the end period comes after the start period.
				if (Math.Abs(pPointsDetailInf.ThisData.fThisSubS) < 9.999999e7)
				{
					pThisPointsstatis.Days = pPointsDetailInf.ThisData.ThisDays;
					pThisPointsstatis.TimesV = pPointsDetailInf.ThisData.fThisSubS;
					// Slope is the difference divided by the unit factor, per 1000 of distance.
					// For example, TimesV 2 with factor 1 and fDs 20 gives 1000*2/1/20 = 100.
					// Points closer than 0.0001 get no slope.
					if (fDs > 0.0001)
						pThisPointsstatis.TimesS = 1000*pThisPointsstatis.TimesV/
							m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSettleUnit]/fDs;
				}
				if (Math.Abs(pPointsDetailInf.ThisData.fTotalS) < 9.999999e7)
					pThisPointsstatis.Volue = pPointsDetailInf.ThisData.fTotalS;
				// The cumulative slope uses the same formula with Volue and the same distance
				// guard.
				if (fDs > 0.0001)
					pThisPointsstatis.Speed = 1000*pThisPointsstatis.Volue/
						m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSettleUnit]/fDs;

				// Adds the pair distance to the period label, formatted with the configured
				// distance unit and number of decimals, for example "(3,7,L=20.00m)" if that unit
				// label is "m".
				pThisPointsstatis.SVFromTo = "(" + TimesSStartTD.ThisTD.TimesN.ToString() + "," +
					TimesToTD.ThisTD.TimesN.ToString() + 
					",L=" + m_pFun.MyFloatToStr00(fDs, m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSDUnit], m_IqCfg.ThisCfg.iIqSDDot) + 
					m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSDUnit] + ")";
				// The head node also gets the pair name, so the head returned in Pointsstatis
				// carries the name as well.
				Pointsstatis.PointsName = pThisPointsstatis.PointsName;

				if (bNewMeanData)
					pTwoPointsErrorData = m_pFun.DeletePointData(pTwoPointsErrorData);
			}
		}

		private void CalculateBuildingsOnePairErrorsFromTo(SettlementPoints P1, SettlementPoints P2,					
			Building B, string cB, string cBL)
		{
			statisData Pointsstatis_Last;
			statisData pThisPointsstatis;
			TTimesDate pTimesToTDLast;
			TTimesDate pThisTD;

			pTimesToTDLast = pTimesToTD;

			Pointsstatis = new statisData();
			Pointsstatis.Next = null;
			pThisPointsstatis = Pointsstatis;
			Pointsstatis_Last = Pointsstatis;

			// Horizontal distance from x and y only. For example, (0,0) and (3,4) give 5. It is
			// computed once for all periods.
			double fDs = Math.Sqrt((P1.ThisData.x - P2.ThisData.x)*
				(P1.ThisData.x - P2.ThisData.x) +
				(P1.ThisData.y - P2.ThisData.y)*
				(P1.ThisData.y - P2.ThisData.y));

			// The pair data is cached before the loop, so each inner one-period call reuses it and
			// only this method deletes it.
			pTwoPointsErrorData = m_pFun.GetOnePairErrorsPointData(P1, P2, B, m_IqCfg.ThisCfg.iIqSettleUnit);		//SubSettUnit

			pThisTD = pTimesFromTD;     
			while (pThisTD != null)
			{
				pTimesToTD = pThisTD;
				// Each call replaces Pointsstatis with a new head. Its Next is appended to the
				// chain kept under Pointsstatis_Last, and the loop stops at the saved end period.
				this.CalculateBuildingsOnePairErrorsOneTime(P1, P2, B, fDs, cB, cBL);

				pThisPointsstatis.Next = Pointsstatis.Next;
				pThisPointsstatis = pThisPointsstatis.Next;

				if (pThisTD == pTimesToTDLast)
					break;

				pThisTD = pThisTD.Next;
			}

			Pointsstatis = Pointsstatis_Last;
			pTimesToTD = pTimesToTDLast;

			pTwoPointsErrorData = m_pFun.DeletePointData(pTwoPointsErrorData);
		}

		/// <summary>
		/// Computes one difference node for each point pair of the building at a single period and
		/// chains them under Pointsstatis. The pair list is fetched here and deleted after use.
		/// </summary>
		private void CalculateBuildingsErrorsInfPointsOneTime(Building B, string cB, string cBL)
		{
			TErrorsPairs pArrosPairHead;
			TimesSStartTD = pTimesSStartTD.Clone();
			TimesFromTD = pTimesFromTD.Clone();
			TimesToTD = pTimesToTD.Clone();
			Pointsstatis = new statisData();
			Pointsstatis.Next = null;
			statisData pStatistem = Pointsstatis;
			statisData pStatisHead = Pointsstatis;

			RequireTimes = pTimesSStartTD.ThisTD.TimesN;

			if (ShowWarningTestBuilding(B) == false)
				return;

			// The last argument limits the list to pairs that were entered, when the configuration
			// asks for that.
			ErrorsPairs = m_pFun.GetOneBuildingsErrorPairs(B, ErrorsPairs, true,
				m_IqCfg.ThisCfg.bIqBOnlyInquaryInputedPointPair);

			pArrosPairHead = ErrorsPairs.Next;
			while (pArrosPairHead != null)
			{
				// The distance is computed from each pair's x and y before the one-period call,
				// which expects it as fDs.
				double fDs = Math.Sqrt((pArrosPairHead.P1.ThisData.x - pArrosPairHead.P2.ThisData.x)*
					(pArrosPairHead.P1.ThisData.x - pArrosPairHead.P2.ThisData.x) +
					(pArrosPairHead.P1.ThisData.y - pArrosPairHead.P2.ThisData.y)*
					(pArrosPairHead.P1.ThisData.y - pArrosPairHead.P2.ThisData.y));
				
				this.CalculateBuildingsOnePairErrorsOneTime(pArrosPairHead.P1, pArrosPairHead.P2,
					B, fDs, cB, cBL);

				// The one-period call replaces Pointsstatis, so its node is linked to pStatistem
				// right away, and Pointsstatis is reset to pStatisHead after the loop.
				pStatistem.Next = Pointsstatis.Next;
				pStatistem = pStatistem.Next;
				pArrosPairHead = pArrosPairHead.Next;
			}
			Pointsstatis = pStatisHead;
			ErrorsPairs = m_pFun.DeleteErrorsPairs(ErrorsPairs);
		}

		/// <summary>
		/// For each point pair, runs the range difference and hangs the resulting per-period chain
		/// as APoint of a node in m_BuildingsPoint. Afterwards Pointsstatis is cleared and the pair
		/// list is deleted.
		/// </summary>
		private void CalculateBuildingsErrorsInfPointsFromTo(Building B, string cB, string cBL)
		{
			TErrorsPairs pArrosPairHead;
			BuildingsPoint pBuildingsPointTem;

			TimesSStartTD = pTimesSStartTD.Clone();
			TimesFromTD = pTimesFromTD.Clone();
			TimesToTD = pTimesToTD.Clone();
			m_BuildingsPoint = new BuildingsPoint();
			m_BuildingsPoint.Next = null;
			m_BuildingsPoint.APoint = null;
			pBuildingsPointTem = m_BuildingsPoint;

			RequireTimes = pTimesSStartTD.ThisTD.TimesN;
			if (ShowWarningTestBuilding(B) == false)
				return;

			ErrorsPairs = m_pFun.GetOneBuildingsErrorPairs(B, ErrorsPairs, true,
				m_IqCfg.ThisCfg.bIqBOnlyInquaryInputedPointPair);
			pArrosPairHead = ErrorsPairs.Next;
			while (pArrosPairHead != null)
			{
				this.CalculateBuildingsOnePairErrorsFromTo(pArrosPairHead.P1, pArrosPairHead.P2,
					B, cB, cBL);

				pBuildingsPointTem.Next = new BuildingsPoint();
				pBuildingsPointTem = pBuildingsPointTem.Next;
				pBuildingsPointTem.Next = null;
				// CalculateBuildingsOnePairErrorsFromTo has restored Pointsstatis to its collected
				// head, so Next is the pair's first period node.
				pBuildingsPointTem.APoint = Pointsstatis.Next;
				pArrosPairHead = pArrosPairHead.Next;
			}
			Pointsstatis = null;
			ErrorsPairs = m_pFun.DeleteErrorsPairs(ErrorsPairs);
		}

		/// <summary>
		/// Chooses the single-period or range difference calculation by comparing the TimesN of the
		/// from and to periods. It sets WhichShow and the menu suffix to match, writes the same
		/// headings as the mean display, and calls the detail view for that mode.
		/// </summary>
		private void DisplayBuildingsPointsErrorIformation(Building B, string cB, string cBL)
		{
			if (pTimesFromTD.ThisTD.TimesN == pTimesToTD.ThisTD.TimesN)
			{
				this.SetMenuItemForBuildingsErrorsIQ(" ");

				this.CalculateBuildingsErrorsInfPointsOneTime(B, cB, cBL);

				this.WhichShow = 0;
				m_pFun.AppendText(richTextBox1, "");
				if (m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName) == "工作基点" ||
                    m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName) == "基点高差")
					m_pFun.AppendText(richTextBox1, m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName) + "差项目查询结果:");
				else
					m_pFun.AppendText(richTextBox1, "建筑物" + m_pFun.GetABuildingIDName(m_iIqID) + "点差项目查询结果:");

				m_pFun.AppendText(richTextBox1, ThisTateString);
				InquireString = "名称:" + m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." +
					cB + "." + cBL;
				m_pFun.AppendText(richTextBox1, InquireString);
				if (B.ThisData.BuildingID == 11)
					if (m_pFun.GetBuildingsPointType(B) == 1)
					{
						m_cxyName = "坐标位移方向选择:" + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, 1);
						m_pFun.AppendText(richTextBox1, m_cxyName);
					}
				m_pFun.AppendText(richTextBox1, "");
				WriteIqRange();
				m_pFun.AppendText(richTextBox1, "");
				ShowPointsDetailIformation();
			}
			else
			{
				this.SetMenuItemForBuildingsErrorsIQ("(主查询)");

				this.CalculateBuildingsErrorsInfPointsFromTo(B, cB, cBL);

				this.WhichShow = 1;
				m_pFun.AppendText(richTextBox1, "");
                if (m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName) == "工作基点" ||
                    m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName) == "基点高差")
                    m_pFun.AppendText(richTextBox1, m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName) + "差项目查询结果:");
				else
					m_pFun.AppendText(richTextBox1, "建筑物" + m_pFun.GetABuildingIDName(m_iIqID) + "点差项目查询结果:");

				m_pFun.AppendText(richTextBox1, ThisTateString);
				InquireString = "名称:" + m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." +
					cB + "." + cBL;
				m_pFun.AppendText(richTextBox1, InquireString);
				if (B.ThisData.BuildingID == 11)
					if (m_pFun.GetBuildingsPointType(B) == 1)
					{
						m_cxyName = "坐标位移方向选择: " + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, 1);
						m_pFun.AppendText(richTextBox1, m_cxyName);
					}
				WriteIqRange();
				ShowBuildingsPointsDetailIformationFromTo();
			}
		}
#endregion
    }
}
