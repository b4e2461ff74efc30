// Contract list, contract field control and measure groups dialog, run through the module's controls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Contract.Forms;
using Jalbeno.Core.Forms.Printing;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Measures;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Forms;
using NUnit.Framework;

namespace TS_Contract.Forms.Tests
{
    /// <summary>
    /// Every test reads and changes the contracts held by DataStore. The row counts asserted below
    /// expect three contracts at the start of each test: three rows, and two after a delete.
    /// </summary>
    public class ContractListTests : ModuleTestBase
    {
        /// <summary>
        /// Set by ShowList together with m_view, so each test must call ShowList before using
        /// either field.
        /// </summary>
        private ctrlVertragsListe m_list;
        private DataGridView m_view;

        /// <summary>
        /// Vertraege is assigned before LoadData, because the rows asserted in the tests come from
        /// that list. Single() throws unless exactly one DataGridView is found inside the list, so
        /// adding a second grid to the control breaks every test that shows it.
        /// </summary>
        private void ShowList()
        {
            m_list = Show(new ctrlVertragsListe { Name = "testList" });
            // Every contract in the store is passed on. Cast throws InvalidCastException if one of
            // them does not implement IContractInformation.
            m_list.Vertraege = DataStore.All<ts_DataContract>().Cast<IContractInformation>().ToList();
            m_list.LoadData();
            m_view = Find<DataGridView>(m_list).Single();
        }

        /// <summary>
        /// Convert.ToString turns a null cell value into an empty string, which the Is.Empty check
        /// on the agency column relies on.
        /// </summary>
        private string Cell(int row, string column) => Convert.ToString(m_view.Rows[row].Cells[column].Value);

        [Test]
        public void LoadDataFillsOneRowPerContractWithComputedColumns()
        {
            ShowList();

            Assert.That(m_view.RowCount, Is.EqualTo(3));
            // Row 0 is the Keller contract, and its person cell reads name, comma, first name.
            Assert.That(Cell(0, "Person"), Is.EqualTo("Keller, Jonas"));
            Assert.That(Cell(0, "#Agency#"), Is.EqualTo("Agentur Klang"));
            Assert.That(Cell(1, "#Agency#"), Is.Empty);
            // Only the start of the cost center text is fixed, so text may follow the number 4100.
            Assert.That(Cell(0, "CostCenter"), Does.StartWith("4100"));
            // Checks only that the third row does not show the "--" text for working hours; no
            // particular value is required.
            Assert.That(Cell(2, "#WorkingHours#"), Is.Not.EqualTo("--"));
        }

        [Test]
        public void DeleteCurrentAsksAndRemovesTheContract()
        {
            ShowList();
            // The current contract is captured before the delete, so the assertions can check that
            // this very contract's data left the store.
            var first = (IContractInformation)Field<Jalbeno.Core.Forms.Grid.ctrlDataClassGrid>(m_list, "dcgContracts").Current;

            m_list.DeleteCurrent();

            Assert.That(DataStore.All<ts_DataContract>(), Does.Not.Contain(first.ContractData));
            // Three contracts minus the deleted one leaves two rows.
            Assert.That(m_view.RowCount, Is.EqualTo(2));
        }

        [Test]
        public void SelectedContractsMoveToTheirNextStatus()
        {
            ShowList();
            // All three rows are selected, so one call must move every contract to the status
            // named "Genehmigt".
            m_view.SelectAll();

            m_list.SetSelectedToNextStatus();

            Assert.That(DataStore.All<ts_DataContract>().Select(c => c.ContractApprovalStatus.Name), Is.All.EqualTo("Genehmigt"));
        }

        [Test]
        public void ColumnSettingsAreStoredAndRestored()
        {
            ShowList();
            var settings = m_list.GetColumnSettings();
            // Single throws unless exactly one setting is named MeasureGroups.
            settings.Single(s => s.Name == "MeasureGroups").Visible = true;
            m_list.ApplyColumnSettings(settings);

            m_list.SaveColumnSettings();
            // Hides every column, so that only LoadColumnSettings can make MeasureGroups visible
            // again. New objects are built, so the instances in settings keep Visible = true.
            m_list.ApplyColumnSettings(settings.Select(s => new FlexGridColumnSettings { Name = s.Name, Index = s.Index, Width = s.Width, Visible = false }).ToList());
            m_list.LoadColumnSettings();

            Assert.That(m_view.Columns["MeasureGroups"].Visible, Is.True);
        }

        [Test]
        public void PrintWritesTheVisibleRows()
        {
            ShowList();
            List<string> columns = null;

            // The second argument and columns both start as null. Only the text file of the last
            // job that GridPrinter recorded is checked for the Novak row.
            m_list.Print(new GridPrintOptions { DocumentCaption = "Verträge" }, null, ref columns);

            Assert.That(File.ReadAllText(GridPrinter.Jobs.Last().FileName), Does.Contain("Novak, Mira"));
        }

        [Test]
        public void AttachmentLinkWritesTheNewestAttachmentToAFileAndOpensIt()
        {
            ShowList();
            var grid = Field<Jalbeno.Core.Forms.Grid.ctrlDataClassGrid>(m_list, "dcgContracts");
            var keller = m_list.Vertraege.Single(c => c.Person.Name == "Keller");

            // The single image link column's OnClick is invoked directly with the Keller contract,
            // without clicking a cell. The last document in Tools.ShownDocuments must hold that
            // attachment's text.
            grid.Columns.OfType<Jalbeno.Core.Forms.Grid.UnboundImageLinkGridColumn>().Single().OnClick(keller);

            Assert.That(File.ReadAllText(Tools.ShownDocuments.Last()), Is.EqualTo("Gastvertrag Jonas Keller"));
        }

        [TestCase(true)]
        [TestCase(false)]
        public void MeasureGroupDialogChangesEveryContractOnlyOnOk(bool ok)
        {
            ShowList();
            m_view.SelectAll();
            var tour = DataStore.All<ts_DataMeasureGroup>().First();
            // The handler runs when the dialog appears. It selects the first measure group, adds
            // it, and then closes the dialog with OK or Cancel depending on the case.
            WhenShown<AddDeleteMeasureGroups>(dialog =>
            {
                Field<DevExpress.XtraEditors.SearchLookUpEdit>(dialog, "cboMeasureGroups").EditValue = tour;
                Field<Button>(dialog, "btnAdd").PerformClick();
                Field<Button>(dialog, ok ? "btnOK" : "btnCancel").PerformClick();
            });

            // The dialog is opened from this menu item for the three selected contracts.
            Field<ToolStripMenuItem>(m_list, "tmsiAddMeasureGroup").PerformClick();

            // With OK each of the three contracts gets one link, giving 3 link records. With
            // Cancel every count stays 0.
            var expected = ok ? 1 : 0;
            Assert.That(DataStore.All<ts_DataContract>().Select(c => c.ContractMeasureGroups.Count), Is.All.EqualTo(expected));
            Assert.That(DataStore.All<ts_DataContractMeasureGroup>().Count, Is.EqualTo(3 * expected));
        }

        [Test]
        public void MeasureGroupDialogRemoveDeletesTheLinksOnOk()
        {
            var tour = DataStore.All<ts_DataMeasureGroup>().First();
            // Each contract gets a link to the same group and is saved before the list loads, so
            // the dialog has three links to remove.
            foreach (var contract in DataStore.All<ts_DataContract>())
            {
                contract.ContractMeasureGroups.Add(new ts_DataContractMeasureGroup { Contract = contract, MeasureGroup = tour });
                contract.Save();
            }
            ShowList();
            m_view.SelectAll();
            WhenShown<AddDeleteMeasureGroups>(dialog =>
            {
                Field<DevExpress.XtraEditors.SearchLookUpEdit>(dialog, "cboMeasureGroups").EditValue = tour;
                Field<Button>(dialog, "btnRemove").PerformClick();
                Field<Button>(dialog, "btnOK").PerformClick();
            });

            Field<ToolStripMenuItem>(m_list, "tmsiAddMeasureGroup").PerformClick();

            // Both the link records in the store and each contract's own collection must end up
            // empty.
            Assert.That(DataStore.All<ts_DataContractMeasureGroup>(), Is.Empty);
            Assert.That(DataStore.All<ts_DataContract>().SelectMany(c => c.ContractMeasureGroups), Is.Empty);
        }

        [Test]
        public void CreateLoginOffersEachSelectedPersonOnce()
        {
            var keller = DataStore.All<ts_DataContract>().First();
            // Adds a second contract for the first contract's person, copying its type, status and
            // owner group. Four rows are then selected, but that person appears twice.
            DataStore.Add(new ts_DataContract { Person = keller.Person, ContractType = keller.ContractType, ContractApprovalStatus = keller.ContractApprovalStatus, OwnerGroup = keller.OwnerGroup, StartDate = keller.EndDate });
            ShowList();
            m_view.SelectAll();
            // Stays -1 if the dialog is never shown, which makes the assertion fail.
            int offered = -1;
            WhenShown<Jalbeno.Core.Forms.Management.Users.AddUsersDialog>(dialog =>
            {
                offered = dialog.Users.Count;
                // Closed without OK. The AddUsersDialog stub adds entries to Requests only on OK,
                // so nothing is recorded.
                dialog.Close();
            });

            Field<ToolStripMenuItem>(m_list, "tsmiCreateLogin").PerformClick();

            // Four contracts with one person repeated must give three entries, one per person.
            Assert.That(offered, Is.EqualTo(3));
        }

        [Test]
        public void ContractFieldControlSavesAndRejectsFieldValues()
        {
            var contract = DataStore.All<ts_DataContract>().First();
            var control = Show(new ContractFieldControl { IsContractEditable = true });
            control.Contract = contract;
            var text = Find<TextBox>(control).First();

            text.Text = "Neu";
            // FinishEditing must write the typed text into the contract's field values.
            control.FinishEditing();
            Assert.That(contract.ContractFields.Select(f => f.DataValue), Does.Contain("Neu"));

            text.Text = "Verworfen";
            // RejectChanges must discard the unfinished text and show the last finished value
            // "Neu" again.
            control.RejectChanges();
            Assert.That(Find<TextBox>(control).First().Text, Is.EqualTo("Neu"));
        }
    }
}
