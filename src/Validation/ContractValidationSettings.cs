/*
 * Global settings of the contract validation: whether the next department and the contract's
 * creator are mailed when a contract moves on, with the subject and body of those mails and whether
 * the contract confirmation is attached.
 */
namespace Jalbeno.Contract.Forms.Validation
{
  public class ContractValidationSettings
  {
    public bool NotifyNextDepartment { get; set; }
    public string NotifyNextDepartmentSubject { get; set; }
    public string NotifyNextDepartmentBody { get; set; }
    public bool ConfirmationAsAttachmentForDepartment { get; set; }

    public bool NotifyCreator { get; set; }
    public string NotifyCreatorSubject { get; set; }
    public string NotifyCreatorBody { get; set; }
    public bool ConfirmationAsAttachmentForCreator { get; set; }
  }
}
