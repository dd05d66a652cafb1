namespace PELDEBEX.Library.PDFViewer
{
	partial class ctrlPDFViewer
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				UnloadAcroPDF();

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(ctrlPDFViewer));
			this.m_axAcroPDF = new AxAcroPDFLib.AxAcroPDF();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.m_statusKBytes = new DevExpress.XtraBars.BarStaticItem();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.m_barStatus = new DevExpress.XtraBars.Bar();
			this.m_pnlBlank = new System.Windows.Forms.Panel();
			this.m_progressBar = new DevExpress.XtraEditors.ProgressBarControl();
			this.m_lblProgress = new System.Windows.Forms.Label();
			this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.m_ilsMain = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_axAcroPDF)).BeginInit();
			this.m_pnlBlank.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_progressBar.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
			this.SuspendLayout();
			// 
			// m_axAcroPDF
			// 
			this.m_axAcroPDF.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_axAcroPDF.Enabled = true;
			this.m_axAcroPDF.Location = new System.Drawing.Point(0, 0);
			this.m_axAcroPDF.Name = "m_axAcroPDF";
			this.m_axAcroPDF.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("m_axAcroPDF.OcxState")));
			this.m_axAcroPDF.Size = new System.Drawing.Size(616, 456);
			this.m_axAcroPDF.TabIndex = 5;
			// 
			// m_statusKBytes
			// 
			this.m_statusKBytes.Caption = "Size: 1024 KB";
			this.m_statusKBytes.Id = 0;
			this.m_statusKBytes.Name = "m_statusKBytes";
			this.m_statusKBytes.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// m_barStatus
			// 
			this.m_barStatus.BarName = "Status";
			this.m_barStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
			this.m_barStatus.DockCol = 0;
			this.m_barStatus.DockRow = 0;
			this.m_barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			this.m_barStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_statusKBytes)});
			this.m_barStatus.OptionsBar.AllowQuickCustomization = false;
			this.m_barStatus.OptionsBar.DisableClose = true;
			this.m_barStatus.OptionsBar.DisableCustomization = true;
			this.m_barStatus.OptionsBar.DrawDragBorder = false;
			this.m_barStatus.OptionsBar.UseWholeRow = true;
			this.m_barStatus.Text = "Status";
			// 
			// m_pnlBlank
			// 
			this.m_pnlBlank.Controls.Add(this.m_progressBar);
			this.m_pnlBlank.Controls.Add(this.m_lblProgress);
			this.m_pnlBlank.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pnlBlank.Location = new System.Drawing.Point(0, 0);
			this.m_pnlBlank.Name = "m_pnlBlank";
			this.m_pnlBlank.Size = new System.Drawing.Size(616, 456);
			this.m_pnlBlank.TabIndex = 6;
			// 
			// m_progressBar
			// 
			this.m_progressBar.Location = new System.Drawing.Point(88, 104);
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(232, 14);
			this.m_progressBar.TabIndex = 1;
			// 
			// m_lblProgress
			// 
			this.m_lblProgress.AutoSize = true;
			this.m_lblProgress.Location = new System.Drawing.Point(88, 88);
			this.m_lblProgress.Name = "m_lblProgress";
			this.m_lblProgress.Size = new System.Drawing.Size(80, 13);
			this.m_lblProgress.TabIndex = 0;
			this.m_lblProgress.Text = "Downloading...";
			// 
			// m_barManager
			// 
			this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_barStatus});
			this.m_barManager.DockControls.Add(this.barDockControlTop);
			this.m_barManager.DockControls.Add(this.barDockControlBottom);
			this.m_barManager.DockControls.Add(this.barDockControlLeft);
			this.m_barManager.DockControls.Add(this.barDockControlRight);
			this.m_barManager.Form = this;
			this.m_barManager.Images = this.m_ilsMain;
			this.m_barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_statusKBytes});
			this.m_barManager.MaxItemId = 2;
			// 
			// m_ilsMain
			// 
			this.m_ilsMain.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.m_ilsMain.ImageSize = new System.Drawing.Size(16, 16);
			this.m_ilsMain.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ctrlPDFViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_axAcroPDF);
			this.Controls.Add(this.m_pnlBlank);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "ctrlPDFViewer";
			this.Size = new System.Drawing.Size(616, 480);
			((System.ComponentModel.ISupportInitialize)(this.m_axAcroPDF)).EndInit();
			this.m_pnlBlank.ResumeLayout(false);
			this.m_pnlBlank.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_progressBar.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private AxAcroPDFLib.AxAcroPDF m_axAcroPDF;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarStaticItem m_statusKBytes;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.Bar m_barStatus;
		private System.Windows.Forms.Panel m_pnlBlank;
		private DevExpress.XtraEditors.ProgressBarControl m_progressBar;
		private System.Windows.Forms.Label m_lblProgress;
		private DevExpress.XtraBars.BarManager m_barManager;
		private System.Windows.Forms.ImageList m_ilsMain;
	}
}
