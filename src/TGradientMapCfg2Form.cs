namespace Settlement10x
{
    /// <summary>
    /// 位移截面图绘图配置: the same dialog on the section-graph entry (map type 8) that the ZBWY
    /// windows draw with.
    /// </summary>
    public class TGradientMapCfg2Form : TGradientMapCfg1Form
    {
        public TGradientMapCfg2Form(SysConfig pSysconfig, int PointsID) : base(pSysconfig, PointsID, 8)
        {
        }
    }
}
