/*
 * A separate singly linked list whose nodes each point at a TGraphData record.
 */
namespace Settlement10x
{
    public class TGraphLinks
    {
        public TGraphData pGraph;
        public TGraphLinks Next;

        public TGraphLinks()
        {
            pGraph = null;
            Next = null;
        }

    }
}
