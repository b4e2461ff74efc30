// Stand-in for the host's search filter model (Jalbeno.Core.DataModel).
namespace Jalbeno.Core.DataModel
{
    public class ContractSearchFilterInformation
    {
        public bool ShowContractsToEdit { get; set; }
    }
}
