/*
 * Builds two measurement report tables in the DataTable "ST_Tab_1" and writes them as paged Excel
 * sheets. Each method first lays out header rows. It then adds one row per selected point under
 * m_RpTCBNode: every point when checkBoxAllPoint is checked, otherwise only those whose
 * ThisData.Checked is 7. Each row gets a fixed group of columns for each measurement time, walking
 * Next links from m_pTimesFromTD to m_pTimesToTD. Cell values come from
 * m_pFun.GetPointsDataDetailOfATime16, which fills the shared m_pDetailRES array; index 0 holds
 * the point's first record and index 1 the record at the requested time. The finished table is
 * then sliced into pages, each a copy of the template m_XLTTabsSheet, and the workbook is saved to
 * saveFileDialog1.FileName.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Settlement10x;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
	public partial class ReportTablesForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Lays out column 0 as the point label and column 1 as the start-time height. After that
		/// come four columns per time: height, this-period settlement, total settlement and rate.
		/// Header rows 0 to 4 hold the period number, the date text, the averages, the elapsed-time
		/// text and the sign name. When bExtral is true it stops after filling the table and does
		/// not touch Excel; both exits return true.
		/// </summary>
		public bool SetSW_Tab_5(bool bExtral)
		{
			int i, k;
			int iPages = 0;
			int DateTimeType;
			int TimesUnitType;
			int TwoDaysTimes;
			SettlementPoints pPoint;
			TTimesDate pTimesTD;
			TTimesDate pTempTD;
			TreeNode pNode;
			DataRow ow;
			DataColumn lumn;
			String s = "";
			double[] avg = null;
			int[] avgc = null;
			// Both the rows and the column schema are discarded, so a previous report's layout
			// cannot leak into this one.
			RP_dataSet.Tables["ST_Tab_1"].Clear();
			RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();

			// These two fixed columns are the point label (0) and the start-time value (1).
			ST_Tab_1.Columns.Add();
			ST_Tab_1.Columns.Add();

			// Exactly five header rows sit at indices 0 to 4, so point rows start at index 5,
			// which is why paging below starts at i = 5.
			ow = RP_dataSet.Tables["ST_Tab_1"].NewRow();							// 创建表中第1行数据
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(ow);
			ow = RP_dataSet.Tables["ST_Tab_1"].NewRow();							// 创建表中第2行数据
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(ow);
			ow = RP_dataSet.Tables["ST_Tab_1"].NewRow();							// 创建表中第3行数据
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(ow);
			ow = RP_dataSet.Tables["ST_Tab_1"].NewRow();							// 创建表中第4行数据
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(ow);
			ow = RP_dataSet.Tables["ST_Tab_1"].NewRow();							// 创建表中第5行数据
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(ow);

			DateTimeType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
			// TimesUnitType - 1 later indexes charTimesUnit, so this value is expected to be at
			// least 1.
			TimesUnitType = m_pFun.GetTimesUnitType(m_RpCfg, m_RpTCB.BuildingTimesDate);

			// k is the first column of the current time group: groups start at 2 and step by 4 (2,
			// 6, 10, ...).
			k = 2;
			pTimesTD = m_pTimesFromTD;
			// pTempTD trails one time behind, starting at m_pTimesSStartTD. Row 3 therefore shows
			// the interval since the previous time, and for the first group the interval since the
			// start time.
			pTempTD = m_pTimesSStartTD;
			while (pTimesTD != null)
			{
				// Guards against walking past the end period when the list never reaches
				// m_pTimesToTD by reference.
				if (pTimesTD.ThisTD.TimesN > m_pTimesToTD.ThisTD.TimesN)
					break;

				// Only column k of each four-column group gets header text; k + 1 to k + 3 stay
				// empty in rows 0, 1, 3 and 4.
				lumn = ST_Tab_1.Columns.Add();						// 创建表中第4列
				lumn = ST_Tab_1.Columns.Add();						// 创建表中第5列
				lumn = ST_Tab_1.Columns.Add();						// 创建表中第6列
				lumn = ST_Tab_1.Columns.Add();						// 创建表中第7列


				RP_dataSet.Tables["ST_Tab_1"].Rows[0][k] = pTimesTD.ThisTD.TimesN.ToString();

				RP_dataSet.Tables["ST_Tab_1"].Rows[1][k] = m_pFun.GetTablesDateTime(pTimesTD, DateTimeType);

				TwoDaysTimes = m_pFun.TwoDays(true, pTimesTD.ThisTD.Year, pTimesTD.ThisTD.Month, pTimesTD.ThisTD.Day, pTimesTD.ThisTD.cHour, pTimesTD.ThisTD.cMinute, pTempTD.ThisTD.Year, pTempTD.ThisTD.Month, pTempTD.ThisTD.Day, pTempTD.ThisTD.cHour, pTempTD.ThisTD.cMinute);

				RP_dataSet.Tables["ST_Tab_1"].Rows[3][k] = m_pFun.GetTablesTimes(TwoDaysTimes, m_RpCfg, TimesUnitType);

				RP_dataSet.Tables["ST_Tab_1"].Rows[4][k] = GetSignName(comboBoxLeft.SelectedIndex);

				k += 4;

                pTempTD = pTimesTD;

                // The break comes after the group is written, so the end time itself is included;
                // the check compares references, not period numbers.
                if (pTimesTD == m_pTimesToTD)
					break;

				pTimesTD = pTimesTD.Next;

			}
			
			// Column 1 of row 0 carries the start time's period number, matching the start-time
			// heights written into column 1 per point.
			RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = m_pTimesSStartTD.ThisTD.TimesN.ToString();

			// avg and avgc hold a running sum and count per column, taken only from cells that got
			// a real value. They must be sized after all time columns exist.
			avg = new double[RP_dataSet.Tables["ST_Tab_1"].Columns.Count];
			avgc = new int[RP_dataSet.Tables["ST_Tab_1"].Columns.Count];

			for (k = 0; k < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; k++)
			{
				avg[k] = (double)0;
				avgc[k] = 0;
			}
//第6行到最后行
			pNode = m_RpTCBNode.FirstNode;
			while (pNode != null)
			{
				pPoint = (SettlementPoints)pNode.Tag;
				if (checkBoxAllPoint.Checked || pPoint.ThisData.Checked == 7)
				{
					// Refresh repaints the label immediately, because this loop runs without
					// returning to the message loop.
					label11.Text = pNode.Text;
					label11.Refresh();
					
					ow = RP_dataSet.Tables["ST_Tab_1"].NewRow();							// 创建表中相应的第6行到最后行
					RP_dataSet.Tables["ST_Tab_1"].Rows.Add(ow);

					// m_bAddedPoint is reset per point. It becomes true when any valid height
					// comes with a first record whose period differs from the start period.
					m_bAddedPoint = false;

					pTimesTD = m_pTimesFromTD;
					k = 2;
					while (pTimesTD != null)
					{
						if (pTimesTD.ThisTD.TimesN > m_pTimesToTD.ThisTD.TimesN)
							break;

						// The returned count is overwritten on every time. The label at the end of
						// the point therefore reflects only the last time processed.
						m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, pTimesTD.ThisTD.ymdhm, pPoint, m_RpTCB.BuildingTimesDate);//取得本测点首次相应时间和本时间的数据信息。除响应期数外，取双精度数

						// "/" stays when the returned record belongs to another period, or when
						// the value's magnitude reaches 9.999999e+07, which this code treats as
						// "no data".
						s = "/";
						if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
						if(Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
						{
							s=m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);

							if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
								m_bAddedPoint = true;
							avg[k] = avg[k] + m_pDetailRES[1].ThisData.fHeight;
							avgc[k]++;
						}
						RP_dataSet.Tables["ST_Tab_1"].Rows[RP_dataSet.Tables["ST_Tab_1"].Rows.Count - 1][k] = s;



						s = "/";
						if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
						if(m_pDetailRES[1].ThisData.bThisS)
						{
							// When bThisS is set, fThisS / 1000 is shown with the m_sRepairKH
							// suffix; otherwise fThisSubS is used. Either branch feeds the same
							// average column.
							s=m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
							s += m_sRepairKH;

							avg[k+1] = avg[k+1] + m_pDetailRES[1].ThisData.fThisS / 1000;
							avgc[k+1] += 1;
						}
						else if(Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
						{
							s=m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
							avg[k+1] = avg[k+1] + m_pDetailRES[1].ThisData.fThisSubS;
							avgc[k+1] += 1;
						}
						RP_dataSet.Tables["ST_Tab_1"].Rows[RP_dataSet.Tables["ST_Tab_1"].Rows.Count -1][k+1] = s;



						s = "/";
						if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
						if(Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
						{
							s=m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
							avg[k+2] = avg[k+2] + m_pDetailRES[1].ThisData.fTotalS;
							avgc[k+2]++;
						}
						
						RP_dataSet.Tables["ST_Tab_1"].Rows[RP_dataSet.Tables["ST_Tab_1"].Rows.Count -1][k+2] = s;


						s = "/";
						if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
						if(Math.Abs(m_pDetailRES[1].ThisData.fThisSubS)<9.999999e+07 && m_pDetailRES[1].ThisData.ThisDays>0)
						{
							// The rate is m_fSpeedEcof[0] × fThisSubS / ThisDays. The ThisDays > 0
							// test avoids division by zero. Example: fThisSubS 3 and ThisDays 6
							// give 0.5 × m_fSpeedEcof[0]. The sum keeps only 0.5, so the
							// coefficient is applied again when row 2 is formatted.
							s=m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
							avg[k + 3] = avg[k + 3] + m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays;
							avgc[k + 3]++;
						}
						RP_dataSet.Tables["ST_Tab_1"].Rows[RP_dataSet.Tables["ST_Tab_1"].Rows.Count -1][k+3] = s;

						k+=4;

						if (pTimesTD == m_pTimesToTD)
									break;

						pTimesTD = pTimesTD.Next;
					}

					// The label is built from the m_pDetailRES[0] left by the last time. An ymdhm
					// of -1 selects the m_cAdded marker; any other value selects the "首期" marker
					// with that first period number.
					s = SetBuildingPointName(pNode);

					if (m_bAddedPoint)
						if(m_pDetailRES[0].ThisData.ymdhm==-1)
							s = s+"*"+m_cAdded+"("+m_pDetailRES[0].ThisData.TimesN.ToString()+")";
						else
							s = s+"*首期("+m_pDetailRES[0].ThisData.TimesN.ToString()+")";

					if (m_iRepaired > 0)
						s = s+"*"+m_sRepair+"("+m_iRepaired.ToString()+")";
					
					RP_dataSet.Tables["ST_Tab_1"].Rows[RP_dataSet.Tables["ST_Tab_1"].Rows.Count - 1][0] = s;

					// This runs after the label is built because it overwrites m_pDetailRES and
					// m_iRepaired. Passing the start time as both times fetches the start-time
					// height for column 1.
					m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesSStartTD.ThisTD.ymdhm, pPoint, m_RpTCB.BuildingTimesDate);

					s = "/";
					if (m_pDetailRES[1].ThisData.TimesN == m_pTimesSStartTD.ThisTD.TimesN)
					if(Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
					{
						s=m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
						avg[1] = avg[1] + m_pDetailRES[1].ThisData.fHeight;
						avgc[1]++;						
					}
					RP_dataSet.Tables["ST_Tab_1"].Rows[RP_dataSet.Tables["ST_Tab_1"].Rows.Count -1][1] = s;
				}
				pNode=pNode.NextNode;
			}
//平均值行，写入
			for (k = 0; k < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; k++)
			{
				if (avgc[k] != 0)
					avg[k] = avg[k] / avgc[k];
				else
					avg[k] = 9.9999999e+07;
			}

			// Row 2 holds the averages. Column 1 and each group's first column use height units
			// and precision; the next two use settlement units.
			RP_dataSet.Tables["ST_Tab_1"].Rows[2][1] = m_pFun.MyFloatToStr00(avg[1], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);

			for (k = 2; k < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; k = k + 4)
			{
				RP_dataSet.Tables["ST_Tab_1"].Rows[2][k] = m_pFun.MyFloatToStr00(avg[k], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
				RP_dataSet.Tables["ST_Tab_1"].Rows[2][k + 1] = m_pFun.MyFloatToStr00(avg[k + 1], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
				RP_dataSet.Tables["ST_Tab_1"].Rows[2][k + 2] = m_pFun.MyFloatToStr00(avg[k + 2], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
				
				// Only the rate column is tested for the empty-column value here and shown as "/".
				// Its unit factor includes m_fSpeedEcof[0] because the sums left that coefficient
				// out.
				if (Math.Abs(avg[k + 3]) < 9.999999e+07)
					RP_dataSet.Tables["ST_Tab_1"].Rows[2][k + 3] = m_pFun.MyFloatToStr00(avg[k + 3], m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
				else
					RP_dataSet.Tables["ST_Tab_1"].Rows[2][k + 3] = "/";
			}

			// With bExtral the table is left filled for the caller, and no workbook is opened or
			// saved.
			if (bExtral)
				return true;

			m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
			
			// The arguments mirror the paging loops: 5 header rows, 20 point rows per page, data
			// from column 2, and 16 columns (four time groups) per page.
			m_iTotalPages = GetTotalPages(5, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20, 2, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 16);

			// Example: 45 points give 50 rows and 3 time groups give 14 columns. Then i takes 5,
			// 25 and 45. The do-while runs once for each (k = 2, then 18 ≥ 14), so there are 3
			// pages. The do-while also yields at least one page per row slice.
			for (i = 5; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 20)
			{
				k = 2;
				do
				{
					// Each page is a fresh copy of the template placed after the current last
					// sheet, and is named by its running page number.
					m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
					m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
					iPages++;
					m_TabsSheet.Name = "第"+iPages.ToString()+"页";

					AddTabelPages(m_TabsSheet, iPages.ToString(), m_iTotalPages.ToString(), "A1", "N1");//本页印，全部页数
					AddTabelTitle(m_TabsSheet,"A2","R3");
					AddTabelMeasureUnit(m_TabsSheet, "A32", "J32", true);
					AddTabelDataUnit_SW5(m_TabsSheet);

					m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0, false);
					m_pFun.AddTabelString(m_TabsSheet, "("+m_pFun.charTimesUnit[TimesUnitType - 1]+"数)", "A29", "B29", 1, false);

					AddTabelMiddle(m_TabsSheet,"K32","N32", true);
					AddTabelRight(m_TabsSheet,"O32","R32", true);
					if (bRpNote.Checked)
						m_pFun.AddTabelString(m_TabsSheet, comboBoxDataType.Text, "A31", "R31", 1, true);

					// The four time groups of this page map to the sheet blocks C–F, G–J, K–N and
					// O–R. Table rows 0, 1 and 3 go to sheet rows 4, 5 and 29.
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],0, k, "C4","F4","n");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],0, 4+k, "G4","J4","n");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],0, 8+k, "K4","N4","n");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],0, 12+k, "O4","R4","n");

					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],1, k, "C5","F5");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],1, 4+k, "G5","J5");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],1, 8+k, "K5","N5");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],1, 12+k, "O5","R5");

					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],3, k, "C29","F29");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],3, 4+k, "G29","J29");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],3, 8+k, "K29","N29");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],3, 12+k, "O29","R29");

					// The sign row is written only when both checkboxes are set.
					if (ChBoxLeft.Checked && checkBoxLeft.Checked)
					{
						m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, k, "C30", "F30");
						m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, 4 + k, "G30", "J30");
						m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, 8 + k, "K30", "N30");
						m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, 12 + k, "O30", "R30");
					}

					// Columns 0 and 1 of point rows i to i+20 fill sheet columns 1 and 2 from row
					// 8. The page's 16 group columns start at sheet column 3.
					m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0,0+2,i,i+20,m_TabsSheet,1,8);//序号列
					m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], k,k+16,i,i+20,m_TabsSheet,3,8);

					// The start-time average goes to B28 and the start period number to B6, on
					// every page.
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],2, 1, "B28","B28");

					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],0, 1, "B6","B6","n");
					// Row 2, the averages, is written for this page's columns into sheet row 28.
					m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], k, k + 16, 2, 3, m_TabsSheet, 3, 28);//本页期数

					// The next page covers the next four time groups for the same point rows.
					k=k+16;
				}while(k < RP_dataSet.Tables["ST_Tab_1"].Columns.Count);
			}

			// The workbook is saved once, after all pages are added.
			m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
			return true;
		}
		
		/// <summary>
		/// Lays out column 0 as the point label, then three columns per time starting at column 1:
		/// value, this-period change and total, each divided by 1000. Header rows 0 to 2 hold the
		/// date with its period number, the mean load and the sign name. Point rows start at row 3,
		/// and the "长度" point, when selected, always takes row 3.
		/// </summary>
		private bool SetLF_Tab_1()
		{
			int i, k;
			int iPages = 0;
			int DateTimeType;
			SettlementPoints pPoint;
			TTimesDate pTimesTD;
			TreeNode pNode;
			DataRow ow;
			DataRow OWLength = null;
			DataColumn lumn;
			String s = "";

			RP_dataSet.Tables["ST_Tab_1"].Clear();
			RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();

			ST_Tab_1.Columns.Add();

			ow = RP_dataSet.Tables["ST_Tab_1"].NewRow();							// 创建表中第1行数据
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(ow);
			ow = RP_dataSet.Tables["ST_Tab_1"].NewRow();							// 创建表中第2行数据
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(ow);
			ow = RP_dataSet.Tables["ST_Tab_1"].NewRow();							// 创建表中第3行数据
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(ow);

			// Three columns are added per time, stopping at m_pTimesToTD or the list's end. The
			// per-point loop below walks the same path, so k stays within these columns.
			pTimesTD = m_pTimesFromTD;
			while (pTimesTD != null)
			{
				lumn = ST_Tab_1.Columns.Add();						// 创建表中第4列
				lumn = ST_Tab_1.Columns.Add();						// 创建表中第5列
				lumn = ST_Tab_1.Columns.Add();						// 创建表中第6列
				
				if (pTimesTD == m_pTimesToTD)
					break;
			
				pTimesTD = pTimesTD.Next; 
			}

			DateTimeType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);

			// A row is reserved for the "长度" point before any other point row, so it sits first
			// regardless of its position in the tree.
			pPoint = m_pFun.GetASettlementPoints(m_RpTCB, "长度");
			if (pPoint != null)
				if (checkBoxAllPoint.Checked || pPoint.ThisData.Checked == 7)
				{
					OWLength = RP_dataSet.Tables["ST_Tab_1"].NewRow();							// 与“长度”点对应的表中行数据
					RP_dataSet.Tables["ST_Tab_1"].Rows.Add(OWLength);
				}

			pNode = m_RpTCBNode.FirstNode;
			while (pNode != null)
			{
				pPoint = (SettlementPoints)pNode.Tag;
				if (checkBoxAllPoint.Checked || pPoint.ThisData.Checked == 7)
				{
					label11.Text = pNode.Text;
					label11.Refresh();
					if (pNode.Text == "长度")
					{
						ow = OWLength;
					}
					else
					{
						ow = RP_dataSet.Tables["ST_Tab_1"].NewRow();							// 创建表中第6行以后的数据
						RP_dataSet.Tables["ST_Tab_1"].Rows.Add(ow);
					}


					pTimesTD = m_pTimesFromTD;
					k = 1;
					while (pTimesTD != null)
					{
						
						// The header rows are written inside the per-point loop with the same
						// values on each pass. They are filled only when at least one point is
						// selected.
						RP_dataSet.Tables["ST_Tab_1"].Rows[0][k] = m_pFun.GetTablesDateTime(pTimesTD, DateTimeType)+"("+pTimesTD.ThisTD.TimesN.ToString()+")";
						// The mean load for this time is formatted to one decimal place.
						RP_dataSet.Tables["ST_Tab_1"].Rows[1][k] = m_pFun.GetATimeMeanLoads(m_RpTCB, pTimesTD, checkBoxAllPoint.Checked).ToString("f1");
						RP_dataSet.Tables["ST_Tab_1"].Rows[2][k] = GetSignName(comboBoxLeft.SelectedIndex);

						m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, pTimesTD.ThisTD.ymdhm, pPoint, m_RpTCB.BuildingTimesDate);//取得本测点首次相应时间和本时间的数据信息。除响应期数外，取双精度数


						s = "/";
						if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
						if (pNode.Text == "长度")
						{
							if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
								s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000d, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
						}
						else
						{
							if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
								s = m_pFun.MyFloatToStr00((m_pDetailRES[1].ThisData.fTotalS + pPoint.ThisData.fData) / 1000d, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
						}
						ow[k] = s;


						s = "/";
						if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
							if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
								s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS / 1000d, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
						ow[k + 1] = s;


						s = "/";
						if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
							if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
								s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS / 1000d, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
						ow[k + 2] = s;

						k += 3;

						if (pTimesTD == m_pTimesToTD)
							break;

						pTimesTD = pTimesTD.Next;
					}

					s = SetBuildingPointName(pNode);

					// The marker is added only when the first period differs from the start period
					// and ymdhm is -1; unlike SetSW_Tab_5, there is no "首期" branch.
					if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
						if (m_pDetailRES[0].ThisData.ymdhm == -1)
							s = s + "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
					
					if (m_iRepaired > 0)
						s = s+"*"+m_sRepair+"("+m_iRepaired.ToString()+")";

					ow[0] = s;
				}
				pNode=pNode.NextNode;
			}
	
			// This is drawn on the template before any page is copied from it, so the order
			// relative to GetTabsSheetCopy matters.
			DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "B24", "M24");

			m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
			
			// The layout has 3 header rows, 12 point rows per page, data from column 1, and 12
			// columns (four time groups) per page.
			m_iTotalPages = GetTotalPages(3, RP_dataSet.Tables["ST_Tab_1"].Rows.Count,12,1,RP_dataSet.Tables["ST_Tab_1"].Columns.Count,12);

			// Example: 30 points (33 rows) and 5 times (16 columns) give i = 3, 15, 27 and k = 1,
			// 13, so 6 pages.
			for (i = 3; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 12)
			{
				for (k = 1; k < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; k += 12)
				{

					m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
					m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
					iPages++;
					m_TabsSheet.Name = "第"+iPages.ToString()+"页";
					AddTabelPages(m_TabsSheet, iPages.ToString(), m_iTotalPages.ToString(), "A1", "H1");//本页印，全部页数
					m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A4", "M4", 1, false);//工程施工单位名称
					m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpCurrentBuilding.ThisData.StructType), "A5", "E5", 1, false);
					m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "I5", "M5", 1, false);
					m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.UseFor), "A6", "M6", 1, false);

					AddTabelTitle(m_TabsSheet,"A2","M2");
					AddTabelDate(m_TabsSheet,"H3","M3", true);

					AddTabelMeasureUnit(m_TabsSheet,"A26","H26", true);
					AddTabelDataUnit_LF1(m_TabsSheet);
					AddTabelNote(m_TabsSheet,"A25","M25", true);
					m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A23", "A23", 0, false);
					AddTabelRight(m_TabsSheet,"I26","M26", true);
					// The header at sheet row 8, columns 2, 5, 8 and 11 (the first column of each
					// group), reads "长度/宽度" when a "长度" row was reserved.
					for (int iCount = 2; iCount < 12; iCount += 3)
						if (OWLength == null)
							m_TabsSheet.Cells[8,iCount] = "宽度";
						else
							m_TabsSheet.Cells[8,iCount] = "长度/宽度";

					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],0, k, "B7","D7");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],0, 3+k, "E7","G7");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],0, 6+k, "H7","J7");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],0, 9+k, "K7","M7");

					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],1, k, "B22","D22");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],1, 3+k, "E22","G22");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],1, 6+k, "H22","J22");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet,RP_dataSet.Tables["ST_Tab_1"],1, 9+k, "K22","M22");

					if (ChBoxLeft.Checked && checkBoxLeft.Checked)
					{
						m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, k, "B23", "D23");
						m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 3 + k, "E23", "G23");
						m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 6 + k, "H23", "J23");
						m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 9 + k, "K23", "M23");
					}

					// Column 0 of point rows i to i+12 fills sheet column 1 from row 10, and the
					// page's group columns start at sheet column 2.
					m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0,0+1,i,i+12,m_TabsSheet,1,10);//序号列
					m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], k, k + 12, i, i + 12, m_TabsSheet, 2, 10);

					// The outline picture is inserted into each page only when m_bCanInsertMap is
					// set.
					if (m_bCanInsertMap)
						InsertABuildingsOutline(m_TabsSheet);

				}
			}

			m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
			// DeleteMap runs only after the workbook is saved, and only when m_bProgramMap is set.
			if (m_bProgramMap)
				DeleteMap();
			return true;
		}
	}
}
