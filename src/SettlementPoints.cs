namespace Settlement10x
{
    //监测点类
    public class SettlementPoints
    {
        //监测点的选择状态，与树节点的状态图标一致
        public enum SettlementPointsKind
        {
            NormalPoint = 2,            //按毫米换算的普通点
            DisableCommonPoint = 7      //已选择的点
        }

        public STPoints ThisData;       //测点数据
        public PointsData PNext;        //观测数据链表的第一个节点
        /// <summary>
        /// Next point in the singly linked list; null marks the last point.
        /// </summary>
        public SettlementPoints Next;

        public SettlementPoints(int PointsID, int PointsType)
        {
            PNext = null;
            Next = null;
            // Each point gets its own zero-filled 128-byte buffers, so no two points share an
            // array.
            ThisData.PointsName1 = GetNewBytes(128);
            ThisData.NoteText = GetNewBytes(128);
            ThisData.PointsName2 = GetNewBytes(128);
            ThisData.PointsType = PointsType;
            ThisData.PointsID = PointsID;
            ThisData.OffsetX = 0;
            ThisData.OffsetY = 0;
            ThisData.fData = 0;
            // Starts in the DisableCommonPoint state (7), so the tree shows a new point as
            // selected.
            ThisData.Checked = 7;
            ThisData.Dis = 0;
            ThisData.H = 0;
            ThisData.x = 0;
            ThisData.y = 0;
            ThisData.z = 0;
            ThisData.MeasureNumber = 0;
            ThisData.Reserved = GetNewBytes(128);
        }

        public byte[] GetNewBytes(int iNum)
        {
            byte[] bs = new byte[iNum];
            bs.Initialize();
            return bs;
        }
    }

    //一期观测数据
    public class PointsData
    {
        public APointsData ThisData;
        public TCXData CXNext;          //深层位移、支撑轴力的分项数据
        public PointsData Next;

        public PointsData()
        {
            Next = null;
            CXNext = null;
            // Each observation gets its own zeroed buffers: 64 bytes for cState, 32 for cre3.
            ThisData.cState = GetNewBytes(64);
            ThisData.cre3 = GetNewBytes(32);
        }

        public byte[] GetNewBytes(int iNum)
        {
            byte[] bs = new byte[iNum];
            bs.Initialize();
            return bs;
        }
    }
}
