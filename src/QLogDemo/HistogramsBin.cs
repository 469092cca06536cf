/*
 * Shows a tag's per-bin time counters as an overlaid bar chart and can dump them to a text file.
 * On load it reads the bin count from the RTSensor. Draw then reads counters, thresholds, high
 * limits and sampling intervals, turns counts into seconds by multiplying each by its bin's
 * sampling interval, and rebuilds the ZedGraph pane; Refresh runs Draw again. Draw also fills the
 * bcTime and tsTime fields that the Dump button writes out, so a dump reflects the last completed
 * draw. The parent form's button stays disabled while this window is open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


namespace QLogDemo
{
    public partial class HistogramsBin : Form
    {
        RTSensor TheSSTS;
        int nbins;
        UInt16[] bc; //counters
        /// <summary>
        /// Per-bin counter time and threshold time in seconds, filled by Draw and read by the dump.
        /// </summary>
        UInt32[] bcTime, tsTime;
        Button ParentFormButton;
        String titleForm;

        /// <summary>
        /// Disabling the caller's button stops it from opening another copy until
        /// HistogramsBin_FormClosed turns it back on.
        /// </summary>
        public HistogramsBin(RTSensor ssts, Button parentFormButton)
        {
            InitializeComponent();

            TheSSTS = ssts;
            ParentFormButton = parentFormButton;
            ParentFormButton.Enabled = false;
        }

        /// <summary>
        /// Reads fresh data on each call and replaces the whole GraphPane, so repeated refreshes
        /// never stack old bars on new ones. Any read or drawing failure shows a message box and
        /// closes the form.
        /// </summary>
        private void Draw(ZedGraph.ZedGraphControl zgc)
        {

            try
            {
                nbins = TheSSTS.NewCountBins();

                bc = TheSSTS.GetBinCounter(nbins);

                zedGraphControl2.GraphPane = new ZedGraph.GraphPane();

                ZedGraph.GraphPane myPane = zedGraphControl2.GraphPane;
                // Set the Titles
                myPane.Legend.Position = ZedGraph.LegendPos.Left;
                myPane.Legend.FontSpec.Size -= 4;
                myPane.Legend.FontSpec.IsBold = true;
                myPane.Title.Text = "Temperature VS Time";
                myPane.XAxis.Title.Text = "Bins Number";
                myPane.YAxis.Title.Text = "Time elapsed in Bin(seconds)";

                double[] bc_secs = new double[nbins];

                double[] ts_secs = new double[nbins];
                UInt16[] ts = null;
                UInt16[] si = null;
                tsTime = new UInt32[nbins];
                bcTime = new UInt32[nbins];

                Single[] High_limits;

                // A failure reading thresholds, limits or intervals closes the form before any
                // bars are added.
                try
                {
                    ts = TheSSTS.getThresholds(nbins);
                    High_limits = TheSSTS.getHighLimits(nbins);
                    si = TheSSTS.getSamplingInterval(nbins);
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show("An error occurred during the data reading.\n Press retry.", "Reading Error");
                    this.Close();
                    return;
                }

                for (int i = 0; i < nbins; i++)
                {
                    // The cast makes the product 32-bit, and two 16-bit values always fit (65535 ×
                    // 65535 = 4294836225). A sampling interval of 60 with 10 counts gives 600
                    // seconds.
                    tsTime[i] = (UInt32)si[i] * ts[i];
                    bcTime[i] = (UInt32)si[i] * bc[i];
                }

                for (int i = 0; i < nbins; i++)
                {
                    // UInt16.MaxValue marks a bin with no threshold, and such a bin is plotted as
                    // -1.
                    if (ts[i] == UInt16.MaxValue)
                        ts_secs[i] = -1;
                    else
                        ts_secs[i] = tsTime[i];
                }
                

                // Transparent, unfilled bars with a black border outline each bin's threshold
                // time.
                ZedGraph.BarItem bar4 = myPane.AddBar("Threshold", null, ts_secs, System.Drawing.Color.Transparent);
                bar4.Bar.Border.Color = System.Drawing.Color.Black;
                bar4.Bar.Fill.Color = Color.Transparent;
                bar4.Bar.Fill.Type = ZedGraph.FillType.None;
                
                double[] reached_secs = new double[bc.Length];

                for (int i = 0; i < bc.Length; i++)
                {
                    // A bin whose counter has reached its threshold gets a green bar as tall as
                    // the threshold time. With si = 60 and ts = 10, bc = 12 gives 600, while bc =
                    // 9 gives 0.
                    if (bc[i] >= ts[i])
                        reached_secs[i] = tsTime[i];
                    else
                        reached_secs[i] = 0;
                    
                }

                ZedGraph.BarItem bar5 = myPane.AddBar(null, null, reached_secs, Color.Green);
                bar5.Bar.Fill = new ZedGraph.Fill(System.Drawing.Color.DarkGreen, System.Drawing.Color.LightGreen);

                ZedGraph.BarItem[] bar = new ZedGraph.BarItem[nbins];
                
                // Every series gets the whole bc_secs array, so all bins are drawn in each
                // series. Only the legend text and the colour differ, and the last series drawn is
                // on top.
                for (int i = 0; i < nbins; i++)
                {
                    bc_secs[i] = bcTime[i];

                    float lim1 = (i == 0)? RTSensor.TMIN: High_limits[i - 1];
                    float lim2 = High_limits[i];


                    // The label's lower limit is TMIN for the first bin and the previous bin's
                    // high limit for every other bin. The colour is green while bc <= ts and red
                    // above it, so a counter exactly at its threshold stays green.
                    bar[i] = myPane.AddBar("Bin counter " + (i + 1) + " :{ "+ Math.Round(lim1,1) + "° to " +Math.Round( lim2,1) + "° } - " + bcTime[i] + " secs.", null, bc_secs, bc[i] <= ts[i] ? System.Drawing.Color.Green : System.Drawing.Color.Red);
                    bar[i].Bar.Fill = new ZedGraph.Fill(bc[i] <= ts[i] ? System.Drawing.Color.DarkGreen : System.Drawing.Color.DarkRed, bc[i] <= ts[i] ? System.Drawing.Color.LightGreen : System.Drawing.Color.OrangeRed);

                }

                myPane.XAxis.MajorTic.IsBetweenLabels = true;
                myPane.XAxis.Type = ZedGraph.AxisType.Ordinal;
                // Overlay draws the series on top of one another at each ordinal position instead
                // of side by side.
                myPane.BarSettings.Type = ZedGraph.BarType.Overlay;
                myPane.Chart.Fill = new ZedGraph.Fill(System.Drawing.Color.White);

                zgc.AxisChange();
                // Adding one major step after AxisChange leaves headroom above the tallest bar.
                myPane.YAxis.Scale.Max += myPane.YAxis.Scale.MajorStep;
            }
            catch (Exception)
            {
                MessageBox.Show("Reading data Error. Please retry", "Error", MessageBoxButtons.OK);
                this.Close();
                return;
            }

            // Resizing to the display rectangle, then hiding and showing the control, makes it
            // redraw with the new pane.
            using (Graphics g = zgc.CreateGraphics())
                zgc.GraphPane.ReSize(g, zgc.DisplayRectangle);
            zgc.Hide();
            zgc.Show();
        }



        /// <summary>
        /// If the bin count cannot be read, the form closes without drawing anything.
        /// </summary>
        private void Histograms_Load(object sender, EventArgs e)
        {

            try{
                nbins = TheSSTS.NewCountBins();
            }
            catch (Exception)
            {
               MessageBox.Show("Error while reading tag data. Please retry", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               this.Close();
               return;
            }

            bc = new UInt16[nbins];
            titleForm = this.Text;
            Draw(zedGraphControl2);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            
            Draw(zedGraphControl2);
        }

        private void button1_Click(object sender, EventArgs e)
        {

            Draw(zedGraphControl2);

        }


        /// <summary>
        /// Writes one row per bin from the bcTime and tsTime values of the last Draw. A threshold
        /// read back as UInt16.MaxValue is written as -1, which matches the chart.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {

            saveFileDialog1.Filter = "txt files (*.txt)|*.txt";
            saveFileDialog1.FilterIndex = 2;
            saveFileDialog1.RestoreDirectory = true;


            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Stream myStream;
                if ((myStream = saveFileDialog1.OpenFile()) != null)
                {
                    StreamWriter wtxt = new StreamWriter(myStream);
                    wtxt.WriteLine("              Easy2Log Temperature Dump (" + DateTime.Today.ToShortDateString() + ")");
                    wtxt.WriteLine("");
                    wtxt.WriteLine("Time in bin(secs)\tTime Threshold (secs)");

                    // The file is closed even when a tag read fails part way.
                    try
                    {
                        for (int i = 0; i < nbins; i++)
                        {

                            // Thresholds are read from the tag again for each row, while the times
                            // come from the last Draw.
                            if (TheSSTS.getThresholds(SessionTagData.BIN_NUM)[i] != UInt16.MaxValue)
                                wtxt.WriteLine(bcTime[i] + "               \t" + tsTime[i]);
                            else
                                wtxt.WriteLine(bcTime[i] + "               \t" + (-1));

                        }
                    }
                    finally
                    {
                        wtxt.Close();
                        myStream.Close();
                    }
                }
            }

        }

        private void HistogramsBin_FormClosed(object sender, FormClosedEventArgs e)
        {
            ParentFormButton.Enabled = true;
        }

    }
}
