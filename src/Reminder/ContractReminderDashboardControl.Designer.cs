using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Core.Forms.Grid;

namespace Jalbeno.Contract.Forms.Reminder
{
	partial class ContractReminderDashboardControl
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dcgContracts = new ctrlDataClassGrid();
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.dcgContracts)).BeginInit();
			this.SuspendLayout();
			// 
			// dcgContracts
			// 
			this.dcgContracts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dcgContracts.ExtendLastColumn = false;
			this.dcgContracts.Location = new System.Drawing.Point(0, 0);
			this.dcgContracts.Name = "dcgContracts";
			this.dcgContracts.Size = new System.Drawing.Size(804, 428);
			this.dcgContracts.TabIndex = 0;
			// 
			// contextMenu
			// 
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.Size = new System.Drawing.Size(181, 26);
			this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
			// 
			// ContractReminderDashboardControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dcgContracts);
			this.Name = "ContractReminderDashboardControl";
			this.Size = new System.Drawing.Size(804, 428);
			this.Load += new System.EventHandler(this.ContractReminderDashboardControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.dcgContracts)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private Core.Forms.Grid.ctrlDataClassGrid dcgContracts;
	}
}
