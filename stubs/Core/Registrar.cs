// Stand-in for the host's registrar (Jalbeno.Core): string resources and menu actions, kept in public lists
// so a host can build its menu from them; each view's show command is registered with the command service.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Jalbeno.Core.Actions;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Policies;
using Jalbeno.Framework.Composite.Ioc;

namespace Jalbeno.Core
{
    public interface IRegistrar
    {
        void RegisterStringResources(ResourceManager resourceManager);
        string GetString(string id);
        ViewRegistration RegisterView(ViewConfiguration viewConfiguration);
    }

    /// <summary>Returned by RegisterView to add a show command and a menu action for the view.</summary>
    public class ViewRegistration
    {
        private readonly Registrar m_registrar;
        private ShowViewCommandConfiguration m_command;

        public ViewRegistration(Registrar registrar, ViewConfiguration view)
        {
            m_registrar = registrar;
            View = view;
        }

        public ViewConfiguration View { get; }

        public ViewRegistration WithCommand(ShowViewCommandConfiguration command)
        {
            m_command = command;
            m_registrar.AddCommand(command, View);
            return this;
        }

        /// <summary>The action runs the command given to WithCommand before.</summary>
        public ViewRegistration AsAction(ManagementChildActionConfiguration action)
        {
            if (m_command == null)
            {
                throw new InvalidOperationException("AsAction needs WithCommand first.");
            }
            action.CommandId = m_command.Id;
            action.Label = m_registrar.GetString(action.LabelId) ?? action.LabelId;
            m_registrar.Actions.Add(action);
            return this;
        }
    }

    public class Registrar : IRegistrar
    {
        private readonly IContainerProvider m_containerProvider;
        private readonly ICommandService m_commandService;
        private readonly IMessageService m_messageService;

        public Registrar(IContainerProvider containerProvider, ICommandService commandService, IMessageService messageService)
        {
            m_containerProvider = containerProvider;
            m_commandService = commandService;
            m_messageService = messageService;
        }

        public List<ResourceManager> StringResources { get; } = new List<ResourceManager>();
        public List<ManagementChildActionConfiguration> Actions { get; } = new List<ManagementChildActionConfiguration>();

        public void RegisterStringResources(ResourceManager resourceManager)
        {
            StringResources.Add(resourceManager);
        }

        /// <summary>The text of the first registered resources that have the id, or null.</summary>
        public string GetString(string id)
        {
            return id == null ? null : StringResources.Select(r => r.GetString(id)).FirstOrDefault(s => s != null);
        }

        public ViewRegistration RegisterView(ViewConfiguration viewConfiguration)
        {
            return new ViewRegistration(this, viewConfiguration);
        }

        internal void AddCommand(ShowViewCommandConfiguration command, ViewConfiguration view)
        {
            if (m_commandService is CommandService commandService)
            {
                commandService.RegisterCommand(command.Id, () => ShowView(view, command.Id));
            }
        }

        /// <summary>Asks the view's security policy, then builds the view through the container and shows it in a form.</summary>
        private void ShowView(ViewConfiguration view, string commandId)
        {
            var label = Actions.FirstOrDefault(a => a.CommandId == commandId)?.Label ?? view.Id;
            if (!string.IsNullOrEmpty(view.ViewSecurityPolicyType))
            {
                var policy = (IViewSecurityPolicy)m_containerProvider.Resolve(Type.GetType(view.ViewSecurityPolicyType, true));
                if (!policy.HasAccess(view))
                {
                    m_messageService.ShowError($"You have no access to '{label}'.");
                    return;
                }
            }
            var control = (Control)m_containerProvider.Resolve(Type.GetType(view.ImplementingType, true));
            control.Dock = DockStyle.Fill;
            var form = new Form { Text = label, Width = 1100, Height = 700 };
            form.Controls.Add(control);
            // Lets a view save its state, as the host does when it closes a view.
            form.FormClosing += (s, e) => (control as ViewBase)?.CloseView(true);
            form.Show();
        }
    }

    public enum JalbenoProduct
    {
        ContractList
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class JalbenoProductAttribute : Attribute
    {
        public JalbenoProductAttribute(JalbenoProduct product)
        {
            Product = product;
        }

        public JalbenoProduct Product { get; }
    }
}
