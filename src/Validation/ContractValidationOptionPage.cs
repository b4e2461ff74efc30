/*
 * Edits the global contract validation notification settings in two groups, next department and
 * creator. Each group has an enable checkbox, a subject, a body and an attach-confirmation
 * checkbox. Every control is bound through one BindingSource. LoadSettings fetches the global
 * settings and puts that instance into the BindingSource. SaveSettings commits pending edits and
 * writes the same instance back, so it depends on LoadSettings having run first.
 */
using System;
using System.Windows.Forms;
using Jalbeno.Core.Settings;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Contracts;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Contract.Forms.Validation
{
  [UsedImplicitly]
  public partial class ContractValidationOptionPage : UserControl, IOptionsPage
  {
    private readonly ISettingsService m_settingsService;
    /// <summary>
    /// Instance bound to the controls; it stays null until LoadSettings runs, and SaveSettings uses
    /// that null to do nothing.
    /// </summary>
    private ContractValidationSettings m_settings;
    private BindingSource m_dataSource;

    public ContractValidationOptionPage(ISettingsService settingsService)
    {
      m_settingsService = settingsService;
      InitializeComponent();
      InitializeDataBindings();
    }

    private void InitializeDataBindings()
    {
      // Binding to the type gives the BindingSource the property schema without data, so each
      // control binding below can name its property before any settings instance exists.
      m_dataSource = new BindingSource { DataSource = typeof(ContractValidationSettings) };
      chkNotifyNextDepartment.DataBindings.Add("Checked", m_dataSource, "NotifyNextDepartment");
      txtNotifyNextDepartmentSubject.DataBindings.Add("Text", m_dataSource, "NotifyNextDepartmentSubject");
      txtNotifyNextDepartmentBody.DataBindings.Add("Text", m_dataSource, "NotifyNextDepartmentBody");
      chkConfirmationAsAttachmentForDepartment.DataBindings.Add("Checked", m_dataSource, "ConfirmationAsAttachmentForDepartment");

      chkNotifyContractCreator.DataBindings.Add("Checked", m_dataSource, "NotifyCreator");
      txtNotifyContractCreatorSubject.DataBindings.Add("Text", m_dataSource, "NotifyCreatorSubject");
      txtNotifyContractCreatorBody.DataBindings.Add("Text", m_dataSource, "NotifyCreatorBody");
      chkConfirmationAsAttachmentForCreator.DataBindings.Add("Checked", m_dataSource, "ConfirmationAsAttachmentForCreator");
    }

    #region Implementation of IOptionsPage

    public int OrderIndex { get { return 600180; } }
    public string PageCaption { get { return Properties.Resources.ContractValidationOptionPage_PageCaption; } }
    public object OptionsControl { get { return this; } }

    public void SaveSettings()
    {
      if (m_settings == null)
        return;

      // Pushes values still pending in a bound control into m_settings before it is written;
      // without this the last edit could be lost.
      m_dataSource.EndEdit();
      m_settingsService.SetGlobalSetting(m_settings);
    }

    public void LoadSettings()
    {
      m_settings = m_settingsService.GetGlobalSettingOrNew<ContractValidationSettings>();
      // Replaces the type placeholder with the loaded instance, which refreshes every bound
      // control.
      m_dataSource.DataSource = m_settings;
    }

    /// <summary>
    /// Matches the SetGlobalSetting call in SaveSettings: these values are stored globally, not per
    /// user.
    /// </summary>
    public bool IsUserSetting { get { return false; } }
    public string Category { get { return Properties.Resources.ContractValidationOptionPage_Category; } }

    #endregion

    #region Implementation of IHelpable

    [CanBeNull]
    public string HelpTopic { get { return null; } }

    #endregion

    /// <summary>
    /// Runs whenever Checked changes, whether by click or by the binding loading a value, and
    /// disables the department subject, body and attachment option while notification is off.
    /// </summary>
    private void chkNotifyNextDepartment_CheckedChanged(object sender, EventArgs e)
    {
      var enabled = chkNotifyNextDepartment.Checked;
      txtNotifyNextDepartmentSubject.Enabled = enabled;
      txtNotifyNextDepartmentBody.Enabled = enabled;
      chkConfirmationAsAttachmentForDepartment.Enabled = enabled;
    }

    private void chkNotifyContractCreator_CheckedChanged(object sender, EventArgs e)
    {
      var enabled = chkNotifyContractCreator.Checked;
      txtNotifyContractCreatorSubject.Enabled = enabled;
      txtNotifyContractCreatorBody.Enabled = enabled;
      chkConfirmationAsAttachmentForCreator.Enabled = enabled;
    }
  }
}
