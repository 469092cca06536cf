/*
 * Drives the configuration and histogram windows over a test tag. It checks what they show and
 * what they write back, both to the tag's words and to saved files. Each test makes a TestTag,
 * runs its UI steps inside Ui.Run and reaches private controls by field name through Ui.Field.
 * tag[i] reads or sets the register at word address i, as the writes to 0x0B and 0x23 show. Many
 * checks trace derived numbers: seconds as sample count × interval, a count of 0xFFFF shown as a
 * disabled alarm, and histogram bars as counter × interval.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using Xunit;
using ZedGraph;

namespace QLogDemo.Tests
{
    public class FormTests
    {
        static Configuration_Form Open(RTSensor sensor)
        {
            Configuration_Form form = new Configuration_Form(sensor, true);
            form.Show();
            return form;
        }

        static DataGridView Grid(Configuration_Form form)
        {
            return Ui.Field<DataGridView>(form, "dataGridView1");
        }

        static void Click(object form, string menuItem)
        {
            // PerformClick raises Click synchronously, so an exception from a handler reaches the
            // caller, as the refresh test relies on.
            Ui.Field<ToolStripMenuItem>(form, menuItem).PerformClick();
        }

        static string[] Column(DataGridView grid, int column)
        {
            // Skips the new-row placeholder; every other row must have a value in that column.
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[column].Value.ToString()).ToArray();
        }

        // A bin as the grid fills a user's new row, whose high limit is still being typed.
        static void TypeANewBin(DataGridView grid, string highLimit)
        {
            // Lowers bin 2's high limit from 85 so a new bin can sit above it. Row 3 then gets
            // interval 30 and a high limit that is typed but not committed.
            grid[1, 2].Value = 60.0;
            grid.Rows.Add();
            grid[5, 3].Value = 30;
            Type(grid, 1, 3, highLimit);
        }

        // Text typed in a cell and not yet committed.
        static void Type(DataGridView grid, int column, int row, string text)
        {
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(false);
            // Text set on the editing control stays uncommitted. The tests below show save and
            // upload taking such text in (70) or refusing it (0 or empty).
            grid.EditingControl.Text = text;
        }

        [Fact]
        public void ConfigurationButtonOpensTheFormAndIsDisabledUntilItCloses()
        {
            using (TestTag tag = new TestTag())
                Ui.Run(() =>
                {
                    MainForm main = new MainForm(tag.Sensor);
                    main.Show();
                    Button button = Ui.Field<Button>(main, "btnConfiguration");
                    button.PerformClick();
                    // Single also checks that exactly one configuration form is open.
                    Configuration_Form form = Application.OpenForms.OfType<Configuration_Form>().Single();
                    Assert.False(button.Enabled);
                    form.Close();
                    Assert.True(button.Enabled);
                });
        }

        [Fact]
        public void FormShowsTheTagsBins()
        {
            using (TestTag tag = new TestTag())
                Ui.Run(() =>
                {
                    Configuration_Form form = Open(tag.Sensor);
                    DataGridView grid = Grid(form);
                    // Each low limit is the previous bin's high limit; the first starts at −20 and
                    // the last high limit is 85.
                    Assert.Equal(new[] { "-20", "-5", "8" }, Column(grid, 0));
                    Assert.Equal(new[] { "-5", "8", "85" }, Column(grid, 1));
                    // Seconds are count × interval; the 0xFFFF bin shows its alarm disabled.
                    Assert.Equal(new[] { "600", "3600", "19660500" }, Column(grid, 3));
                    Assert.Equal(new[] { "False", "False", "True" }, Column(grid, 6));
                    Assert.True(grid[3, 2].ReadOnly);
                    Assert.Equal(new[] { "True", "True", "False" }, Column(grid, 4));
                    // textBox1 is the start delay; uploading 900 puts 900 in word 0x0B.
                    Assert.Equal("600", Ui.Field<TextBox>(form, "textBox1").Text);
                    Assert.Equal("86400", Ui.Field<TextBox>(form, "EtaTBox").Text);
                    Assert.True(Ui.Field<RadioButton>(form, "radioButton3").Checked);
                    // The Controls group is for RT0016 tags only.
                    Assert.False(Ui.Field<GroupBox>(form, "groupBox1").Enabled);
                });
        }

        [Fact]
        public void FormStartsBlankOnAResetTagOrWhenAskedTo()
        {
            using (TestTag tag = new TestTag())
                Ui.Run(() =>
                {
                    Configuration_Form form = new Configuration_Form(tag.Sensor, true);
                    // Called before Show, this makes the form open with only the placeholder row.
                    form.ShowConfigurationOnLoad();
                    form.Show();
                    Assert.Equal(1, Grid(form).Rows.Count);

                    // Zeroing the high-limit words 0x13 to 0x22 makes every limit 0, as on a reset
                    // tag.
                    for (int i = 0x13; i <= 0x22; i++)
                        tag[i] = 0;
                    Assert.Equal(1, Grid(Open(tag.Sensor)).Rows.Count);
                });
        }

        [Fact]
        public void UploadWritesTheEditedValuesToTheTag()
        {
            using (TestTag tag = new TestTag())
            {
                // 0x04 lies outside the configuration's CONTROL mask, so it survives the upload,
                // as the check on 0x0A shows.
                tag[0x0A] |= 0x04;
                Ui.Run(() =>
                {
                    Configuration_Form form = Open(tag.Sensor);
                    DataGridView grid = Grid(form);
                    // An interval of 0 still being typed is refused with a message.
                    Type(grid, 5, 0, "0");
                    using (Ui.Answer(tag.Path + ".none"))
                        Click(form, "upToolStripMenuItem");
                    Assert.True(form.Enabled);
                    grid.CancelEdit();

                    Ui.Field<TextBox>(form, "textBox1").Text = "900";
                    Ui.Field<CheckBox>(form, "checkBox4").Checked = false;
                    // Raising bin 1's high limit moves bin 2's low limit with it.
                    grid[1, 1].Value = 10.0;
                    Assert.Equal("10", grid[0, 2].Value.ToString());
                    TypeANewBin(grid, "70");
                    Click(form, "upToolStripMenuItem");
                    BackgroundWorker worker = Ui.Field<BackgroundWorker>(form, "bwConfiguration");
                    // Upload runs on the form's BackgroundWorker, so the checks wait until it is
                    // no longer busy.
                    Ui.Pump(() => !worker.IsBusy);
                    Assert.True(form.Enabled);
                });
                Assert.Equal(900, tag[0x0B]);
                Assert.Equal(0x04 | 0x02 | 0x10, tag[0x0A]);
                Configuration conf = tag.Sensor.getConfigurationFromTag();
                ConfigurationBinsBin[] bins = ((ConfigurationBins)conf.Items[1]).Bin;
                // The limits −5, 10, 60, 70 rise strictly and the padding repeats 70, so four bins
                // come back. The typed 70 was taken in even though it was never committed.
                Assert.Equal(new[] { "-5", "10", "60", "70" }, bins.Select(b => b.HighLimit));
                // Bin 2 keeps 65535, so its alarm stays disabled.
                Assert.Equal(new[] { "10", "120", "65535", "1" }, bins.Select(b => b.Threshold));
                Assert.Equal(new[] { "60", "30", "300", "30" }, bins.Select(b => b.SamplingInterval));
            }
        }

        [Fact]
        public void RefreshShowsTheTagAsItIsNow()
        {
            using (TestTag tag = new TestTag())
                Ui.Run(() =>
                {
                    Configuration_Form form = Open(tag.Sensor);
                    // Word 0x23 is bin 0's interval, so its seconds become 10 × 120 = 1200. The 4
                    // rows are three bins plus the placeholder.
                    tag[0x23] = 120;
                    Click(form, "refreshFromTagToolStripMenuItem");
                    DataGridView grid = Grid(form);
                    Assert.Equal("120", grid[5, 0].Value.ToString());
                    Assert.Equal("1200", grid[3, 0].Value.ToString());
                    Assert.Equal(4, grid.Rows.Count);

                    // With the tag gone the error goes on to the program, and the form stays usable.
                    string title = form.Text;
                    // With the tag's file moved away, the next read of the tag fails.
                    File.Move(tag.Path, tag.Path + ".away");
                    Assert.ThrowsAny<System.Exception>(() => Click(form, "refreshFromTagToolStripMenuItem"));
                    Assert.True(form.Enabled);
                    Assert.Equal(title, form.Text);
                    // Rounding still works after the failure.
                    grid[3, 0].Value = "1000";
                    Assert.Equal("960", grid[3, 0].Value.ToString());
                });
        }

        [Fact]
        public void NewClearsTheForm()
        {
            using (TestTag tag = new TestTag())
                Ui.Run(() =>
                {
                    Configuration_Form form = Open(tag.Sensor);
                    Click(form, "newToolStripMenuItem");
                    Assert.Equal(1, Grid(form).Rows.Count);
                    Assert.Equal("0", Ui.Field<TextBox>(form, "textBox1").Text);
                    Assert.Equal("0", Ui.Field<TextBox>(form, "EtaTBox").Text);
                    Assert.False(Ui.Field<CheckBox>(form, "checkBox4").Checked);
                    Assert.True(Ui.Field<RadioButton>(form, "radioButton1").Checked);
                });
        }

        [Fact]
        public void GridRoundsThresholdsAndIntervals()
        {
            using (TestTag tag = new TestTag())
                Ui.Run(() =>
                {
                    Configuration_Form form = Open(tag.Sensor);
                    DataGridView grid = Grid(form);
                    grid[3, 0].Value = "1000";
                    // 1000 / 60 = 16.67 samples, kept as 16, so 16 × 60 = 960.
                    Assert.Equal("960", grid[3, 0].Value.ToString());
                    // 65535 samples or more: capped there, alarm disabled.
                    grid[3, 1].Value = "3000000";
                    // 3000000 / 30 = 100000 samples, above 65535, so the value becomes 65535 × 30
                    // = 1966050.
                    Assert.Equal((65535u * 30).ToString(), grid[3, 1].Value.ToString());
                    Assert.Equal("True", grid[6, 1].Value.ToString());
                    // An interval rises to a multiple of 5 when its edit ends.
                    grid[5, 0].Value = "12";
                    // Setting Value ends no edit, so the handler is called directly; 12 rises to
                    // 15.
                    Ui.Call(form, "dataGridView1_CellEndEdit", grid, new DataGridViewCellEventArgs(5, 0));
                    Assert.Equal("15", grid[5, 0].Value.ToString());

                    // At 16 bins the new-row placeholder is read-only, and a bin added past them goes.
                    while (grid.Rows.Count < 17)
                        grid.Rows.Add();
                    // Row 16 is the placeholder after 16 bin rows.
                    Assert.True(grid.Rows[16].ReadOnly);
                    grid.Rows.Add();
                    Assert.Equal(17, grid.Rows.Count);
                });
        }

        [Fact]
        public void SaveWritesThresholdsAsSampleCountsAndLeavesOutOptionsThatAreOff()
        {
            using (TestTag tag = new TestTag())
            {
                Ui.Run(() =>
                {
                    Configuration_Form form = Open(tag.Sensor);
                    DataGridView grid = Grid(form);
                    // Save takes in the uncommitted 70 just as upload does.
                    TypeANewBin(grid, "70");
                    using (Ui.Answer(tag.Path + ".xml"))
                        Click(form, "saveAsToolStripMenuItem");
                    Assert.True(form.Enabled);

                    // An interval emptied and not yet committed is refused with a message.
                    Type(grid, 5, 0, "");
                    using (Ui.Answer(tag.Path + ".refused.xml"))
                        Click(form, "saveAsToolStripMenuItem");
                    Assert.True(form.Enabled);
                    // A refused save writes no file at all.
                    Assert.False(File.Exists(tag.Path + ".refused.xml"));
                    grid[3, 0].Value = "1000";
                    Assert.Equal("960", grid[3, 0].Value.ToString());
                });
                // Elements are matched by local name, so the check holds whatever namespace the
                // serializer writes.
                XElement[] bins = XDocument.Load(tag.Path + ".xml").Descendants().Where(e => e.Name.LocalName == "Bin").ToArray();
                Assert.Equal(new[] { "-5", "8", "60", "70" }, bins.Select(b => Child(b, "HighLimit")));
                Assert.Equal(new[] { "10", "120", "65535", "1" }, bins.Select(b => Child(b, "Threshold")));
                Assert.Equal(new[] { "60", "30", "300", "30" }, bins.Select(b => Child(b, "SamplingInterval")));
                // A bin whose sample storing is off gets no StoreSample element.
                Assert.Equal(new[] { "true", "true", null, "true" }, bins.Select(b => Child(b, "StoreSample")));
            }
        }

        [Fact]
        public void SaveAndUploadTurnSampleTimestampsOffWhenNoBinStoresItsSample()
        {
            using (TestTag tag = new TestTag())
            {
                // Each action gets a fresh form on the same tag. The save runs first, so the file
                // checked below comes from it and the tag checks come from the upload.
                foreach (string item in new[] { "saveAsToolStripMenuItem", "upToolStripMenuItem" })
                    Ui.Run(() =>
                    {
                        Configuration_Form form = Open(tag.Sensor);
                        DataGridView grid = Grid(form);
                        grid[4, 0].Value = false;
                        grid[4, 1].Value = false;
                        // A bin added as under Mono: high limit, then threshold; Store Sample never set.
                        grid[1, 2].Value = 60.0;
                        grid.Rows.Add();
                        grid[1, 3].Value = 70.0;
                        grid[3, 3].Value = 30;
                        // The new bin's Store Sample cell stays null, and both actions treat it as
                        // off.
                        Assert.Null(grid[4, 3].Value);
                        BackgroundWorker worker = Ui.Field<BackgroundWorker>(form, "bwConfiguration");
                        using (Ui.Answer(tag.Path + ".xml"))
                        {
                            Click(form, item);
                            Ui.Pump(() => !worker.IsBusy);
                        }
                        // checkBox3 is cleared once no bin stores its sample, matching the missing
                        // StoreSampleTime element and the tag's read-back.
                        Assert.False(Ui.Field<CheckBox>(form, "checkBox3").Checked);
                    });
                Assert.DoesNotContain(XDocument.Load(tag.Path + ".xml").Descendants(), e => e.Name.LocalName == "StoreSampleTime");
                // The limits −5, 8, 60, 70 rise strictly, so there are four bins.
                Assert.Equal(4, tag.Sensor.NewCountBins());
                Assert.False(((ConfigurationGeneralConf)tag.Sensor.getConfigurationFromTag().Items[0]).StoreSampleTime);
            }
        }

        static string Child(XElement e, string name)
        {
            return e.Elements().Where(c => c.Name.LocalName == name).Select(c => c.Value).SingleOrDefault();
        }

        [Fact]
        public void LoadFillsTheGridFromAFileAndKeepsItWhenTheFileIsNoConfiguration()
        {
            using (TestTag tag = new TestTag())
            {
                using (StreamWriter w = new StreamWriter(tag.Path + ".xml"))
                    new XmlSerializer(typeof(Configuration)).Serialize(w, tag.Sensor.getConfigurationFromTag());
                Ui.Run(() =>
                {
                    Configuration_Form form = Open(tag.Sensor);
                    DataGridView grid = Grid(form);
                    Click(form, "newToolStripMenuItem");
                    using (Ui.Answer(tag.Path + ".xml"))
                        Click(form, "LoadToolStripMenuItem");
                    Assert.Equal(new[] { "-20", "-5", "8" }, Column(grid, 0));
                    Assert.Equal(new[] { "600", "3600", "19660500" }, Column(grid, 3));
                    Assert.Equal(new[] { "False", "False", "True" }, Column(grid, 6));
                    Assert.Equal("86400", Ui.Field<TextBox>(form, "EtaTBox").Text);

                    // A well-formed file with another root element leaves the grid as it was.
                    File.WriteAllText(tag.Path + ".other.xml", "<Other />");
                    using (Ui.Answer(tag.Path + ".other.xml"))
                        Click(form, "LoadToolStripMenuItem");
                    Assert.Equal(new[] { "600", "3600", "19660500" }, Column(grid, 3));
                    Assert.True(form.Enabled);
                });
            }
        }

        [Fact]
        public void DumpWritesTimesInBinsAndThresholds()
        {
            using (TestTag tag = new TestTag())
            {
                Ui.Run(() =>
                {
                    HistogramsBin histogram = new HistogramsBin(tag.Sensor, new Button());
                    histogram.Show();
                    using (Ui.Answer(tag.Path + ".txt"))
                        Ui.Field<Button>(histogram, "button2").PerformClick();
                });
                // Skips three header lines and collapses runs of white space, leaving each bin's
                // time in bin and threshold seconds.
                string[] lines = File.ReadAllLines(tag.Path + ".txt").Skip(3).Select(l => string.Join(" ", l.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries))).ToArray();
                // Times are counter × interval: 720 = 12 × 60, 2700 = 90 × 30 and 12000 = 40 ×
                // 300. −1 marks the disabled alarm.
                Assert.Equal(new[] { "720 600", "2700 3600", "12000 -1" }, lines);
            }
        }

        [Fact]
        public void HistogramDrawsIntervalTimesCounterAndFollowsRefresh()
        {
            using (TestTag tag = new TestTag())
                Ui.Run(() =>
                {
                    Button button = new Button();
                    HistogramsBin histogram = new HistogramsBin(tag.Sensor, button);
                    histogram.Show();
                    Assert.False(button.Enabled);
                    CurveList curves = Ui.Field<ZedGraphControl>(histogram, "zedGraphControl2").GraphPane.CurveList;
                    // The first curve holds threshold seconds, with −1 for bin 2's disabled alarm.
                    // The last holds time in bin.
                    Assert.Equal(new double[] { 600, 3600, -1 }, Heights(curves[0]));
                    Assert.Equal(new double[] { 720, 2700, 12000 }, Heights(curves.Last()));

                    // Word 0x57 is bin 1's counter; after button1 its bar is 100 × 30 = 3000.
                    tag[0x57] = 100;
                    Ui.Field<Button>(histogram, "button1").PerformClick();
                    curves = Ui.Field<ZedGraphControl>(histogram, "zedGraphControl2").GraphPane.CurveList;
                    Assert.Equal(new double[] { 720, 3000, 12000 }, Heights(curves.Last()));
                    histogram.Close();
                    // Closing the window enables the button given to its constructor again.
                    Assert.True(button.Enabled);
                });
        }

        static double[] Heights(CurveItem bars)
        {
            // The Y of every point in order, one per bin.
            return Enumerable.Range(0, bars.Points.Count).Select(i => bars.Points[i].Y).ToArray();
        }
    }
}
