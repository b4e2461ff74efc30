// Stand-in for the host's service set-up (Jalbeno.Core): registers the default stand-in services.
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.License;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Settings;
using Jalbeno.Core.Users;
using Jalbeno.Framework.Composite.Ioc;

namespace Jalbeno.Core
{
    public static class DefaultHostServices
    {
        /// <summary>Registers every default service as a singleton, so all resolves share one instance.</summary>
        public static void RegisterAll(IContainerRegistry registry)
        {
            registry.RegisterSingleton<ISettingsService, SettingsService>();
            registry.RegisterSingleton<IMessageService, MessageService>();
            registry.RegisterSingleton<ICommandService, CommandService>();
            registry.RegisterSingleton<IRegistrar, Registrar>();
            registry.RegisterSingleton<IContractViewService, ContractViewService>();
            registry.RegisterSingleton<IContractService, ContractService>();
            registry.RegisterSingleton<IUserService, UserService>();
            registry.RegisterSingleton<ITaxService, TaxService>();
            registry.RegisterSingleton<IContractDocumentAttachmentToolsService, ContractDocumentAttachmentToolsService>();
            registry.RegisterSingleton<IUserPasswordService, UserPasswordService>();
            registry.RegisterSingleton<ILicenseManager, LicenseManager>();
            registry.RegisterSingleton<IMailerService, MailerService>();
            registry.RegisterSingleton<MailReceiverSelector, MailReceiverSelector>();
            registry.RegisterSingleton<IPersonColumnProvider, PersonColumnProvider>();
        }
    }
}
