/*
 * Holds the plain data records of a settlement-monitoring program as value-type structs with
 * public fields and no behaviour: project and building records, per-point measurements, DXF
 * drawing data, chart and report settings, and warning settings. Most are marked [Serializable] so
 * that runtime serializers can write them whole. PDataDetail, the three DXF structs and
 * STPointData are not marked. Assigning a struct copies its fields, but the byte[], bool[], int[]
 * and RpTables[] fields are references, so the copy and the original share those arrays. Nothing
 * here initialises or validates a field: a default instance has null arrays and strings, zero
 * numbers, false flags and Color.Empty colours.
 */
using System.Drawing;

namespace Settlement10x
{
    //垂直位移数据
    public struct PDataDetail
    {
        /// <summary>
        /// Nothing ties ymdhm to the separate Year to cMinute fields. Code that changes one must
        /// recompute the other, or the two will disagree.
        /// </summary>
        public int TimesN;//第N次观测
        public int Year;//采样日期--年
        public int Month;//采样日期--月
        public int Day;//采样日期--日
        public int cHour;//采样时间--时
        public int cMinute;//采样时间--分
        public double ymdhm;//上面年月日时分的数字形式
        public double fHeight;//高差
        public double fLoads;//传感器承担荷载
        public double fSD;
        /// <summary>
        /// bThisS sits beside fThisS the same way bdx sits beside dx in APointsData. A zeroed
        /// record has the flag false and the value 0.0, so the 0.0 alone cannot tell an unset value
        /// from a real zero.
        /// </summary>
        public bool bThisS;
        public double fThisS;
        public double fThisDy;
        public double fHeightLast;
        public double fThisSubS;
        public double fTotalS;
        public double fThisLoad;
        public double fTotalLoad;
        /// <summary>
        /// ThisDays and TotalDays are ints, so unlike the double ymdhm they can hold whole numbers
        /// only.
        /// </summary>
        public int ThisDays;
        public int TotalDays;
        /// <summary>
        /// APointsData keeps its cState as a byte[] rather than a string. Moving a value between
        /// the two needs an explicit encoding step.
        /// </summary>
        public string cState;//状态
    };

    /// <summary>
    /// It is not marked [Serializable], like the other DXF structs, so runtime serializers that
    /// require the attribute reject it.
    /// </summary>
    public struct TDxfMapData
    {
        public string cLayerName;//层名
        public int iStandardflags;
        public int iColorOfLayer;//层的颜色号
    };

    public struct TDxfEntityData
    {
        public int iEntityCode;
        public int iColorNum;
        public string cText;
        public double fres;
    };

    /// <summary>
    /// The six doubles are independent fields and all default to 0.0, so an unset position reads as
    /// the origin.
    /// </summary>
    public struct TPositionOfDxfEntitiesData
    {
        public double x;
        public double y;
        public double z;
        public double u;
        public double v;
        public double w;
    };

    #region PTABLE

    /// <summary>
    /// The text fields are byte[] rather than string, and the struct fixes neither their length nor
    /// their encoding; the code that fills them and the code that reads them must agree on both.
    /// The Have and Can flags are independent bools: setting HaveLoginPassword to false does not by
    /// itself clear LoginPassword.
    /// </summary>
    [System.Serializable]
    public struct ProjectData
    {
        public byte[] ProjectName;
        public byte[] SetName;
        public byte[] BuildUnit;
        public byte[] DesignUnit;
        public byte[] Workers;
        public byte[] ProjectID;
        public byte[] MeasureDate;
        public int Status;
        public byte[] LoginPassword;
        public byte[] EditPassword;
        public bool HaveLoginPassword;
        public bool HaveEditPassword;
        public bool CanLogin;
        public bool CanEdit;
        public byte[] DxfBackGroundMapName;
        public bool DrawingPrjBackGroundMap;
        /// <summary>
        /// A default-constructed record holds Color.Empty here, which is fully transparent.
        /// </summary>
        public Color DxfBackGroundColor;
        public Color DxfBackGroundColorOfBuilding;
        /// <summary>
        /// This is a stored count only. Nothing here links it to the BuildingData records it
        /// counts, so it has to be updated together with them.
        /// </summary>
        public int BuildingsNumber;
        //工程总的基点级别与被测点级别
        public byte[] PointRank;
        public byte[] BasePointRank;
        public double LongOfMeasurementLine;
        public byte[] cReserved;
    };

    /// <summary>
    /// Combines description text, an optional rotation, the measurement schedule, warning
    /// thresholds and counts of related items for one building.
    /// </summary>
    [System.Serializable]
    public struct BuildingData
    {
        public byte[] BuildingName;
        public byte[] StructType;
        public byte[] BaseType1;//基础类型1
        public byte[] BaseType2;//基础类型2
        public byte[] JDDate;//竣工日期
        public byte[] PartLineNotes;
        public byte[] UseFor;
        public byte[] Checker;
        public byte[] Workers;
        public byte[] Instrument;
        public int Layers;
        /// <summary>
        /// RotationAngle, RotationX0 and RotationY0 are read as zeros even when the flag is false.
        /// Only the flag tells "no rotation set" apart from a real zero angle.
        /// </summary>
        public bool HaveRotationAngleAndX0Y0;
        public double RotationAngle;
        public double RotationX0;
        public double RotationY0;
        //基点数目
        public int DegPointsNumber;
        public int DaysOfPerTime;
        public int MeasureTimes;
        public int cUnitDaysOfPerTime;
        //参数
        public bool AutoWarning;
        public bool bWarning;
        public int WarningFrom;
        public int cWarnPointType;
        public bool WarningSettlement;
        public bool WarningErrors;
        public bool WarningSpeed;
        public bool WarningTitle;
        public bool WarningAllErrorPairs;
        public double MaxSettlementSpeed;
        public double MaxErrorTitle;
        public double MaxSettlement;
        public double MaxErrorSettlement;
        public int iSpeedUnit;
        public double f1;
        public double f2;
        public double f3;
        public double f4;
        public double f5;
        public double f6;
        public int BuildingID;
        public int BStatus;
        public int Checked;
        /// <summary>
        /// PointsNumber, OutLinePointsNumber, ErrorPairsNumber, NextLayersNum and ZKTNum are plain
        /// ints. Code that sizes or walks arrays by them must keep them in step with the stored
        /// items.
        /// </summary>
        public int PointsNumber;
        public bool DrawingBackGroundMap;
        public int OutLinePointsNumber;
        public int ErrorPairsNumber;
        public int NextLayersNum;
        public int ZKTNum;
        /// <summary>
        /// Nothing here bounds CurrentZKT by ZKTNum. Check it before using it to pick an item.
        /// </summary>
        public int CurrentZKT;
    };

    [System.Serializable]
    public struct STHeaderData
    {
        /// <summary>
        /// ProjectNumber is a plain count, and nothing here ties it to the stored projects.
        /// </summary>
        public byte[] VersionMark;
        public int ProjectNumber;
    };

    [System.Serializable]
    public struct STPoints
    {
        /// <summary>
        /// OffsetX and OffsetY are ints, while x, y and z are doubles, so the offsets hold whole
        /// units only.
        /// </summary>
        public byte[] PointsName1;//主名
        public byte[] NoteText;//点的备注字符串
        public byte[] PointsName2;//副名
        public int PointsType;
        public int PointsID;
        public int OffsetX;
        public int OffsetY;
        public double fData;
        public int Checked;
        public double Dis;
        //当前高程
        public double H;
        public double x;
        public double y;
        public double z;
        //点的实测次数
        public int MeasureNumber;
        public byte[] Reserved;
    };

    /// <summary>
    /// It is not marked [Serializable], unlike APointsData, which carries overlapping date and
    /// height fields.
    /// </summary>
    public struct STPointData
    {
        //当前点第N次测试结果
        public int TimesN;
        //采样日期
        public int Year;//年
        public int Month;//月
        public int Day;//日
        //采样时间
        public int cHour;
        public int cMinute;
        //日期和时间的数字形式
        public double ymdhm;
        public int Days;
        public double Height;
        public double H;
        public bool bThisS;
        public double fThisS;
        public double fThisDy;
        public double ThisXY;
        public double Loads;
        public double Speed;
        public double Buffer;
        public double ThisSpeed;
    };

    /// <summary>
    /// The flags bThisS, bdx, bdy and bdz pair in turn with ThisS, dx, ThisDy and dz. A zeroed
    /// record has every flag false and every value 0.0.
    /// </summary>
    [System.Serializable]
    public struct APointsData
    {
        public int Year;
        public int Month;
        public int Day;
        public int cHour;
        public int cMinute;
        public double Height;
        public double x;
        public double y;
        public double z;
        public double Loads;
        public bool bThisS;
        public double ThisS;
        public bool bdx;
        public double dx;
        public bool bdy;
        public double ThisDy;
        public bool bdz;
        public double dz;
        /// <summary>
        /// This is a byte[], while PDataDetail.cState is a string; see that field.
        /// </summary>
        public byte[] cState;
        public int iThisDays;
        public int iTotalDays;
        public int TimesN;
        public int CXNum;
        public byte[] cre3;
    };

    /// <summary>
    /// Nothing here sets or checks the length of Bytes512, and a default instance holds null.
    /// </summary>
    [System.Serializable]
    public struct Byte512
    {
        public byte[] Bytes512;
    };

    [System.Serializable]
    public struct CXData
    {
        public double SD;
        public double WY;
        public double ThisWY;
        public double TotalWY;
        public double D5;
        public double D6;
        public int ThisDays;
        public int TotalDays;
        public byte[] ch;
        public byte[] UnitNum;
    };

    /// <summary>
    /// Carries the same observation index and date fields as the first members of PDataDetail and
    /// STPointData. The link between Year to cMinute and ymdhm is just as unchecked here.
    /// </summary>
    [System.Serializable]
    public struct TThisTimesDate
    {
        public int TimesN;
        public int Year;
        public int Month;
        public int Day;
        public int cHour;
        public int cMinute;
        public double ymdhm;
    };

    [System.Serializable]
    public struct SysConfigData
    {
        public byte[] m_cVerMark;
        public double m_fDefm0;
        public int m_cDefRank;
        public bool m_bStationOrRoad;
        public Color iCurrentRegressColor;
        public Color iCurrentSpeedRegressColor;
        public byte[] m_cReserved;
    };

    /// <summary>
    /// Most bools switch an option on, and a field beside some of them holds its parameter:
    /// bMinPointNamesLen goes with iMinPointNamesLen, and bABC goes with StrABC.
    /// </summary>
    [System.Serializable]
    public struct TDigitalLevers
    {
        public int cLevers;
        public int cP;
        public int iStationNum;//测站数目
        public double fLoadLong;
        public bool bMeanMeasure;//每站独立观测
        public bool bUseCode;//使用编码
        public bool bMinPointNamesLen;//指定最少测点名目
        public int iMinPointNamesLen;
        public bool bABC;//测点名目
        public byte[] StrABC;
        public bool bLastTimes;//每周期重新编号
        public bool bNewPoints;//发现新点
        public bool bNewData;//发现新数据
        public bool bOnlyPointsName;//只提取测点名
    };

    #endregion

    #region 图别配置结构

    /// <summary>
    /// Holds the settings for a curve map: time range, drawing switches, colours, fonts, units and
    /// decimal places.
    /// </summary>
    [System.Serializable]
    public struct TCurveMapCfgData
    {
        public int m_iFromTime;//起始时间
        public bool m_bToTheEnd;//至最后时间
        /// <summary>
        /// Nothing here makes m_iFromTime come before m_iToTime, or clears m_iToTime when
        /// m_bToTheEnd is set. Whoever reads the range has to handle a reversed pair.
        /// </summary>
        public int m_iToTime;//终止时间
        public int m_iHIntVer;//高程线图的垂直间隔
        /// <summary>
        /// m_iNoStartCase and m_iNoStartDays pair up the same way as m_iNoEndCase and m_iNoEndDays
        /// below. IqSysConfig repeats this case-and-days pattern.
        /// </summary>
        public int m_iNoStartCase;
        public int m_iNoStartDays;

        public int m_iNoEndCase;
        public int m_iNoEndDays;
        public bool m_bCurveOnlyInBuilding;
        public bool m_bDrawBuildingOutLine;//建筑物轮廓画否
        public Color m_cBuildingOutLineColor;//建筑物轮廓颜色
        public int m_iBuildingOutLineWidth;//建筑物轮廓线宽
        public bool m_bDrawBuildingName;//建筑物名称画否
        public bool m_bDrawScaleInBuildingMap;//在建筑物地图中画比例尺
        public int m_iCurveSmoothing;//曲线光滑
        public bool m_bPointsMark;//测点标志
        public Color m_cPointsMarkColor;
        public int m_iPointsMarkSize;//测点标志半径
        public bool m_bBasePointsMark;//基点标志
        public Color m_cBasePointsMarkColor;
        public int m_iBasePointsMarkSize;//基础基点标志半径
        public bool m_bOutLine;//画外围线/框线
        public int m_iOutLineWidth;//外围线/框线宽度
        public bool m_bYMark;//Y方向数量标记
        public int m_iYMarkLineWidth;
        public Color m_cBackGroundMapColor;
        /// <summary>
        /// Each font is split over three fields: a byte[] name, an int size and a Color. A default
        /// record leaves the name null and the size 0, so these must be filled before a font can be
        /// built from them.
        /// </summary>
        public byte[] m_cNameFontName;//提示名称字体
        public int m_iNameFontSize;//提示名称字体大小
        public Color m_cNameFontColor;//提示名称字体颜色
        public byte[] m_cNoteFontName;//提示资料字体
        public int m_iNoteFontSize;//提示资料字体大小
        public Color m_cNoteFontColor;//提示资料字体颜色
        public bool m_bMapName;
        public byte[] m_cMapName;
        public int m_iMapNameType;
        public bool m_bMapScale;
        public int m_iMapUnit;
        public int m_iHUnit;
        public int m_iHDot;//标高数字小数点保留位数
        public int m_iSpeedUnit;
        public int m_iSpeedDot;//速度数字小数点保留位数
        public bool m_bPositionOutOfBorder;
        public bool m_bPointsName;
        public bool m_bPointsH;
        public bool m_bPointsSpeed;
        public bool m_bTimesDate;
        public bool m_bTimesDays;
        public bool m_bMaxH;
        public bool m_bMinH;
        public bool m_bMaxSpeed;
        public bool m_bMinSpeed;
        public bool m_bFromToDateOfBuildings;
        public int m_cPointType;
        /// <summary>
        /// m_cPointType, m_iMapWidth, m_iMapHeight, m_bMapColored and PointsID appear in
        /// TLineMapCfgData under the same names, but the two copies are kept separately.
        /// </summary>
        public int m_iMapWidth;
        public int m_iMapHeight;
        public bool m_bMapColored;
        public int PointsID;
        public byte[] cReserved;
    };

    /// <summary>
    /// Groups its settings by the numbered section comments. Besides its byte[] fields it holds the
    /// arrays m_bRegressFunction and m_iDate, so copying the struct shares all of them.
    /// </summary>
    [System.Serializable]
    public struct TLineMapCfgData
    {
        //1.沉降线
        public int m_iSettlementLineType;
        public Color m_cSettlementLineColor;
        public bool m_bDegsinMap;
        //2.选择范围
        public bool m_bDrawAllTimes;//全部
        public bool m_bFromTheFirstTime;
        public int m_iFromTime;
        public int m_iMeanType;//平均值类型
        public int m_iSpeedType;//沉降速度类型

        public bool m_bDrawAll;//全部
        public int m_iDrawFromTime;
        public int m_iDrawToTime;
        //3.
        public bool m_bYMark;
        //4.
        public bool m_bLoadsLine;//荷载线否
        public bool m_bLoadsLineTypeOnly;
        public bool m_bMeanLoadsValue;//平均值
        public int m_iLoadsLineType;
        public Color m_cLoadsLineColor;
        //5.
        public bool m_bPartLine;//分段约束线
        public int m_iPartLineType;
        public Color m_cPartLineColor;
        //6.
        public bool m_bPointMarks;//测点标志
        public int m_iPointMarksSize;//标志尺寸
        public int m_iPointMarksType;//标志类型
        public Color m_cPointMarksColor;
        //7.
        public int m_iMapNoteDateIntever;
        public int m_iMapNoteDateType;
        public int m_iMapNoteDateDirection;
        public int m_iMapNoteHIntever;
        public int m_iMapNoteHUnit;
        public int m_iMapNoteHDot;
        public int m_iMapNoteTIntever;
        public int m_iMapNoteTUnit;
        public int m_iMapNoteTDot;
        public int m_iMapSpeedIntever;
        public int m_iSpeedUnit;
        public int m_iSpeedDot;
        public bool m_bOutLine;
        public int m_iOutLineWidth;
        public bool m_bHGrid;
        public int m_iHGridLineType;
        public Color m_cHGridLineColor;
        public bool m_bVGrid;
        public int m_iVGridLineType;
        public Color m_cVGridLineColor;
        public bool m_bRegressSettlement;
        public bool m_bRegressAllData;
        /// <summary>
        /// Nothing here makes m_iRegressFrom come before m_iRegressTo, and neither field is cleared
        /// when m_bRegressAllData is set.
        /// </summary>
        public int m_iRegressFrom;
        public int m_iRegressTo;
        public int m_iRegressSettlementCurveType;
        public Color m_cRegressSettlementCurveColor;
        public bool m_bRegressSettlementSpeedCurve;
        public int m_iRegressSettlementSpeedCurveType;
        public Color m_cRegressSettlementSpeedCurveColor;
        /// <summary>
        /// The array's length is not fixed here and it is null by default. Check that it exists and
        /// is long enough before indexing it.
        /// </summary>
        public bool[] m_bRegressFunction;
        public byte[] m_cNameFontName;//名称字体
        public int m_iNameFontSize;//字体大小
        public Color m_cNameFontColor;//字体颜色
        public byte[] m_cOtherFontName;//其它项目字体
        public int m_iOtherFontSize;//字体大小
        public Color m_cOtherFontColor;//字体颜色
        //8.
        public bool m_bMapName;
        public int m_iMapNameType;
        public byte[] m_cMapName;
        public bool m_bOutPutTimeScale;
        public bool m_bOutPutHScale;
        //9.
        public bool m_bOnlyForSelected;//仅与选择范围一致
        public bool m_bWriteTimesOnMap;//填写测试次数
        public Color m_cWriteTimesOnMapColor;//颜色
        public bool m_bH;
        public bool m_bMaxH;
        public bool m_bMaxTimeH;
        public bool m_bLastTimesH;
        public bool m_bHSpeed;
        public bool m_bMaxHSpeed;
        public bool m_bMaxTimeHSpeed;
        public bool m_bLastTimesHSpeed;
        public int m_iClinUnit;
        public int m_iClinDot;
        public bool m_bHTitl;
        public bool m_bMaxHTitl;
        public bool m_bMaxTimeHTitl;
        public bool m_bLastTimesHTitl;
        public bool m_bRegressStartEndTime;
        public bool m_bR;
        public bool m_bOupPutLastSpeed;
        /// <summary>
        /// The date is held as an int array rather than as the separate Year, Month and Day fields
        /// used elsewhere. Its length is not set here, and it is null by default.
        /// </summary>
        public int[] m_iDate;//年月日
        public bool m_bM0;
        public bool m_bF;
        public bool m_bOupPutLastTime;
        public double m_fPrefictSpeed;//预测速度
        public bool m_bCalculateData;
        public double m_fPrefictH;//预测沉降
        public int m_cPrefictSpeedType;
        public int m_cPrefictHType;
        //地图参数
        public bool m_bPointTypeXY;
        public bool m_bPointTypeX;
        public bool m_bPointTypeY;
        public int m_cPointType;
        public int m_iMapWidth;
        public int m_iMapHeight;
        public bool m_bMapColored;
        public int PointsID;
        public byte[] m_cReserved;
    }

    #endregion

    #region Warning

    /// <summary>
    /// Provides ten fixed string slots, String0 to String9, rather than an array. Code that picks
    /// one by number must map the number to a field itself, and every slot is null by default.
    /// </summary>
    [System.Serializable]
    public struct TabStrings
    {
        public string String0;
        public string String1;
        public string String2;
        public string String3;
        public string String4;
        public string String5;
        public string String6;
        public string String7;
        public string String8;
        public string String9;
    }

    /// <summary>
    /// The default struct Equals compares the two array fields by reference, not by their bytes.
    /// Two ErrorPair values with equal names can therefore compare unequal. Nothing orders Point1
    /// and Point2 either.
    /// </summary>
    [System.Serializable]
    public struct ErrorPair
    {
        public byte[] Point1;
        public byte[] Point2;
    };

    [System.Serializable]
    public struct WarningsCfg
    {
        public double MaxSettlement;//沉降预警值
        public double MaxErrorSettlement;//沉降差异预警值
        public double MaxSettlementSpeed;//沉降速度预警值
        public double MaxErrorTitle;//基础倾斜预警值
        public int WarningFrom;//预警起算时间
        public bool WarningAllErrorPairs;//预警全部指定关联点对
        public bool AutoWarning;//自动更新预警标志
        public int ItemID;//项目预警序号
        public int cPointID;
        public int cPointType;
        public bool bWarning;//预警
        public int iSpeedUnit;
        public byte[] Reserved;
    }

    [System.Serializable]
    public struct OutLine
    {
        public double x;
        public double y;
        public double z;
        public int iKey;
        public byte[] re;
    };

    #endregion

    #region RmpSysCfg

    //每次出表格的独特项目
    [System.Serializable]
    public struct RpTables
    {
        //表格后附备注
        public bool m_bRpNote;
        /// <summary>
        /// The left, middle and right footer groups each hold, in the same order, a show flag, a
        /// caption string, an auto-sign flag and an int.
        /// </summary>
        public int m_iRpNote;//备注记录号
        /// <summary>
        /// The string fields here are null in a default instance. Code that prints them must allow
        /// for that.
        /// </summary>
        public string m_sRpTableName;//表格名称
        public bool m_bRpTableNameAddP;
        public bool m_bRpTableNameAddBP;
        public bool m_bRpHaveMap;
        public bool m_bRpAddMap;
        public string m_sRpMapName;
        public int m_iRpMapWidth;
        public int m_iRpMapHeight;
        //表格每页编码
        public bool m_bRpTablePageNum;
        public int m_iRpPosition;
        public string m_sRpTablePageName;
        public bool m_bRpViewUnit;
        public int m_iRpCurrentUnitName;
        public string m_sRpViewUnitName;
        //表格左下角
        public bool m_bRpTableLeft;
        public string m_sRpTableLeftName;
        public bool m_bAutoSignLeft;
        public int m_iAutoSignLeft;
        //表格中下角
        public bool m_bRpTableMiddle;
        public string m_sRpTableMiddleName;
        public bool m_bAutoSignMiddle;
        public int m_iAutoSignMiddle;
        //表格右下角
        public bool m_bRpTableRight;
        public string m_sRpTableRightName;
        public bool m_bAutoSignRight;
        public int m_iAutoSignRight;
        public bool m_bRpTime;
        public bool m_bRpAddBuildingName;
        public bool m_bRpForAllPoints;
        public bool m_bCheckBoxAllErrors;
    };

    //提示打印控制项目
    [System.Serializable]
    public struct RpSysConfig
    {
        public int RpID;//记录号
        /// <summary>
        /// Nothing here bounds m_iRpCurrentTable by the length of m_RpTables, and the array itself
        /// is null by default. Check both before indexing.
        /// </summary>
        public RpTables[] m_RpTables;
        public int m_iRpCurrentTable;//当前表的下标
        public int m_iRpSStart;
        public int m_iRpFromTime;
        public int m_iRpToTime;
        public int m_iRpSDUnit;//垂直位移：单位代号
        public int m_iRpSDDot;//垂直位移：小数位
        public int m_iRpHeightUnit;//标高：单位代号
        public int m_iRpHeightDot;//标高：小数位
        public int m_iRpSettleUnit;//沉降：单位代号
        public int m_iRpSettleDot;//沉降：小数位
        public int m_iRpSpeedUnit;//速度：单位代号
        public int m_iRpSpeedDot;//速度：小数位
        public int m_iRpClinUnit;//倾斜：单位代号
        public int m_iRpClinDot;//倾斜：小数位
        public int m_iRpLoadUnit;//荷载：单位代号
        public int m_iRpLoadDot;//荷载：小数位
        /// <summary>
        /// m_iRpTimesUnitType and m_iRpTimesUnitDot follow the same pattern of a unit code plus
        /// decimal places as the six commented pairs above.
        /// </summary>
        public int m_iRpTimesUnitType;
        public int m_iRpTimesUnitDot;
        public int m_cRpUnit;
        public int m_cDateTimeType;
        public int m_cRpPointID;
    };

    #endregion

    #region IqSysCfg

    //调取信息系统参数
    [System.Serializable]
    public struct IqSysConfig
    {
        /// <summary>
        /// iIqSStart, iIqFromTime and iIqToTime each come with a Case and a Days companion. The
        /// bool flags choose which quantities a query returns. The six unit and decimal-place pairs
        /// match those in RpSysConfig, but they are a separate copy, so a change to one is not seen
        /// in the other.
        /// </summary>
        public int  IqID;
        public int iIqSStart;//起算方式
        public int iIqNoSStartCase;
        public int iIqNoSStartDays;
        public int iIqFromTime;
        public int iIqNoFromCase;
        public int iIqNoFromDays;
        public int iIqToTime;
        public int iIqNoToCase;
        public int iIqNoToDays;
        public bool bIqInquaryAllData;//查询所有数据
        public bool bIqProjectInformation;
        public bool bIqBuildingInformation;
        public bool bIqPOnlyInquaryCheckedPoint;
        public bool bIqPHeignt;
        public bool bIqPTVolue;
        public bool bIqPTSpeed;
        public bool bIqPAVolue;
        public bool bIqPASpeed;
        public bool bIqBOnlyUseCheckedPoint;
        public bool bIqBPHeignt;
        public bool bIqBPTVolue;
        public bool bIqBPTSpeed;
        public bool bIqBPAVolue;
        public bool bIqBPASpeed;
        public bool bIqBOnlyInquaryInputedPointPair;
        public bool bIqBEHeignt;
        public bool bIqBETVolue;
        public bool bIqBTGradient;
        public bool bIqBEAVolue;
        public bool bIqBEAGradient;
        public int iIqSDUnit;//垂直位移：单位代号
        public int iIqSDDot;//垂直位移：小数位
        public int iIqHeightUnit;//标高：单位代号
        public int iIqHeightDot;//标高：小数位
        public int iIqSettleUnit;//沉降：单位代号
        public int iIqSettleDot;//沉降：小数位
        public int iIqSpeedUnit;//速度单位
        public int iIqSpeedDot;//速度：小数位
        public int iIqClinUnit;//倾斜：单位代号
        public int iIqClinDot;//倾斜：小数位
        public int iIqLoadUnit;//荷载单位
        public int iIqLoadDot;//荷载：小数位
        public byte[] iIqReserved;
        public int cIqPointID;
        public int cIqPointType;
    };
    #endregion
}
