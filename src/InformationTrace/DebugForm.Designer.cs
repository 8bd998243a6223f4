using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace InformationTrace
{
    partial class DebugForm
    {
        /// <summary>
        /// 필요한 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Label_DebugInfo = new System.Windows.Forms.Label();
            this.m_TextBox_DebugInfo = new System.Windows.Forms.TextBox();
            this.m_GroupBox_TraceDebug = new System.Windows.Forms.GroupBox();
            this.m_RadioButton_StopTracing = new System.Windows.Forms.RadioButton();
            this.m_RadioButton_Tracing = new System.Windows.Forms.RadioButton();
            this.m_Button_CleanUp = new System.Windows.Forms.Button();
            this.m_GroupBox_TraceDebug.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_Label_DebugInfo
            // 
            this.m_Label_DebugInfo.AutoSize = true;
            this.m_Label_DebugInfo.Location = new System.Drawing.Point(12, 9);
            this.m_Label_DebugInfo.Name = "m_Label_DebugInfo";
            this.m_Label_DebugInfo.Size = new System.Drawing.Size(59, 12);
            this.m_Label_DebugInfo.TabIndex = 0;
            this.m_Label_DebugInfo.Text = "Debug Info";
            // 
            // m_TextBox_DebugInfo
            // 
            this.m_TextBox_DebugInfo.Location = new System.Drawing.Point(14, 24);
            this.m_TextBox_DebugInfo.Multiline = true;
            this.m_TextBox_DebugInfo.Name = "m_TextBox_DebugInfo";
            this.m_TextBox_DebugInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_TextBox_DebugInfo.Size = new System.Drawing.Size(430, 358);
            this.m_TextBox_DebugInfo.TabIndex = 1;
            // 
            // m_GroupBox_TraceDebug
            // 
            this.m_GroupBox_TraceDebug.Controls.Add(this.m_RadioButton_StopTracing);
            this.m_GroupBox_TraceDebug.Controls.Add(this.m_RadioButton_Tracing);
            this.m_GroupBox_TraceDebug.Location = new System.Drawing.Point(14, 388);
            this.m_GroupBox_TraceDebug.Name = "m_GroupBox_TraceDebug";
            this.m_GroupBox_TraceDebug.Size = new System.Drawing.Size(175, 48);
            this.m_GroupBox_TraceDebug.TabIndex = 2;
            this.m_GroupBox_TraceDebug.TabStop = false;
            this.m_GroupBox_TraceDebug.Text = "Trace Settings";
            // 
            // m_RadioButton_StopTracing
            // 
            this.m_RadioButton_StopTracing.AutoSize = true;
            this.m_RadioButton_StopTracing.Location = new System.Drawing.Point(86, 21);
            this.m_RadioButton_StopTracing.Name = "m_RadioButton_StopTracing";
            this.m_RadioButton_StopTracing.Size = new System.Drawing.Size(83, 16);
            this.m_RadioButton_StopTracing.TabIndex = 1;
            this.m_RadioButton_StopTracing.Text = "Stop Tracing";
            this.m_RadioButton_StopTracing.UseVisualStyleBackColor = true;
            this.m_RadioButton_StopTracing.CheckedChanged += new System.EventHandler(this.m_RadioButton_StopTracing_CheckedChanged);
            // 
            // m_RadioButton_Tracing
            // 
            this.m_RadioButton_Tracing.AutoSize = true;
            this.m_RadioButton_Tracing.Checked = true;
            this.m_RadioButton_Tracing.Location = new System.Drawing.Point(6, 21);
            this.m_RadioButton_Tracing.Name = "m_RadioButton_Tracing";
            this.m_RadioButton_Tracing.Size = new System.Drawing.Size(59, 16);
            this.m_RadioButton_Tracing.TabIndex = 0;
            this.m_RadioButton_Tracing.TabStop = true;
            this.m_RadioButton_Tracing.Text = "Tracing";
            this.m_RadioButton_Tracing.UseVisualStyleBackColor = true;
            this.m_RadioButton_Tracing.CheckedChanged += new System.EventHandler(this.m_RadioButton_Tracing_CheckedChanged);
            // 
            // m_Button_CleanUp
            // 
            this.m_Button_CleanUp.Location = new System.Drawing.Point(209, 395);
            this.m_Button_CleanUp.Name = "m_Button_CleanUp";
            this.m_Button_CleanUp.Size = new System.Drawing.Size(235, 41);
            this.m_Button_CleanUp.TabIndex = 3;
            this.m_Button_CleanUp.Text = "Clean Up Debug Info";
            this.m_Button_CleanUp.UseVisualStyleBackColor = true;
            this.m_Button_CleanUp.Click += new System.EventHandler(this.m_Button_CleanUp_Click);
            // 
            // DebugForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 448);
            this.Controls.Add(this.m_Button_CleanUp);
            this.Controls.Add(this.m_GroupBox_TraceDebug);
            this.Controls.Add(this.m_TextBox_DebugInfo);
            this.Controls.Add(this.m_Label_DebugInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DebugForm";
            this.Text = "Debug Information Trace";
            this.m_GroupBox_TraceDebug.ResumeLayout(false);
            this.m_GroupBox_TraceDebug.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        public System.Windows.Forms.TextBox m_TextBox_DebugInfo;

        delegate void SetTextCallback(string text);
        private Label m_Label_DebugInfo;
        private GroupBox m_GroupBox_TraceDebug;
        private RadioButton m_RadioButton_StopTracing;
        private RadioButton m_RadioButton_Tracing;
        private Button m_Button_CleanUp;
        public bool isTracing = true;
    }
}
