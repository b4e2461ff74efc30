/*
 * Holds the values of one contract tracking view item in settable auto-properties, with no
 * validation, so any of them may be null.
 */
using Jalbeno.Core.Interfaces;

namespace Jalbeno.Contract.Forms.Tracking
{
    public class ContractTrackingViewItem : IContractTrackingViewItem
    {
        #region Properties

        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Description { get; set; }
        public string Section { get; set; }
        public string CommandId { get; set; }
        public object Data { get; set; }

        #endregion
    }
}
