/*
 * Holds one sample-sheet record as text fields and chains records into a singly linked list
 * through Next.
 */
namespace Settlement10x
{
    class WTD_YPD
    {
        public string sYPDBH;//样品单编号
        public string sRWDBH;//任务单编号
        public string sXMMC; //项目名称
        public string sWTRQ; //委托日期
        public string sSYR;  //受样日
        public WTD_YPD Next;
        /// <summary>
        /// Fields start empty rather than null, and a new record ends the list.
        /// </summary>
        public WTD_YPD()
        {
            sYPDBH = "";
            sRWDBH = "";
            sXMMC = "";
            sWTRQ = "";
            sSYR = "";
            Next = null;
        }
    }
}
