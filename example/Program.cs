using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using log4net.Config;
using PELDEBEX.Library.PDFViewer;

// Hosts both viewer controls side by side and does a caller's part: given a PDF file's path, it
// reads the file in chunks on a worker thread as a download would, reporting the progress to both
// controls, then shows the file in both.
internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        BasicConfigurator.Configure();
        var first = new CtrlPDFViewer { Dock = DockStyle.Fill };
        var second = new ctrlPDFViewer { Dock = DockStyle.Fill };
        var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
        table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
        table.Controls.Add(first, 0, 0);
        table.Controls.Add(second, 1, 0);
        var form = new Form { Text = "PDF viewers", Width = 1280, Height = 600 };
        form.Controls.Add(table);
        if (args.Length > 0)
            form.Shown += (s, e) => new Thread(() => Download(args[0], first, second)) { IsBackground = true }.Start();
        Application.Run(form);
    }

    private static void Download(string path, CtrlPDFViewer first, ctrlPDFViewer second)
    {
        var buffer = new byte[4096];
        int total = (int)new FileInfo(path).Length;
        int received = 0;
        using (FileStream stream = File.OpenRead(path))
        {
            for (int count; (count = stream.Read(buffer, 0, buffer.Length)) > 0;)
            {
                received += count;
                first.Loading(total, received);
                second.Loading(total, received);
            }
        }
        first.LoadFile(path);
        second.LoadFile(path);
    }
}
