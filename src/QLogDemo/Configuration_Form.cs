/*
 * Edits a temperature-logging tag's configuration: general settings in check boxes, radio buttons
 * and text boxes, and up to 16 temperature bins in a seven-column grid (low limit, high limit,
 * enable counter, threshold in seconds, store sample, sampling interval, disable alarm). The
 * configuration can be read from the RTSensor, loaded from or saved to an XML file, or uploaded to
 * the tag on a BackgroundWorker. Each path fills or builds the shared tempConf, whose Items[0] is
 * the general block and Items[1] the bins. Grid event handlers keep bins chained, so each low
 * limit equals the previous high limit. The isDownload flag turns those handlers off while the
 * form fills or reads the grid itself. On the tag a threshold is a sample count; the grid shows it
 * as seconds, the count times the bin's sampling interval.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using CAENRFIDLibrary;
using System.Threading;


namespace QLogDemo
{
	/// <summary>
	/// Created with the sensor to configure. Load then either downloads the tag's configuration or
	/// starts a blank one, and the File menu drives every later load, save, download and upload.
	/// </summary>
	public class Configuration_Form : System.Windows.Forms.Form
	{
		/// <summary>
		/// Grid columns in index order 0 to 5; DisableAlarm, declared further down, is column 6.
		/// Code throughout addresses cells by these indexes, not by name.
		/// </summary>
		private DataGridViewTextBoxColumn LowLimit;
		private DataGridViewTextBoxColumn HighLimit;
		private DataGridViewCheckBoxColumn EnabledCount;
		private DataGridViewTextBoxColumn Threshold;
		private DataGridViewCheckBoxColumn StoreSample;
		private DataGridViewTextBoxColumn SamplingInterval;

		/// <summary>
		/// Sensor that supplies the bin count, the tag type and the configuration, and that
		/// receives the upload on the worker thread.
		/// </summary>
		private RTSensor TheSSTS;
		
		/// <summary>
		/// True while the form itself clears, fills or reads the grid. RowsAdded, RowsRemoved,
		/// CellValueChanged and NewConf check it and skip their fix-ups, so bulk writes are not
		/// re-validated row by row.
		/// </summary>
		private bool isDownload;
		private IDisposable isADownload;

		/// <summary>
		/// Temperature range taken from RTSensor. TMIN is always the first bin's low limit and TMAX
		/// caps the last bin's high limit.
		/// </summary>
		float TMAX= RTSensor.TMAX;
		float TMIN = RTSensor.TMIN;

		/// <summary>
		/// Configuration most recently read or built. The casts below rely on Items[0] being
		/// ConfigurationGeneralConf and Items[1] ConfigurationBins; the upload worker reads it from
		/// this field.
		/// </summary>
		Configuration tempConf;

		/// <summary>
		/// chainingLimits, removingEmptyRow and rewritingRow are set around the handlers' own writes
		/// to grid cells. The handlers return early while a flag is set, so those writes do not run
		/// the validation logic again.
		/// </summary>
		bool chainingLimits;
		bool removingEmptyRow;
		bool rewritingRow;

		/// <summary>
		/// Caller's button, re-enabled when this form closes.
		/// </summary>
		private Button ConfButton;
		private DataGridViewCheckBoxColumn DisableAlarm;
		/// <summary>
		/// Removals still expected from one user action. RowsRemoved decrements it and re-chains
		/// the low limits only when it reaches zero, so a multi-row delete adjusts once at the end.
		/// </summary>
		private int RowsToRemove;
		private string formTitle;
		/// <summary>
		/// When true, Load reads the tag; when false, it starts a new configuration.
		/// </summary>
		bool showConfOnLoad;
		/// <summary>
		/// Records whether the last data row's high limit has reached TMAX, so a further row above
		/// TMAX can be dropped instead of being capped again.
		/// </summary>
		bool maxHighLimitReached;
		/// <summary>
		/// Progress window for one upload: created just before the worker starts, shown at progress
		/// 10 and closed at 100.
		/// </summary>
		Loader loaderForm;

		private IContainer components;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem LoadToolStripMenuItem;
		private ToolStripMenuItem saveAsToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem exitToolStripMenuItem;
		private DataGridView dataGridView1;
		private GroupBox groupBox2;
		private Label label1;
		private CheckBox checkBox1;
		private GroupBox groupBox3;
		private RadioButton radioButton3;
		private RadioButton radioButton1;
		private Label label2;
		private TextBox textBox1;
		private GroupBox groupBox6;
		private ToolStripMenuItem refreshFromTagToolStripMenuItem;
		private ToolStripMenuItem upToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private CheckBox checkBox3;
		private ContextMenuStrip Rowmenu;
		private ToolStripMenuItem toolStripMenuItem2;
		private GroupBox groupBox7;
		private CheckBox checkBox4;
		private System.Windows.Forms.Timer timer1;
		private SaveFileDialog saveFileDialog1;
		private OpenFileDialog openFileDialog1;
		private ToolStripMenuItem newToolStripMenuItem;
		private ToolTip toolTip1;
		private TextBox EtaTBox;
		private GroupBox groupBox1;
		private CheckBox checkBox5;
		private CheckBox checkBox2;
		private BackgroundWorker bwConfiguration;

		/// <summary>
		/// showOnLoad chooses between reading the tag and a blank configuration at Load;
		/// InitializeComponent must run first because every line after it uses the designer's
		/// controls.
		/// </summary>
		public Configuration_Form(RTSensor ssts, bool showOnLoad)
		{
			InitializeComponent();

			// A second RowsAdded handler; the designer also wires dataGridView1_RowsAdded_1, so
			// both run for every row the grid adds.
			dataGridView1.RowsAdded += new DataGridViewRowsAddedEventHandler(dataGridView1_RowsAdded);
			// Mono adds the placeholder after a user's new row without raising RowsAdded; it raises
			// UserAddedRow for the placeholder then, and also when the user enters it.
			dataGridView1.UserAddedRow += (s, e) => { if (e.Row.Index > 0) { DataGridViewRowsAddedEventArgs a = new DataGridViewRowsAddedEventArgs(e.Row.Index, 1); dataGridView1_RowsAdded(s, a); dataGridView1_RowsAdded_1(s, a); } };


			TheSSTS = ssts;
			// The bin count only sizes the placeholder tempConf; the grid itself starts empty.
			int BINS = TheSSTS.NewCountBins();
            
			tempConf = new Configuration();
			BinUtil.CreateBins(tempConf, BINS);

            ((DataGridViewCheckBoxColumn)dataGridView1.Columns[2]).TrueValue = true; 
			((DataGridViewCheckBoxColumn)dataGridView1.Columns[4]).TrueValue = true; 
			((DataGridViewCheckBoxColumn)dataGridView1.Columns[2]).FalseValue = false; 
			((DataGridViewCheckBoxColumn)dataGridView1.Columns[4]).FalseValue = false; 
			((DataGridViewCheckBoxColumn)dataGridView1.Columns[2]).IndeterminateValue = false; 
			((DataGridViewCheckBoxColumn)dataGridView1.Columns[4]).IndeterminateValue = false; 
			// Kept so a progress suffix such as " (Uploading values...)" can be removed by
			// restoring the title.
			formTitle = this.Text;

			showConfOnLoad = showOnLoad;

			// bwConfiguration also carries the designer's empty bwConfiguration_DoWork_1 handler;
			// the real work is BwConfiguration_DoWork.
			bwConfiguration.DoWork += new DoWorkEventHandler(BwConfiguration_DoWork);
			bwConfiguration.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BwConfiguration_RunWorkerCompleted);
			bwConfiguration.ProgressChanged += new ProgressChangedEventHandler(BwConfiguration_ProgressChanged);
		}

		/// <summary>
		/// Turns threshold seconds into a sample count by dividing by the row's sampling interval,
		/// e.g. 300 s at 30 s gives 10. Column 5 must hold a boxed ushort for the cast to succeed.
		/// </summary>
		private ushort ThresholdUIntToUShort(uint ts, int row)
		{
			ushort sint = (ushort)dataGridView1[5,row].Value;
			return (ushort)(ts / sint);
		}

		/// <summary>
		/// Reverse of the above: 10 samples at 30 s give 300 s. The product is taken in uint, so
		/// 65535 × 65535 fits.
		/// </summary>
		private uint ThresholdUShortToUInt(ushort ts, int row)
		{
			ushort sint = (ushort)dataGridView1[5, row].Value;
			return (uint)ts * (uint)sint; 
		}

		/// <summary>
		/// Caps the grid at 16 bins plus the new-row placeholder, 17 rows. Beyond that the last
		/// data row, just above the placeholder, is removed; at exactly 17 the placeholder is made
		/// read-only so no seventeenth bin can be typed in.
		/// </summary>
		private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{         
			int EndRowIndex = dataGridView1.Rows.Count;
			int StartRowIndex = e.RowIndex;
            
			using (this.isADownload)
			{
				if (!isDownload)
				{
					for (int i = 0; i < e.RowCount; i++)
					{
						if (EndRowIndex > 17)
						{
							// EndRowIndex is read once before the loop, so each pass removes at
							// the same index.
							dataGridView1.Rows.Remove(dataGridView1.Rows[EndRowIndex - 2]);
							// After the removal this index is the placeholder again, which is made
							// editable.
							dataGridView1.Rows[EndRowIndex - 2].ReadOnly = false;
						}
					}
					if (EndRowIndex == 17)
					{ dataGridView1.Rows[EndRowIndex - 1].ReadOnly = true; }
				}
			}
		} 
       
		/// <summary>
		/// Stores the button that FormClosed re-enables.
		/// </summary>
		public void GiveButtonControl(Button b)      
		{
		   this.ConfButton = b;
		}

		
		/// <summary>
		/// Returns true when every high limit read from the tag is zero, and also for an empty
		/// array; Load treats that as a tag with nothing worth downloading and starts a blank
		/// configuration instead. Read errors are rethrown wrapped, and Load catches them.
		/// </summary>
		private bool isHardResetTag()
		{
			try
			{
                float [] highLim = TheSSTS.getHighLimits();

                foreach (float limit in highLim)
				{
					if (limit != 0)
						return false;
				}
				return true;
			}
			catch (Exception e)
			{
				throw new Exception("", e);
			}
		}

		/// <summary>
		/// Reads the tag's configuration and rewrites every control and grid row from it, turning
		/// thresholds from sample counts back into seconds.
		/// </summary>
		private void DownloadFromTag()
		{
            using (this.isADownload)
            {
                isDownload = true;
            }
			this.Text += " (Downloading values...)";
			this.Enabled = false;


			// The grid is cleared and refilled below, so isDownload must already be true.
			// Otherwise every Add would trigger the 16-row trim and the row defaults.
			// A failed read gives the form back as it was before the error goes on to the caller.
			try
			{
				tempConf = TheSSTS.getConfigurationFromTag();
			}
			catch (Exception)
			{
				this.Text = formTitle;
				this.Enabled = true;
				isDownload = false;
				throw;
			}

			// Items[1] holds the bins and Items[0] the general settings, as elsewhere in this
			// form.
			ConfigurationBinsBin[] theBins = ((ConfigurationBins)tempConf.Items[1]).Bin;

			ConfigurationGeneralConf gConf = (ConfigurationGeneralConf)tempConf.Items[0];

			this.checkBox1.Checked = gConf.EnableStartStopButton;
			this.checkBox2.Checked = gConf.StopDisable;
			this.checkBox5.Checked = gConf.PowerEnable;
			this.EtaTBox.Text = gConf.ETA;
			this.checkBox4.Checked = gConf.StartDelayEnable;
			this.textBox1.Text = gConf.StartDelay;
			// RF sensitivity is mapped onto the two radio buttons by comparing with powerRF[0] and
			// powerRF[1]; any other value leaves both buttons as they were.
			if (gConf.RFSensitivity == RTSensor.powerRF[0])
			{
			   radioButton1.Checked = true;
			   radioButton3.Checked = false;
			}
			if(gConf.RFSensitivity == RTSensor.powerRF[1])
			{
				radioButton1.Checked = false;
				radioButton3.Checked = true;
			}

			checkBox3.Checked = gConf.StoreSampleTime;

			dataGridView1.Rows.Clear();
			uint ts = 0;
			ushort ct = 0;
            ushort si = 0;
			for (int i=0;i<theBins.Length;i++)
			{
                // The tag stores the threshold as a sample count; the grid shows seconds, e.g.
                // interval 30 and count 10 give 300.
                si = ushort.Parse(theBins[i].SamplingInterval);
                ct = ushort.Parse(theBins[i].Threshold);
                ts = (uint)si * (uint)ct;
				dataGridView1.Rows.Add();
				
				// Low limits are chained: TMIN for the first row, then the previous row's rounded
				// high limit. The (double) cast works because the previous pass stored that high
				// limit as a double.
				if(i == 0)
				{dataGridView1.Rows[i].Cells[0].Value = TMIN.ToString();}
				else
				{dataGridView1.Rows[i].Cells[0].Value = Math.Round((double)dataGridView1.Rows[i-1].Cells[1].Value,1);}
                
                dataGridView1.Rows[i].Cells[1].Value = Math.Round(double.Parse(theBins[i].HighLimit),1);
				dataGridView1.Rows[i].Cells[2].Value = theBins[i].Enabled;
				dataGridView1.Rows[i].Cells[3].Value = ts.ToString();
				dataGridView1.Rows[i].Cells[4].Value = theBins[i].StoreSample;
				dataGridView1.Rows[i].Cells[5].Value = theBins[i].SamplingInterval;
				// A zero interval is shown as 1, which also keeps the division in the alarm test
				// below from dividing by zero.
				if (si == 0)
				{
					si = 1;
					dataGridView1.Rows[i].Cells[5].Value = 1;
				}
				// The alarm counts as disabled when the seconds reach uint.MaxValue or the count
				// is 0xFFFF, e.g. interval 30 and count 65535 give 1966050 s. Such rows show a
				// gray, locked threshold.
				dataGridView1.Rows[i].Cells[6].Value = (ts == uint.MaxValue) || ((ushort)(ts / si) == 0xFFFF);
				if (dataGridView1.Rows[i].Cells[6].Value.Equals(true))
				{
					dataGridView1.Rows[i].Cells[3].Style.ForeColor = Color.Gray;
					dataGridView1.Rows[i].Cells[3].ReadOnly = true;
				   
				}
				else
				{
					dataGridView1.Rows[i].Cells[3].Style.ForeColor = Color.Black;
					dataGridView1.Rows[i].Cells[3].ReadOnly = false;
				}    
			}
			// Restores the title and input only after the grid is filled, then clears isDownload
			// so user edits are validated again.
			this.Text = formTitle;
			this.Enabled = true;
            using (this.isADownload)
            {
                isDownload = false;
            }
            this.Select();
		}

		/// <summary>
		/// Validates every data row, builds a fresh Configuration from the controls, and hands it
		/// to the worker for upload. Each validation failure shows a message, re-enables the form
		/// and returns before anything reaches the tag.
		/// </summary>
		private void UploadToTag()
		{
			ushort samplingTemp = 0;
			uint thresholdTemp = 0;
			// Rows.Count includes the new-row placeholder, so this is the number of real bins.
			int ARows = dataGridView1.Rows.Count-1;
			if(ARows==0)
			{
				MessageBox.Show("Insert at least a row in the bin definitions");
				return;
			}
			// Storing sample timestamps only makes sense if at least one bin stores its samples;
			// otherwise the option is cleared before it is uploaded.
			bool noBinStoresSample = true;

			if (checkBox3.Checked)
			{
				foreach (DataGridViewRow dr in dataGridView1.Rows)
				{
					// The placeholder is skipped, and an unset store-sample cell counts as false.
					if (dr.Index != (dataGridView1.Rows.Count - 1) && (bool)(((DataGridViewCheckBoxCell)dr.Cells[4]).Value ?? false))
					{
						noBinStoresSample = false;
						break;
					}
				}
			}
			if (noBinStoresSample && checkBox3.Checked )
			{
				MessageBox.Show("Storing sample timestamp will be deactivated because no bin stores its sample.", "Warning",
					   MessageBoxButtons.OK, MessageBoxIcon.Warning);
				checkBox3.Checked = false;

			}


			// The form stays disabled until the worker reports 100 or a validation failure below
			// restores it.
			this.Text += " (Uploading values...)";
			this.Enabled = false;
		    tempConf = new Configuration();
            BinUtil.CreateBins(tempConf, ARows);
			ConfigurationBinsBin[] theBins = ((ConfigurationBins)tempConf.Items[1]).Bin;
			ConfigurationGeneralConf gConf =  (ConfigurationGeneralConf)tempConf.Items[0];
			gConf.EnableStartStopButton = checkBox1.Checked;
			gConf.StopDisable = checkBox2.Checked;
			gConf.PowerEnable = checkBox5.Checked;
			gConf.ETA = EtaTBox.Text;
			gConf.StartDelayEnable = checkBox4.Checked;

			gConf.StoreSampleTime = checkBox3.Checked;

			// The start delay is only checked to parse as a ushort; the text itself is what gets
			// uploaded.
			try
			{
				ushort.Parse(textBox1.Text);
			}
			catch(FormatException)
			{
				 MessageBox.Show("Error.Start delay value is not a valid number", "Error", MessageBoxButtons.OK);
				 this.Enabled = true;
				 this.Text = formTitle;
				 return;
			} 
			gConf.StartDelay = textBox1.Text;
			if(radioButton1.Checked)
			{ gConf.RFSensitivity = RTSensor.powerRF[0];}
			if(radioButton3.Checked)
			{ gConf.RFSensitivity = RTSensor.powerRF[1];}

			for (int i = 0; i < ARows; i++)
			{
				try
				{
					// This parse only checks the high limit; its value is discarded.
					if (dataGridView1[1, i].Value == null)
						float.Parse(dataGridView1[1, i].EditedFormattedValue.ToString()); 
					else
						float.Parse(dataGridView1[1, i].Value.ToString());
				}
				catch (FormatException)
				{
					 MessageBox.Show("Error.Some value in high limit is not a valid number", "Error", MessageBoxButtons.OK);
					 this.Enabled = true;
					 this.Text = formTitle;
					 return;
				}
                // The committed value is used when it matches the text on screen; otherwise the
                // edited text is used, so a cell still being edited is uploaded as typed.
                if (dataGridView1.Rows[i].Cells[1].Value != null && dataGridView1.Rows[i].Cells[1].Value.ToString() == dataGridView1.Rows[i].Cells[1].EditedFormattedValue.ToString())
					theBins[i].HighLimit = dataGridView1.Rows[i].Cells[1].Value.ToString();
				else
					theBins[i].HighLimit = dataGridView1.Rows[i].Cells[1].EditedFormattedValue.ToString();
				// Enable-counter cells may hold a string or a bool depending on how they were set:
				// "" and "false" mean false, "true" means true. A null cell is written back as
				// false.
				if (dataGridView1.Rows[i].Cells[2].Value == null)
				{
					dataGridView1.Rows[i].Cells[2].Value = false; theBins[i].Enabled = false;
				}
				else
				{
					if (dataGridView1.Rows[i].Cells[2].Value.GetType().Equals(typeof(string)))
					{
						if (((string)dataGridView1.Rows[i].Cells[2].Value).Equals(""))
						{ theBins[i].Enabled = false; }
						if ((string)dataGridView1.Rows[i].Cells[2].Value == "false")
						{ theBins[i].Enabled = false; }
						if ((string)dataGridView1.Rows[i].Cells[2].Value == "true")
						{ theBins[i].Enabled = true; }
					}
					if (dataGridView1.Rows[i].Cells[2].Value.GetType().Equals(typeof(bool)))
					{
						if ((bool)dataGridView1.Rows[i].Cells[2].Value)
						{ theBins[i].Enabled = true; }
						if (!(bool)dataGridView1.Rows[i].Cells[2].Value)
						{ theBins[i].Enabled = false; }
					}
				}
				try
				{
					// The interval comes from the edited text when it differs from the committed
					// value, or from the edited text alone when nothing is committed; empty text
					// gives 0.
					if (dataGridView1.Rows[i].Cells[5].Value != null)
					{
						if (dataGridView1.Rows[i].Cells[5].Value != dataGridView1.Rows[i].Cells[5].EditedFormattedValue)
							samplingTemp = ushort.Parse(dataGridView1.Rows[i].Cells[5].EditedFormattedValue.ToString());
						else
							samplingTemp = ushort.Parse(dataGridView1.Rows[i].Cells[5].Value.ToString());
					}
					else
					{
						if (dataGridView1.Rows[i].Cells[5].EditedFormattedValue.ToString() == "")
							samplingTemp = 0;
						else
							samplingTemp = ushort.Parse(dataGridView1.Rows[i].Cells[5].EditedFormattedValue.ToString());
					}
					// An empty or zero interval leaves nothing to divide the threshold by, so it is
					// refused like any other interval that is not a valid number.
					if (samplingTemp == 0)
						throw new FormatException();
				}
				catch (FormatException)
				{

					 MessageBox.Show("Error.Some value in Sample Intervals columns is not a valid number", "Error", MessageBoxButtons.OK);
					 this.Text = formTitle;
					 this.Enabled=true;
					 return;
				}
				try
				{

					if (dataGridView1.Rows[i].Cells[3].Value != null)
					{
						if (dataGridView1.Rows[i].Cells[3].Value != dataGridView1.Rows[i].Cells[3].EditedFormattedValue)
							thresholdTemp = uint.Parse(dataGridView1.Rows[i].Cells[3].EditedFormattedValue.ToString());
						else
							thresholdTemp = uint.Parse(dataGridView1.Rows[i].Cells[3].Value.ToString());
					}
					else
					{
						if (dataGridView1.Rows[i].Cells[3].EditedFormattedValue.ToString() == "")
							thresholdTemp = 0;
						else
							thresholdTemp = uint.Parse(dataGridView1.Rows[i].Cells[3].EditedFormattedValue.ToString());
					}
					// Seconds are turned into a sample count and truncated, e.g. 310 s at 30 s
					// stores 10, so the tag works with 300 s.
					theBins[i].Threshold = ((ushort)(thresholdTemp / samplingTemp)).ToString();                
				}
				catch (FormatException)
				{
					 MessageBox.Show("Error.Some value in Threshold is not a valid number", "Error", MessageBoxButtons.OK);
					 this.Text = formTitle;
					 this.Enabled=true;
					 return;
				}
				if (dataGridView1.Rows[i].Cells[4].Value == null)
				{
					dataGridView1.Rows[i].Cells[4].Value = false;
					theBins[i].StoreSample = false;
				}
				else
				{
					if (dataGridView1.Rows[i].Cells[4].Value.GetType().Equals(typeof(string)))
					{

						if (((string)dataGridView1.Rows[i].Cells[4].Value).Equals(""))
						{ theBins[i].StoreSample = false; }
						if ((string)dataGridView1.Rows[i].Cells[4].Value == "false")
						{ theBins[i].StoreSample = false; }
						if ((string)dataGridView1.Rows[i].Cells[4].Value == "true")
						{ theBins[i].StoreSample = true; }
					}
					if (dataGridView1.Rows[i].Cells[4].Value.GetType().Equals(typeof(bool)))
					{
						if ((bool)dataGridView1.Rows[i].Cells[4].Value)
						{ theBins[i].StoreSample = true; }
						if (!(bool)dataGridView1.Rows[i].Cells[4].Value)
						{ theBins[i].StoreSample = false; }
					}
				}

				 // A second parse check on the interval column; samplingTemp, already validated
				 // above, is what gets stored.
				 try
				 {
					 if (dataGridView1[5, i].Value == null)
						 ushort.Parse(dataGridView1[5, i].EditedFormattedValue.ToString());
					 else
						 ushort.Parse(dataGridView1[5, i].Value.ToString());
				 }
				 catch (FormatException)
				 {
					 MessageBox.Show("Error.Some value in sampling interval is not a valid number", "Error", MessageBoxButtons.OK);
					 this.Enabled = true;
					 this.Text = formTitle;
					 return;
				 } 
				 theBins[i].SamplingInterval = samplingTemp.ToString();
			}

			// Created before the worker starts because ProgressChanged shows it at progress 10.
			loaderForm = new Loader();
			bwConfiguration.RunWorkerAsync(tempConf);
		} 

		/// <summary>
		/// Clears showConfOnLoad, so a later Load starts a blank configuration instead of reading
		/// the tag.
		/// </summary>
		public void ShowConfigurationOnLoad()
		{ showConfOnLoad = false; }

		/// <summary>
		/// Removes the selected rows, but does nothing when only the placeholder exists or when the
		/// selection covers as many rows as there are bins plus the placeholder. A failure on one
		/// row is ignored and the rest are still tried.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			if (dataGridView1.Rows.Count == 1)
			{
				return;
			}
			if (dataGridView1.SelectedRows.Count > (dataGridView1.Rows.Count - 1))
			{ 
				return; 
			}
			foreach (DataGridViewRow theRow in dataGridView1.SelectedRows)
			{
				try
				{
					dataGridView1.Rows.RemoveAt(theRow.Index);
					
				}
				catch { }
			}  
		} 

		/// <summary>
		/// Appends one empty row; the RowsAdded handlers then apply the 16-bin cap and the
		/// defaults.
		/// </summary>
		private void button1_Click_1(object sender, System.EventArgs e)
		{
            DataGridViewRow theRow = new DataGridViewRow();   
			dataGridView1.Rows.Add(theRow);
		}
		/// <summary>
		/// After a user adds a row, re-chains the low limits and gives the row above the new index
		/// (the row just filled in) a default threshold and interval of 1 where they are empty.
		/// Under Mono it is reached through the UserAddedRow lambda in the constructor.
		/// </summary>
		private void dataGridView1_RowsAdded_1(object sender, DataGridViewRowsAddedEventArgs e)
		{
            using (this.isADownload)
            {
                if (!isDownload)
                  { 
				      TuneTemp();
				      if (dataGridView1.Rows[e.RowIndex - 1].Cells[3].Value == null)
				      { dataGridView1.Rows[e.RowIndex - 1].Cells[3].Value = 1; }
				      if (dataGridView1.Rows[e.RowIndex - 1].Cells[5].Value == null)
				      { dataGridView1.Rows[e.RowIndex - 1].Cells[5].Value = 1; }
                  }
            }
		}


       
		

		/// <summary>
		/// Forces the last data row's high limit to TMAX and says so. The cell must hold a float
		/// for the cast to succeed.
		/// </summary>
		private void set_TMAX_lastbin()
		{
			if ((float)dataGridView1.Rows[dataGridView1.Rows.Count - 2].Cells[1].Value != RTSensor.TMAX)
			{
				MessageBox.Show("Setted Last Bin's Max Temperature to:" + TMAX.ToString() + "°");
				dataGridView1.Rows[dataGridView1.RowCount - 2].Cells[1].Value = TMAX;
			}
		}

		/// <summary>
		/// Re-chains low limits after a row is added: TMIN as text for the first row, then each row
		/// copies the high limit of the row above.
		/// </summary>
		private void TuneTemp()
		{
			int lenRows = dataGridView1.Rows.Count-1;
			if(lenRows==0)
			{ return; }
			for(int i=0;i<lenRows;i++)
			{
				if (i == 0)
				{ 
					dataGridView1.Rows[i].Cells[0].Value = TMIN.ToString();
				}
				else
				{
					dataGridView1.Rows[i].Cells[0].Value = dataGridView1.Rows[i - 1].Cells[1].Value;
				}
				if (i == lenRows)
				{dataGridView1.Rows[i].Cells[1].Value = TMAX.ToString();}
			}
		}

		/// <summary>
		/// Upload runs its validation on the UI thread before starting the worker.
		/// </summary>
		private void upToolStripMenuItem_Click(object sender, EventArgs e)
		{
			UploadToTag();
		}

         

		/// <summary>
		/// Context-menu delete; the placeholder row is never removed.
		/// </summary>
		private void toolStripMenuItem2_Click(object sender, EventArgs e)
		{
			foreach (DataGridViewRow theRow in dataGridView1.SelectedRows)
			{
				if (!theRow.IsNewRow)
				{
					// As after Backspace, RowsRemoved re-chains the low limits once this removal is done.
					RowsToRemove = 1;
					dataGridView1.Rows.Remove(theRow);
				}
			}
		}

		/// <summary>
		/// Runs on every repaint. It trims the grid back to 16 bins and drops a row whose preceding
		/// row has no high limit. removingEmptyRow keeps the removal from re-entering this handler
		/// and RowsRemoved.
		/// </summary>
		private void dataGridView1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			// 17 rows means 16 bins plus the placeholder; one extra row is removed per repaint.
			int EndRowIndex = dataGridView1.Rows.Count;
			if (EndRowIndex > 17)
			{
				dataGridView1.Rows.Remove(dataGridView1.Rows[EndRowIndex - 2]);
				return;
			}

			if (e.RowIndex > 0)
			{
				Object prevHighLimit = dataGridView1[1, e.RowIndex - 1].Value;
				string prevHighLimitText = dataGridView1[1, e.RowIndex - 1].EditedFormattedValue.ToString();
				// Both the committed value and the edited text are empty, so the row above was
				// left without a high limit and is removed itself.
				if (prevHighLimit == null && prevHighLimitText == "")
				{
					if (removingEmptyRow)
						return;
					removingEmptyRow = true;
					dataGridView1.Rows.RemoveAt(e.RowIndex - 1);
					removingEmptyRow = false;
				}
			}
		}

		/// <summary>
		/// Keeps a row consistent after one of its cells changes. Every write made here is wrapped
		/// in these flags so it does not run this handler again.
		/// </summary>
		private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
            // Skipped while the form fills the grid, for header cells, and for this handler's own
            // writes.
            using (this.isADownload)
            {
                if (!isDownload)
                {
					if (e.RowIndex < 0)
					{ return;}
                    if (chainingLimits || removingEmptyRow || rewritingRow) { return; }
                    // Interval column: a zero becomes 1. If the alarm is disabled, the threshold
                    // becomes interval × 65535, the largest count; otherwise it is rounded down to
                    // a multiple of the interval, e.g. 310 at 30 becomes 300. Any parse failure
                    // resets the row to 30 s / 30 s with counting and storing on and the alarm
                    // enabled.
                    if (e.ColumnIndex == 5)
                    {
                        ushort samplingInterval = 0;
                        uint thresh = 0;
                        try
                        {
							samplingInterval = ushort.Parse(dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString());
							if (samplingInterval == 0)
							{ rewritingRow=true; samplingInterval = 1;dataGridView1[e.ColumnIndex, e.RowIndex].Value=samplingInterval; rewritingRow=false;}
                            // Column 6 holds the strings "True" or "False", set as its TrueValue
                            // and FalseValue, or a bool, so it is parsed from its text.
                            if (bool.Parse(dataGridView1[6, e.RowIndex].Value.ToString()))
                            {
								rewritingRow = true;
                                dataGridView1[3, e.RowIndex].Value = ((uint)(samplingInterval * 65535));
								rewritingRow = false;
                            }
                            else
                            {
								rewritingRow = true;
                                thresh = uint.Parse(dataGridView1[3, e.RowIndex].Value.ToString());
                                dataGridView1[3, e.RowIndex].Value = (thresh / samplingInterval) * samplingInterval;
								rewritingRow = false;
                            }
                        }
                        catch (Exception)
                        {
							rewritingRow = true;
							dataGridView1[5, e.RowIndex].Value = 30;
							dataGridView1[3, e.RowIndex].Value = 30;
							dataGridView1[2, e.RowIndex].Value = true;
							dataGridView1[4, e.RowIndex].Value = true;
							dataGridView1[6, e.RowIndex].Value = false;
							dataGridView1[3, e.RowIndex].Style.ForeColor = Color.Black;
							dataGridView1[3, e.RowIndex].ReadOnly = false;
							rewritingRow = false;
                        }
                    }
                    // Threshold column, only once the row has a high limit. The sample count is
                    // seconds ÷ interval; at 65535 or more the threshold is capped to interval ×
                    // 65535 and the alarm marked disabled, e.g. interval 5 and 400000 s give count
                    // 80000, capped to 327675. Otherwise it is rounded down to a whole number of
                    // samples.
                    if (e.ColumnIndex == 3)
                    {
                        if (dataGridView1[1, e.RowIndex].Value == null)
                        {return;}
                        ushort samplingInterval = 0;
                        uint thresholdSamples = 0;
                        try
                        {
                            samplingInterval = ushort.Parse(dataGridView1[5, e.RowIndex].Value.ToString());
                            if (samplingInterval == 0) { samplingInterval = 1; }
							rewritingRow = true;
							thresholdSamples = uint.Parse(dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString()) / samplingInterval;

                            if (thresholdSamples >= 65535)
                            {
                                dataGridView1[e.ColumnIndex, e.RowIndex].Value = (uint)(samplingInterval * 65535);
                                dataGridView1[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.Gray;
                                dataGridView1[6, e.RowIndex].Value = true;
                            }
                            else
                            {
                                dataGridView1[e.ColumnIndex, e.RowIndex].Value = thresholdSamples * samplingInterval;
                                dataGridView1[e.ColumnIndex, e.RowIndex].ReadOnly = false;
                                dataGridView1[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.Black;
								dataGridView1[6, e.RowIndex].Value = false;
                            }
							rewritingRow = false;
                            
                        }
                        catch (FormatException)
                        {
							rewritingRow = true;
							dataGridView1[5, e.RowIndex].Value = 30;
							dataGridView1[3, e.RowIndex].Value = 30;
							dataGridView1[6, e.RowIndex].Value = false;
							dataGridView1[3, e.RowIndex].Style.ForeColor = Color.Black;
							dataGridView1[3, e.RowIndex].ReadOnly = false;
							rewritingRow = false;
                        }
                        catch (OverflowException )
                        {
							rewritingRow = true;
                            dataGridView1[e.ColumnIndex, e.RowIndex].Value = (uint)(samplingInterval * 65535);
                            dataGridView1[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.Gray;
                            dataGridView1[6, e.RowIndex].Value = true;
							rewritingRow = false;
                        }
                        catch (NullReferenceException)
                        {
							rewritingRow = true;
                            dataGridView1[5, e.RowIndex].Value = 30;
                            dataGridView1[e.ColumnIndex, e.RowIndex].Value = 30;
							rewritingRow = false;
                        }
                    }
                    // High-limit column for a real row. The row's own low limit is read as the
                    // reference, since it equals the previous bin's high limit; committed values
                    // are preferred and the edited text used otherwise.
                    if (e.ColumnIndex == 1 && !dataGridView1.Rows[e.RowIndex].IsNewRow)
                    {
                        float currentHighLimit;
                        if (dataGridView1[1, e.RowIndex].Value != null)
                        {
							float.TryParse(dataGridView1.Rows[e.RowIndex].Cells[1].Value.ToString(), out currentHighLimit);
                        }
                        else
                        { 
							float.TryParse(dataGridView1[1, e.RowIndex].EditedFormattedValue.ToString(), out currentHighLimit);
                        }
                        float prevHighLimit;
                        if (dataGridView1[0, e.RowIndex].Value != null)
                        {
							float.TryParse(dataGridView1.Rows[e.RowIndex].Cells[0].Value.ToString(), out prevHighLimit);
                        }
                        else
                        { 
							float.TryParse(dataGridView1[0, e.RowIndex].EditedFormattedValue.ToString(), out prevHighLimit);
                        }
                        
                        // A high limit not above its own low limit is replaced: with the next
                        // row's low limit when a next bin exists, otherwise with low limit + 0.1,
                        // e.g. 20 becomes 20.1.
                        if (currentHighLimit <= prevHighLimit)
                        {
                            if (!dataGridView1.Rows[e.RowIndex + 1].IsNewRow)
                            {
                                dataGridView1.Rows[e.RowIndex].Cells[1].Value = dataGridView1.Rows[e.RowIndex + 1].Cells[0].Value;
                            }
                            else
                            {
								float prevTemp;
								if (dataGridView1[0, e.RowIndex].Value != null)
								{
									float.TryParse(dataGridView1.Rows[e.RowIndex].Cells[0].Value.ToString(), out prevTemp);
								}
								else
								{
									float.TryParse(dataGridView1[0, e.RowIndex].EditedFormattedValue.ToString(), out prevTemp);
								}
                                dataGridView1.Rows[e.RowIndex].Cells[1].Value = (float)Math.Round((decimal)(prevTemp+0.1f),1);
                            }
                        }

                        // With a following bin, the new high limit must stay consistent with it.
                        // If it passes the next low limit but stays under the next high limit,
                        // that low limit is pushed up to it; if it reaches the next high limit, it
                        // is pulled back to the next low limit. Otherwise the next low limit
                        // simply follows it. chainingLimits keeps these writes from re-entering.
                        if (currentHighLimit > prevHighLimit)
                        {
                            if (!dataGridView1.Rows[e.RowIndex + 1].IsNewRow)
                            {
                                float nextTemp = 0;
                                float nextHighLimit = 0;
                                if (dataGridView1[0, e.RowIndex + 1].Value != null)
                                {
                                    nextTemp = float.Parse(dataGridView1.Rows[e.RowIndex + 1].Cells[0].Value.ToString());
                                    nextHighLimit = float.Parse(dataGridView1.Rows[e.RowIndex + 1].Cells[1].Value.ToString());
                                }
                                else if (dataGridView1[0, e.RowIndex + 1].EditedFormattedValue.ToString() != "")
                                {
                                    nextTemp = float.Parse(dataGridView1[0, e.RowIndex + 1].EditedFormattedValue.ToString());
                                    nextHighLimit = float.Parse(dataGridView1[1, e.RowIndex + 1].EditedFormattedValue.ToString());
                                }
                                if (currentHighLimit > nextTemp)
                                {
									chainingLimits = true;
                                    if (currentHighLimit < nextHighLimit)
                                    {
                                        dataGridView1.Rows[e.RowIndex + 1].Cells[0].Value = currentHighLimit;
                                    }
                                    else
                                    {
                                        dataGridView1[e.ColumnIndex, e.RowIndex].Value = nextTemp;	
                                    }
									chainingLimits = false;
                                }
                                else
                                {
									chainingLimits = true;
									dataGridView1.Rows[e.RowIndex + 1].Cells[0].Value = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
									chainingLimits = false;
                                }
                            }
                            else if (e.RowIndex == 15)
                            {
                                dataGridView1.Rows[e.RowIndex].Cells[1].Value = TMAX;
                                maxHighLimitReached = true;
                            }
                            else //new row added
                            {
                                // On the last data row a value above TMAX is capped with a
                                // message. If the cap was already reached and the row above
                                // already ends at TMAX, this row is removed instead, since no
                                // range is left for it.
                                if (currentHighLimit > TMAX)
                                {
                                    if (maxHighLimitReached && dataGridView1.Rows.Count > 2)
                                    {
										float prevHigh = RTSensor.TMIN;
										float.TryParse(dataGridView1[e.ColumnIndex, e.RowIndex - 1].EditedFormattedValue.ToString(), out prevHigh);
                                        if (prevHigh == RTSensor.TMAX)
                                        {
                                            dataGridView1.Rows.RemoveAt(e.RowIndex);
                                            return;
                                        }
                                    }
                                    MessageBox.Show(TMAX.ToString()+"° is max temperature allowed");
                                    dataGridView1.Rows[e.RowIndex].Cells[1].Value = RTSensor.TMAX;
                                    maxHighLimitReached = true;
                                }
                                // A bin ending exactly at TMAX leaves no range for later bins, so
                                // the rows after it up to the placeholder are removed.
                                if (currentHighLimit == TMAX)
                                {
                                    for (int i = e.RowIndex + 1; !dataGridView1.Rows[i].IsNewRow; i++)
                                    {
                                        dataGridView1.Rows.RemoveAt(i);
                                    }
                                }
                            }
                        }
                    }
                    // Keeps maxHighLimitReached in step with the last data row's high limit after
                    // any high-limit edit.
                    if (e.ColumnIndex == 1 && dataGridView1.Rows.Count > 2)
                    {
                        float currentHighLimit = RTSensor.TMIN;
                        if (float.TryParse(dataGridView1[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString(), out currentHighLimit))
                        {
                            if (e.RowIndex == dataGridView1.Rows.Count - 2)
                            {
								if (currentHighLimit >= RTSensor.TMAX)
								{ maxHighLimitReached = true; }
								else { maxHighLimitReached = false; }
                            }
                        }
                    }
                }
            }
		}

		private void refreshFromTagToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DownloadFromTag();
		}

		/// <summary>
		/// Skipped during bulk fills and during RowPostPaint's empty-row removal. When the last
		/// expected removal arrives the low limits are re-chained, and the placeholder is made
		/// editable again, undoing RowsAdded's lock at 17 rows.
		/// </summary>
		private void dataGridView1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
            using (this.isADownload)
            {
                if (isDownload)
                    return;
            }
			if (removingEmptyRow)
				return;
			
			RowsToRemove--;
			if (RowsToRemove == 0)
			{
				RowsToRemove = 0;
				AdjustTemp();
			}
			if (dataGridView1.RowCount > 0)
				dataGridView1.Rows[dataGridView1.RowCount - 1].ReadOnly = false;
		}

		private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
		{
			// Backspace records how many rows are about to be removed, so RowsRemoved adjusts only
			// after the last of them.
			if ((e.KeyData & System.Windows.Forms.Keys.Back) == System.Windows.Forms.Keys.Back)
			{
				RowsToRemove = dataGridView1.SelectedRows.Count;
			}
		}
		/// <summary>
		/// Re-chains low limits after removals: TMIN, written as an int, for the first row, then
		/// each row copies the high limit above. E.g. highs 10, 20, 30 give lows TMIN, 10, 20.
		/// </summary>
		private void AdjustTemp()
		{
			int lenRows = dataGridView1.RowCount - 1;
			if (lenRows == 0)
			{ return; }

			if (lenRows == 1)
			{
				dataGridView1.Rows[0].Cells[0].Value = (int)TMIN;
				return;
			}
			if (lenRows > 1)
			{
				dataGridView1.Rows[0].Cells[0].Value = (int)TMIN;

				for (int i = 1; i < lenRows; i++)
				{
					dataGridView1[0, i].Value = dataGridView1[1, i - 1].Value;
				}
			}	

		}


		/// <summary>
		/// Pumps the message queue on each tick of the 20 ms timer.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();   
		}

		/// <summary>
		/// Decides the starting content: the tag's configuration when showConfOnLoad is set and the
		/// tag has a nonzero high limit, otherwise a blank one. The start/stop controls stay
		/// enabled only for an "RT0016" tag. Any failure shows a message and closes the form.
		/// </summary>
		private void Configuration_Form_Load(object sender, EventArgs e)
		{
			try
			{
				if (showConfOnLoad)
				{
					if (isHardResetTag())
					{ NewConf(); }
					else
					{
						DownloadFromTag(); 
					}
				}
				else
				{ NewConf(); }
				if (!TheSSTS.getRTType().Equals("RT0016"))
				{ groupBox1.Enabled = false; }
			}
			catch (Exception)
			{
				MessageBox.Show("Error during the configuration reading.Please check antenna direction or be \n sure the tag isn't discharged and retry.", "Error", MessageBoxButtons.OK);
				Close();
			}
		}

		/// <summary>
		/// Toggles the enable-counter and store-sample checkboxes in code: an unset cell becomes
		/// true, otherwise it is flipped. The interval is read first, from the committed value or
		/// the edited text, with empty text giving 0.
		/// </summary>
		private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex == -1)
			{ return; }
			ushort samplingInterval = 0;
			if (dataGridView1[5, e.RowIndex].Value == null)
			{
				if (dataGridView1[5, e.RowIndex].EditedFormattedValue.ToString() == "")
				{ samplingInterval = 0; }
				else
				{ samplingInterval = ushort.Parse(dataGridView1[5, e.RowIndex].EditedFormattedValue.ToString()); }
			}
			else
			{ samplingInterval = ushort.Parse(dataGridView1[5, e.RowIndex].Value.ToString()); }
			if (e.ColumnIndex == 4 || e.ColumnIndex == 2)
			{
				object v = ((DataGridViewCheckBoxCell)dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex]).Value;
				if (v == null)
				{
                    ((DataGridViewCheckBoxCell)dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex]).Value = true;

					if (e.ColumnIndex == 6)
						dataGridView1[3, e.RowIndex].ReadOnly = true;
				}
				else
				{
					if ((bool)v)
						((DataGridViewCheckBoxCell)dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex]).Value = false;
					else
						((DataGridViewCheckBoxCell)dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex]).Value = true;

				}
			}

			// Ticking disable-alarm locks the threshold at 65535 × interval, e.g. 30 s gives
			// 1966050; unticking unlocks it and sets it to 0.
			if (e.ColumnIndex == 6)
			{
                if (((bool)dataGridView1[e.ColumnIndex, e.RowIndex].EditedFormattedValue).Equals(true))
				{
					dataGridView1[3, e.RowIndex].ReadOnly = true;
					dataGridView1[3, e.RowIndex].Value = 65535u * samplingInterval;
					dataGridView1[3, e.RowIndex].Style.ForeColor = Color.Gray;
				}
				else
				{
					dataGridView1[3, e.RowIndex].ReadOnly = false;
					dataGridView1[3, e.RowIndex].Style.ForeColor = Color.Black;
					dataGridView1[3, e.RowIndex].Value = 0u;
				}
			}
		}

		/// <summary>
		/// Builds a Configuration from the controls as Upload does and writes it as XML. Each
		/// *Specified flag follows its checked state, so XmlSerializer writes those optional
		/// elements only when they are true. isDownload stays set throughout, so the defaults
		/// written into empty cells trigger no fix-ups.
		/// </summary>
		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
            using (this.isADownload)
            {
                isDownload = true;
            }
			uint thresholdTemp = 0;
			ushort samplingTemp = 0;
		 
			this.Enabled=false;
			// Excludes the placeholder row; with no bins nothing is saved and the form is
			// restored.
			int BINS = dataGridView1.Rows.Count-1;
			if(BINS==0)
			{
                MessageBox.Show("Insert at least a row in the bin definitions");
                isDownload = false;
                this.Enabled = true; 
                return;
			}
		    tempConf = new Configuration();
            BinUtil.CreateBins(tempConf, BINS);
			ConfigurationBinsBin[] theBins = ((ConfigurationBins)tempConf.Items[1]).Bin;
			ConfigurationGeneralConf gConf =  (ConfigurationGeneralConf)tempConf.Items[0];
			gConf.EnableStartStopButton = checkBox1.Checked;
			gConf.StopDisable = checkBox2.Checked;
			gConf.PowerEnable = checkBox5.Checked;
			gConf.EnableStartStopButtonSpecified = checkBox1.Checked;
			gConf.ETA = EtaTBox.Text;
			gConf.StartDelayEnable = checkBox4.Checked;
			gConf.StartDelay =textBox1.Text;
			if(radioButton1.Checked)
			{ gConf.RFSensitivity = RTSensor.powerRF[0];}
			if(radioButton3.Checked)
			{ gConf.RFSensitivity = RTSensor.powerRF[1];}

           
             // Same rule as Upload: storing timestamps is turned off when no bin stores its
             // samples.
             bool noBinStoresSample = true;

            if (checkBox3.Checked)
            {
                foreach (DataGridViewRow dr in dataGridView1.Rows)
                {
                    if (dr.Index != (dataGridView1.Rows.Count - 1) && (bool)(((DataGridViewCheckBoxCell)dr.Cells[4]).Value ?? false))
                    {
                        noBinStoresSample = false;
                        break;
                    }
                }
            }
            if (noBinStoresSample && checkBox3.Checked)
            {
                    MessageBox.Show("Storing sample timestamp will be deactivated because no bin stores its sample.", "Warning",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    checkBox3.Checked = false;

            }
			gConf.StoreSampleTime = checkBox3.Checked;
			gConf.StoreSampleTimeSpecified = checkBox3.Checked;
			for (int i = 0; i < BINS; i++)
			{
				// A cell without a committed value is read from the text being edited in it.
				samplingTemp = ushort.Parse((dataGridView1.Rows[i].Cells[5].Value ?? dataGridView1.Rows[i].Cells[5].EditedFormattedValue).ToString());
				thresholdTemp = uint.Parse((dataGridView1.Rows[i].Cells[3].Value ?? dataGridView1.Rows[i].Cells[3].EditedFormattedValue).ToString());
				ushort test = (ushort)(thresholdTemp / samplingTemp);
				// The committed high limit is used, or the edited text when nothing is committed.
				theBins[i].HighLimit = (dataGridView1.Rows[i].Cells[1].Value ?? dataGridView1.Rows[i].Cells[1].EditedFormattedValue).ToString();
				if (dataGridView1.Rows[i].Cells[2].Value == null)
				{
					dataGridView1.Rows[i].Cells[2].Value = false; theBins[i].Enabled = false;
					theBins[i].EnabledSpecified = false;
				}
				else
				{
					if (dataGridView1.Rows[i].Cells[2].Value.GetType().Equals(typeof(string)))
					{
						if (((string)dataGridView1.Rows[i].Cells[2].Value).Equals(""))
						{ theBins[i].Enabled = false; theBins[i].EnabledSpecified = false; }
						if ((string)dataGridView1.Rows[i].Cells[2].Value == "false")
						{ theBins[i].Enabled = false; theBins[i].EnabledSpecified = false; }
						if ((string)dataGridView1.Rows[i].Cells[2].Value == "true")
						{ theBins[i].Enabled = true; theBins[i].EnabledSpecified = true; }
					}
					if (dataGridView1.Rows[i].Cells[2].Value.GetType().Equals(typeof(bool)))
					{
						if ((bool)dataGridView1.Rows[i].Cells[2].Value)
						{ theBins[i].Enabled = true; theBins[i].EnabledSpecified = true; }
						if (!(bool)dataGridView1.Rows[i].Cells[2].Value)
						{ theBins[i].EnabledSpecified = false; theBins[i].Enabled = false; }
					}
				}
                // Edited text that is empty or not a number, or a zero interval, is refused as
                // Upload refuses it.
                try
                {
                    if (dataGridView1.Rows[i].Cells[3].Value?.ToString() != dataGridView1.Rows[i].Cells[3].EditedFormattedValue.ToString())
                      thresholdTemp = uint.Parse(dataGridView1.Rows[i].Cells[3].EditedFormattedValue.ToString());
                    if (dataGridView1.Rows[i].Cells[5].Value?.ToString() != dataGridView1.Rows[i].Cells[5].EditedFormattedValue.ToString())
                      samplingTemp = ushort.Parse(dataGridView1.Rows[i].Cells[5].EditedFormattedValue.ToString());
                    if (samplingTemp == 0)
                        throw new FormatException();
                }
                catch (FormatException)
                {
                    MessageBox.Show("Error.Some value in Threshold or Sampling Interval is not a valid number", "Error", MessageBoxButtons.OK);
                    isDownload = false;
                    this.Enabled = true;
                    return;
                }
                // Stored as a truncated sample count, as in Upload.
                theBins[i].Threshold = ((ushort)(thresholdTemp / samplingTemp)).ToString();

				if (dataGridView1.Rows[i].Cells[4].Value == null)
				{
					dataGridView1.Rows[i].Cells[4].Value = false; theBins[i].StoreSample = false;
					theBins[i].StoreSampleSpecified = false;
				}
				else
				{
					if (dataGridView1.Rows[i].Cells[4].Value.GetType().Equals(typeof(string)))
					{

						if (((string)dataGridView1.Rows[i].Cells[4].Value).Equals(""))
						{ theBins[i].StoreSample = false; theBins[i].StoreSampleSpecified = false; }
						if ((string)dataGridView1.Rows[i].Cells[4].Value == "false")
						{ theBins[i].StoreSample = false; theBins[i].StoreSampleSpecified = false; }
						if ((string)dataGridView1.Rows[i].Cells[4].Value == "true")
						{ theBins[i].StoreSampleSpecified = true; theBins[i].StoreSample = true; }
					}
					if (dataGridView1.Rows[i].Cells[4].Value.GetType().Equals(typeof(bool)))
					{
						if ((bool)dataGridView1.Rows[i].Cells[4].Value)
						{ theBins[i].StoreSample = true; theBins[i].StoreSampleSpecified = true; }
						if (!(bool)dataGridView1.Rows[i].Cells[4].Value)
						{ theBins[i].StoreSample = false; theBins[i].StoreSampleSpecified = false;}
					}
				}  
				theBins[i].SamplingInterval = samplingTemp.ToString();
			}
			saveFileDialog1.Filter = "xml files (*.xml)|*.xml";
			saveFileDialog1.FilterIndex = 2;
			saveFileDialog1.RestoreDirectory = true;
            // Cancelling the dialog writes nothing; the flag and form are restored either way.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Stream myStream;
                if ((myStream = saveFileDialog1.OpenFile()) != null)
                {
                    StreamWriter sw = new StreamWriter(myStream);
                    XmlSerializer x = new XmlSerializer(typeof(Configuration));
                    x.Serialize(sw, tempConf);
                    sw.Close();
                    myStream.Close();
                }
            }
            using (this.isADownload)
            {
                isDownload = false;
            }
			this.Enabled=true;
			
		}

		
		/// <summary>
		/// Reads a Configuration from an XML file and fills the controls and grid, with isDownload
		/// set so the grid handlers stay idle. Any failure in the dialog, parsing or casts shows
		/// one message; the flag and form are restored afterwards in every case.
		/// </summary>
		private void LoadToolStripMenuItem_Click(object sender, EventArgs e)
		{
            using (this.isADownload)
            {
                isDownload = true;
            }
			this.Enabled=false;
			try
			{

				// A local dialog is created here, so the designer's openFileDialog1 field is not
				// used.
				OpenFileDialog openFileDialog1 = new OpenFileDialog();

				openFileDialog1.Filter = "xml files (*.xml)|*.xml";
				openFileDialog1.Title = "Select a text file";
								
				if (openFileDialog1.ShowDialog() != DialogResult.OK)
				{ isDownload = false; this.Enabled = true; return; }
				XmlSerializer x = new XmlSerializer(typeof(Configuration));
				using (StreamReader reader = new StreamReader(openFileDialog1.FileName))
					tempConf = (Configuration)x.Deserialize(reader);
				ConfigurationBinsBin[] theBins = ((ConfigurationBins)tempConf.Items[1]).Bin;
				ConfigurationGeneralConf gConf = (ConfigurationGeneralConf)tempConf.Items[0];

				checkBox1.Checked = gConf.EnableStartStopButton;
				EtaTBox.Text = gConf.ETA;
				checkBox4.Checked = gConf.StartDelayEnable;
				textBox1.Text = gConf.StartDelay;
				checkBox5.Checked = gConf.PowerEnable;
				checkBox2.Checked = gConf.StopDisable;
				if (gConf.RFSensitivity == RTSensor.powerRF[0])
				{
					radioButton1.Checked = true;
					radioButton3.Checked = false;
				}
				if (gConf.RFSensitivity == RTSensor.powerRF[1])
				{
					radioButton1.Checked = false;
					radioButton3.Checked = true;
				}
				checkBox3.Checked = gConf.StoreSampleTime;

				dataGridView1.Rows.Clear();
				// Low limits are chained from TMIN and the threshold is shown in seconds as count
				// × interval.
				for (int i = 0; i < theBins.Length; i++)
				{
					dataGridView1.Rows.Add();
					if (i == 0)
					{ dataGridView1.Rows[i].Cells[0].Value = TMIN.ToString(); }
					else
					{ dataGridView1.Rows[i].Cells[0].Value = dataGridView1.Rows[i - 1].Cells[1].Value; }
					dataGridView1.Rows[i].Cells[1].Value = theBins[i].HighLimit;
					dataGridView1.Rows[i].Cells[2].Value = theBins[i].Enabled;

					dataGridView1.Rows[i].Cells[3].Value = ((uint)ushort.Parse(theBins[i].Threshold) * (uint)ushort.Parse(theBins[i].SamplingInterval)).ToString();
                    // At or above 65535 × interval the alarm is marked disabled and the threshold
                    // is locked at exactly that value.
                    if (uint.Parse(dataGridView1[3, i].Value.ToString()) >= (uint)(65535 * ushort.Parse(theBins[i].SamplingInterval)))
                    {
						((DataGridViewCheckBoxCell)dataGridView1.Rows[i].Cells[6]).Value=true;
					    dataGridView1.Rows[i].Cells[3].ReadOnly = true;
					    dataGridView1.Rows[i].Cells[3].Style.ForeColor = Color.Gray;
                        dataGridView1.Rows[i].Cells[3].Value = (65535u * ushort.Parse(theBins[i].SamplingInterval)).ToString();
                        
                    }
                    else
                    {
						((DataGridViewCheckBoxCell)dataGridView1.Rows[i].Cells[6]).Value = false;
					    dataGridView1.Rows[i].Cells[3].ReadOnly = false;
					    dataGridView1.Rows[i].Cells[3].Style.ForeColor = Color.Black;
				    }
				   
					dataGridView1.Rows[i].Cells[4].Value = theBins[i].StoreSample;
					dataGridView1.Rows[i].Cells[5].Value = theBins[i].SamplingInterval;
					
				}

			}
			catch (Exception)
			{
				MessageBox.Show("Error reading the configuration file. Please Check the file and retry to load", "Error", MessageBoxButtons.OK);
			}
            using (this.isADownload)
            {
                isDownload = false;
            }
			this.Enabled=true;
		}

		/// <summary>
		/// Resets a control and, through group boxes, its children: text boxes to "0", check boxes
		/// off, radioButton1 selected and other radio buttons cleared, the grid emptied. The grid
		/// sits inside groupBox6, so it is reached through the recursion; menus and labels are left
		/// alone.
		/// </summary>
		private void ResetGroup(Control ctr)
		{
			if (ctr.GetType() == typeof(TextBox))
			{ ((TextBox)ctr).Text = "0";}
			if (ctr.GetType() == typeof(CheckBox))
			{ ((CheckBox)ctr).Checked = false; }
			if (ctr.GetType() == typeof(RadioButton))
			{
				if (ctr.Name == "radioButton1")
				{ ((RadioButton)ctr).Checked = true; }
				else
				{ ((RadioButton)ctr).Checked = false; }
			}
			if(ctr.GetType()==typeof(DataGridView))
			{ ((DataGridView)ctr).Rows.Clear();}
			if (ctr.GetType() == typeof(GroupBox))
			{ 
				foreach(Control tempctr in ((GroupBox)ctr).Controls)
				{
					this.ResetGroup(tempctr);
				}
			}
		}

		private void newToolStripMenuItem_Click(object sender, EventArgs e)
		{
            NewConf();
		}
		/// <summary>
		/// Blank configuration; returns at once if a bulk update is already running. isDownload is
		/// set so clearing the grid triggers no row handlers.
		/// </summary>
		private void NewConf()
		{
            using (this.isADownload)
            {
                if (isDownload)
                    return;
                isDownload = true;
            }
			foreach (Control theCtr in this.Controls)
			{ ResetGroup(theCtr); }

            using (this.isADownload)
            {
                isDownload = false;
            }
		}

		private void dataGridView1_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
		{
			
		}

		/// <summary>
		/// Gives the caller back its button.
		/// </summary>
		private void Configuration_Form_FormClosed(object sender, FormClosedEventArgs e)
		{
			if(ConfButton!=null)
			{ ConfButton.Enabled=true;}
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
		}

		/// <summary>
		/// After editing, a threshold at or beyond interval × 65535 is locked. An interval is
		/// raised to a multiple of 5 with a minimum of 5, e.g. 32 becomes 35 and 3 becomes 5; the
		/// new value goes in as text, so CellValueChanged re-rounds the threshold.
		/// </summary>
		private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == 3)
			{
				if (dataGridView1[1, e.RowIndex].Value == null)
				{ return; }
				ushort samplingInterval = ushort.Parse(dataGridView1[5, e.RowIndex].Value.ToString());
				if(uint.Parse(dataGridView1[3, e.RowIndex].Value.ToString())>=(uint)(samplingInterval*65535))
				{ dataGridView1[3, e.RowIndex].ReadOnly = true; }
			}
			if (e.ColumnIndex == 5)
			{
				if (dataGridView1[1, e.RowIndex].Value == null)
				{ return; }
				ushort samplingInterval = ushort.Parse(dataGridView1[5, e.RowIndex].Value.ToString());
			    if(samplingInterval <= 5)
			    {dataGridView1[5,e.RowIndex].Value="5";
			     return;}
			    int remainder = samplingInterval %5;
				if(remainder > 0)
				{
				   int raised=samplingInterval + (5-remainder);
				   if (raised > 0xFFFF)
				   { samplingInterval = 0xFFFF; }
				   else
				   { samplingInterval = (ushort)raised; }
				   dataGridView1[5,e.RowIndex].Value=samplingInterval.ToString();
				}
			}
		}

		/// <summary>
		/// Commits any pending cell edit as the pointer reaches the menu, so menu actions read
		/// committed values.
		/// </summary>
		private void menuStrip1_MouseEnter(object sender, EventArgs e)
		{
			dataGridView1.EndEdit();
		}

		/// <summary>
		/// Only warns when the high limit is empty; the edit is not cancelled.
		/// </summary>
		private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if(e.ColumnIndex==1)
			{return;}
			if (dataGridView1[1, e.RowIndex].Value == null)
			{
				MessageBox.Show("Insert a high limit for this bin before any other parameter","Information",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Runs on the worker thread. Progress 10 shows the loader and 100 restores the form, so a
		/// failure also reports 100 before rethrowing, which puts the exception into
		/// RunWorkerCompleted's e.Error.
		/// </summary>
		private void BwConfiguration_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				bwConfiguration.ReportProgress(10);
				TheSSTS.setConfigurationToTag(tempConf);
				bwConfiguration.ReportProgress(100);
			}
			catch (Exception ex)
			{
				bwConfiguration.ReportProgress(100);
				throw ex;
			}
		}

		/// <summary>
		/// Only failures are reported; on success the restore at progress 100 is all that happens.
		/// </summary>
		private void BwConfiguration_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MessageBox.Show("Control that Tag is active or in RF Antenna field or not corrupted", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Runs on the UI thread, so it can touch the form and the loader.
		/// </summary>
		private void BwConfiguration_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			switch (e.ProgressPercentage)
			{
				case 10:
					loaderForm.Show();
					loaderForm.setIndeterminate(true);
					loaderForm.setText("Uploading tag's configuration data ...");
					break;
				case 100:
					this.Text = formTitle;
					this.Enabled = true;
					this.Focus();
					loaderForm.Close();
					break;
			}
		}

		private void bwConfiguration_DoWork_1(object sender, DoWorkEventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The checkbox columns start with "" as their true and false values; the
		/// constructor replaces them with bools for columns 2 and 4, while DisableAlarm keeps the
		/// strings "True" and "False".
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle lowLimitStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle highLimitStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle thresholdStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle samplingIntervalStyle = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Configuration_Form));
			this.dataGridView1 = new DataGridView();
			this.LowLimit = new DataGridViewTextBoxColumn();
			this.HighLimit = new DataGridViewTextBoxColumn();
			this.EnabledCount = new DataGridViewCheckBoxColumn();
			this.Threshold = new DataGridViewTextBoxColumn();
			this.StoreSample = new DataGridViewCheckBoxColumn();
			this.SamplingInterval = new DataGridViewTextBoxColumn();
			this.DisableAlarm = new DataGridViewCheckBoxColumn();
			this.Rowmenu = new ContextMenuStrip(this.components);
			this.toolStripMenuItem2 = new ToolStripMenuItem();
			this.menuStrip1 = new MenuStrip();
			this.fileToolStripMenuItem = new ToolStripMenuItem();
			this.newToolStripMenuItem = new ToolStripMenuItem();
			this.LoadToolStripMenuItem = new ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.refreshFromTagToolStripMenuItem = new ToolStripMenuItem();
			this.upToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.exitToolStripMenuItem = new ToolStripMenuItem();
			this.groupBox2 = new GroupBox();
			this.groupBox1 = new GroupBox();
			this.checkBox5 = new CheckBox();
			this.checkBox2 = new CheckBox();
			this.checkBox1 = new CheckBox();
			this.EtaTBox = new TextBox();
			this.groupBox7 = new GroupBox();
			this.checkBox4 = new CheckBox();
			this.textBox1 = new TextBox();
			this.label2 = new Label();
			this.checkBox3 = new CheckBox();
			this.groupBox3 = new GroupBox();
			this.radioButton3 = new RadioButton();
			this.radioButton1 = new RadioButton();
			this.label1 = new Label();
			this.groupBox6 = new GroupBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.saveFileDialog1 = new SaveFileDialog();
			this.openFileDialog1 = new OpenFileDialog();
			this.toolTip1 = new ToolTip(this.components);
			this.bwConfiguration = new BackgroundWorker();
			((ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.Rowmenu.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToResizeColumns = false;
			this.dataGridView1.AllowUserToResizeRows = false;
			this.dataGridView1.BackgroundColor = SystemColors.ControlLight;
			this.dataGridView1.BorderStyle = BorderStyle.Fixed3D;
			columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			columnHeadersStyle.BackColor = SystemColors.Control;
			columnHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			columnHeadersStyle.ForeColor = SystemColors.WindowText;
			columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
			columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
			columnHeadersStyle.WrapMode = DataGridViewTriState.True;
			this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
			this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
				this.LowLimit,
				this.HighLimit,
				this.EnabledCount,
				this.Threshold,
				this.StoreSample,
				this.SamplingInterval,
				this.DisableAlarm});
			this.dataGridView1.Dock = DockStyle.Fill;
			this.dataGridView1.Location = new Point(3, 16);
			this.dataGridView1.Name = "dataGridView1";
			rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			rowHeadersStyle.BackColor = SystemColors.Control;
			rowHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			rowHeadersStyle.ForeColor = SystemColors.WindowText;
			rowHeadersStyle.Format = "N2";
			rowHeadersStyle.NullValue = null;
			rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
			rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
			rowHeadersStyle.WrapMode = DataGridViewTriState.True;
			this.dataGridView1.RowHeadersDefaultCellStyle = rowHeadersStyle;
			this.dataGridView1.RowTemplate.ContextMenuStrip = this.Rowmenu;
			// Mono's grid never shows its rows' context menu, only its own.
			this.dataGridView1.ContextMenuStrip = this.Rowmenu;
			this.dataGridView1.ScrollBars = ScrollBars.None;
			this.dataGridView1.Size = new Size(479, 405);
			this.dataGridView1.TabIndex = 0;
			this.dataGridView1.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
			this.dataGridView1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
			this.dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
			this.dataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
			this.dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
			this.dataGridView1.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.dataGridView1_RowPostPaint);
			this.dataGridView1.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded_1);
			this.dataGridView1.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.dataGridView1_RowsRemoved);
			this.dataGridView1.KeyDown += new KeyEventHandler(this.dataGridView1_KeyDown);
			// 
			// LowLimit
			// 
			lowLimitStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			lowLimitStyle.ForeColor = Color.Gray;
			this.LowLimit.DefaultCellStyle = lowLimitStyle;
			this.LowLimit.HeaderText = "Low Limit C°";
			this.LowLimit.MaxInputLength = 4;
			this.LowLimit.MinimumWidth = 50;
			this.LowLimit.Name = "LowLimit";
			this.LowLimit.ReadOnly = true;
			this.LowLimit.Resizable = DataGridViewTriState.False;
			this.LowLimit.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.LowLimit.Width = 50;
			// 
			// HighLimit
			// 
			highLimitStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.HighLimit.DefaultCellStyle = highLimitStyle;
			this.HighLimit.HeaderText = "High Limit C°";
			this.HighLimit.MaxInputLength = 4;
			this.HighLimit.MinimumWidth = 50;
			this.HighLimit.Name = "HighLimit";
			this.HighLimit.Resizable = DataGridViewTriState.False;
			this.HighLimit.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.HighLimit.Width = 50;
			// 
			// EnabledCount
			// 
			this.EnabledCount.FalseValue = "";
			this.EnabledCount.HeaderText = "Enable Counter";
			this.EnabledCount.IndeterminateValue = "";
			this.EnabledCount.MinimumWidth = 60;
			this.EnabledCount.Name = "EnabledCount";
			this.EnabledCount.Resizable = DataGridViewTriState.False;
			this.EnabledCount.TrueValue = "";
			this.EnabledCount.Width = 60;
			// 
			// Threshold
			// 
			thresholdStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.Threshold.DefaultCellStyle = thresholdStyle;
			this.Threshold.HeaderText = "Threshold (secs)";
			this.Threshold.MaxInputLength = 9;
			this.Threshold.MinimumWidth = 60;
			this.Threshold.Name = "Threshold";
			this.Threshold.Resizable = DataGridViewTriState.False;
			this.Threshold.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.Threshold.ToolTipText = "Threshold value will round to the lower multiple of the input value.";
			this.Threshold.Width = 80;
			// 
			// StoreSample
			// 
			this.StoreSample.FalseValue = "";
			this.StoreSample.HeaderText = "Store Sample";
			this.StoreSample.IndeterminateValue = "";
			this.StoreSample.MinimumWidth = 60;
			this.StoreSample.Name = "StoreSample";
			this.StoreSample.Resizable = DataGridViewTriState.False;
			this.StoreSample.TrueValue = "";
			this.StoreSample.Width = 60;
			// 
			// SamplingInterval
			// 
			samplingIntervalStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.SamplingInterval.DefaultCellStyle = samplingIntervalStyle;
			this.SamplingInterval.HeaderText = "Sampling Interval (secs)";
			this.SamplingInterval.MaxInputLength = 5;
			this.SamplingInterval.MinimumWidth = 85;
			this.SamplingInterval.Name = "SamplingInterval";
			this.SamplingInterval.Resizable = DataGridViewTriState.False;
			this.SamplingInterval.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.SamplingInterval.ToolTipText = "Samplig interval for this bin. Note: Threshold value is rounded to the lower samplig interval's value multiple of the just input threshold.";
			this.SamplingInterval.Width = 85;
			// 
			// DisableAlarm
			// 
			this.DisableAlarm.FalseValue = "False";
			this.DisableAlarm.HeaderText = "Disable Alarm";
			this.DisableAlarm.IndeterminateValue = "False";
			this.DisableAlarm.Name = "DisableAlarm";
			this.DisableAlarm.Resizable = DataGridViewTriState.False;
			this.DisableAlarm.TrueValue = "True";
			this.DisableAlarm.Width = 50;
			// 
			// Rowmenu
			// 
			this.Rowmenu.Items.AddRange(new ToolStripItem[] {
				this.toolStripMenuItem2});
			this.Rowmenu.Name = "Rowmenu";
			this.Rowmenu.Size = new Size(174, 26);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new Size(173, 22);
			this.toolStripMenuItem2.Text = "Delete selected Bin";
			this.toolStripMenuItem2.Click += new EventHandler(this.toolStripMenuItem2_Click);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new ToolStripItem[] {
				this.fileToolStripMenuItem});
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new Size(502, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			this.menuStrip1.MouseEnter += new EventHandler(this.menuStrip1_MouseEnter);
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.newToolStripMenuItem,
				this.LoadToolStripMenuItem,
				this.saveAsToolStripMenuItem,
				this.toolStripSeparator1,
				this.refreshFromTagToolStripMenuItem,
				this.upToolStripMenuItem,
				this.toolStripSeparator2,
				this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new Size(93, 20);
			this.fileToolStripMenuItem.Text = "Configuration";
			// 
			// newToolStripMenuItem
			// 
			this.newToolStripMenuItem.Name = "newToolStripMenuItem";
			this.newToolStripMenuItem.Size = new Size(162, 22);
			this.newToolStripMenuItem.Text = "New ";
			this.newToolStripMenuItem.Click += new EventHandler(this.newToolStripMenuItem_Click);
			// 
			// LoadToolStripMenuItem
			// 
			this.LoadToolStripMenuItem.Name = "LoadToolStripMenuItem";
			this.LoadToolStripMenuItem.Size = new Size(162, 22);
			this.LoadToolStripMenuItem.Text = "Load...";
			this.LoadToolStripMenuItem.Click += new EventHandler(this.LoadToolStripMenuItem_Click);
			// 
			// saveAsToolStripMenuItem
			// 
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			this.saveAsToolStripMenuItem.Size = new Size(162, 22);
			this.saveAsToolStripMenuItem.Text = "Save...";
			this.saveAsToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(159, 6);
			// 
			// refreshFromTagToolStripMenuItem
			// 
			this.refreshFromTagToolStripMenuItem.Name = "refreshFromTagToolStripMenuItem";
			this.refreshFromTagToolStripMenuItem.Size = new Size(162, 22);
			this.refreshFromTagToolStripMenuItem.Text = "Refresh from tag";
			this.refreshFromTagToolStripMenuItem.Click += new EventHandler(this.refreshFromTagToolStripMenuItem_Click);
			// 
			// upToolStripMenuItem
			// 
			this.upToolStripMenuItem.Name = "upToolStripMenuItem";
			this.upToolStripMenuItem.Size = new Size(162, 22);
			this.upToolStripMenuItem.Text = "Upload to tag";
			this.upToolStripMenuItem.Click += new EventHandler(this.upToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(159, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new Size(162, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.groupBox1);
			this.groupBox2.Controls.Add(this.EtaTBox);
			this.groupBox2.Controls.Add(this.groupBox7);
			this.groupBox2.Controls.Add(this.checkBox3);
			this.groupBox2.Controls.Add(this.groupBox3);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new Point(15, 27);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(467, 196);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "General Settings";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBox5);
			this.groupBox1.Controls.Add(this.checkBox2);
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Location = new Point(272, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(171, 97);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Controls";
			// 
			// checkBox5
			// 
			this.checkBox5.AutoSize = true;
			this.checkBox5.Location = new Point(18, 71);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new Size(91, 17);
			this.checkBox5.TabIndex = 2;
			this.checkBox5.Text = "Enable power";
			this.checkBox5.UseVisualStyleBackColor = true;
			this.checkBox5.Visible = false;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new Point(18, 48);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new Size(116, 17);
			this.checkBox2.TabIndex = 1;
			this.checkBox2.Text = "Disable stop action";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new Point(18, 25);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new Size(145, 17);
			this.checkBox1.TabIndex = 0;
			this.checkBox1.Text = "Enable Start\\Stop Button";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// EtaTBox
			// 
			this.EtaTBox.Location = new Point(86, 32);
			this.EtaTBox.MaxLength = 9;
			this.EtaTBox.Name = "EtaTBox";
			this.EtaTBox.Size = new Size(121, 20);
			this.EtaTBox.TabIndex = 14;
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.checkBox4);
			this.groupBox7.Controls.Add(this.textBox1);
			this.groupBox7.Controls.Add(this.label2);
			this.groupBox7.Location = new Point(6, 99);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new Size(201, 77);
			this.groupBox7.TabIndex = 13;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Start Delay";
			// 
			// checkBox4
			// 
			this.checkBox4.AutoSize = true;
			this.checkBox4.Location = new Point(9, 19);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new Size(59, 17);
			this.checkBox4.TabIndex = 5;
			this.checkBox4.Text = "Enable";
			this.checkBox4.UseVisualStyleBackColor = true;
			// 
			// textBox1
			// 
			this.textBox1.Location = new Point(80, 45);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(115, 20);
			this.textBox1.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(6, 48);
			this.label2.Name = "label2";
			this.label2.Size = new Size(68, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Delay (secs):";
			// 
			// checkBox3
			// 
			this.checkBox3.AutoSize = true;
			this.checkBox3.Location = new Point(12, 67);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new Size(142, 17);
			this.checkBox3.TabIndex = 6;
			this.checkBox3.Text = "Store samples timestamp";
			this.checkBox3.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.radioButton3);
			this.groupBox3.Controls.Add(this.radioButton1);
			this.groupBox3.Location = new Point(272, 19);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new Size(171, 53);
			this.groupBox3.TabIndex = 5;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "RF Sensitivity";
			// 
			// radioButton3
			// 
			this.radioButton3.AutoSize = true;
			this.radioButton3.Location = new Point(106, 23);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new Size(47, 17);
			this.radioButton3.TabIndex = 2;
			this.radioButton3.TabStop = true;
			this.radioButton3.Text = "High";
			this.radioButton3.UseVisualStyleBackColor = true;
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new Point(18, 23);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new Size(68, 17);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Standard";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(9, 35);
			this.label1.Name = "label1";
			this.label1.Size = new Size(71, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "E.T.A. (secs):";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.dataGridView1);
			this.groupBox6.Location = new Point(12, 239);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new Size(485, 424);
			this.groupBox6.TabIndex = 4;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Bin Definitions";
			// 
			// timer1
			// 
			this.timer1.Interval = 20;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// bwConfiguration
			// 
			this.bwConfiguration.WorkerReportsProgress = true;
			this.bwConfiguration.WorkerSupportsCancellation = true;
			this.bwConfiguration.DoWork += new DoWorkEventHandler(this.bwConfiguration_DoWork_1);
			// 
			// Configuration_Form
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.ClientSize = new Size(502, 699);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "Configuration_Form";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "RT0012 Configuration";
			this.FormClosed += new FormClosedEventHandler(this.Configuration_Form_FormClosed);
			this.Load += new EventHandler(this.Configuration_Form_Load);
			((ISupportInitialize)(this.dataGridView1)).EndInit();
			this.Rowmenu.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
	}
}
