// Starts the module as the example host does (container, ContractModule, sample data) for each test
// and offers small helpers to reach controls and dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExampleHost;
using Jalbeno.Contract.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using NUnit.Framework;

namespace TS_Contract.Forms.Tests
{
    /// <summary>
    /// Windows Forms controls need a single-threaded apartment thread, so every derived test runs
    /// on one.
    /// </summary>
    [Apartment(System.Threading.ApartmentState.STA)]
    public abstract class ModuleTestBase
    {
        protected DependencyContainer Container { get; private set; }

        [SetUp]
        public void StartModule()
        {
            // Order matters: the store is cleared and the container replaced before the host
            // services are registered, sample data is filled, and the module registers and
            // initializes against that same container.
            DataStore.Clear();
            Dependency.Container = Container = new DependencyContainer();
            DefaultHostServices.RegisterAll(Container);
            // Message boxes are suppressed and every question is answered Yes, so that
            // confirmations never block a test.
            MessageService.Silent = true;
            MessageService.DefaultAnswer = MessageServiceResult.Yes;
            SampleData.Fill();
            var module = new ContractModule();
            module.RegisterTypes(Container);
            module.OnInitialized(Container);
        }

        [TearDown]
        public void CloseForms()
        {
            // ToList copies the open forms first, because disposing a form removes it from
            // OpenForms.
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
        }

        protected static T Show<T>(T control) where T : Control
        {
            // A control that is not a form is hosted in a new 1000 by 700 form that it fills,
            // while a form is shown as it is.
            var form = control as Form ?? new Form { Width = 1000, Height = 700, Controls = { control } };
            control.Dock = control is Form ? control.Dock : DockStyle.Fill;
            form.Show();
            // DoEvents runs pending load and layout messages so that the child controls exist
            // before the test reads them.
            Application.DoEvents();
            return control;
        }

        protected static T Field<T>(object owner, string name)
        {
            // Reads a field by name from the owner's runtime type; if GetField finds no such
            // field, the call throws a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        protected static IEnumerable<T> Find<T>(Control root) where T : Control
        {
            // Depth first, with each match listed before its own descendants, so First returns the
            // earliest-added match that is nearest the root.
            return root.Controls.Cast<Control>().SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(Find<T>(c)));
        }

        /// <summary>Runs the action on the first open form of type T while a modal dialog is shown.</summary>
        protected static void WhenShown<T>(Action<T> action) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread even while a modal dialog's message
            // loop runs, so it polls every 50 ms; it is disposed at the first visible match so the
            // action runs only once.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Dispose();
                    action(form);
                }
            };
            timer.Start();
        }
    }
}
