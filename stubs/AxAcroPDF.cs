// Stand-in for the Acrobat Reader ActiveX control (AxAcroPDFLib.AxAcroPDF), a host program that is
// not rebuilt here and has no COM: it takes a file that starts as a PDF does and draws its name.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxAcroPDFLib
{
    public class AxAcroPDF : Stubs.DocumentView, ISupportInitialize
    {
        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public bool LoadFile(string fileName)
        {
            return Open(fileName);
        }
    }
}
