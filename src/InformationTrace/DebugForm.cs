/*
 * Shows traced text in its own window. SetText appends to the multiline box and hands the call to
 * the form's UI thread when another thread calls it. The two radio buttons set the public
 * isTracing flag, which callers read before appending, and the button empties the box.
 */
using System;
using System.Windows.Forms;

namespace InformationTrace
{
    public partial class DebugForm : Form
    {
        public DebugForm()
        {
            InitializeComponent();
        }

        private void m_Button_CleanUp_Click(object sender, EventArgs e)
        {
            m_TextBox_DebugInfo.Text = "";
        }

        private void m_RadioButton_Tracing_CheckedChanged(object sender, EventArgs e)
        {
            // Switching buttons raises CheckedChanged on both of them, once for the one losing its
            // check, so each handler acts only when its own button is now checked.
            if (this.m_RadioButton_Tracing.Checked) isTracing = true;
        }

        private void m_RadioButton_StopTracing_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_RadioButton_StopTracing.Checked) isTracing = false;
        }

        public void SetText(string text)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            if (this.m_TextBox_DebugInfo.InvokeRequired)
            {
                // Invoke waits until SetText runs again on the UI thread, where InvokeRequired is
                // false and the text is appended.
                SetTextCallback d = new SetTextCallback(SetText);
                // 메인 스레드에서 해야할 작업.
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.m_TextBox_DebugInfo.Text += text;
            }
        }
    }
}
