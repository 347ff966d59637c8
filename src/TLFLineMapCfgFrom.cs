namespace Settlement10x
{
    /// <summary>
    /// 裂缝曲线图的绘图配置: its windows draw with the same items as the settlement ones.
    /// </summary>
    public class TLFLineMapCfgFrom : TLineMapCfgFrom
    {
        public TLFLineMapCfgFrom(TLineMapCfg pLineMapCfg, int iMapType) : base(pLineMapCfg, iMapType)
        {
        }
    }
}
