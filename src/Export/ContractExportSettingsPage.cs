/*
 * The settings page of all contract exports: a property grid over the profile's settings object.
 * The grid changes the object directly, so ApplyChanges has nothing to copy; the edit controller
 * serializes the object into the definition when the dialog is confirmed.
 */
using System.Windows.Forms;
using Jalbeno.Contract.Export;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Contract.Forms.Export
{
	[UsedImplicitly]
	public class ContractExportSettingsPage : UserControl, IContractExportProfileSettingsPage
	{
		private readonly PropertyGrid m_propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

		public ContractExportSettingsPage()
		{
			Controls.Add(m_propertyGrid);
		}

		public ContractExportDefinitionData ProfileData
		{
			set { m_propertyGrid.SelectedObject = value?.Settings; }
		}

		public string PageCaption => Resources.ContractExportSettingsPage_PageCaption;

		public Control PageControl => this;

		public void ApplyChanges()
		{
		}
	}
}
