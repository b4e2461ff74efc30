using Jalbeno.Framework.Forms.Controls;

namespace Jalbeno.Contract.Forms.Reminder
{
	partial class ContractReminderDashboardViewSettingsEditor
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
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContractReminderDashboardViewSettingsEditor));
			this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.xtpFilter = new DevExpress.XtraTab.XtraTabPage();
			this.filterControl1 = new Jalbeno.Core.Forms.FilterControls.FilterControl();
			this.xtpColumns = new DevExpress.XtraTab.XtraTabPage();
			this.ctrlDoubleList1 = new ctrlDoubleList();
			this.btnOk = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
			this.xtraTabControl.SuspendLayout();
			this.xtpFilter.SuspendLayout();
			this.xtpColumns.SuspendLayout();
			this.SuspendLayout();
			// 
			// xtraTabControl
			// 
			resources.ApplyResources(this.xtraTabControl, "xtraTabControl");
			this.xtraTabControl.Name = "xtraTabControl";
			this.xtraTabControl.SelectedTabPage = this.xtpFilter;
			this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpFilter,
            this.xtpColumns});
			// 
			// xtpFilter
			// 
			this.xtpFilter.Controls.Add(this.filterControl1);
			this.xtpFilter.Name = "xtpFilter";
			resources.ApplyResources(this.xtpFilter, "xtpFilter");
			// 
			// filterControl1
			// 
			resources.ApplyResources(this.filterControl1, "filterControl1");
			this.filterControl1.Name = "filterControl1";
			// 
			// xtpColumns
			// 
			this.xtpColumns.Controls.Add(this.ctrlDoubleList1);
			this.xtpColumns.Name = "xtpColumns";
			resources.ApplyResources(this.xtpColumns, "xtpColumns");
			// 
			// ctrlDoubleList1
			// 
			this.ctrlDoubleList1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.ctrlDoubleList1, "ctrlDoubleList1");
			this.ctrlDoubleList1.HideSortButtions = false;
			this.ctrlDoubleList1.Name = "ctrlDoubleList1";
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.xtraTabControl);
			this.Name = "ContractReminderDashboardViewSettingsEditor";
			this.Load += new System.EventHandler(this.ContractReminderDashboardViewSettingsEditor_Load);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
			this.xtraTabControl.ResumeLayout(false);
			this.xtpFilter.ResumeLayout(false);
			this.xtpColumns.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraTab.XtraTabControl xtraTabControl;
		private DevExpress.XtraTab.XtraTabPage xtpFilter;
		private DevExpress.XtraTab.XtraTabPage xtpColumns;
		private Core.Forms.FilterControls.FilterControl filterControl1;
		private DevExpress.XtraEditors.SimpleButton btnOk;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private ctrlDoubleList ctrlDoubleList1;
	}
}
