/*
 * Converts screen-space segments and quadrilaterals into linked point lists, with y flipped
 * against the image height. Each list is then handed, with its colour, to PolyLineToDxf.
 */
namespace Settlement10x
{
    public partial class TDXFR14Form
    {
        //画一条直线，坐标为屏幕坐标，iHeight为图高，用于翻转y
        public void DrawingALineToDxf(int iHeight, int LColor, double x1, double y1, double x2, double y2)
        {
            PolyLineToDxf(GetDxfPolyLine(iHeight, new double[] { x1, x2 }, new double[] { y1, y2 }), LColor);
        }

        //画一个四边形，四个顶点依次相连并回到第一点
        public void DrawingADxfRect(int iHeight, int LColor, double x1, double y1, double x2, double y2,
            double x3, double y3, double x4, double y4)
        {
            // The first vertex is repeated so that the outline closes: four corners give five
            // nodes.
            PolyLineToDxf(GetDxfPolyLine(iHeight, new double[] { x1, x2, x3, x4, x1 }, new double[] { y1, y2, y3, y4, y1 }), LColor);
        }

        //由屏幕坐标生成带空头节点的折线链表
        private TOutLines GetDxfPolyLine(int iHeight, double[] x, double[] y)
        {
            TOutLines pHead = new TOutLines();
            TOutLines pLast = pHead;
            for (int i = 0; i < x.Length; i++)
            {
                pLast.Next = new TOutLines();
                pLast = pLast.Next;
                pLast.ThisData.x = x[i];
                // Screen y grows downward, so with iHeight 600 a screen y of 100 becomes 500.
                pLast.ThisData.y = iHeight - y[i];
            }
            return pHead;
        }
    }
}
