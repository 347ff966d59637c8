/*
 * Builds the result grid for a settlement query over one building or a whole project, either for a
 * single observation time or for a from-to range. The Calculate methods walk buildings and their
 * settlement points and call the per-point calculators, which leave results in Pointsstatis. Those
 * results are linked either into one flat statisData chain (single time) or into the
 * m_BuildingsPoint list, which has one node per point (range). For a range,
 * ShowBuildingsPointsDetailIformationFromTo first reduces each point's records to one summary
 * through GetBuildingsPointMaxData, then emits rows in descending order through repeated calls to
 * GetBuildingsPointMaxDataOrder. ShowState picks the compared quantity throughout (0 Height, 1
 * TimesV, 2 TimesS, 3 Volue, 4 Speed), matching the menu items and IqItem headers set by
 * SetMenuItemForBuildingsMeanPointIQ.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;

namespace Settlement10x
{
    public partial class IqForm : Form
    {
        /// <summary>
        /// Fills IQ_Table with one row per point in m_BuildingsPoint, whose first node is an empty
        /// head, so one of the FromTo Calculate methods must have run first. With ShowState 0..4
        /// each point is first summarised and rows are then emitted sorted by that quantity. With a
        /// negative ShowState rows follow list order unchanged.
        /// </summary>
        private void ShowBuildingsPointsDetailIformationFromTo()
        {
            int Order, i;
            DataRow myRow;
            statisData tempSD;
            BuildingsPoint	tempBP;

            // Nothing has been calculated yet, so the grid is left untouched.
            if (m_BuildingsPoint == null) return;

            // Clearing first makes each call replace the rows rather than append to them.
            this.IQDataSet.Tables["IQ_Table"].Clear();
            SetStringGrid1Cells00(null);

			this.IQ_GridView.Columns[0].HeaderText = this.InquireString;

            // Columns 1..5 map to IqItem[0..4] and ShowItemKey[0..4], the same index ShowState
            // uses, so the tinted column below is the sort column.
            for ( i = 1 ; i < 6 ; i++ )
            {
                this.IQ_GridView.Columns[i].HeaderText = this.IqItem[i-1];
                this.IQ_GridView.Columns[i].Visible = this.ShowItemKey[i-1];
				this.IQ_GridView.Columns[i].DefaultCellStyle.BackColor = Color.White;
		    }
			this.IQ_GridView.Columns[0].DefaultCellStyle.BackColor = Color.White;
			// ShowState 3, for example, tints column 4, whose header is IqItem[3].
			this.IQ_GridView.Columns[ShowState+1].DefaultCellStyle.BackColor = Color.Goldenrod;

            									// 统计各监测点变化值
			tempBP =	this.m_BuildingsPoint.Next;
			// First pass: GetBuildingsPointMaxData leaves the chosen record in CommonSD, and its
			// fields are copied into the point's first record (APoint), which then acts as the
			// summary the ordering pass compares. With a negative ShowState, CommonSD stays APoint
			// itself and the copies change nothing.
			while ( tempBP != null)
            {
                this.CommonSD = tempBP.APoint;
                if ( ShowState >=0 ) GetBuildingsPointMaxData(tempBP);
                // CommonSD is null here only when ShowState is negative and a point has no APoint;
                // the pass then stops and later points keep their own first-record values.
                if (this.CommonSD == null) break;
				tempSD = tempBP.APoint;

                tempSD.PointsName = this.CommonSD.PointsName;
                tempSD.SVFromTo = this.CommonSD.SVFromTo;
                tempSD.fSD = this.CommonSD.fSD;
				tempSD.Order = this.CommonSD.Order;
				tempSD.TimesN = this.CommonSD.TimesN;
				tempSD.Height = this.CommonSD.Height;
				tempSD.TimesV = this.CommonSD.TimesV;
				tempSD.TimesS = this.CommonSD.TimesS;
				tempSD.Days = this.CommonSD.Days;
				tempSD.Volue = this.CommonSD.Volue;
				tempSD.Speed = this.CommonSD.Speed;

				tempBP = tempBP.Next;
			}
			

			// Every node's Order is reset to -1 so GetBuildingsPointMaxDataOrder treats all points
			// as not yet emitted.
			tempBP =	this.m_BuildingsPoint.Next;
			while ( tempBP != null)
            {
                tempBP.Order = -1;
                tempBP = tempBP.Next;
            }
        
			Order = 1;
			tempBP =	this.m_BuildingsPoint.Next;
			// Runs once per node, but with ShowState 0..4 each iteration takes the largest
			// not-yet-emitted point from GetBuildingsPointMaxDataOrder instead of tempBP, which
			// yields a descending selection sort; tempBP then only counts iterations.
			while ( tempBP != null)
            {
                this.CommonSD = tempBP.APoint;
                if ( ShowState >=0 ) GetBuildingsPointMaxDataOrder();
                // Null means no unmarked point remained (or ShowState is above 4), so row output
                // ends here.
                if (this.CommonSD == null) return;

                // The row is added to the table first and its cells are then filled in place.
                myRow = this.IQDataSet.Tables["IQ_Table"].NewRow();
                this.IQDataSet.Tables["IQ_Table"].Rows.Add(myRow);
                
				// Column 0 takes InquireString as it stands after SetStringGrid1Cells00 has been
				// given the current record.
				SetStringGrid1Cells00(this.CommonSD);
                myRow[0] = InquireString;
                // SetShowItem1 fills ShowItem for the current record using m_SpeedOrClin; columns
                // 1..5 copy ShowItem[0..4].
                SetShowItem1(this.CommonSD, m_SpeedOrClin);

                for ( i = 1 ; i < 6 ; i++ )
                {
                    myRow[i] = ShowItem[i-1];
                    IQ_GridView.Columns[i].Visible = ShowItemKey[i-1];
				}

                Order++;
				tempBP = tempBP.Next;
			}
		}
		
		/// <summary>
		/// Among m_BuildingsPoint nodes whose Order is still negative, finds the one whose summary
		/// record has the largest ShowState quantity, marks it Order 1 and puts its APoint in
		/// CommonSD. Height is compared signed from a floor of -99999999; the other quantities by
		/// absolute value from 0. Any value of magnitude 99999990 or more is treated as the no-data
		/// sentinel and skipped.
		/// </summary>
		private void GetBuildingsPointMaxDataOrder()
		{
			statisData tempSD;

			BuildingsPoint tempBP;
			BuildingsPoint GetBP = null;
			double MaxD = 0;
			int i;

			if ( this.ShowState == 0 ) MaxD = -99999999;
			// i counts unmarked candidates so the fallback can tell "no usable value" apart from
			// "nothing left".
			i = 0;
			tempBP = this.m_BuildingsPoint.Next;
			while ( tempBP != null)
			{
				if ( tempBP.Order < 0 )
				{
					switch (this.ShowState)
					{
						case 0:
							i++;
							tempSD = tempBP.APoint;
							// Signed comparison: heights -3.2 and -1.5 give -1.5.
							if (System.Math.Abs(tempSD.Height) < 99999990
								&& tempSD.Height > MaxD)
							{
								GetBP = tempBP;
								MaxD = tempSD.Height;
							}
							break;
						case 1:
							i++;
							tempSD = tempBP.APoint;
							// Absolute comparison: a TimesV of -2.0 beats 0.5, and a value of
							// exactly 0 never beats the starting MaxD of 0.
							if (System.Math.Abs(tempSD.TimesV) < 99999990
								&& System.Math.Abs(tempSD.TimesV) > MaxD)
							{
								GetBP = tempBP;
								MaxD = System.Math.Abs(tempSD.TimesV);
							}
							break;
						case 2:
							i++;
							tempSD = tempBP.APoint;
							if (System.Math.Abs(tempSD.TimesS) < 99999990
								&& System.Math.Abs(tempSD.TimesS) > MaxD)
							{
								GetBP = tempBP;
								MaxD = System.Math.Abs(tempSD.TimesS);
							}
							break;
						case 3:
							i++;
							tempSD = tempBP.APoint;
							if (System.Math.Abs(tempSD.Volue) < 99999990
								&& System.Math.Abs(tempSD.Volue) > MaxD)
							{
								GetBP = tempBP;
								MaxD = System.Math.Abs(tempSD.Volue);
							}
							break;
						case 4:
							i++;
							tempSD = tempBP.APoint;
							if (System.Math.Abs(tempSD.Speed) < 99999990
								&& System.Math.Abs(tempSD.Speed) > MaxD)
							{
								GetBP = tempBP;
								MaxD = System.Math.Abs(tempSD.Speed);
							}
							break;
					}
				}
				tempBP = tempBP.Next;
			}
			
			// Example with TimesV: A 0.5, B -2.0, C at the sentinel. Call 1 returns B, call 2
			// returns A, and call 3 finds no usable value but i is 1, so the fallback returns C.
			if ( GetBP != null )
			{
				GetBP.Order = 1;
				this.CommonSD = GetBP.APoint;
			}
			else
			{
				// Candidates remained but none had a usable value, so the first unmarked point in
				// list order is taken; sentinel and zero points thus come last instead of being
				// dropped.
				if ( i != 0 )
				{
					tempBP = this.m_BuildingsPoint.Next;
					while ( tempBP != null)
					{
						if ( tempBP.Order < 0 )
						{
							tempBP.Order = 1;
							this.CommonSD = tempBP.APoint;
							return;
						}
						tempBP = tempBP.Next;
					}
				}
				// No candidates means every point is marked or ShowState is outside 0..4, and the
				// caller stops adding rows.
				this.CommonSD = null;
			}
			return;
		}
		
		/// <summary>
		/// Finds, within one point's statisData chain, the record with the largest ShowState
		/// quantity and leaves it in CommonSD. The first record (BP.APoint) is not compared. It
		/// carries the point's name and later receives the chosen values from the caller.
		/// Comparison rules and the 99999990 sentinel limit match GetBuildingsPointMaxDataOrder.
		/// </summary>
		private void GetBuildingsPointMaxData(BuildingsPoint BP)
		{
			statisData tempSD, tempSD1;
			statisData GetSD=null;
			double MaxD = 0;
			int i;

			if (this.ShowState == 0) MaxD = -99999999;
			i = 0;
			tempSD1= BP.APoint;
			// With a single record there is nothing to compare, so that record becomes the result
			// with every quantity set to the sentinel 99999999 and Days 0; the ordering pass then
			// skips it until its fallback.
			if (tempSD1.Next == null)
			{
				this.CommonSD = tempSD1;
				tempSD1.Height = 99999999;
				tempSD1.TimesV = 99999999;
				tempSD1.TimesS = 99999999;
				tempSD1.Volue = 99999999;
				tempSD1.Speed = 99999999;
				tempSD1.Days = 0;
				return;
			}

			// Every record, including the first, is reset to -1 before marking.
			tempSD = BP.APoint;
			while ( tempSD != null)
			{
				tempSD.Order = -1;
				tempSD = tempSD.Next;
			}

			tempSD = BP.APoint;
			tempSD = tempSD.Next;
			while ( tempSD != null)
			{
				switch (this.ShowState)
				{
					case 0:
						i++;
						if (System.Math.Abs(tempSD.Height) < 99999990
							&& tempSD.Height > MaxD)
						{
							// Order 1 is set on each record that becomes the running maximum when
							// reached, so earlier leaders stay marked along with the final one.
							tempSD.Order = 1;
							GetSD = tempSD;
							MaxD = tempSD.Height;
						}
						break;
					case 1:
						i++;
						if (System.Math.Abs(tempSD.TimesV) < 99999990
							&& System.Math.Abs(tempSD.TimesV) > MaxD)
						{
							tempSD.Order = 1;
							GetSD = tempSD;
							MaxD = System.Math.Abs(tempSD.TimesV);
						}
						break;
					case 2:
						i++;
						if (System.Math.Abs(tempSD.TimesS) < 99999990
							&& System.Math.Abs(tempSD.TimesS) > MaxD)
						{
							tempSD.Order = 1;
							GetSD = tempSD;
							MaxD = System.Math.Abs(tempSD.TimesS);
						}
						break;
					case 3:
						i++;
						if (System.Math.Abs(tempSD.Volue) < 99999990
							&& System.Math.Abs(tempSD.Volue) > MaxD)
						{
							tempSD.Order = 1;
							GetSD = tempSD;
							MaxD = System.Math.Abs(tempSD.Volue);
						}
						break;
					case 4:
						i++;
						if (System.Math.Abs(tempSD.Speed) < 99999990
							&& System.Math.Abs(tempSD.Speed) > MaxD)
						{
							tempSD.Order = 1;
							GetSD = tempSD;
							MaxD = System.Math.Abs(tempSD.Speed);
						}
						break;
				}
				
				tempSD = tempSD.Next;
			}
			
			// The winning record takes the point's name from the first record, so the grid shows
			// the point name whichever record won.
			if ( GetSD != null )
			{
				tempSD = BP.APoint;
				CommonSD = GetSD;
				CommonSD.PointsName = tempSD.PointsName;
			}
			else
			{
				// Records existed but none had a usable value, so the last record in the chain is
				// used.
				if ( i != 0 )
				{
					tempSD = BP.APoint;
					while ( tempSD.Next != null )
						tempSD = tempSD.Next;
					CommonSD = tempSD;
					tempSD = BP.APoint;
					CommonSD.PointsName = tempSD.PointsName;
				}
				else
				{
					// Reached only when ShowState is outside 0..4. A detached record with sentinel
					// values is returned, and the first record's SVFromTo is emptied.
					CommonSD = new statisData();
					CommonSD.Height = 99999999;
					CommonSD.TimesV = 99999999;
					CommonSD.TimesS = 99999999;
					CommonSD.Volue = 99999999;
					CommonSD.Speed = 99999999;
					CommonSD.Next = null;
					CommonSD.Days = 0;
					tempSD1.SVFromTo = "";
				}
			}
		}
		
        /// <summary>
        /// Rebuilds m_BuildingsPoint for one building: an empty head followed by one node per
        /// settlement point in B.SNext order. CalculateSettlementPointsFromTo must leave a non-null
        /// Pointsstatis head on each call. The node stores Pointsstatis.Next, skipping that head,
        /// so APoint is the point's first record.
        /// </summary>
        private void CalculateBuildingsSettlementPointsFromTo(Building B, string cB, string cBL)
        {
            SettlementPoints SP;
            this.m_BuildingsPoint = new BuildingsPoint();
			this.m_BuildingsPoint.Next = null;
            this.m_BuildingsPoint.APoint = null;
            BuildingsPoint	tempBP = this.m_BuildingsPoint;

            SP = B.SNext;
            while( SP != null )
            {
                CalculateSettlementPointsFromTo(SP, B, cB, cBL);
                tempBP.Next = new BuildingsPoint();
                tempBP =	tempBP.Next;
                tempBP.Next = null;
                tempBP.APoint = this.Pointsstatis.Next;
                SP = SP.Next;
            }
            // Pointsstatis is cleared because the per-point chains are now reached through
            // m_BuildingsPoint.
            this.Pointsstatis = null;
        }

        /// <summary>
        /// Builds one flat single-time statisData chain across all points of B and leaves it in
        /// Pointsstatis behind a new empty head node.
        /// </summary>
        void CalculateBuildingPointsOneTime(Building B, string cB, string cBL)
        {
            SettlementPoints SP;
            statisData tstatis = new statisData();
            tstatis.Next = null;
            statisData tstatis1;
            tstatis1=	tstatis;

            SP = B.SNext;
            while( SP != null )
            {
                CalculateSettlementPointsOneTime(SP, B, cB, cBL);
                // The cursor moves one node per point, so the next point's record is linked
                // straight after this point's first record; any longer per-point chain has its
                // tail replaced by that link.
                tstatis1.Next = this.Pointsstatis.Next;
                tstatis1=	tstatis1.Next;
                SP = SP.Next;
            }
            this.Pointsstatis = tstatis;
        }

		/// <summary>
		/// Project-wide single-time chain: walks every building in PJ and gathers the points of
		/// those matching the query type m_iIqID, in the same flat layout as
		/// CalculateBuildingPointsOneTime.
		/// </summary>
		void CalculateProjectPointsOneTime(TSTProject PJ)
		{
			SettlementPoints SP;
			Building B, NB;
			statisData tstatis= new statisData();
            tstatis.Next = null;
            statisData tstatis1;
            tstatis1=	tstatis;

			B =	PJ.BNext;
			while ( B != null)
			{
				// For query type 13, a top-level building with BuildingID 0 contributes its own
				// points, using the fixed label passed as cBL.
				if (B.ThisData.BuildingID == 0 && this.m_iIqID == 13)
				{
					TimesDate = B.BuildingTimesDate;
					SP = B.SNext;
					while( SP != null )
					{
						CalculateSettlementPointsOneTime(SP, B, 
									this.m_pFun.FromBytesToString(B.ThisData.BuildingName), "沉降");
						tstatis1.Next = this.Pointsstatis.Next;
						tstatis1=	tstatis1.Next;

						SP = SP.Next;
					}
				}
				else
				{
					// Otherwise the building's NextLayers sub-list, linked through BNext, is
					// searched.
					NB = B.NextLayers;
					while ( NB != null)
					{
						// && binds tighter than ||, so a layer is taken when its BuildingID equals
						// m_iIqID, or when the query type is 10 and GetBuildingsPointType returns
						// 1.
						if (NB.ThisData.BuildingID == this.m_iIqID
							|| this.m_iIqID == 10
							&& this.m_pFun.GetBuildingsPointType(NB) == 1)
						{
							// TimesDate is switched to the layer's own dates before its points are
							// calculated.
							TimesDate = NB.BuildingTimesDate;
							SP = NB.SNext;
							while( SP != null )
							{
								// Points are labelled with the parent building's name and the
								// layer's name.
								CalculateSettlementPointsOneTime(SP,NB,
									this.m_pFun.FromBytesToString(B.ThisData.BuildingName), 
									this.m_pFun.FromBytesToString(NB.ThisData.BuildingName));
								tstatis1.Next = this.Pointsstatis.Next;
								tstatis1=	tstatis1.Next;

								SP = SP.Next;
							}
						}
						NB = NB.BNext;
					}
				}
				B = B.BNext;
			}
			this.Pointsstatis = tstatis;
		}

        /// <summary>
        /// Same traversal and filtering as CalculateProjectPointsOneTime, but builds the
        /// range-query m_BuildingsPoint list with one node per point across the whole project.
        /// </summary>
        void CalculateProjectsSettlementPointsFromTo(TSTProject PJ)
        {
			SettlementPoints SP;
            this.m_BuildingsPoint = new BuildingsPoint();
			this.m_BuildingsPoint.Next = null;
            this.m_BuildingsPoint.APoint = null;
            BuildingsPoint	tempBP=this.m_BuildingsPoint;
			Building B, NB;

			B =	PJ.BNext;
			while ( B != null)
			{
				if (B.ThisData.BuildingID == 0 && this.m_iIqID == 13)
				{
					TimesDate = B.BuildingTimesDate;
					SP = B.SNext;
					while( SP != null )
					{
						CalculateSettlementPointsFromTo(SP, B,
									this.m_pFun.FromBytesToString(B.ThisData.BuildingName), "沉降");
						tempBP.Next = new BuildingsPoint();
						tempBP =	tempBP.Next;
						tempBP.Next = null;
						tempBP.APoint = this.Pointsstatis.Next;
						SP = SP.Next;
					}
				}
				else
				{
					NB = B.NextLayers;
					while ( NB != null)
					{
						if (NB.ThisData.BuildingID == this.m_iIqID
							|| this.m_iIqID == 10
							&& this.m_pFun.GetBuildingsPointType(NB) == 1)
						{
							TimesDate = NB.BuildingTimesDate;
							SP = NB.SNext;
							while( SP != null )
							{
								CalculateSettlementPointsFromTo(SP,NB,
									this.m_pFun.FromBytesToString(B.ThisData.BuildingName), 
									this.m_pFun.FromBytesToString(NB.ThisData.BuildingName));
								tempBP.Next = new BuildingsPoint();
								tempBP =	tempBP.Next;
								tempBP.Next = null;
								tempBP.APoint = this.Pointsstatis.Next;
								SP = SP.Next;
							}
						}
						NB = NB.BNext;
					}
				}
				B = B.BNext;
			}
			this.Pointsstatis = null;
		}
		
		/// <summary>
		/// Picks the mode by comparing the observation numbers of the from and to time entries.
		/// Equal numbers run the single-time calculation and ShowPointsDetailIformation; different
		/// ones run the range calculation and ShowBuildingsPointsDetailIformationFromTo. WhichShow
		/// records the mode as 0 or 1.
		/// </summary>
		private void DisplayProjectsPointsIformation(TSTProject PJ)
        {
            if (this.pTimesFromTD.ThisTD.TimesN == this.pTimesToTD.ThisTD.TimesN)
            {
                SetMenuItemForSettlementPointIQ(" ");
				// The calculation runs before the report text and grid, which read its results.
				CalculateProjectPointsOneTime(PJ);
                WhichShow = 0;
                this.m_pFun.AppendText(richTextBox1, "");
                this.m_pFun.AppendText(richTextBox1, "工程" + this.m_pFun.GetABuildingIDName(m_iIqID) + "点查询结果:");
                this.m_pFun.AppendText(richTextBox1, this.ThisTateString);
                this.InquireString = "工程名:" + m_pFun.FromBytesToString(this.IqCurrentProject.ThisPJ.ProjectName);
                this.m_pFun.AppendText(richTextBox1, this.InquireString);
                // Query type 10 also reports the selected displacement direction.
                if (m_iIqID == 10)
                {
                    this.m_cxyName = "坐标位移方向选择: " + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, 1);
                    this.m_pFun.AppendText(richTextBox1, this.m_cxyName);
                }
                this.WriteIqRange();
                this.ShowPointsDetailIformation();
            }
            else
            {
                SetMenuItemForSettlementPointIQ("(主查询)");
                CalculateProjectsSettlementPointsFromTo(PJ);
                WhichShow = 1;
                this.m_pFun.AppendText(richTextBox1, "");
                this.m_pFun.AppendText(richTextBox1, "工程"+this.m_pFun.GetABuildingIDName(m_iIqID)+"点查询结果:");
                this.m_pFun.AppendText(richTextBox1, this.ThisTateString);
                this.InquireString = "名称:" + m_pFun.FromBytesToString(
                    this.IqCurrentProject.ThisPJ.ProjectName);
                this.m_pFun.AppendText(richTextBox1, this.InquireString);
                if (m_iIqID == 10)
                {
                    this.m_cxyName = "坐标位移方向选择:" + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, 1);
                    this.m_pFun.AppendText(richTextBox1, this.m_cxyName);
                }
                this.WriteIqRange();
                this.ShowBuildingsPointsDetailIformationFromTo();

            }
        }
		
        /// <summary>
        /// Sets captions for the five sort menu items, the IqItem column headers, the items'
        /// enabled and checked states, and ShowItemKey, all by query type. A current building with
        /// BuildingID 4 overrides m_iIqID; a type with no case leaves captions and headers as they
        /// were.
        /// </summary>
        private void SetMenuItemForBuildingsMeanPointIQ(string cItem)
        {
            int cWym;

            cWym = this.m_iIqID;
            if (IqCurrentBuilding != null)
                if (IqCurrentBuilding.ThisData.BuildingID == 4) cWym = 4;
            switch(cWym)
            {
                case 4:
                    this.iHeight.Text = "按平均基点高差递减排序" + cItem;
                    this.TimeV1.Text = "按平均本期基点高差变化量递减排序"+cItem;
                    this.TimeS1.Text = "按平均本期基点高差变化速度递减排序"+cItem;
                    this.AllV1.Text = "按平均累计基点高差变化量递减排序"+cItem;
                    this.AllS1.Text = "按平均累计基点高差变化速度递减排序"+cItem;

                    // Level headers index m_pFun.charUnit with iIqHeightUnit and change headers
                    // with iIqSettleUnit; the current-period headers also append
                    // charTimesUnit[iTimesUnit].
                    this.IqItem[0] = "基点高差(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    this.IqItem[1] = "本期变化量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")(" + 
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[2] = "本期变化速度(" + this.cSpeedUnit + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[3] = "累计变化量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    this.IqItem[4] = "累计变化速度(" + this.cSpeedUnit + ")";
                    break;
                case 10:
                    // Type 10 builds its captions from the direction currently shown in comboBox9.
                    this.iHeight.Text = "按平均" + this.comboBox9.Text + "观测值递减排序" + cItem;
                    this.TimeV1.Text = "按平均本期" + this.comboBox9.Text + "位移量递减排序" + cItem;
                    this.TimeS1.Text = "按平均本期" + this.comboBox9.Text + "位移速度递减排序" + cItem;
                    this.AllV1.Text = "按平均累计" + this.comboBox9.Text + "位移量递减排序" + cItem;
                    this.AllS1.Text = "按平均累计" + this.comboBox9.Text + "位移速度递减排序" + cItem;

                    this.IqItem[0] = this.comboBox9.Text + "观测值(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    this.IqItem[1] = "本期" + this.comboBox9.Text + "位移量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[2] = "本期" + this.comboBox9.Text + "位移速度(" + this.cSpeedUnit + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[3] = "累计" + this.comboBox9.Text + "位移量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    this.IqItem[4] = "累计" + this.comboBox9.Text + "位移速度(" + this.cSpeedUnit + ")";
                    break;
                case 11:
                    this.iHeight.Text = "按平均水平位移观测值递减排序" + cItem;
                    this.TimeV1.Text = "按平均本期水平位移量递减排序" + cItem;
                    this.TimeS1.Text = "按平均本期水平位移速度递减排序" + cItem;
                    this.AllV1.Text = "按平均累计水平位移量递减排序" + cItem;
                    this.AllS1.Text = "按平均累计水平位移速度递减排序" + cItem;

                    this.IqItem[0] = "水平位移观测值(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    this.IqItem[1] = "本期水平位移量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[2] = "本期水平位移速度(" + this.cSpeedUnit + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[3] = "累计水平位移量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    this.IqItem[4] = "累计水平位移速度(" + this.cSpeedUnit + ")";
                    break;
                case 12:
                    this.iHeight.Text = "按平均支撑轴力递减排序" + cItem;
                    this.TimeV1.Text = "按平均本期变化量递减排序" + cItem;
                    this.TimeS1.Text = "按平均本期变化速度递减排序" + cItem;
                    this.AllV1.Text = "按平均累计变化量递减排序" + cItem;
                    this.AllS1.Text = "按平均累计变化速度递减排序" + cItem;

                    this.IqItem[0] = "支撑轴力(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    this.IqItem[1] = "本期变化量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[2] = "本期变化速度(" + this.cSpeedUnit + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[3] = "累计变化量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    this.IqItem[4] = "累计变化速度(" + this.cSpeedUnit + ")";
                    break;
                case 13:
                    this.iHeight.Text = "按平均高程递减排序" + cItem;
                    this.TimeV1.Text = "按平均本期沉降量递减排序" + cItem;
                    this.TimeS1.Text = "按平均本期沉降速度递减排序" + cItem;
                    this.AllV1.Text = "按平均累计沉降量递减排序" + cItem;
                    this.AllS1.Text = "按平均累计沉降速度递减排序" + cItem;

                    this.IqItem[0] = "高 程(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    this.IqItem[1] = "本期沉降量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[2] = "本期沉降速度(" + this.cSpeedUnit + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[3] = "累计沉降量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    this.IqItem[4] = "累计沉降速度(" + this.cSpeedUnit + ")";
                    break;
                case 14:
                    this.iHeight.Text = "按平均深层位移递减排序" + cItem;
                    this.TimeV1.Text = "按平均本期位移量递减排序" + cItem;
                    this.TimeS1.Text = "按平均本期位移速度递减排序" + cItem;
                    this.AllV1.Text = "按平均累计位移量递减排序" + cItem;
                    this.AllS1.Text = "按平均累计位移速度递减排序" + cItem;

                    this.IqItem[0] = "深层位移(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    this.IqItem[1] = "本期位移量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[2] = "本期位移速度(" + this.cSpeedUnit + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[3] = "累计位移量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    this.IqItem[4] = "累计位移速度(" + this.cSpeedUnit + ")";
                    break;
                case 15:
                    this.iHeight.Text = "按平均水位递减排序" + cItem;
                    this.TimeV1.Text = "按平均本期水位变化量递减排序" + cItem;
                    this.TimeS1.Text = "按平均本期水位变化速度递减排序" + cItem;
                    this.AllV1.Text = "按平均累计水位变化量递减排序" + cItem;
                    this.AllS1.Text = "按平均累计水位变化速度递减排序" + cItem;

                    this.IqItem[0] = "水 位(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    this.IqItem[1] = "本期水位变化量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[2] = "本期水位变化速度(" + this.cSpeedUnit + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[3] = "累计水位变化量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    this.IqItem[4] = "累计水位变化速度(" + this.cSpeedUnit + ")";
                    break;
                case 16:
                    this.iHeight.Text = "按平均裂缝递减排序" + cItem;
                    this.TimeV1.Text = "按平均本期裂缝变化量递减排序" + cItem;
                    this.TimeS1.Text = "按平均本期裂缝变化速度递减排序" + cItem;
                    this.AllV1.Text = "按平均累计裂缝变化量递减排序" + cItem;
                    this.AllS1.Text = "按平均累计裂缝变化速度递减排序" + cItem;

                    this.IqItem[0] = "平均裂缝宽度(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    this.IqItem[1] = "本期裂缝变化量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[2] = "本期裂缝变化速度(" + this.cSpeedUnit + ")(" +
                        this.m_pFun.charTimesUnit[iTimesUnit] + ")";
                    this.IqItem[3] = "累计裂缝变化量(" + this.m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    this.IqItem[4] = "累计裂缝变化速度(" + this.cSpeedUnit + ")";
                    break;
            }

            // Enabled states come from the configuration and are mirrored into ShowItemKey, which
            // drives grid column visibility.
            this.iHeight.Enabled = m_IqCfg.ThisCfg.bIqBPHeignt;
            this.TimeV1.Enabled = m_IqCfg.ThisCfg.bIqBPTVolue;
            this.TimeS1.Enabled = m_IqCfg.ThisCfg.bIqBPTSpeed;
            this.AllV1.Enabled = m_IqCfg.ThisCfg.bIqBPAVolue;
            this.AllS1.Enabled = m_IqCfg.ThisCfg.bIqBPASpeed;

            // Everything is unchecked first so that only the item matching ShowState ends up
            // checked.
            this.iHeight.Checked = false;
            this.TimeV1.Checked = false;
            this.TimeS1.Checked = false;
            this.AllV1.Checked = false;
            this.AllS1.Checked = false;
            this.ShowItemKey[0] = this.iHeight.Enabled;
            this.ShowItemKey[1] = this.TimeV1.Enabled;
            this.ShowItemKey[2] = this.TimeS1.Enabled;
            this.ShowItemKey[3] = this.AllV1.Enabled;
            this.ShowItemKey[4] = this.AllS1.Enabled;
            // ShowState 0..4 checks the matching item even when that item is disabled.
            switch(this.ShowState)
            {
                case 0:
                    iHeight.Checked = true;
                    break;
                case 1:
                    TimeV1.Checked = true;
                    break;
                case 2:
                    TimeS1.Checked = true;
                    break;
                case 3:
                    AllV1.Checked = true;
                    break;
                case 4:
                    AllS1.Checked = true;
                    break;
                // Any other ShowState falls to the first enabled item in the order AllV1, TimeS1,
                // AllS1, TimeV1, iHeight, and ShowState is set to match; with none enabled,
                // ShowState stays unchanged.
                default:
                    if ( this.AllV1.Enabled ) { AllV1.Checked = true; ShowState = 3;}
                    else if ( this.TimeS1.Enabled ) { TimeS1.Checked = true; ShowState = 2;}
                    else if ( this.AllS1.Enabled ) { AllS1.Checked = true; ShowState = 4;}
                    else if ( this.TimeV1.Enabled ) { TimeV1.Checked = true; ShowState = 1;}
                    else if ( this.iHeight.Enabled ) { iHeight.Checked = true; ShowState = 0;}
                    break;
            }
        }

        /// <summary>
        /// Shows a warning and returns false when the building has no points, or when its time list
        /// holds only the head node; otherwise returns true.
        /// </summary>
        private bool ShowWarningTestBuilding(Building B)
        {
            if (B.SNext == null)
            {
                ShowWarningNoData(m_pFun.FromBytesToString(B.ThisData.BuildingName),
                    " 无" + this.m_pFun.GetABuildingIDName(m_iIqID) + "测点.");
                return false;
            }
            else if (B.BuildingTimesDate.Next == null)
            {
                ShowWarningNoData(m_pFun.FromBytesToString(B.ThisData.BuildingName),
                    " 无"+this.m_pFun.GetABuildingIDName(m_iIqID)+"数据.");
                return false;
            }
            return true;
        }

    }
}
