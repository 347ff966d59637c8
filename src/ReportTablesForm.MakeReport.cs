/*
 * Handles the report form's save button and the option controls around it. button2_Click builds a
 * default file name from the selected tree nodes and period combo boxes, then asks for a save
 * location. It then opens an Excel template workbook chosen by BuildingID and a sheet chosen by
 * the table-type index, and calls the matching SetXX_Tab_N method. Those steps share the fields
 * m_Excel, m_XLTTabsBook and m_XLTTabsSheet, so the workbook and sheet are always assigned before
 * a filler runs. The period combo-box handlers keep the three selected indices in order, and the
 * checkbox handlers enable or disable the inputs that depend on them.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
	public partial class ReportTablesForm : System.Windows.Forms.Form
	{
		#region	——事件处理函数——	事件处理函数
		//保存
		private void button2_Click(object sender, System.EventArgs e)
		{
			// The helper gets the current Excel instance and its result is stored back, so one
			// instance is reused across saves; a null result ends the save before any dialog is
			// shown.
			m_Excel = m_pFun.GetExcel(m_Excel);
			if (m_Excel == null)	return;

			// The base name comes from the project, building and TCB nodes, and the table type and
			// period range are appended below.
			string strXlsFileName = m_pFun.GetFullName(m_RpCurrentProjectNode, m_RpCurrentBuildingNode,m_RpTCBNode, false);
			// A colon is not allowed in a Windows file name, so each ':' in the table-type text
			// becomes '_'.
			string strType = comboBoxTableType.Text.Replace(':','_');
			// BuildingID 14 names the file with the current point node and the text before the
			// first ':' of each period combo; if the text has no ':', the whole text is used.
			// Every other type uses 1-based selected indices, so indices 0, 2 and 4 give
			// "(1-3-5期)".
			if (m_RpTCB.ThisData.BuildingID == 14)
				strXlsFileName += ("-" + m_RpCurrentPointNode.Text + "-" + strType + "(" + CmBoxSS.Text.Split(':')[0].ToString() + "-" + CmBoxTabS.Text.Split(':')[0].ToString()
					+ "-" + CmBoxTabE.Text.Split(':')[0].ToString() + "期)");
			else
				strXlsFileName += ("-" + strType + "(" + (CmBoxSS.SelectedIndex + 1).ToString() + "-" + (CmBoxTabS.SelectedIndex + 1).ToString() + "-" + (CmBoxTabE.SelectedIndex + 1).ToString() + "期)");
			
			// The dialog is limited to .xls, and its title uses the display name of the building
			// type.
			saveFileDialog1.DefaultExt = "xls";
			saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
			saveFileDialog1.Title = "保存" + m_pFun.GetABuildingIDName(m_RpTCB.ThisData.BuildingID) + "观测报表";
			saveFileDialog1.FileName = strXlsFileName;

			// Only OK goes on to generate the report; a cancel leaves the workbook, the label and
			// Excel's visibility untouched.
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				//获取配置
				GetAndSaveCFG();
				// label11 is shown while the sheet is filled and hidden again at the end, but only
				// on the path that reaches the close step; an early return below skips that step
				// and leaves the label showing.
				label11.Visible = true;
				// The outer switch picks the template workbook by BuildingID. IDs 0, 3, 4 and 13
				// share one template. For an ID not listed here no branch runs, and control goes
				// straight to the close-and-show step.
				switch (m_RpTCB.ThisData.BuildingID)
				{
					case 0:		//沉降
					case 3:		//桥梁
					case 4:		//管道
					case 13:	//裂缝及地表塌陷
					{
						// The template is looked up in the folder of the running executable; a
						// null workbook ends the save at once.
						m_XLTTabsBook = m_pFun.GetExcelXLTTabsBook(m_Excel, System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\沉降报表样式.xls");
						if (m_XLTTabsBook == null)		return;

						// The table-type index plus one selects both the case and the number
						// prefix of the sheet name, so the combo list order must match this
						// numbering. For example, index 5 gives case 6 and the sheet
						// "6_沉降监测成果表(含略图)".
						switch (comboBoxTableType.SelectedIndex + 1)
						{
							case 1:		//	1_高程成果表
							{
								// The sheet is fetched by exact name, and a null result returns
								// before the filler runs, so a filler is only called with
								// m_XLTTabsSheet assigned.
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_高程成果表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetST_Tab_1();
							}
							break;
							case 2:		//	2_沉降监测成果表(无略图)
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_沉降监测成果表(无略图)", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetST_Tab_2();
							}
							break;
							case 3:		//	3_沉降点高程成果表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("3_沉降点高程成果表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetST_Tab_3();
							}
							break;
							case 4:		//	4_沉降数据汇总表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("4_沉降数据汇总表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetST_Tab_4();
							}
							break;
							// Case 5 has no sheet and writes nothing; it still falls through to
							// closing the book and showing Excel.
							case 5:		//	5_建筑物倾斜观测---没有第5个表，此处只是为了明显的区分表
							break;
							case 6:		//	6_沉降监测成果表(含略图)
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("6_沉降监测成果表(含略图)", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetST_Tab_6();
							}
							break;
							case 7:		//	7_沉降监测成果表(含略图-附沉降量)
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("7_沉降监测成果表(含略图-附沉降量)", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetST_Tab_7();
							}
							break;
							case 8:		//	8_沉降观测表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("8_沉降观测表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetST_Tab_8();
							}
							break;
							case 9:		//	9_沉降观测记录C4-4
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("9_沉降观测记录C4-4", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								// From case 9 on, the filler reports success; false returns at
								// once and skips the close step.
								bool iRes = SetST_Tab_9();
								if (!iRes)		return;
							}
							break;
							case 10:		//	10_建筑物沉降观测记录TJ37
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("10_建筑物沉降观测记录TJ37", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								bool iRes = SetST_Tab_10();
								if (!iRes)		return;
							}
							break;
							case 11:
							{	//	11_综合分析表
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("11_综合分析表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								bool iRes = SetST_Tab_11();
								if (!iRes)		return;
							}
							break;
							case 12:		//	12_沉降观测记录表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("12_沉降观测记录表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								bool iRes = SetST_Tab_12();
								if (!iRes)		return;
							}
							break;
							case 13:		//	13_建筑物沉降观测记录NJ
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("13_建筑物沉降观测记录NJ", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								bool iRes = SetST_Tab_13();
								if (!iRes)		return;

							}
							break;
							case 14:		//	14_建筑物沉降观测记录NJ(无略图)
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("14_建筑物沉降观测记录NJ(无略图)", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								bool iRes = SetST_Tab_14();
								if (!iRes)		return;
							}
							break;
							case 15:		//15_沉降观测成果表NF
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("15_沉降观测成果表NF", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								// If the start period and the from-period carry the same TimesN,
								// m_pTimesFromTD is moved to its Next node before filling. For
								// example, both at TimesN 3 make the from-period the following
								// node. The field itself is changed, so later code sees the
								// advanced node; the same guard appears before each cumulative
								// table below.
								if (m_pTimesSStartTD.ThisTD.TimesN == m_pTimesFromTD.ThisTD.TimesN)
									m_pTimesFromTD = m_pTimesFromTD.Next;

								bool iRes = SetST_Tab_15(false);
								if (!iRes)		return;
							}
							break;
							case 16:		//	16_竖向位移监测日报表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("16_竖向位移监测日报表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								bool iRes = SetST_Tab_16();
								if (!iRes)		return;
							}
							break;
							case 17:		//	17_竖向位移监测日报表(图)
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("17_竖向位移监测日报表(图)", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								bool iRes = SetST_Tab_17();
								if (!iRes)		return;
							}
							break;
							case 18:		//	18_建筑物沉降观测成果表JS
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("18_建筑物沉降观测成果表JS", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								// The same from-period advance as in case 15, applied before this
								// table is filled.
								if (m_pTimesSStartTD.ThisTD.TimesN == m_pTimesFromTD.ThisTD.TimesN)
									m_pTimesFromTD = m_pTimesFromTD.Next;

								bool iRes = SetST_Tab_18();
								if (!iRes)		return;
							}
							break;
							case 19:		//	19_沉降监测数据表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("19_沉降监测数据表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetST_Tab_19();
							}
							break;
							case 20:		//	20_沉降观测记录表2
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("20_沉降观测记录表2", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								bool iRes = SetST_Tab_20();
								if (!iRes)		return;
							}
							break;
							case 21:		//	21_沉降观测成果表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("21_沉降观测成果表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								bool iRes = SetST_Tab_21();
								if (!iRes)		return;
							}
							break;
						}
					}
					break;
					case 11:	//水平位移
					{
						// Horizontal displacement uses its own template. The point type then
						// decides which of two table lists the combo index refers to.
						m_XLTTabsBook = m_pFun.GetExcelXLTTabsBook(m_Excel, System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\水平位移报表样式.xls");
						if (m_XLTTabsBook == null)		return;

						// For point type 0, the same combo index maps to different sheets than in
						// the other branch. For example, index 2 (case 3) selects the sheet "5_…"
						// here but "3_…" in the else branch.
						if (m_pFun.GetBuildingsPointType(m_RpTCB) == 0)
						{
							switch (comboBoxTableType.SelectedIndex + 1)
							{
								case 1:		//	1_水平位移观测成果表
								{
									m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_水平位移观测成果表", m_XLTTabsBook);
									if (m_XLTTabsSheet == null)		return;

									bool iRes = SetSPWY_Tab_1();
									if (!iRes)		return;
								}
								break;
								case 2:		//	2_水平位移观测记录
								{
									m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_水平位移观测记录", m_XLTTabsBook);
									if (m_XLTTabsSheet == null)		return;

									bool iRes = SetSPWY_Tab_2();
									if (!iRes)		return;
								}
								break;
								// In this list the case numbers no longer match the sheet
								// prefixes: case 3 opens sheet 5, case 4 opens sheet 6 and case 5
								// opens sheet 7.
								case 3:		//	5_水平位移和竖向位移监测日报表
								{
									m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("5_水平位移和竖向位移监测日报表", m_XLTTabsBook);
									if (m_XLTTabsSheet == null)		return;

									bool iRes =SetSPWY_Tab_JL_5();
									if (!iRes)		return;
								}
								break;
								case 4:		//	6_水平位移和竖向位移监测日报表(图)
								{
									m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("6_水平位移和竖向位移监测日报表(图)", m_XLTTabsBook);
									if (m_XLTTabsSheet == null)		return;

									bool iRes =SetSPWY_Tab_JL_6();
									if (!iRes)		return;
								}
								break;
								case 5:		//7_水平位移观测成果表2
								{
									m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("7_水平位移观测成果表2", m_XLTTabsBook);
									if (m_XLTTabsSheet == null)		return;

									// The from-period advance runs here before the type-0 variant
									// of table 7.
									if (m_pTimesSStartTD.ThisTD.TimesN == m_pTimesFromTD.ThisTD.TimesN)
										m_pTimesFromTD = m_pTimesFromTD.Next;

									bool iRes =SetSPWY_Tab_7(false);
									if (!iRes)		return;
								}
								break;
							}
						}
						else
						{
							// For non-zero point types, cases 1 to 7 match sheet prefixes 1 to 7.
							// Cases 1, 2, 5, 6 and 7 call the ZB fillers, and cases 3 and 4 call
							// SetSPWY_Tab_3 and SetSPWY_Tab_4.
							switch (comboBoxTableType.SelectedIndex + 1)
							{
								case 1:		//	1_水平位移观测成果表
								{
									m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_水平位移观测成果表", m_XLTTabsBook);
									if (m_XLTTabsSheet == null)		return;

									bool iRes = SetSPWY_Tab_ZB_1();
									if (!iRes)		return;
								}
								break;
								case 2:		//	2_水平位移观测记录
								{
									m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_水平位移观测记录", m_XLTTabsBook);
									if (m_XLTTabsSheet == null)		return;

									bool iRes = SetSPWY_Tab_ZB_2();
									if (!iRes)		return;
								}
								break;
								case 3:		//	3_水平位移坐标观测成果表
								{
									m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("3_水平位移坐标观测成果表", m_XLTTabsBook);
									if (m_XLTTabsSheet == null)		return;

									bool iRes =SetSPWY_Tab_3();
									if (!iRes)		return;
								}
								break;
								case 4:		//	4_水平位移坐标观测记录
								{
									m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("4_水平位移坐标观测记录", m_XLTTabsBook);
									if (m_XLTTabsSheet == null)		return;

									bool iRes =SetSPWY_Tab_4();
									if (!iRes)		return;
								}
								break;
								case 5:		//	5_水平位移和竖向位移监测日报表
								{
									m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("5_水平位移和竖向位移监测日报表", m_XLTTabsBook);
									if (m_XLTTabsSheet == null)		return;

									bool iRes =SetSPWY_Tab_ZB_5();
									if (!iRes)		return;
								}
								break;
								case 6:		//	6_水平位移和竖向位移监测日报表(图)
								{
									m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("6_水平位移和竖向位移监测日报表(图)", m_XLTTabsBook);
									if (m_XLTTabsSheet == null)		return;

									bool iRes =SetSPWY_Tab_ZB_6();
									if (!iRes)		return;
								}
								break;
								case 7:		//7_水平位移观测成果表2
								{
									m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("7_水平位移观测成果表2", m_XLTTabsBook);
									if (m_XLTTabsSheet == null)		return;

									// The same from-period advance as the other cumulative tables,
									// applied before the ZB variant of table 7.
									if (m_pTimesSStartTD.ThisTD.TimesN == m_pTimesFromTD.ThisTD.TimesN)
										m_pTimesFromTD = m_pTimesFromTD.Next;

									bool iRes =SetSPWY_Tab_ZB_7(false);
									if (!iRes)		return;
								}
								break;
							}
						}
					}break;
					case 12:	//支撑轴力
					{
						// Strut axial-force reports: cases 1 to 3 ignore any filler result, while
						// case 4 applies the from-period advance and checks its result.
						m_XLTTabsBook = m_pFun.GetExcelXLTTabsBook(m_Excel, System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\支撑轴力报表样式.xls");
						if (m_XLTTabsBook == null)		return;

						switch (comboBoxTableType.SelectedIndex + 1)
						{
							case 1:		//	1_支撑轴力监测成果表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_支撑轴力监测成果表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetZCZL_Tab_1();
							}
							break;
							case 2:		//	2_支撑轴力监测日报表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_支撑轴力监测日报表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetZCZL_Tab_2();
							}
							break;
							case 3:		//	3_支撑轴力监测日报表(图)
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("3_支撑轴力监测日报表(图)", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetZCZL_Tab_3();
							}
							break;
							case 4:		//4_支撑轴力监测成果表2
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("4_支撑轴力监测成果表2", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								if (m_pTimesSStartTD.ThisTD.TimesN == m_pTimesFromTD.ThisTD.TimesN)
									m_pTimesFromTD = m_pTimesFromTD.Next;

								bool iRes = SetZCZL_Tab_4(false);
								if (!iRes)		return;
							}
							break;
						}
					}break;
					case 14:	//深层位移
					{
						// BuildingID 14 is the same type whose file name includes the current
						// point node above; its three cases do not check a filler result.
						m_XLTTabsBook = m_pFun.GetExcelXLTTabsBook(m_Excel, System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\深层位移报表样式.xls");
						if (m_XLTTabsBook == null)		return;

						switch (comboBoxTableType.SelectedIndex + 1)
						{
							case 1:		//	1_倾斜观测成果表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_倾斜观测成果表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetSCWY_Tab_1();
							}
							break;
							case 2:		//2_倾斜观测记录表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_倾斜观测记录表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetSCWY_Tab_2();
							}
							break;
							case 3:		//	3_深层水平位移监测日报表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("3_深层水平位移监测日报表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetSCWY_Tab_3();
							}
							break;
						}
					}break;
					case 15:	//地下水位
					{
						// For water-level reports, only case 5 applies the from-period advance and
						// checks the filler result.
						m_XLTTabsBook = m_pFun.GetExcelXLTTabsBook(m_Excel, System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\水位报表样式.xls");
						if (m_XLTTabsBook == null)		return;

						switch (comboBoxTableType.SelectedIndex + 1)
						{
							case 1:		//	1_变形监测水位观测记录
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_变形监测水位观测记录", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetSW_Tab_1();
							}
							break;
							case 2:		//	2_水位观测记录
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_水位观测记录", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetSW_Tab_2();
							}
							break;
							case 3:		//	3_地下水位监测日报表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("3_地下水位监测日报表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetSW_Tab_3();
							}
							break;
							case 4:		//	4_地下水位监测日报表(图)
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("4_地下水位监测日报表(图)", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetSW_Tab_4();
							}
							break;
							case 5:		//5_水位观测成果表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("5_水位观测成果表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								if (m_pTimesSStartTD.ThisTD.TimesN == m_pTimesFromTD.ThisTD.TimesN)
									m_pTimesFromTD = m_pTimesFromTD.Next;

								bool iRes = SetSW_Tab_5(false);

								if (!iRes)		return;
							}
							break;
						}
					}break;
					case 16:	//裂缝
					{
						// For crack reports, only case 5 applies the from-period advance and
						// checks the filler result; cases 1 to 4 fill without a check.
						m_XLTTabsBook = m_pFun.GetExcelXLTTabsBook(m_Excel, System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\裂缝报表样式.xls");
						if (m_XLTTabsBook == null)		return;

						switch (comboBoxTableType.SelectedIndex + 1)
						{
							case 1:		//	1_变形监测裂缝观测
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_变形监测裂缝观测", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetLF_Tab_1();
							}
							break;
							case 2:		//2_裂缝观测记录BJ
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_裂缝观测记录BJ", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetLF_Tab_2();
							}
							break;
							case 3:		//	3_裂缝观测记录SH
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("3_裂缝观测记录SH", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetLF_Tab_3();
							}
							break;
							case 4:		//	4_裂缝监测日报表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("4_裂缝监测日报表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								SetLF_Tab_4();
							}
							break;
							case 5:		//	5_裂缝观测成果表
							{
								m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("5_裂缝观测成果表", m_XLTTabsBook);
								if (m_XLTTabsSheet == null)		return;

								if (m_pTimesSStartTD.ThisTD.TimesN == m_pTimesFromTD.ThisTD.TimesN)
									m_pTimesFromTD = m_pTimesFromTD.Next;

								bool iRes = SetLF_Tab_5(false);
								if (!iRes)		return;
							}
							break;
						}
					}break;
				}

				// The template book is closed through the helper and its return value replaces the
				// field. Excel is then made visible so the user sees the generated report; this is
				// reached only when no branch returned early.
				m_XLTTabsBook = m_pFun.CloseTabsBook(m_XLTTabsBook);
				
				label11.Text = "";
				label11.Visible = false;
				m_Excel.Visible = true;
			}

		}	//end	//保存

		/// <summary>
		/// Keeps SS ≤ TabS ≤ TabE by index. Raising SS pushes both others up to it; for example,
		/// SS=3, TabS=1, TabE=2 makes both 3. Setting SelectedIndex in code raises their own change
		/// handlers, which check again.
		/// </summary>
		private void CmBoxSS_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (CmBoxSS.SelectedIndex > CmBoxTabS.SelectedIndex)
				CmBoxTabS.SelectedIndex = CmBoxSS.SelectedIndex;
			if (CmBoxSS.SelectedIndex > CmBoxTabE.SelectedIndex)
				CmBoxTabE.SelectedIndex = CmBoxSS.SelectedIndex;
		}

		/// <summary>
		/// A start index below SS is snapped back up to SS, and a start past the end pushes TabE
		/// along. Assigning CmBoxTabS inside its own handler raises this handler once more, and by
		/// then the conditions already hold.
		/// </summary>
		private void CmBoxTabS_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (CmBoxTabS.SelectedIndex < CmBoxSS.SelectedIndex)
				CmBoxTabS.SelectedIndex = CmBoxSS.SelectedIndex;
			if (CmBoxTabS.SelectedIndex > CmBoxTabE.SelectedIndex)
				CmBoxTabE.SelectedIndex = CmBoxTabS.SelectedIndex;
		}

		/// <summary>
		/// The end index cannot drop below the start index; it is raised back to it.
		/// </summary>
		private void CmBoxTabE_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (CmBoxTabE.SelectedIndex < CmBoxTabS.SelectedIndex)
				CmBoxTabE.SelectedIndex = CmBoxTabS.SelectedIndex;
		}

		/// <summary>
		/// The page combo and text box are usable only while the paging option is checked.
		/// </summary>
		private void checkBoxPages_CheckedChanged(object sender, System.EventArgs e)
		{
			comboBoxPage.Enabled = checkBoxPages.Checked;
			textBoxPage.Enabled = checkBoxPages.Checked;
		}

		/// <summary>
		/// The unit combo and text box follow the unit checkbox.
		/// </summary>
		private void ChBoxTabUnit_CheckedChanged(object sender, System.EventArgs e)
		{
			CmBoxUnit.Enabled = ChBoxTabUnit.Checked;
			textBoxUnit.Enabled = ChBoxTabUnit.Checked;
		}

		/// <summary>
		/// comboBoxLeft needs both the outer and the inner checkbox. The inner box is disabled
		/// whenever the outer one is off, so it can only be toggled while the outer box is on.
		/// </summary>
		private void ChBoxLeft_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxLeft.Enabled = ChBoxLeft.Checked;
			checkBoxLeft.Enabled = ChBoxLeft.Checked;
			comboBoxLeft.Enabled = ChBoxLeft.Checked && checkBoxLeft.Checked;
		}

		/// <summary>
		/// Same rule for the middle section: the text box and inner checkbox follow ChBoxMiddle,
		/// and the combo needs both boxes checked.
		/// </summary>
		private void ChBoxMiddle_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxMiddle.Enabled = ChBoxMiddle.Checked;
			checkBoxMiddle.Enabled = ChBoxMiddle.Checked;
			comboBoxMiddle.Enabled = ChBoxMiddle.Checked && checkBoxMiddle.Checked;
		}

		/// <summary>
		/// Same rule for the right section: the text box and inner checkbox follow ChBoxRight, and
		/// the combo needs both boxes checked.
		/// </summary>
		private void ChBoxRight_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxRight.Enabled = ChBoxRight.Checked;
			checkBoxRight.Enabled = ChBoxRight.Checked;
			comboBoxRight.Enabled = ChBoxRight.Checked && checkBoxRight.Checked;
		}

		/// <summary>
		/// This looks only at the inner box; the outer handler above handles the case where the
		/// outer box is off.
		/// </summary>
		private void checkBoxRight_CheckedChanged(object sender, System.EventArgs e)
		{
			comboBoxRight.Enabled = checkBoxRight.Checked;
		}

		private void checkBoxLeft_CheckedChanged(object sender, System.EventArgs e)
		{
			comboBoxLeft.Enabled = checkBoxLeft.Checked;
		}

		private void checkBoxMiddle_CheckedChanged(object sender, System.EventArgs e)
		{
			comboBoxMiddle.Enabled = checkBoxMiddle.Checked;
		}

		/// <summary>
		/// The data-type combo first follows bRpNote. It is then forced off for BuildingIDs 0, 3, 4
		/// and 13, the group that shares the settlement template. IDs 1, 2 and any unlisted ID keep
		/// the first setting.
		/// </summary>
		private void bRpNote_CheckedChanged(object sender, System.EventArgs e)
		{
			comboBoxDataType.Enabled = bRpNote.Checked;		//记录格式 原始 整平

			switch (m_RpTCB.ThisData.BuildingID)
			{
				case 0:		//	0沉降
				{
					comboBoxDataType.Enabled = false;
				}
				break;
				case 1:		//	1主体倾斜
				{
				}break;
				case 2:		//	2基坑
				{
				}break;
				case 3:		//	3桥梁
				{
					comboBoxDataType.Enabled = false;
				}break;
				case 4:		//	4管道
				{
					comboBoxDataType.Enabled = false;
				}break;
				case 13:	//	13裂缝及地表塌陷
				{
					comboBoxDataType.Enabled = false;
				}break;
			}
		}

		/// <summary>
		/// The map name box and its browse button are usable only while the add-map option is
		/// checked.
		/// </summary>
		private void checkBoxAddMap_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxMapName.Enabled = checkBoxAddMap.Checked;
			button3.Enabled = checkBoxAddMap.Checked;
		}
		#endregion		
	}
}
