using System.Windows.Forms;

namespace PELDEBEX.Library.FormLibrary
{
    public static class PELDEBEXMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Modal: blocks the calling thread until closed, then returns the button chosen.
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
