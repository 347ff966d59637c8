using System;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// 设定图幅尺寸和比例尺. The graph window puts its current scales into the shared
    /// TCommonMessage after creating this dialog, so they are read in Load. On OK the new scales
    /// (fMapScale, fHScale, fTScale) and sheet size in pixels (iMapWidth, iMapHeight) are written
    /// back to it; a contour map (iMapType 12 and up) gets its scale in m_pTempMap.fMapScale.
    /// Scales are shown as 1:N with the same formulas the windows use for their notes.
    /// </summary>
    public partial class TAdjustMapSizeForm : Form
    {
        public TLineMapCfg m_pLineMapCfg = null;
        public TMapOfBuilding m_pTempMap = null;

        private TFunctions m_pFun = new TFunctions();
        private TCommonMessage m_pCommonMessage;
        private int m_iMapType;
        private double m_fDpiX, m_fDpiY;
        private bool m_bTScale;
        private double[] m_fValue = new double[5];     // 宽, 高 (mm); 1:N of D, H and T

        public TAdjustMapSizeForm(string cMapName, string cItemName, int iMapType, TMapOfBuilding pTempMap,
            TCommonMessage pCommonMessage, double fDpiX, double fDpiY)
        {
            InitializeComponent();
            m_iMapType = iMapType;
            m_pTempMap = pTempMap;
            m_pCommonMessage = pCommonMessage;
            m_fDpiX = fDpiX;
            m_fDpiY = fDpiY;
            this.Text = "设定图幅尺寸和比例尺:" + cMapName;
            label4.Text = cItemName + "比例 1:";
            if (m_iMapType < 7) label3.Text = "时间比例 1:";
        }

        public TAdjustMapSizeForm(string cMapName, string cItemName, int iMapType, TMapOfBuilding pTempMap,
            TCommonMessage pCommonMessage, float fDpiX, float fDpiY)
            : this(cMapName, cItemName, iMapType, pTempMap, pCommonMessage, (double)fDpiX, (double)fDpiY)
        {
        }

        // 1:N of the horizontal axis: days (with the date-note factor) on line maps, metres elsewhere.
        private double DScaleToN(double fScale)
        {
            if (m_iMapType < 7)
                return m_fDpiX / 25.4 / fScale / m_pFun.GetMapNoteDateInteverCof(m_pLineMapCfg.ThisCfg.m_iMapNoteDateType);
            return 1000 * m_fDpiX / 25.4 / fScale;
        }

        private void TAdjustMapSizeForm_Load(object sender, EventArgs e)
        {
            int iWidth, iHeight;
            double fScale;
            if (m_iMapType >= 12)
            {
                fScale = m_pTempMap.fMapScale;
                iWidth = (int)((m_pTempMap.fMaxMapX - m_pTempMap.fMinMapX) * fScale + m_pTempMap.fMinMapBorderX + m_pTempMap.fMaxMapBorderX);
                iHeight = (int)((m_pTempMap.fMaxMapY - m_pTempMap.fMinMapY) * fScale + m_pTempMap.fMinMapBorderY + m_pTempMap.fMaxMapBorderY);
                label4.Visible = textBox4.Visible = false;
            }
            else
            {
                fScale = m_pCommonMessage.fMapScale;
                iWidth = m_pCommonMessage.iMapWidth;
                iHeight = m_pCommonMessage.iMapHeight;
                textBox4.Text = (m_fDpiY / 25.4 * m_pCommonMessage.fScaleParameterH / m_pCommonMessage.fHScale).ToString("g6");
            }
            // The loads band has its own scale only on line maps that draw it.
            m_bTScale = m_iMapType < 7 && m_pCommonMessage.bLoadsLine;
            label5.Visible = textBox5.Visible = m_bTScale;
            if (m_bTScale)
                textBox5.Text = (m_fDpiY / 25.4 * m_pCommonMessage.fScaleParameterT / m_pCommonMessage.fTScale).ToString("g6");
            textBox1.Text = ((int)(iWidth * 25.4 / m_fDpiX + 0.5)).ToString();
            textBox2.Text = ((int)(iHeight * 25.4 / m_fDpiY + 0.5)).ToString();
            textBox3.Text = DScaleToN(fScale).ToString("g6");
            radioButton1_CheckedChanged(null, null);
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            groupBox1.Enabled = radioButton1.Checked;
            groupBox2.Enabled = !radioButton1.Checked;
        }

        private bool GetValue(TextBox t, bool bUsed, out double v)
        {
            v = 1;
            if (!bUsed) return true;
            if (double.TryParse(t.Text, out v) && v > 0) return true;
            MessageBox.Show("请输入大于零的数值.", this.Text);
            t.Focus();
            return false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                if (!GetValue(textBox1, true, out m_fValue[0]) || !GetValue(textBox2, true, out m_fValue[1])) return;
            }
            else if (!GetValue(textBox3, true, out m_fValue[2]) || !GetValue(textBox4, m_iMapType < 12, out m_fValue[3])
                || !GetValue(textBox5, m_bTScale, out m_fValue[4])) return;
            this.DialogResult = DialogResult.OK;
        }

        // The new scales and size are written once the dialog has closed: on closing, Mono enables
        // the graph window again and repaints it at once, and that paint puts the window's old
        // scales back into the shared message.
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (this.DialogResult != DialogResult.OK) return;
            if (radioButton1.Checked)
            {
                double fW = m_fValue[0], fH = m_fValue[1];
                if (m_iMapType >= 12)
                    m_pTempMap.fMapScale = ScaleFromSize(fW * m_fDpiX / 25.4, fH * m_fDpiY / 25.4);
                else
                {
                    // 大小设置 -> 比例设置, as the windows do from the configured sheet size.
                    m_pCommonMessage.iMapWidth = (int)(m_fDpiX * fW / 25.4);
                    m_pCommonMessage.iMapHeight = (int)(m_fDpiY * fH / 25.4);
                    if (m_iMapType == 8)
                        m_pFun.FromSizeSetScale(m_pCommonMessage, m_pCommonMessage.fMaxMapWidth < m_pCommonMessage.fMaxMapHeight ? 0 : 1);
                    else
                    {
                        m_pFun.FromSizeSetScale(m_pCommonMessage, 0);
                        m_pFun.FromSizeSetScale(m_pCommonMessage, 1);
                    }
                }
            }
            else
            {
                // 比例设置 -> 大小设置: the inverse of the 1:N formulas shown.
                double fD = DScaleToN(1) / m_fValue[2];
                if (m_iMapType >= 12)
                    m_pTempMap.fMapScale = fD;
                else
                {
                    m_pCommonMessage.fMapScale = fD;
                    m_pCommonMessage.fHScale = m_fDpiY / 25.4 * m_pCommonMessage.fScaleParameterH / m_fValue[3];
                    if (m_bTScale)
                        m_pCommonMessage.fTScale = m_fDpiY / 25.4 * m_pCommonMessage.fScaleParameterT / m_fValue[4];
                    m_pFun.FromScaleSetSize(m_pCommonMessage);
                }
            }
        }

        // The largest contour-map scale whose drawing and borders fit the sheet, as
        // GetScaleToDrawBuildings fits the window.
        private double ScaleFromSize(double fWidth, double fHeight)
        {
            double dX = 1e10, dY = 1e10, d;
            if (m_pTempMap.fMaxMapX - m_pTempMap.fMinMapX > 0.0001)
                dX = (fWidth - m_pTempMap.fMinMapBorderX - m_pTempMap.fMaxMapBorderX) / (m_pTempMap.fMaxMapX - m_pTempMap.fMinMapX);
            if (m_pTempMap.fMaxMapY - m_pTempMap.fMinMapY > 0.0001)
                dY = (fHeight - m_pTempMap.fMinMapBorderY - m_pTempMap.fMaxMapBorderY) / (m_pTempMap.fMaxMapY - m_pTempMap.fMinMapY);
            d = Math.Min(dX, dY);
            if (d > 1e9) d = m_pTempMap.fMapScale;
            if (d < 0.001) d = 0.001;
            return d;
        }
    }
}
