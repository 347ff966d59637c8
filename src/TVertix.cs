/*
 * Vertex and triangle node types for a triangulated network, each chained into its own singly
 * linked list through Next; a triangle refers to its three corner vertices and to the neighbouring
 * triangle across each of its edges.
 */
namespace Settlement10x
{
    //三角网的顶点
    public class TVertix
    {
        public string Name;
        public int no;
        public int VertixID;
        public double x;
        public double y;
        public double h;
        public double[] sv;             //注记的偏移
        public int[] iFromToDate;
        public TVertix Next;

        public TVertix()
        {
            Name = "";
            no = 0;
            VertixID = 0;
            x = 0;
            y = 0;
            h = 0;
            // Always two values, allocated here, so code may index sv[0] and sv[1] without a null
            // check.
            sv = new double[2];
            // Always allocated with 10 slots, all zero until set.
            iFromToDate = new int[10];
            Next = null;
        }

        public void Dispose()
        {
        }

        // MemberwiseClone is shallow, so the copy shares Next and the arrays.
        public TVertix Clone()
        {
            return (TVertix)MemberwiseClone();
        }
    }

    //三角网的三角形
    public class TTriangle
    {
        public TVertix[] m_pVertix;
        public TTriangle[] m_pEdge;     //三条边上相邻的三角形
        public int m_iStatus;
        public TTriangle Next;

        public TTriangle()
        {
            m_pVertix = new TVertix[3];
            // Entries stay null until a neighbour is assigned for that edge.
            m_pEdge = new TTriangle[3];
            m_iStatus = 0;
            Next = null;
        }

        public void Dispose()
        {
        }
    }
}
