namespace Settlement10x
{
	public partial class ReportTablesForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">managed 리소스를 삭제해야 하면 <c>true</c>이고, 그렇지 않으면 <c>false</c>입니다.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.CheckBox ChBoxTabTime;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox ChBoxAddP;
		private System.Windows.Forms.TextBox TableName;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox checkBoxAddBP;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.TextBox textBoxUnit;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox CmBoxUnit;
		private System.Windows.Forms.CheckBox ChBoxTabUnit;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.ComboBox comboBoxPage;
		private System.Windows.Forms.TextBox textBoxPage;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.CheckBox checkBoxPages;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.TextBox textBoxRight;
		private System.Windows.Forms.TextBox textBoxMiddle;
		private System.Windows.Forms.TextBox textBoxLeft;
		private System.Windows.Forms.CheckBox ChBoxRight;
		private System.Windows.Forms.CheckBox ChBoxMiddle;
		private System.Windows.Forms.CheckBox ChBoxLeft;
		private System.Windows.Forms.ComboBox CmBoxTabS;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label LabeTimes;
		private System.Windows.Forms.Label label201;
		private System.Data.DataTable ST_Tab_1;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataTable dataTable2;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ComboBox comboBoxRight;
		private System.Windows.Forms.CheckBox checkBoxRight;
		private System.Windows.Forms.ComboBox comboBoxMiddle;
		private System.Windows.Forms.CheckBox checkBoxMiddle;
		private System.Windows.Forms.ComboBox comboBoxLeft;
		private System.Windows.Forms.CheckBox checkBoxLeft;
		private System.Windows.Forms.CheckBox checkBoxAllErrors;
		private System.Windows.Forms.ComboBox comboBoxDataType;
		private System.Windows.Forms.CheckBox bRpNote;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.TextBox textBoxMapName;
		private System.Windows.Forms.CheckBox checkBoxAddMap;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Label label11;
		public System.Windows.Forms.ComboBox CmBoxSS;
		public System.Windows.Forms.ComboBox comboBoxTableType;
		public System.Data.DataSet RP_dataSet;
		public System.Windows.Forms.CheckBox ChBoxAddBName;
		public System.Windows.Forms.CheckBox checkBoxAllPoint;
		public System.Windows.Forms.ComboBox CmBoxTabE;

		private TCommonMessage m_CoMsg;
		private SysConfig m_cfg;
		private TSettlementData m_cSTPjsData;
		private System.Windows.Forms.TreeNode m_RpCurrentProjectNode;
		private System.Windows.Forms.TreeNode m_RpCurrentBuildingNode;
		private System.Windows.Forms.TreeNode m_RpCurrentBuildingLayerNode;
		private System.Windows.Forms.TreeNode m_RpCurrentPointNode;
		private string m_CurrentPBLName;
		private string m_cSpeedUnit;
		private string m_cTitlUnit;
		public TTimesDate m_pTimesSStartTD;
		public TTimesDate m_pTimesFromTD;
		public TTimesDate m_pTimesToTD;
		public TTimesDate m_pLastTimesData;
		private float m_PicLeft;
		private float m_PicTop;
		private float m_PicWidth;
		private float m_PicHeight;
		private float m_fMapDpiX;
		private float m_fMapDpiY;
		private int m_iTotalPages;
	}
}
