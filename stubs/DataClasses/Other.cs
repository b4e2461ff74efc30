// Stand-in for the host's smaller data areas: measure groups, time accounts and taxes, budget
// periods, productions, contract type permissions and the contract page interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Measures
{
    public class ts_DataMeasureGroup : ts_DataClass
    {
        public int MeasureGroupId => Id;
        public string Name { get; set; }

        public override string ToString() => Name;
    }

    public class ts_DataContractMeasureGroup : ts_DataClass
    {
        public ts_DataContract Contract { get; set; }
        public ts_DataMeasureGroup MeasureGroup { get; set; }
        public int MeasureGroupId => MeasureGroup?.Id ?? 0;
    }

    public class ts_DataMeasureGroup_C : ts_DataClass_C<ts_DataMeasureGroup>
    {
    }

    public class ts_DataContractMeasureGroup_C : ts_DataClass_C<ts_DataContractMeasureGroup>
    {
    }
}

namespace Jalbeno.DataClasses.Perso
{
    public enum TimeAccountFormula
    {
        None,
        Fee,
        Hours
    }

    public class ts_DataTimeAccount : ts_DataClass
    {
        public int TimeAccountId => Id;
        public string Name { get; set; }
        public int Formula { get; set; }

        public override string ToString() => Name;
    }

    public class ts_DataTimeAccount_C : ts_DataClass_C<ts_DataTimeAccount>
    {
    }

    /// <summary>A tax rate valid from a date.</summary>
    public class ts_DataTaxes : ts_DataClass
    {
        [Flags]
        public enum TaxType
        {
            None = 0,
            AusländerSteuer = 1,
            SolidaritätsSteuer = 2
        }

        public TaxType Type { get; set; }
        public DateTime ValidFrom { get; set; }
        public double Percent { get; set; }
    }
}

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataBudgetPeriod : ts_DataClass
    {
        public string Name { get; set; }
        public Zeitraum Period { get; set; }
    }

    public class ts_DataBudgetPeriod_C : ts_DataClass_C<ts_DataBudgetPeriod>
    {
        public static List<ts_DataBudgetPeriod> GetOverlappingBudgetPeriods(Zeitraum period)
        {
            return DataStore.All<ts_DataBudgetPeriod>().Where(p => p.Period.Start <= period.End && p.Period.End >= period.Start).OrderBy(p => p.Period.Start).ToList();
        }
    }
}

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataProduction : ts_DataClass
    {
        public string Title { get; set; }
        public string Identifier { get; set; }
        public Global.ts_DataSeason Season { get; set; }

        public override string ToString() => Title;
    }

    public class ProductionFilter
    {
        public IEnumerable<Global.ts_DataSeason> Seasons { get; set; }
    }

    public class ts_DataProduction_C : ts_DataClass_C<ts_DataProduction>
    {
        public ts_DataProduction_C(ts_Connection connection, ProductionFilter filter, object sort)
            : base(DataStore.All<ts_DataProduction>().Where(p => filter.Seasons == null || filter.Seasons.Contains(p.Season)))
        {
        }
    }
}

namespace Jalbeno.DataClasses.Contracts
{
    /// <summary>A contract type together with an approval status of it.</summary>
    public class ContractTypeAndStatus
    {
        public ts_DataContractType ContractType { get; set; }
        public ts_DataContractApprovalStatus Status { get; set; }
    }
}

namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>The contract dialog page a custom field is shown on.</summary>
    public enum ContractFieldPage
    {
        General,
        Details
    }

    /// <summary>A control the contract dialog places on one of its pages.</summary>
    public interface IContractControl
    {
        ts_DataContract Contract { get; set; }
        bool IsContractEditable { get; set; }
        void Save();
        void RejectChanges();
        void FinishEditing();
    }
}
