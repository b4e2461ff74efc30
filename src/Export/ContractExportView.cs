/*
 * Lets the user pick a contract export profile from a lookup list and then add, edit, delete or
 * test-run it. LoadSettings fills the shared m_definitions list from the export manager and binds
 * it to the lookup. It must run before any button is used, since m_definitions is null until then.
 * Adding runs the create dialog and rejects a name already in the list. Otherwise it saves and
 * adds the new definition, then opens the edit dialog on it at once. The edit controller needs
 * Configure before any other call, because its other methods read the profile data that Configure
 * loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Jalbeno.Contract.Export;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Core;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Export;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Export;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Forms.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Contract.Forms.Export
{
	[UsedImplicitly]
	public class ContractExportView : UserControl, IOptionsPage
	{
		private readonly IMessageService m_messageService;
		private readonly IContractExportManager m_contractExportManager;
		private readonly Lazy<IContractService> m_contractService;
		/// <summary>
		/// The same list object is the lookup's DataSource, and add and delete change it alongside
		/// the store.
		/// </summary>
		private List<ContractExportDefinition> m_definitions;
		private LookUpEdit cboExportDefinitions;
		private Label label1;
		private Button btnTest;
		private IContainer components = null;

		public ContractExportView(Lazy<IContractService> contractService, IMessageService messageService, IContractExportManager contractExportManager)
		{
			m_contractService = contractService;
			m_messageService = messageService;
			m_contractExportManager = contractExportManager;
			InitializeComponent();
			// The click handler dispatches on a ButtonKind in the pressed button's Tag.
			cboExportDefinitions.Properties.Buttons.Add(EditorButtonTools.CreateNewButton(ButtonKind.Add));
			cboExportDefinitions.Properties.Buttons.Add(EditorButtonTools.CreateNewButton(ButtonKind.Edit));
			cboExportDefinitions.Properties.Buttons.Add(EditorButtonTools.CreateNewButton(ButtonKind.Delete));
			cboExportDefinitions.ButtonClick += CBOExportDefinitionsOnButtonClick;
			cboExportDefinitions.Properties.Columns.Add(new LookUpColumnInfo(nameof(ContractExportDefinition.Name)));
			cboExportDefinitions.Properties.DisplayMember = nameof(ContractExportDefinition.Name);
			cboExportDefinitions.Properties.ShowHeader = false;
		}

		private void CBOExportDefinitionsOnButtonClick(object sender, ButtonPressedEventArgs buttonPressedEventArgs)
		{
			// Buttons whose Tag is not a ButtonKind return here and do nothing, such as the
			// designer's dropdown button, which gets no Tag.
			if (buttonPressedEventArgs.Button.Tag is not ButtonKind buttonKind)
			{
				return;
			}
			switch (buttonKind)
			{
				case ButtonKind.Delete:
					ContractExportDefinition contractExportDefinition = CurrentDefinition;
					if (contractExportDefinition == null)
					{
						return;
					}
					// The definition is removed from the local list, then from the store. Clearing
					// EditValue afterwards makes CurrentDefinition null until the user picks
					// another entry. No confirmation is asked.
					m_definitions.Remove(contractExportDefinition);
					m_contractExportManager.DeleteContractExportDefinition(contractExportDefinition);
					cboExportDefinitions.EditValue = null;
					break;
				case ButtonKind.Add:
					CreateNewExportDefinition();
					break;
				case ButtonKind.Edit:
					ContractExportDefinition currentDefinition = CurrentDefinition;
					if (currentDefinition == null)
					{
						return;
					}
					EditDefinition(currentDefinition);
					break;
			}
		}

		private void CreateNewExportDefinition()
		{
			CreateExportProfileDialog dialog = Dependency.Resolve<CreateExportProfileDialog>();
			CreateContractExportProfileDialogController dialogController = Dependency.Resolve<CreateContractExportProfileDialogController>();
			dialog.DialogController = dialogController;
			// A cancelled dialog leaves everything unchanged.
			if (DialogResult.OK != dialog.ShowDialog())
			{
			}
			else if (m_definitions.Any(d => string.Equals(d.Name, dialog.ProfileName, StringComparison.OrdinalIgnoreCase)))
			{
				// The name check ignores case, so "Export" and "EXPORT" count as the same name.
				m_messageService.ShowError(string.Format(Resources.ContractExportView_CreateNewExportDefinition_NameAlreadyInUse, dialog.ProfileName));
			}
			else
			{
				ContractExportDefinition newExportDefinition = new ContractExportDefinition
				{
					Name = dialog.ProfileName,
					ContractExportId = dialog.Provider.Id
				};
				// The definition is stored before the edit dialog opens, so it stays saved even if
				// that dialog is closed without changes.
				m_contractExportManager.SaveContractExportDefinition(newExportDefinition);
				m_definitions.Add(newExportDefinition);
				EditDefinition(newExportDefinition);
			}
		}

		/// <summary>
		/// Null when nothing is selected or the edit value is not a definition.
		/// </summary>
		[CanBeNull]
		private ContractExportDefinition CurrentDefinition => cboExportDefinitions.EditValue as ContractExportDefinition;

		/// <summary>
		/// Resolves a fresh controller, loads the definition's data into it through Configure, and
		/// shows the edit dialog modally with this control as owner. The dialog is disposed when it
		/// closes.
		/// </summary>
		private void EditDefinition(ContractExportDefinition def)
		{
			EditContractExportProfileController controller = Dependency.Resolve<EditContractExportProfileController>();
			controller.Configure(def);
			var dialog = new EditExportProfileDialog(m_messageService)
			{
				DialogController = controller
			};
			using (dialog)
			{
				dialog.ShowDialog(this);
			}
		}

		public int OrderIndex => 600150;

		public string PageCaption => Resources.ContractExportView_PageCaption;

		public object OptionsControl => this;

		/// <summary>
		/// Nothing to write here: add and delete already go to the export manager when they happen.
		/// </summary>
		public void SaveSettings()
		{
		}

		public void LoadSettings()
		{
			// Each call replaces m_definitions with a newly loaded list and rebinds the lookup to
			// it.
			m_definitions = m_contractExportManager.LoadContractExportDefinitions();
			cboExportDefinitions.Properties.DataSource = m_definitions;
			cboExportDefinitions.SelectFirstItem();
		}

		public bool IsUserSetting => false;

		public string Category => Resources.ContractExportView_Category;

		[CanBeNull]
		public string HelpTopic => null;

		private void btnTest_Click(object sender, EventArgs e)
		{
			ContractExportDefinition contractExportDefinition = CurrentDefinition;
			try
			{
				// The contract service is a Lazy value, so it is first created on the first test
				// click.
				m_contractService.Value.Export(contractExportDefinition, true);
			}
			catch (Exception exception)
			{
				// Any exception from the export is shown to the user instead of leaving the click
				// handler.
				m_messageService.ShowError(exception);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ContractExportView));
			cboExportDefinitions = new LookUpEdit();
			label1 = new Label();
			btnTest = new Button();
			((ISupportInitialize)cboExportDefinitions.Properties).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(cboExportDefinitions, "cboExportDefinitions");
			cboExportDefinitions.Name = "cboExportDefinitions";
			cboExportDefinitions.Properties.Buttons.AddRange(new EditorButton[]
			{
				new EditorButton((ButtonPredefines)resources.GetObject("cboExportDefinitions.Properties.Buttons"))
			});
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			resources.ApplyResources(btnTest, "btnTest");
			btnTest.Name = "btnTest";
			btnTest.UseVisualStyleBackColor = true;
			btnTest.Click += btnTest_Click;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(btnTest);
			this.Controls.Add(label1);
			this.Controls.Add(cboExportDefinitions);
			this.Name = "ContractExportView";
			((ISupportInitialize)cboExportDefinitions.Properties).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

	/// <summary>
	/// Ties the shared create-profile dialog base to the contract export manager and contract
	/// export providers, adding only the dialog's description text.
	/// </summary>
	[UsedImplicitly]
	public class CreateContractExportProfileDialogController : ManagedCreateExportProfileDialogControllerBase<IContractExportManager, IContractExport>
	{
		public CreateContractExportProfileDialogController(IContractExportManager contractExportManager) : base(contractExportManager)
		{
		}

		public override string DescriptionText => Jalbeno.Core.Forms.Properties.Resources.CreateContractExportProfileDialogController_DescriptionText;
	}

	public class EditContractExportProfileController : IConfigurableEditExportProfileController<ContractExportDefinition>
	{
		private readonly IContractExportManager m_contractExportManager;
		/// <summary>
		/// Set by Configure and read by every other method.
		/// </summary>
		private ContractExportDefinitionData m_profileData;

		public EditContractExportProfileController(IContractExportManager contractExportManager)
		{
			m_contractExportManager = contractExportManager;
		}

        public IEnumerable<IExportProfileSettingsPage> GetAvailablePages()
        {
            ExportInfo exportInfo = m_contractExportManager.GetExportInfo(m_profileData.ExportDefinition.ContractExportId);
            // A provider without settings pages, or with no type names, yields an empty page list.
            if (!exportInfo.HasSettingsPages || exportInfo.SettingsPagesTypeNames == null)
            {
                return Array.Empty<IExportProfileSettingsPage>();
            }
            // Each type name is turned into a Type and resolved from the container. Every page
            // gets the same m_profileData object, so edits from all pages land in one place for
            // SaveChanges.
            List<IContractExportProfileSettingsPage> list = (from typeName in exportInfo.SettingsPagesTypeNames
                select (IContractExportProfileSettingsPage)Dependency.Resolve(Type.GetType(typeName))).ToList();
            foreach (IContractExportProfileSettingsPage item in list)
            {
                item.ProfileData = m_profileData;
            }
            return list;
        }

		public string GetExportName()
		{
			return m_profileData.ExportDefinition.Name;
		}

		public string GetProviderName()
		{
			// Returns the provider id stored on the definition.
			return m_profileData.ExportDefinition.ContractExportId;
		}

		public void RejectChanges()
		{
		}

		public void SaveChanges()
		{
			ContractExportDefinition exportDefinition = m_profileData.ExportDefinition;
			// Provider settings are serialized as XML of the provider's AdditionalSettingsType in
			// UTF-8 into the definition's Settings string. When they are null, the existing
			// Settings string is kept as it was.
			if (m_profileData.Settings != null)
			{
				IContractExport contractExport = m_contractExportManager.GetProvider(exportDefinition.ContractExportId);
				exportDefinition.Settings = ts_Serialization.SerializeToXmlString(contractExport.AdditionalSettingsType, m_profileData.Settings, Encoding.UTF8);
			}
			m_contractExportManager.SaveContractExportDefinition(exportDefinition);
		}

		public void Configure(ContractExportDefinition configuration)
		{
			m_profileData = m_contractExportManager.GetContractExportDefinitionData(configuration);
		}
	}
}
