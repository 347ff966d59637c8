/*
 * Two report builders fill Excel worksheets copied from a template sheet with settlement
 * statistics for the selected project, building and period range. SetST_Tab_11 writes a single
 * page. That page holds two blocks of extremes: rows 8–11 come from GetSTMaxMinData, and rows
 * 16–18 come from GetSTMaxMinErrorsData under a ReportCfg built from the form's checkboxes.
 * SetST_Tab_12 first asks for header strings in a dialog and stores them in a file beside the
 * executable. It then builds one seven-column DataTable row per point and writes the table 15 rows
 * per sheet. Both read shared form state (m_pFun, m_Excel, m_XLTTabsSheet, the selected tree nodes
 * and the start/end period records m_pTimesSStartTD and m_pTimesToTD) and end by saving the
 * workbook under saveFileDialog1.FileName.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Settlement10x
{
	public partial class ReportTablesForm: Form
	{
		#region 设置报表基本表
		//设置第11类表:：大楼沉降汇总表(按时间统计)。
		private Boolean SetST_Tab_11()
		{
			// i numbers the sheet pages; this table has only one page, so it becomes 1 before use.
			int i=0, iType, intValue;
			string strEcof;
			// Holders that track a maximum start at 0 and those that track a minimum start at
			// 99999999; later branches test iTimes (or fh0) to tell whether a holder was filled.
			TMapNotes tnMax = new TMapNotes(0, 0, "", null, 0);
			TMapNotes tnMin = new TMapNotes(99999999, 0, "", null, 0);
			TMapNotes tnMaxSpeed = new TMapNotes(0, 0, "", null, 0);
			TMapNotes tnMaxTemporary = new TMapNotes(0, 0, "", null, 0);
			TMapNotes tErrorsMax = new TMapNotes(0, 0, "", null, 0);
			TMapNotes tErrorsMin = new TMapNotes(99999999, 0, "", null, 0);
			TMapNotes tErrorsMaxSpeed = new TMapNotes(0, 0, "", null, 0);
			// This holder starts at 99999999, unlike its counterpart tnMaxTemporary, which starts
			// at 0.
			TMapNotes tErrorsMaxTemporary = new TMapNotes(99999999, 0, "", null, 0);

			// The workbook at the chosen save path is opened, and a copy of the template sheet is
			// placed after its last sheet; that copy is the page filled below.
			m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
			m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
			m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
			i++;
			m_TabsSheet.Name = "第"+i.ToString()+"页";

			// The page indicator reads page 1 of 1 across B1:M1.
			AddTabelPages(m_TabsSheet, i.ToString(), "1", "B1", "M1");
			m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "C4", "C4", 0, false);
			// When a layer node is selected, the building cell shows "building-layer" instead of
			// the building name alone.
			if(m_RpCurrentBuildingLayerNode == null)
				m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentBuildingNode.Text, "E4", "G4", 0, false);
			else
				m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentBuildingNode.Text + "-" + m_RpTCBNode.Text, "E4", "G4", 0, false);
			// The point count follows checkBoxAllPoint, the same flag passed to the statistics
			// calls below.
			m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetRealPointNum(m_RpTCB, checkBoxAllPoint.Checked).ToString(), "I4", "I4", 0, false);
			// iType selects the date format used for every date string on this sheet.
			iType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
			m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(m_pTimesSStartTD, iType) + "～"+m_pFun.GetTablesDateTime(m_pTimesToTD, iType), "L4", "M4", 0, false);
			// Periods are counted inclusively, e.g. start period 3 and end period 7 give 5.
			m_pFun.AddTabelString(m_TabsSheet, (m_pTimesToTD.ThisTD.TimesN-m_pTimesSStartTD.ThisTD.TimesN+1).ToString(), "O4", "O4", 0, false);

			// Fills the four holders in place; each later block reads only its own holder.
			m_pFun.GetSTMaxMinData(m_RpTCB, checkBoxAllPoint.Checked, m_pTimesSStartTD, m_pTimesToTD,
									tnMax, tnMin, tnMaxSpeed, tnMaxTemporary);
			// "/" is the placeholder written into every cell of a row that has no data.
			strEcof = "/";
			//沉降最大；
			if(tnMax.iTimes != 0)
			{
				// Row 8 layout, repeated for rows 9–11 and 16–18: C point name, D from～to dates, E
				// period count, F value, G a derived figure.
				m_pFun.AddTabelString(m_TabsSheet, tnMax.cName, "C8", "C8", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(tnMax.tFrom,iType) + "～" + m_pFun.GetTablesDateTime(tnMax.tTo,iType), "D8", "D8", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, tnMax.iTimes.ToString(), "E8", "E8", 0, false);
				// The value is scaled by the factor for the configured settlement unit and rounded
				// to the configured settlement decimals.
				strEcof = m_pFun.MyFloatToStr00(tnMax.fValue, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F8", "F8", 0, false);
				// The days between tFrom and tTo turn the value into a daily rate, e.g. 12 over 30
				// days gives 0.4 before the speed coefficient and unit factor are applied.
				intValue = m_pFun.TwoDays(true, tnMax.tTo, tnMax.tFrom);
				strEcof = m_pFun.MyFloatToStr00(tnMax.fValue/intValue, m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G8", "G8", 0, false);
			}
			else//测量数据最少，没有计算数据。
			{
				// With no extreme found, all five cells of the row get "/".
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "C8", "C8", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "D8", "D8", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "E8", "E8", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F8", "F8", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G8", "G8", 0, false);
			}

			//回弹最大；
			strEcof = "/";
			// Row 9 uses the same layout for the minimum holder.
			if(tnMin.iTimes != 0)
			{
				m_pFun.AddTabelString(m_TabsSheet, tnMin.cName, "C9", "C9", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(tnMin.tFrom,iType) + "～" + m_pFun.GetTablesDateTime(tnMin.tTo,iType), "D9", "D9", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, tnMin.iTimes.ToString(), "E9", "E9", 0, false);
				strEcof = m_pFun.MyFloatToStr00(tnMin.fValue, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F9", "F9", 0, false);
				intValue = m_pFun.TwoDays(true, tnMin.tTo, tnMin.tFrom);
				strEcof = m_pFun.MyFloatToStr00(tnMin.fValue/intValue, m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G9", "G9", 0, false);
			}
			else//测量数据最少，没有计算数据。
			{
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "C9", "C9", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "D9", "D9", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "E9", "E9", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F9", "F9", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G9", "G9", 0, false);
			}

			//瞬时沉降最大
			strEcof = "/";
			// Row 10 uses the same layout for the instantaneous-settlement holder.
			if(tnMaxSpeed.iTimes != 0)
			{
				m_pFun.AddTabelString(m_TabsSheet, tnMaxSpeed.cName, "C10", "C10", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(tnMaxSpeed.tFrom, iType) + "～" + m_pFun.GetTablesDateTime(tnMaxSpeed.tTo,iType), "D10", "D10", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, tnMaxSpeed.iTimes.ToString(), "E10", "E10", 0, false);
				strEcof = m_pFun.MyFloatToStr00(tnMaxSpeed.fValue, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F10", "F10", 0, false);
				intValue = m_pFun.TwoDays(true, tnMaxSpeed.tTo, tnMaxSpeed.tFrom);
				strEcof = m_pFun.MyFloatToStr00(tnMaxSpeed.fValue/intValue, m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G10", "G10", 0, false);
			}
			else//测量数据最少，没有计算数据。
			{
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "C10", "C10", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "D10", "D10", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "E10", "E10", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F10", "F10", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G10", "G10", 0, false);
			}

			//倾斜最大；
			strEcof = "/";
			// This row is chosen by fh0 > 0 instead of iTimes != 0, unlike the three rows above
			// it.
			if(tnMaxTemporary.fh0 > 0)
			{
				m_pFun.AddTabelString(m_TabsSheet, tnMaxTemporary.cName, "C11", "C11", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(tnMaxTemporary.tFrom, iType) + "～" + m_pFun.GetTablesDateTime(tnMaxTemporary.tTo,iType), "D11", "D11", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, tnMaxTemporary.iTimes.ToString(), "E11", "E11", 0, false);
				strEcof = m_pFun.MyFloatToStr00(tnMaxTemporary.fValue, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F11", "F11", 0, false);
				intValue = m_pFun.TwoDays(true, tnMaxTemporary.tTo, tnMaxTemporary.tFrom);
				strEcof = m_pFun.MyFloatToStr00(tnMaxTemporary.fValue/intValue, m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G11", "G11", 0, false);
			}
			else//测量数据最少，没有计算数据。
			{
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "C11", "C11", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "D11", "D11", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "E11", "E11", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F11", "F11", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G11", "G11", 0, false);
			}

			// The second block's settings: when checkBoxAllErrors is unchecked, only inputed pairs
			// are considered.
			ReportCfg rfg = new ReportCfg();
			rfg.bOnlyInputedPairs = !checkBoxAllErrors.Checked;//仅统计疑似异常的点===》统计全部
			// These pair and period settings are passed unchanged to GetSTMaxMinErrorsData.
			rfg.iNoFromTimes = 2; rfg.iNoFromDays = 0; rfg.bToLastTime = false; rfg.iNoToTimes = 1; rfg.iNoToDays = 0;

			// Fills the second set of holders, which go into rows 16–18.
			m_pFun.GetSTMaxMinErrorsData(m_RpTCB, checkBoxAllPoint.Checked, rfg, m_pTimesSStartTD, m_pTimesToTD,
									tErrorsMax, tErrorsMin, tErrorsMaxSpeed, tErrorsMaxTemporary);
			//沉降最大；
			strEcof = "/";
			if(tErrorsMax.iTimes != 0)
			{
				m_pFun.AddTabelString(m_TabsSheet, tErrorsMax.cName, "C16", "C16", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(tErrorsMax.tFrom,iType) + "～" + m_pFun.GetTablesDateTime(tErrorsMax.tTo,iType), "D16", "D16", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, tErrorsMax.iTimes.ToString(), "E16", "E16", 0, false);
				strEcof = m_pFun.MyFloatToStr00(tErrorsMax.fValue, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F16", "F16", 0, false);
				// Here column G shows fh0 scaled by the tilt coefficient and rounded to the tilt
				// decimals, not a speed divided by days.
				strEcof = m_pFun.MyFloatToStr00(tErrorsMax.fh0, m_fTitlEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpClinDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G16", "G16", 0, false);
			}
			else//测量数据最少，没有计算数据。
			{
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "C16", "C16", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "D16", "D16", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "E16", "E16", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F16", "F16", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G16", "G16", 0, false);
			}

			//回弹最大；
			strEcof = "/";
			// Row 17 uses the same layout for the minimum holder of the second block.
			if(tErrorsMin.iTimes != 0)
			{
				m_pFun.AddTabelString(m_TabsSheet, tErrorsMin.cName, "C17", "C17", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(tErrorsMin.tFrom,iType) + "～" + m_pFun.GetTablesDateTime(tErrorsMin.tTo,iType), "D17", "D17", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, tErrorsMin.iTimes.ToString(), "E17", "E17", 0, false);
				strEcof = m_pFun.MyFloatToStr00(tErrorsMin.fValue, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F17", "F17", 0, false);
				strEcof = m_pFun.MyFloatToStr00(tErrorsMin.fh0, m_fTitlEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpClinDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G17", "G17", 0, false);
			}
			else//测量数据最少，没有计算数据。
			{
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "C17", "C17", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "D17", "D17", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "E17", "E17", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F17", "F17", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G17", "G17", 0, false);
			}

			//瞬时沉降最大
			strEcof = "/";
			// Row 18 uses the same layout for the instantaneous holder of the second block.
			if(tErrorsMaxSpeed.iTimes != 0)
			{
				m_pFun.AddTabelString(m_TabsSheet, tErrorsMaxSpeed.cName, "C18", "C18", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(tErrorsMaxSpeed.tFrom, iType) + "～" + m_pFun.GetTablesDateTime(tErrorsMaxSpeed.tTo,iType), "D18", "D18", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, tErrorsMaxSpeed.iTimes.ToString(), "E18", "E18", 0, false);
				strEcof = m_pFun.MyFloatToStr00(tErrorsMaxSpeed.fValue, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F18", "F18", 0, false);
				strEcof = m_pFun.MyFloatToStr00(tErrorsMaxSpeed.fh0, m_fTitlEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpClinDot);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G18", "G18", 0, false);
			}
			else//测量数据最少，没有计算数据。
			{
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "C18", "C18", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "D18", "D18", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "E18", "E18", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "F18", "F18", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strEcof, "G18", "G18", 0, false);
			}

			//买好框、设置标注、增加公式。
			AddTabelTitle(m_TabsSheet, "B2", "O2");
			AddTabelDate(m_TabsSheet, "B3", "D3", true);
			AddTabelMeasureUnit(m_TabsSheet, "I3", "O3", true);
			AddTabelDataUnit_ST11(m_TabsSheet);
			AddTabelNote(m_TabsSheet, "B21", "O21", true);
			AddTabelLeft(m_TabsSheet, "B22", "F22", true);
			AddTabelMiddle(m_TabsSheet, "G22", "K22", true);
			AddTabelRight(m_TabsSheet, "L22", "O22", true);
			// The workbook is written to the path chosen in the save dialog.
			m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
			return true;
		}
		#endregion
		#region 设置恩施基础项目
		//设置恩施表(12)：建筑物沉降分析。
		private bool SetST_Tab_12()
		{
			// yi numbers the pages. m_iTimesDays ends up as the latest-period day count of the
			// last point that had one. m_iTimesS holds the total days of a point spanning exactly
			// the selected start-to-end range.
			int i,yi=0, m_iTimesN, m_iTimesUnit, m_iTimesDays=0, m_iTimesS=0;
			SettlementPoints ppTmpSP;
			System.Windows.Forms.TreeNode ChildNode;
			System.Data.DataRow addrow;
			string str = "", strFileName;
			string m_sTimes = "";

			// The header file is kept per project/building/layer and lives in the executable's
			// folder.
			strFileName = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + m_pFun.GetFullName(m_RpCurrentProjectNode, m_RpCurrentBuildingNode, m_RpTCBNode, false) + "-报表EnS.hed";
			// After loading, fields 0, 1, 4 and 5 are overwritten with current data, so only the
			// remaining fields carry over from earlier runs.
			TabHeaderStrings fTabHeader = GetTabHeader(strFileName);
			fTabHeader.Strs.String0 = m_RpCurrentProjectNode.Text;
			TSTProject tpPJ = (TSTProject)m_RpCurrentProjectNode.Tag;
			fTabHeader.Strs.String1 = m_pFun.FromBytesToString(tpPJ.ThisPJ.SetName);
			fTabHeader.Strs.String4 = m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument);
			fTabHeader.Strs.String5 = m_pFun.SetJDDate(m_RpTCB.ThisData.JDDate);

			EnShiHeaderForm fTabHeaderForm = new EnShiHeaderForm(fTabHeader);
			// Cancelling the dialog returns false before any table or workbook work starts.
			if(fTabHeaderForm.ShowDialog() != DialogResult.OK)
				return false;
			// The edited header is saved before the report is built, so the next run preloads
			// these values.
			SaveTabHeader(strFileName, fTabHeader);
			fTabHeaderForm.Dispose();

			// Rows and columns are both cleared so the shared table can be rebuilt with this
			// report's column set.
			RP_dataSet.Tables["ST_Tab_1"].Clear();
			RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();

			// Seven unnamed columns are added; they are addressed by index 0–6 below.
			for(i=0;i<7;i++)
				ST_Tab_1.Columns.Add();	//"点名";"日期";"高程";"本次";"抬升/沉降";"平均速率";"备注";

			// Row 0 stays blank; the paging loop starts at index 1, so this row is never written
			// to a sheet.
			addrow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
			RP_dataSet.Tables["ST_Tab_1"].Rows.Add(addrow);

			// m_iTimesN is the date display format and m_iTimesUnit the time-unit type used in the
			// summary text.
			m_iTimesN = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
			m_iTimesUnit = m_pFun.GetTimesUnitType(m_RpCfg, m_RpTCB.BuildingTimesDate);
			//测量设计点
			ChildNode = m_RpTCBNode.FirstNode;
			// Walks the direct child nodes of the selected building node; each point node carries
			// a SettlementPoints in Tag.
			while(ChildNode !=null)
			{
				ppTmpSP = (SettlementPoints)ChildNode.Tag;
				// A point is listed when all points are requested or when it is marked as used for
				// periods.
				if (checkBoxAllPoint.Checked || ppTmpSP.ThisData.Checked == (int)PointUsed.TimeUsed)
				{
					// The label is refreshed on each point to show progress during a long run.
					label11.Text = ChildNode.Text; label11.Refresh();

					addrow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
					RP_dataSet.Tables["ST_Tab_1"].Rows.Add(addrow);

					// Loads m_pDetailRES for this point over the selected range; below, element 0
					// is read as the first-period record and element 1 as the latest record. The
					// returned count appears in the remark column.
					m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm, ppTmpSP.PNext, m_RpTCB.BuildingTimesDate);
					m_bAddedPoint = false;
					str = SetBuildingPointName(ChildNode);
					addrow[0] = str;	//"点名"
					// The date column always shows the end period's date, followed by its period
					// number in parentheses.
					addrow[1] = m_pFun.GetTablesDateTime(m_pTimesToTD, m_iTimesN) + "(" + m_pTimesToTD.ThisTD.TimesN.ToString() + ")"; //"日期";
					str = "/";
					// Height is written only if the latest record is the end period and its
					// magnitude is below 99999990; larger values are treated as absent and leave
					// "/".
					if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
						if(System.Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 99999990.0)
							str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[ m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
					addrow[2] = str;	//"高程"
					str = "/";
					if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
					{
						// fThisS is divided by 1000 before unit scaling, while the fallback
						// fThisSubS is not.
						if (m_pDetailRES[1].ThisData.bThisS)//有本次值；
						{
							str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS/1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
							str += m_sRepairKH;//在动态时，补数据与否不影响
							// m_iTimesDays is overwritten for each point, so the summary text uses
							// the last value set.
							m_iTimesDays = m_pDetailRES[1].ThisData.ThisDays;
						}
						else if(System.Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 99999990.0)//没有本次值，有侧回值；
						{	
							str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
							m_iTimesDays = m_pDetailRES[1].ThisData.ThisDays;
						}
					}
					addrow[3] = str;	//"本次"
					str = "/";
					if (System.Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999990.0)
					{
						str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
						// When the latest record is older than the end period, its own date is
						// appended so the cumulative value is not mistaken for the end period's.
						if(m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
							str += "(" + m_pFun.GetTablesDateTime(m_pDetailRES[1], m_iTimesN) + ")";
					}
					addrow[4] = str;	//"抬升/沉降"
					str = "/";
					// Average rate = cumulative value / total days, e.g. 24 over 120 days gives
					// 0.2 before scaling; it is written only when TotalDays > 0.
					if (System.Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999990.0 && m_pDetailRES[1].ThisData.TotalDays > 0)
						str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS/m_pDetailRES[1].ThisData.TotalDays, m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
					addrow[5] = str;	//"平均速率"
					str = "";
					if (System.Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999990.0)
					{
						// The remark names the first period used and its number.
						str = "首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], m_iTimesN) + "(" +  m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
						if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
						{
							// When that first period is not the selected start period and its
							// ymdhm is -1, the remark is prefixed with the m_cAdded marker.
							if(m_pDetailRES[0].ThisData.ymdhm == -1)//无论是增加的，还是修改的；
								str = m_cAdded + "*首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], m_iTimesN) + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
						}
					}
					// The repaired-data count from the detail load is appended to the remark.
					if(m_iRepaired>0)
					{
						str += "*" + m_sRepair +"(" + m_iRepaired.ToString() + ")"; 
					}
					addrow[6] = str;	//"备注"
					// m_iTimesS is taken only from a point whose records span exactly the selected
					// start and end periods.
					if(System.Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999990.0 )
						if(m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
							if(m_pDetailRES[0].ThisData.TimesN == m_pTimesSStartTD.ThisTD.TimesN)
								m_iTimesS = m_pDetailRES[1].ThisData.TotalDays;
				}
				// The walk advances to the next sibling whether or not the point was listed.
				ChildNode = ChildNode.NextNode;
			}
			#region 获得任意期选择的期数和天数
			m_sTimes = "0(天)";
			// Period numbers are padded to two digits, e.g. 5 becomes "05"; charTimesUnit is
			// indexed with m_iTimesUnit - 1, so the unit type is 1-based.
			m_sTimes = "本期为第" +m_pTimesToTD.ThisTD.TimesN.ToString("d2") + "期," 
				+ m_pFun.GetTablesTimes(m_iTimesDays, m_RpCfg, m_iTimesUnit) + m_pFun.charTimesUnit[m_iTimesUnit - 1] + ";"
				+ "从第" + m_pTimesSStartTD.ThisTD.TimesN.ToString("d2") + "期到第" + m_pTimesToTD.ThisTD.TimesN.ToString("d2") + "期,"
				+ m_pFun.GetTablesTimes(m_iTimesS, m_RpCfg, m_iTimesUnit) + m_pFun.charTimesUnit[m_iTimesUnit - 1] + ".";
			#endregion
			//统计平均荷载
			string strMeanLoas_B = m_pFun.GetATimeMeanLoads(m_RpTCB, m_pTimesToTD, checkBoxAllPoint.Checked).ToString("f1");

			//最后：画楼体图、写平面图数据文件、插Excel图于工作表。
			DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "B12", "K12");
			// The building outline is drawn before any page sheets are copied from the template.
			m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);

			m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 15,   1, 2, 12);
			// Paging starts at index 1 to skip the blank row, with 15 rows per page: 31 rows give
			// i = 1 and 16 (two pages), while 32 rows add a third page at i = 31.
			for(i=1;i<RP_dataSet.Tables["ST_Tab_1"].Rows.Count;i+=15)
			{
				// Each page is a fresh copy of the template appended after the current last sheet.
				m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
				m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
				yi++;
				m_TabsSheet.Name = "第"+yi.ToString()+"页";

				AddTabelPages(m_TabsSheet, yi.ToString(), m_iTotalPages.ToString(), "B1", "H1");
				// The same header strings, period summary and mean load are written on every page.
				m_pFun.AddTabelString(m_TabsSheet, fTabHeader.Strs.String0, "C4", "D5", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, fTabHeader.Strs.String1, "F4", "H5", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, fTabHeader.Strs.String2, "K4", "K5", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, fTabHeader.Strs.String3, "C6", "D7", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, fTabHeader.Strs.String4, "G6", "H7", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, fTabHeader.Strs.String5, "K6", "K7", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, fTabHeader.Strs.String6, "C8", "D9", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, fTabHeader.Strs.String7, "G8", "H9", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, fTabHeader.Strs.String8, "K8", "K9", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, m_sTimes, "C10", "H11", 0, false);
				m_pFun.AddTabelString(m_TabsSheet, strMeanLoas_B, "K10", "K11", 0, false);

				AddTabelTitle(m_TabsSheet, "B2", "K2");
				AddTabelDate(m_TabsSheet, "B3", "F3", true);

				// The unit row 30 is filled only when its checkbox is ticked.
				if (ChBoxTabUnit.Checked == true)
				{
					m_pFun.AddTabelString(m_TabsSheet, textBoxUnit.Text, "B30", "C30", 0, false);
					m_pFun.AddTabelString(m_TabsSheet, CmBoxUnit.Text, "D30", "K30", 0, false);
				}

				AddTabelDataUnit_ST12(m_TabsSheet);
				AddTabelLeft2(m_TabsSheet, "B31", "C31", "B32");
				AddTabelMiddle2(m_TabsSheet, "D31", "G31", "D32");
				AddTabelRight2(m_TabsSheet, "H31", "J31", "H32");
				AddTabelNote(m_TabsSheet, "B33", "K33", true);
				
				//写从表格到Excel工作表。
				m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 3, i, i+15, m_TabsSheet, 2, 15);
				// Together with the call above, the column ranges 0–3, 3–4, 4–6 and 6–7 cover all
				// seven table columns and are written with target column arguments 2, 6, 8 and 11.
				m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 3, 4, i, i+15, m_TabsSheet, 6, 15);
				m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 4, 6, i, i+15, m_TabsSheet, 8, 15);
				m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 6, 7, i, i+15, m_TabsSheet, 11, 15);

				// The outline picture is inserted on each page when insertion is enabled.
				if (m_bCanInsertMap) InsertABuildingsOutline(m_TabsSheet);
			}

			// The workbook is saved before the map is removed, and removal happens only when
			// m_bProgramMap is set.
			m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
			if(m_bProgramMap) DeleteMap();
			return true;
		}

		#endregion
	}
}
