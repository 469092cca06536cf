/*
 * Runs the tag's two windows from one small fixed-size form. Both windows get the same RTSensor,
 * so they share its session copy of the tag's registers.
 */
using System;
using System.Windows.Forms;

namespace QLogDemo
{
    /// <summary>
    /// Opens the configuration form and the histogram window on one tag. Each window disables
    /// its button while it is open.
    /// </summary>
    public class MainForm : Form
    {
        private RTSensor TheSSTS;

        public MainForm(RTSensor ssts)
        {
            InitializeComponent();
            TheSSTS = ssts;
        }

        private void btnConfiguration_Click(object sender, EventArgs e)
        {
            Configuration_Form confForm = new Configuration_Form(TheSSTS, true);
            // The button is handed over before it is disabled. The configuration form can then
            // enable it again when it closes, as the button test checks.
            confForm.GiveButtonControl(btnConfiguration);
            btnConfiguration.Enabled = false;
            confForm.Show();
        }

        private void btnHistograms_Click(object sender, EventArgs e)
        {
            // HistogramsBin takes its button in the constructor and disables it itself.
            new HistogramsBin(TheSSTS, btnHistograms).Show();
        }

        private void InitializeComponent()
        {
            this.btnConfiguration = new System.Windows.Forms.Button();
            this.btnHistograms = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnConfiguration
            // 
            this.btnConfiguration.Location = new System.Drawing.Point(12, 12);
            this.btnConfiguration.Name = "btnConfiguration";
            this.btnConfiguration.Size = new System.Drawing.Size(120, 30);
            this.btnConfiguration.TabIndex = 0;
            this.btnConfiguration.Text = "Configuration";
            this.btnConfiguration.Click += new System.EventHandler(this.btnConfiguration_Click);
            // 
            // btnHistograms
            // 
            this.btnHistograms.Location = new System.Drawing.Point(144, 12);
            this.btnHistograms.Name = "btnHistograms";
            this.btnHistograms.Size = new System.Drawing.Size(120, 30);
            this.btnHistograms.TabIndex = 1;
            this.btnHistograms.Text = "Histograms";
            this.btnHistograms.Click += new System.EventHandler(this.btnHistograms_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(276, 54);
            this.Controls.Add(this.btnConfiguration);
            this.Controls.Add(this.btnHistograms);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "RT0012 Tag";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnConfiguration;
        private System.Windows.Forms.Button btnHistograms;
    }
}
