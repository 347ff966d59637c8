namespace Settlement10x
{
    /// <summary>
    /// 深层位移曲线图的绘图配置: shows the items SCWY_LineMapForm draws with, whatever its map type.
    /// </summary>
    public class TSCWYLineMapCfgFrom : TLineMapCfgFrom
    {
        public TSCWYLineMapCfgFrom(TLineMapCfg pLineMapCfg, int iMapType) : base(pLineMapCfg, iMapType)
        {
            m_sWindow = "C";
            AddItems(new string[][] { new string[] { "0", "m_bOnlyForSelected", "仅与选择范围一致", "", "C" } });
        }
    }
}
