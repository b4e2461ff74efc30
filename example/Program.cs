// Example host: does the host program's part for the contract module and nothing more. It builds the
// container, loads ContractModule, fills the in-memory data store and opens a window that reaches the
// module's menu entry, dashboard tiles, options pages, export job and public controls.
using System;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Contract.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Forms.Dashboard;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Jobs;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;

namespace ExampleHost
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for its dialogs and
        /// shell features, so the attribute has to stay on Main.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            var container = Dependency.Container;
            // The host services must be registered before SampleData.Fill, because Fill resolves
            // the password and attachment services from Dependency and casts them to their
            // concrete host types.
            DefaultHostServices.RegisterAll(container);
            SampleData.Fill();

            var module = new ContractModule();
            // RegisterTypes runs before OnInitialized, and the window is built only after both.
            // CreateMainWindow resolves dashboard providers, options pages and jobs from the
            // container, so a window built earlier would miss the module's entries.
            module.RegisterTypes(container);
            module.OnInitialized(container);
            // The cast to the concrete Registrar is needed because Actions and GetString are used
            // from it; any other IRegistrar implementation would throw InvalidCastException here.
            Application.Run(CreateMainWindow((Registrar)container.Resolve<IRegistrar>()));
        }

        private static Form CreateMainWindow(Registrar registrar)
        {
            var form = new Form { Text = "Example host – contract module", Width = 1200, Height = 800 };
            var tabs = new TabControl { Dock = DockStyle.Fill };
            var menu = new MenuStrip();
            var management = new ToolStripMenuItem("Verwaltung");
            foreach (var action in registrar.Actions.OrderBy(a => a.OrderIndex))
            {
                // Each foreach iteration has its own action variable, so every menu item runs its
                // own CommandId. The command service is resolved on each click rather than once.
                management.DropDownItems.Add(registrar.GetString(action.LabelId), null, (s, e) => Dependency.Resolve<Jalbeno.Core.Commands.ICommandService>().ExecuteCommand(action.CommandId));
            }
            menu.Items.Add(management);

            var dashboard = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            foreach (var provider in Dependency.ResolveAll<IDashboardViewProvider>().Where(p => p.IsViewDisplayable).OrderBy(p => p.OrderIndex))
            {
                // Providers without a configuration type get a null configuration, and their tile
                // then has no settings button.
                var configuration = provider.DashBoardViewConfigurationType != null ? provider.GetDefaultConfiguration() : null;
                var view = provider.CreateDashboardView(configuration);
                var tile = new GroupBox { Text = provider.Name, Width = 560, Height = 320 };
                ((Control)view).Dock = DockStyle.Fill;
                // Views must be Controls, otherwise the cast throws.
                tile.Controls.Add((Control)view);
                if (configuration != null)
                {
                    tile.Controls.Add(Button("Einstellungen", DockStyle.Bottom, () =>
                    {
                        // Only a successful editor result is applied. The configuration is handed
                        // to the view first, and the view then reloads with it.
                        if (provider.ShowSettingsEditor(configuration).Success)
                        {
                            provider.UpdateConfiguration(view, configuration);
                            view.ReloadData();
                        }
                    }));
                }
                dashboard.Controls.Add(tile);
            }
            AddTab(tabs, "Dashboard", dashboard);

            var options = new TabControl { Dock = DockStyle.Fill };
            foreach (var page in Dependency.ResolveAll<IOptionsPage>().OrderBy(p => p.OrderIndex))
            {
                // Settings are loaded before the page's control is shown, so the control starts
                // with the stored values.
                page.LoadSettings();
                var control = (Control)page.OptionsControl;
                control.Dock = DockStyle.Fill;
                var tab = new TabPage(page.Category + " – " + page.PageCaption);
                tab.Controls.Add(control);
                // The page's own SaveSettings is bound as a method group, so each tab's button
                // saves only that page.
                tab.Controls.Add(Button("Speichern", DockStyle.Bottom, page.SaveSettings));
                options.TabPages.Add(tab);
            }
            AddTab(tabs, "Optionen", options);

            var jobs = new FlowLayoutPanel { Dock = DockStyle.Fill };
            foreach (var job in Dependency.ResolveAll<IJob>())
            {
                // Execute runs synchronously on the UI thread. An exception it throws, such as the
                // AggregateException of the contract export job, is not caught in this click
                // handler.
                jobs.Controls.Add(Button(job.Name, DockStyle.None, job.Execute));
            }
            AddTab(tabs, "Jobs", jobs);

            var contracts = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 400 };
            var list = new ctrlVertragsListe { Dock = DockStyle.Fill, Name = "exampleContractList" };
            var fields = new ContractFieldControl { Dock = DockStyle.Fill, IsContractEditable = true };
            // The contracts are read when the list first loads, which is after SampleData has
            // filled the store. Vertraege must be set before LoadData.
            list.Load += (s, e) =>
            {
                list.Vertraege = DataStore.All<ts_DataContract>().Cast<IContractInformation>().ToList();
                list.LoadData();
            };
            contracts.Panel1.Controls.Add(list);
            contracts.Panel2.Controls.Add(fields);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            // This shows the fields of the first selected contract; with no selection the field
            // control gets null.
            buttons.Controls.Add(Button("Felder anzeigen", DockStyle.None, () => fields.Contract = list.SelectedContracts.FirstOrDefault()?.ContractData));
            buttons.Controls.Add(Button("Felder speichern", DockStyle.None, fields.Save));
            buttons.Controls.Add(Button("Maßnahmengruppen", DockStyle.None, () =>
            {
                var selected = list.SelectedContracts.Select(c => c.ContractData).ToList();
                var ok = new AddDeleteMeasureGroups(selected).ShowDialog(form) == DialogResult.OK;
                // After OK each selected contract is saved; after a cancel its changes are
                // rejected, so edits made in the dialog do not stay in the objects.
                selected.ForEach(c => { if (ok) c.Save(); else c.RejectChanges(); });
            }));
            contracts.Panel2.Controls.Add(buttons);
            AddTab(tabs, "Verträge", contracts);

            // WinForms docks the last added control first, so the menu takes the top edge before
            // the tab control fills the rest. Adding them in the other order would let the tabs
            // cover the menu.
            form.Controls.Add(tabs);
            form.Controls.Add(menu);
            // Setting MainMenuStrip lets the form route menu keyboard access to this strip.
            form.MainMenuStrip = menu;
            return form;
        }

        private static void AddTab(TabControl tabs, string text, Control content)
        {
            var tab = new TabPage(text);
            tab.Controls.Add(content);
            tabs.TabPages.Add(tab);
        }

        /// <summary>
        /// This wraps an Action as a Click handler; AutoSize makes the button fit its text.
        /// </summary>
        private static Button Button(string text, DockStyle dock, Action click)
        {
            var button = new Button { Text = text, Dock = dock, AutoSize = true };
            button.Click += (s, e) => click();
            return button;
        }
    }
}
