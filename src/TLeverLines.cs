/*
 * Holds one group of connected lines as a node in a singly linked list of such groups.
 */
namespace Settlement10x
{
    //线群连接
    public class TLeverLines
    {
        public TGraphLinks aGraphLink;          //线链表头
        public int iFirstPointID;               //第一个点的ID
        public int iLastPointID;                //最后一个点的ID
        public int iGraphNums;                  //线群中的节点个数
        public TLeverLines NextLine;            //下一个线群链表指针
        public TLeverLines()
        {
            aGraphLink = new TGraphLinks();
            // -1 marks that no first or last point is known yet, and the node count starts at
            // zero.
            iFirstPointID = -1;
            iLastPointID = -1;
            iGraphNums = 0;
            NextLine = null;
        }
    }
}
