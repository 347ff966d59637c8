/*
 * Holds one station's observations as a node in a singly linked list chained through Next, with
 * each per-point field kept in two-element arrays at index 0 and 1. The constructor allocates the
 * arrays and then calls InitData to fill them.
 */
using System.Windows.Forms;
namespace Settlement10x
{
    #region 单站观测数据类
    public class TStationData
    {
        public string[] cBackPName;
        public string[] cFrontPName;
        public bool[] bHaveCode;
        public bool[] bKnownPoint;
        public bool[] bIsASTPoint;
        public double[] fBackData;
        public double[] fFrontData;
        public double[] fBackDis;
        public double[] fFrontDis;
        public int[] iNum;
        public double[] fH;
        public double fdz;//单站加入一个两面高差的差值
        public string cBenchPName;
        public TStationData Next;
        public TStationData()
        {
            cBackPName = new string[2];
            cFrontPName = new string[2];
            bHaveCode = new bool[2];
            bKnownPoint = new bool[2];
            bIsASTPoint = new bool[2];
            fBackData = new double[2];
            fFrontData = new double[2];
            fBackDis = new double[2];
            fFrontDis = new double[2];
            iNum = new int[2];
            fH = new double[2];
            // This call must follow the allocations above, because InitData writes into these
            // arrays.
            InitData();
        }
        //初始化变量
        public void InitData()
        {
            for (int i = 0; i < 2; i++)
            {
                cBackPName[i] = "";
                cFrontPName[i] = "";
                bHaveCode[i] = false;
                bKnownPoint[i] = false;
                bIsASTPoint[i] = true;
                fBackData[i] = 0;
                fFrontData[i] = 0;
                fBackDis[i] = 0;
                fFrontDis[i] = 0;
                iNum[i] = 0;
                fH[i] = 99999999;
            }
            fdz = 0;
            cBenchPName = "";
            // Clearing Next detaches a reused node from whatever followed it.
            Next = null;
        }
        //复制对象
        public TStationData Clone()
        {
            // MemberwiseClone is shallow, so the clone shares every array and the Next node with
            // this object, and an element changed through either one changes for both.
            return (TStationData)MemberwiseClone();
        }
    }
    #endregion
}
