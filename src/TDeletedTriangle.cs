/*
 * Linked list node that records one deleted triangle by its three point names, which start empty,
 * with a null Next ending the chain.
 */
namespace Settlement10x
{
    //沉降模块

    //已删除三角形用链表
    public class TDeletedTriangle
    {
        public string Name1;
        public string Name2;
        public string Name3;
        public TDeletedTriangle Next;
        public TDeletedTriangle()
        {
            Name1 = "";
            Name2 = "";
            Name3 = "";
            Next = null;
        }
    };


}
