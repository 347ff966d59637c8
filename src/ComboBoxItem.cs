namespace Settlement10x
{
    //列表框中显示名称并带有数据的项
    public class ComboBoxItem
    {
        public string Name;
        public object Value;

        public ComboBoxItem(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class CheckedListBoxItem
    {
        public string Name;
        public Building Value;

        public CheckedListBoxItem(string name, Building value)
        {
            Name = name;
            Value = value;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    //字符串链表
    public class StringLinks
    {
        public string Name;
        public StringLinks Next;

        public StringLinks()
        {
            Name = "";
            Next = null;
        }
    }

    //报表表头
    public class TabHeaderStrings
    {
        public TabStrings Strs;

        public TabHeaderStrings()
        {
        }
    }
}
