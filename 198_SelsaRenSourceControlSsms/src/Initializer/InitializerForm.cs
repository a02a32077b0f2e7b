/*
 * A fixed dialog without a control box that shows a caption and a progress bar. A WinForms timer
 * advances the bar in steps of ten and wraps it back to zero, as a busy indicator. The timer
 * starts on Load and stops on FormClosing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.Initializer
{
    // InitializerForm
    public class InitializerForm : System.Windows.Forms.Form
    {
        #region Constructor

        public InitializerForm(string text)
        {
            InitializeComponent();
            // Replaces the designer's placeholder label text with the caller's text.
            m_lblInit.Text = text;
            m_prgInit.Minimum = 0;
            m_prgInit.Maximum = 100;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label m_lblInit;
        private System.Windows.Forms.ProgressBar m_prgInit;
        /// <summary>
        /// No Interval is set, so the timer ticks at the WinForms default, and each tick advances
        /// the bar.
        /// </summary>
        private System.Windows.Forms.Timer m_timer;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_lblInit = new System.Windows.Forms.Label();
            this.m_prgInit = new System.Windows.Forms.ProgressBar();
            this.m_timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // m_lblInit
            // 
            this.m_lblInit.AutoSize = true;
            this.m_lblInit.Location = new System.Drawing.Point(12, 16);
            this.m_lblInit.Name = "m_lblInit";
            this.m_lblInit.Size = new System.Drawing.Size(73, 13);
            this.m_lblInit.TabIndex = 1;
            this.m_lblInit.Text = "Initializing …";
            // 
            // m_prgInit
            // 
            this.m_prgInit.Location = new System.Drawing.Point(12, 35);
            this.m_prgInit.Name = "m_prgInit";
            this.m_prgInit.Size = new System.Drawing.Size(288, 12);
            this.m_prgInit.TabIndex = 2;
            // 
            // m_timer
            // 
            this.m_timer.Enabled = true;
            this.m_timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // InitializerForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(312, 72);
            this.ControlBox = false;
            this.Controls.Add(this.m_prgInit);
            this.Controls.Add(this.m_lblInit);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InitializerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InitializationForm_FormClosing);
            this.Load += new System.EventHandler(this.InitializationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void IncrementProgress()
        {
            if (null != m_prgInit)
            {
                // Cycles 0, 10, ... 100, then back to 0 on the next tick. Steps of ten land
                // exactly on Maximum 100, so the += never leaves the bar's range.
                if (m_prgInit.Value >= m_prgInit.Maximum)
                {
                    m_prgInit.Value = m_prgInit.Minimum;
                }
                else
                {
                    m_prgInit.Value += 10;
                }
            }
        }

        #endregion

        #region Event Handlers

        private void InitializationForm_Load(object sender, EventArgs e)
        {
            m_timer?.Start();
        }

        private void InitializationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the timer so no tick touches the bar while the form closes.
            m_timer?.Stop();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            IncrementProgress();
        }

        #endregion
    }
}
