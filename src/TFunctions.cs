/*
 * Shared helper partial class for a settlement-monitoring UI, holding lookup tables, WinForms
 * layout helpers, date input parsing and formatting, and routines over linked reading lists. Data
 * is reached as SettlementPoints.PNext, then a chain of PointsData (one per period, linked by
 * Next), each owning a chain of TCXData readings through CXNext and Next. In each period the first
 * TCXData acts as a head entry that CalculateAverageZCZLDate fills with the mean of the entries
 * after it. Values of magnitude 99999990 or more mean "no reading", and 99999999.0 is written for
 * that case. CalculateZCZLDate runs a pass per distinct unit number, then the average, then a pass
 * for the head entries.
 */
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System;

namespace Settlement10x
{
    partial class TFunctions
    {
        public Pen m_pen = new Pen(Color.Black, 1.0F);
        public Font m_font = null;
        public SizeF m_fontSize;
        public SolidBrush m_brush = new SolidBrush(Color.Black);
        public Point m_p1, m_p2;
        public double[] m_fx = new double[1];
        public double[] m_fy = new double[1];

        int[] m_iTotalStartHDay = new int[5];
        int[] m_iTotalToDay = new int[5];
        int m_iTotalDays;
        public string ExcelStr26;
        bool m_bHaveMaxX;
        bool m_bHaveMinX;
        bool m_bHaveMaxY;
        bool m_bHaveMinY;
        int m_iDxfCode;
        string m_cDxfGroupName;
        string m_sDxfLine;//原始文件的行
        TPositionOfDxfEntities m_pPositionData;
        /// <summary>
        /// Missing.Value is the marker .NET uses for an omitted optional argument in late-bound and
        /// COM calls.
        /// </summary>
        public object m_objOpt = System.Reflection.Missing.Value;

        /// <summary>
        /// Map size bounds and minimum map scale; the constructor sets them to 30000, 2 and
        /// 0.0000025.
        /// </summary>
        public int m_iMaxMapSize, m_iMinMapSize;
        public double m_fMinMapScale;

        public DateTimePicker DateTimePicker1 = new DateTimePicker();

        public DateTimePicker pDateTimePicker0 = new DateTimePicker();
        public DateTimePicker pDateTimePicker1 = new DateTimePicker();
        public int iDateTimePickerFormat = 0;
        /// <summary>
        /// Time-unit names (day, hour, minute) share indices with fDaysToDHM and iDaysToDHM, which
        /// hold the minutes in each unit: 1440, 60 and 1.
        /// </summary>
        public string[] charTimesUnit = new string[3];
        public double[] fDaysToDHM = new double[3];
        public int[] iDaysToDHM = new int[3];
        /// <summary>
        /// Row order is year, month, day, hour, minute; column 0 holds the Chinese unit suffix and
        /// column 1 a separator character, with an empty separator after minutes.
        /// </summary>
        public string[,] charYMDHM = new string[5, 2];

        /// <summary>
        /// charUnit[i] pairs with fUnitParameter[i], the factor that turns a metre value into that
        /// unit: 0.0123 m times 1000 gives 12.3 mm, and kN uses factor 1.
        /// </summary>
        public string[] charUnit = new string[4];
        public string[] charUnitkN = new string[3];
        public double[] fUnitParameter = new double[4];
        public double[] fScaleParameter = new double[4];

        /// <summary>
        /// Twenty palette colours, addressed by index 0 through 19.
        /// </summary>
        public Color[] m_fColors = new Color[20];

        private byte[] m_cST38Instrument = new byte[128];

        private PointsDataDetail m_pPubDetail = null;
        private TTimesDate m_pPubTD = new TTimesDate();

        /// <summary>
        /// Only indices 4, 5 and 10 are filled by the constructor; the other entries stay null.
        /// </summary>
        public string[] m_sVersion = new string[15];
        private string KEY_64 = "PLACEHDR";
        private string IV_64 = "PLACEHDR";

        /// <summary>
        /// Fills every lookup table once, so the other members can index the arrays without
        /// checking for null.
        /// </summary>
        public TFunctions()
        {
            m_sVersion[4] = "pjs4x";
            m_sVersion[5] = "pjs5x";
            m_sVersion[10] = "pjs10";

            // Index 0 holds 'Z' and indices 1 to 25 hold 'A' to 'Y'. Indexing with n % 26 for n
            // from 1 to 26 therefore gives the nth letter, with 26 % 26 = 0 giving 'Z'.
            ExcelStr26 = "ZABCDEFGHIJKLMNOPQRSTUVWXY";

            fUnitParameter[0] = 1.0;
            fUnitParameter[1] = 100.0;
            fUnitParameter[2] = 1000.0;
            fUnitParameter[3] = 1.0;

            fScaleParameter[0] = 1000.0;
            fScaleParameter[1] = 10.0;
            fScaleParameter[2] = 1.0;
            fScaleParameter[3] = 1.0;

            charUnit[0] = "m";
            charUnit[1] = "cm";
            charUnit[2] = "mm";
            charUnit[3] = "kN";

            charTimesUnit[0] = "天";
            charTimesUnit[1] = "小时";
            charTimesUnit[2] = "分钟";

            charYMDHM[0, 0] = "年";
            charYMDHM[1, 0] = "月";
            charYMDHM[2, 0] = "日";
            charYMDHM[3, 0] = "时";
            charYMDHM[4, 0] = "分";

            charYMDHM[0, 1] = ".";
            charYMDHM[1, 1] = ".";
            charYMDHM[2, 1] = "_";
            charYMDHM[3, 1] = ":";
            charYMDHM[4, 1] = "";

            fDaysToDHM[0] = 1440.0;
            fDaysToDHM[1] = 60.0;
            fDaysToDHM[2] = 1.0;

            iDaysToDHM[0] = 1440;
            iDaysToDHM[1] = 60;
            iDaysToDHM[2] = 1;

            m_fColors[0] = Color.Red;
            m_fColors[1] = Color.Green;
            m_fColors[2] = Color.Blue;
            m_fColors[3] = Color.Brown;
            m_fColors[4] = Color.Pink;
            m_fColors[5] = Color.Purple;
            m_fColors[6] = Color.Black;
            m_fColors[7] = Color.Olive;
            m_fColors[8] = Color.Navy;
            m_fColors[9] = Color.Magenta;
            m_fColors[10] = Color.Teal;
            m_fColors[11] = Color.Khaki;
            m_fColors[12] = Color.GreenYellow;
            m_fColors[13] = Color.Gold;
            m_fColors[14] = Color.RoyalBlue;
            m_fColors[15] = Color.Salmon;
            m_fColors[16] = Color.SeaGreen;
            m_fColors[17] = Color.Violet;
            m_fColors[18] = Color.OrangeRed;
            m_fColors[19] = Color.Yellow;
            m_iMaxMapSize = 30000;
            m_iMinMapSize = 2;
            m_fMinMapScale = 0.0000025;

        }
        /// <summary>
        /// Moves the label so that its right edge meets the combo box's left edge, keeping the
        /// label's width.
        /// </summary>
        public void JustAtLeft(Label Lab, ComboBox CBox)
        {
            Lab.Left = CBox.Left - Lab.Width;
        }
        /// <summary>
        /// 左右贴齐，lab2.left = lab1.right
        /// </summary>
        public void AdjustToRight(Label NumUD, DateTimePicker Lab)
        {
            Lab.Left = NumUD.Right;
        }
        public void AdjustToRight(Label NumUD, TextBox Lab)
        {
            Lab.Left = NumUD.Right;
        }
        public void AdjustToRight(DateTimePicker NumUD, DateTimePicker Lab)
        {
            Lab.Left = NumUD.Right;
        }
        public void AdjustToRight(TextBox NumUD, Label Lab)
        {
            Lab.Left = NumUD.Right;
        }
        public void AdjustToRight(CheckBox NumUD, Label Lab)
        {
            Lab.Left = NumUD.Right;
        }
        public void AdjustToRight(CheckBox NumUD, NumericUpDown Lab)
        {
            Lab.Left = NumUD.Right;
        }
        public void AdjustToRight(CheckBox NumUD, TextBox Lab)
        {
            Lab.Left = NumUD.Right;
        }
        public void AdjustToRight(TextBox NumUD, Button Lab)
        {
            Lab.Left = NumUD.Right;
        }
        public void AdjustToRight(NumericUpDown NumUD, Label Lab)
        {
            Lab.Left = NumUD.Right;
        }
        public void AdjustToRight(Label Lab, NumericUpDown NumUD)
        {
            NumUD.Left = Lab.Right;
        }
        /// <summary>
        /// Unlike the other AdjustToRight overloads, this one leaves a one-pixel gap between the
        /// combo box and the check box.
        /// </summary>
        public void AdjustToRight(ComboBox CBox, CheckBox ChBox)
        {
            ChBox.Left = CBox.Right + 1;
        }
        public void AdjustToRight(ComboBox CBox, Button CBut)
        {
            CBut.Left = CBox.Right;
        }
        public void AdjustToRight(ComboBox CBox, Panel Pan)
        {
            Pan.Left = CBox.Right;
        }
        public void AdjustToRight(Label Lab, Button CBut)
        {
            CBut.Left = Lab.Right;
        }
        public void AdjustToRight(Label Lab, ComboBox CBox)
        {
            CBox.Left = Lab.Right;
        }
        public void AdjustToRight(ComboBox CBox, Label Lab)
        {
            Lab.Left = CBox.Right;
        }
        public void AdjustToRight(Label Lab1, Label Lab2)
        {
            Lab2.Left = Lab1.Right;
        }
        public void AdjustToRight(Label Lab, CheckBox ChBox)
        {
            ChBox.Left = Lab.Right;
        }
        public void AdjustToRight(ComboBox CBox2, ComboBox CBox)
        {
            CBox.Left = CBox2.Right;
        }
        public void AdjustToRight(ComboBox CBox, TextBox CTox)
        {
            CTox.Left = CBox.Right;
        }

        /// <summary>
        /// 贴边框内贴
        /// </summary>
        public void AdjustToLabel(CheckBox CBox, Panel TBox)
        {
            // Each AdjustToLabel overload moves the second control's left edge to the first
            // control's right edge and keeps the second control's right edge where it was. For
            // example, with a left control ending at 80 and a box spanning 60 to 200, the box
            // becomes left 80, width 120.
            int iPlus1 = 0;
            // The right edge must be read before Left changes, because setting Left shifts Right
            // by the same amount.
            int iPlus2 = TBox.Right;
            TBox.Left = CBox.Right + iPlus1;
            TBox.Width = iPlus2 - TBox.Left;
        }


        public void AdjustToLabel(Label Lab, TextBox TBox)
        {
            int iPlus1 = 0;
            int iPlus2 = TBox.Right;
            TBox.Left = Lab.Right + iPlus1;
            TBox.Width = iPlus2 - TBox.Left;
        }
        public void AdjustToLabel(Button Lab, TextBox TBox)
        {
            int iPlus1 = 0;
            int iPlus2 = TBox.Right;
            TBox.Left = Lab.Right + iPlus1;
            TBox.Width = iPlus2 - TBox.Left;
        }
        public void AdjustToLabel(Label Lab, Panel panel)
        {
            int iPlus1 = 0;
            int iPlus2 = panel.Right;
            panel.Left = Lab.Right + iPlus1;
            panel.Width = iPlus2 - panel.Left;
        }
        public void AdjustToLabel(TextBox TBox, Label Lab)
        {
            int iPlus1 = 0;
            int iPlus2 = Lab.Right;
            Lab.Left = TBox.Right + iPlus1;
            Lab.Width = iPlus2 - Lab.Left;
        }
        public void AdjustToLabel(TextBox TBox, ComboBox CBox)
        {
            int iPlus1 = 0;
            int iPlus2 = CBox.Right;
            CBox.Left = TBox.Right + iPlus1;
            CBox.Width = iPlus2 - CBox.Left;
        }
        public void AdjustToLabel(Label Lab, ComboBox CBox)
        {
            int iPlus1 = 0;
            int iPlus2 = CBox.Right;
            CBox.Left = Lab.Right + iPlus1;
            CBox.Width = iPlus2 - CBox.Left;
        }

        public void AdjustToLabel(CheckBox CHBox, ComboBox CBox)
        {
            int iPlus1 = 0;
            int iPlus2 = CBox.Right;
            CBox.Left = CHBox.Right + iPlus1;
            CBox.Width = iPlus2 - CBox.Left;
        }
        public void AdjustToLabel(ComboBox CBox, Label Lab)
        {
            int iPlus1 = 0;
            int iPlus2 = Lab.Right;
            Lab.Left = CBox.Right + iPlus1;
            Lab.Width = iPlus2 - Lab.Left;
        }
        public void AdjustToLabel(Label Lab1, Label Lab2)
        {
            int iPlus1 = 0;
            int iPlus2 = Lab2.Right;
            Lab2.Left = Lab1.Right + iPlus1;
            Lab2.Width = iPlus2 - Lab2.Left;
        }
        public void AdjustToLabel(Label Lab, Button Bton)
        {
            int iPlus1 = 0;
            int iPlus2 = Bton.Right;
            Bton.Left = Lab.Right + iPlus1;
            Bton.Width = iPlus2 - Bton.Left;
        }
        public void AdjustToLabel(Label Lab, RichTextBox RTBox)
        {
            int iPlus1 = 0;
            int iPlus2 = RTBox.Right;
            RTBox.Left = Lab.Right + iPlus1;
            RTBox.Width = iPlus2 - RTBox.Left;
        }
        public void AdjustToLabel(Label Lab, DateTimePicker DTP)
        {
            int iPlus1 = 0;
            int iPlus2 = DTP.Right;
            DTP.Left = Lab.Right + iPlus1;
            DTP.Width = iPlus2 - DTP.Left;
        }
        public void AdjustToLabel(CheckBox CBox, TextBox TBox)//CheckBox
        {
            int iPlus1 = 0;
            int iPlus2 = TBox.Right;
            TBox.Left = CBox.Right + iPlus1;
            TBox.Width = iPlus2 - TBox.Left;
        }
        public void AdjustToLabel(Label Lab, NumericUpDown numupd)
        {
            int iPlus1 = 0;
            int iPlus2 = numupd.Right;
            numupd.Left = Lab.Right + iPlus1;
            numupd.Width = iPlus2 - numupd.Left;
        }
        public void AdjustToLabel(Label Lab, CheckBox CBox)
        {
            int iPlus1 = 0;
            int iPlus2 = CBox.Right;
            CBox.Left = Lab.Right + iPlus1;
            CBox.Width = iPlus2 - CBox.Left;
        }

        /// <summary>
        /// Fills ThisWY for every reading of period cToPD as its change from the period immediately
        /// before it. It also stores cToPD's GetTimesN value in TimesN.
        /// </summary>
        public void CalculateThisWY(TTimesDate cTimesDate, SettlementPoints cP, PointsData cFromPD, PointsData cToPD)
        {
            double fTotalDay = 0.0;
            // Walks from the first period until the next one is cToPD, so P2 ends on the preceding
            // period. If cToPD is first, P2 is cToPD itself.
            PointsData P2 = cP.PNext;
            TCXData C1, C2;
            if (P2 != cToPD)
            {
                while (P2.Next != cToPD)
                    P2 = P2.Next;
            }
            // When both period arguments are the same, P2 is forced to cToPD, so the two GetTimesN
            // values are equal and the +1 test below fails for every reading.
            if (cFromPD == cToPD)
                P2 = cToPD;

            fTotalDay = GetTimesN(cToPD, cTimesDate);
            cToPD.ThisData.TimesN = (int)fTotalDay;

            double fToDay = GetTimesN(P2, cTimesDate);

            // Readings are paired by position, not by unit number, so both periods need the same
            // number of readings in the same order.
            C1 = cToPD.CXNext;
            C2 = P2.CXNext;
            while (C1 != null)
            {
                // A difference is written only when the two periods' GetTimesN values are exactly
                // one apart: 5 and 4 give WY(5) - WY(4), while 6 and 4 give the 99999999 marker.
                if (fTotalDay == fToDay + 1.0)
                    C1.ThisData.ThisWY = (double)(C1.ThisData.WY - C2.ThisData.WY);
                else
                    C1.ThisData.ThisWY = 99999999.0;
                C1 = C1.Next;
                C2 = C2.Next;
            }
        }

        /// <summary>
        /// Returns the smallest SD among the head readings of all periods. For example, head SD
        /// values of 3, 2 and 3 return 2. Only the first TCXData of each period is examined.
        /// </summary>
        public double GetTheMinSD(SettlementPoints cP)
        {
            PointsData P1;
            double fValue = 999999.0;
            TCXData C1;
            P1 = cP.PNext;
            while (P1 != null)
            {
                C1 = P1.CXNext;
                if (C1 != null)
                {
                    if (C1.ThisData.SD < fValue)
                        fValue = C1.ThisData.SD;
                }
                P1 = P1.Next;
            }
            // A value still near the 999999 start means there were no periods, no head readings,
            // or only huge SD values, and the method reports 0 instead.
            if (fValue > 999990.0)
                fValue = 0.0;
            return fValue;
        }

        /// <summary>
        /// Parses a typed date into a new TTimesDate and validates it. It shows a message and
        /// returns null on any rejection. The date must lie after pPD0 and before pPD1 when those
        /// are given.
        /// </summary>
        public TTimesDate TestInputedDateTime(string date, PointsData pPD0, PointsData pPD1, int iVersion)
        {
            int length, i;
            byte[] pCh2;
            DateTime dtNow = DateTime.Now;
            TTimesDate TD = new TTimesDate();
            String strInput = "", str;
            String[] strSplit;

            strInput = date.Trim();
            length = strInput.Length;
            // The length check runs on the trimmed raw text, before separators are normalised, so
            // only 8 to 20 characters are accepted.
            if (length < 8 || length > 20)
            {
                MessageBox.Show("时间输入格式:年-月-日 、年-月-日-时 或 年-月-日 时:分");
                return null;
            }

            // Every byte that is not an ASCII digit becomes a space, so any separator works, for
            // example "2020-3-5 8:30" becomes "2020 3 5 8 30". Under a multibyte default encoding
            // the byte count can exceed length, and every byte is scanned.
            pCh2 = System.Text.Encoding.Default.GetBytes(strInput);
            for (i = 0; i < pCh2.Length; i++)
            {
                if (pCh2[i] < 0x30 || pCh2[i] > 0x39)
                    pCh2[i] = 0x20;
            }
            strInput = System.Text.Encoding.Default.GetString(pCh2);
            strInput = strInput.Trim();
            str = strInput;
            strSplit = GetSplitText(str);
            // Three fields are year, month and day; a fourth adds the hour and a fifth the minute.
            // More than five fields match no case and leave TD as constructed for the range checks
            // to judge.
            switch (strSplit.Length)
            {
                case 0:
                case 1:
                case 2:
                    MessageBox.Show("时间输入格式:年-月-日 、年-月-日-时 或 年-月-日 时:分");
                    return null;
                case 3:
                    // Convert.ToInt32 throws on a digit run too long for int, and this method has
                    // no catch for it.
                    TD.ThisTD.Year = Convert.ToInt32(strSplit[0]);
                    TD.ThisTD.Month = Convert.ToInt32(strSplit[1]);
                    TD.ThisTD.Day = Convert.ToInt32(strSplit[2]);
                    break;
                case 4:
                    TD.ThisTD.Year = Convert.ToInt32(strSplit[0]);
                    TD.ThisTD.Month = Convert.ToInt32(strSplit[1]);
                    TD.ThisTD.Day = Convert.ToInt32(strSplit[2]);
                    TD.ThisTD.cHour = Convert.ToInt32(strSplit[3]);
                    break;
                case 5:
                    TD.ThisTD.Year = Convert.ToInt32(strSplit[0]);
                    TD.ThisTD.Month = Convert.ToInt32(strSplit[1]);
                    TD.ThisTD.Day = Convert.ToInt32(strSplit[2]);
                    TD.ThisTD.cHour = Convert.ToInt32(strSplit[3]);
                    TD.ThisTD.cMinute = Convert.ToInt32(strSplit[4]);
                    break;
            }
            // Only version 10 keeps hours and minutes. Other versions get a warning and a time of
            // 00:00, and are not rejected.
            if (iVersion != 10 && (TD.ThisTD.cHour != 0 || TD.ThisTD.cMinute != 0))
            {
                MessageBox.Show("只有 ST 10x 以上版本才可以输入时、分。");
                TD.ThisTD.cHour = 0;
                TD.ThisTD.cMinute = 0;
            }

            // The year must be between 1900 and the current year.
            if (TD.ThisTD.Year < 1900 || TD.ThisTD.Year > dtNow.Year)
            {
                MessageBox.Show("年份输入错误." + TD.ThisTD.Year.ToString());
                return null;
            }
            if (TD.ThisTD.Month > 12 || TD.ThisTD.Month < 1)
            {
                MessageBox.Show("月份输入错误." + TD.ThisTD.Month.ToString());
                return null;
            }
            // DaysInMonth accounts for leap years, so 2021-2-29 is rejected and 2020-2-29 passes.
            if (TD.ThisTD.Day > DateTime.DaysInMonth(TD.ThisTD.Year, TD.ThisTD.Month) || TD.ThisTD.Day < 1)
            {
                MessageBox.Show("日值输入错误." + TD.ThisTD.Day.ToString());
                return null;
            }
            if (TD.ThisTD.cHour > 23)
            {
                MessageBox.Show("时值输入错误." + TD.ThisTD.cHour.ToString());
                return null;
            }
            if (TD.ThisTD.cMinute > 59)
            {
                MessageBox.Show("分值输入错误." + TD.ThisTD.cMinute.ToString());
                return null;
            }
            // The comparison includes hours and minutes, so a time later today than the current
            // minute is rejected.
            if (TwoDateTimesCmp(TD.ThisTD.Year, TD.ThisTD.Month, TD.ThisTD.Day, TD.ThisTD.cHour, TD.ThisTD.cMinute, dtNow.Year, dtNow.Month, dtNow.Day, dtNow.Hour, dtNow.Minute) > 0)
            {
                MessageBox.Show("日期输入错误.(大于今天日期)" + dtNow.ToShortDateString() + "_" + dtNow.ToShortTimeString());
                return null;
            }
            // The neighbouring periods are strict bounds: a date equal to either one is rejected.
            // Passing null skips that bound.
            if (pPD0 != null)
                if (TwoDateTimesCmp(TD, pPD0) <= 0)
                {
                    MessageBox.Show("日期输入错误.(小于等于前一期日期)");
                    return null;
                }
            if (pPD1 != null)
                if (TwoDateTimesCmp(TD, pPD1) >= 0)
                {
                    MessageBox.Show("日期输入错误.(大于等于后一期日期)");
                    return null;
                }
            // Derived values are filled in only after every check has passed.
            SetymdhmDouble(TD);

            return TD;
        }
        /// <summary>
        /// Writes the parsed value into fd[0] and returns true. Blank text counts as 0. On a parse
        /// failure, including null text, fd[0] is left unchanged and false is returned, with a
        /// message if bShowM is set. Parsing follows the current culture.
        /// </summary>
        public bool TextToDouble(string str, double[] fd, bool bShowM)
        {

            bool bOK = true;
            try
            {
                str = str.Trim();
                if (string.IsNullOrEmpty(str))
                    str = "0";
                fd[0] = (double)(Convert.ToDouble(str));
            }
            catch (Exception)
            {
                if (bShowM)
                    MessageBox.Show("输入格式错误。" + str);
                bOK = false;
            }
            return bOK;
        }
        /// <summary>
        /// Returns the parsed value, or the fd passed in when parsing fails. Unlike the array form,
        /// blank text is not turned into 0: "" returns the caller's default.
        /// </summary>
        public double TextToDouble(string str, double fd, bool bShowM)
        {
            try
            {
                str = str.Trim();
                fd = (double)(Convert.ToDouble(str));
            }
            catch (Exception)
            {
                if (bShowM)
                    MessageBox.Show("输入格式错误。" + str);
            }
            return fd;
        }
        /// <summary>
        /// The sentinel test uses fOrnValue, while the output uses fValue times fParam with iDotNum
        /// decimals. For example, 0.01234 with factor 1000 and 2 decimals gives "12.34", and an
        /// fOrnValue of 99999999 gives "/".
        /// </summary>
        public string MyFloatToStr10(double fOrnValue, double fValue, double fParam, int iDotNum)
        {
            string str;

            if (Math.Abs(fOrnValue) > 99999990.0)
                str = "/";
            else
            {
                string s1 = "f" + iDotNum.ToString();
                str = (fValue * fParam).ToString(s1);
            }
            return str;
        }
        /// <summary>
        /// Formats as year-month-day with a zero-padded four-digit year, for example "2020-03-05".
        /// With bShowHM it appends "_08:30". The other overloads produce the same layout from other
        /// record types.
        /// </summary>
        public string ShowDateTime(bool bShowHM, TTimesDate pPD)
        {
            string str;
            if (bShowHM)
            {
                str = pPD.ThisTD.Year.ToString("d4") + "-" + pPD.ThisTD.Month.ToString("d2") + "-" +
                        pPD.ThisTD.Day.ToString("d2") + "_" + pPD.ThisTD.cHour.ToString("d2") + ":" + pPD.ThisTD.cMinute.ToString("d2");
            }
            else
            {
                str = pPD.ThisTD.Year.ToString("d4") + "-" + pPD.ThisTD.Month.ToString("d2") + "-" + pPD.ThisTD.Day.ToString("d2");

            }
            return str;
        }
        public string ShowDateTime(bool bShowHM, PointsDataDetail pDetail)
        {
            string str;
            if (bShowHM)
                str = pDetail.ThisData.Year.ToString("d4") + "-" + pDetail.ThisData.Month.ToString("d2") + "-" + pDetail.ThisData.Day.ToString("d2") +
                    "_" + pDetail.ThisData.cHour.ToString("d2") + ":" + pDetail.ThisData.cMinute.ToString("d2");
            else
                str = pDetail.ThisData.Year.ToString("d4") + "-" + pDetail.ThisData.Month.ToString("d2") + "-" + pDetail.ThisData.Day.ToString("d2");

            return str;
        }
        public string ShowDateTime(bool bShowHM, PointsData pPD)
        {
            string str;
            if (bShowHM)
                str = pPD.ThisData.Year.ToString("d4") + "-" + pPD.ThisData.Month.ToString("d2") + "-" + pPD.ThisData.Day.ToString("d2") +
                    "_" + pPD.ThisData.cHour.ToString("d2") + ":" + pPD.ThisData.cMinute.ToString("d2");
            else
                str = pPD.ThisData.Year.ToString("d4") + "-" + pPD.ThisData.Month.ToString("d2") + "-" + pPD.ThisData.Day.ToString("d2");

            return str;
        }
        public string ShowDateTime(bool bShowHM, TSettlementPointData pPD)
        {
            string str;
            if (bShowHM)
                str = pPD.ThisData.Year.ToString("d4") + "-" + pPD.ThisData.Month.ToString("d2") + "-" + pPD.ThisData.Day.ToString("d2") +
                    "_" + pPD.ThisData.cHour.ToString("d2") + ":" + pPD.ThisData.cMinute.ToString("d2");
            else
                str = pPD.ThisData.Year.ToString("d4") + "-" + pPD.ThisData.Month.ToString("d2") + "-" + pPD.ThisData.Day.ToString("d2");

            return str;
        }
        /// <summary>
        /// Uses the same layout, applied to the current local time.
        /// </summary>
        public string ShowDateTime(bool bShowHM)
        {
            string str;
            DateTime dtNow = DateTime.Now;
            if (bShowHM)
                str = dtNow.Year.ToString("d4") + "-" + dtNow.Month.ToString("d2") + "-" + dtNow.Day.ToString("d2") + "_" + dtNow.Hour.ToString("d2") + ":" + dtNow.Minute.ToString("d2");
            else
                str = dtNow.Year.ToString("d4") + "-" + dtNow.Month.ToString("d2") + "-" + dtNow.Day.ToString("d2");

            return str;
        }
        /// <summary>
        /// Returns the last period dated at or before pTime that holds a valid reading for the
        /// unit, or null. The scan stops at the first later period, so it relies on periods being
        /// in ascending date order.
        /// </summary>
        public PointsData GetALastTimesZCZLData(SettlementPoints SP, string aUnitNum, TTimesDate pTime)
        {
            TCXData pThis = null;
            PointsData p1, pThis0 = null;
            if (pTime == null)
                return null;
            p1 = SP.PNext;
            while (p1 != null)
            {
                // A period with no valid reading for the unit is passed over, and the last valid
                // one found so far is kept.
                if (TwoDateTimesCmp(p1, pTime) <= 0)
                {
                    pThis = GetAZCZLData(aUnitNum, p1);
                    if (pThis != null)
                        if (Math.Abs(pThis.ThisData.WY) < 99999990.0)
                            pThis0 = p1;
                    p1 = p1.Next;
                }
                else
                    break;
            }

            return pThis0;
        }
        /// <summary>
        /// Returns the first period, in list order, dated at or after pTime that has a valid
        /// reading for the unit. Periods earlier than pTime are skipped rather than ending the
        /// scan.
        /// </summary>
        public PointsData GetAFirstTimesZCZLData(SettlementPoints SP, string aUnitNum, TTimesDate pTime)
        {
            TCXData pThis = null;
            PointsData p1, pThis0 = null;
            if (pTime == null)
                return null;
            p1 = SP.PNext;
            while (p1 != null)
            {
                if (TwoDateTimesCmp(p1, pTime) >= 0)
                {
                    pThis = GetAZCZLData(aUnitNum, p1);
                    if (pThis != null)
                        if (Math.Abs(pThis.ThisData.WY) < 99999990.0)
                        {
                            pThis0 = p1;
                            break;
                        }
                }
                p1 = p1.Next;
            }

            return pThis0;
        }
        /// <summary>
        /// Returns the period whose date compares equal to pTime, or null when none does.
        /// </summary>
        public PointsData GetATimesZCZLData(SettlementPoints SP, TTimesDate pTime)
        {
            if (pTime == null)
                return null;
            PointsData P1 = SP.PNext;
            while (P1 != null)
            {
                if (TwoDateTimesCmp(P1, pTime) == 0)
                {
                    break;
                }
                P1 = P1.Next;
            }

            return P1;
        }
        /// <summary>
        /// Returns the first reading in the period whose unit number, converted to a string, equals
        /// aUnitNum. Returns null when none matches or when cPD is null.
        /// </summary>
        public TCXData GetAZCZLData(string aUnitNum, PointsData cPD)
        {
            if (cPD == null)
                return null;
            TCXData pNext = cPD.CXNext;

            while (pNext != null)
            {
                if (FromBytesToString(pNext.ThisData.UnitNum) == aUnitNum)
                {
                    break;
                }
                pNext = pNext.Next;
            }
            return pNext;
        }
        public TCXData GetAZCZLData(byte[] aUnitNum, PointsData cPD)
        {
            return GetAZCZLData(FromBytesToString(aUnitNum), cPD);
        }
        /// <summary>
        /// Reports whether the readings use more than one unit number. The second reading of the
        /// first period is the reference, since the first reading is the head entry. It returns
        /// false when there are no periods.
        /// </summary>
        public bool SetShowAverageZCZLData(SettlementPoints pSP)
        {
            PointsData P0;
            TCXData CNext, CThis;
            byte[] UnitNum = new byte[32];
            P0 = pSP.PNext;
            if (P0 == null)
                return false;
            CThis = P0.CXNext;
            // The first period must hold at least two readings, since the reference reading's data
            // is read here.
            CNext = CThis.Next;
            CopyBytesToBytes(CNext.ThisData.UnitNum, UnitNum);

            P0 = pSP.PNext;
            while (P0 != null)
            {
                CThis = P0.CXNext;
                CNext = CThis.Next;
                while (CNext != null)
                {
                    // Any non-head reading in any period whose unit number differs from the
                    // reference gives true at once.
                    if (CompareBytes(CNext.ThisData.UnitNum, UnitNum) != 0)
                        return true;

                    CNext = CNext.Next;
                }

                P0 = P0.Next;
            }

            return false;
        }
        /// <summary>
        /// Runs CalculateAUnitNumsZCZLDate once for each distinct unit number found among the
        /// non-head readings, in order of first appearance. It then computes the head averages and
        /// runs the same routine for the head entries under the name "平均".
        /// </summary>
        public void CalculateZCZLDate(Building cB, SettlementPoints cCP)
        {
            PointsData P1;
            TCXData CNext;
            // A dummy head node; its Next chain records the unit numbers already processed, so
            // each unit number is handled only once.
            TCXData cNUN = new TCXData();

            P1 = cCP.PNext;
            while (P1 != null)
            {
                CNext = P1.CXNext;
                CNext = CNext.Next;
                while (CNext != null)
                {
                    TCXData pTmp = cNUN.Next;
                    while (pTmp != null)
                    {
                        if (CompareBytes(pTmp.ThisData.UnitNum, CNext.ThisData.UnitNum) == 0)
                        {
                            break;
                        }
                        pTmp = pTmp.Next;
                    }
                    if (pTmp == null)
                    {
                        pTmp = new TCXData();
                        CopyBytesToBytes(CNext.ThisData.UnitNum, pTmp.ThisData.UnitNum);
                        // New unit numbers are added at the front of the list, which does not
                        // affect the duplicate test.
                        pTmp.Next = cNUN.Next;
                        cNUN.Next = pTmp;
                        CalculateAUnitNumsZCZLDate(cB, cCP, pTmp.ThisData.UnitNum);
                    }
                    CNext = CNext.Next;
                }
                P1 = P1.Next;
            }
            // The averages must exist before the "平均" pass on the next line, which works on the
            // head entries filled here.
            CalculateAverageZCZLDate(cB, cCP);
            CalculateAUnitNumsZCZLDate(cB, cCP, FromStringToBytes("平均"));
        }

        /// <summary>
        /// In each period, sets the head reading's WY to the mean of the valid WY values after it
        /// and its SD to how many were valid. For example, 2.0, 4.0 and 99999999 give WY 3.0 and SD
        /// 2.
        /// </summary>
        public void CalculateAverageZCZLDate(Building cB, SettlementPoints cCP)
        {
            int iNullNum;
            PointsData P1 = cCP.PNext;
            while (P1 != null)
            {
                TCXData CNext, CThis;
                iNullNum = 0;
                CThis = P1.CXNext;

                // The head total is reset on every call, so repeated runs do not accumulate.
                CThis.ThisData.WY = 0.0;
                CNext = CThis.Next;
                while (CNext != null)
                {
                    if (CNext.ThisData.WY < 99999990.0)
                    {
                        CThis.ThisData.WY = CThis.ThisData.WY + CNext.ThisData.WY;
                        iNullNum++;
                    }
                    CNext = CNext.Next;
                }
                if (iNullNum > 0)
                {
                    CThis.ThisData.SD = iNullNum;
                    CThis.ThisData.WY = CThis.ThisData.WY / (double)iNullNum;
                }
                else
                {
                    CThis.ThisData.SD = 0.0;
                    CThis.ThisData.WY = 99999999.0;

                    CThis.ThisData.ThisWY = 99999999.0;
                    CThis.ThisData.TotalWY = 99999999.0;
                }
                P1 = P1.Next;
            }
        }

    }
}
