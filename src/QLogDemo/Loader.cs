/*
 * Shows a borderless, topmost, centered progress window with a bar and a status label; callers
 * switch the bar between marquee and continuous modes, push progress values and set the text.
 */
using System;
using System.Windows.Forms;

namespace QLogDemo
{
    public partial class Loader : Form
    {
        public Loader()
        {
            InitializeComponent();
        }

        public void setIndeterminate(Boolean indeterminate)
        {
            pbLoader.Style = (indeterminate) ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
        }

        public void setProgress(int progress)
        {
            // Values are ignored in marquee mode. Otherwise they must lie within the bar's range,
            // 0..100 since InitializeComponent sets none, or ProgressBar throws
            // ArgumentOutOfRangeException.
            if (!pbLoader.Style.Equals(ProgressBarStyle.Marquee))
            {
                pbLoader.Value = progress;
            }
        }

        public void setText(String text)
        {
            lblLoader.Text = text;
        }
        
    }
}
