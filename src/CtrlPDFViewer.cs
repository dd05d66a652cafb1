/*
 * Hosts a PDF viewer in a user control that switches between three views: a blank panel, a panel
 * with a progress label and bar, and the viewer with a status bar caption. Callers on any thread
 * ask for a file load, a progress update or a reset. Each ask is wrapped in a RequestHelper and,
 * when made off the UI thread, queued with BeginInvoke to HandleRequest, which dispatches on the
 * request type. Documents open from a copy under the application temp path, and copies are cached
 * per full source path in a static dictionary that all instances share under one lock. Once the
 * viewer is disposed, every request is dropped.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraPdfViewer;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PELDEBEX.Client.Global;
using PELDEBEX.Client.Language;
using PELDEBEX.Library.FormLibrary;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Library.PDFViewer
{
    public class CtrlPDFViewer : XtraUserControl
    {
        /// <summary>
        /// Returns the copy for a source file, creating it on first use. The path goes through
        /// GetFullPath so that relative and absolute spellings of one file share a cache entry. A
        /// new copy's name is formatted from a fresh Guid and the source extension, and a second
        /// call for the same full path returns the first copy without copying again.
        /// </summary>
        private static string GetTempCopy(string path)
        {
            string fullPath = Path.GetFullPath(path);
            // The lookup, the copy and the store all sit in one TimedLock scope over the lock
            // object that every instance uses.
            using (TimedLock timedLock = TimedLock.Lock(CtrlPDFViewer.TempCopiesLock))
            {
                string result;
                if (CtrlPDFViewer.TempCopies.TryGetValue(fullPath, out result))
                {
                    return result;
                }
                string copyPath = Path.Combine(Global.TempPath, string.Format(StringPool.Strings.yJB02rA98(0), Guid.NewGuid(), Path.GetExtension(fullPath)));
                // If File.Copy throws, nothing is stored, so a later call tries again; when called
                // from ShowDocument, the exception lands in its catch.
                File.Copy(fullPath, copyPath);
                CtrlPDFViewer.TempCopies[fullPath] = copyPath;
                return copyPath;
            }
        }

        public CtrlPDFViewer()
        {
            this.m_currentFile = "";
            this.InitializeComponent();
            // Must follow InitializeComponent, which creates m_pdfViewer.
            this.CreateToolbar();
        }

        private void CreateToolbar()
        {
            this.m_pdfViewer.CreateBars(PdfViewerToolbarKind.Main);
        }

        private void DisposeViewer()
        {
            // The null check makes repeated calls harmless, so Unload followed by Dispose disposes
            // the viewer only once. The field set to null is what HandleRequest tests to drop
            // later requests.
            if (this.m_pdfViewer != null)
            {
                this.m_pdfViewer.Dispose();
                this.m_pdfViewer = null;
            }
        }

        /// <summary>
        /// The path is not checked here. ShowDocument checks it, and a null or missing file shows
        /// the blank panel.
        /// </summary>
        public void LoadFile(string path)
        {
            this.PostRequest(new CtrlPDFViewer.RequestHelper(path));
        }

        /// <summary>
        /// May be called repeatedly from a worker thread; each call posts its own request.
        /// </summary>
        public void Loading(int totalSize, int currentSize)
        {
            this.PostRequest(new CtrlPDFViewer.RequestHelper(totalSize, currentSize));
        }

        /// <summary>
        /// Shows the blank panel without closing the document already loaded in the viewer.
        /// </summary>
        public void Reset()
        {
            this.PostRequest(new CtrlPDFViewer.RequestHelper());
        }

        /// <summary>
        /// After this the viewer field is null; a later LoadFile, Loading or Reset, or one still
        /// queued, does nothing.
        /// </summary>
        public void Unload()
        {
            this.DisposeViewer();
        }

        /// <summary>
        /// Off the UI thread, the request is queued with BeginInvoke and the caller returns at
        /// once; on the UI thread it runs synchronously. The delegate is created once and reused
        /// for later posts.
        /// </summary>
        private void PostRequest(CtrlPDFViewer.RequestHelper request)
        {
            if (this.InvokeRequired)
            {
                if (this.m_requestAction == null)
                {
                    this.m_requestAction = new CtrlPDFViewer.RequestAction(this.HandleRequest);
                }
                this.BeginInvoke(this.m_requestAction, new object[]
                {
                    request
                });
                return;
            }
            this.HandleRequest(request);
        }

        /// <summary>
        /// Runs on the UI thread. The null check drops requests that were queued before Unload and
        /// reach the UI thread afterwards. Load goes to ShowDocument, Loading to ShowProgress and
        /// Reset to ShowBlank.
        /// </summary>
        private void HandleRequest(CtrlPDFViewer.RequestHelper request)
        {
            if (this.m_pdfViewer == null)
            {
                return;
            }
            this.m_currentRequest = request;
            if (this.m_currentRequest.Type == CtrlPDFViewer.RequestHelper.RequestType.Reset)
            {
                this.ShowBlank();
                return;
            }
            if (this.m_currentRequest.Type == CtrlPDFViewer.RequestHelper.RequestType.Loading)
            {
                this.ShowProgress(this.m_currentRequest.TotalSize, this.m_currentRequest.CurrentSize);
                return;
            }
            if (this.m_currentRequest.Type == CtrlPDFViewer.RequestHelper.RequestType.Load)
            {
                this.ShowDocument(this.m_currentRequest.Path);
            }
        }

        private void ShowDocument(string path)
        {
            if (path == null || !File.Exists(path))
            {
                this.ShowBlank();
                return;
            }
            // Set before the try, so it holds the new path even if loading then fails.
            this.m_currentFile = path;
            base.SuspendLayout();
            try
            {
                this.m_lblProgress.Visible = false;
                this.m_progressBar.Visible = false;
                this.m_pnlBlank.Visible = false;
                this.m_pdfViewer.Visible = true;
                // The viewer opens the cached temp copy, not the source file.
                this.m_pdfViewer.LoadDocument(CtrlPDFViewer.GetTempCopy(path));
                this.m_pdfViewer.ZoomMode = PdfZoomMode.FitToWidth;
                this.m_pdfViewer.NavigationPanePageVisibility = PdfNavigationPanePageVisibility.Bookmarks;
                this.m_lblStatus.Visibility = BarItemVisibility.Always;
                // The caption joins a localized label, a fixed separator and the formatted length
                // of the source file, not of the temp copy.
                this.m_lblStatus.Caption = LanguageService.GetString(StringPool.Strings.yJB02rA98(16)) + StringPool.Strings.yJB02rA98(54) + Format.FormatSize(new FileInfo(this.m_currentFile).Length);
            }
            catch (Exception ex)
            {
                // Any failure while loading, including a failed temp copy, is logged, leaves the
                // blank panel showing and raises a localized warning box; the exception is not
                // rethrown.
                CtrlPDFViewer.Logger.LogError(ex, StringPool.Strings.yJB02rA98(62));
                this.ShowBlank();
                PELDEBEXMessageBox.Show(LanguageService.GetString(StringPool.Strings.yJB02rA98(94)), LanguageService.GetString(StringPool.Strings.yJB02rA98(176)), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Runs the layout suspended above however the try ends.
                base.ResumeLayout(true);
            }
        }

        /// <summary>
        /// The bar runs from 0 to totalSize, so currentSize 512 of 2048 shows a quarter full.
        /// </summary>
        private void ShowProgress(int totalSize, int currentSize)
        {
            base.SuspendLayout();
            try
            {
                this.m_pdfViewer.Visible = false;
                this.m_pnlBlank.Visible = true;
                this.m_pnlBlank.Visible = true;
                this.m_progressBar.Visible = true;
                this.m_lblProgress.Visible = true;
                // Maximum is set before Minimum and the value last, so the value is applied
                // against the new range.
                this.m_progressBar.Properties.Maximum = totalSize;
                this.m_progressBar.Properties.Minimum = 0;
                this.m_progressBar.EditValue = currentSize;
                // The label formats both sizes with the same FormatSize used for the status
                // caption.
                this.m_lblProgress.Text = LanguageService.GetString(StringPool.Strings.yJB02rA98(264), new object[]
                {
                    Format.FormatSize(currentSize),
                    Format.FormatSize(totalSize)
                });
            }
            finally
            {
                base.ResumeLayout(true);
            }
        }

        private void ShowBlank()
        {
            base.SuspendLayout();
            try
            {
                this.m_pdfViewer.Visible = false;
                this.m_pnlBlank.Visible = true;
            }
            finally
            {
                base.ResumeLayout(true);
            }
        }

        /// <summary>
        /// DisposeViewer runs first so the viewer field is null before base disposal; components
        /// owns the bar manager and the image list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DisposeViewer();
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a bottom status bar holding m_lblStatus, a viewer that fills the control, and a
        /// blank panel holding the progress label and bar. Both the viewer and the blank panel
        /// start visible, and the Show methods toggle between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.barDockControlLeft = new BarDockControl();
            this.m_barManager = new BarManager(this.components);
            this.m_barStatus = new Bar();
            this.m_lblStatus = new BarStaticItem();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.m_imageList = new ImageList(this.components);
            this.m_pnlBlank = new Panel();
            this.m_pdfViewer = new PdfViewer();
            this.m_progressBar = new ProgressBarControl();
            this.m_lblProgress = new Label();
            ((ISupportInitialize)this.m_barManager).BeginInit();
            this.m_pnlBlank.SuspendLayout();
            ((ISupportInitialize)this.m_progressBar.Properties).BeginInit();
            base.SuspendLayout();
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new Point(0, 0);
            this.barDockControlLeft.Manager = this.m_barManager;
            this.barDockControlLeft.Size = new Size(0, 460);
            this.m_barManager.Bars.AddRange(new Bar[]
            {
                this.m_barStatus
            });
            this.m_barManager.DockControls.Add(this.barDockControlTop);
            this.m_barManager.DockControls.Add(this.barDockControlBottom);
            this.m_barManager.DockControls.Add(this.barDockControlLeft);
            this.m_barManager.DockControls.Add(this.barDockControlRight);
            this.m_barManager.Form = this;
            this.m_barManager.Images = this.m_imageList;
            this.m_barManager.Items.AddRange(new BarItem[]
            {
                this.m_lblStatus
            });
            this.m_barManager.MaxItemId = 2;
            this.m_barStatus.BarName = StringPool.Strings.yJB02rA98(346);
            this.m_barStatus.CanDockStyle = BarCanDockStyle.Bottom;
            this.m_barStatus.DockCol = 0;
            this.m_barStatus.DockRow = 0;
            this.m_barStatus.DockStyle = BarDockStyle.Bottom;
            this.m_barStatus.LinksPersistInfo.AddRange(new LinkPersistInfo[]
            {
                new LinkPersistInfo(this.m_lblStatus)
            });
            this.m_barStatus.OptionsBar.AllowQuickCustomization = false;
            this.m_barStatus.OptionsBar.DisableClose = true;
            this.m_barStatus.OptionsBar.DisableCustomization = true;
            this.m_barStatus.OptionsBar.DrawDragBorder = false;
            this.m_barStatus.OptionsBar.UseWholeRow = true;
            this.m_barStatus.Text = StringPool.Strings.yJB02rA98(346);
            this.m_lblStatus.Caption = StringPool.Strings.yJB02rA98(362);
            this.m_lblStatus.Id = 0;
            this.m_lblStatus.Name = StringPool.Strings.yJB02rA98(392);
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = DockStyle.Top;
            this.barDockControlTop.Location = new Point(0, 0);
            this.barDockControlTop.Manager = this.m_barManager;
            this.barDockControlTop.Size = new Size(616, 0);
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new Point(0, 460);
            this.barDockControlBottom.Manager = this.m_barManager;
            this.barDockControlBottom.Size = new Size(616, 20);
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new Point(616, 0);
            this.barDockControlRight.Manager = this.m_barManager;
            this.barDockControlRight.Size = new Size(0, 460);
            this.m_imageList.ColorDepth = ColorDepth.Depth8Bit;
            this.m_imageList.ImageSize = new Size(16, 16);
            this.m_imageList.TransparentColor = Color.Transparent;
            this.m_pnlBlank.Controls.Add(this.m_progressBar);
            this.m_pnlBlank.Controls.Add(this.m_lblProgress);
            this.m_pnlBlank.Location = new Point(0, 0);
            this.m_pnlBlank.Name = StringPool.Strings.yJB02rA98(424);
            this.m_pnlBlank.Size = new Size(599, 460);
            this.m_pnlBlank.TabIndex = 6;
            this.m_pdfViewer.Dock = DockStyle.Fill;
            this.m_pdfViewer.Location = new Point(0, 0);
            this.m_pdfViewer.MenuManager = this.m_barManager;
            this.m_pdfViewer.Name = StringPool.Strings.yJB02rA98(448);
            this.m_pdfViewer.Size = new Size(616, 460);
            this.m_pdfViewer.TabIndex = 2;
            this.m_progressBar.Location = new Point(88, 104);
            this.m_progressBar.Name = StringPool.Strings.yJB02rA98(474);
            this.m_progressBar.Size = new Size(232, 14);
            this.m_progressBar.TabIndex = 1;
            this.m_lblProgress.AutoSize = true;
            this.m_lblProgress.Location = new Point(88, 88);
            this.m_lblProgress.Name = StringPool.Strings.yJB02rA98(504);
            this.m_lblProgress.Size = new Size(80, 13);
            this.m_lblProgress.TabIndex = 0;
            this.m_lblProgress.Text = StringPool.Strings.yJB02rA98(534);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.m_pdfViewer);
            base.Controls.Add(this.m_pnlBlank);
            base.Controls.Add(this.barDockControlLeft);
            base.Controls.Add(this.barDockControlRight);
            base.Controls.Add(this.barDockControlBottom);
            base.Controls.Add(this.barDockControlTop);
            base.Name = StringPool.Strings.yJB02rA98(566);
            base.Size = new Size(616, 480);
            ((ISupportInitialize)this.m_barManager).EndInit();
            this.m_pnlBlank.ResumeLayout(false);
            this.m_pnlBlank.PerformLayout();
            ((ISupportInitialize)this.m_progressBar.Properties).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Creates the shared logger, the temp-copy cache and its lock once for the type, before
        /// any instance can call GetTempCopy.
        /// </summary>
        static CtrlPDFViewer()
        {
            CtrlPDFViewer.Logger = AppLogger.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
            CtrlPDFViewer.TempCopies = new Dictionary<string, string>();
            CtrlPDFViewer.TempCopiesLock = new object();
        }

        private static readonly ILogger Logger;

        /// <summary>
        /// Keys are GetFullPath results and values are temp copy paths; access is guarded by
        /// TempCopiesLock.
        /// </summary>
        private static readonly Dictionary<string, string> TempCopies;

        private static readonly object TempCopiesLock;

        /// <summary>
        /// The last path passed to ShowDocument that existed on disk; the status caption reads its
        /// size.
        /// </summary>
        private string m_currentFile;

        private CtrlPDFViewer.RequestAction m_requestAction;

        /// <summary>
        /// Set by HandleRequest before it dispatches.
        /// </summary>
        private CtrlPDFViewer.RequestHelper m_currentRequest;

        private IContainer components;

        private BarDockControl barDockControlLeft;

        private BarDockControl barDockControlRight;

        private BarStaticItem m_lblStatus;

        private BarDockControl barDockControlBottom;

        private BarDockControl barDockControlTop;

        private Bar m_barStatus;

        private Panel m_pnlBlank;

        private ProgressBarControl m_progressBar;

        private Label m_lblProgress;

        private BarManager m_barManager;

        private ImageList m_imageList;

        private PdfViewer m_pdfViewer;

        /// <summary>
        /// An immutable request whose constructor fixes its type: no arguments for Reset, a path
        /// for Load, and two sizes for Loading. Fields that a constructor does not set keep their
        /// defaults, a null path and zero sizes.
        /// </summary>
        public class RequestHelper
        {
            public RequestHelper()
            {
                this.m_type = CtrlPDFViewer.RequestHelper.RequestType.Reset;
            }

            public RequestHelper(string path)
            {
                this.m_type = CtrlPDFViewer.RequestHelper.RequestType.Load;
                this.m_path = path;
            }

            public RequestHelper(int totalSize, int currentSize)
            {
                this.m_type = CtrlPDFViewer.RequestHelper.RequestType.Loading;
                this.m_totalSize = totalSize;
                this.m_currentSize = currentSize;
            }

            public string Path
            {
                get
                {
                    return this.m_path;
                }
            }

            public CtrlPDFViewer.RequestHelper.RequestType Type
            {
                get
                {
                    return this.m_type;
                }
            }

            public int TotalSize
            {
                get
                {
                    return this.m_totalSize;
                }
            }

            public int CurrentSize
            {
                get
                {
                    return this.m_currentSize;
                }
            }

            private readonly int m_currentSize;

            private readonly string m_path;

            private readonly int m_totalSize;

            private readonly CtrlPDFViewer.RequestHelper.RequestType m_type;

            public enum RequestType
            {
                Load,
                Reset,
                Loading
            }
        }

        /// <summary>
        /// The signature BeginInvoke uses to call HandleRequest with the request as its single
        /// argument.
        /// </summary>
        private delegate void RequestAction(CtrlPDFViewer.RequestHelper args);
    }
}
