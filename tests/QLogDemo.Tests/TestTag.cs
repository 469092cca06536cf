/*
 * TestTag gives each test its own writable copy of the stub tag file and opens it through the
 * CAENRFID reader API. It exposes the RTSensor along with word-level access to that file. Ui runs
 * Windows Forms code on one shared STA thread, answers modal dialogs from a timer and reaches
 * non-public members by reflection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CAENRFIDLibrary;

namespace QLogDemo.Tests
{
    /// <summary>
    /// A temporary copy of stubs/tag.txt, opened through the reader stand-in as Program opens it.
    /// </summary>
    sealed class TestTag : IDisposable
    {
        public readonly string Path = System.IO.Path.GetTempFileName();
        public readonly RTSensor Sensor;

        public TestTag()
        {
            // GetTempFileName has already created the file, so the copy must overwrite it. The
            // stub file is expected next to the test assembly.
            File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tag.txt"), Path, true);
            CAENRFIDReader reader = new CAENRFIDReader();
            reader.Connect(CAENRFIDPort.CAENRFID_RS232, Path);
            CAENRFIDLogicalSource source = reader.GetSource("Source_0");
            Sensor = new RTSensor(source, source.InventoryTag()[0]);
        }

        public ushort[] Words()
        {
            // A null separator splits on any whitespace, and each token is parsed as hex, so a
            // non-hex token or one above FFFF throws. The file is reread on every call, so the
            // sensor's writes show at once.
            return Array.ConvertAll(File.ReadAllText(Path).Split((char[])null, StringSplitOptions.RemoveEmptyEntries), w => Convert.ToUInt16(w, 16));
        }

        public ushort this[int address]
        {
            get { return Words()[address]; }
            set
            {
                ushort[] words = Words();
                words[address] = value;
                // The whole file is rewritten as space-separated four-digit uppercase hex, the
                // same form that Words parses.
                File.WriteAllText(Path, string.Join(" ", Array.ConvertAll(words, w => w.ToString("X4"))));
            }
        }

        public void Dispose()
        {
            // Also the files that tests save beside it, named Path + an extension.
            foreach (string file in Directory.GetFiles(System.IO.Path.GetDirectoryName(Path), System.IO.Path.GetFileName(Path) + "*"))
                File.Delete(file);
        }
    }

    /// <summary>
    /// Runs form tests on one STA thread, and reaches the forms' private members.
    /// </summary>
    static class Ui
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            // Actions run one at a time for the life of the process. As a background thread it
            // does not keep the test host alive, and Windows Forms dialogs need STA.
            Thread thread = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    // The exception is captured here and rethrown on the calling thread with its
                    // original stack trace.
                    try { body(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally
                    {
                        // The forms are copied to a list first because closing one changes
                        // OpenForms. Closing them all lets the next body start with no forms open.
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null) error.Throw();
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Until disposed, answers each modal dialog as a user would: a file dialog gets the path
        /// in its file-name box and its Save/Open button clicked, a message box is closed.
        /// </summary>
        public static IDisposable Answer(string path)
        {
            // A Windows Forms timer ticks only on its creating thread while that thread pumps
            // messages. A modal dialog's own loop does so, which means Answer belongs inside a Run
            // body, before the dialog opens.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    // An editable combo box is taken as the file-name box, and a dialog without
                    // one is simply closed.
                    ComboBox name = Controls(dialog).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle != ComboBoxStyle.DropDownList);
                    if (name == null)
                        dialog.Close();
                    else
                    {
                        name.Text = path;
                        dialog.AcceptButton.PerformClick();
                    }
                }
            };
            timer.Start();
            return timer;
        }

        static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        /// <summary>
        /// On timeout Pump simply returns, leaving the caller's next check to fail.
        /// </summary>
        public static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
