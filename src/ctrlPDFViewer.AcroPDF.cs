/*
 * Hosts an ActiveX PDF viewer in a user control and switches between three views: a blank panel, a
 * download progress display and the loaded document. LoadFile, Loading and Reset each wrap their
 * arguments in a RequestHelper and pass it to Navigate, which moves the work to the UI thread when
 * needed; _navigate then dispatches on the request type. The viewer opens a temporary copy of each
 * file, made through a static path-to-copy cache that all instances share under a lock. Unload
 * releases the ActiveX control, and requests after that are ignored.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using PELDEBEX.Client.Global;
using PELDEBEX.Client.Language;
using PELDEBEX.Utils.Common;
using PELDEBEX.Library.FormLibrary;


namespace PELDEBEX.Library.PDFViewer
{
	public partial class ctrlPDFViewer : DevExpress.XtraEditors.XtraUserControl
	{
		#region Declarations
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private NavigateDelegate m_navigate;
		private RequestHelper m_targetRequest; 
		/// <summary>
		/// Maps full source paths to their temporary copies. It is static, so it is shared by every
		/// viewer instance, and the shown code only ever adds entries to it.
		/// </summary>
		private static Dictionary<string, string> m_cacheList = new Dictionary<string, string>();
		private static object m_cacheLock = new object();
		private string m_lastPath = "";
		#endregion

		#region CLR Objects
		private void UnloadAcroPDF()
		{
			if (m_axAcroPDF != null)
			{
				m_axAcroPDF.Dispose();
				m_axAcroPDF = null;
			}
		}
		#endregion

		#region Public Methods
		public ctrlPDFViewer()
		{
			try
			{
				InitializeComponent();
			}
			catch (COMException exc)
			{
				m_logger.Error(exc);
				PELDEBEXMessageBox.Show(LanguageService.GetString("Message.PDFViewer.3"), LanguageService.GetString("Message.PDFViewer.4"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// The warning is shown first, then the exception is rethrown, so the caller still
				// sees the construction fail.
				throw;
			}
		}

		/// <summary>
		/// Returns the copy on later calls for the same path even if the source file has changed
		/// since. If File.Copy throws, no entry is added, so the next call tries again.
		/// </summary>
		private static string GetCache(string file)
		{
			// Normalising the path lets relative and absolute forms of the same file share one
			// cache entry.
			string path = Path.GetFullPath(file);

			string cache;

			using (TimedLock lk = TimedLock.Lock(m_cacheLock))
			{
				if (m_cacheList.ContainsKey(path))
					return m_cacheList[path];

				cache = string.Format(@"{0}{1}{2}{3}", Global.TempPath, Path.DirectorySeparatorChar, Guid.NewGuid(), Path.GetExtension(path));
				File.Copy(path, cache);
				m_cacheList[path] = cache;

				return cache;
			}
		}

		public void LoadFile(string path)
		{
			Navigate(new RequestHelper(path));
		}

		public void Loading(int totalSize, int currentSize)
		{
			Navigate(new RequestHelper(totalSize, currentSize));
		}

		public void Reset()
		{
			Navigate(new RequestHelper());
		}

		public void Unload()
		{
			UnloadAcroPDF();
		}
		#endregion

		#region Envirnoment Delegators
		private delegate void NavigateDelegate(RequestHelper args);
		private void Navigate(RequestHelper args)
		{
			if (InvokeRequired)
			{
				if (m_navigate == null) m_navigate = new NavigateDelegate(_navigate);
				// BeginInvoke is asynchronous, so the caller returns before the view changes, and
				// requests from worker threads are applied in the order they were posted.
				BeginInvoke(m_navigate, args);
			}
			else _navigate(args);
		}
		#endregion

		#region Envirnoment Methods
		private void _navigate(RequestHelper args)
		{
			// After Unload there is no viewer left; a later or still queued request does nothing.
			if (m_axAcroPDF == null) return;
			m_targetRequest = args;
			if (m_targetRequest.Type == RequestHelper.RequestType.Reset)
				_reset();
			else if (m_targetRequest.Type == RequestHelper.RequestType.Loading)
				_loading(m_targetRequest.TotalSize, m_targetRequest.CurrentSize);
			else if (m_targetRequest.Type == RequestHelper.RequestType.Load)
				_load(m_targetRequest.Path);
		}

		private void _load(string path)
		{
			// A null or missing file falls back to the blank view instead of raising an error.
			if (path == null || !File.Exists(path))
			{
				_reset();
				return;
			}
			
			m_lastPath = path;

			SuspendLayout();
			try
			{
				m_lblProgress.Visible = false;
				m_progressBar.Visible = false;
				m_pnlBlank.Visible = false;
				m_axAcroPDF.Visible = true;
				// The viewer loads the cached copy, while the size in the status bar is read from
				// the original file.
				m_axAcroPDF.LoadFile(GetCache(path));
				m_statusKBytes.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
				m_statusKBytes.Caption = string.Format(LanguageService.GetString("Form.Library.PDFVeiwer.ctrlPDFViewer.m_statusKBytes"), Format.FormatSize(new FileInfo(m_lastPath).Length));
			}
			catch (Exception exc)
			{
				m_logger.Error(exc);
				// Any failure here, including the file copy, returns the control to the blank
				// panel before the message appears.
				_reset();
				PELDEBEXMessageBox.Show(LanguageService.GetString("Message.PDFViewer.1"), LanguageService.GetString("Message.PDFViewer.2"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				ResumeLayout(true);
			}
		}

		private void _loading(int totalSize, int currentSize)
		{
			SuspendLayout();
			try
			{
				m_axAcroPDF.Visible = false;
				m_pnlBlank.Visible = true;
				m_pnlBlank.Visible = true;
				m_progressBar.Visible = true;
				m_lblProgress.Visible = true;
				// For example, totalSize 2048 and currentSize 512 give a bar a quarter full.
				m_progressBar.Properties.Maximum = totalSize;
				m_progressBar.Properties.Minimum = 0;
				m_progressBar.EditValue = currentSize;
				m_lblProgress.Text = string.Format(LanguageService.GetString("Progress.PDFViewer.1"), Format.FormatSize(currentSize), Format.FormatSize(totalSize));
			}
			finally
			{
				ResumeLayout(true);
			}
		}

		private void _reset()
		{
			SuspendLayout();
			try
			{
				// The progress bar and label keep their last visibility, so after a Loading
				// request they stay visible on the blank panel.
				m_axAcroPDF.Visible = false;
				m_pnlBlank.Visible = true;
			}
			finally
			{
				ResumeLayout(true);
			}
		}
		#endregion

		/// <summary>
		/// Type decides which fields are meaningful. The parameterless constructor creates a Reset
		/// request.
		/// </summary>
		public class RequestHelper
		{
			public enum RequestType { Load, Reset, Loading }

			public RequestType Type;
			public string Path;
			public int TotalSize;
			public int CurrentSize;

			public RequestHelper()
			{
				Type = RequestType.Reset;
			}
			public RequestHelper(string path)
			{
				Type = RequestType.Load;
				Path = path;
			}
			public RequestHelper(int totalSize, int currentSize)
			{
				Type = RequestType.Loading;
				TotalSize = totalSize;
				CurrentSize = currentSize;
			}
		}
	}
}
