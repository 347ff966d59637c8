/*
 * Two singly linked list node types, each holding one period's record in ThisData and the next
 * node in Next, with null ending the list; PointsDataDetail nodes start out with the no-data
 * marker.
 */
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

        //没有数据时高程、累计和本次变化量为无数据标记9.9999999e+07
        public void InitPointsDataDetail()
        {
            // Resetting to the default first clears every other field of ThisData, so calling this
            // again on a reused node keeps nothing from its earlier period.
            ThisData = default(PDataDetail);
            ThisData.fHeight = 9.9999999e+07;
            ThisData.fTotalS = 9.9999999e+07;
            ThisData.fThisSubS = 9.9999999e+07;
            ThisData.cState = "";
        }

        /// <summary>
        /// The copy shares Next with the original, so walking from the clone runs on into the
        /// original list.
        /// </summary>
        public PointsDataDetail Clone()
        {
            return (PointsDataDetail)MemberwiseClone();
        }
    }
}
