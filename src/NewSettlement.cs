/*
 * Holds the in-memory records of a settlement measurement data file: a file header
 * (TSettlementData) pointing to a project (TSTProject), which points to its buildings, plus a
 * straight-line record and per-point display settings. Records are chained through Next-style
 * reference fields, so lists are walked by following those fields until null. Text fields in the
 * project header are fixed-size byte buffers; string values are copied into them with a zero
 * terminator by CopyStringToBytes.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Settlement10x
{
    public class TStraightLine
    {
        public double k;                //斜率
        public double b;                //截距
        public bool KisTooLarge;
        public THLineData Next;

        public TStraightLine()
        {
        }

        public void Dispose()
        {
        }

        public TStraightLine Clone()
        {
            // MemberwiseClone makes a shallow copy, so the clone shares the same Next object with
            // the original.
            return (TStraightLine)MemberwiseClone();
        }
    }

    public class TSTProject
    {
        public ProjectData ThisPJ;                                              //本项目的工程设置数据（头）
        public TDxfMap pDxfMap;                                                 //本项目的DXF图形背景数据
        public SysConfig Cfg;                                                   //本项目的系统配置
        public ReportCfg[] cReportCfgs;                                         //本项目的报表格式配置
        public Building BNext;                                                  //本项目包含的建筑物数据的入口指针

        // 存放打开本项目的最近的上级和下级的链表指针
        public TSTProject PNext;

        public TSTProject()
        {
            pDxfMap = new TDxfMap();

            // Ten report format slots are always created, each with its own ReportCfg, so no slot
            // is null after construction.
            cReportCfgs = new ReportCfg[10];
            for (int i = 0; i < 10; i++)
                cReportCfgs[i] = new ReportCfg();

            Cfg = new SysConfig();
            PNext = null;
            BNext = null;
            // Runs after the other fields are set and fills every header buffer with zeros at its
            // fixed size.
            InitTSTProject();
        }

        public void InitTSTProject()
        {
            System.DateTime ThisDate = System.DateTime.Now;
            ThisPJ.ProjectName = GetNewBytes(128);
            ThisPJ.SetName = GetNewBytes(128);
            ThisPJ.BuildUnit = GetNewBytes(128);
            ThisPJ.DesignUnit = GetNewBytes(128);
            ThisPJ.Workers = GetNewBytes(32);
            ThisPJ.ProjectID = GetNewBytes(64);
            ThisPJ.MeasureDate = GetNewBytes(32);
            // The current date's short string, in the current culture format, is stored in the
            // 32-byte buffer, and is cut short if it does not fit.
            CopyStringToBytes(ThisDate.ToShortDateString(), ThisPJ.MeasureDate);
            ThisPJ.Status = 0x0000;
            ThisPJ.LoginPassword = GetNewBytes(16);
            ThisPJ.EditPassword = GetNewBytes(16);
            ThisPJ.HaveLoginPassword = false;
            ThisPJ.HaveEditPassword = false;
            ThisPJ.CanLogin = true;
            ThisPJ.CanEdit = true;
            ThisPJ.DxfBackGroundMapName = GetNewBytes(128);
            ThisPJ.DrawingPrjBackGroundMap = false;
            ThisPJ.DxfBackGroundColor = System.Drawing.Color.Khaki;
            ThisPJ.DxfBackGroundColorOfBuilding = System.Drawing.Color.DarkKhaki;
            ThisPJ.BuildingsNumber = 0;
            ThisPJ.PointRank = GetNewBytes(32);
            ThisPJ.BasePointRank = GetNewBytes(32);
            ThisPJ.LongOfMeasurementLine = 0d;
            ThisPJ.cReserved = GetNewBytes(128);
        }

        /// <summary>
        /// A new byte array is already all zeros, so every buffer returned here starts as an empty
        /// zero-terminated string.
        /// </summary>
        public byte[] GetNewBytes(int iNum)
        {
            byte[] tempByteArray;
            tempByteArray = new byte[iNum];
            tempByteArray.Initialize();
            return (tempByteArray);
        }

        public void CopyStringToBytes(string sFrom, byte[] cTo)
        {
            // Encoding.Default turns the text into bytes before the bounded copy below.
            byte[] cFrom = System.Text.Encoding.Default.GetBytes(sFrom);
            CopyBytesToBytes(cFrom, cTo);
        }

        /// <summary>
        /// Copies as many bytes as both arrays allow, then writes a zero terminator; cTo must have
        /// at least one element.
        /// </summary>
        public void CopyBytesToBytes(byte[] cFrom, byte[] cTo)
        {
            int i;
            int iMin = cFrom.Length > cTo.Length ? cTo.Length : cFrom.Length;
            for (i = 0; i < iMin; i++)
                cTo[i] = cFrom[i];
            if (iMin == 0)
                cTo[0] = 0;
            else
                if (iMin >= cTo.Length)
                    cTo[iMin - 1] = 0;
                else
                    cTo[iMin] = 0;
        }

    }

    public class TSettlementData
    {
        public STHeaderData ThisData;                                   //本沉降测量数据文件的头部数据
        public TSTProject PNext;                                        //本沉降测量数据文件的工程头部数据入口指针，每个沉降测量数据文件只有一个工程头部数据
        public bool bSTDataSaved;                                       //当前的沉降测量数据是否已经加存
        public string STDataFileName;                                   //当前打开的测量数据文件的文件名称（包含文件扩展名）

        public TSettlementData(int iVersion)
        {
            TFunctions pF = new TFunctions();
            PNext = null;
            // iVersion indexes m_sVersion, and the chosen version text is stored in an 8-byte
            // mark.
            ThisData.VersionMark = pF.GetNewBytes(8);
            ThisData.ProjectNumber = 0;
            pF.CopyStringToBytes(pF.m_sVersion[iVersion], ThisData.VersionMark);
            // A new file starts marked as saved, since nothing has been changed yet.
            bSTDataSaved = true;
        }
    }

    public class TMassPointsData
    {
        //读取信息图形数据链表
        public SettlementPoints pSP = null;     //  读取图信息
        public string PointName = "";       //图标名
        public string PointNoteName = "";     //注释名
        public System.Drawing.Color cl = System.Drawing.Color.Black;           //颜色
        public bool drawLine = false;   // 绘制线信息
        public bool drawname = false;   //绘制名称信息
        public int MarkType = 0;        //绘制标记类型
        /// <summary>
        /// Fromdays, FromV and FromVSD set the start of the marked range, matched by Todays, ToV
        /// and ToVSD for its end.
        /// </summary>
        public int Fromdays = 0;        //起始天数；实施图上标记，为0时按照标准办
        public double FromV = 0;        //边沿值标记
        public double FromVSD = 0;        //边沿值标记

        public int Todays = 0;          //终止天数；实施图上标记，为0时按照标准办
        public double ToV = 0;          //边沿值标记
        public double ToVSD = 0;        //边沿值标记

        public TSettlementPointData PNext = null;
        public TMassPointsData MNext = null;

        public TMassPointsData()
        {
        }
    }
}
