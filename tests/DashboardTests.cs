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
    /// <summary>
    /// Each test starts from the new container and sample data that the base class builds, so
    /// filters, saved layouts or a replaced current user set here do not carry over into the next
    /// test.
    /// </summary>
    public class DashboardTests : ModuleTestBase
    {
        /// <summary>
        /// Picks the single registered dashboard provider of type T from all IDashboardViewProvider
        /// registrations; Single throws if there is no such provider or more than one.
        /// </summary>
        private static T Provider<T>() => Dependency.ResolveAll<IDashboardViewProvider>().OfType<T>().Single();

        /// <summary>
        /// Hosts the tile in a shown form and returns the first DataGridView in its control tree,
        /// searched depth first, so the tile's main grid must come before any other grid in that
        /// tree.
        /// </summary>
        private static DataGridView ShowTile(IDashboardView view) => Find<DataGridView>(Show((Control)view)).First();

        [Test]
        public void ReminderTileListsTheContractsItsFilterSelects()
        {
            var provider = Provider<ContractReminderDashboardViewProvider>();
            // Starts from the provider's default settings; this same object is edited again
            // further down and read once more by ReloadData.
            var settings = (ContractReminderDashboardViewSettings)provider.GetDefaultConfiguration();
            // Column names go in square brackets; with the sample data this filter is expected to
            // match exactly one contract.
            settings.FilterString = "[ContractDescription] = 'Vertrag 2'";
            // The date field type is looked up by name because the grid names one dynamic column
            // per field type as "cft_" followed by the type's id.
            var review = DataStore.All<ts_DataContractFieldType>().Single(t => t.Name == "Wiedervorlage");
            var view = (ContractReminderDashboardControl)provider.CreateDashboardView(settings);

            var grid = ShowTile(view);

            Assert.That(grid.RowCount, Is.EqualTo(1));
            Assert.That(grid.Rows[0].Cells["Person"].Value, Is.EqualTo("Novak, Mira"));
            // The row must carry a value in that dynamic column, which shows that the per-type
            // columns are filled and not only added.
            Assert.That(grid.Rows[0].Cells["cft_" + review.Id].Value, Is.Not.Empty);

            // Date literals in the filter are written between # signs in yyyy-MM-dd form; for
            // example, on 2 May the bound is #2024-05-12#-style, ten days ahead, and the sample
            // data is expected to have one other contract due by then.
            settings.FilterString = "[cft_" + review.Id + "] <= #" + System.DateTime.Today.AddDays(10).ToString("yyyy-MM-dd") + "#";
            // The grid is checked only after ReloadData, which reads the filter that was changed
            // on the shared settings object.
            view.ReloadData();

            Assert.That(grid.RowCount, Is.EqualTo(1));
            Assert.That(grid.Rows[0].Cells["Person"].Value, Is.EqualTo("Keller, Jonas"));
        }

        [Test]
        public void ReminderSettingsEditorStoresFilterAndColumnsEachTimeItIsOpened()
        {
            var provider = Provider<ContractReminderDashboardViewProvider>();
            var settings = (ContractReminderDashboardViewSettings)provider.GetDefaultConfiguration();
            // The editor is opened twice, and each pass adds one more column, so the test shows
            // that a second opening keeps what the first one stored.
            foreach (var caption in new[] { "Person", "Beschreibung" })
            {
                // The handler is registered before the modal editor opens; ShowSettingsEditor
                // below blocks until the handler clicks OK.
                WhenShown<ContractReminderDashboardViewSettingsEditor>(dialog =>
                {
                    Field<Jalbeno.Core.Forms.FilterControls.FilterControl>(dialog, "filterControl1").SetFilterString("[ContractId] > 0");
                    // The second tab holds the available and chosen column lists.
                    Field<TabControl>(dialog, "xtraTabControl").SelectedIndex = 1;
                    // The list of available columns is taken to be the first non-empty list box
                    // whose parent is a TableLayoutPanel, so this depends on the editor's layout.
                    var available = Find<ListBox>(dialog).First(l => l.Items.Count > 0 && l.Parent is TableLayoutPanel);
                    available.SelectedIndex = available.FindStringExact(caption);
                    // The ">" button moves the selected caption from the available list into the
                    // chosen columns.
                    Find<Button>(dialog).First(b => b.Text == ">").PerformClick();
                    Field<Button>(dialog, "btnOk").PerformClick();
                });

                Assert.That(provider.ShowSettingsEditor(settings).Success, Is.True);
            }
            var grid = ShowTile(provider.CreateDashboardView(settings));

            Assert.That(settings.FilterString, Is.EqualTo("[ContractId] > 0"));
            // The caption "Beschreibung" is stored under the column name ContractDescription;
            // Unique fails if the second pass stored a column twice.
            Assert.That(settings.ColumnSettings.Select(c => c.Name), Is.Unique.And.Contains("ContractDescription"));
            // Only visible columns are compared, in display order: the leading "#OPEN#" column,
            // then the two chosen columns in the order they were added.
            Assert.That(grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Select(c => c.Name),
                Is.EqualTo(new[] { "#OPEN#", "Person", "ContractDescription" }));
        }

        [Test]
        public void ReminderMenuMovesADateFieldToItsNextInterval()
        {
            var provider = Provider<ContractReminderDashboardViewProvider>();
            var view = (Control)provider.CreateDashboardView(provider.GetDefaultConfiguration());
            ShowTile((IDashboardView)view);
            // This contract is expected to have exactly one date-valued field, which Single
            // enforces.
            var keller = DataStore.All<ts_DataContract>().Single(c => c.Person.Name == "Keller");
            var field = keller.ContractFields.Single(f => f.DataValue is System.DateTime);
            var date = (System.DateTime)field.DataValue;
            var menu = Field<ContextMenuStrip>(view, "contextMenu");

            // The menu is shown first so that its items are built and enabled before the last
            // item, the one that moves the date, is clicked.
            menu.Show(view, System.Drawing.Point.Empty);
            menu.Items.Cast<ToolStripItem>().Last().PerformClick();

            // The expected date is one month later; AddMonths clamps to the month's end, so 31
            // January becomes 28 or 29 February. IsNew staying false shows that the existing field
            // was changed.
            Assert.That(field.DataValue, Is.EqualTo(date.AddMonths(1)));
            Assert.That(field.IsNew, Is.False);
        }

        [Test]
        public void TrackingTileLinksOpenTheContractAndTheToolbarRunsTheViewCommand()
        {
            var view = Provider<ContractTrackingDashboardViewProvider>().CreateDashboardView();
            ShowTile(view);
            // The first notify item serves as the clicked row; its Data is expected to be a
            // contract confirmation.
            var item = Dependency.Resolve<Jalbeno.Core.Interfaces.IContractTrackingNotifyService>().Items.First();
            var grid = Field<Jalbeno.Core.Forms.Grid.ctrlDataClassGrid>(view, "ctrlGrid");

            // The link column's action is called directly with the item instead of by clicking a
            // cell.
            grid.Columns.OfType<Jalbeno.Core.Forms.Grid.LinkGridColumn>().First().OnLinkClickedAction(item);
            Field<ToolStripButton>(view, "btnOpenContractTracking").PerformClick();

            var confirmation = (ts_DataContractConfirmation)item.Data;
            // The host's view service records each contract it was asked to show, and the clicked
            // confirmation's contract must be among them.
            Assert.That(((Jalbeno.Core.Interfaces.ContractViewService)Dependency.Resolve<Jalbeno.Core.Interfaces.IContractViewService>()).Shown, Does.Contain(confirmation.Contract));
            // The toolbar button must run the same command id that TrackingViewTests uses to open
            // the tracking view.
            Assert.That(((Jalbeno.Core.Commands.CommandService)Dependency.Resolve<Jalbeno.Core.Commands.ICommandService>()).Executed, Does.Contain("jalbeno.dispo.showContractTrackingView"));
        }

        [Test]
        public void TrackingTileStoresAndRestoresItsColumnLayout()
        {
            var view = (ContractTrackingDashboardControl)Provider<ContractTrackingDashboardViewProvider>().CreateDashboardView();
            var grid = ShowTile(view);
            grid.Columns["Name1"].Width = 222;
            // SaveSettings persists the changed width, and a second tile created afterwards from
            // the same provider must start with it.
            view.SaveSettings();

            var again = ShowTile(Provider<ContractTrackingDashboardViewProvider>().CreateDashboardView());

            Assert.That(again.Columns["Name1"].Width, Is.EqualTo(222));
        }

        [Test]
        public void EnteringAStatusDateMailsTheUserOfTheNextStep()
        {
            var confirmation = DataStore.All<ts_DataContractConfirmation>().First();
            // The date is entered on the step named "Versendet"; the mail is expected to go to the
            // user of the following step.
            confirmation.ContractTrackings.Single(t => t.ContractTrackingStatus.Name == "Versendet").TrackingDate = System.DateTime.Today;

            Dependency.Resolve<Jalbeno.Core.Interfaces.IContractNotificationService>().SendNotification(confirmation);

            var mailer = (Jalbeno.Core.Mailing.MailerService)Dependency.Resolve<Jalbeno.Core.Mailing.IMailerService>();
            // Exactly one mail must have been sent, to the address of that next step's user.
            Assert.That(mailer.Sent.Single().To, Is.EqualTo("anna.berger@example.org"));
        }

        [Test]
        public void TrackingTileShowsTheOpenStepsOfTheUser()
        {
            var grid = ShowTile(Provider<ContractTrackingDashboardViewProvider>().CreateDashboardView());

            // The sample data is expected to give the current user three open steps, with
            // "Versendet" first.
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
            // The page's contract list starts with three contracts.
            Assert.That(list.Vertraege.Count, Is.EqualTo(3));

            Find<DataGridView>(list).Single().SelectAll();
            // With all rows selected, a single click of set-next-status must bring every stored
            // contract to "Genehmigt".
            Field<ToolStripButton>(page, "tsbtnSetNextValidationStatus").PerformClick();
            Field<ToolStripButton>(page, "tsmiOpenContractManagementView").PerformClick();
            Assert.That(DataStore.All<ts_DataContract>().Select(c => c.ContractApprovalStatus.Name), Is.All.EqualTo("Genehmigt"));
            // The open button must make exactly one search request, and that request is flagged to
            // show contracts for editing.
            Assert.That(((Jalbeno.Core.Interfaces.ContractViewService)Dependency.Resolve<Jalbeno.Core.Interfaces.IContractViewService>()).Searches.Single().ShowContractsToEdit, Is.True);

            // After the current user is replaced by a "guest" user without rights,
            // IsViewDisplayable is read again and must now be false.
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
            // ValidateChildren runs validation on the edited controls before SaveSettings reads
            // them.
            page.ValidateChildren();
            page.SaveSettings();

            // A second page instance is resolved and loaded, so the values it shows must come from
            // the stored settings and not from the first page's controls.
            var again = (ContractValidationOptionPage)Dependency.ResolveAll<IOptionsPage>().Single(p => p is ContractValidationOptionPage);
            Show(again);
            again.LoadSettings();

            Assert.That(Field<TextBox>(again, "txtNotifyContractCreatorSubject").Text, Is.EqualTo("Vertrag geprüft"));
            Assert.That(Field<CheckBox>(again, "chkNotifyContractCreator").Checked, Is.True);
        }
    }
}
