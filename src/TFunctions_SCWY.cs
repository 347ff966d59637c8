/*
 * Turns the measurement results held in a TMapParameters into the text notes of a displacement map
 * and into sentences about regression-based predictions, and builds ordered, closed lists of
 * settlement points. The note routine writes labels one after another, either to the canvas or to
 * the DXF writer, and shares one-element position arrays with GetNotePosition, which advances them
 * between labels. The prediction strings only read values already stored in TMapParameters, so
 * those fields must be filled before they are called. Point lists begin with a header node whose
 * data is not part of the sequence. The ordering routine traces names along triangle-net edges
 * with an empty m_pEdge slot, closes the loop by repeating the first name, and then copies
 * coordinates and measurements from the building's own point list by matching names.
 */
using System.Windows.Forms;
using System.Drawing.Printing; 
using MySql.Data.MySqlClient;
namespace Settlement10x
{
    partial class TFunctions
    {

        //绘图批注 生产监测 function  - final check 2008 12 01
        ////////////////////////////////////////SCWY
        public void DrawingSetSettlemenNoteSCWY(bool  ToCanvas, TMapParameters  MapPs, int  iMapType)
        {
            int iX; int iY; int iCenterX;
            // One-element arrays hold the current note position and layout type so GetNotePosition
            // can update them in place across calls; every later label reads its coordinates from
            // index 0 after that call.
            int[] iOldX = new int[1]; int[] iOldY = new int[1]; int[] iOldType = new int[1];
            SetFont(MapPs.LineMapCfg.ThisCfg.m_cOtherFontName, MapPs.LineMapCfg.ThisCfg.m_iOtherFontSize);
            // Labels start 5 pixels inside the left edge of the inner area; iCenterX is the
            // horizontal middle of that area and is handed to GetNotePosition together with iX.
            iX = MapPs.iInnerLeft + 5; iCenterX = (MapPs.iInnerLeft + MapPs.iInnerRight) / 2;
            // Integer math: with a note font height of 20, iY = iInnerBottom + 10 - 20, that is 10
            // pixels less than iInnerBottom.
            iY = MapPs.iInnerBottom + (MapPs.iNoteFontHeight / 2) - MapPs.iNoteFontHeight;
            iOldType[0] = 1;
            string cNote;
            // Row spacing is 1.3 font heights, truncated by the cast: a height of 20 gives idY =
            // 26.
            int idY = (int)(1.3 * (double)MapPs.iNoteFontHeight);
            string xatempString = this.GetDateString1(MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType, MapPs.iStartHDay, 0);
            // Map type 0 states only where the displacement calculation starts; any other type
            // also names the first and last drawn periods, iFromTimes to iToTimes.
            if(iMapType == 0) cNote ="位移计算从" + xatempString + "(第" + MapPs.iStartHTimes.ToString() +"期)开始.";
            else cNote = "位移计算从" + xatempString + "(第" + MapPs.iStartHTimes.ToString() + "期)开始.绘图从第" + MapPs.iFromTimes.ToString() + "期到第" + MapPs.iToTimes.ToString() + "期.";
            // The first line sits one row spacing past iY; with the numbers above it lands at
            // iInnerBottom + 16.
            iOldX[0] = iX; iOldY[0] = iY + idY;
            // The DXF branch measures y from iHeight, since DXF y grows upward while canvas y
            // grows downward.
            if (ToCanvas)
                TextOutA(MapPs.Canvas, iOldX[0], iOldY[0], cNote);
            else MapPs.DXFR14Form.TextToDxf(iOldX[0], MapPs.iHeight - iOldY[0], 8, cNote);

            // Both scale notes advance the position even when ToCanvas is false, but they write
            // only to the canvas, so DXF output keeps an empty row for each of them.
            if (MapPs.LineMapCfg.ThisCfg.m_bOutPutTimeScale)
            {
                // M = 1:X  10mm * D = Xpixels
                // Xpixels = MapPs.Canvas.Dpi * 10mm / 25.4
                cNote = "时间比例 1:" + (MapPs.Canvas.DpiX / 25.4 / MapPs.fDrawingScaleD / GetMapNoteDateInteverCof(MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType)).ToString("f2");
                this.GetNotePosition(iX, iCenterX, iOldType, iOldX, iOldY, idY);
                if (ToCanvas)
                    TextOutA(MapPs.Canvas, iOldX[0], iOldY[0], cNote);
            }
            if (MapPs.LineMapCfg.ThisCfg.m_bOutPutHScale)
            {
                // Vertical counterpart: DpiY 96 and fDrawingScaleH 2 give 96 / 25.4 / 2 ≈ 1.89,
                // printed as "1:1.9" because of the one-decimal format.
                cNote = "位移比例 1:" + (MapPs.Canvas.DpiY / 25.4 / MapPs.fDrawingScaleH).ToString("f1");
                this.GetNotePosition(iX, iCenterX, iOldType, iOldX, iOldY, idY);
                if (ToCanvas)
                    TextOutA(MapPs.Canvas,  iOldX[0], iOldY[0], cNote);
            }
            // Each statistic block follows one pattern: an iTimes of 0 prints a dashed
            // placeholder; otherwise the stored value is divided by 1000 and formatted with the
            // configured unit factor and decimal count, and the point name follows in brackets.
            if (MapPs.LineMapCfg.ThisCfg.m_bH)
            {
                if (MapPs.TMap_H.iTimes == 0) cNote = "孔口累计" + MapPs.cHUnit + ":----";
                else
                {
                    // The period mark is drawn only for blocks that have data and only when
                    // m_bWriteTimesOnMap is set.
                    if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap) DrawNoteMark(ToCanvas,0,MapPs.TMap_H, MapPs);
                    // fUnitParameter is indexed by m_iMapNoteHUnit, so that setting must be a
                    // valid index into the array.
                    xatempString = MyFloatToStr00(MapPs.TMap_H.fValue / 1000, this.fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                    cNote = "孔口累计" + MapPs.cHUnit + ":" + xatempString + "(" + MapPs.TMap_H.cName + ")";
                }
                this.GetNotePosition(iX, iCenterX, iOldType, iOldX, iOldY, idY);
                // Unlike the scale notes, these lines go through NoteOut, which receives ToCanvas
                // and chooses the output target itself.
                this.NoteOut(iOldX[0], iOldY[0], cNote, ToCanvas, MapPs);
            }
            if (MapPs.LineMapCfg.ThisCfg.m_bHSpeed)
            {
                // Speed blocks also scale the value by fSpeedEcof, use m_iSpeedDot instead of
                // m_iMapNoteHDot, and append cSpeedUnit after the number.
                if (MapPs.TMap_HSpeed.iTimes == 0) cNote = "孔口累计" + MapPs.cHUnit + "速度:----";
                else
                {
                    if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap) DrawNoteMark(ToCanvas, 0, MapPs.TMap_HSpeed, MapPs);
                    xatempString = MyFloatToStr00(MapPs.TMap_HSpeed.fValue * MapPs.fSpeedEcof / 1000, this.fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iSpeedDot);
                    cNote = "孔口累计" + MapPs.cHUnit + "速度:" + xatempString + MapPs.cSpeedUnit + "(" + MapPs.TMap_HSpeed.cName + ")";
                }
                this.GetNotePosition(iX, iCenterX, iOldType, iOldX, iOldY, idY);
                this.NoteOut(iOldX[0], iOldY[0], cNote, ToCanvas, MapPs);
            }
            // The maximum, current-period and last-period blocks below repeat the same steps, each
            // with its own TMap_ record; only the label and the source record change.
            if (MapPs.LineMapCfg.ThisCfg.m_bMaxH)
            {
                if (MapPs.TMap_MaxH.iTimes == 0) cNote = "最大累计" + MapPs.cHUnit + ":----";
                else
                {
                    if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap) DrawNoteMark(ToCanvas, 0, MapPs.TMap_MaxH, MapPs);
                    xatempString = MyFloatToStr00(MapPs.TMap_MaxH.fValue / 1000, this.fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                    cNote = "最大累计" + MapPs.cHUnit + ":" + xatempString + "(" + MapPs.TMap_MaxH.cName + ")";
                }
                this.GetNotePosition(iX, iCenterX, iOldType, iOldX, iOldY, idY);
                this.NoteOut(iOldX[0], iOldY[0], cNote, ToCanvas, MapPs);
            }
            if (MapPs.LineMapCfg.ThisCfg.m_bMaxHSpeed)
            {
                if (MapPs.TMap_MaxHSpeed.iTimes == 0) cNote = "最大累计" + MapPs.cHUnit + "速度:----";
                else
                {
                    if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap) DrawNoteMark(ToCanvas, 0, MapPs.TMap_MaxHSpeed, MapPs);
                    xatempString = MyFloatToStr00(MapPs.TMap_MaxHSpeed.fValue * MapPs.fSpeedEcof / 1000, this.fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iSpeedDot);
                    cNote = "最大累计" + MapPs.cHUnit + "速度:" + xatempString + MapPs.cSpeedUnit + "(" + MapPs.TMap_MaxHSpeed.cName + ")";
                }
                this.GetNotePosition(iX, iCenterX, iOldType, iOldX, iOldY, idY);
                this.NoteOut(iOldX[0], iOldY[0], cNote, ToCanvas, MapPs);
            }
            if (MapPs.LineMapCfg.ThisCfg.m_bMaxTimeH)
            {
                if (MapPs.TMap_MaxTimeH.iTimes == 0) cNote = "最大本期" + MapPs.cHUnit + ":----";
                else
                {
                    if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap) DrawNoteMark(ToCanvas, 0, MapPs.TMap_MaxTimeH, MapPs);
                    xatempString = MyFloatToStr00(MapPs.TMap_MaxTimeH.fValue / 1000, this.fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                    cNote = "最大本期" + MapPs.cHUnit + ":" + xatempString + "(" + MapPs.TMap_MaxTimeH.cName + ")";
                }
                this.GetNotePosition(iX, iCenterX, iOldType, iOldX, iOldY, idY);
                this.NoteOut(iOldX[0], iOldY[0], cNote, ToCanvas, MapPs);
            }
            if (MapPs.LineMapCfg.ThisCfg.m_bMaxTimeHSpeed)
            {
                if (MapPs.TMap_MaxTimeHSpeed.iTimes == 0) cNote = "最大本期" + MapPs.cHUnit + "速度:----";
                else
                {
                    if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap) DrawNoteMark(ToCanvas, 0, MapPs.TMap_MaxTimeHSpeed, MapPs);
                    xatempString = MyFloatToStr00(MapPs.TMap_MaxTimeHSpeed.fValue * MapPs.fSpeedEcof / 1000, this.fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iSpeedDot);
                    cNote = "最大本期" + MapPs.cHUnit + "速度:" + xatempString + MapPs.cSpeedUnit + "(" + MapPs.TMap_MaxTimeHSpeed.cName + ")";
                }
                this.GetNotePosition(iX, iCenterX, iOldType, iOldX, iOldY, idY);
                this.NoteOut(iOldX[0], iOldY[0], cNote, ToCanvas, MapPs);
            }
            if (MapPs.LineMapCfg.ThisCfg.m_bLastTimesH)
            {
                if (MapPs.TMap_LastTimesH.iTimes == 0) cNote = "最后一期最大本期" + MapPs.cHUnit + ":----";
                else
                {
                    if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap) DrawNoteMark(ToCanvas, 0, MapPs.TMap_LastTimesH, MapPs);
                    xatempString = MyFloatToStr00(MapPs.TMap_LastTimesH.fValue / 1000, this.fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                    cNote = "最后一期最大本期" + MapPs.cHUnit + ":" + xatempString + "(" + MapPs.TMap_LastTimesH.cName + ")";
                }
                this.GetNotePosition(iX, iCenterX, iOldType, iOldX, iOldY, idY);
                this.NoteOut(iOldX[0], iOldY[0], cNote, ToCanvas, MapPs);
            }
            if (MapPs.LineMapCfg.ThisCfg.m_bLastTimesHSpeed)
            {
                if (MapPs.TMap_LastTimesHSpeed.iTimes == 0) cNote = "最后一期最大本期" + MapPs.cHUnit + "速度:----";
                else
                {
                    if (MapPs.LineMapCfg.ThisCfg.m_bWriteTimesOnMap) DrawNoteMark(ToCanvas, 0, MapPs.TMap_LastTimesHSpeed, MapPs);
                    xatempString = MyFloatToStr00(MapPs.TMap_LastTimesHSpeed.fValue * MapPs.fSpeedEcof / 1000, this.fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iSpeedDot);
                    cNote = "最后一期最大本期" + MapPs.cHUnit + "速度:" + xatempString + MapPs.cSpeedUnit + "(" + MapPs.TMap_LastTimesHSpeed.cName + ")";
                }
                this.GetNotePosition(iX, iCenterX, iOldType, iOldX, iOldY, idY);
                this.NoteOut(iOldX[0], iOldY[0], cNote, ToCanvas, MapPs);
            }

        }



        //recal 预测后累计 function  - final check 2008 12 01
        ///////////////////////////////////SCWY
        public string GetPrefictHString(TMapParameters MapPs)
        {
            string cHNote, cDNote, cSpeed; 
            // A single space is returned when m_cPrefictHType is not 0, 1 or 2.
            string c = " ";

            // The predicted cumulative value, its net increase and the speed share one unit
            // factor; only the speed also takes fSpeedEcof and m_iSpeedDot.
            cHNote = MyFloatToStr00(MapPs.fCalculateDateH / 1000, this.fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iMapNoteHDot);
            cDNote = MyFloatToStr00(MapPs.fCalculateDateDH / 1000, this.fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iMapNoteHDot);
            cSpeed = MyFloatToStr00(MapPs.fCalculateDateSpeed * MapPs.fSpeedEcof / 1000, this.fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit], MapPs.LineMapCfg.ThisCfg.m_iSpeedDot);

            // The type sets the horizon unit and the date precision: type 0 prints year, month and
            // day from iCalculateDate[0..2], type 1 adds the hour [3], and type 2 adds hour and
            // minute [3..4].
            switch (MapPs.LineMapCfg.ThisCfg.m_cPrefictHType)
            {
                case 0://天
                    // m_fPrefictH is truncated by the int cast, so a horizon of 7.9 prints as 7.
                    c = "从第" + MapPs.iRegressEndTimes.ToString() + "期开始:" +
                        ((int)MapPs.LineMapCfg.ThisCfg.m_fPrefictH).ToString() + "天(" + MapPs.iCalculateDate[0].ToString() + "年" +
                        MapPs.iCalculateDate[1].ToString() + "月" + MapPs.iCalculateDate[2].ToString() + "日)后的累计" +
                        MapPs.cHUnit + "为" + cHNote + "(净增" + cDNote + ")," + MapPs.cHUnit + "速度" + cSpeed + MapPs.cSpeedUnit;
                    break;
                case 1://小时
                    c = "从第" + MapPs.iRegressEndTimes.ToString() + "期开始:" +
                        ((int)MapPs.LineMapCfg.ThisCfg.m_fPrefictH).ToString() + "小时(" + MapPs.iCalculateDate[0].ToString() + "年" +
                        MapPs.iCalculateDate[1].ToString() + "月" + MapPs.iCalculateDate[2].ToString() + "日" +
                        MapPs.iCalculateDate[3].ToString() + "时)后的累计" +
                        MapPs.cHUnit + "为" + cHNote + "(净增" + cDNote + ")," + MapPs.cHUnit + "速度" + cSpeed + MapPs.cSpeedUnit;
                    break;
                case 2://分钟
                    c = "从第" + MapPs.iRegressEndTimes.ToString() + "期开始:" +
                        ((int)MapPs.LineMapCfg.ThisCfg.m_fPrefictH).ToString() + "分钟(" + MapPs.iCalculateDate[0].ToString() + "年" +
                        MapPs.iCalculateDate[1].ToString() + "月" + MapPs.iCalculateDate[2].ToString() + "日" +
                        MapPs.iCalculateDate[3].ToString() + "时" + MapPs.iCalculateDate[4].ToString() + "分)后的累计" +
                        MapPs.cHUnit + "为" + cHNote + "(净增" + cDNote + ")," + MapPs.cHUnit + "速度" + cSpeed + MapPs.cSpeedUnit;
                    break;
            }
            return c;

        }




        //recal 预测达到终值时间 function  - final check 2008 12 01
        ///////////////////////////////////SCWY

        public string GetPrefictSpeedDateString(TMapParameters MapPs)
        {
            // Stays a single space if a solution exists but the type is outside 0 to 3.
            string c = " ";
            double x;
            // unit is the suffix for the prediction type; the cannot-predict sentence at the end
            // uses MapPs.cSpeedUnit instead.
            string unit = GetPrefictSpeedUnit(MapPs.LineMapCfg.ThisCfg.m_cPrefictSpeedType);

            x = GetPrefictSpeedCof(MapPs.LineMapCfg.ThisCfg.m_cPrefictSpeedType);

            // The target speed is formatted with factor 1, so it is printed as configured, without
            // unit conversion.
            string cSpeed = MyFloatToStr00(MapPs.LineMapCfg.ThisCfg.m_fPrefictSpeed, 1, MapPs.LineMapCfg.ThisCfg.m_iSpeedDot);
            // fPrefictSpeedDate is read only when a solution exists; otherwise a cannot-predict
            // sentence naming the target speed is returned.
            if (MapPs.bPrefictSpeedDateOk)//有解
            {
                switch (MapPs.LineMapCfg.ThisCfg.m_cPrefictSpeedType)
                {
                    // Day and hour types share this branch; both report whole days and a
                    // year-month-day date.
                    case 0://日
                    case 1://小时
                        // The divisors across the cases treat fPrefictSpeedDate as minutes: 1440
                        // per day here, 60 per hour, 1 per minute. A value of 4320 gives x = 3,
                        // read as "in 3 days"; -4320 reads as "3 days ago".
                        x = MapPs.fPrefictSpeedDate / (24 * 60);

                        // Truncation toward zero means anything under one whole day in either
                        // direction, such as 1000 minutes (x ≈ 0.69), is reported as already
                        // reached.
                        if ((int)x == 0) c = "从第" + MapPs.iRegressEndTimes.ToString() + "期开始,已达到终值" + MapPs.cHUnit
                                    + "速度" + cSpeed + unit;//本日已达到
                        else
                        {
                            // With at least one whole unit on either side, a negative raw value
                            // means the target was passed; -x turns the count positive for the
                            // text.
                            if ((int)MapPs.fPrefictSpeedDate < 0)//已达到
                            {
                                c = "从第" + MapPs.iRegressEndTimes.ToString() + "期开始,已于" +
                                    ((int)(-x)).ToString() + "天(" + MapPs.iPrefictSpeedDate[0].ToString() + "年" +
                                    MapPs.iPrefictSpeedDate[1].ToString() + "月" + MapPs.iPrefictSpeedDate[2].ToString() + "日)前达到终值" +
                                    MapPs.cHUnit + "速度" + cSpeed + unit;

                            }
                            else
                                c = "从第" + MapPs.iRegressEndTimes.ToString() + "期开始,将于" +
                                    ((int)x).ToString() + "天(" + MapPs.iPrefictSpeedDate[0].ToString() + "年" +
                                    MapPs.iPrefictSpeedDate[1].ToString() + "月" + MapPs.iPrefictSpeedDate[2].ToString() + "日)后达到终值" +
                                    MapPs.cHUnit + "速度" + cSpeed + unit;
                        }
                        break;

                    case 2://分钟
                        // Type 2 reports whole hours and a date down to the hour: 150 minutes
                        // gives x = 2.5, printed as 2.
                        x = MapPs.fPrefictSpeedDate / 60;
                        if ((int)x == 0) c = "从第" + MapPs.iRegressEndTimes.ToString() + "期开始,已达到终值" + MapPs.cHUnit
                                       + "速度" + cSpeed + unit;//本时已达到
                        else
                        {
                            if ((int)MapPs.fPrefictSpeedDate < 0)//已达到
                            {
                                c = "从第" + MapPs.iRegressEndTimes.ToString() + "期开始,已于" +
                                    ((int)(-x)).ToString() + "小时(" + MapPs.iPrefictSpeedDate[0].ToString() + "年" +
                                    MapPs.iPrefictSpeedDate[1].ToString() + "月" + MapPs.iPrefictSpeedDate[2].ToString() + "日" +
                                    MapPs.iPrefictSpeedDate[3].ToString() + "时)前达到终值" +
                                    MapPs.cHUnit + "速度" + cSpeed + unit;

                            }
                            else
                                c = "从第" + MapPs.iRegressEndTimes.ToString() + "期开始,将于" +
                                    ((int)x).ToString() + "小时(" + MapPs.iPrefictSpeedDate[0].ToString() + "年" +
                                    MapPs.iPrefictSpeedDate[1].ToString() + "月" + MapPs.iPrefictSpeedDate[2].ToString() + "日" +
                                    MapPs.iPrefictSpeedDate[3].ToString() + "时)后达到终值" +
                                    MapPs.cHUnit + "速度" + cSpeed + unit;
                        }
                        break;
                    case 3://分钟
                        // Type 3 keeps minutes as they are and adds the minute to the date; any
                        // value strictly between -1 and 1 counts as already reached.
                        x = MapPs.fPrefictSpeedDate ;
                        if ((int)x == 0) c = "从第" + MapPs.iRegressEndTimes.ToString() + "期开始,已达到终值" + MapPs.cHUnit
                                       + "速度" + cSpeed + unit;//本时已达到
                        else
                        {
                            if ((int)MapPs.fPrefictSpeedDate < 0)//已达到
                            {
                                c = "从第" + MapPs.iRegressEndTimes.ToString() + "期开始,已于" +
                                    ((int)(-x)).ToString() + "分钟(" + MapPs.iPrefictSpeedDate[0].ToString() + "年" +
                                    MapPs.iPrefictSpeedDate[1].ToString() + "月" + MapPs.iPrefictSpeedDate[2].ToString() + "日" +
                                    MapPs.iPrefictSpeedDate[3].ToString() + "时" + MapPs.iPrefictSpeedDate[4].ToString() + "分)前达到终值" +
                                    MapPs.cHUnit + "速度" + cSpeed + unit;

                            }
                            else
                                c = "从第" + MapPs.iRegressEndTimes.ToString() + "期开始,将于" +
                                    ((int)x).ToString() + "分钟(" + MapPs.iPrefictSpeedDate[0].ToString() + "年" +
                                    MapPs.iPrefictSpeedDate[1].ToString() + "月" + MapPs.iPrefictSpeedDate[2].ToString() + "日" +
                                    MapPs.iPrefictSpeedDate[3].ToString() + "时" + MapPs.iPrefictSpeedDate[4].ToString() + "分)后达到终值" +
                                    MapPs.cHUnit + "速度" + cSpeed + unit;
                        }
                        break;
                }
            }
            else c = "无法预测" + MapPs.cHUnit + "速度为" + cSpeed + MapPs.cSpeedUnit + "的终值时间";
            return c;
        }

        //recal point fuctions
        //compare
        public SettlementPoints CopyOrderedSP(SettlementPoints cOrderedSP)
        {
            // Only the ID and type of the source header are carried over into the new header.
            SettlementPoints cNewSP = new SettlementPoints(cOrderedSP.ThisData.PointsID, cOrderedSP.ThisData.PointsType);
            SettlementPoints pSCSP = cNewSP;
            // Copying starts after the header, so a source whose Next is null comes back as a lone
            // header.
            for (SettlementPoints pOSP = cOrderedSP.Next; pOSP != null; pOSP = pOSP.Next)
            {
                pSCSP.Next = new SettlementPoints(pOSP.ThisData.PointsID, pOSP.ThisData.PointsType);
                pSCSP = pSCSP.Next;


                // CopyBytesToBytes takes the source first and the destination second, as in every
                // call in this file.
                CopyBytesToBytes( pOSP.ThisData.PointsName1,pSCSP.ThisData.PointsName1);
                CopyBytesToBytes( pOSP.ThisData.PointsName2,pSCSP.ThisData.PointsName2);
                pSCSP.ThisData.x = pOSP.ThisData.x; pSCSP.ThisData.y = pOSP.ThisData.y; 
                pSCSP.ThisData.MeasureNumber = pOSP.ThisData.MeasureNumber;
                // PNext is assigned as it stands, not rebuilt node by node.
                pSCSP.PNext = pOSP.PNext;
                // The constructor already received ID and type; these assignments set the same
                // values again.
                pSCSP.ThisData.PointsID = pOSP.ThisData.PointsID;
                pSCSP.ThisData.PointsType = pOSP.ThisData.PointsType;
                pSCSP.ThisData.fData = pOSP.ThisData.fData;
                // Clearing Next keeps the copy terminated after each append.
                pSCSP.Next = null;

            }
            return cNewSP;
        }
        /// <summary>
        /// Returns a header (PointsID, type 0) followed by point names traced along edges with an
        /// empty m_pEdge slot, starting from a default or clicked edge, closed by repeating the
        /// first name, and filled from the building's points.
        /// </summary>
        public SettlementPoints GetPointsOrder(bool Default, int x, int y, bool Rotation, TMapOfBuilding pMapOfB, int PointsID)
        {
            int iX0; int iY0; int iX1; int iY1; int i0 = 0;int i1=0;
            bool bFalge; bool bFlag;
            TTriangle pTriangle;
            SettlementPoints pCheckSP;

            // This header is returned alone when there is no triangle net or no edge is chosen.
            SettlementPoints cSortedSP = new SettlementPoints(PointsID, 0);
            cSortedSP.Next = null;
            SettlementPoints pSortedSP = cSortedSP;

            bFalge = false;
            if (pMapOfB.pTriangleNetOfSettlementPoints == null) return cSortedSP;

            // The net's first node is skipped, as with the other lists here; only triangles with a
            // nonzero m_iStatus are examined.
            pTriangle = pMapOfB.pTriangleNetOfSettlementPoints.Next;

            for(; pTriangle!=null; pTriangle=pTriangle.Next)
            {
                if (pTriangle.m_iStatus != 0)
                {
                    i0 = 0;
                    // Edge i0 joins vertex i0 and vertex (i0 + 1) % 3, so edge 2 joins vertices 2
                    // and 0.
                    for (; i0 < 3; i0++)
                        if (pTriangle.m_pEdge[i0] == null)
                        {
                            // In default mode the first empty-slot edge of the first active
                            // triangle is taken without any hit test.
                            if (Default)
                            {
                                i1 = (i0 + 1) % 3;
                                bFalge = true;
                                break;
                            }
                            // Reset for each candidate edge so that a miss leaves the triangle
                            // loop running.
                            bFalge = false;
                            i1 = (i0 + 1) % 3;
                            // Map coordinates become pixels: shift by the map minimum, multiply by
                            // fMapScale and add iInnerLeft; y is subtracted from iInnerBottom
                            // because screen y grows downward.
                            iX0 = (int)((pTriangle.m_pVertix[i0].x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft);
                            iY0 = (int)(pMapOfB.iInnerBottom - (pTriangle.m_pVertix[i0].y - pMapOfB.fMinMapY) * pMapOfB.fMapScale);

                            iX1 = (int)((pTriangle.m_pVertix[i1].x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft);
                            iY1 = (int)(pMapOfB.iInnerBottom - (pTriangle.m_pVertix[i1].y - pMapOfB.fMinMapY) * pMapOfB.fMapScale);
                            // The click must fall in the edge's bounding box widened by 5 pixels,
                            // whichever endpoint is left or top. For an edge from (100,200) to
                            // (140,200), a click at (120,204) passes both tests.
                            if ((x > iX1 - 5 && x < iX0 + 5) || (x < iX1 + 5 && x > iX0 - 5))
                                if ((y > iY1 - 5 && y < iY0 + 5) || (y < iY1 + 5 && y > iY0 - 5))
                                {
                                    // If DS gives a larger value for vertex i0 than for vertex i1,
                                    // the indices swap with iX0 as temporary, so the trace starts
                                    // at the vertex with the smaller DS value.
                                    if (DS(x, y, 0, iX0, iY0, 0) > DS(x, y, 0, iX1, iY1, 0))
                                    {
                                        iX0 = i0; i0 = i1; i1 = iX0;
                                    }
                                    bFalge = true;
                                    break;
                                }
                        }
                   
                }
                // The edge loop's break leaves only that loop, so bFalge is what stops the
                // triangle walk with pTriangle still on the chosen triangle.
                if (bFalge)
                {
                    break;
                }
           }
            // Reaching the end of the net without a pick returns the bare header.
            if (pTriangle == null) return cSortedSP;
            // The two ends of the picked edge become the first two entries, in order i0 then i1.
            pSortedSP.Next = new SettlementPoints(PointsID, 0);
            pSortedSP = pSortedSP.Next;

            CopyStringToBytes( pTriangle.m_pVertix[i0].Name,pSortedSP.ThisData.PointsName1);
            pSortedSP.Next = new SettlementPoints(PointsID, 0);
            pSortedSP = pSortedSP.Next;
            CopyStringToBytes( pTriangle.m_pVertix[i1].Name,pSortedSP.ThisData.PointsName1);
            pSortedSP.Next = null;

            // Full passes over the net repeat until one adds nothing. Each pass looks for
            // empty-slot edges touching the current last name and appends the other end if it is
            // not already listed; several names can join in one pass as the tail moves.
            bFlag = true;
            while (bFlag)
            {
                bFlag = false;
                pTriangle = pMapOfB.pTriangleNetOfSettlementPoints.Next;

                for (; pTriangle != null; pTriangle = pTriangle.Next)
                {
                    if (pTriangle.m_iStatus != 0)
                    {
                        i0 = 0;
                        for (; i0 < 3; i0++)
                            if (pTriangle.m_pEdge[i0] == null)
                            {
                                i1 = (i0 + 1) % 3;
                                // Edges match in either direction, so the walk does not depend on
                                // how vertices are ordered inside each triangle.
                                if (FromBytesToString(pSortedSP.ThisData.PointsName1) == pTriangle.m_pVertix[i0].Name)
                                {
                                    pCheckSP = cSortedSP.Next;
                                    // The search stops before the tail itself; reaching the tail
                                    // means the candidate name is not yet in the list.
                                    while (pCheckSP != pSortedSP)
                                    {
                                        if (FromBytesToString(pCheckSP.ThisData.PointsName1) ==
                                            pTriangle.m_pVertix[i1].Name)
                                            break;
                                        pCheckSP = pCheckSP.Next; 
                                    }
                                    if (pCheckSP == pSortedSP)
                                    {
                                        // Appending sets bFlag, so another full pass runs from the
                                        // start of the net.
                                        bFlag = true;
                                        pSortedSP.Next = new SettlementPoints(PointsID, 0);
                                        pSortedSP = pSortedSP.Next;
                                        CopyStringToBytes(pTriangle.m_pVertix[i1].Name,pSortedSP.ThisData.PointsName1);
                                        pSortedSP.Next = null;
                                    }
                                }
                                else
                                    if (FromBytesToString(pSortedSP.ThisData.PointsName1) ==
                                        pTriangle.m_pVertix[i1].Name)
                                    {
                                        pCheckSP = cSortedSP.Next;
                                        while (pCheckSP != pSortedSP)
                                        {
                                            if (FromBytesToString(pCheckSP.ThisData.PointsName1) ==
                                                pTriangle.m_pVertix[i0].Name)
                                                break;
                                            pCheckSP = pCheckSP.Next;
                                        }
                                        if (pCheckSP == pSortedSP)
                                        {
                                            bFlag = true;
                                            pSortedSP.Next = new SettlementPoints(PointsID, 0);
                                            pSortedSP = pSortedSP.Next;
                                            CopyStringToBytes(pTriangle.m_pVertix[i0].Name,pSortedSP.ThisData.PointsName1);
                                            pSortedSP.Next = null;
                                        }
                                    }
                            }
                    }
                }
            }
            // A closing entry repeats the first name, so a traced loop A, B, C, D comes out as A,
            // B, C, D, A.
            pCheckSP = cSortedSP.Next;
            pSortedSP.Next = new SettlementPoints(PointsID, 0);
            pSortedSP = pSortedSP.Next; 
            pSortedSP.Next = null;

            CopyBytesToBytes( pCheckSP.ThisData.PointsName1,pSortedSP.ThisData.PointsName1);

            // Rotation values are computed only if the building lacks them; the flag is checked
            // again before each rotation, so if it is still false the coordinates stay unrotated.
            if (Rotation)
                if (pMapOfB.pBuilding.ThisData.HaveRotationAngleAndX0Y0 == false)
                    CalculatRotationAngleAndX0Y0OfBuilding(pMapOfB.pBuilding);

            // Each entry, the closing duplicate included, is looked up by name bytes in the
            // building's SNext list; the first match supplies names, coordinates, MeasureNumber,
            // fData and PNext, and entries without a match keep only their name.
            pCheckSP = cSortedSP.Next;
            for (; pCheckSP != null; pCheckSP = pCheckSP.Next)
            {
                pSortedSP = pMapOfB.pBuilding.SNext;
                for(; pSortedSP!=null; pSortedSP=pSortedSP.Next)
                {
                    if (CompareBytes(pCheckSP.ThisData.PointsName1, pSortedSP.ThisData.PointsName1)== 0)
                    {
                        CopyBytesToBytes( pSortedSP.ThisData.PointsName1,pCheckSP.ThisData.PointsName1);
                        CopyBytesToBytes( pSortedSP.ThisData.PointsName2,pCheckSP.ThisData.PointsName2);
                        // m_fx and m_fy are one-element instance buffers that RotationTheCoords
                        // rewrites in place; they hold each matched point's coordinates only until
                        // they are copied back.
                        this.m_fx[0] = pSortedSP.ThisData.x; this.m_fy[0] = pSortedSP.ThisData.y;
                        if (Rotation)
                            if (pMapOfB.pBuilding.ThisData.HaveRotationAngleAndX0Y0 == true)
                                RotationTheCoords(this.m_fx, this.m_fy, 1, pMapOfB.pBuilding);
                        pCheckSP.ThisData.x = this.m_fx[0]; pCheckSP.ThisData.y = this.m_fy[0]; 
                        pCheckSP.ThisData.MeasureNumber = pSortedSP.ThisData.MeasureNumber;
                        pCheckSP.ThisData.fData = pSortedSP.ThisData.fData;
                        pCheckSP.PNext = pSortedSP.PNext;
                        break;
                    }
                }
            }
            
            return cSortedSP;
        }

    }
}
