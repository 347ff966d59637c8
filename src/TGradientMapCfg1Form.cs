namespace Settlement10x
{
    /// <summary>
    /// 展开图绘图配置: edits the unfolded-graph entry (map type 7) of the kind PointsID in the
    /// project configuration, the one the ZhanKai1 windows draw with.
    /// </summary>
    public class TGradientMapCfg1Form : TLineMapCfgFrom
    {
        public TGradientMapCfg1Form(SysConfig pSysconfig, int PointsID) : this(pSysconfig, PointsID, 7)
        {
        }

        protected TGradientMapCfg1Form(SysConfig pSysconfig, int PointsID, int iMapType)
            : base(new TFunctions().GetALineMapCfg(pSysconfig, PointsID, iMapType), iMapType)
        {
            if (PointsID == 11) AddItems(m_aPointTypeItems);
            SetItem("m_iMapNameType", 3, "工程-对象-图名|[工程]-[对象]-图名|对象-图名|[对象]-图名|图名|[图名]");
        }
    }
}
