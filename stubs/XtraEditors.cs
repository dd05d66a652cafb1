// Stand-in for the component suite's editors (DevExpress.XtraEditors): only the members that the
// two viewer controls use. The progress bar draws its EditValue within Minimum..Maximum.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Empty in this stub; DevExpress's XtraUserControl adds LookAndFeel skinning.
    /// </summary>
    public class XtraUserControl : UserControl
    {
    }

    public class ProgressBarProperties : ISupportInitialize
    {
        public int Minimum { get; set; }

        public int Maximum { get; set; } = 100;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ProgressBarControl : Control
    {
        private object m_editValue;

        public ProgressBarControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public ProgressBarProperties Properties { get; } = new ProgressBarProperties();

        public object EditValue
        {
            get { return m_editValue; }
            set { m_editValue = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int range = Math.Max(1, Properties.Maximum - Properties.Minimum);
            int value = Math.Min(Math.Max(Convert.ToInt32(m_editValue) - Properties.Minimum, 0), range);
            e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, 0, (int)((long)Width * value / range), Height);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }
    }
}
