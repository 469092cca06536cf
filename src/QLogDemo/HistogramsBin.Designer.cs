namespace QLogDemo
{
    partial class HistogramsBin
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistogramsBin));
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.zedGraphControl2 = new ZedGraph.ZedGraphControl();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(513, 603);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(79, 28);
            this.button2.TabIndex = 5;
            this.button2.Text = "Dump";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(293, 603);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 28);
            this.button1.TabIndex = 6;
            this.button1.Text = "Refresh";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // zedGraphControl2
            // 
            this.zedGraphControl2.AutoScroll = true;
            this.zedGraphControl2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("zedGraphControl2.BackgroundImage")));
            this.zedGraphControl2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.zedGraphControl2.EditButtons = System.Windows.Forms.MouseButtons.Left;
            this.zedGraphControl2.EditModifierKeys = System.Windows.Forms.Keys.Alt;
            this.zedGraphControl2.IsAutoScrollRange = false;
            this.zedGraphControl2.IsEnableHEdit = false;
            this.zedGraphControl2.IsEnableHPan = true;
            this.zedGraphControl2.IsEnableHZoom = true;
            this.zedGraphControl2.IsEnableVEdit = false;
            this.zedGraphControl2.IsEnableVPan = true;
            this.zedGraphControl2.IsEnableVZoom = true;
            this.zedGraphControl2.IsPrintFillPage = true;
            this.zedGraphControl2.IsPrintKeepAspectRatio = true;
            this.zedGraphControl2.IsScrollY2 = false;
            this.zedGraphControl2.IsShowContextMenu = true;
            this.zedGraphControl2.IsShowCopyMessage = true;
            this.zedGraphControl2.IsShowCursorValues = false;
            this.zedGraphControl2.IsShowHScrollBar = false;
            this.zedGraphControl2.IsShowPointValues = false;
            this.zedGraphControl2.IsShowVScrollBar = false;
            this.zedGraphControl2.IsSynchronizeXAxes = false;
            this.zedGraphControl2.IsSynchronizeYAxes = false;
            this.zedGraphControl2.IsZoomOnMouseCenter = false;
            this.zedGraphControl2.LinkButtons = System.Windows.Forms.MouseButtons.Left;
            this.zedGraphControl2.LinkModifierKeys = System.Windows.Forms.Keys.Alt;
            this.zedGraphControl2.Location = new System.Drawing.Point(3, 12);
            this.zedGraphControl2.Name = "zedGraphControl2";
            this.zedGraphControl2.PanButtons = System.Windows.Forms.MouseButtons.Left;
            this.zedGraphControl2.PanButtons2 = System.Windows.Forms.MouseButtons.Middle;
            this.zedGraphControl2.PanModifierKeys = System.Windows.Forms.Keys.Shift;
            this.zedGraphControl2.PanModifierKeys2 = System.Windows.Forms.Keys.None;
            this.zedGraphControl2.PointDateFormat = "g";
            this.zedGraphControl2.PointValueFormat = "G";
            this.zedGraphControl2.ScrollMaxX = 0D;
            this.zedGraphControl2.ScrollMaxY = 0D;
            this.zedGraphControl2.ScrollMaxY2 = 0D;
            this.zedGraphControl2.ScrollMinX = 0D;
            this.zedGraphControl2.ScrollMinY = 0D;
            this.zedGraphControl2.ScrollMinY2 = 0D;
            this.zedGraphControl2.Size = new System.Drawing.Size(968, 567);
            this.zedGraphControl2.TabIndex = 4;
            this.zedGraphControl2.ZoomButtons = System.Windows.Forms.MouseButtons.Left;
            this.zedGraphControl2.ZoomButtons2 = System.Windows.Forms.MouseButtons.None;
            this.zedGraphControl2.ZoomModifierKeys = System.Windows.Forms.Keys.None;
            this.zedGraphControl2.ZoomModifierKeys2 = System.Windows.Forms.Keys.None;
            this.zedGraphControl2.ZoomStepFraction = 0.1D;
            // 
            // HistogramsBin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(983, 643);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.zedGraphControl2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HistogramsBin";
            this.Text = "RT0012 Histograms Bin/counters";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.HistogramsBin_FormClosed);
            this.Load += new System.EventHandler(this.Histograms_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private ZedGraph.ZedGraphControl zedGraphControl2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
