/*
 * Linked list node holding one period's observation record for later processing; the constructor
 * ends the chain with a null Next, zeroes the numeric fields and gives the two byte fields fresh
 * zeroed buffers of 64 and 32 bytes.
 */
namespace Settlement10x
{
    //平差模块

    //单期的观测数据的二次处理用匙
    public class TCXData
    {
        public CXData ThisData;
        public TCXData Next;
        public TCXData()
        {
            Next = null;
            ThisData.SD = 0;
            ThisData.WY = 0;
            ThisData.ThisWY = 0;
            ThisData.TotalWY = 0;
            ThisData.D5 = 0;
            ThisData.D6 = 0;
            ThisData.ThisDays = 0;
            ThisData.TotalDays = 0;
            ThisData.ch = GetNewBytes(64);
            ThisData.UnitNum = GetNewBytes(32);
        }
        public byte[] GetNewBytes(int iNum)
        {
            // A new byte array is already zero-filled, so the result is always iNum zero bytes.
            byte[] bs = new byte[iNum];
            bs.Initialize();
            return bs;
        }
    };
}
