// Stand-in for the host's contract service (Jalbeno.Core.Interfaces): deletion after a question and
// export through the definition's export manager.
using Jalbeno.Core.Export;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Interfaces
{
    public class ContractService : IContractService
    {
        private readonly IMessageService m_messageService;
        private readonly IContainerProvider m_containerProvider;

        public ContractService(IMessageService messageService, IContainerProvider containerProvider)
        {
            m_messageService = messageService;
            m_containerProvider = containerProvider;
        }

        public bool AskAndDeleteContract(ts_DataContract contract)
        {
            if (m_messageService.AskYesNoQuestion($"Delete the contract {contract}?") != MessageServiceResult.Yes)
            {
                return false;
            }
            contract.Delete();
            return true;
        }

        public void Export(IExportDefinition definition, bool test)
        {
            ((IExportManager)m_containerProvider.Resolve(definition.ManagerType)).Export(definition, test);
        }
    }
}
