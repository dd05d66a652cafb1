// Stand-in for the component suite's PdfViewer (DevExpress.XtraPdfViewer), a renderer that is not
// rebuilt here: it throws for a file that does not start as a PDF does and draws the name of the one it holds.
using System.IO;
using DevExpress.XtraBars;

namespace DevExpress.XtraPdfViewer
{
    public enum PdfViewerToolbarKind { Main }

    public enum PdfZoomMode { FitToWidth }

    public enum PdfNavigationPanePageVisibility { Bookmarks }

    public class PdfViewer : Stubs.DocumentView
    {
        public BarManager MenuManager { get; set; }

        public PdfZoomMode ZoomMode { get; set; }

        public PdfNavigationPanePageVisibility NavigationPanePageVisibility { get; set; }

        public void CreateBars(PdfViewerToolbarKind kind)
        {
            MenuManager.Bars.Add(new Bar { BarName = kind.ToString(), Text = kind + " toolbar", DockStyle = BarDockStyle.Top });
            MenuManager.LayoutBars();
        }

        public void LoadDocument(string path)
        {
            if (!Open(path))
                throw new InvalidDataException(path + " is not a PDF document.");
        }
    }
}
