// Stand-in for the host's document attachment store (Jalbeno.Core.Attachments); attachments are kept
// in memory per contract document.
using System;
using System.Collections.Generic;
using System.IO;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
    public class ContractDocumentAttachment
    {
        public string OriginalFileName { get; set; }
        public DateTime LastModified { get; set; }
        public byte[] Data { get; set; }
    }

    public interface IContractDocumentAttachmentToolsService
    {
        bool IsConfigured();
        OperationResult<IList<ContractDocumentAttachment>> GetAttachments(ts_DataContractConfirmation confirmation);
        OperationResult<Stream> GetAttachmentData(ContractDocumentAttachment attachment, bool forEditing);
    }

    public class ContractDocumentAttachmentToolsService : IContractDocumentAttachmentToolsService
    {
        /// <summary>False until a host sets it; the module then hides every attachment function.</summary>
        public bool Configured { get; set; }

        public Dictionary<ts_DataContractConfirmation, List<ContractDocumentAttachment>> Attachments { get; } = new Dictionary<ts_DataContractConfirmation, List<ContractDocumentAttachment>>();

        public bool IsConfigured()
        {
            return Configured;
        }

        public OperationResult<IList<ContractDocumentAttachment>> GetAttachments(ts_DataContractConfirmation confirmation)
        {
            if (!Configured)
            {
                return OperationResult<IList<ContractDocumentAttachment>>.Failed("The attachment store is not configured.");
            }
            Attachments.TryGetValue(confirmation, out var list);
            return OperationResult<IList<ContractDocumentAttachment>>.Succeeded(list ?? new List<ContractDocumentAttachment>());
        }

        public OperationResult<Stream> GetAttachmentData(ContractDocumentAttachment attachment, bool forEditing)
        {
            return OperationResult<Stream>.Succeeded(new MemoryStream(attachment.Data ?? new byte[0], forEditing));
        }
    }
}
