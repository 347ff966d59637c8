/*
 * Loads the data series behind a horizontal-displacement line map, sets up the period selectors
 * and drawing parameters, and handles the context menu and the regression detail report. Each
 * loader rebuilds m_pPointData as a list whose first node is an empty header. It also sets the
 * labels and the data-file and sheet names for that series, and returns false when the list under
 * the header is empty. SetMapCfgs copies building and config values into the shared
 * m_MapParameters. SetUpDowns reads the first loaded node, so it needs a non-empty series, and
 * writes the chosen period numbers back into m_MapParameters, which the report text then prints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
	public partial class SPWY_LineMapForm : Form
	{
		/// <summary>
		/// Finds the period number whose date matches the first loaded data node, using
		/// TwoDoublesCmp with tolerance 0.5, and falls back to period 1 when nothing matches;
		/// m_pPointData.Next must be non-null or this throws.
		/// </summary>
		private void SetUpDowns()
		{
			TTimesDate pTimesDate;
			int iTimes = 1;
			// The walk starts at BuildingTimesDate.Next, skipping the list's head node.
			pTimesDate = m_cCurrentBuilding.BuildingTimesDate.Next;
			for (; pTimesDate != null; pTimesDate = pTimesDate.Next)
			{
				if (m_pFun.TwoDoublesCmp(m_pPointData.Next.ThisData.ymdhm, pTimesDate.ThisTD.ymdhm, 0.5) == 0)
				{
					iTimes = pTimesDate.ThisTD.TimesN;
					break;
				}
			}

			this.comboBox6.Items.Clear();
			this.comboBox3.Items.Clear();
			this.comboBox4.Items.Clear();
			this.comboBox6.Enabled = false;
			this.comboBox3.Enabled = false;
			this.comboBox4.Enabled = false;

			// comboBox3 and comboBox4 receive the same period list, so the from and to selectors
			// always index the same entries.
			m_pFun.AddTimesDatesToComboBox(m_cCurrentBuilding.BuildingTimesDate, this.comboBox3, this.comboBox4);
			m_pFun.AddTimesDatesToComboBox(m_cCurrentBuilding.BuildingTimesDate, this.comboBox6, null);

			// Clamps a stored start period that is beyond the available entries; e.g. with 12
			// entries and m_iFromTime 15 it becomes 1, giving SelectedIndex 0 below instead of an
			// out-of-range index.
			if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime > this.comboBox6.Items.Count)
			{
				m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = 1;
			}

			if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
			{
				this.comboBox6.SelectedIndex = iTimes - 1;
			}
			else
			{
				if (iTimes > m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime)
				{
					this.comboBox6.SelectedIndex = iTimes - 1;
				}
				else
				{
					this.comboBox6.SelectedIndex = m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime - 1;
				}
			}

			// The drawing range starts at the calculation start and ends at the last period in the
			// list.
			this.comboBox3.SelectedIndex = this.comboBox6.SelectedIndex;
			this.comboBox4.SelectedIndex = this.comboBox6.Items.Count - 1;

			this.comboBox4.Enabled = true;
			this.comboBox6.Enabled = !m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap;
			this.comboBox3.Enabled = true;

			// SelectedIndex is zero-based while period numbers are one-based, hence the +1 on each
			// value written back.
			m_MapParameters.iStartHTimes = this.comboBox6.SelectedIndex + 1;

			m_MapParameters.iFromTimes = this.comboBox3.SelectedIndex + 1;
			m_MapParameters.iToTimes = this.comboBox4.SelectedIndex + 1;

		}

		/// <summary>
		/// Replaces the series with the building's mean displacement, computed from m_iFromTime
		/// with mean type 1, and writes the calculation log into a freshly created information
		/// form.
		/// </summary>
		private bool GetOneBuildingsMean()
		{
			m_pPointData = m_pFun.DeletePointData(m_pPointData);

			if (ShowInsertPForm != null)
			{
				// The previous information form is disposed before being replaced, so repeated
				// loads do not accumulate undisposed forms.
				ShowInsertPForm.Dispose();
			}
			ShowInsertPForm = new TInformationForm();
			m_pPointData = new TSettlementPointData();

			// Forces mean type 1 into the shared config, overwriting whatever was stored there,
			// before the calculation reads it.
			m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType = 1;
			m_pPointData.Next = m_pFun.GetOneSectionMeanData(m_cCurrentBuilding, m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType, m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime, false, 0, m_MapParameters.LineMapCfg.ThisCfg.m_cPointType, this.ShowInsertPForm.richTextBox1, true);
			// Takes the second-to-last element of Lines; when the log ends with a line break the
			// final element is empty, so this is the last written line. A log with fewer than two
			// lines makes the index negative and throws.
			button1.Text = ShowInsertPForm.richTextBox1.Lines[ShowInsertPForm.richTextBox1.Lines.Length - 2];
			if (m_pPointData.Next != null)
			{
				button1.Visible = true;
				m_pPointData.Next.ThisData.Days = 0;
			}
			// Label text names the building, the layer and the displacement type derived from the
			// configured point type and the layer's point type.
			this.ViewDataFile1.Text = "查看平均水平位移: " + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName)
				+ "(" + m_pFun.GetWYType(m_MapParameters.LineMapCfg.ThisCfg.m_cPointType, m_pFun.GetBuildingsPointType(m_pCommonMessage.CurrentBuildingLayer)) + ") 的原始绘图数据";

			// Data-file and sheet names are overwritten by every loader, so they always describe
			// the most recently loaded series.
			m_cDataFileName = m_pFun.GetFullName(m_pCommonMessage.CurrentProject, m_pCommonMessage.CurrentBuilding, m_cTCB, false) + "(" + m_pFun.GetWYType(m_MapParameters.LineMapCfg.ThisCfg.m_cPointType, m_pFun.GetBuildingsPointType(m_pCommonMessage.CurrentBuildingLayer)) + ")-平均位移-绘图数据";
			m_cSheetName = m_pFun.FromBytesToString(m_cTCB.ThisData.BuildingName);
			this.RegressInformation.Text = "平均水平位移分析详细资料...";
			// Labels and names are set even when no data was produced; only the return value
			// reports the empty result.
			if (m_pPointData.Next == null) return false;
			return true;
		}

		/// <summary>
		/// 调入指定点沉降量
		/// </summary>
		private bool LoadErrorPointFile()
		{
			// Builds a difference series between the two named points and stores their plan
			// distance in m_MapParameters.fDistance. Both names must resolve to points, because
			// the lookups are used without null checks.
			double x, y, x1, y1, fDistance;
			string titlestr;
			string a;
			TSettlementPointData p;
			PointsDataDetail pDataDetail1, pDataDetail2;
			m_pPointData = m_pFun.DeletePointData(m_pPointData);

			SettlementPoints pPoint1 = m_pFun.GetASettlementPoints(m_cCurrentBuilding, m_cErrorPointName1);
			x = pPoint1.ThisData.x;
			y = pPoint1.ThisData.y;
			pDataDetail1 = m_pFun.GetPointsDataDetail(pPoint1.PNext, m_cCurrentBuilding.BuildingTimesDate);

			SettlementPoints pPoint2 = m_pFun.GetASettlementPoints(m_cCurrentBuilding, m_cErrorPointName2);
			x1 = pPoint2.ThisData.x;
			y1 = pPoint2.ThisData.y;
			pDataDetail2 = m_pFun.GetPointsDataDetail(pPoint2.PNext, m_cCurrentBuilding.BuildingTimesDate);

			// Euclidean distance in the plane; points at (0,0) and (3,4) give 5.
			fDistance = Math.Sqrt((x1 - x) * (x1 - x) + (y1 - y) * (y1 - y));
			m_MapParameters.fDistance = fDistance;
			m_pPointData = new TSettlementPointData();
			m_pPointData.Next = null;
			// Both detail lists are combined into one series, after which they are freed; only
			// their header nodes remain.
			m_pPointData.Next = m_pFun.FromDataDetailToTSettlementPointDataError(pDataDetail1.Next, pDataDetail2.Next, 2);
			pDataDetail1.Next = m_pFun.DeleteDataDetail(pDataDetail1.Next);

			pDataDetail2.Next = m_pFun.DeleteDataDetail(pDataDetail2.Next);

			//确定高度之和为正, 否则交换两点
			p = m_pPointData.Next;
			// fDistance is reused here as the running sum of H. The 1e-7 threshold means a zero
			// sum, including an empty series, also triggers the swap, so names and title flip even
			// when the method then returns false.
			fDistance = 0.0;
			for (; p != null; p = p.Next)
			{
				fDistance += p.ThisData.H;
			}
			if (fDistance < 0.0000001)
			{
				// The title lists the names in swapped order before the fields themselves are
				// swapped, so title and fields agree afterwards.
				titlestr = "沉降差:" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "/" + m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName) + ":[" + m_cErrorPointName2 + "]-[" + m_cErrorPointName1 + "]";
				this.Text = titlestr;
				a = m_cErrorPointName1;
				m_cErrorPointName1 = m_cErrorPointName2;
				m_cErrorPointName2 = a;

				// Negating every H makes the sum positive; H values -2 and -3 (sum -5) become 2
				// and 3 (sum 5).
				p = m_pPointData.Next;
				for (; p != null; p = p.Next)
				{
					p.ThisData.H = -p.ThisData.H;
				}
			}
			if (m_pPointData.Next == null) return false;
			return true;
		}

		/// <summary>
		/// 调入沉降点
		/// </summary>
		private bool LoadPointFile()
		{
			// Point type 1 uses the 11_1 detail reader, and its conversion honours m_iFromTime and
			// the configured point type. Every other type uses the 16 reader and a plain
			// conversion with argument 0.
			PointsDataDetail pDataDetail;
			m_pPointData = new TSettlementPointData();
			TSettlementPointData p = m_pPointData;
			p.Next = null;
			SettlementPoints pPoint = m_pFun.GetASettlementPoints(m_cCurrentBuilding, m_cPointName);
			if (pPoint.ThisData.PointsType == 1)
			{
				pDataDetail = m_pFun.GetPointsDataDetail11_1(pPoint.PNext, m_cCurrentBuilding.BuildingTimesDate);
				p.Next = m_pFun.FromDetailToPointData1_11(pDataDetail.Next, m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime, m_pLineMapCfg.ThisCfg.m_cPointType);
			}
			else
			{
				pDataDetail = m_pFun.GetPointsDataDetail16(pPoint.PNext, m_cCurrentBuilding.BuildingTimesDate);
				p.Next = m_pFun.FromDataDetailToTSettlementPointData(pDataDetail.Next, 0);
			}

			// The detail list is freed once converted; the series no longer depends on it.
			pDataDetail.Next = m_pFun.DeleteDataDetail(pDataDetail.Next);

			ViewDataFile1.Text = "查看水平位移点: " + m_cPointName
				+ "(" + m_pFun.GetWYType(m_MapParameters.LineMapCfg.ThisCfg.m_cPointType, m_pFun.GetBuildingsPointType(m_pCommonMessage.CurrentBuildingLayer)) + ") 的原始绘图数据";

			// Data-file name is the project/building full name plus the point name and
			// displacement type; the sheet is named after the point.
			m_cDataFileName = m_pFun.GetFullName(m_pCommonMessage.CurrentProject, m_pCommonMessage.CurrentBuilding, m_cTCB, false);
			m_cDataFileName += "-" + m_cPointName + "(" + m_pFun.GetWYType(m_MapParameters.LineMapCfg.ThisCfg.m_cPointType, m_pFun.GetBuildingsPointType(m_pCommonMessage.CurrentBuildingLayer)) + ")-绘图数据";
			m_cSheetName = m_cPointName;
			if (m_pPointData.Next == null) return false;
			return true;
		}

		/// <summary>
		/// Binds the drawing canvas, the building's period list and the line-map config into
		/// m_MapParameters, and resets the regressed flag and the point distance.
		/// </summary>
		private void SetMapCfgs(Graphics Canvas)
		{
			m_MapParameters.Canvas = Canvas;
			m_MapParameters.TimesDate = m_cCurrentBuilding.BuildingTimesDate;
			m_MapParameters.bHaveRegressed = false;

			//绘图 配置
			m_MapParameters.LineMapCfg = m_pLineMapCfg;
			// TimesN is read from the head node of the period list. A start period past TimesN-2
			// resets to 1; with TimesN 10, a start of 9 resets while 8 is kept.
			if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime > m_MapParameters.TimesDate.ThisTD.TimesN - 2)
			{
				m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = 1;
			}

			m_MapParameters.iDaysOfPerTime = m_cCurrentBuilding.ThisData.DaysOfPerTime;
			m_MapParameters.cUnitDaysOfPerTime = m_cCurrentBuilding.ThisData.cUnitDaysOfPerTime;
			m_MapParameters.iMeasureTimes = m_cCurrentBuilding.ThisData.MeasureTimes;

			// Map type 1, the difference map, uses the building's MaxErrorSettlement limit; other
			// types use MaxSettlement.
			if (m_iMapType == 1) m_MapParameters.fMaxSettlement = m_cCurrentBuilding.ThisData.MaxErrorSettlement;
			else m_MapParameters.fMaxSettlement = m_cCurrentBuilding.ThisData.MaxSettlement;

			m_MapParameters.cPartLineNotes = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.PartLineNotes);

			// Zeroes the distance that LoadErrorPointFile sets, so calling this after that loader
			// discards the loaded distance.
			m_MapParameters.fDistance = 0.0;

			// Slot 19 is the combined function that the report expands from slots 0 to 18; it is
			// switched off on each setup.
			m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
			// Regression curve colours are copied into the system config.
			m_pSysconfig.ThisData.iCurrentSpeedRegressColor = m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementSpeedCurveColor;
			m_pSysconfig.ThisData.iCurrentRegressColor = m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementCurveColor;
			m_iOldNoteSize = m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize;
		}

		/// <summary>
		/// Regression items are enabled only when a curve index is set and comboBox1 has a
		/// selection, and their captions carry comboBox1's text. Print, save and DXF output stay
		/// disabled while m_bLoadFile is set, as the refresh handler sets it.
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ((m_iCurrentRegressCurve >= 0) && (this.comboBox1.SelectedIndex >= 0))
			{
				//回归计算已经完成

				this.OnlyDrawingCurrentRegress.Enabled = true;
				this.OnlyDrawingCurrentRegress.Text = "只绘当前回归分析线: " + comboBox1.Text;
				this.DeleteCurrentRegress.Text = "删除当前回归分析线: " + comboBox1.Text;
				this.DeleteCurrentRegress.Enabled = true;
			}
			else
			{
				this.OnlyDrawingCurrentRegress.Enabled = false;
				this.DeleteCurrentRegress.Enabled = false;
			}

			this.PrintPicture.Enabled = !m_bLoadFile;
			this.PictureSaveToFile.Enabled = !m_bLoadFile;
			this.DXFR141.Enabled = !m_bLoadFile;
			if (m_pLineMapCfg == null) this.MapCfg.Enabled = false;
			else this.MapCfg.Enabled = true;
		}

		#region 右键菜单
		/// <summary>
		/// Resets the pan offsets to zero and invalidates the picture box, so the next paint
		/// redraws with the load flag set.
		/// </summary>
		private void SPWY_Refresh_Click(object sender, EventArgs e)
		{
			m_bLoadFile = true;

			m_iDx = 0;
			m_iDy = 0;

			this.pictureBox1.Invalidate();
		}

		/// <summary>
		/// The current scales travel to the dialog through the shared m_pCommonMessage; they are
		/// read back only on OK, so cancelling leaves the map unchanged.
		/// </summary>
		private void SetMapScale_Click(object sender, EventArgs e)
		{
			TAdjustMapSizeForm SetMapSizeForm = new TAdjustMapSizeForm(m_cMapName, "水平位移", m_iMapType, null, m_pCommonMessage, m_fDpiX, m_fDpiY);

			m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
			m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
			m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;
			m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[2];
			m_pCommonMessage.fScaleParameterT = m_pFun.fScaleParameter[2];
			// Load lines count as on only when both load-line flags are set.
			m_pCommonMessage.bLoadsLine = m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly;
			SetMapSizeForm.m_pLineMapCfg = m_pLineMapCfg;
			if (SetMapSizeForm.ShowDialog() == DialogResult.OK)
			{
				m_MapParameters.fDrawingScaleD = m_pCommonMessage.fMapScale;
				m_MapParameters.fDrawingScaleH = m_pCommonMessage.fHScale;
				m_MapParameters.fDrawingScaleT = m_pCommonMessage.fTScale;

				this.pictureBox1.Invalidate();
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			SetMapSizeForm.Dispose();
		}
		#endregion

		#region 回归计算
		private void RegressInformation_Click(object sender, EventArgs e)
		{
			TInformationForm InfForm = new TInformationForm();
			InfForm.Text = "详细资料:" + m_cMapName;
			OutputSettlementInformation(InfForm.richTextBox1);
			InfForm.ShowDialog();
		}

		//输出回归分析的详细资料
		private void OutputSettlementInformation(System.Windows.Forms.RichTextBox rtb)
		{
			// Each statistic line prints "----" when its iTimes is 0. Otherwise the value is
			// divided by 1000, converted with the selected unit factor and decimal count, and
			// followed by its period number in parentheses.
			int i, k;
			string tmpstr;
			string _OneLineString;
			string _BeiShu_String;
			TMapParameters pData = m_MapParameters;

			rtb.Clear();
			// Refreshes m_cMapName so the heading matches the current map.
			GetSettlementMapName();
			rtb.AppendText(m_cMapName + "\n");

			tmpstr = m_pFun.GetDateString1(pData.LineMapCfg.ThisCfg.m_iMapNoteDateType, pData.iStartHDay, 0);

			_OneLineString = "水平位移计算从" + tmpstr + "(第" + pData.iStartHTimes.ToString() + "期)开始.绘图从第" + pData.iFromTimes.ToString() + "期到第" + pData.iToTimes.ToString() + "期.";
			rtb.AppendText(_OneLineString + "\n");

			// m_fDpiX/25.4 gives pixels per millimetre, divided by the time scale and the
			// date-interval coefficient; at 96 dpi with scale 0.5 and coefficient 1 this prints
			// 1:7.56.
			_OneLineString = "时间比例 1:" + (m_fDpiX / 25.4 / pData.fDrawingScaleD / m_pFun.GetMapNoteDateInteverCof(pData.LineMapCfg.ThisCfg.m_iMapNoteDateType)).ToString("f2");
			rtb.AppendText(_OneLineString + "\n");

			// The displacement scale uses the same pixel-per-millimetre factor without the date
			// coefficient; at 96 dpi with scale 2 it prints 1:1.9.
			_OneLineString = "水平位移比例 1:" + (m_fDpiX / 25.4 / pData.fDrawingScaleH).ToString("f1");
			rtb.AppendText(_OneLineString + "\n");

			if (pData.TMap_H.iTimes == 0) _OneLineString = "累计" + pData.cHUnit + ":----";
			else
			{
				_BeiShu_String = m_pFun.MyFloatToStr00(pData.TMap_H.fValue / 1000.0, m_pFun.fUnitParameter[pData.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pData.LineMapCfg.ThisCfg.m_iMapNoteHDot);
				_OneLineString = "累计" + pData.cHUnit + ":" + _BeiShu_String + "(" + pData.TMap_H.iTimes.ToString() + ")";
			}
			rtb.AppendText(_OneLineString + "\n");

			if (pData.TMap_HSpeed.iTimes == 0) _OneLineString = "累计" + pData.cHUnit + "速度:----";
			else
			{
				// Speed values are also multiplied by fSpeedEcof and use the speed decimal count
				// rather than the displacement one.
				_BeiShu_String = m_pFun.MyFloatToStr00(pData.TMap_HSpeed.fValue * pData.fSpeedEcof / 1000.0, m_pFun.fUnitParameter[pData.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pData.LineMapCfg.ThisCfg.m_iSpeedDot);
				_OneLineString = "累计" + pData.cHUnit + "速度:" + _BeiShu_String + pData.cSpeedUnit + "(" + pData.TMap_HSpeed.iTimes.ToString() + ")";
			}
			rtb.AppendText(_OneLineString + "\n");

			if (pData.TMap_MaxH.iTimes == 0) _OneLineString = "最大" + pData.cHUnit + ":----";
			else
			{
				_BeiShu_String = m_pFun.MyFloatToStr00(pData.TMap_MaxH.fValue / 1000.0, m_pFun.fUnitParameter[pData.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pData.LineMapCfg.ThisCfg.m_iMapNoteHDot);
				_OneLineString = "最大" + pData.cHUnit + ":" + _BeiShu_String + "(" + pData.TMap_MaxH.iTimes.ToString() + ")";
			}
			rtb.AppendText(_OneLineString + "\n");

			if (pData.TMap_MaxHSpeed.iTimes == 0) _OneLineString = "最大" + pData.cHUnit + "速度:----";
			else
			{
				_BeiShu_String = m_pFun.MyFloatToStr00(pData.TMap_MaxHSpeed.fValue * pData.fSpeedEcof / 1000.0, m_pFun.fUnitParameter[pData.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pData.LineMapCfg.ThisCfg.m_iSpeedDot);
				_OneLineString = "最大" + pData.cHUnit + "速度:" + _BeiShu_String + pData.cSpeedUnit + "(" + pData.TMap_MaxHSpeed.iTimes.ToString() + ")";
			}
			rtb.AppendText(_OneLineString + "\n");

			if (pData.TMap_MaxTimeH.iTimes == 0) _OneLineString = "最大本期" + pData.cHUnit + ":----";
			else
			{
				_BeiShu_String = m_pFun.MyFloatToStr00(pData.TMap_MaxTimeH.fValue / 1000.0, m_pFun.fUnitParameter[pData.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pData.LineMapCfg.ThisCfg.m_iMapNoteHDot);
				_OneLineString = "最大本期" + pData.cHUnit + ":" + _BeiShu_String + "(" + pData.TMap_MaxTimeH.iTimes.ToString() + ")";
			}
			rtb.AppendText(_OneLineString + "\n");

			if (pData.TMap_MaxTimeHSpeed.iTimes == 0) _OneLineString = "最大本期" + pData.cHUnit + "速度:----";
			else
			{
				_BeiShu_String = m_pFun.MyFloatToStr00(pData.TMap_MaxTimeHSpeed.fValue * pData.fSpeedEcof / 1000.0, m_pFun.fUnitParameter[pData.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pData.LineMapCfg.ThisCfg.m_iSpeedDot);
				_OneLineString = "最大本期" + pData.cHUnit + "速度:" + _BeiShu_String + pData.cSpeedUnit + "(" + pData.TMap_MaxTimeHSpeed.iTimes.ToString() + ")";
			}
			rtb.AppendText(_OneLineString + "\n");

			if (pData.TMap_LastTimesH.iTimes == 0) _OneLineString = "最后一期" + pData.cHUnit + ":----";
			else
			{
				_BeiShu_String = m_pFun.MyFloatToStr00(pData.TMap_LastTimesH.fValue / 1000.0, m_pFun.fUnitParameter[pData.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pData.LineMapCfg.ThisCfg.m_iMapNoteHDot);
				_OneLineString = "最后一期" + pData.cHUnit + ":" + _BeiShu_String + "(" + pData.TMap_LastTimesH.iTimes.ToString() + ")";
			}
			rtb.AppendText(_OneLineString + "\n");

			if (pData.TMap_LastTimesHSpeed.iTimes == 0) _OneLineString = "最后一期" + pData.cHUnit + "速度:----";
			else
			{
				_BeiShu_String = m_pFun.MyFloatToStr00(pData.TMap_LastTimesHSpeed.fValue * pData.fSpeedEcof / 1000.0, m_pFun.fUnitParameter[pData.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pData.LineMapCfg.ThisCfg.m_iSpeedDot);
				_OneLineString = "最后一期" + pData.cHUnit + "速度:" + _BeiShu_String + pData.cSpeedUnit + "(" + pData.TMap_LastTimesHSpeed.iTimes.ToString() + ")";
			}
			rtb.AppendText(_OneLineString + "\n");

			// Difference maps add four slope lines, scaled by fTitlEcof with unit factor 1 and no
			// division by 1000.
			if (m_iMapType == 1)
			{
				if (pData.TMap_HTitl.iTimes == 0) _OneLineString = "累计斜率:----";
				else
				{
					_BeiShu_String = m_pFun.MyFloatToStr00(pData.TMap_HTitl.fValue * pData.fTitlEcof, 1, pData.LineMapCfg.ThisCfg.m_iClinDot);
					_OneLineString = "累计斜率:" + _BeiShu_String + pData.cTitlUnit + "(" + pData.TMap_HTitl.iTimes.ToString() + ")";
				}
				rtb.AppendText(_OneLineString + "\n");

				if (pData.TMap_MaxHTitl.iTimes == 0) _OneLineString = "最大斜率:----";
				else
				{
					_BeiShu_String = m_pFun.MyFloatToStr00(pData.TMap_MaxHTitl.fValue * pData.fTitlEcof, 1, pData.LineMapCfg.ThisCfg.m_iClinDot);
					_OneLineString = "最大斜率:" + _BeiShu_String + pData.cTitlUnit + "(" + pData.TMap_MaxHTitl.iTimes.ToString() + ")";
				}
				rtb.AppendText(_OneLineString + "\n");

				if (pData.TMap_LastTimesHTitl.iTimes == 0) _OneLineString = "最后一期斜率:----";
				else
				{
					_BeiShu_String = m_pFun.MyFloatToStr00(pData.TMap_LastTimesHTitl.fValue * pData.fTitlEcof, 1, pData.LineMapCfg.ThisCfg.m_iClinDot);
					_OneLineString = "最后一期斜率:" + _BeiShu_String + pData.cTitlUnit + "(" + pData.TMap_LastTimesHTitl.iTimes.ToString() + ")";
				}
				rtb.AppendText(_OneLineString + "\n");

				if (pData.TMap_MaxTimeHTitl.iTimes == 0) _OneLineString = "最大期斜率:----";
				else
				{
					_BeiShu_String = m_pFun.MyFloatToStr00(pData.TMap_MaxTimeHTitl.fValue * pData.fTitlEcof, 1, pData.LineMapCfg.ThisCfg.m_iClinDot);
					_OneLineString = "最大期斜率:" + _BeiShu_String + pData.cTitlUnit + "(" + pData.TMap_MaxTimeHTitl.iTimes.ToString() + ")";
				}
				rtb.AppendText(_OneLineString + "\n");

			}

			// Regression lines appear only when bCanNoteRegress is set; m0 uses the same unit
			// conversion as the displacement values.
			if (pData.bCanNoteRegress)
			{
				_OneLineString = "回归分析" + pData.cRegressFunctionName + "(" + pData.iRegressStartTimes.ToString() + "-" + pData.iRegressEndTimes.ToString() + "期)";
				rtb.AppendText(_OneLineString + "\n");

				//绘制累计沉降量回归曲线的信息
				_BeiShu_String = m_pFun.MyFloatToStr00(pData.fRegressM0 / 1000.0, m_pFun.fUnitParameter[pData.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pData.LineMapCfg.ThisCfg.m_iMapNoteHDot);
				_OneLineString = "回归标准差:m0=±" + _BeiShu_String + pData.cOnlyHUnit;
				rtb.AppendText(_OneLineString + "\n");

				_OneLineString = "相关系数:r=" + pData.fRegressR.ToString("f3");
				rtb.AppendText(_OneLineString + "\n");

				_OneLineString = "显著性检验:F=" + pData.fRegressF.ToString("f3");
				rtb.AppendText(_OneLineString + "\n");
				// Prediction text and equation coefficients are written only when the prediction
				// succeeded.
				if (pData.bPrefictSpeedDateOk)
				{
					_OneLineString = m_pFun.GetPrefictSpeedDateString(pData);
					rtb.AppendText(_OneLineString + "\n");

					_OneLineString = m_pFun.GetPrefictHString(pData);

					rtb.AppendText(_OneLineString + "\n");
					_OneLineString = "回归方程系数(沉降量单位为mm):";
					rtb.AppendText(_OneLineString + "\n");
					// For the combined curve, every slot 0 to 18 with a non-negative list entry
					// prints its coefficients, then columns 6, 12 and 13 of m_fFunctionsParamaters
					// as m0, r and F to five decimals. Any other curve prints only its
					// coefficients.
					if (m_iCurrentRegressCurve == 19)
					{
						_OneLineString = "综合函数:";
						rtb.AppendText(_OneLineString + "\n");
						for (i = 0; i < 19; i++)
						{
							if (m_iRegressDrawingList[i] >= 0)
							{
								k = m_iRegressDrawingList[i];
								OutputRegressEcof(rtb, k);

								_OneLineString = "回归标准差:m0=±" + m_fFunctionsParamaters[k, 6].ToString("f5") + pData.cOnlyHUnit;
								rtb.AppendText(_OneLineString + "\n");

								_OneLineString = "相关系数:r=" + m_fFunctionsParamaters[k, 12].ToString("f5");
								rtb.AppendText(_OneLineString + "\n");

								_OneLineString = "显著性检验:F=" + m_fFunctionsParamaters[k, 13].ToString("f5");
								rtb.AppendText(_OneLineString + "\n");
								rtb.AppendText("\n");

							}
						}
					}
					else
					{
						OutputRegressEcof(rtb, m_iCurrentRegressCurve);
					}

				}
			}
		}
		#endregion
	}
}
