// Stand-in for the host's contract dialogs (Jalbeno.Core.Interfaces): shows contracts and documents
// read-only in a property grid (so nothing is ever changed there), records every call and moves contracts
// to their next status.
using System.Collections.Generic;
using System.Windows.Forms;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Interfaces
{
    public class ContractViewService : IContractViewService
    {
        /// <summary>Contracts and documents opened, in call order.</summary>
        public List<object> Shown { get; } = new List<object>();

        public List<ContractSearchFilterInformation> Searches { get; } = new List<ContractSearchFilterInformation>();

        public void ShowContract(ts_DataContract contract)
        {
            Show(contract, "Contract " + contract);
        }

        public bool ShowContractConfirmation(ts_DataContractConfirmation confirmation)
        {
            Show(confirmation, "Document " + confirmation);
            return false;
        }

        public void ShowContractSearch(ContractSearchFilterInformation filter)
        {
            Searches.Add(filter);
        }

        /// <summary>A status without NextStatus stays; the contract is saved either way.</summary>
        public void SetNextStatus(ts_DataContract contract)
        {
            var next = contract.ContractApprovalStatus?.NextStatus;
            if (next != null)
            {
                contract.ContractApprovalStatus = next;
            }
            contract.Save();
        }

        public void SetNextStatus(IList<ts_DataContract> contracts)
        {
            foreach (var contract in contracts)
            {
                SetNextStatus(contract);
            }
        }

        private void Show(object data, string caption)
        {
            Shown.Add(data);
            var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = data, ToolbarVisible = false };
            // Read-only: every edit is undone at once.
            grid.PropertyValueChanged += (s, e) => e.ChangedItem.PropertyDescriptor?.SetValue(grid.SelectedObject, e.OldValue);
            var form = new Form { Text = caption, Width = 420, Height = 500, StartPosition = FormStartPosition.CenterParent };
            form.Controls.Add(grid);
            form.Show();
        }
    }
}
