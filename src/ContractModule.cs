/*
 * Plugs the contract module into the host's container and user interface. RegisterTypes adds named
 * implementations for three contract exports, two options pages, an export job and three dashboard
 * view providers, plus two notification services as singletons. OnInitialized adds the module's
 * string resources and registers the contract tracking view with its security policy, a show
 * command and a management menu entry.
 */
using Jalbeno.Contract.Export;
using Jalbeno.Contract.Export.Csv;
using Jalbeno.Contract.Export.FixedFieldLength;
using Jalbeno.Contract.Forms.Reminder;
using Jalbeno.Contract.Forms.Tracking;
using Jalbeno.Contract.Forms.Validation;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Forms;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Actions;
using Jalbeno.Contract.Forms.Export;
using Jalbeno.Core.Jobs;
using Jalbeno.Core.Forms.Dashboard;

namespace Jalbeno.Contract.Forms
{
    [ModuleDependency("Contact.Shared")]
    [ModuleDependency("Disposition")]
    [Module(ModuleName = "Contract")]
    [UsedImplicitly]
    [JalbenoProduct(JalbenoProduct.ContractList)]
    public class ContractModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // The names let the container hold several implementations of the same interface side
            // by side.
            containerRegistry.Register<IContractExport, ArnoHrContractExport>("ArnoHrContractExport");
            containerRegistry.Register<IContractExport, FixedFieldLengthContractExport>("FixedFieldLengthContractExport");
            containerRegistry.Register<IContractExport, CsvContractExport>("CsvContractExport");
            containerRegistry.Register<IOptionsPage, ContractValidationOptionPage>("ContractValidationOptionPage");
            containerRegistry.Register<IOptionsPage, ContractExportView>("ContractExportView");
            containerRegistry.Register<IJob, ContractExportJob>("ContractExportJob");
            // Registered as singletons, so every resolve of these service interfaces shares one
            // instance.
            containerRegistry.RegisterSingleton<IContractTrackingNotifyService, ContractTrackingNotifyService>();
            containerRegistry.RegisterSingleton<IContractNotificationService, ContractNotificationService>();
            containerRegistry.RegisterSingleton<IContractExportManager, ContractExportManager>();
            containerRegistry.Register<IDashboardViewProvider, ContractValidationDashboardViewProvider>("ContractValidationDashboardViewProvider");
            containerRegistry.Register<IDashboardViewProvider, ContractTrackingDashboardViewProvider>("ContractTrackingDashboardViewProvider");
            containerRegistry.Register<IDashboardViewProvider, ContractReminderDashboardViewProvider>("ContractReminderDashboardViewProvider");
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
            var registrar = containerProvider.Resolve<IRegistrar>();
            registrar.RegisterStringResources(Properties.Resources.ResourceManager);

            // The view and its security policy are given as assembly-qualified type names in
            // strings, so a change to these names or namespaces must be made here as well.
            // OrderIndex 4 places the entry among the management menu's child actions.
            registrar.RegisterView(new ViewConfiguration() { Id = "jalbeno.dispo.ContractTrackingView", ImplementingType = "Jalbeno.Contract.Forms.Tracking.ContractTrackingView, TS_Contract.Forms", ViewSecurityPolicyType = "Jalbeno.Contract.Forms.Tracking.ContractTrackingViewSecurityPolicy, TS_Contract.Forms" })
                .WithCommand(new ShowViewCommandConfiguration() { Id = "jalbeno.dispo.showContractTrackingView" })
                .AsAction(new ManagementChildActionConfiguration() { Id = "mainmenu.management.showContractTrackingView", LabelId = "mainmenu_management_showContractTrackingView", OrderIndex = 4 });
        }
    }
}
