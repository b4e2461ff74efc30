// Stand-in for the host's service interfaces (Jalbeno.Core.Interfaces) that the module calls.
using System;
using System.Collections.Generic;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Contracts;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Interfaces
{
    public enum MessageServiceResult
    {
        Yes,
        No
    }

    public interface IMessageService
    {
        void ShowError(string message);
        void ShowError(Exception exception);
        MessageServiceResult AskYesNoQuestion(string question);
    }

    public interface IContractViewService
    {
        void ShowContract(ts_DataContract contract);
        bool ShowContractConfirmation(ts_DataContractConfirmation confirmation);
        void ShowContractSearch(ContractSearchFilterInformation filter);
        void SetNextStatus(ts_DataContract contract);
        void SetNextStatus(IList<ts_DataContract> contracts);
    }

    public interface IContractService
    {
        bool AskAndDeleteContract(ts_DataContract contract);
        void Export(IExportDefinition definition, bool test);
    }

    public interface IUserService
    {
        IList<ContractTypeAndStatus> GetContractTypesAndStatusToEdit();
    }

    public interface ITaxService
    {
        double GetTaxValue(ts_DataTaxes.TaxType taxType, DateTime date);
    }

    /// <summary>One line of the contract tracking dashboard tile.</summary>
    public interface IContractTrackingViewItem
    {
        string Name1 { get; set; }
        string Name2 { get; set; }
        string Description { get; set; }
        string Section { get; set; }
        string CommandId { get; set; }
        object Data { get; set; }
    }

    public interface IContractTrackingNotifyService
    {
        IList<IContractTrackingViewItem> Items { get; }
    }

    public interface IContractNotificationService
    {
        void SendNotification(ts_DataContractConfirmation confirmation);
    }
}
