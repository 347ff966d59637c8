/*
 * Singly linked list nodes: TErrorPairs allocates two 128-byte buffers for its pair on
 * construction, and ByteStrings512 carries a Byte512 value; a null Next ends each list.
 */
namespace Settlement10x
{
    //沉降差点对
    public class TErrorPairs
    {
        public ErrorPair ThisPair;
        public TErrorPairs Next;

        public TErrorPairs()
        {
            Next = null;
            ThisPair.Point1 = new byte[128];
            ThisPair.Point2 = new byte[128];
        }
    }

    //展开图测点序列
    public class ByteStrings512
    {
        public Byte512 Bytes;
        public ByteStrings512 Next;

        public ByteStrings512()
        {
            Next = null;
        }
    }
}
