namespace Settlement10x
{
    // 展开图(2) of each kind (MainForm.Open_ZKT_2): ZBWY_DisForm, the displacement chart whose
    // handlers still carry SPWY_DisForm's names, drawing the kind that the BuildingID gives.

    /// <summary>水平位移展开图(2) of distance points (coordinate points open ZBWY_DisForm itself).</summary>
    public class SPWY_DisForm : ZBWY_DisForm
    {
        public SPWY_DisForm(TCommonMessage comg, string name) : base(comg, name, 11) { }
    }

    /// <summary>支撑轴力展开图(2).</summary>
    public class ZCZL_DisForm : ZBWY_DisForm
    {
        public ZCZL_DisForm(TCommonMessage comg, string name) : base(comg, name, 12) { }
    }

    /// <summary>沉降展开图(2).</summary>
    public class ST_DisForm : ZBWY_DisForm
    {
        public ST_DisForm(TCommonMessage comg, string name) : base(comg, name, 13) { }
    }

    /// <summary>深层位移展开图(2).</summary>
    public class SCWY_DisForm : ZBWY_DisForm
    {
        public SCWY_DisForm(TCommonMessage comg, string name) : base(comg, name, 14) { }
    }

    /// <summary>水位变化展开图(2).</summary>
    public class SW_DisForm : ZBWY_DisForm
    {
        public SW_DisForm(TCommonMessage comg, string name) : base(comg, name, 15) { }
    }

    /// <summary>裂缝变化展开图(2).</summary>
    public class LF_DisForm : ZBWY_DisForm
    {
        public LF_DisForm(TCommonMessage comg, string name) : base(comg, name, 16) { }
    }
}
