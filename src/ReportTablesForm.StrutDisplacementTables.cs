/*
 * Builds report tables of settlement-point results over a chosen range of observation times and
 * writes them into an Excel workbook, one sheet per page. Each method first fills the dataset
 * table "ST_Tab_1": a few header rows, then one row per selected child point of m_RpTCBNode, with
 * one group of columns per observation time from m_pTimesFromTD through m_pTimesToTD. Each cell is
 * filled from m_pDetailRES, which GetPointsDataDetailOfATime16 refills for every point and time.
 * The filled table is then cut into row and column blocks, and each block is copied onto a fresh
 * copy of the template sheet m_XLTTabsSheet before the book is saved under
 * saveFileDialog1.FileName.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Settlement10x
{
	public partial class ReportTablesForm : Form
	{
		/// <summary>
		/// Fills ST_Tab_1 with height, period change, total change and speed for every time in the
		/// range, plus a column-average row, and writes it to Excel unless bExtral is true. With
		/// bExtral true it returns after the table is built, leaving the table for the caller.
		/// Every path returns true.
		/// </summary>
		public bool SetZCZL_Tab_4(bool bExtral)
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			// pTimesSStartTD holds the previous time in the header loop, so that each interval is
			// measured from the time before it, starting from the base time m_pTimesSStartTD.
			TTimesDate ThisTD = this.m_pTimesFromTD;
			TTimesDate pTimesSStartTD = this.m_pTimesSStartTD;
			string tableName = "ST_Tab_1";
			string text = "";
			// Rows and columns are both rebuilt on every call, so column indexes below depend only
			// on the current time range. The indexing assumes ST_Tab_1 is the table named by
			// tableName.
			this.RP_dataSet.Tables[tableName].Clear();
			this.RP_dataSet.Tables[tableName].Columns.Clear();
			// Column 0 holds the point name and column 1 the height at the base time.
			this.ST_Tab_1.Columns.Add();
			this.ST_Tab_1.Columns.Add();
			// Five header rows: 0 time number, 1 date text, 2 column averages, 3 interval since
			// the previous time, 4 sign name. Point rows start at index 5.
			DataRow dataRow = this.RP_dataSet.Tables[tableName].NewRow();
			this.RP_dataSet.Tables[tableName].Rows.Add(dataRow);
			dataRow = this.RP_dataSet.Tables[tableName].NewRow();
			this.RP_dataSet.Tables[tableName].Rows.Add(dataRow);
			dataRow = this.RP_dataSet.Tables[tableName].NewRow();
			this.RP_dataSet.Tables[tableName].Rows.Add(dataRow);
			dataRow = this.RP_dataSet.Tables[tableName].NewRow();
			this.RP_dataSet.Tables[tableName].Rows.Add(dataRow);
			dataRow = this.RP_dataSet.Tables[tableName].NewRow();
			this.RP_dataSet.Tables[tableName].Rows.Add(dataRow);
			int dateTimeType = this.m_pFun.GetDateTimeType(this.m_RpCfg, this.m_RpTCB.BuildingTimesDate);
			int timesUnitType = this.m_pFun.GetTimesUnitType(this.m_RpCfg, this.m_RpTCB.BuildingTimesDate);
			// Each time gets four columns starting at num4: height, period change, total change,
			// speed. For example, the first time uses columns 2–5 and the second uses 6–9.
			int num4 = 2;
			while (ThisTD != null)
			{
				// Stops when the list passes the end time's number, even if m_pTimesToTD itself is
				// never met. The break at the end of the loop covers the case where it is met.
				if (ThisTD.ThisTD.TimesN > this.m_pTimesToTD.ThisTD.TimesN)
				{
					break;
				}
				this.ST_Tab_1.Columns.Add();
				this.ST_Tab_1.Columns.Add();
				this.ST_Tab_1.Columns.Add();
				this.ST_Tab_1.Columns.Add();
				// Header cells are written only in the first column of each four-column group. The
				// page writer copies each group as one merged range.
				this.RP_dataSet.Tables[tableName].Rows[0][num4] = ThisTD.ThisTD.TimesN.ToString();
				this.RP_dataSet.Tables[tableName].Rows[1][num4] = this.m_pFun.GetTablesDateTime(ThisTD, dateTimeType);
				// Interval from the previous time to this one. It is converted to the configured
				// time unit for row 3.
				int iDays = this.m_pFun.TwoDays(true, ThisTD.ThisTD.Year, ThisTD.ThisTD.Month, ThisTD.ThisTD.Day, ThisTD.ThisTD.cHour, ThisTD.ThisTD.cMinute, pTimesSStartTD.ThisTD.Year, pTimesSStartTD.ThisTD.Month, pTimesSStartTD.ThisTD.Day, pTimesSStartTD.ThisTD.cHour, pTimesSStartTD.ThisTD.cMinute);
				this.RP_dataSet.Tables[tableName].Rows[3][num4] = this.m_pFun.GetTablesTimes(iDays, this.m_RpCfg, timesUnitType);
				this.RP_dataSet.Tables[tableName].Rows[4][num4] = this.GetSignName(this.comboBoxLeft.SelectedIndex);
				num4 += 4;
				pTimesSStartTD = ThisTD;
				if (ThisTD == this.m_pTimesToTD)
				{
					break;
				}
				ThisTD = ThisTD.Next;
			}
			// The base time's number labels the column-1 heights.
			this.RP_dataSet.Tables[tableName].Rows[0][1] = this.m_pTimesSStartTD.ThisTD.TimesN.ToString();
			// Per-column sums and counts of valid values, used later to build the average row.
			double[] array = new double[this.RP_dataSet.Tables[tableName].Columns.Count];
			int[] array2 = new int[this.RP_dataSet.Tables[tableName].Columns.Count];
			for (num = 0; num < this.RP_dataSet.Tables[tableName].Columns.Count; num++)
			{
				array[num] = 0.0;
				array2[num] = 0;
			}
			TreeNode treeNode = this.m_RpTCBNode.FirstNode;
			while (treeNode != null)
			{
				SettlementPoints settlementPoints = (SettlementPoints)treeNode.Tag;
				// A point is included when "all points" is ticked or its Checked value is 7.
				if (this.checkBoxAllPoint.Checked || settlementPoints.ThisData.Checked == 7)
				{
					// Shows the point being processed and repaints it at once, because the loop
					// runs on the UI thread.
					this.label11.Text = treeNode.Text;
					this.label11.Refresh();
					dataRow = this.RP_dataSet.Tables[tableName].NewRow();
					this.RP_dataSet.Tables[tableName].Rows.Add(dataRow);
					// Set during the time loop when a valid value comes from a first record that
					// differs from the base time.
					this.m_bAddedPoint = false;
					ThisTD = this.m_pTimesFromTD;
					num4 = 2;
					while (ThisTD != null)
					{
						if (ThisTD.ThisTD.TimesN > this.m_pTimesToTD.ThisTD.TimesN)
						{
							break;
						}
						// Refills m_pDetailRES from the base time up to this time. Index 1 is then
						// treated as the value at this time and index 0 as the point's first
						// record. The return value counts repaired entries.
						this.m_iRepaired = this.m_pFun.GetPointsDataDetailOfATime16(this.m_pDetailRES, this.m_pTimesSStartTD.ThisTD.ymdhm, ThisTD.ThisTD.ymdhm, settlementPoints, this.m_RpTCB.BuildingTimesDate);
						text = "/";
						// A cell is filled only when the record really belongs to this time and
						// the value is below the 9.999999E+07 bound. Otherwise it stays "/" and is
						// left out of the average.
						if (this.m_pDetailRES[1].ThisData.TimesN == ThisTD.ThisTD.TimesN && Math.Abs(this.m_pDetailRES[1].ThisData.fHeight) < 9.999999E+07)
						{
							text = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fHeight, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot);
							if (this.m_pDetailRES[0].ThisData.TimesN != this.m_pTimesSStartTD.ThisTD.TimesN)
							{
								this.m_bAddedPoint = true;
							}
							array[num4] += this.m_pDetailRES[1].ThisData.fHeight;
							array2[num4]++;
						}
						dataRow[num4] = text;
						text = "/";
						if (this.m_pDetailRES[1].ThisData.TimesN == ThisTD.ThisTD.TimesN)
						{
							// A repaired value is shown with m_sRepairKH appended and is counted
							// without the range check applied to unrepaired values.
							if (this.m_pDetailRES[1].ThisData.bThisS)
							{
								text = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fThisSubS, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
								text += this.m_sRepairKH;
								array[num4 + 1] += this.m_pDetailRES[1].ThisData.fThisSubS;
								array2[num4 + 1]++;
							}
							else if (Math.Abs(this.m_pDetailRES[1].ThisData.fThisSubS) < 9.999999E+07)
							{
								text = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fThisSubS, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
								array[num4 + 1] += this.m_pDetailRES[1].ThisData.fThisSubS;
								array2[num4 + 1]++;
							}
						}
						dataRow[num4 + 1] = text;
						text = "/";
						if (this.m_pDetailRES[1].ThisData.TimesN == ThisTD.ThisTD.TimesN && Math.Abs(this.m_pDetailRES[1].ThisData.fTotalS) < 9.999999E+07)
						{
							text = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fTotalS, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
							array[num4 + 2] += this.m_pDetailRES[1].ThisData.fTotalS;
							array2[num4 + 2]++;
						}
						dataRow[num4 + 2] = text;
						text = "/";
						// Speed needs a positive day count. This also keeps the division below
						// from dividing by zero.
						if (this.m_pDetailRES[1].ThisData.TimesN == ThisTD.ThisTD.TimesN && Math.Abs(this.m_pDetailRES[1].ThisData.fThisSubS) < 9.999999E+07 && this.m_pDetailRES[1].ThisData.ThisDays > 0)
						{
							text = this.m_pFun.MyFloatToStr00(this.m_fSpeedEcof[0] * this.m_pDetailRES[1].ThisData.fThisSubS / (double)this.m_pDetailRES[1].ThisData.ThisDays, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSpeedDot);
							// Raw change per day is summed without m_fSpeedEcof[0]. The
							// coefficient is applied once when the average is formatted.
							array[num4 + 3] += this.m_pDetailRES[1].ThisData.fThisSubS / (double)this.m_pDetailRES[1].ThisData.ThisDays;
							array2[num4 + 3]++;
						}
						dataRow[num4 + 3] = text;
						num4 += 4;
						if (ThisTD == this.m_pTimesToTD)
						{
							break;
						}
						ThisTD = ThisTD.Next;
					}
					// Only the last GetPointsDataDetailOfATime16 call in the loop decides these
					// suffixes, because m_pDetailRES and m_iRepaired hold its results.
					text = this.SetBuildingPointName(treeNode);
					if (this.m_bAddedPoint)
					{
						// A first record whose ymdhm is -1.0 gets the m_cAdded label. Any other
						// differing first record gets the literal first-period label. Both carry
						// the first record's time number.
						if (this.m_pDetailRES[0].ThisData.ymdhm == -1.0)
						{
							string text2 = text;
							text = string.Concat(new string[]
							{
								text2,
								"*",
								this.m_cAdded,
								"(",
								this.m_pDetailRES[0].ThisData.TimesN.ToString(),
								")"
							});
						}
						else
						{
							text = text + "*首期(" + this.m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
						}
					}
					// Appends the repaired count from the latest detail call.
					if (this.m_iRepaired > 0)
					{
						string text2 = text;
						text = string.Concat(new string[]
						{
							text2,
							"*",
							this.m_sRepair,
							"(",
							this.m_iRepaired.ToString(),
							")"
						});
					}
					dataRow[0] = text;
					// This reload overwrites m_pDetailRES and m_iRepaired, so it must come after
					// the name suffixes are built. It fetches only the base time, for column 1.
					this.m_iRepaired = this.m_pFun.GetPointsDataDetailOfATime16(this.m_pDetailRES, this.m_pTimesSStartTD.ThisTD.ymdhm, this.m_pTimesSStartTD.ThisTD.ymdhm, settlementPoints, this.m_RpTCB.BuildingTimesDate);
					text = "/";
					if (this.m_pDetailRES[1].ThisData.TimesN == this.m_pTimesSStartTD.ThisTD.TimesN && Math.Abs(this.m_pDetailRES[1].ThisData.fHeight) < 9.999999E+07)
					{
						text = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fHeight, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot);
						array[1] += this.m_pDetailRES[1].ThisData.fHeight;
						array2[1]++;
					}
					dataRow[1] = text;
				}
				treeNode = treeNode.NextNode;
			}
			// Columns with no valid values get 99999999.0. That is above the 9.999999E+07 bound,
			// so the speed check below shows "/" for them.
			for (num = 0; num < this.RP_dataSet.Tables[tableName].Columns.Count; num++)
			{
				if (array2[num] != 0)
				{
					array[num] /= (double)array2[num];
				}
				else
				{
					array[num] = 99999999.0;
				}
			}
			this.RP_dataSet.Tables[tableName].Rows[2][1] = this.m_pFun.MyFloatToStr00(array[1], this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot);
			// Walks the four-column groups. This relies on the column count being 2 plus a
			// multiple of 4, which the header loop guarantees.
			num = 2;
			while (num < this.RP_dataSet.Tables[tableName].Columns.Count)
			{
				this.RP_dataSet.Tables[tableName].Rows[2][num] = this.m_pFun.MyFloatToStr00(array[num], this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot);
				this.RP_dataSet.Tables[tableName].Rows[2][num + 1] = this.m_pFun.MyFloatToStr00(array[num + 1], this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
				this.RP_dataSet.Tables[tableName].Rows[2][num + 2] = this.m_pFun.MyFloatToStr00(array[num + 2], this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
				if (Math.Abs(array[num + 3]) < 9.999999E+07)
				{
					// The speed factor is the settlement unit factor times m_fSpeedEcof[0],
					// matching the per-cell speed formula.
					this.RP_dataSet.Tables[tableName].Rows[2][num + 3] = this.m_pFun.MyFloatToStr00(array[num + 3], this.m_fSpeedEcof[0] * this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSpeedDot);
				}
				else
				{
					this.RP_dataSet.Tables[tableName].Rows[2][num + 3] = "/";
				}
				num += 4;
			}
			bool result;
			// No workbook is touched in this branch.
			if (bExtral)
			{
				result = true;
			}
			else
			{
				this.m_ExcelBook = this.m_pFun.GetBooks(this.m_Excel, this.saveFileDialog1.FileName);
				// The arguments match the page loops below: data starts at row 5 with 20 rows per
				// page, and values start at column 2 with 16 columns per page.
				this.m_iTotalPages = this.GetTotalPages(5, this.RP_dataSet.Tables[tableName].Rows.Count, 20, 2, this.RP_dataSet.Tables[tableName].Columns.Count, 16);
				num2 = 5;
				// One band of 20 point rows per pass. With no point rows nothing is added, but the
				// book is still saved.
				while (num2 < this.RP_dataSet.Tables[tableName].Rows.Count)
				{
					num = 2;
					// A do-while loop, so each row band gets at least one page even when the range
					// contains no times. Each pass covers 16 columns, which is four time groups.
					do
					{
						this.m_TabsSheet = this.m_pFun.GetTheLastSheet(this.m_ExcelBook);
						// Each page is a copy of the template sheet placed after the last sheet in
						// the book.
						this.m_TabsSheet = this.m_pFun.GetTabsSheetCopy(this.m_XLTTabsSheet, this.m_TabsSheet, this.m_ExcelBook);
						num3++;
						this.m_TabsSheet.Name = "第" + num3.ToString() + "页";
						this.AddTabelPages(this.m_TabsSheet, num3.ToString(), this.m_iTotalPages.ToString(), "A1", "N1");
						this.AddTabelTitle(this.m_TabsSheet, "A2", "R3");
						this.AddTabelMeasureUnit(this.m_TabsSheet, "A32", "J32", true);
						this.AddTabelDataUnit_SW5(this.m_TabsSheet);
						this.m_pFun.AddTabelString(this.m_TabsSheet, this.textBoxLeft.Text, "A30", "A30", 0, false);
						this.m_pFun.AddTabelString(this.m_TabsSheet, "(" + this.m_pFun.charTimesUnit[timesUnitType - 1] + "数)", "A29", "B29", 1, false);
						this.AddTabelMiddle(this.m_TabsSheet, "K32", "N32", true);
						this.AddTabelRight(this.m_TabsSheet, "O32", "R32", true);
						if (this.bRpNote.Checked)
						{
							this.m_pFun.AddTabelString(this.m_TabsSheet, this.comboBoxDataType.Text, "A31", "R31", 1, true);
						}
						// Header rows go to merged four-cell ranges. Rows 0 and 1 go to sheet rows
						// 4 and 5, and row 3 (intervals) goes to sheet row 29.
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 0, num, "C4", "F4", "n");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 0, 4 + num, "G4", "J4", "n");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 0, 8 + num, "K4", "N4", "n");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 0, 12 + num, "O4", "R4", "n");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 1, num, "C5", "F5");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 1, 4 + num, "G5", "J5");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 1, 8 + num, "K5", "N5");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 1, 12 + num, "O5", "R5");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 3, num, "C29", "F29");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 3, 4 + num, "G29", "J29");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 3, 8 + num, "K29", "N29");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 3, 12 + num, "O29", "R29");
						// Sign names are written only when both options are ticked.
						if (this.ChBoxLeft.Checked && this.checkBoxLeft.Checked)
						{
							this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 4, num, "C30", "F30");
							this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 4, 4 + num, "G30", "J30");
							this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 4, 8 + num, "K30", "N30");
							this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 4, 12 + num, "O30", "R30");
						}
						// Names and base heights (columns 0–1) start at sheet column 1, row 8. The
						// page's 16 value columns start at sheet column 3.
						this.m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables[tableName], 0, 2, num2, num2 + 20, this.m_TabsSheet, 1, 8);
						this.m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables[tableName], num, num + 16, num2, num2 + 20, this.m_TabsSheet, 3, 8);
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 2, 1, "B28", "B28");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 0, 1, "B6", "B6", "n");
						// Writes the page's part of the average row to sheet row 28.
						this.m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables[tableName], num, num + 16, 2, 3, this.m_TabsSheet, 3, 28);
						num += 16;
					}
					while (num < this.RP_dataSet.Tables[tableName].Columns.Count);
					num2 += 20;
				}
				// The book is saved once, after all pages exist.
				this.m_pFun.BookSaveAs(this.saveFileDialog1.FileName, this.m_ExcelBook);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Builds a table of height, change and total for each time in the range. Values are
		/// divided by 1000 before unit conversion. Header rows hold date with time number, mean
		/// load and sign name, and there are no averages. The table is always written to Excel with
		/// a building outline, and the method returns true.
		/// </summary>
		private bool SetSPWY_Tab_1()
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			string tableName = "ST_Tab_1";
			string text = "";
			this.RP_dataSet.Tables[tableName].Clear();
			this.RP_dataSet.Tables[tableName].Columns.Clear();
			this.ST_Tab_1.Columns.Add();
			DataRow dataRow = this.RP_dataSet.Tables[tableName].NewRow();
			this.RP_dataSet.Tables[tableName].Rows.Add(dataRow);
			dataRow = this.RP_dataSet.Tables[tableName].NewRow();
			this.RP_dataSet.Tables[tableName].Rows.Add(dataRow);
			dataRow = this.RP_dataSet.Tables[tableName].NewRow();
			this.RP_dataSet.Tables[tableName].Rows.Add(dataRow);
			// Three columns per time from m_pTimesFromTD. There is no time-number bound, so if
			// m_pTimesToTD is never met the loop runs to the end of the list.
			for (TTimesDate tTimesDate = this.m_pTimesFromTD; tTimesDate != null; tTimesDate = tTimesDate.Next)
			{
				this.ST_Tab_1.Columns.Add();
				this.ST_Tab_1.Columns.Add();
				this.ST_Tab_1.Columns.Add();
				if (tTimesDate == this.m_pTimesToTD)
				{
					break;
				}
			}
			int dateTimeType = this.m_pFun.GetDateTimeType(this.m_RpCfg, this.m_RpTCB.BuildingTimesDate);
			// Header rows are written inside this loop, so they stay empty when no point is
			// selected.
			TreeNode treeNode = this.m_RpTCBNode.FirstNode;
			while (treeNode != null)
			{
				SettlementPoints settlementPoints = (SettlementPoints)treeNode.Tag;
				if (this.checkBoxAllPoint.Checked || settlementPoints.ThisData.Checked == 7)
				{
					this.label11.Text = treeNode.Text;
					this.label11.Refresh();
					dataRow = this.RP_dataSet.Tables[tableName].NewRow();
					this.RP_dataSet.Tables[tableName].Rows.Add(dataRow);
					TTimesDate tTimesDate = this.m_pTimesFromTD;
					int num4 = 1;
					while (tTimesDate != null)
					{
						// Header cells are rewritten for every point with the same values. Row 0
						// combines the date text with the time number in parentheses.
						this.RP_dataSet.Tables[tableName].Rows[0][num4] = this.m_pFun.GetTablesDateTime(tTimesDate, dateTimeType) + "(" + tTimesDate.ThisTD.TimesN.ToString() + ")";
						// Mean load for this time, with one decimal place.
						this.RP_dataSet.Tables[tableName].Rows[1][num4] = this.m_pFun.GetATimeMeanLoads(this.m_RpTCB, tTimesDate, this.checkBoxAllPoint.Checked).ToString("f1");
						this.RP_dataSet.Tables[tableName].Rows[2][num4] = this.GetSignName(this.comboBoxLeft.SelectedIndex);
						this.m_iRepaired = this.m_pFun.GetPointsDataDetailOfATime16(this.m_pDetailRES, this.m_pTimesSStartTD.ThisTD.ymdhm, tTimesDate.ThisTD.ymdhm, settlementPoints, this.m_RpTCB.BuildingTimesDate);
						text = "/";
						if (this.m_pDetailRES[1].ThisData.TimesN == tTimesDate.ThisTD.TimesN && Math.Abs(this.m_pDetailRES[1].ThisData.fHeight) < 9.999999E+07)
						{
							// Every value is divided by 1000.0 before the unit factor is applied.
							text = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fHeight / 1000.0, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot);
						}
						dataRow[num4] = text;
						text = "/";
						if (this.m_pDetailRES[1].ThisData.TimesN == tTimesDate.ThisTD.TimesN)
						{
							if (this.m_pDetailRES[1].ThisData.bThisS)
							{
								// A repaired record shows fThisS, while an unrepaired record shows
								// fThisSubS.
								text = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fThisS / 1000.0, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
								text += this.m_sRepairKH;
							}
							else if (Math.Abs(this.m_pDetailRES[1].ThisData.fThisSubS) < 9.999999E+07)
							{
								text = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fThisSubS / 1000.0, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
							}
						}
						dataRow[num4 + 1] = text;
						text = "/";
						if (this.m_pDetailRES[1].ThisData.TimesN == tTimesDate.ThisTD.TimesN && Math.Abs(this.m_pDetailRES[1].ThisData.fTotalS) < 9.999999E+07)
						{
							text = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fTotalS / 1000.0, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
						}
						dataRow[num4 + 2] = text;
						num4 += 3;
						if (tTimesDate == this.m_pTimesToTD)
						{
							break;
						}
						tTimesDate = tTimesDate.Next;
					}
					text = this.SetBuildingPointName(treeNode);
					// Only the m_cAdded case is marked here, and it uses the last time's detail. A
					// differing first record with a real ymdhm gets no suffix.
					if (this.m_pDetailRES[0].ThisData.TimesN != this.m_pTimesSStartTD.ThisTD.TimesN && this.m_pDetailRES[0].ThisData.ymdhm == -1.0)
					{
						string text2 = text;
						text = string.Concat(new string[]
						{
							text2,
							"*",
							this.m_cAdded,
							"(",
							this.m_pDetailRES[0].ThisData.TimesN.ToString(),
							")"
						});
					}
					if (this.m_iRepaired > 0)
					{
						string text2 = text;
						text = string.Concat(new string[]
						{
							text2,
							"*",
							this.m_sRepair,
							"(",
							this.m_iRepaired.ToString(),
							")"
						});
					}
					dataRow[0] = text;
				}
				treeNode = treeNode.NextNode;
			}
			// The outline is drawn on the template sheet before any page is copied from it.
			this.DrawABuildingsOutline(this.comboBoxTableType.SelectedIndex, this.m_XLTTabsSheet, "B23", "M23");
			this.m_ExcelBook = this.m_pFun.GetBooks(this.m_Excel, this.saveFileDialog1.FileName);
			// Data starts at row 3 with 12 rows per page. Values start at column 1 with 12 columns
			// per page, which is four three-column time groups.
			this.m_iTotalPages = this.GetTotalPages(3, this.RP_dataSet.Tables[tableName].Rows.Count, 12, 1, this.RP_dataSet.Tables[tableName].Columns.Count, 12);
			num2 = 3;
			while (num2 < this.RP_dataSet.Tables[tableName].Rows.Count)
			{
				num = 1;
				while (num < this.RP_dataSet.Tables[tableName].Columns.Count)
				{
					this.m_TabsSheet = this.m_pFun.GetTheLastSheet(this.m_ExcelBook);
					this.m_TabsSheet = this.m_pFun.GetTabsSheetCopy(this.m_XLTTabsSheet, this.m_TabsSheet, this.m_ExcelBook);
					num3++;
					this.m_TabsSheet.Name = "第" + num3.ToString() + "页";
					this.AddTabelPages(this.m_TabsSheet, num3.ToString(), this.m_iTotalPages.ToString(), "A1", "K1");
					this.m_pFun.AddTabelString(this.m_TabsSheet, this.m_RpCurrentProjectNode.Text, "A4", "M4", 1, false);
					this.m_pFun.AddTabelString(this.m_TabsSheet, this.m_pFun.FromBytesToString(this.m_RpCurrentBuilding.ThisData.StructType), "A5", "E5", 1, false);
					this.m_pFun.AddTabelString(this.m_TabsSheet, this.m_pFun.FromBytesToString(this.m_RpTCB.ThisData.Instrument), "I5", "M5", 1, false);
					this.AddTabelTitle(this.m_TabsSheet, "A2", "M2");
					this.AddTabelDate(this.m_TabsSheet, "H3", "M3", true);
					this.AddTabelMeasureUnit(this.m_TabsSheet, "A26", "H26", true);
					this.AddTabelDataUnit_SPWY1(this.m_TabsSheet);
					this.AddTabelNote(this.m_TabsSheet, "A25", "M25", true);
					this.m_pFun.AddTabelString(this.m_TabsSheet, this.textBoxLeft.Text, "A22", "A22", 0, false);
					this.AddTabelRight(this.m_TabsSheet, "I26", "M26", true);
					this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 0, num, "B6", "D6");
					this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 0, 3 + num, "E6", "G6");
					this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 0, 6 + num, "H6", "J6");
					this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 0, 9 + num, "K6", "M6");
					this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 1, num, "B21", "D21");
					this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 1, 3 + num, "E21", "G21");
					this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 1, 6 + num, "H21", "J21");
					this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 1, 9 + num, "K21", "M21");
					if (this.ChBoxLeft.Checked && this.checkBoxLeft.Checked)
					{
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 2, num, "B22", "D22");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 2, 3 + num, "E22", "G22");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 2, 6 + num, "H22", "J22");
						this.m_pFun.AddDataSetCellToTabel(this.m_TabsSheet, this.RP_dataSet.Tables[tableName], 2, 9 + num, "K22", "M22");
					}
					// Point names go to sheet column 1 and the page's value columns to column 2,
					// both from row 9.
					this.m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables[tableName], 0, 1, num2, num2 + 12, this.m_TabsSheet, 1, 9);
					this.m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables[tableName], num, num + 12, num2, num2 + 12, this.m_TabsSheet, 2, 9);
					// The outline map is inserted into each page only when m_bCanInsertMap is set.
					if (this.m_bCanInsertMap)
					{
						this.InsertABuildingsOutline(this.m_TabsSheet);
					}
					num += 12;
				}
				num2 += 12;
			}
			this.m_pFun.BookSaveAs(this.saveFileDialog1.FileName, this.m_ExcelBook);
			// The map is deleted after the book has been saved, and only when m_bProgramMap is
			// set.
			if (this.m_bProgramMap)
			{
				this.DeleteMap();
			}
			return true;
		}
	}
}
