namespace Settlement10x
{
    /// <summary>
    /// 水平位移曲线图的绘图配置: adds the choice of displacement (XY, X or Y) that its windows draw.
    /// </summary>
    public class TSPWYLineMapCfgFrom : TLineMapCfgFrom
    {
        public TSPWYLineMapCfgFrom(TLineMapCfg pLineMapCfg, int iMapType) : base(pLineMapCfg, iMapType)
        {
            AddItems(m_aPointTypeItems);
        }
    }
}
