namespace Settlement10x
{
    /// <summary>
    /// 支撑轴力曲线图的绘图配置: its windows draw with the same items as the settlement ones.
    /// </summary>
    public class TZCZLLineMapCfgFrom : TLineMapCfgFrom
    {
        public TZCZLLineMapCfgFrom(TLineMapCfg pLineMapCfg, int iMapType) : base(pLineMapCfg, iMapType)
        {
        }
    }
}
