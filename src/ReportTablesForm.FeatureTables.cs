/*
 * Builds two feature-point settlement report tables in the DataTable "ST_Tab_1" of RP_dataSet,
 * then writes them into an Excel workbook, one template-copied sheet per page. Both methods walk
 * the direct child nodes of m_RpTCBNode and take every point when checkBoxAllPoint is checked, or
 * otherwise only points whose ThisData.Checked is 7. For each point they fetch detail records into
 * m_pDetailRES with GetPointsDataDetailOfATime and format them with MyFloatToStr00 using the
 * configured unit factor and decimals. Any magnitude of 9.999999e7 or more counts as no value and
 * is shown as "/". Both methods clear the table first, and they read m_pTimesSStartTD and
 * m_pTimesToTD, which must be set beforehand.
 */
using System;
using System.Windows.Forms;
using System.Data;


namespace Settlement10x
{
	partial class ReportTablesForm
	{
		/// <summary>
		/// Lays out one four-column group per period from m_pTimesFromTD through m_pTimesToTD:
		/// height, this-period settlement, total settlement and speed. Column 0 holds the point
		/// name and column 1 the start-period height. Rows 0 to 4 are headers, and each point row
		/// follows from row 5. When bExtral is true it fills the table and returns without touching
		/// Excel.
		/// </summary>
		public bool SetST_Tab_15(bool bExtral)
		{
			int i, j;
			// Column index of the first column of the current period's group; groups start at 2
			// and step by 4.
			int iPerLine = 2;
			int iPages = 0;
			int iTimesType,iTimesUnitType;
			SettlementPoints pNext;
			TTimesDate pTimesDate, pTimesDatePre;
			TreeNode tnPoint;
			DataRow rowData;
			DataColumn column;
			String sTemp = "";
			// Per-column running sums and counts of raw (unconverted) values, used to fill the
			// averages in header row 2.
			double[] fSpeedAverage = null;
			int   [] iSpeedCount = null;

			// Columns are added through the ST_Tab_1 field while cells are addressed through
			// RP_dataSet.Tables["ST_Tab_1"]; the index arithmetic relies on these being the same
			// table.
			RP_dataSet.Tables["ST_Tab_1"].Clear();
			RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
			ST_Tab_1.Columns.Add( );
			ST_Tab_1.Columns.Add( );

			// Five header rows: 0 period numbers, 1 period dates, 2 averages (filled after all
			// points), 3 interval from the previous period, 4 the sign label from comboBoxLeft.
			rowData = RP_dataSet.Tables["ST_Tab_1"].NewRow();
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(rowData);

			rowData = RP_dataSet.Tables["ST_Tab_1"].NewRow();
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(rowData);

			rowData = RP_dataSet.Tables["ST_Tab_1"].NewRow();
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(rowData);

			rowData = RP_dataSet.Tables["ST_Tab_1"].NewRow();
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(rowData);

			rowData = RP_dataSet.Tables["ST_Tab_1"].NewRow();
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(rowData);

			iTimesType = m_pFun.GetDateTimeType( m_RpCfg, m_RpTCB.BuildingTimesDate );
			iTimesUnitType = m_pFun.GetTimesUnitType( m_RpCfg, m_RpTCB.BuildingTimesDate );

			iPerLine = 2;
			// pTimesDatePre starts at the start period, so the first interval in row 3 is measured
			// from m_pTimesSStartTD rather than from the period before m_pTimesFromTD.
			pTimesDate = m_pTimesFromTD;
			pTimesDatePre = m_pTimesSStartTD;
			while( pTimesDate != null )
			{
				// Stops once the period number passes the target's, even if the walk never meets
				// m_pTimesToTD itself.
				if( pTimesDate.ThisTD.TimesN > m_pTimesToTD.ThisTD.TimesN )
					break;

				// Four columns per period, with header text only in the group's first column. With
				// three periods, headers land in columns 2, 6 and 10 and the table ends with 14
				// columns.
				column = ST_Tab_1.Columns.Add( );
				column = ST_Tab_1.Columns.Add( );
				column = ST_Tab_1.Columns.Add( );
				column = ST_Tab_1.Columns.Add( );
				RP_dataSet.Tables["ST_Tab_1"].Rows[0][iPerLine] = pTimesDate.ThisTD.TimesN.ToString();
				RP_dataSet.Tables["ST_Tab_1"].Rows[1][iPerLine] = m_pFun.GetTablesDateTime(pTimesDate, iTimesType);
				// i is what TwoDays returns for this period's date and the previous period's date;
				// GetTablesTimes turns it into row 3's text in the configured time unit.
				i = m_pFun.TwoDays(true, pTimesDate.ThisTD.Year, pTimesDate.ThisTD.Month, pTimesDate.ThisTD.Day, pTimesDate.ThisTD.cHour, pTimesDate.ThisTD.cMinute,
											pTimesDatePre.ThisTD.Year, pTimesDatePre.ThisTD.Month, pTimesDatePre.ThisTD.Day, pTimesDatePre.ThisTD.cHour, pTimesDatePre.ThisTD.cMinute);
				RP_dataSet.Tables["ST_Tab_1"].Rows[3][iPerLine] = m_pFun.GetTablesTimes(i, m_RpCfg, iTimesUnitType);
				RP_dataSet.Tables["ST_Tab_1"].Rows[4][iPerLine] = GetSignName(comboBoxLeft.SelectedIndex);
				
				iPerLine += 4;

				pTimesDatePre = pTimesDate;
				// The identity check makes m_pTimesToTD the last period included.
				if( pTimesDate == m_pTimesToTD )
					break;
				else
					pTimesDate = pTimesDate.Next;
			}
			RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = m_pTimesSStartTD.ThisTD.TimesN.ToString();
			// Sized to the final column count, 2 + 4 × periods, so every column index used below
			// has a slot.
			fSpeedAverage = new double [RP_dataSet.Tables["ST_Tab_1"].Columns.Count];
			iSpeedCount = new int [RP_dataSet.Tables["ST_Tab_1"].Columns.Count];
			for( i = 0; i < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; i ++ )
			{
				fSpeedAverage[i] = 0;
				iSpeedCount[i] = 0;
			}

			// FirstNode/NextNode visit only the direct children of m_RpTCBNode, not deeper
			// descendants.
			tnPoint = m_RpTCBNode.FirstNode;
			while( tnPoint != null )
			{
				pNext = (SettlementPoints)tnPoint.Tag;
				if( checkBoxAllPoint.Checked || pNext.ThisData.Checked == 7 )
				{
					// The loop holds the UI thread, so Refresh forces the label to repaint and
					// show the point being processed.
					label11.Text = tnPoint.Text;
					label11.Refresh( );

					rowData = RP_dataSet.Tables["ST_Tab_1"].NewRow();
					RP_dataSet.Tables["ST_Tab_1"].Rows.Add(rowData);

					// Set when a period's first record (m_pDetailRES[0]) is not the start period,
					// which adds a marker to the point name.
					m_bAddedPoint = false;
					pTimesDate = m_pTimesFromTD;
					iPerLine = 2;
					while( pTimesDate != null )
					{
						if( pTimesDate.ThisTD.TimesN > m_pTimesToTD.ThisTD.TimesN )
							break;

						// m_pDetailRES[1] is read as the record for this period and
						// m_pDetailRES[0] as the point's first record. m_iRepaired is overwritten
						// on each period, so the name suffix uses the count from the last period
						// fetched.
						m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, pTimesDate.ThisTD.ymdhm, pNext.PNext, m_RpTCB.BuildingTimesDate );
						sTemp = "/";
						// A value appears only when the returned record belongs to this very
						// period; otherwise the cell stays "/".
						if( m_pDetailRES[1].ThisData.TimesN == pTimesDate.ThisTD.TimesN )
							if( Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e7 )
						{
							sTemp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot );
							if( m_pDetailRES[0].ThisData.TimesN !=  m_pTimesSStartTD.ThisTD.TimesN )
								m_bAddedPoint = true;
							// Sums are raw values; the unit factor is applied only when the
							// averages are formatted.
							fSpeedAverage[iPerLine] += m_pDetailRES[1].ThisData.fHeight;
							iSpeedCount[iPerLine] ++;
						}
						rowData[iPerLine] = sTemp;

						sTemp = "/";
						// The else binds to the inner bThisS test. When the period matches but
						// bThisS is false, fThisSubS is used. When the period does not match, the
						// cell stays "/".
						if( m_pDetailRES[1].ThisData.TimesN == pTimesDate.ThisTD.TimesN )
							if( m_pDetailRES[1].ThisData.bThisS )
						{
							// The bThisS branch shows fThisS divided by 1000 and appends
							// m_sRepairKH.
							sTemp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS/1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot );
							sTemp += m_sRepairKH;
							fSpeedAverage[iPerLine+1] += m_pDetailRES[1].ThisData.fThisS/1000;
							iSpeedCount[iPerLine+1] ++;
						}
						else if( Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e7 )
						{
							sTemp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot );
							fSpeedAverage[iPerLine+1] += m_pDetailRES[1].ThisData.fThisSubS;
							iSpeedCount[iPerLine+1] ++;
						}
						rowData[iPerLine+1] = sTemp;

						sTemp = "/";
						if( m_pDetailRES[1].ThisData.TimesN == pTimesDate.ThisTD.TimesN )
							if( Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e7 )
						{
							sTemp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot );
							fSpeedAverage[iPerLine+2] += m_pDetailRES[1].ThisData.fTotalS;
							iSpeedCount[iPerLine+2] ++;
						}
						rowData[iPerLine+2] = sTemp;

						sTemp = "/";
						// Speed is m_fSpeedEcof[0] × fThisSubS / ThisDays, and ThisDays > 0 guards
						// the division. With fThisSubS 2.0, ThisDays 4 and a coefficient of 1, the
						// speed is 0.5 before the unit factor. The unscaled ratio is what gets
						// summed.
						if( m_pDetailRES[1].ThisData.TimesN == pTimesDate.ThisTD.TimesN )
							if( Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e7 && m_pDetailRES[1].ThisData.ThisDays > 0 )
						{
							sTemp = m_pFun.MyFloatToStr00(
								m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS/m_pDetailRES[1].ThisData.ThisDays
								, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit]
								, m_RpCfg.ThisCfg.m_iRpSpeedDot );
							fSpeedAverage[iPerLine+3] += m_pDetailRES[1].ThisData.fThisSubS/m_pDetailRES[1].ThisData.ThisDays;
							iSpeedCount[iPerLine+3] ++;
						}
						rowData[iPerLine+3] = sTemp;
	
						iPerLine += 4;
						if( pTimesDate == m_pTimesToTD )
							break;
						pTimesDate = pTimesDate.Next;
					}

					// Name suffixes come from the m_pDetailRES[0] left by the last period's fetch.
					// A ymdhm of -1 gives the m_cAdded text; otherwise the first-period text is
					// used, both with that record's period number.
					sTemp = SetBuildingPointName( tnPoint );
					if( m_bAddedPoint )
					{
						if( m_pDetailRES[0].ThisData.ymdhm == -1 )
							sTemp += "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN.ToString( ) + ")";
						else
							sTemp = sTemp + "*首期(" + m_pDetailRES[0].ThisData.TimesN.ToString( ) + ")";
					}
					if( m_iRepaired > 0 )
						sTemp += "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
					rowData[0] = sTemp;

					// Refetches for the start period alone to fill column 1. It overwrites
					// m_pDetailRES, so it must come after the name is built.
					m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesSStartTD.ThisTD.ymdhm, pNext.PNext, m_RpTCB.BuildingTimesDate );
					sTemp = "/";
					if( m_pDetailRES[1].ThisData.TimesN == m_pTimesSStartTD.ThisTD.TimesN )
						if( Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e7 )
						{
						sTemp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot );
						fSpeedAverage[1] += m_pDetailRES[1].ThisData.fHeight;
						iSpeedCount[1] ++;
					}
					rowData[1] = sTemp;
				}
				tnPoint = tnPoint.NextNode;
			}
			// Columns without any value get 9.9999999e7, which is above the "/" threshold checked
			// for speed columns below.
			for( i = 0; i < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; i ++ )
				if( iSpeedCount[i] != 0 )
					fSpeedAverage[i] = fSpeedAverage[i]/iSpeedCount[i];
				else
					fSpeedAverage[i] = 9.9999999e7;
			RP_dataSet.Tables["ST_Tab_1"].Rows[2][1] = m_pFun.MyFloatToStr00(fSpeedAverage[1], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot );
			for( i = 2; i < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; i += 4 )
			{
				RP_dataSet.Tables["ST_Tab_1"].Rows[2][i] = m_pFun.MyFloatToStr00(fSpeedAverage[i], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot );
				RP_dataSet.Tables["ST_Tab_1"].Rows[2][i+1] = m_pFun.MyFloatToStr00(fSpeedAverage[i+1], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot );
				RP_dataSet.Tables["ST_Tab_1"].Rows[2][i+2] = m_pFun.MyFloatToStr00(fSpeedAverage[i+2], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot );
				// The speed average is an unscaled ratio, so m_fSpeedEcof[0] is folded into the
				// unit factor here.
				if( Math.Abs(fSpeedAverage[i+3]) < 9.999999e7 )
					RP_dataSet.Tables["ST_Tab_1"].Rows[2][i+3] = m_pFun.MyFloatToStr00(
						fSpeedAverage[i+3]
						, m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit]
						, m_RpCfg.ThisCfg.m_iRpSpeedDot);
				else
					RP_dataSet.Tables["ST_Tab_1"].Rows[2][i+3] = "/";
			}

			// The table is now complete; bExtral callers need only the data.
			if( bExtral ) return true;
			m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName  );
			// Pages come from blocks of 20 point rows starting at row 5, crossed with blocks of 16
			// data columns (four periods) starting at column 2.
			m_iTotalPages = GetTotalPages( 5, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20, 2, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 16 );
			// For example, 45 points (rows 5 to 49) give row blocks at 5, 25 and 45. Six periods
			// give 26 columns, so column blocks start at j = 2 and 18, making six sheets. The
			// do-while yields at least one column block per row block even with no periods.
			for( i = 5; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 20 )
			{
				j = 2;
				do
				{
					m_TabsSheet = m_pFun.GetTheLastSheet( m_ExcelBook ); //插入新表
					m_TabsSheet = m_pFun.GetTabsSheetCopy( m_XLTTabsSheet, m_TabsSheet, m_ExcelBook ); //向新表中加入模板
					iPages ++;
					m_TabsSheet.Name = "第"+iPages.ToString()+"页";
					AddTabelPages(m_TabsSheet,iPages.ToString(),m_iTotalPages.ToString(),"A1","N1");
					AddTabelTitle( m_TabsSheet, "A2", "R3");

					AddTabelMeasureUnit(m_TabsSheet, "A32", "J32", true);
					AddTabelDataUnit_ST15( m_TabsSheet );
					m_pFun.AddTabelString( m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0, false  );
					m_pFun.AddTabelString( m_TabsSheet, "(" + m_pFun.charTimesUnit[ iTimesUnitType - 1 ] + "数)", "A29", "B29", 1, false );

					AddTabelMiddle(m_TabsSheet, "K32", "N32", true);
					AddTabelRight(m_TabsSheet, "O32", "R32", true);

					if( bRpNote.Checked )
						m_pFun.AddTabelString( m_TabsSheet, comboBoxDataType.Text, "A31", "R31", 1, true );

					// Header rows 0, 1, 3 and 4 of the four period groups in this column block (j,
					// j+4, j+8, j+12) each go to a four-cell range across the sheet.
					m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j, "C4", "F4", "n" );
					m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 4+j, "G4", "J4", "n" );
					m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 8+j, "K4", "N4", "n" );
					m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 12+j, "O4", "R4", "n" );

					m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, j, "C5", "F5" );
					m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 4+j, "G5", "J5" );
					m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 8+j, "K5", "N5" );
					m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 12+j, "O5", "R5" );

					m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, j, "C29", "F29" );
					m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, 4+j, "G29", "J29" );
					m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, 8+j, "K29", "N29" );
					m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, 12+j, "O29", "R29" );
					
					// The sign row is written only when both check boxes are ticked.
					if( ChBoxLeft.Checked && checkBoxLeft.Checked )
					{
						m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, j, "C30", "F30"  );
						m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, 4+j, "G30", "J30" );
						m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, 8+j, "K30", "N30"  );
						m_pFun.AddDataSetCellToTabel( m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, 12+j, "O30", "R30" );
					}

					// Copies the name and start-height columns, then the current 16-column period
					// block, for the current 20 point rows.
					m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 2, i, i + 20, m_TabsSheet, 1, 8);
					m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j + 16, i, i + 20, m_TabsSheet, 3, 8);
					m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 1, "B28", "B28");
					m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 1, "B6", "B6", "n");

					// Writes the averages row (row 2) for this column block into sheet row 28.
					m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j+16, 2, 3, m_TabsSheet, 3, 28); //C28
					j += 16;
				} while( j < RP_dataSet.Tables["ST_Tab_1"].Columns.Count );
			}
			
			// Saved once, after every page sheet has been added.
			m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
			
			return true;
		}
		/// <summary>
		/// 计算特征点沉降统计表1-6
		/// </summary>
		private bool SetST_Tab_16( )
		{
			// Produces one row per point over nine columns for the single period m_pTimesToTD. The
			// columns are: 0 name, 1 first-record height, 2 height, 3 fHeightLast, 4 this-period
			// settlement, 5 this-period speed, 6 total settlement, 7 average total speed and 8
			// notes. j counts pages.
			int i, j = 0;
			int iTimesType;
			SettlementPoints pNext;
			TreeNode tnPoint;
			DataRow rowData;
			String sTemp = "";

			RP_dataSet.Tables["ST_Tab_1"].Clear();
			RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
			for( i = 0; i < 9; i ++ )
				ST_Tab_1.Columns.Add( );
			// A blank leading row, so point rows start at index 1, where the page loop begins.
			rowData = RP_dataSet.Tables["ST_Tab_1"].NewRow();
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(rowData);

			iTimesType = m_pFun.GetDateTimeType( m_RpCfg, m_RpTCB.BuildingTimesDate );
			tnPoint = m_RpTCBNode.FirstNode;
			while( tnPoint != null )
			{
				pNext = (SettlementPoints)tnPoint.Tag;
				if( checkBoxAllPoint.Checked || pNext.ThisData.Checked == 7 )
				{
					label11.Text = tnPoint.Text;
					label11.Refresh( );

					rowData = RP_dataSet.Tables["ST_Tab_1"].NewRow();
					RP_dataSet.Tables["ST_Tab_1"].Rows.Add(rowData);

					// One fetch covering the whole span from the start period to the target
					// period.
					m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm, pNext.PNext, m_RpTCB.BuildingTimesDate );
					m_bAddedPoint = false;

					sTemp = SetBuildingPointName( tnPoint );
					rowData[0] = sTemp;

					sTemp = "/";
					if( m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN )
						if( Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e7 )
							sTemp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot );
					rowData[2] = sTemp;

					sTemp = "/";
					// Unlike the height column, fHeightLast is not tied to the record being the
					// target period.
					if( Math.Abs(m_pDetailRES[1].ThisData.fHeightLast) < 9.999999e7 )
						sTemp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeightLast, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot );
					rowData[3] = sTemp;

					sTemp = "/";
					// The else binds to the bThisS test, as in SetST_Tab_15.
					if( m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN )
						if( m_pDetailRES[1].ThisData.bThisS )
						{
						sTemp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS/1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot );
						sTemp += m_sRepairKH;
					}
					else if( Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e7 )
						sTemp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot );
					rowData[4] = sTemp;

					sTemp = "/";
					if( m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN )
						if( Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e7 && m_pDetailRES[1].ThisData.ThisDays > 0 )
						{
						sTemp = m_pFun.MyFloatToStr00(
							m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS/m_pDetailRES[1].ThisData.ThisDays
							, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit]
							, m_RpCfg.ThisCfg.m_iRpSpeedDot );
					}
					rowData[5] = sTemp;


					sTemp = "/";
					// Total settlement is shown even when the latest record is not the target
					// period; that record's date is then appended in parentheses.
					if( Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e7 )
					{
						sTemp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot );
						if( m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN )
							sTemp = sTemp + "(" + m_pFun.GetTablesDateTime(m_pDetailRES[1], iTimesType) + ")";
					}
					rowData[6] = sTemp;

					sTemp = "/";
					// Average total speed is m_fSpeedEcof[0] × fTotalS / TotalDays, guarded by
					// TotalDays > 0.
					if( Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e7  && m_pDetailRES[1].ThisData.TotalDays > 0 )
					{
						sTemp = m_pFun.MyFloatToStr00(
							m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fTotalS/m_pDetailRES[1].ThisData.TotalDays
							, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit]
							, m_RpCfg.ThisCfg.m_iRpSpeedDot);
					}
					rowData[7] = sTemp;

					sTemp = "";
					// A note appears only when the first record is not the start period and a
					// total exists. A ymdhm of -1 replaces the note with the m_cAdded-prefixed
					// form.
					if( m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN )
						if( Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e7 )
					{
						sTemp = "首期"+ m_pFun.GetTablesDateTime(m_pDetailRES[0], iTimesType) + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
				
						if( m_pDetailRES[0].ThisData.ymdhm == -1 )
							sTemp = m_cAdded+"*首期"+ m_pFun.GetTablesDateTime(m_pDetailRES[0], iTimesType) + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
					}
					if( m_iRepaired > 0 )
						sTemp += "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
					rowData[8] = sTemp;

					sTemp = "/";
					// Column 1 is filled last, from the first record rather than the start period.
					if( Math.Abs( m_pDetailRES[0].ThisData.fHeight ) < 9.999999e7 )
					{
						sTemp = m_pFun.MyFloatToStr00(m_pDetailRES[0].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot );
					}
					rowData[1] = sTemp;
				}
				tnPoint = tnPoint.NextNode;
			}

			m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName  );
			// 25 point rows per sheet starting at row 1, with all nine columns on each page.
			m_iTotalPages = GetTotalPages( 1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 25, 1, 2, 12 );
			for( i = 1; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 25 )
			{
				m_TabsSheet = m_pFun.GetTheLastSheet( m_ExcelBook ); //插入新表
				m_TabsSheet = m_pFun.GetTabsSheetCopy( m_XLTTabsSheet, m_TabsSheet, m_ExcelBook ); //向新表中加入模板
				j ++;
				m_TabsSheet.Name = "第"+j.ToString()+"页";
				AddTabelPages(m_TabsSheet,j.ToString(),m_iTotalPages.ToString(),"A1","G1");

				m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A4", "G4", 1, false   );
				// The target period's number and date fill the heading area; the start period's
				// number goes into B8.
				m_pFun.ReplaceCellString( m_TabsSheet, "A3", "I3", "n", m_pTimesToTD.ThisTD.TimesN.ToString()  );
				m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(m_pTimesToTD, iTimesType), "A7", "I7", 1, false   );
				m_pFun.ReplaceCellString( m_TabsSheet, "B8", "B8", "n", m_pTimesSStartTD.ThisTD.TimesN.ToString() );

				AddTabelTitle( m_TabsSheet, "A2", "I2");
				AddTabelMeasureUnit(m_TabsSheet, "E37", "I37", true);
				AddTabelDataUnit_ST16( m_TabsSheet );
				AddTabelNote(m_TabsSheet, "A36", "I36", true);
				AddTabelLeft(m_TabsSheet, "A6", "D6", true);
				AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
				AddTabelRight(m_TabsSheet, "H6", "I6", true);

				// Copies all nine columns of the current 25-row block into the sheet.
				m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 9, i, i + 25, m_TabsSheet, 1, 10);
			}

			// Saved once, after every page sheet has been added.
			m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
			return true;
		}

	}
}
