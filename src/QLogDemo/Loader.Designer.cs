namespace QLogDemo
{
    partial class Loader
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pbLoader = new System.Windows.Forms.ProgressBar();
            this.lblLoader = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbLoader
            // 
            this.pbLoader.Location = new System.Drawing.Point(13, 13);
            this.pbLoader.Name = "pbLoader";
            this.pbLoader.Size = new System.Drawing.Size(275, 30);
            this.pbLoader.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbLoader.TabIndex = 0;
            // 
            // lblLoader
            // 
            this.lblLoader.AutoSize = true;
            this.lblLoader.Location = new System.Drawing.Point(13, 50);
            this.lblLoader.Name = "lblLoader";
            this.lblLoader.Size = new System.Drawing.Size(35, 13);
            this.lblLoader.TabIndex = 1;
            this.lblLoader.Text = "label1";
            // 
            // Loader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 75);
            this.Controls.Add(this.lblLoader);
            this.Controls.Add(this.pbLoader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Loader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Loader";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar pbLoader;
        private System.Windows.Forms.Label lblLoader;
    }
}
