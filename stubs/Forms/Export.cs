// Stand-in for the host's export profile dialogs (Jalbeno.Core.Forms.Export): the create dialog lists the
// controller's providers and asks for a name; the edit dialog shows one tab per settings page.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Export;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.Core.Forms.Export
{
    public interface ICreateExportProfileDialogController
    {
        string DescriptionText { get; }

        IEnumerable<IExportProvider> GetProviders();
    }

    public abstract class ManagedCreateExportProfileDialogControllerBase<TManager, TProvider> : ICreateExportProfileDialogController
        where TManager : IExportManager<TProvider>
        where TProvider : IExportProvider
    {
        private readonly TManager m_manager;

        protected ManagedCreateExportProfileDialogControllerBase(TManager manager)
        {
            m_manager = manager;
        }

        public virtual string DescriptionText => string.Empty;

        public IEnumerable<IExportProvider> GetProviders() => m_manager.GetProviders().Cast<IExportProvider>();
    }

    public class CreateExportProfileDialog : Form
    {
        private readonly Label m_description = new Label { Dock = DockStyle.Top, Height = 40 };
        private readonly ListBox m_providers = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(IExportProvider.Name) };
        private readonly TextBox m_name = new TextBox { Dock = DockStyle.Bottom };
        private readonly Button m_ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Enabled = false };

        public CreateExportProfileDialog()
        {
            Text = "New export profile";
            ClientSize = new Size(360, 280);
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(m_ok);
            buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right });
            Controls.AddRange(new Control[] { m_providers, m_name, new Label { Text = "Name:", Dock = DockStyle.Bottom, Height = 18 }, buttons, m_description });
            AcceptButton = m_ok;
            m_providers.SelectedIndexChanged += (s, e) => UpdateOk();
            m_name.TextChanged += (s, e) => UpdateOk();
        }

        public ICreateExportProfileDialogController DialogController { get; set; }
        public string ProfileName => m_name.Text.Trim();
        public IExportProvider Provider => m_providers.SelectedItem as IExportProvider;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_description.Text = DialogController?.DescriptionText;
            m_providers.Items.Clear();
            m_providers.Items.AddRange(DialogController?.GetProviders().Cast<object>().ToArray() ?? new object[0]);
        }

        private void UpdateOk() => m_ok.Enabled = Provider != null && ProfileName.Length > 0;
    }

    public interface IExportProfileSettingsPage
    {
        string PageCaption { get; }
        Control PageControl { get; }

        void ApplyChanges();
    }

    public interface IEditExportProfileController
    {
        IEnumerable<IExportProfileSettingsPage> GetAvailablePages();

        string GetExportName();

        string GetProviderName();

        void RejectChanges();

        void SaveChanges();
    }

    public interface IConfigurableEditExportProfileController<in T> : IEditExportProfileController
    {
        void Configure(T configuration);
    }

    /// <summary>OK applies every page and saves (errors are shown, the dialog stays open); Cancel rejects.</summary>
    public class EditExportProfileDialog : Form
    {
        private readonly IMessageService m_messageService;
        private readonly TabControl m_tabs = new TabControl { Dock = DockStyle.Fill };
        private List<IExportProfileSettingsPage> m_pages = new List<IExportProfileSettingsPage>();

        public EditExportProfileDialog(IMessageService messageService)
        {
            m_messageService = messageService;
            ClientSize = new Size(520, 420);
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            var ok = new Button { Text = "OK", Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(m_tabs);
            Controls.Add(buttons);
            CancelButton = cancel;
            ok.Click += (s, e) => Save();
        }

        public IEditExportProfileController DialogController { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Text = DialogController.GetExportName() + " (" + DialogController.GetProviderName() + ")";
            m_pages = DialogController.GetAvailablePages().ToList();
            foreach (var page in m_pages)
            {
                var tab = new TabPage(page.PageCaption);
                page.PageControl.Dock = DockStyle.Fill;
                tab.Controls.Add(page.PageControl);
                m_tabs.TabPages.Add(tab);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DialogResult != DialogResult.OK)
            {
                DialogController?.RejectChanges();
            }
        }

        private void Save()
        {
            try
            {
                m_pages.ForEach(p => p.ApplyChanges());
                DialogController.SaveChanges();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                m_messageService.ShowError(ex);
            }
        }
    }
}
