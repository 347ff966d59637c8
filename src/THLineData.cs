/*
 * Stores one segment's endpoints, four TVertix references and a Next link that chains records into
 * a singly linked list.
 */
using System.Windows.Forms;

namespace Settlement10x
{
	public class THLineData
	{
		public double	x1;
		public double	y1;
		public double	x2;
		public double	y2;

		public TVertix	vIn1;
		public TVertix	vIn2;

		public TVertix	vTo1;
		public TVertix	vTo2;

		public THLineData Next;
	}

}
