// Reminder, tracking and validation dashboard tiles and the validation options page.
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Contract.Forms.Reminder;
using Jalbeno.Contract.Forms.Tracking;
using Jalbeno.Contract.Forms.Validation;
using Jalbeno.Contract.Reminder;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Forms.Dashboard;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using NUnit.Framework;

namespace TS_Contract.Forms.Tests
{
    public class DashboardTests : ModuleTestBase
    {
        private static T Provider<T>() => Dependency.ResolveAll<IDashboardViewProvider>().OfType<T>().Single();

        private static DataGridView ShowTile(IDashboardView view) => Find<DataGridView>(Show((Control)view)).First();

        [Test]
        public void ReminderTileListsTheContractsItsFilterSelects()
        {
            var provider = Provider<ContractReminderDashboardViewProvider>();
            var settings = (ContractReminderDashboardViewSettings)provider.GetDefaultConfiguration();
            settings.FilterString = "[ContractDescription] = 'Vertrag 2'";
            var review = DataStore.All<ts_DataContractFieldType>().Single(t => t.Name == "Wiedervorlage");

            var grid = ShowTile(provider.CreateDashboardView(settings));

            Assert.That(grid.RowCount, Is.EqualTo(1));
            Assert.That(grid.Rows[0].Cells["Person"].Value, Is.EqualTo("Novak, Mira"));
            Assert.That(grid.Rows[0].Cells["cft_" + review.Id].Value, Is.Not.Empty);
        }

        [Test]
        public void ReminderSettingsEditorStoresFilterAndColumns()
        {
            var settings = new ContractReminderDashboardViewSettings();
            var editor = new ContractReminderDashboardViewSettingsEditor { Settings = settings };
            WhenShown<ContractReminderDashboardViewSettingsEditor>(dialog =>
            {
                Field<Jalbeno.Core.Forms.FilterControls.FilterControl>(dialog, "filterControl1").SetFilterString("[ContractId] > 0");
                Field<Button>(dialog, "btnOk").PerformClick();
            });

            Assert.That(editor.ShowDialog(), Is.EqualTo(DialogResult.OK));
            Assert.That(settings.FilterString, Is.EqualTo("[ContractId] > 0"));
            Assert.That(settings.ColumnSettings.Select(c => c.Name), Does.Contain("ContractDescription"));
        }

        [Test]
        public void TrackingTileShowsTheOpenStepsOfTheUser()
        {
            var grid = ShowTile(Provider<ContractTrackingDashboardViewProvider>().CreateDashboardView());

            Assert.That(grid.RowCount, Is.EqualTo(3));
            Assert.That(grid.Rows[0].Cells["Description"].Value, Is.EqualTo("Versendet"));
        }

        [Test]
        public void ValidationTileIsOfferedOnlyToUsersWhoMayEditAContractType()
        {
            var provider = Provider<ContractValidationDashboardViewProvider>();
            Assert.That(provider.IsViewDisplayable, Is.True);

            var page = (ContractValidationDashboardPage)provider.CreateDashboardView();
            Show(page);
            var list = Find<Jalbeno.Contract.Forms.ctrlVertragsListe>(page).Single();
            Assert.That(list.Vertraege.Count, Is.EqualTo(3));

            ts_evt.Security.User = new ts_DataUser { UserName = "guest" };
            Assert.That(provider.IsViewDisplayable, Is.False);
        }

        [Test]
        public void ValidationOptionsAreSavedAndLoadedAgain()
        {
            var page = (ContractValidationOptionPage)Dependency.ResolveAll<IOptionsPage>().Single(p => p is ContractValidationOptionPage);
            Show(page);
            page.LoadSettings();
            Field<CheckBox>(page, "chkNotifyContractCreator").Checked = true;
            Field<TextBox>(page, "txtNotifyContractCreatorSubject").Text = "Vertrag geprüft";
            page.ValidateChildren();
            page.SaveSettings();

            var again = (ContractValidationOptionPage)Dependency.ResolveAll<IOptionsPage>().Single(p => p is ContractValidationOptionPage);
            Show(again);
            again.LoadSettings();

            Assert.That(Field<TextBox>(again, "txtNotifyContractCreatorSubject").Text, Is.EqualTo("Vertrag geprüft"));
            Assert.That(Field<CheckBox>(again, "chkNotifyContractCreator").Checked, Is.True);
        }
    }
}
