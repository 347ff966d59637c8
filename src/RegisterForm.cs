/*
 * One dialog serves two modes, fixed when it is built: entering a registration code, or editing
 * the user name kept on the Dog.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    public enum iRegisterMode
    {
        InputDogSN,         //输入注册码
        InputUserName       //输入用户名(单位名称)
    }

    /// <summary>
    /// 注册或输入用户名: label2 显示加密锁的产品序列号; 注册码交给 Dog.Regist, 用户名写入加密锁第0区。
    /// 加密锁打不开时 Dog 什么也不写。
    /// </summary>
    public partial class RegisterForm : Form
    {
        private Dog m_STDog;
        private iRegisterMode m_iRegisterMode;

        public RegisterForm(Dog STDog, iRegisterMode iMode)
        {
            InitializeComponent();
            m_STDog = STDog;
            m_iRegisterMode = iMode;
            label2.Text = m_STDog.GetProductSerialNumber().ToString();
            if (iMode == iRegisterMode.InputUserName)
            {
                Text = "用户名";
                label3.Text = "用户名:";
                // Only user-name mode pre-fills the box, with the string RWDog returns for area 0.
                textBox1.Text = m_STDog.RWDog("", 0);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The mode stored in the constructor picks the action, and only the user name is
            // trimmed.
            if (m_iRegisterMode == iRegisterMode.InputDogSN)
                m_STDog.Regist(textBox1.Text);
            else
                m_STDog.RWDog(textBox1.Text.Trim(), 0);
            DialogResult = DialogResult.OK;
        }
    }
}
