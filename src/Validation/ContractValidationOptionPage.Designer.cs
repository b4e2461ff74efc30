using System.ComponentModel;
using System.Windows.Forms;

namespace Jalbeno.Contract.Forms.Validation
{
  partial class ContractValidationOptionPage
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
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(ContractValidationOptionPage));
      this.lblNotifyContractCreatorSubject = new System.Windows.Forms.Label();
      this.txtNotifyContractCreatorSubject = new System.Windows.Forms.TextBox();
      this.lblNotifyNextDepartmentSubject = new System.Windows.Forms.Label();
      this.txtNotifyNextDepartmentSubject = new System.Windows.Forms.TextBox();
      this.lblNotifyNextDepartmentBody = new System.Windows.Forms.Label();
      this.txtNotifyNextDepartmentBody = new System.Windows.Forms.TextBox();
      this.lblNotifyContractCreatorBody = new System.Windows.Forms.Label();
      this.txtNotifyContractCreatorBody = new System.Windows.Forms.TextBox();
      this.lwdNotifyContractCreator = new System.Windows.Forms.LabelWithDivider();
      this.chkNotifyContractCreator = new System.Windows.Forms.CheckBox();
      this.lwdNotifyNextDepartment = new System.Windows.Forms.LabelWithDivider();
      this.chkNotifyNextDepartment = new System.Windows.Forms.CheckBox();
      this.chkConfirmationAsAttachmentForDepartment = new CheckBox();
      this.chkConfirmationAsAttachmentForCreator = new CheckBox();
      this.SuspendLayout();
      // 
      // lblNotifyContractCreatorSubject
      // 
      resources.ApplyResources(this.lblNotifyContractCreatorSubject, "lblNotifyContractCreatorSubject");
      this.lblNotifyContractCreatorSubject.Name = "lblNotifyContractCreatorSubject";
      // 
      // txtNotifyContractCreatorSubject
      // 
      resources.ApplyResources(this.txtNotifyContractCreatorSubject, "txtNotifyContractCreatorSubject");
      this.txtNotifyContractCreatorSubject.Name = "txtNotifyContractCreatorSubject";
      // 
      // lblNotifyNextDepartmentSubject
      // 
      resources.ApplyResources(this.lblNotifyNextDepartmentSubject, "lblNotifyNextDepartmentSubject");
      this.lblNotifyNextDepartmentSubject.Name = "lblNotifyNextDepartmentSubject";
      // 
      // txtNotifyNextDepartmentSubject
      // 
      resources.ApplyResources(this.txtNotifyNextDepartmentSubject, "txtNotifyNextDepartmentSubject");
      this.txtNotifyNextDepartmentSubject.Name = "txtNotifyNextDepartmentSubject";
      // 
      // lblNotifyNextDepartmentBody
      // 
      resources.ApplyResources(this.lblNotifyNextDepartmentBody, "lblNotifyNextDepartmentBody");
      this.lblNotifyNextDepartmentBody.Name = "lblNotifyNextDepartmentBody";
      // 
      // txtNotifyNextDepartmentBody
      // 
      resources.ApplyResources(this.txtNotifyNextDepartmentBody, "txtNotifyNextDepartmentBody");
      this.txtNotifyNextDepartmentBody.Name = "txtNotifyNextDepartmentBody";
      // 
      // lblNotifyContractCreatorBody
      // 
      resources.ApplyResources(this.lblNotifyContractCreatorBody, "lblNotifyContractCreatorBody");
      this.lblNotifyContractCreatorBody.Name = "lblNotifyContractCreatorBody";
      // 
      // txtNotifyContractCreatorBody
      // 
      resources.ApplyResources(this.txtNotifyContractCreatorBody, "txtNotifyContractCreatorBody");
      this.txtNotifyContractCreatorBody.Name = "txtNotifyContractCreatorBody";
      // 
      // lwdNotifyContractCreator
      // 
      resources.ApplyResources(this.lwdNotifyContractCreator, "lwdNotifyContractCreator");
      this.lwdNotifyContractCreator.Name = "lwdNotifyContractCreator";
      // 
      // chkNotifyContractCreator
      // 
      resources.ApplyResources(this.chkNotifyContractCreator, "chkNotifyContractCreator");
      this.chkNotifyContractCreator.Name = "chkNotifyContractCreator";
      this.chkNotifyContractCreator.UseVisualStyleBackColor = true;
      this.chkNotifyContractCreator.CheckedChanged += new System.EventHandler(this.chkNotifyContractCreator_CheckedChanged);
      // 
      // lwdNotifyNextDepartment
      // 
      resources.ApplyResources(this.lwdNotifyNextDepartment, "lwdNotifyNextDepartment");
      this.lwdNotifyNextDepartment.Name = "lwdNotifyNextDepartment";
      // 
      // chkNotifyNextDepartment
      // 
      resources.ApplyResources(this.chkNotifyNextDepartment, "chkNotifyNextDepartment");
      this.chkNotifyNextDepartment.Name = "chkNotifyNextDepartment";
      this.chkNotifyNextDepartment.UseVisualStyleBackColor = true;
      this.chkNotifyNextDepartment.CheckedChanged += new System.EventHandler(this.chkNotifyNextDepartment_CheckedChanged);
      // 
      // chkConfirmationAsAttachmentForDepartment
      // 
      resources.ApplyResources(this.chkConfirmationAsAttachmentForDepartment, "chkConfirmationAsAttachmentForDepartment");
      this.chkConfirmationAsAttachmentForDepartment.Name = "chkConfirmationAsAttachmentForDepartment";
      this.chkConfirmationAsAttachmentForDepartment.UseVisualStyleBackColor = true;
      // 
      // chkConfirmationAsAttachmentForCreator
      // 
      resources.ApplyResources(this.chkConfirmationAsAttachmentForCreator, "chkConfirmationAsAttachmentForCreator");
      this.chkConfirmationAsAttachmentForCreator.Name = "chkConfirmationAsAttachmentForCreator";
      this.chkConfirmationAsAttachmentForCreator.UseVisualStyleBackColor = true;
      // 
      // ContractValidationOptionPage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.chkConfirmationAsAttachmentForCreator);
      this.Controls.Add(this.chkConfirmationAsAttachmentForDepartment);
      this.Controls.Add(this.lblNotifyContractCreatorSubject);
      this.Controls.Add(this.txtNotifyContractCreatorSubject);
      this.Controls.Add(this.lblNotifyNextDepartmentSubject);
      this.Controls.Add(this.txtNotifyNextDepartmentSubject);
      this.Controls.Add(this.lblNotifyNextDepartmentBody);
      this.Controls.Add(this.txtNotifyNextDepartmentBody);
      this.Controls.Add(this.lblNotifyContractCreatorBody);
      this.Controls.Add(this.txtNotifyContractCreatorBody);
      this.Controls.Add(this.lwdNotifyContractCreator);
      this.Controls.Add(this.chkNotifyContractCreator);
      this.Controls.Add(this.lwdNotifyNextDepartment);
      this.Controls.Add(this.chkNotifyNextDepartment);
      this.Name = "ContractValidationOptionPage";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private System.Windows.Forms.Label lblNotifyContractCreatorSubject;
    private System.Windows.Forms.TextBox txtNotifyContractCreatorSubject;
    private System.Windows.Forms.Label lblNotifyNextDepartmentSubject;
    private System.Windows.Forms.TextBox txtNotifyNextDepartmentSubject;
    private System.Windows.Forms.Label lblNotifyNextDepartmentBody;
    private System.Windows.Forms.TextBox txtNotifyNextDepartmentBody;
    private System.Windows.Forms.Label lblNotifyContractCreatorBody;
    private System.Windows.Forms.TextBox txtNotifyContractCreatorBody;
    private System.Windows.Forms.LabelWithDivider lwdNotifyContractCreator;
    private System.Windows.Forms.CheckBox chkNotifyContractCreator;
    private System.Windows.Forms.LabelWithDivider lwdNotifyNextDepartment;
    private System.Windows.Forms.CheckBox chkNotifyNextDepartment;
    private System.Windows.Forms.CheckBox chkConfirmationAsAttachmentForDepartment;
    private System.Windows.Forms.CheckBox chkConfirmationAsAttachmentForCreator;
  }
}
