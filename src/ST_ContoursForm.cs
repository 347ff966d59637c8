namespace Settlement10x
{
    /// <summary>
    /// 等沉降曲线图 (map type 2) and 等沉降速度曲线图 (type 3) of the current building: the
    /// project-area contour window, whose building list then holds only the current building or
    /// settlement layer.
    /// </summary>
    public class ST_ContoursForm : ST_AreoContoursForm
    {
        public ST_ContoursForm(TCommonMessage comg, string name, int iMapType)
            : base(comg, name, iMapType)
        {
        }
    }
}
