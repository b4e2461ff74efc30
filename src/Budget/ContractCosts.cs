/*
 * Costs of a contract from its salary rules: the rules of the contract and of its engagements are
 * summed (with their social costs when asked) and the sum is shared out pro rata over the days of
 * the contract period that fall into the requested period. An open start or end counts as reaching
 * the requested period's bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Contract.Budget
{
    public static class ContractCosts
    {
        /// <summary>salaryRules null means the contract's own rules; rehearsalCalculation does not change salary rule costs.</summary>
        public static double CalculateContract(ts_DataContract contract, Zeitraum period, [CanBeNull] IEnumerable<ts_DataContractSalaryRules> salaryRules, bool withSocialCosts, RehearsalCalculation rehearsalCalculation)
        {
            DateTime start = (contract.StartDate ?? period.Start).Date;
            DateTime end = (contract.EndDate ?? period.End).Date;
            DateTime from = start > period.Start.Date ? start : period.Start.Date;
            DateTime to = end < period.End.Date ? end : period.End.Date;
            if (end < start || to < from)
            {
                return 0;
            }

            IEnumerable<ts_DataContractSalaryRules> rules = salaryRules ?? contract.ContractSalaryRules.Concat(contract.ContractEngagements.SelectMany(e => e.ContractSalaryRules));
            double amount = rules.Sum(r => withSocialCosts ? r.Amount * (1 + r.SocialCostsPercent / 100) : r.Amount);
            return amount * ((to - from).TotalDays + 1) / ((end - start).TotalDays + 1);
        }
    }
}
