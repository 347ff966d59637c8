using System;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// 选择建筑物: the buildings (and settlement layers) of a contour map. The owner fills
    /// checkedListBox1 with it disabled, and polls bChanged to reload after the user checks or
    /// unchecks an item.
    /// </summary>
    public partial class BuildingCheckListForm : Form
    {
        public bool bChanged = false;

        public BuildingCheckListForm()
        {
            InitializeComponent();
        }

        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Checks set while the owner fills the list are not the user's choice.
            if (checkedListBox1.Enabled)
                bChanged = true;
        }

        private void BuildingCheckListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The owner shows this same form again and disposes it when it closes itself, so
            // closing by the user only minimises and hides it (which also stops the owner's polling).
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            WindowState = FormWindowState.Minimized;
            Hide();
        }
    }
}
