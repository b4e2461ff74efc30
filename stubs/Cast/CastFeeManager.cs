// Stand-in for the host's fee calculation of artistic contracts (Jalbeno.Dispo.Cast): one fee item
// per salary rule of the contracts, dated at the contract start inside the range.
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
    public enum RehearsalCalculation
    {
        Item,
        Slot
    }

    public enum MaturityCostType
    {
        Fee,
        DirectFee,
        ArtisticFee
    }

    public interface IFeeItem
    {
        ts_DataContract Contract { get; }
        DateTime Date { get; }
        double Fee { get; }
        double SocialCosts { get; }
    }

    public class CastFeeManager
    {
        private readonly Zeitraum m_range;
        private readonly List<ts_DataContract> m_contracts;

        public CastFeeManager(Zeitraum range, List<ts_DataContract> contracts)
        {
            m_range = range;
            m_contracts = contracts;
        }

        /// <summary>Null means every cost type.</summary>
        public IList<MaturityCostType> MaturityCostTypeFilter { get; set; }
        public bool AddCalculationItems { get; set; }
        public RehearsalCalculation RehearsalCalculationMode { get; set; }

        public List<IFeeItem> GetAllFees()
        {
            var fees = new List<IFeeItem>();
            foreach (var contract in m_contracts)
            {
                var date = contract.StartDate ?? m_range.Start;
                if (!m_range.ContainsDate(date))
                {
                    continue;
                }
                var rules = contract.ContractSalaryRules.Concat(contract.ContractEngagements.SelectMany(e => e.ContractSalaryRules))
                    .Where(r => (AddCalculationItems || !r.IsCalculatory) && (MaturityCostTypeFilter == null || MaturityCostTypeFilter.Contains(r.CostType)));
                fees.AddRange(rules.Select(r => new FeeItem(contract, date, r.Amount, r.Amount * r.SocialCostsPercent / 100)));
            }
            return fees;
        }

        private class FeeItem : IFeeItem
        {
            public FeeItem(ts_DataContract contract, DateTime date, double fee, double socialCosts)
            {
                Contract = contract;
                Date = date;
                Fee = fee;
                SocialCosts = socialCosts;
            }

            public ts_DataContract Contract { get; }
            public DateTime Date { get; }
            public double Fee { get; }
            public double SocialCosts { get; }
        }
    }
}
