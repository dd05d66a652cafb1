// Shared part of the two viewer stand-ins (PdfViewer and AxAcroPDF): holds a file that starts as a
// PDF does and draws its name; no page is rendered.
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Stubs
{
    public abstract class DocumentView : Control
    {
        private string m_document;

        protected bool Open(string path)
        {
            byte[] head = new byte[5];
            using (FileStream stream = File.OpenRead(path))
                stream.Read(head, 0, head.Length);
            if (Encoding.ASCII.GetString(head) != "%PDF-")
                return false;
            m_document = path;
            Invalidate();
            return true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Path.GetFileName(m_document), Font, new Point(8, 8), ForeColor);
        }
    }
}
