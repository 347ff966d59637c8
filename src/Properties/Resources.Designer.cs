namespace Settlement10x.Properties
{
    /// <summary>
    /// 强类型资源类: 主菜单和工具栏的新建、打开、保存图标 (Properties\Resources.resx)。
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Settlement10x.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap _new
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("_new"))); }
        }

        internal static System.Drawing.Bitmap open
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("open"))); }
        }

        internal static System.Drawing.Bitmap save
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("save"))); }
        }
    }
}
