using System;
using System.Windows.Forms;
using CAENRFIDLibrary;

namespace QLogDemo
{
    static class Program
    {
        /// <summary>
        /// The reader's address is the first argument. With no argument, or no tag in the field,
        /// a message says so and the program ends; else the main window runs on the first tag.
        /// An error in a window's handler, such as the tag leaving the field, shows its message.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // As on .NET, an error that escapes a window's handler is shown and the program goes on.
            Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.Message, "Error", MessageBoxButtons.OK);
            if (args.Length == 0)
            {
                MessageBox.Show("Give the reader's address as the first argument.", "Error", MessageBoxButtons.OK);
                return;
            }
            CAENRFIDReader reader = new CAENRFIDReader();
            reader.Connect(CAENRFIDPort.CAENRFID_RS232, args[0]);
            CAENRFIDLogicalSource source = reader.GetSource("Source_0");
            CAENRFIDTag[] tags = source.InventoryTag();
            if (tags == null || tags.Length == 0)
                MessageBox.Show("No tag in the field of the reader at " + args[0] + ".", "Error", MessageBoxButtons.OK);
            else
                Application.Run(new MainForm(new RTSensor(source, tags[0])));
            reader.Disconnect();
        }
    }
}
