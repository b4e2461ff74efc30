// Contract export profiles page, the three export formats and the export job.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Jalbeno.Contract.Export;
using Jalbeno.Contract.Forms.Export;
using Jalbeno.Core;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Forms.Export;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Jobs;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using NUnit.Framework;

namespace TS_Contract.Forms.Tests
{
    /// <summary>
    /// The tests expect no export definition to be stored at the start, because the base class
    /// clears the data store before each test.
    /// </summary>
    public class ExportTests : ModuleTestBase
    {
        /// <summary>
        /// Resolved on each access, so it always uses the current test's container.
        /// </summary>
        private IContractExportManager Manager => Dependency.Resolve<IContractExportManager>();

        private ContractExportDefinition SaveDefinition(string exportId, ContractExportSettings settings)
        {
            // Settings are stored as an XML string, serialized in UTF-8 with their runtime type;
            // the export id also serves as the definition's name.
            var definition = new ContractExportDefinition { Name = exportId, ContractExportId = exportId, Settings = ts_Serialization.SerializeToXmlString(settings.GetType(), settings, System.Text.Encoding.UTF8) };
            Manager.SaveContractExportDefinition(definition);
            return definition;
        }

        /// <summary>The registered export options page, shown and loaded.</summary>
        private static ContractExportView ShowExportPage()
        {
            var page = Show((ContractExportView)Dependency.ResolveAll<IOptionsPage>().Single(p => p is ContractExportView));
            page.LoadSettings();
            return page;
        }

        /// <summary>The lookup's Add, Edit and Delete buttons.</summary>
        private static List<Button> EditorButtons(ContractExportView page) => Find<Button>(Field<LookUpEdit>(page, "cboExportDefinitions")).ToList();

        /// <summary>Opens the lookup's drop-down list as the user does.</summary>
        private static ComboBox OpenProfileList(ContractExportView page)
        {
            var combo = Find<ComboBox>(Field<LookUpEdit>(page, "cboExportDefinitions")).Single();
            // OnDropDown is protected, so it is called through reflection to raise the DropDown
            // event as a real click on the drop-down would.
            typeof(ComboBox).GetMethod("OnDropDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(combo, new object[] { System.EventArgs.Empty });
            return combo;
        }

        /// <summary>
        /// A random name in the temp folder; the file is not created here, and the export writes
        /// it.
        /// </summary>
        private static string TempFile() => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        [Test]
        public void OptionsPageTestButtonExportsTheSelectedDefinition()
        {
            SaveDefinition("CsvContractExport", new Jalbeno.Contract.Export.Csv.CsvContractExportSettings());
            var page = ShowExportPage();

            // The test export's output is recorded by the host in ShownDocuments, and the test
            // expects exactly four lines in it.
            Field<Button>(page, "btnTest").PerformClick();

            var file = Jalbeno.Framework.Forms.Tools.ShownDocuments.Last();
            Assert.That(File.ReadAllLines(file).Length, Is.EqualTo(4));
        }

        [Test]
        public void AddSavesANewDefinitionAndOpensItsEditor()
        {
            var page = ShowExportPage();
            var edited = false;
            // The edit-dialog handler is registered inside the create-dialog handler, so it starts
            // polling only after the create dialog is up; setting DialogResult then closes the
            // create dialog with OK.
            WhenShown<CreateExportProfileDialog>(dialog =>
            {
                Find<ListBox>(dialog).Single().SelectedIndex = 0;
                Find<TextBox>(dialog).Single().Text = "Lohn";
                WhenShown<EditExportProfileDialog>(editor =>
                {
                    edited = true;
                    editor.Close();
                });
                dialog.DialogResult = DialogResult.OK;
            });

            EditorButtons(page)[0].PerformClick();
            // Remembers how many documents were shown before, so that Skip below picks out only
            // the document written by this test click.
            var shown = Jalbeno.Framework.Forms.Tools.ShownDocuments.Count;
            var list = OpenProfileList(page);
            list.SelectedIndex = list.FindStringExact("Lohn");
            Field<Button>(page, "btnTest").PerformClick();

            Assert.That(edited, Is.True);
            Assert.That(Manager.LoadContractExportDefinitions().Single().Name, Is.EqualTo("Lohn"));
            // The file written for the new profile must contain one of the sample surnames.
            Assert.That(File.ReadAllText(Jalbeno.Framework.Forms.Tools.ShownDocuments.Skip(shown).Single()), Does.Contain("Santos"));
        }

        [Test]
        public void AddRefusesANameAlreadyInUse()
        {
            SaveDefinition("CsvContractExport", new Jalbeno.Contract.Export.Csv.CsvContractExportSettings());
            var page = ShowExportPage();
            WhenShown<CreateExportProfileDialog>(dialog =>
            {
                Find<ListBox>(dialog).Single().SelectedIndex = 0;
                // The name differs from the saved one only in letter case; the add is expected to
                // be refused with a message quoting the name, and no second definition is stored.
                Find<TextBox>(dialog).Single().Text = "csvcontractexport";
                dialog.DialogResult = DialogResult.OK;
            });

            EditorButtons(page)[0].PerformClick();

            Assert.That(((MessageService)Dependency.Resolve<IMessageService>()).Messages.Single(), Does.Contain("csvcontractexport"));
            Assert.That(Manager.LoadContractExportDefinitions().Count, Is.EqualTo(1));
        }

        [Test]
        public void EditStoresThePageSettingsAndDeleteRemovesTheDefinition()
        {
            SaveDefinition("CsvContractExport", new Jalbeno.Contract.Export.Csv.CsvContractExportSettings());
            var page = ShowExportPage();
            var buttons = EditorButtons(page);
            WhenShown<EditExportProfileDialog>(dialog =>
            {
                ((Jalbeno.Contract.Export.Csv.CsvContractExportSettings)Find<PropertyGrid>(dialog).Single().SelectedObject).Separator = "|";
                Find<Button>(dialog).Single(b => b.Text == "OK").PerformClick();
            });

            buttons[1].PerformClick();
            // Checked in the serialized XML, where the property appears as an element.
            Assert.That(Manager.LoadContractExportDefinitions().Single().Settings, Does.Contain("<Separator>|</Separator>"));

            // MessageService.DefaultAnswer is Yes, so a delete confirmation would be answered
            // without a prompt.
            buttons[2].PerformClick();
            Assert.That(Manager.LoadContractExportDefinitions(), Is.Empty);
            Assert.That(OpenProfileList(page).Items, Is.Empty);
        }

        /// <summary>
        /// The CSV and third patterns use (?m) so that ^ and $ match at each line, and \r? allows
        /// Windows line ends; the fixed-length pattern expects exactly 24 spaces between surname
        /// and first name.
        /// </summary>
        [TestCase("CsvContractExport", @"(?m)^\d+;\d+;Keller;Jonas;.*;Entwurf;Vertrag 1\r?$")]
        [TestCase("FixedFieldLengthContractExport", "Keller {24}Jonas")]
        [TestCase("ArnoHrContractExport", @"(?m)^\d+;Keller;Jonas;.*;Gastvertrag;Entwurf\r?$")]
        public void EachExportWritesTheContractsInItsFormat(string exportId, string expected)
        {
            var export = Dependency.ResolveAll<IContractExport>().Single(e => e.Id == exportId);
            // Each export is run with a default instance of its own settings type.
            var settings = (ContractExportSettings)System.Activator.CreateInstance(export.AdditionalSettingsType);
            var writer = new StringWriter();

            // Only one contract is exported, and it goes to an in-memory writer instead of a file.
            export.Export(new[] { DataStoreContract("Keller") }, settings, writer);

            Assert.That(writer.ToString(), Does.Match(expected));
        }

        [Test]
        public void JobRunsEverySavedDefinition()
        {
            var first = TempFile();
            var second = TempFile();
            SaveDefinition("CsvContractExport", new Jalbeno.Contract.Export.Csv.CsvContractExportSettings { FileName = first });
            SaveDefinition("ArnoHrContractExport", new Jalbeno.Contract.Export.ArnoHrContractExportSettings { FileName = second });

            // The job is resolved by its registration name and runs every stored definition, each
            // writing to its configured file.
            Dependency.Resolve<IJob>("ContractExportJob").Execute();

            Assert.That(File.ReadAllText(first), Does.Contain("Novak"));
            Assert.That(File.ReadAllText(second), Does.Contain("Santos"));
        }

        [Test]
        public void JobRunsTheOtherDefinitionsWhenOneFails()
        {
            var file = TempFile();
            // This CSV definition has no file name; the test expects the job to throw and still to
            // have written the other definition's file.
            SaveDefinition("CsvContractExport", new Jalbeno.Contract.Export.Csv.CsvContractExportSettings());
            SaveDefinition("ArnoHrContractExport", new Jalbeno.Contract.Export.ArnoHrContractExportSettings { FileName = file });

            Assert.That(() => Dependency.Resolve<IJob>("ContractExportJob").Execute(), Throws.Exception);
            Assert.That(File.ReadAllText(file), Does.Contain("Santos"));
        }

        /// <summary>
        /// Single throws unless exactly one stored contract has a person with that surname.
        /// </summary>
        private static ts_DataContract DataStoreContract(string name) => Jalbeno.DataClasses.DataStore.All<ts_DataContract>().Single(c => c.Person.Name == name);
    }
}
