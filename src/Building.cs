/*
 * Creates a building record with default settings and per-building warning limits, and makes
 * shallow copies of it. The constructor empties every linked-list head and allocates fixed-length
 * byte buffers for the text fields in ThisData. It fills the report configuration slots and copies
 * warning thresholds from the system configuration for the given building ID, then applies a
 * special case for ID 2. Clone copies the object field by field, so the copy and the original
 * share lists and arrays.
 */
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
    //建筑类
    public class Building
    {
        //沉降类建筑物的类型(BuildingID)
        public enum BuildingKind
        {
            /// <summary>
            /// Values are explicit and not contiguous, so a BuildingID is compared against these
            /// exact numbers, and adding a member between them does not renumber the others.
            /// </summary>
            standard = 0,
            UnstandardMean = 3,
            UnstandardSingle = 4,
            Settlement = 13
        }

        public TOutLines ONext;                 //外轮廓线起始点
        public TErrorPairs ENext;               //误差对
        public TTimesDate BuildingTimesDate;    //相应观测日期
        public SettlementPoints SNext;          //裂缝点
        public ByteStrings512 ZKTNext;          //支护图
        public Building NextLayers;             //底层
        public ReportCfg[] cReportCfgs;
        public BuildingData ThisData;
        /// <summary>
        /// Links this building to the next one in a singly linked list of buildings; a new building
        /// starts unlinked.
        /// </summary>
        public Building BNext;

        //构造函数
        public Building(SysConfig cfg, int BID)
        {
            TFunctions s1 = new TFunctions();
            // Exactly ten slots, each filled with a new ReportCfg, so any index from 0 to 9 refers
            // to an existing object.
            cReportCfgs = new ReportCfg[10];
            for (int i = 0; i < 10; i++)
                cReportCfgs[i] = new ReportCfg();
            ONext = null;
            ENext = null;
            BuildingTimesDate = null;
            SNext = null;
            ZKTNext = null;
            NextLayers = null;
            BNext = null;


            // Each text field is a byte buffer whose length is fixed here (128, 12, 32 or 64
            // bytes).
            ThisData.BuildingName = s1.GetNewBytes(128);
            ThisData.StructType = s1.GetNewBytes(128);
            ThisData.BaseType1 = s1.GetNewBytes(128);
            ThisData.BaseType2 = s1.GetNewBytes(128);
            ThisData.JDDate = s1.GetNewBytes(12);
            ThisData.PartLineNotes = s1.GetNewBytes(128);
            // The default text can only be copied in after the 128-byte PartLineNotes buffer has
            // been allocated on the line above.
            s1.CopyStringToBytes("[1]施工期[10]封顶[15]", ThisData.PartLineNotes);
            ThisData.UseFor = s1.GetNewBytes(128);
            ThisData.Checker = s1.GetNewBytes(32);
            ThisData.Workers = s1.GetNewBytes(32);
            ThisData.Instrument = s1.GetNewBytes(64);
            ThisData.Layers = 1;
            ThisData.HaveRotationAngleAndX0Y0 = false; //基坑图是否已经有变换过
            ThisData.RotationAngle = 0.0;               //推算过的旋转角度
            ThisData.RotationX0 = 0.0;                  //推算过的变换后x坐标值为0的坐标值
            ThisData.RotationY0 = 0.0;                  //推算过的变换后y坐标值为0的坐标值
            ThisData.DegPointsNumber = 6; //设置factor主菜单下的基坑或章节信息对话框中默认点总数
            ThisData.DaysOfPerTime = 7;

            //测量数据的默认设置
            ThisData.MeasureTimes = 18; //设置期数
            ThisData.cUnitDaysOfPerTime = 0; //0－day，1－周，2－月，3－年
            ThisData.bWarning = true;

            //裂缝点预警设置　　　如果设置预警则预警下面的
            ThisData.cWarnPointType = 0;               //点预警类型
            ThisData.WarningSettlement = true;          //预警累计裂缝变化预警
            ThisData.WarningErrors = true;              //预警误差对预警
            ThisData.WarningTitle = true;               //预警倾角预警
            ThisData.WarningSpeed = true;               //预警变化预警

            //精度预警设置
            WarningsData ws = s1.GetWarningsValueSysConfig(cfg, BID);
            ThisData.AutoWarning = ws.ThisCfg.AutoWarning;              //自动预警百分比
            ThisData.WarningFrom = ws.ThisCfg.WarningFrom;              //预警范围
            ThisData.WarningAllErrorPairs = ws.ThisCfg.WarningAllErrorPairs;    //A－A误差对预警设置
            ThisData.MaxSettlementSpeed = ws.ThisCfg.MaxSettlementSpeed;        //设置最大变形速率
            ThisData.MaxErrorTitle = ws.ThisCfg.MaxErrorTitle;          //最大允许倾角
            ThisData.MaxSettlement = ws.ThisCfg.MaxSettlement;          //最大允许组合水平变形
            ThisData.MaxErrorSettlement = ws.ThisCfg.MaxErrorSettlement;        //最大允许绝对高差变形
            ThisData.iSpeedUnit = ws.ThisCfg.iSpeedUnit;                //设置点的变形速率单位
            ThisData.f1 = 0.0;
            ThisData.f2 = 0.0;
            ThisData.f3 = 0.0;
            ThisData.f4 = 0.0;
            ThisData.f5 = 0.0;
            ThisData.f6 = 0.0;

            ThisData.BuildingID = BID;
            ThisData.BStatus = 0;                      //0－正常
            ThisData.Checked = 7;
            ThisData.PointsNumber = 0;
            ThisData.DrawingBackGroundMap = false;
            ThisData.OutLinePointsNumber = 0;
            ThisData.ErrorPairsNumber = 0;
            ThisData.NextLayersNum = 0;
            ThisData.ZKTNum = 0;
            ThisData.CurrentZKT = 0;
            // Runs after the configuration copy so that, for BID 2, these three limits end as 0
            // whatever the configuration held; placed earlier, the copy would overwrite them.
            if (BID == 2)
            {
                ThisData.MaxSettlement = 0;
                ThisData.MaxSettlementSpeed = 0;
                ThisData.MaxErrorSettlement = 0;
            }
        }

        //复制函数
        public Building Clone()
        {
            // The clone shares ONext, ENext, SNext, the cReportCfgs array and every other
            // reference field with the original, so a change made through either object is seen by
            // both.
            Building b = (Building)this.MemberwiseClone();   //浅拷贝
            return b;
        }
    }
}
