using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using log4net;
using log4net.Appender;
using log4net.Config;
using PELDEBEX.Client.Global;
using PELDEBEX.Library.PDFViewer;
using PELDEBEX.Utils.Common;
using Stubs;
using Xunit;

// Both controls are driven as a caller does, on one UI thread with its own message loop; what they
// show is read from their child controls.
public class ViewerTests
{
    private static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "viewer-tests-" + Guid.NewGuid().ToString("N"))).FullName;

    // One document for every successful load: CtrlPDFViewer's temp copy gets the same name for every
    // document, so only the first one copied in a process shows.
    private static readonly string Pdf = Write("doc.pdf", "%PDF-1.4\n%%EOF\n");

    /// <summary>
    /// Counts message boxes closed by the timer; a test compares it before and after its calls to
    /// count the dialogs they opened.
    /// </summary>
    private static int s_closedDialogs;

    private static readonly Form Host = StartUi();

    private static string Write(string name, string text)
    {
        string path = Path.Combine(Folder, name);
        File.WriteAllText(path, text);
        return path;
    }

    private static Form StartUi()
    {
        // A control touched from a thread other than its own then throws, as it would on Windows.
        Control.CheckForIllegalCrossThreadCalls = true;
        var ready = new ManualResetEventSlim();
        Form host = null;
        var thread = new Thread(() =>
        {
            host = new Form { Width = 700, Height = 500 };
            // Closes each message box that a control opens, so a failing load cannot block the run.
            var closer = new System.Windows.Forms.Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != host).ToList())
                {
                    dialog.Close();
                    s_closedDialogs++;
                }
            };
            host.Shown += (s, e) => { closer.Start(); ready.Set(); };
            Application.Run(host);
        }) { IsBackground = true };
        // WinForms and COM controls need a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // Waits for Shown, when the host has a handle for Invoke and the timer is running.
        ready.Wait();
        return host;
    }

    private static T Ui<T>(Func<T> func)
    {
        // Runs func on the UI thread and waits; an exception it throws is rethrown here.
        return (T)Host.Invoke(func);
    }

    private static dynamic Create(Type type)
    {
        return Ui(() =>
        {
            var viewer = (Control)Activator.CreateInstance(type);
            viewer.Dock = DockStyle.Fill;
            // Clear removes the previous viewer without disposing it.
            Host.Controls.Clear();
            Host.Controls.Add(viewer);
            return viewer;
        });
    }

    private static T Find<T>(Control root) where T : Control
    {
        return root.Controls.OfType<T>().FirstOrDefault() ?? root.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
    }

    // What the control shows: is the document visible, is the blank panel visible, the progress
    // bar's value and maximum, the progress label and the status caption.
    private static (bool document, bool blank, bool progress, object value, int maximum, string label, string status) Shown(Control viewer)
    {
        return Ui(() =>
        {
            var bar = Find<ProgressBarControl>(viewer);
            var status = Find<BarDockControl>(viewer).Manager.Items.OfType<BarStaticItem>().Single();
            return (Find<DocumentView>(viewer)?.Visible == true, bar.Parent.Visible, bar.Visible, bar.EditValue, bar.Properties.Maximum, Find<Label>(viewer).Text, status.Caption);
        });
    }

    [Theory]
    [InlineData(typeof(CtrlPDFViewer))]
    [InlineData(typeof(ctrlPDFViewer))]
    public void LoadFileShowsTheDocumentAndItsSize(Type type)
    {
        dynamic viewer = Create(type);
        // Called on the UI thread, so Navigate applies the request at once instead of posting it.
        Ui(() => { viewer.LoadFile(Pdf); return 0; });

        var shown = Shown((Control)viewer);
        Assert.True(shown.document);
        Assert.False(shown.blank);
        Assert.EndsWith(Format.FormatSize(new FileInfo(Pdf).Length), shown.status);
    }

    [Theory]
    [InlineData(typeof(CtrlPDFViewer))]
    [InlineData(typeof(ctrlPDFViewer))]
    public void LoadingShowsTheProgress(Type type)
    {
        dynamic viewer = Create(type);
        Ui(() => { viewer.LoadFile(Pdf); viewer.Loading(2048, 512); return 0; });

        var shown = Shown((Control)viewer);
        Assert.False(shown.document);
        Assert.True(shown.blank && shown.progress);
        Assert.Equal(512, shown.value);
        Assert.Equal(2048, shown.maximum);
        // Only ctrlPDFViewer's label text is checked: FormatSize gives "512 B" and "2 KB".
        if (type == typeof(ctrlPDFViewer))
            Assert.Equal("512 B of 2 KB", shown.label);
    }

    [Theory]
    [InlineData(typeof(CtrlPDFViewer))]
    [InlineData(typeof(ctrlPDFViewer))]
    public void ResetAndAMissingPathShowTheBlankPanel(Type type)
    {
        dynamic viewer = Create(type);
        int dialogs = s_closedDialogs;
        foreach (Action<dynamic> blank in new Action<dynamic>[] { v => v.Reset(), v => v.LoadFile(null), v => v.LoadFile(Path.Combine(Folder, "missing.pdf")) })
        {
            // Each case first loads the document, so what is checked is that it gets hidden.
            Ui(() => { viewer.LoadFile(Pdf); blank(viewer); return 0; });

            var shown = Shown((Control)viewer);
            Assert.False(shown.document);
            Assert.True(shown.blank);
        }
        Assert.Equal(dialogs, s_closedDialogs);
    }

    [Theory]
    [InlineData(typeof(CtrlPDFViewer))]
    [InlineData(typeof(ctrlPDFViewer))]
    public void AFailedLoadIsLoggedAndToldAndShowsTheBlankPanel(Type type)
    {
        var log = new MemoryAppender();
        // Captures what ctrlPDFViewer's log4net logger writes, through the repository of its
        // assembly.
        BasicConfigurator.Configure(LogManager.GetRepository(typeof(ctrlPDFViewer).Assembly), log);
        string locked = Write("locked-" + type.Name + ".pdf", "%PDF-1.4\n");
        dynamic viewer = Create(type);
        int dialogs = s_closedDialogs;
        // The load runs inside the using, so the file stays locked without sharing while it is
        // copied.
        using (File.Open(locked, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            Ui(() => { viewer.LoadFile(Pdf); viewer.LoadFile(locked); return 0; });

        var shown = Shown((Control)viewer);
        Assert.False(shown.document);
        Assert.True(shown.blank);
        // MessageBox.Show blocks inside the Ui call until the timer closes it, so the count has
        // already risen when Invoke returns.
        Assert.Equal(dialogs + 1, s_closedDialogs);
        if (type == typeof(ctrlPDFViewer))
            Assert.Contains(log.GetEvents(), e => e.Level == log4net.Core.Level.Error);
    }

    [Theory]
    [InlineData(typeof(CtrlPDFViewer))]
    [InlineData(typeof(ctrlPDFViewer))]
    public void TheSamePathTwiceReusesOneTempCopy(Type type)
    {
        dynamic viewer = Create(type);
        Ui(() => { viewer.LoadFile(Pdf); return 0; });
        int copies = Directory.GetFiles(Global.TempPath).Length;
        // "." resolves to the same full path, so no second copy may appear.
        Ui(() => { viewer.LoadFile(Path.Combine(Folder, ".", "doc.pdf")); return 0; });

        Assert.Equal(copies, Directory.GetFiles(Global.TempPath).Length);
        Assert.True(Shown((Control)viewer).document);
    }

    [Theory]
    [InlineData(typeof(CtrlPDFViewer))]
    [InlineData(typeof(ctrlPDFViewer))]
    public void CallsFromAnotherThreadRunInTheOrderPosted(Type type)
    {
        dynamic viewer = Create(type);
        // Called from the test thread, so these three are posted; Shown's Invoke is queued after
        // them and sees them all applied.
        viewer.Loading(100, 10);
        viewer.Loading(100, 60);
        viewer.LoadFile(Pdf);

        var shown = Shown((Control)viewer);
        Assert.True(shown.document);
        // LoadFile leaves the progress bar's value as the last Loading set it.
        Assert.Equal(60, shown.value);
    }

    [Theory]
    [InlineData(typeof(CtrlPDFViewer))]
    [InlineData(typeof(ctrlPDFViewer))]
    public void UnloadReleasesTheViewerAndLaterRequestsDoNothing(Type type)
    {
        dynamic viewer = Create(type);
        // Taken before Unload, which disposes the viewer and clears the field.
        DocumentView document = Ui(() => Find<DocumentView>(viewer));
        Ui(() => { viewer.Unload(); return 0; });
        // Must not throw: every request after Unload is dropped.
        Ui(() => { viewer.LoadFile(Pdf); viewer.Loading(100, 10); viewer.Reset(); return 0; });

        Assert.True(document.IsDisposed);
        Ui(() => { viewer.Dispose(); return 0; });
        Assert.True(viewer.IsDisposed);
    }

    [Fact]
    public void CtrlPDFViewerCreatesTheMainToolbar()
    {
        Control viewer = Create(typeof(CtrlPDFViewer));

        BarManager manager = Ui(() => Find<BarDockControl>(viewer).Manager);
        Assert.Contains(manager.Bars, bar => bar.DockStyle == BarDockStyle.Top);
        // One top bar makes the top dock one row high, Font.Height + 8 pixels.
        Assert.True(Ui(() => manager.DockControls.Single(dock => dock.Dock == DockStyle.Top).Height) > 0);
    }
}
