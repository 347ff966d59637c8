
/*
 * Singly linked list node carrying a double, an integer type, line data and the next node.
 */
namespace Settlement10x
{
    public class TContour
    {
        public double h;
        public int iType;
        public THLineData pContour;
        public TContour Next;
    }
}
