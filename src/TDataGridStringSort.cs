/*
 * Orders strings shorter-first, falling back to string.Compare only when lengths match.
 */
using System;
using System.Collections;

namespace Settlement10x
{
    public class TDataGridStringSort : IComparer
    {
        public int Compare(Object x, Object y)
        {
            string sX = x as string;
            string sY = y as string;
            // For "9" versus "10", lengths 1 and 2 return -1, so "9" sorts first.
            if (sX.Length == sY.Length)
                return string.Compare(x as string, y as string);
            else if (sX.Length > sY.Length)
                return 1; //x大于y
            else return -1;//x小于y
        }
    }
}
