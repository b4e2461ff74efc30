using System.ComponentModel;
using System.Windows.Forms;

namespace Jalbeno.Contract.Forms.Tracking
{
  partial class ContractTrackingDashboardControl
  {
    private IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(ContractTrackingDashboardControl));
      this.ctrlGrid = new Core.Forms.Grid.ctrlDataClassGrid();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.btnOpenContractTracking = new System.Windows.Forms.ToolStripButton();
      ((System.ComponentModel.ISupportInitialize)(this.ctrlGrid)).BeginInit();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // ctrlGrid
      // 
      this.ctrlGrid.AllowDelete = true;
      this.ctrlGrid.AllowEditing = false;
      resources.ApplyResources(this.ctrlGrid, "ctrlGrid");
      this.ctrlGrid.ExtendLastColumn = false;
      this.ctrlGrid.Name = "ctrlGrid";
      // 
      // toolStrip1
      // 
      this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOpenContractTracking});
      resources.ApplyResources(this.toolStrip1, "toolStrip1");
      this.toolStrip1.Name = "toolStrip1";
      // 
      // btnOpenContractTracking
      // 
      this.btnOpenContractTracking.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      resources.ApplyResources(this.btnOpenContractTracking, "btnOpenContractTracking");
      this.btnOpenContractTracking.Name = "btnOpenContractTracking";
      this.btnOpenContractTracking.Click += new System.EventHandler(this.OpenTrackings_Click);
      // 
      // ContractTrackingDashboardControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.ctrlGrid);
      this.Controls.Add(this.toolStrip1);
      this.Name = "ContractTrackingDashboardControl";
      this.Load += new System.EventHandler(this.ContractTrackingDashboardControl_Load);
      ((System.ComponentModel.ISupportInitialize)(this.ctrlGrid)).EndInit();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
    private Core.Forms.Grid.ctrlDataClassGrid ctrlGrid;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton btnOpenContractTracking;
  }
}
