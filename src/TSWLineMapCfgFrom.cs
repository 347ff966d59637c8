namespace Settlement10x
{
    /// <summary>
    /// 水位曲线图的绘图配置: its windows draw with the same items as the settlement ones.
    /// </summary>
    public class TSWLineMapCfgFrom : TLineMapCfgFrom
    {
        public TSWLineMapCfgFrom(TLineMapCfg pLineMapCfg, int iMapType) : base(pLineMapCfg, iMapType)
        {
        }
    }
}
