namespace Settlement10x
{
    //工程树和图形中所用的代号，数值即建筑物类型(BuildingID)、测点状态或配置行号

    //树中的建筑物类型
    public enum SetBuildingType
    {
        BT_LayeredBuilding = 1,     //分层的建筑物
        BT_LayeredPit = 2,          //分层的基坑
        BT_SettlementLayer = 13     //沉降层
    }

    public enum SetImageIndex
    {
        II_Project = 1              //工程节点的图标
    }

    //图形配置(TCurveMapCfg)的行号
    public enum SetMapType
    {
        MapTypeBuildingOutline = 1  //监测点布设图
    }

    public enum CurveMapType
    {
        cmt_None = 0,               //全部建筑物
        cmt_BuildingOutline = 1     //轮廓图
    }

    //报表的监测类型(BuildingID)
    public enum DataType
    {
        Settlement = 0,             //沉降
        WorkBasePoint = 3,          //工作基点
        BaseHeightDiff = 4,         //基点高差
        SettlementLayer = 13,       //沉降层
        HorzDisplacement = 11,      //水平位移
        AxialForce = 12,            //支撑轴力
        DeepDisplacement = 14,      //深层位移
        WaterLevel = 15,            //水位
        Crackmeter = 16             //裂缝
    }

    //查询中的建筑物类型(BuildingID)
    public enum BUILDINGS_INDEX
    {
        BID_LAYEREDBUILDING = 1,    //分层的建筑物
        BID_LAYEREDPIT = 2,         //分层的基坑
        BID_COORDDISPLACEMENT = 10  //坐标水平位移
    }

    public class POINTSTYPE_INDEX
    {
        public const int TYPE_COORDPOINT = 1;   //坐标类水平位移点
    }

    public enum MonitoringPoint
    {
        DistancePoint = 0           //距离类水平位移点
    }

    public class eBuildingLevel
    {
        public const int bID_MultiBuilding = 1;
        public const int bID_MultiPit = 2;
    }

    //变化量的单位(fUnitParameter的下标)
    public enum eChangedType
    {
        ettDeltaNow = 2
    }

    //测点的选择状态
    public enum PointUsed
    {
        TimeUsed = 7
    }

    //线图配置的行号
    public enum MapTypeNum
    {
        LF_ZhanKai = 7
    }

    //沉降线图配置中的选项值
    public class ST_MapLineCfg
    {
        public enum AverageStartType
        {
            Min = 1
        }

        public enum DateNoteType
        {
            Year = 6
        }

        public enum YearIntervel
        {
            FromDay0 = 0
        }
    }

    public class IFunctions
    {
        public class Clngs
        {
            public static double f9999_e07 = 9.999999e+07;     //无数据的标记
        }
    }
}
