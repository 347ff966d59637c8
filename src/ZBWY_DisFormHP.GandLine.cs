/*
 * Holds one segment between two neighbouring points on the displacement map: its pixel end points,
 * difference and slope with their label text and positions, three draw flags, and Next, which
 * chains the segment list.
 */
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class ZBWY_DisFormHP : Form
    {
        private class GandLine
        {
            public bool Drawing;
            public int i1, j1, i2, j2;
            public double g;      // 斜率
            public double e;      // 水平位移差
            public string sp1, sp2;
            public bool DrawingG;    // 绘制斜率
            public double gx, gy;    // 注记的位置
            public string gg;        //斜率注记
            public bool DrawingE;    // 水平位移差
            public double ex, ey;    // 注记的位置
            public string ee;        // 水平位移差
            public GandLine Next;
        }
    }
}
