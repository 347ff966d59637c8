/*
 * Builds default settings for monitoring maps and holds them in nodes that can be chained
 * together. The TCurveMapCfg constructor clears the Next link and passes the map type and point
 * category to InitTCurveMapCfg. That method fills ThisCfg in three passes: first common defaults,
 * then units and decimal places chosen by point category, then the title and display flags chosen
 * by map type. Text fields are fixed-length zero-filled byte buffers from GetNewBytes, and encoded
 * strings are copied into them from the start. TStraightLineCCFC is a separate holder of six value
 * fields whose Clone gives an independent copy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;

namespace Settlement10x
{
    ///   记录坐标轴为线性关系的定点信息
    public class TStraightLineCCFC
    {
        public double ax;
        public double bx;
        public bool bxIsZero;
        public double ay;
        public double by;
        public bool byIsZero;

        public TStraightLineCCFC()
        {
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Every field is a double or a bool, so the memberwise copy shares nothing with the
        /// source.
        /// </summary>
        public TStraightLineCCFC Clone()
        {
            return (TStraightLineCCFC)this.MemberwiseClone();
        }
    }

    ///<summary>
    ///等沉降曲线图等图形配置集合类
    ///</summary>
    public class TCurveMapCfg
    {
        /// <summary>
        /// Settings carried by this node; InitTCurveMapCfg writes its fields directly rather than
        /// building a new value.
        /// </summary>
        public TCurveMapCfgData ThisCfg;
        /// <summary>
        /// Link to the following configuration in a chain; null marks the end.
        /// </summary>
        public TCurveMapCfg Next;

        ///<summary>
        ///构造函数
        ///</summary>
        ///<param name="iMapType">图形类型</param>
        ///<param name="MapsID">测点类别ID</param>
        public TCurveMapCfg(int iMapType, int MapsID)
        {
            Next = null;
            InitTCurveMapCfg(iMapType, MapsID);
        }

        ///<summary>
        ///出初始化
        ///</summary>
        ///<param name="iMapType">图形类型</param>
        ///<param name="MapsID">测点类别ID</param>
        public void InitTCurveMapCfg(int iMapType, int MapsID)
        {
            // Running initialization again on a node already in a chain detaches everything after
            // it, because the link is cleared before any settings are written.
            Next = null;
            ThisCfg.m_iFromTime = 1;
            ThisCfg.m_bToTheEnd = true;
            ThisCfg.m_iToTime = 1;
            ThisCfg.m_iHIntVer = 5;
            ThisCfg.m_iNoStartCase = 2;
            ThisCfg.m_iNoStartDays = 1;
            ThisCfg.m_iNoEndCase = 1;
            ThisCfg.m_iNoEndDays = 1;
            ThisCfg.m_bCurveOnlyInBuilding = true;
            ThisCfg.m_bDrawBuildingOutLine = true;
            ThisCfg.m_cBuildingOutLineColor = Color.Black;
            ThisCfg.m_iBuildingOutLineWidth = 2;
            ThisCfg.m_bDrawBuildingName = false;
            ThisCfg.m_bDrawScaleInBuildingMap = false;
            ThisCfg.m_iCurveSmoothing = 0;
            ThisCfg.m_bPointsMark = true;
            ThisCfg.m_cPointsMarkColor = Color.Blue;
            ThisCfg.m_iPointsMarkSize = 6;
            ThisCfg.m_bBasePointsMark = false;
            ThisCfg.m_cBasePointsMarkColor = Color.Red;
            ThisCfg.m_iBasePointsMarkSize = 6;
            ThisCfg.m_bOutLine = false;
            ThisCfg.m_iOutLineWidth = 1;
            ThisCfg.m_bYMark = false;
            ThisCfg.m_iYMarkLineWidth = 2;
            ThisCfg.m_cBackGroundMapColor = Color.Aqua;
            // Both font-name buffers are 64 bytes and receive the same encoded font-name bytes
            // from strTemp. These copies must come before strTemp is reused for the map title
            // below, and CopyTo throws ArgumentException if the encoded bytes are longer than the
            // buffer.
            ThisCfg.m_cNameFontName = GetNewBytes(64);
            byte[] strTemp = System.Text.Encoding.Default.GetBytes("宋体");
            strTemp.CopyTo(ThisCfg.m_cNameFontName, 0);
            ThisCfg.m_iNameFontSize = 11;
            ThisCfg.m_cNameFontColor = Color.Black;
            ThisCfg.m_cNoteFontName = GetNewBytes(64);
            strTemp.CopyTo(ThisCfg.m_cNoteFontName, 0);
            ThisCfg.m_iNoteFontSize = 8;
            ThisCfg.m_cNoteFontColor = Color.Black;
            ThisCfg.m_bMapName = true;
            // The title buffer stays all zero bytes unless the map-type switch below writes a
            // name, which it does only for map types 0 to 5.
            ThisCfg.m_cMapName = GetNewBytes(128);
            ThisCfg.m_iMapNameType = 0;
            ThisCfg.m_bMapScale = true;
            ThisCfg.m_iMapUnit = 0;
            ThisCfg.m_iHUnit = 0;
            ThisCfg.m_iHDot = 1;
            // Units and decimal places depend only on the point category. Categories 3 and 13
            // share one branch, and any unlisted category falls to default, which gives unit 0 and
            // one decimal place for both value and speed. For example, MapsID 15 gives value unit
            // 1 with 2 decimals and speed unit 0 with 2 decimals.
            switch (MapsID)
            {
                case 11: //测斜类
                    ThisCfg.m_iHUnit = 2;
                    ThisCfg.m_iHDot = 1;
                    ThisCfg.m_iSpeedUnit = 0;
                    ThisCfg.m_iSpeedDot = 2;
                    break;
                case 12: //轴力类
                    ThisCfg.m_iHUnit = 3;
                    ThisCfg.m_iHDot = 1;
                    ThisCfg.m_iSpeedUnit = 0;
                    ThisCfg.m_iSpeedDot = 1;
                    break;
                case 3://钢筋计
                case 13://压力盒
                    ThisCfg.m_iHUnit = 2;
                    ThisCfg.m_iHDot = 1;
                    ThisCfg.m_iSpeedUnit = 3;
                    ThisCfg.m_iSpeedDot = 1;
                    break;
                case 14: //锚杆应力计
                    ThisCfg.m_iHUnit = 2;
                    ThisCfg.m_iHDot = 1;
                    ThisCfg.m_iSpeedUnit = 0;
                    ThisCfg.m_iSpeedDot = 2;
                    break;
                case 15://应力计
                    ThisCfg.m_iHUnit = 1;
                    ThisCfg.m_iHDot = 2;
                    ThisCfg.m_iSpeedUnit = 0;
                    ThisCfg.m_iSpeedDot = 2;
                    break;
                case 16://孔水压力计
                    ThisCfg.m_iHUnit = 2;
                    ThisCfg.m_iHDot = 1;
                    ThisCfg.m_iSpeedUnit = 0;
                    ThisCfg.m_iSpeedDot = 2;
                    break;
                default:
                    ThisCfg.m_iHUnit = 0;
                    ThisCfg.m_iHDot =  1;
                    ThisCfg.m_iSpeedUnit = 0;
                    ThisCfg.m_iSpeedDot = 1;
                    break;
            }
            // These display defaults are set after the category switch and before the map-type
            // switch, so the map-type cases can override them.
            ThisCfg.m_bPositionOutOfBorder = true;
            ThisCfg.m_bPointsName = true;
            ThisCfg.m_bPointsH = true;
            ThisCfg.m_bPointsSpeed = false;
            ThisCfg.m_bTimesDate = false;
            ThisCfg.m_bTimesDays = false;
            ThisCfg.m_bMaxH = true;
            ThisCfg.m_bMinH = false;
            ThisCfg.m_bMaxSpeed = true;
            ThisCfg.m_bMinSpeed = false;
            ThisCfg.m_bFromToDateOfBuildings = true;
            ThisCfg.m_iMapWidth = 150;
            ThisCfg.m_iMapHeight = 80;
            // The category is stored as given, including values that neither switch lists.
            ThisCfg.PointsID = MapsID;
            ThisCfg.m_cPointType = 0;
            ThisCfg.m_bMapColored = true;
            ThisCfg.cReserved = GetNewBytes(128);

            // Map type picks the title and overrides some flags; an unlisted type keeps every
            // default and leaves the title as zero bytes.
            switch (iMapType)
            {
                case 0://工程总平面图
                    strTemp = System.Text.Encoding.Default.GetBytes("工程总平面图");
                    strTemp.CopyTo( ThisCfg.m_cMapName, 0);
                    // The overall plan view turns off out-of-border positions, building date
                    // ranges and both maximum markers, and turns on building names.
                    ThisCfg.m_bPositionOutOfBorder = false;
                    ThisCfg.m_bFromToDateOfBuildings = false;
                    ThisCfg.m_bDrawBuildingName = true;
                    ThisCfg.m_bMaxH = false;
                    ThisCfg.m_bMaxSpeed = false;
                    break;
                case 1://监测点布设图
                    strTemp = System.Text.Encoding.Default.GetBytes("监测点布设图");
                    strTemp.CopyTo(ThisCfg.m_cMapName, 0);
                    ThisCfg.m_bPointsH = true;
                    break;
                case 2://等沉降曲线图
                case 4://等变形曲线图
                    // Inside contour maps the title depends on category: 0 and 13 take the
                    // settlement title and show values but not speeds. Any other category takes
                    // the deformation title and keeps the flags already set, so iMapType 4 with
                    // MapsID 0 still gets the settlement title.
                    switch (MapsID)
                    {
                        case 0:
                        case 13: //压力盒
                            strTemp = System.Text.Encoding.Default.GetBytes("等沉降曲线图");
                            strTemp.CopyTo(ThisCfg.m_cMapName, 0);
                            ThisCfg.m_bPointsH = true;
                            ThisCfg.m_bPointsSpeed = false;
                            break;
                        default:
                            strTemp = System.Text.Encoding.Default.GetBytes("等变形曲线图");
                            strTemp.CopyTo(ThisCfg.m_cMapName, 0);
                            break;
                    }
                    break;
                case 3://等沉降速度曲线图
                case 5://等变形速度曲线图
                    // Speed contour maps follow the same split. For iMapType 3 with MapsID 13, the
                    // category switch has already set speed unit 3 with 1 decimal, and this branch
                    // hides point values and shows point speeds.
                    switch (MapsID)
                    {
                        case 0:
                        case 13: //压力盒
                            strTemp = System.Text.Encoding.Default.GetBytes("等沉降速度曲线图");
                            strTemp.CopyTo(ThisCfg.m_cMapName, 0);
                            ThisCfg.m_bPointsH = false;
                            ThisCfg.m_bPointsSpeed = true;
                            break;
                        default:
                            strTemp = System.Text.Encoding.Default.GetBytes("等变形速度曲线图");
                            strTemp.CopyTo(ThisCfg.m_cMapName, 0);
                            break;
                    }
                    break;
            }
        }

        ///<summary>
        ///克隆复制，返回自身不同实例的对象
        ///</summary>
        ///<returns>返回自身不同实例的对象</returns>
        public TCurveMapCfg Clone()
        {
            // The copy holds the same Next reference, so both objects point at the same following
            // node.
            return (TCurveMapCfg)this.MemberwiseClone();
        }

        ///<summary>
        ///得到一个byte数组
        ///</summary>
        ///<param name="iNum">数组长度</param>
        ///<returns>对应长度的byte数组</returns>
        public byte[] GetNewBytes(int iNum)
        {
            // Returns a zero-filled array of iNum bytes. A length of zero gives an empty array,
            // and a negative length throws OverflowException.
            byte[] bReturn = new byte[iNum];
            bReturn.Initialize();
            return bReturn;
        }
    }

}
