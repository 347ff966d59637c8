namespace Settlement10x
{
    //绘图用的一期数据链表
    public class TSettlementPointData
    {
        public STPointData ThisData;
        public TSettlementPointData Next;

        public TSettlementPointData()
        {
            Next = null;
        }
    }

    //一期观测数据的计算结果链表
    public class PointsDataDetail
    {
        public PDataDetail ThisData;
        public PointsDataDetail Next;

        public PointsDataDetail()
        {
            Next = null;
            InitPointsDataDetail();
        }

        public void InitPointsDataDetail()
        {
            ThisData = default(PDataDetail);
            ThisData.cState = "";
        }

        // MemberwiseClone is shallow, so the copy shares the same Next object.
        public PointsDataDetail Clone()
        {
            return (PointsDataDetail)MemberwiseClone();
        }
    }
}
