/*
 * A singly linked node holding one time/date record in ThisTD; the reset methods zero the record
 * and detach the node by nulling Next.
 */
using System.Windows.Forms;

namespace Settlement10x
{
    public class TTimesDate
    {
        public TThisTimesDate ThisTD;
        public TTimesDate Next;
        public TTimesDate() { Next = null; InitTTimesDate(); }
        public void InitTTimesDate()
        {
            Next = null;
            ThisTD.TimesN = 0;
            ThisTD.Year = 0;
            ThisTD.Month = 0;
            ThisTD.Day = 0;
            ThisTD.cHour = 0;
            ThisTD.cMinute = 0;
            ThisTD.ymdhm = 0;
        }
        /// <summary>
        /// Same reset as the parameterless overload, except TimesN takes iTime instead of zero.
        /// </summary>
        public void InitTTimesDate(int iTime)
        {
            Next = null;
            ThisTD.TimesN = iTime;
            ThisTD.Year = 0;
            ThisTD.Month = 0;
            ThisTD.Day = 0;
            ThisTD.cHour = 0;
            ThisTD.cMinute = 0;
            ThisTD.ymdhm = 0;
        }

        public TTimesDate Clone()
        {
            // Shallow copy, so the clone's Next refers to the same following node as the
            // original's.
            return (TTimesDate)this.MemberwiseClone();
        }

    }

}
