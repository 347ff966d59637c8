/*
 * Shows the plan and contour map settings in the table-driven dialog of TLineMapCfgFrom, using its
 * own three-page item table and the window letters P and Q. The constructor finds the curve-map
 * entry, takes its data as the edited copy and picks the letter from the map type. The base
 * dialog's Load then builds the controls from these rows, and its OK handler writes them back
 * before calling the SaveCfgData override here.
 */
namespace Settlement10x
{
    /// <summary>
    /// 平面图/等值线图绘图配置: the drawing-config dialog on a TCurveMapCfg entry (row iMapType,
    /// kind PointsID) of the project configuration. Rows P are read by every plan and contour map,
    /// rows Q only by the contour maps (map types 2 to 5).
    /// </summary>
    public class TCurveMapCfgForm : TLineMapCfgFrom
    {
        /// <summary>
        /// Choices for a start or end period that was not observed; the field stores the position
        /// in the list, so 5 selects 取5天内相邻者 and 0 selects 不取.
        /// </summary>
        const string NOCASE = "不取|取前一期|取后一期|优先取前一期|优先取后一期|取5天内相邻者|取2天内相邻者|取1天内相邻者";
        /// <summary>
        /// Rows use pages 0 to 2 only, to match the three titles set in the constructor. None of
        /// the base m_aLineItems rows carries P or Q, so none of them could show here.
        /// </summary>
        static readonly string[][] m_aCurveItems = {
            new string[] {"0", "m_iFromTime", "起始期次", "", "Q"},
            new string[] {"0", "m_bToTheEnd", "终止于最后一期", "", "Q"},
            new string[] {"0", "m_iToTime", "终止期次", "", "Q"},
            new string[] {"0", "m_iHIntVer", "等值距", "", "Q"},
            new string[] {"0", "m_iCurveSmoothing", "曲线光滑度(0-9)", "", "Q"},
            new string[] {"0", "m_bCurveOnlyInBuilding", "曲线仅绘于建筑物内", "", "Q"},
            new string[] {"0", "m_iNoStartCase", "起始期未观测时", NOCASE, "PQ"},
            new string[] {"0", "m_iNoStartDays", "起始期相邻天数", "", "PQ"},
            new string[] {"0", "m_iNoEndCase", "终止期未观测时", NOCASE, "PQ"},
            new string[] {"0", "m_iNoEndDays", "终止期相邻天数", "", "PQ"},
            new string[] {"0", "m_iHUnit", "变形单位", UNITS, "PQ"},
            new string[] {"0", "m_iHDot", "变形小数位数", "", "PQ"},
            new string[] {"0", "m_iSpeedUnit", "速度时间单位", SPEEDS, "PQ"},
            new string[] {"0", "m_iSpeedDot", "速度小数位数", "", "PQ"},
            new string[] {"1", "m_bDrawBuildingOutLine", "绘建筑物轮廓", "", "PQ"},
            new string[] {"1", "m_cBuildingOutLineColor", "建筑物轮廓颜色", "", "PQ"},
            new string[] {"1", "m_iBuildingOutLineWidth", "建筑物轮廓线宽", "", "PQ"},
            new string[] {"1", "m_bDrawBuildingName", "注记建筑物名称", "", "PQ"},
            new string[] {"1", "m_bDrawScaleInBuildingMap", "建筑物图中绘比例尺", "", "PQ"},
            new string[] {"1", "m_bPointsMark", "绘测点标志", "", "PQ"},
            new string[] {"1", "m_cPointsMarkColor", "测点标志颜色", "", "PQ"},
            new string[] {"1", "m_iPointsMarkSize", "测点标志尺寸", "", "PQ"},
            new string[] {"1", "m_bOutLine", "绘外框线", "", "PQ"},
            new string[] {"1", "m_iOutLineWidth", "外框线宽", "", "PQ"},
            new string[] {"1", "m_bYMark", "绘Y方向数量标记", "", "PQ"},
            new string[] {"1", "m_iYMarkLineWidth", "数量标记线宽", "", "PQ"},
            new string[] {"1", "m_bPositionOutOfBorder", "注记置于轮廓外", "", "PQ"},
            new string[] {"1", "m_bPointsName", "注记点名", "", "PQ"},
            new string[] {"1", "m_bPointsH", "注记变形量", "", "PQ"},
            new string[] {"1", "m_bPointsSpeed", "注记变形速度", "", "PQ"},
            new string[] {"1", "m_bTimesDate", "注记观测日期", "", "PQ"},
            new string[] {"1", "m_bTimesDays", "注记观测天数", "", "PQ"},
            new string[] {"1", "m_bMaxH", "注记最大变形量", "", "PQ"},
            new string[] {"1", "m_bMinH", "注记最小变形量", "", "PQ"},
            new string[] {"1", "m_bMaxSpeed", "注记最大变形速度", "", "PQ"},
            new string[] {"1", "m_bMinSpeed", "注记最小变形速度", "", "PQ"},
            new string[] {"1", "m_bFromToDateOfBuildings", "注记建筑物起止日期", "", "PQ"},
            new string[] {"2", "m_bMapName", "绘图名", "", "PQ"},
            new string[] {"2", "m_iMapNameType", "图名格式", "工程-建筑物-图名|[工程]-[建筑物]-图名|图名", "PQ"},
            new string[] {"2", "m_cMapName", "图名", "", "PQ"},
            new string[] {"2", "m_bMapScale", "注记比例尺", "", "PQ"},
            new string[] {"2", "m_cNameFontName", "图名字体", "FONT", "PQ"},
            new string[] {"2", "m_iNameFontSize", "图名字号", "", "PQ"},
            new string[] {"2", "m_cNoteFontName", "注记字体", "FONT", "PQ"},
            new string[] {"2", "m_iNoteFontSize", "注记字号", "", "PQ"},
        };

        /// <summary>
        /// The entry this dialog edits; the inherited m_pLineMapCfg stays unset, which is why
        /// SaveCfgData is overridden.
        /// </summary>
        private TCurveMapCfg m_pCurveMapCfg;

        /// <summary>
        /// The protected base constructor runs first and builds the tab control and buttons; m_pFun
        /// is already set by its field initializer.
        /// </summary>
        public TCurveMapCfgForm(int iMapType, int PointsID, Building pTCB, TSTProject pProject)
        {
            m_pCurveMapCfg = m_pFun.GetCurveMapCfg(pProject.Cfg, PointsID, iMapType);
            m_iMapType = iMapType;
            // Every field named in column 1 of the rows must exist on this data's type, because
            // Load and OK look each one up by name.
            m_oCfgData = m_pCurveMapCfg.ThisCfg;
            // Map types 2 and up get Q and see every row; types 0 and 1 get P and lose the six
            // Q-only rows of page 0, such as the time range and the contour interval.
            m_sWindow = iMapType >= 2 ? "Q" : "P";
            m_sPages = new string[] { "时间与单位", "标志与注记", "字体与图名" };
            AddItems(m_aCurveItems);
        }

        protected override void SaveCfgData()
        {
            // Unboxes the edited copy, with OK's changes in it, back onto the curve-map entry.
            m_pCurveMapCfg.ThisCfg = (TCurveMapCfgData)m_oCfgData;
        }
    }
}
