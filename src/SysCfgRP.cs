/*
 * Builds the default report configuration for one monitoring report kind and keeps it in ThisCfg,
 * keyed by a report ID and a point-variant ID. The constructor allocates the 30-entry table array
 * and then calls InitSysCfgRP. That method writes shared unit and Dot defaults, applies unit
 * overrides for a few IDs, and resets all 30 table slots to one common header and signature
 * layout. A final switch then retitles and reshapes the first slots for each report ID it knows.
 * Each instance also carries a Next reference, so configurations can be chained into a singly
 * linked list.
 */
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// Each instance owns one RpSysConfig value and one link to a following instance. The class
    /// does no work beyond construction and reinitialisation.
    /// </summary>
    public class SysCfgRP
    {
        /// <summary>
        /// Holds every setting this object produces. InitSysCfgRP writes straight into its members,
        /// including each of the 30 entries of m_RpTables.
        /// </summary>
        public RpSysConfig ThisCfg;
        /// <summary>
        /// Link to the next configuration in a chain. A null value marks the end of the chain.
        /// </summary>
        public SysCfgRP Next;
        /// <summary>
        /// Order matters here: the table array must exist before InitSysCfgRP runs, because its
        /// loop writes into all 30 entries. RpID selects the report kind and RpPtID the point
        /// variant, and both are passed through unchanged.
        /// </summary>
        public SysCfgRP(int RpID, int RpPtID)
        {
            // A freshly built node starts as the tail of any chain it is later linked into.
            Next = null;
            // The size 30 has to match the loop bound in InitSysCfgRP and cover every index the
            // switch writes, the highest being 20. Calling InitSysCfgRP again reuses this same
            // array rather than allocating a new one.
            ThisCfg.m_RpTables = new RpTables[30];
            InitSysCfgRP(RpID, RpPtID);
        }
        /// <summary>
        /// Can be called again to reset an existing object for a new pair of IDs, and it overwrites
        /// every field it touches. The steps run from general to specific: baseline values, unit
        /// overrides by ID, a common reset of all 30 tables, then per-ID table overrides. Each
        /// later step may replace a value set by an earlier one.
        /// </summary>
        public void InitSysCfgRP(int RpID, int RpPtID)
        {
            // The two IDs are kept in the configuration alongside the defaults derived from them.
            ThisCfg.RpID = RpID;
            ThisCfg.m_cRpPointID = RpPtID;

            // Baseline values that every report kind starts from. The ID checks below change only
            // a few of them.
            ThisCfg.m_cDateTimeType = (byte)0;
            ThisCfg.m_iRpTimesUnitType = (byte)0;
            ThisCfg.m_iRpTimesUnitDot = (short)0;
            // Report IDs 0, 3, 4 and 13 start with a current-table value of 6, and every other ID
            // starts with 1. These four IDs share one case in the switch below, which is the only
            // case that fills table slots beyond index 6.
            if (RpID == 13 || RpID == 0 || RpID == 3 || RpID == 4) ThisCfg.m_iRpCurrentTable = (byte)6;
            else ThisCfg.m_iRpCurrentTable = (byte)1;
            ThisCfg.m_iRpSStart = (short)1;
            ThisCfg.m_iRpFromTime = (short)1;
            ThisCfg.m_iRpToTime = (short)-1;
            // Each measured quantity gets a unit code paired with a Dot count. Height defaults to
            // Dot 4 and speed to Dot 3; SD, settle, clin and load default to Dot 1. Settlement is
            // the only quantity whose unit code starts non-zero, at 2, stored through a char cast.
            ThisCfg.m_iRpSDUnit = (byte)0;
            ThisCfg.m_iRpSDDot = (short)1;
            ThisCfg.m_iRpHeightUnit = (byte)0;
            ThisCfg.m_iRpHeightDot = (short)4;
            ThisCfg.m_iRpSettleUnit = (char)2;
            ThisCfg.m_iRpSettleDot = (short)1;
            ThisCfg.m_iRpSpeedUnit = (byte)0;
            ThisCfg.m_iRpSpeedDot = (short)3;
            ThisCfg.m_iRpClinUnit = (byte)0;
            ThisCfg.m_iRpClinDot = (short)1;
            ThisCfg.m_iRpLoadUnit = (byte)0;
            ThisCfg.m_iRpLoadDot = (short)1;
            // m_cRpUnit starts at 0 and is replaced only for IDs 12, 14 and 16, and for 11 when
            // RpPtID is not 1. ID 15 also writes it, but sets it back to 0.
            ThisCfg.m_cRpUnit = (byte)0;
            // ID 12 moves the general, height and settlement unit codes to 3 and cuts the height
            // Dot from 4 to 1. Its settlement Dot stays at 1.
            if (RpID == 12)
            {
                ThisCfg.m_cRpUnit = (byte)3;
                ThisCfg.m_iRpHeightUnit = (byte)3;
                ThisCfg.m_iRpSettleUnit = (char)3;
                ThisCfg.m_iRpHeightDot = (short)1;
            }
            // For IDs 16, 11 and 14, the unit choice depends on the point variant. RpPtID 1
            // restores the baseline codes (0, with height Dot 4). Any other value, including 0 or
            // a negative number, selects code 2 with height Dot 1. For example, RpID 11 with
            // RpPtID 0 ends with m_cRpUnit 2, height unit 2 and height Dot 1.
            if (RpID == 16 || RpID == 11 || RpID == 14)
            {
                if (RpPtID == 1)
                {
                    // These three values equal the baseline set above, so for RpPtID 1 this branch
                    // leaves the configuration as the baseline left it.
                    ThisCfg.m_cRpUnit = (byte)0;
                    ThisCfg.m_iRpHeightUnit = (byte)0;
                    ThisCfg.m_iRpHeightDot = (short)4;
                }
                else
                {
                    ThisCfg.m_cRpUnit = (byte)2;
                    ThisCfg.m_iRpHeightUnit = (byte)2;
                    ThisCfg.m_iRpHeightDot = (short)1;
                }
            }
            // ID 15 changes only settlement, to unit code 1 with Dot 2. The ID sets tested in
            // these three blocks do not overlap, so at most one block applies to any call.
            if (RpID == 15)
            {
                ThisCfg.m_iRpSettleUnit = (char)1;
                ThisCfg.m_iRpSettleDot = (short)2;
                ThisCfg.m_cRpUnit = (byte)0;
            }

            // Every one of the 30 slots is reset to the same defaults before the switch customises
            // some of them. Slots the switch does not touch, and all slots for an ID without a
            // case, keep exactly these values. By default a table shows a note, the unit line, the
            // time and all three signature slots, has an empty title and no map, and carries a 100
            // by 100 map size.
            for (int i = 0; i < 30; i++)
            {
                ThisCfg.m_RpTables[i].m_bRpNote = true;
                ThisCfg.m_RpTables[i].m_iRpNote = 0;
                ThisCfg.m_RpTables[i].m_sRpTableName = "";
                ThisCfg.m_RpTables[i].m_bRpTableNameAddP = false;
                ThisCfg.m_RpTables[i].m_bRpTableNameAddBP = true;
                ThisCfg.m_RpTables[i].m_bRpHaveMap = false;
                ThisCfg.m_RpTables[i].m_bRpAddMap = false;
                ThisCfg.m_RpTables[i].m_sRpMapName = "";
                ThisCfg.m_RpTables[i].m_iRpMapWidth = (short)100;
                ThisCfg.m_RpTables[i].m_iRpMapHeight = (short)100;
                ThisCfg.m_RpTables[i].m_bRpTablePageNum = false;
                ThisCfg.m_RpTables[i].m_iRpPosition = (byte)0;
                // The page name numbers slots from 1, so slot 0 becomes 附表1 and slot 29 becomes
                // 附表30.
                ThisCfg.m_RpTables[i].m_sRpTablePageName = "附表" + (i + 1).ToString();
                ThisCfg.m_RpTables[i].m_bRpViewUnit = true;
                ThisCfg.m_RpTables[i].m_iRpCurrentUnitName = (byte)0;
                ThisCfg.m_RpTables[i].m_sRpViewUnitName = "监测单位:";
                // Three signature slots follow (left, middle and right), each with a visibility
                // flag, a label, an auto-sign flag that starts off, and a code. The codes default
                // to 1, 2 and 0, so each slot gets a distinct code. Several overrides below change
                // them, for example setting left to 0 and right to 1.
                ThisCfg.m_RpTables[i].m_bRpTableLeft = true;
                ThisCfg.m_RpTables[i].m_sRpTableLeftName = "制表:";
                ThisCfg.m_RpTables[i].m_bAutoSignLeft = false;
                ThisCfg.m_RpTables[i].m_iAutoSignLeft = (byte)1;
                ThisCfg.m_RpTables[i].m_bRpTableMiddle = true;
                ThisCfg.m_RpTables[i].m_sRpTableMiddleName = "审核:";
                ThisCfg.m_RpTables[i].m_bAutoSignMiddle = false;
                ThisCfg.m_RpTables[i].m_iAutoSignMiddle = (byte)2;
                ThisCfg.m_RpTables[i].m_bRpTableRight = true;
                ThisCfg.m_RpTables[i].m_sRpTableRightName = "主管:";
                ThisCfg.m_RpTables[i].m_bAutoSignRight = false;
                ThisCfg.m_RpTables[i].m_iAutoSignRight = (byte)0;
                ThisCfg.m_RpTables[i].m_bRpTime = true;
                ThisCfg.m_RpTables[i].m_bRpAddBuildingName = false;
                ThisCfg.m_RpTables[i].m_bRpForAllPoints = true;
                ThisCfg.m_RpTables[i].m_bCheckBoxAllErrors = false;
            }

            // Per-ID table overrides. Only IDs 0, 3, 4, 11, 12, 13, 14, 15 and 16 have a case. Any
            // other ID passes through the switch unchanged and keeps 30 generic tables with empty
            // titles. Each case writes only selected fields, so any field it does not mention
            // keeps its loop value.
            switch (RpID)
            {
                // Case 11 picks its table layout by testing RpPtID == 0, while the unit block
                // above tests RpPtID == 1. Traced through: RpPtID 0 gets unit code 2 and the
                // five-slot layout; RpPtID 1 gets baseline units and the seven-slot layout in the
                // else branch; RpPtID 2 gets unit code 2 and also the seven-slot layout.
                case 11:
                    if (RpPtID == 0)
                    {
                        //===============0========================
                        ThisCfg.m_RpTables[0].m_sRpTableName = "水平位移观测成果表";
                        // Slot 0 hides the middle signature and enables a map with an empty map
                        // name. Its left and right codes, 1 and 0, are the same as the loop
                        // defaults.
                        ThisCfg.m_RpTables[0].m_sRpViewUnitName = "观测单位:";
                        ThisCfg.m_RpTables[0].m_sRpTableLeftName = "观测人";
                        ThisCfg.m_RpTables[0].m_iAutoSignLeft = (byte)1;
                        ThisCfg.m_RpTables[0].m_bRpTableMiddle = false;
                        ThisCfg.m_RpTables[0].m_sRpTableRightName = "技术负责人:";
                        ThisCfg.m_RpTables[0].m_iAutoSignRight = (byte)0;
                        ThisCfg.m_RpTables[0].m_bRpHaveMap = true;
                        ThisCfg.m_RpTables[0].m_bRpAddMap = false;
                        ThisCfg.m_RpTables[0].m_sRpMapName = "";

                        //===============1========================
                        ThisCfg.m_RpTables[1].m_sRpTableName = "建筑物水平位移观测记录";
                        // Slot 1 sets left to 0 and right to 1, the reverse of the loop defaults,
                        // hides the middle signature and enables a map.
                        ThisCfg.m_RpTables[1].m_sRpViewUnitName = "观测单位名称:";
                        ThisCfg.m_RpTables[1].m_sRpTableLeftName = "项目技术负责人及审核人";
                        ThisCfg.m_RpTables[1].m_iAutoSignLeft = (byte)0;
                        ThisCfg.m_RpTables[1].m_bRpTableMiddle = false;
                        ThisCfg.m_RpTables[1].m_sRpTableRightName = "施测人";
                        ThisCfg.m_RpTables[1].m_iAutoSignRight = (byte)1;
                        ThisCfg.m_RpTables[1].m_bRpHaveMap = true;
                        ThisCfg.m_RpTables[1].m_bRpAddMap = false;
                        ThisCfg.m_RpTables[1].m_sRpMapName = "";

                        //===============2========================
                        ThisCfg.m_RpTables[2].m_sRpTableName = "水平位移和竖向位移监测日报表";
                        ThisCfg.m_RpTables[2].m_sRpViewUnitName = "监测单位:";
                        ThisCfg.m_RpTables[2].m_sRpTableLeftName = "观测者:";
                        ThisCfg.m_RpTables[2].m_iAutoSignLeft = (byte)1;
                        ThisCfg.m_RpTables[2].m_sRpTableMiddleName = "计算者:";
                        ThisCfg.m_RpTables[2].m_iAutoSignMiddle = (byte)2;
                        ThisCfg.m_RpTables[2].m_sRpTableRightName = "校核者:";
                        ThisCfg.m_RpTables[2].m_iAutoSignRight = (byte)0;
                        // Slots 2 and 3 share title, labels and codes 1, 2, 0 and turn the time
                        // off. Only slot 3 also enables a map. Notes stay on throughout this
                        // layout.
                        ThisCfg.m_RpTables[2].m_bRpTime = false;
                        ThisCfg.m_RpTables[2].m_bRpNote = true;

                        //===============3========================
                        ThisCfg.m_RpTables[3].m_sRpTableName = "水平位移和竖向位移监测日报表";
                        ThisCfg.m_RpTables[3].m_sRpViewUnitName = "监测单位:";
                        ThisCfg.m_RpTables[3].m_sRpTableLeftName = "观测者:";
                        ThisCfg.m_RpTables[3].m_iAutoSignLeft = (byte)1;
                        ThisCfg.m_RpTables[3].m_sRpTableMiddleName = "计算者:";
                        ThisCfg.m_RpTables[3].m_iAutoSignMiddle = (byte)2;
                        ThisCfg.m_RpTables[3].m_sRpTableRightName = "校核者:";
                        ThisCfg.m_RpTables[3].m_iAutoSignRight = (byte)0;
                        ThisCfg.m_RpTables[3].m_bRpTime = false;
                        ThisCfg.m_RpTables[3].m_bRpNote = true;
                        ThisCfg.m_RpTables[3].m_bRpHaveMap = true;
                        ThisCfg.m_RpTables[3].m_bRpAddMap = false;
                        ThisCfg.m_RpTables[3].m_sRpMapName = "";

                        //===============4========================
                        ThisCfg.m_RpTables[4].m_sRpTableName = "水平位移观测成果表";
                        // Slot 4 keeps the default codes, flags and visibility, and changes only
                        // the title and label text.
                        ThisCfg.m_RpTables[4].m_sRpViewUnitName = "观测单位：";
                        ThisCfg.m_RpTables[4].m_sRpTableLeftName = "观测人";
                        ThisCfg.m_RpTables[4].m_iAutoSignLeft = (byte)1;
                        ThisCfg.m_RpTables[4].m_sRpTableMiddleName = "审核：";
                        ThisCfg.m_RpTables[4].m_iAutoSignMiddle = (byte)2;
                        ThisCfg.m_RpTables[4].m_sRpTableRightName = "技术负责人：";
                        ThisCfg.m_RpTables[4].m_iAutoSignRight = (byte)0;
                    }
                    else
                    {
                        //0
                        ThisCfg.m_RpTables[0].m_sRpTableName = "水平位移观测成果表";
                        // This layout fills slots 0 to 6 and switches the note off on each of
                        // them, unlike the RpPtID 0 layout, where notes stay on.
                        ThisCfg.m_RpTables[0].m_sRpViewUnitName = "观测单位:";
                        ThisCfg.m_RpTables[0].m_sRpTableLeftName = "观测人";
                        ThisCfg.m_RpTables[0].m_iAutoSignLeft = (byte)1;
                        ThisCfg.m_RpTables[0].m_bRpTableMiddle = false;
                        ThisCfg.m_RpTables[0].m_sRpTableRightName = "技术负责人:";
                        ThisCfg.m_RpTables[0].m_iAutoSignRight = (byte)0;
                        ThisCfg.m_RpTables[0].m_bRpHaveMap = true;
                        ThisCfg.m_RpTables[0].m_bRpAddMap = false;
                        ThisCfg.m_RpTables[0].m_sRpMapName = "";
                        ThisCfg.m_RpTables[0].m_bRpNote = false;
                        //1
                        ThisCfg.m_RpTables[1].m_sRpTableName = "建筑物水平位移观测记录";
                        ThisCfg.m_RpTables[1].m_sRpViewUnitName = "观测单位名称:";
                        ThisCfg.m_RpTables[1].m_sRpTableLeftName = "项目技术负责人及审核人";
                        ThisCfg.m_RpTables[1].m_iAutoSignLeft = (byte)0;
                        ThisCfg.m_RpTables[1].m_bRpTableMiddle = false;
                        ThisCfg.m_RpTables[1].m_sRpTableRightName = "施测人";
                        ThisCfg.m_RpTables[1].m_iAutoSignRight = (byte)1;
                        ThisCfg.m_RpTables[1].m_bRpHaveMap = true;
                        ThisCfg.m_RpTables[1].m_bRpAddMap = false;
                        ThisCfg.m_RpTables[1].m_sRpMapName = "";
                        ThisCfg.m_RpTables[1].m_bRpNote = false;
                        //2
                        ThisCfg.m_RpTables[2].m_sRpTableName = "水  平  位  移  观  测  表";
                        ThisCfg.m_RpTables[2].m_sRpViewUnitName = "观测单位:";
                        ThisCfg.m_RpTables[2].m_sRpTableLeftName = "观测:";
                        ThisCfg.m_RpTables[2].m_iAutoSignLeft = (byte)1;
                        ThisCfg.m_RpTables[2].m_sRpTableMiddleName = "计算:";
                        ThisCfg.m_RpTables[2].m_iAutoSignMiddle = (byte)2;
                        ThisCfg.m_RpTables[2].m_sRpTableRightName = "技术负责:";
                        ThisCfg.m_RpTables[2].m_iAutoSignRight = (byte)0;
                        ThisCfg.m_RpTables[2].m_bRpTime = false;
                        ThisCfg.m_RpTables[2].m_bRpNote = false;
                        //3
                        ThisCfg.m_RpTables[3].m_sRpTableName = "水平位移观测记录表";
                        ThisCfg.m_RpTables[3].m_sRpViewUnitName = "观测单位:";
                        ThisCfg.m_RpTables[3].m_sRpTableLeftName = "项目技术负责人";
                        ThisCfg.m_RpTables[3].m_iAutoSignLeft = (byte)0;
                        ThisCfg.m_RpTables[3].m_bRpTableMiddle = false;
                        ThisCfg.m_RpTables[3].m_sRpTableRightName = "施测人";
                        ThisCfg.m_RpTables[3].m_iAutoSignRight = (byte)1;
                        ThisCfg.m_RpTables[3].m_bRpNote = false;
                        ThisCfg.m_RpTables[3].m_bRpHaveMap = true;
                        ThisCfg.m_RpTables[3].m_bRpAddMap = false;
                        ThisCfg.m_RpTables[3].m_sRpMapName = "";
                        //4
                        ThisCfg.m_RpTables[4].m_sRpTableName = "水平位移和竖向位移监测日报表";
                        ThisCfg.m_RpTables[4].m_sRpViewUnitName = "监测单位:";
                        ThisCfg.m_RpTables[4].m_sRpTableLeftName = "观测者:";
                        ThisCfg.m_RpTables[4].m_iAutoSignLeft = (byte)1;
                        ThisCfg.m_RpTables[4].m_sRpTableMiddleName = "计算者:";
                        ThisCfg.m_RpTables[4].m_iAutoSignMiddle = (byte)2;
                        ThisCfg.m_RpTables[4].m_sRpTableRightName = "校核者:";
                        ThisCfg.m_RpTables[4].m_iAutoSignRight = (byte)0;
                        ThisCfg.m_RpTables[4].m_bRpTime = false;
                        ThisCfg.m_RpTables[4].m_bRpNote = false;
                        //5
                        ThisCfg.m_RpTables[5].m_sRpTableName = "水平位移和竖向位移监测日报表";
                        ThisCfg.m_RpTables[5].m_sRpViewUnitName = "监测单位:";
                        ThisCfg.m_RpTables[5].m_sRpTableLeftName = "观测者:";
                        ThisCfg.m_RpTables[5].m_iAutoSignLeft = (byte)1;
                        ThisCfg.m_RpTables[5].m_sRpTableMiddleName = "计算者:";
                        ThisCfg.m_RpTables[5].m_iAutoSignMiddle = (byte)2;
                        ThisCfg.m_RpTables[5].m_sRpTableRightName = "校核者:";
                        ThisCfg.m_RpTables[5].m_iAutoSignRight = (byte)0;
                        ThisCfg.m_RpTables[5].m_bRpTime = false;
                        ThisCfg.m_RpTables[5].m_bRpNote = false;
                        ThisCfg.m_RpTables[5].m_bRpHaveMap = true;
                        ThisCfg.m_RpTables[5].m_bRpAddMap = false;
                        ThisCfg.m_RpTables[5].m_sRpMapName = "";
                        //6
                        ThisCfg.m_RpTables[6].m_sRpTableName = "水平位移观测成果表";
                        // Slot 6 matches slot 4 of the RpPtID 0 layout except that its note is
                        // off.
                        ThisCfg.m_RpTables[6].m_sRpViewUnitName = "观测单位：";
                        ThisCfg.m_RpTables[6].m_sRpTableLeftName = "观测人";
                        ThisCfg.m_RpTables[6].m_iAutoSignLeft = (byte)1;
                        ThisCfg.m_RpTables[6].m_sRpTableMiddleName = "审核：";
                        ThisCfg.m_RpTables[6].m_iAutoSignMiddle = (byte)2;
                        ThisCfg.m_RpTables[6].m_sRpTableRightName = "技术负责人：";
                        ThisCfg.m_RpTables[6].m_iAutoSignRight = (byte)0;
                        ThisCfg.m_RpTables[6].m_bRpNote = false;
                    }
                    break;
                case 12:
                    // Case 12 fills slots 0 to 3 whatever RpPtID is. Slot 0 gives the middle code
                    // 0 and the right code 2, the reverse of the loop defaults for those two
                    // slots. Its unit label keeps the loop default.
                    ThisCfg.m_RpTables[0].m_sRpTableName = "支撑轴力监测成果表";
                    ThisCfg.m_RpTables[0].m_sRpTableLeftName = "测试:";
                    ThisCfg.m_RpTables[0].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[0].m_sRpTableMiddleName = "计算:";
                    ThisCfg.m_RpTables[0].m_iAutoSignMiddle = (byte)0;
                    ThisCfg.m_RpTables[0].m_sRpTableRightName = "检查:";
                    ThisCfg.m_RpTables[0].m_iAutoSignRight = (byte)2;

                    ThisCfg.m_RpTables[1].m_sRpTableName = "支撑轴力监测日报表";
                    ThisCfg.m_RpTables[1].m_sRpViewUnitName = "监测单位:";
                    ThisCfg.m_RpTables[1].m_sRpTableLeftName = "观测者:";
                    ThisCfg.m_RpTables[1].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[1].m_sRpTableMiddleName = "计算者:";
                    ThisCfg.m_RpTables[1].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[1].m_sRpTableRightName = "校核者:";
                    ThisCfg.m_RpTables[1].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[1].m_bRpTime = false;

                    ThisCfg.m_RpTables[2].m_sRpTableName = "支撑轴力监测日报表";
                    ThisCfg.m_RpTables[2].m_sRpViewUnitName = "监测单位:";
                    ThisCfg.m_RpTables[2].m_sRpTableLeftName = "观测者:";
                    ThisCfg.m_RpTables[2].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[2].m_sRpTableMiddleName = "计算者:";
                    ThisCfg.m_RpTables[2].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[2].m_sRpTableRightName = "校核者:";
                    ThisCfg.m_RpTables[2].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[2].m_bRpTime = false;
                    // Slots 1 and 2 share title, labels, codes and the disabled time. Only slot 2
                    // enables a map.
                    ThisCfg.m_RpTables[2].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[2].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[2].m_sRpMapName = "";

                    ///===============支撑轴力监测成果表========================
                    ThisCfg.m_RpTables[3].m_sRpTableName = "支撑轴力监测成果表";
                    // Slot 3 relabels all three signatures but keeps the default codes 1, 2, 0 and
                    // no map.
                    ThisCfg.m_RpTables[3].m_sRpViewUnitName = "观测单位：";
                    ThisCfg.m_RpTables[3].m_sRpTableLeftName = "观测人";
                    ThisCfg.m_RpTables[3].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[3].m_sRpTableMiddleName = "审核：";
                    ThisCfg.m_RpTables[3].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[3].m_sRpTableRightName = "技术负责人：";
                    ThisCfg.m_RpTables[3].m_iAutoSignRight = (byte)0;
                    break;
                case 0:
                case 3:
                case 4:
                case 13:
                    // IDs 0, 3, 4 and 13 share one layout that fills slots 0 to 20, the most of
                    // any case, so only slots 21 to 29 stay generic. Slots 0 to 4 get titles only
                    // and keep every other loop default.
                    ThisCfg.m_RpTables[0].m_sRpTableName = "高程成果表";
                    ThisCfg.m_RpTables[1].m_sRpTableName = "沉降监测成果表";
                    ThisCfg.m_RpTables[2].m_sRpTableName = "沉降点高程成果表";
                    ThisCfg.m_RpTables[3].m_sRpTableName = "沉降数据汇总表";
                    ThisCfg.m_RpTables[4].m_sRpTableName = "沉降观测报告";

                    // Slots 5 and 6 get the same title, and both enable a map with an empty map
                    // name. Nothing else tells them apart here.
                    ThisCfg.m_RpTables[5].m_sRpTableName = "沉降监测成果表";
                    ThisCfg.m_RpTables[5].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[5].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[5].m_sRpMapName = "";

                    ThisCfg.m_RpTables[6].m_sRpTableName = "沉降监测成果表";
                    ThisCfg.m_RpTables[6].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[6].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[6].m_sRpMapName = "";

                    // Slot 7 changes only its title and right label, so its codes stay 1, 2, 0.
                    // Slot 18 below is set up the same way with another title.
                    ThisCfg.m_RpTables[7].m_sRpTableName = "沉降观测表";
                    ThisCfg.m_RpTables[7].m_sRpTableRightName = "技术负责:";

                    // Slot 8 assigns left 0, middle 2 and right 1, so the middle code keeps its
                    // default while left and right swap. Slots 11 and 19 repeat this pattern with
                    // different unit and right labels.
                    ThisCfg.m_RpTables[8].m_sRpTableName = "沉降观测记录";
                    ThisCfg.m_RpTables[8].m_sRpViewUnitName = "观测单位名称";
                    ThisCfg.m_RpTables[8].m_sRpTableLeftName = "技术负责人";
                    ThisCfg.m_RpTables[8].m_iAutoSignLeft = (byte)0;
                    ThisCfg.m_RpTables[8].m_sRpTableMiddleName = "审核人";
                    ThisCfg.m_RpTables[8].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[8].m_sRpTableRightName = "施测人";
                    ThisCfg.m_RpTables[8].m_iAutoSignRight = (byte)1;
                    ThisCfg.m_RpTables[8].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[8].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[8].m_sRpMapName = "";

                    // Slots 9, 12 and 13 share the same labels and codes 1, 2, 0, but only slots 9
                    // and 12 enable a map.
                    ThisCfg.m_RpTables[9].m_sRpTableName = "建筑物沉降观测记录";
                    ThisCfg.m_RpTables[9].m_sRpViewUnitName = "观测单位：";
                    ThisCfg.m_RpTables[9].m_sRpTableLeftName = "观测人";
                    ThisCfg.m_RpTables[9].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[9].m_sRpTableMiddleName = "审核：";
                    ThisCfg.m_RpTables[9].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[9].m_sRpTableRightName = "技术负责人：";
                    ThisCfg.m_RpTables[9].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[9].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[9].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[9].m_sRpMapName = "";



                    // Slot 10 turns off the unit line, the time and all three signature slots.
                    // That leaves a bare table with only its title and the default note.
                    ThisCfg.m_RpTables[10].m_sRpTableName = "综合分析表";
                    ThisCfg.m_RpTables[10].m_bRpViewUnit = false;
                    ThisCfg.m_RpTables[10].m_bRpTime = false;
                    ThisCfg.m_RpTables[10].m_bRpTableLeft = false;
                    ThisCfg.m_RpTables[10].m_bRpTableMiddle = false;
                    ThisCfg.m_RpTables[10].m_bRpTableRight = false;


                    ThisCfg.m_RpTables[11].m_sRpTableName = "沉降观测记录表";
                    ThisCfg.m_RpTables[11].m_sRpViewUnitName = "观测单位";
                    ThisCfg.m_RpTables[11].m_sRpTableLeftName = "技术负责人";
                    ThisCfg.m_RpTables[11].m_iAutoSignLeft = (byte)0;
                    ThisCfg.m_RpTables[11].m_sRpTableMiddleName = "审核人";
                    ThisCfg.m_RpTables[11].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[11].m_sRpTableRightName = "观测人";
                    ThisCfg.m_RpTables[11].m_iAutoSignRight = (byte)1;
                    ThisCfg.m_RpTables[11].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[11].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[11].m_sRpMapName = "";

                    ThisCfg.m_RpTables[12].m_sRpTableName = "建筑物沉降观测记录";
                    ThisCfg.m_RpTables[12].m_sRpViewUnitName = "观测单位：";
                    ThisCfg.m_RpTables[12].m_sRpTableLeftName = "观测人";
                    ThisCfg.m_RpTables[12].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[12].m_sRpTableMiddleName = "审核：";
                    ThisCfg.m_RpTables[12].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[12].m_sRpTableRightName = "技术负责人：";
                    ThisCfg.m_RpTables[12].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[12].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[12].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[12].m_sRpMapName = "";


                    ThisCfg.m_RpTables[13].m_sRpTableName = "建筑物沉降观测记录";
                    ThisCfg.m_RpTables[13].m_sRpViewUnitName = "观测单位：";
                    ThisCfg.m_RpTables[13].m_sRpTableLeftName = "观测人";
                    ThisCfg.m_RpTables[13].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[13].m_sRpTableMiddleName = "审核：";
                    ThisCfg.m_RpTables[13].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[13].m_sRpTableRightName = "技术负责人：";
                    ThisCfg.m_RpTables[13].m_iAutoSignRight = (byte)0;



                    // Slot 14 carries the same labels and codes as slot 13 under another title,
                    // again without a map.
                    ThisCfg.m_RpTables[14].m_sRpTableName = "沉降观测成果表";
                    ThisCfg.m_RpTables[14].m_sRpViewUnitName = "观测单位：";
                    ThisCfg.m_RpTables[14].m_sRpTableLeftName = "观测人";
                    ThisCfg.m_RpTables[14].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[14].m_sRpTableMiddleName = "审核：";
                    ThisCfg.m_RpTables[14].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[14].m_sRpTableRightName = "技术负责人：";
                    ThisCfg.m_RpTables[14].m_iAutoSignRight = (byte)0;

                    // Slots 15 and 16 are twin tables with the time off. Only slot 16 enables a
                    // map.
                    ThisCfg.m_RpTables[15].m_sRpTableName = "竖向位移监测日报表";
                    ThisCfg.m_RpTables[15].m_sRpViewUnitName = "监测单位:";
                    ThisCfg.m_RpTables[15].m_sRpTableLeftName = "观测者:";
                    ThisCfg.m_RpTables[15].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[15].m_sRpTableMiddleName = "计算者:";
                    ThisCfg.m_RpTables[15].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[15].m_sRpTableRightName = "校核者:";
                    ThisCfg.m_RpTables[15].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[15].m_bRpTime = false;

                    ThisCfg.m_RpTables[16].m_sRpTableName = "竖向位移监测日报表";
                    ThisCfg.m_RpTables[16].m_sRpViewUnitName = "监测单位:";
                    ThisCfg.m_RpTables[16].m_sRpTableLeftName = "观测者:";
                    ThisCfg.m_RpTables[16].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[16].m_sRpTableMiddleName = "计算者:";
                    ThisCfg.m_RpTables[16].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[16].m_sRpTableRightName = "校核者:";
                    ThisCfg.m_RpTables[16].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[16].m_bRpTime = false;
                    ThisCfg.m_RpTables[16].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[16].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[16].m_sRpMapName = "";

                    // Slot 17 is the most reduced signed table: only the left signature stays
                    // visible, the map flag is explicitly off, and its page name is cleared
                    // instead of keeping the numbered name from the loop.
                    ThisCfg.m_RpTables[17].m_sRpTableName = "建筑物沉降观测成果表";
                    ThisCfg.m_RpTables[17].m_sRpViewUnitName = "检测单位";
                    ThisCfg.m_RpTables[17].m_sRpTableLeftName = "检测员";
                    ThisCfg.m_RpTables[17].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[17].m_bRpTime = false;
                    ThisCfg.m_RpTables[17].m_bRpHaveMap = false;
                    ThisCfg.m_RpTables[17].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[17].m_sRpMapName = "";
                    ThisCfg.m_RpTables[17].m_sRpTablePageName = "";
                    ThisCfg.m_RpTables[17].m_bRpTableMiddle = false;
                    ThisCfg.m_RpTables[17].m_bRpTableRight = false;

                    ThisCfg.m_RpTables[18].m_sRpTableName = "沉降监测数据表";
                    ThisCfg.m_RpTables[18].m_sRpTableRightName = "技术负责:";

                    // Slot 19 repeats slot 11 field for field, including its map.
                    ThisCfg.m_RpTables[19].m_sRpTableName = "沉降观测记录表";
                    ThisCfg.m_RpTables[19].m_sRpViewUnitName = "观测单位";
                    ThisCfg.m_RpTables[19].m_sRpTableLeftName = "技术负责人";
                    ThisCfg.m_RpTables[19].m_iAutoSignLeft = (byte)0;
                    ThisCfg.m_RpTables[19].m_sRpTableMiddleName = "审核人";
                    ThisCfg.m_RpTables[19].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[19].m_sRpTableRightName = "观测人";
                    ThisCfg.m_RpTables[19].m_iAutoSignRight = (byte)1;
                    ThisCfg.m_RpTables[19].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[19].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[19].m_sRpMapName = "";



                    // Slot 20 is the only slot in this case with its note off, and it also turns
                    // the time off.
                    ThisCfg.m_RpTables[20].m_sRpTableName = "沉降观测成果表";
                    ThisCfg.m_RpTables[20].m_sRpViewUnitName = "监测单位:";
                    ThisCfg.m_RpTables[20].m_sRpTableLeftName = "观测者:";
                    ThisCfg.m_RpTables[20].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[20].m_sRpTableMiddleName = "计算者:";
                    ThisCfg.m_RpTables[20].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[20].m_sRpTableRightName = "检查者:";
                    ThisCfg.m_RpTables[20].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[20].m_bRpTime = false;
                    ThisCfg.m_RpTables[20].m_bRpNote = false;
                    break;
                case 14:
                    // Case 14 fills slots 0 to 2 whatever RpPtID is, although RpPtID still changes
                    // its units in the block above. Slot 0 keeps the loop's codes and unit label
                    // and only relabels the signatures.
                    ThisCfg.m_RpTables[0].m_sRpTableName = "建筑物变形监测倾斜观测成果表";
                    ThisCfg.m_RpTables[0].m_sRpTableLeftName = "测试:";
                    ThisCfg.m_RpTables[0].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[0].m_sRpTableMiddleName = "计算:";
                    ThisCfg.m_RpTables[0].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[0].m_sRpTableRightName = "复核:";
                    ThisCfg.m_RpTables[0].m_iAutoSignRight = (byte)0;

                    // Slot 1 hides the middle signature and reverses the left and right codes to 0
                    // and 1. Slot 2 keeps all three signatures at codes 1, 2, 0 with the time off.
                    // Both slots enable a map.
                    ThisCfg.m_RpTables[1].m_sRpTableName = "深层水平位移(测斜)观测记录表";
                    ThisCfg.m_RpTables[1].m_sRpViewUnitName = "观测单位：";
                    ThisCfg.m_RpTables[1].m_sRpTableLeftName = "项目技术负责人";
                    ThisCfg.m_RpTables[1].m_iAutoSignLeft = (byte)0;
                    ThisCfg.m_RpTables[1].m_bRpTableMiddle = false;
                    ThisCfg.m_RpTables[1].m_sRpTableRightName = "施测人";
                    ThisCfg.m_RpTables[1].m_iAutoSignRight = (byte)1;
                    ThisCfg.m_RpTables[1].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[1].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[1].m_sRpMapName = "";

                    ThisCfg.m_RpTables[2].m_sRpTableName = "深层水平位移监测日报表";
                    ThisCfg.m_RpTables[2].m_sRpViewUnitName = "监测单位:";
                    ThisCfg.m_RpTables[2].m_sRpTableLeftName = "观测者:";
                    ThisCfg.m_RpTables[2].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[2].m_sRpTableMiddleName = "计算者:";
                    ThisCfg.m_RpTables[2].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[2].m_sRpTableRightName = "校核者:";
                    ThisCfg.m_RpTables[2].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[2].m_bRpTime = false;
                    ThisCfg.m_RpTables[2].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[2].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[2].m_sRpMapName = "";
                    break;
                case 15:
                    // Case 15 fills slots 0 to 4 in the same pattern as the RpPtID 0 layout of
                    // case 11. Slot 0 has two signatures and a map, slot 1 has reversed codes and
                    // a map, slots 2 and 3 have the time off, and slot 4 has three signatures.
                    ThisCfg.m_RpTables[0].m_sRpTableName = "建筑物变形监测水位观测记录";
                    ThisCfg.m_RpTables[0].m_sRpViewUnitName = "观测单位:";
                    ThisCfg.m_RpTables[0].m_sRpTableLeftName = "观测人";
                    ThisCfg.m_RpTables[0].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[0].m_bRpTableMiddle = false;
                    ThisCfg.m_RpTables[0].m_sRpTableRightName = "技术负责人:";
                    ThisCfg.m_RpTables[0].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[0].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[0].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[0].m_sRpMapName = "";

                    ThisCfg.m_RpTables[1].m_sRpTableName = "水位观测记录表";
                    ThisCfg.m_RpTables[1].m_sRpViewUnitName = "观测单位名称:";
                    ThisCfg.m_RpTables[1].m_sRpTableLeftName = "项目技术负责人及审核人";
                    ThisCfg.m_RpTables[1].m_iAutoSignLeft = (byte)0;
                    ThisCfg.m_RpTables[1].m_bRpTableMiddle = false;
                    ThisCfg.m_RpTables[1].m_sRpTableRightName = "施测人";
                    ThisCfg.m_RpTables[1].m_iAutoSignRight = (byte)1;
                    ThisCfg.m_RpTables[1].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[1].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[1].m_sRpMapName = "";

                    ThisCfg.m_RpTables[2].m_sRpTableName = "地下水位监测日报表";
                    ThisCfg.m_RpTables[2].m_sRpViewUnitName = "监测单位:";
                    ThisCfg.m_RpTables[2].m_sRpTableLeftName = "观测者:";
                    ThisCfg.m_RpTables[2].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[2].m_sRpTableMiddleName = "计算者:";
                    ThisCfg.m_RpTables[2].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[2].m_sRpTableRightName = "校核者:";
                    ThisCfg.m_RpTables[2].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[2].m_bRpTime = false;

                    // Slot 3 repeats slot 2 and only adds a map.
                    ThisCfg.m_RpTables[3].m_sRpTableName = "地下水位监测日报表";
                    ThisCfg.m_RpTables[3].m_sRpViewUnitName = "监测单位:";
                    ThisCfg.m_RpTables[3].m_sRpTableLeftName = "观测者:";
                    ThisCfg.m_RpTables[3].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[3].m_sRpTableMiddleName = "计算者:";
                    ThisCfg.m_RpTables[3].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[3].m_sRpTableRightName = "校核者:";
                    ThisCfg.m_RpTables[3].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[3].m_bRpTime = false;
                    ThisCfg.m_RpTables[3].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[3].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[3].m_sRpMapName = "";

                    ThisCfg.m_RpTables[4].m_sRpTableName = "水位观测成果表";
                    ThisCfg.m_RpTables[4].m_sRpViewUnitName = "观测单位：";
                    ThisCfg.m_RpTables[4].m_sRpTableLeftName = "观测人";
                    ThisCfg.m_RpTables[4].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[4].m_sRpTableMiddleName = "审核：";
                    ThisCfg.m_RpTables[4].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[4].m_sRpTableRightName = "技术负责人：";
                    ThisCfg.m_RpTables[4].m_iAutoSignRight = (byte)0;
                    break;
                case 16:
                    // Case 16 also fills slots 0 to 4, but slots 1 and 2 are identical copies with
                    // reversed left and right codes and a map. Only slot 3 turns the time off.
                    ThisCfg.m_RpTables[0].m_sRpTableName = "建筑物变形监测裂缝观测";
                    ThisCfg.m_RpTables[0].m_sRpViewUnitName = "观测单位:";
                    ThisCfg.m_RpTables[0].m_sRpTableLeftName = "观测人";
                    ThisCfg.m_RpTables[0].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[0].m_bRpTableMiddle = false;
                    ThisCfg.m_RpTables[0].m_sRpTableRightName = "技术负责人:";
                    ThisCfg.m_RpTables[0].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[0].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[0].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[0].m_sRpMapName = "";

                    ThisCfg.m_RpTables[1].m_sRpTableName = "裂缝观测记录表";
                    ThisCfg.m_RpTables[1].m_sRpViewUnitName = "观测单位名称:";
                    ThisCfg.m_RpTables[1].m_sRpTableLeftName = "项目技术负责人及审核人";
                    ThisCfg.m_RpTables[1].m_iAutoSignLeft = (byte)0;
                    ThisCfg.m_RpTables[1].m_bRpTableMiddle = false;
                    ThisCfg.m_RpTables[1].m_sRpTableRightName = "施测人";
                    ThisCfg.m_RpTables[1].m_iAutoSignRight = (byte)1;
                    ThisCfg.m_RpTables[1].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[1].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[1].m_sRpMapName = "";

                    ThisCfg.m_RpTables[2].m_sRpTableName = "裂缝观测记录表";
                    ThisCfg.m_RpTables[2].m_sRpViewUnitName = "观测单位名称:";
                    ThisCfg.m_RpTables[2].m_sRpTableLeftName = "项目技术负责人及审核人";
                    ThisCfg.m_RpTables[2].m_iAutoSignLeft = (byte)0;
                    ThisCfg.m_RpTables[2].m_bRpTableMiddle = false;
                    ThisCfg.m_RpTables[2].m_sRpTableRightName = "施测人";
                    ThisCfg.m_RpTables[2].m_iAutoSignRight = (byte)1;
                    ThisCfg.m_RpTables[2].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[2].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[2].m_sRpMapName = "";

                    // Slot 3 keeps all three signatures at codes 1, 2, 0 and enables a map.
                    ThisCfg.m_RpTables[3].m_sRpTableName = "裂缝监测日报表";
                    ThisCfg.m_RpTables[3].m_sRpViewUnitName = "监测单位:";
                    ThisCfg.m_RpTables[3].m_sRpTableLeftName = "观测者:";
                    ThisCfg.m_RpTables[3].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[3].m_sRpTableMiddleName = "计算者:";
                    ThisCfg.m_RpTables[3].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[3].m_sRpTableRightName = "校核者:";
                    ThisCfg.m_RpTables[3].m_iAutoSignRight = (byte)0;
                    ThisCfg.m_RpTables[3].m_bRpTime = false;
                    ThisCfg.m_RpTables[3].m_bRpHaveMap = true;
                    ThisCfg.m_RpTables[3].m_bRpAddMap = false;
                    ThisCfg.m_RpTables[3].m_sRpMapName = "";

                    // Slot 4 ends the case with all three signatures visible at the loop's default
                    // codes and no map.
                    ThisCfg.m_RpTables[4].m_sRpTableName = "裂缝观测成果表";
                    ThisCfg.m_RpTables[4].m_sRpViewUnitName = "观测单位：";
                    ThisCfg.m_RpTables[4].m_sRpTableLeftName = "观测人";
                    ThisCfg.m_RpTables[4].m_iAutoSignLeft = (byte)1;
                    ThisCfg.m_RpTables[4].m_sRpTableMiddleName = "审核：";
                    ThisCfg.m_RpTables[4].m_iAutoSignMiddle = (byte)2;
                    ThisCfg.m_RpTables[4].m_sRpTableRightName = "技术负责人：";
                    ThisCfg.m_RpTables[4].m_iAutoSignRight = (byte)0;
                    break;
            }
        }
    }
}
