// Stand-in for the host's person and contract data classes (Jalbeno.DataClasses.Personal); the
// collections query the in-memory DataStore with the filters the module passes.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using Jalbeno.DataClasses.Contracts;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Measures;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPerson : ts_DataClass, IFormattable
    {
        private string m_keyName;

        public string Name { get; set; }
        public string FirstName { get; set; }
        public string KeyName { get => m_keyName ?? (string.IsNullOrEmpty(FirstName) ? Name : Name + ", " + FirstName); set => m_keyName = value; }
        public string Fullname => string.IsNullOrEmpty(FirstName) ? Name : FirstName + " " + Name;
        public string Mail { get; set; }
        public string SalutationInOpening { get; set; }
        public bool IsCompany { get; set; }
        public bool IsActive { get; set; } = true;
        public List<ts_DataCommunicationEntry> ComEntries { get; set; } = new List<ts_DataCommunicationEntry>();

        /// <summary>Format "P" gives the full name, any other the key name.</summary>
        public string ToString(string format, IFormatProvider formatProvider = null) => format == "P" ? Fullname : KeyName;

        public override string ToString() => KeyName;
    }

    public class ts_DataCommunicationEntry : ts_DataClass
    {
        public ts_DataCommunicationType CommunicationEntryType { get; set; }
        public string DataValue { get; set; }
    }

    public class ts_DataCommunicationType : ts_DataClass
    {
        public enum KomTyp
        {
            Phone,
            eMail
        }

        public KomTyp Medium { get; set; }
    }

    public class ts_DataContractType : ts_DataClass, IFormattable
    {
        public enum ts_ContractTypesCategory
        {
            Unknown,
            Employee,
            Musician,
            Guest
        }

        public string Name { get; set; }
        public ts_ContractTypesCategory ContractTypesCategory { get; set; }
        public string BudgetValueFormula { get; set; }
        public ts_Module Module { get; set; }
        public double WorkPercent { get; set; }
        public double WeeklyHours { get; set; }
        public List<ts_DataContractTypeFieldType> ContractFieldTypes { get; set; } = new List<ts_DataContractTypeFieldType>();

        /// <summary>Hours per weekday, Monday to Friday; null without weekly hours.</summary>
        public Dictionary<DayOfWeek, double> GetDailyWorkingtime(DateTime date)
        {
            if (WeeklyHours <= 0)
            {
                return null;
            }
            return new[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday }.ToDictionary(d => d, d => WeeklyHours / 5);
        }

        public string ToString(string format, IFormatProvider formatProvider = null) => Name;

        public override string ToString() => Name;
    }

    public class ts_DataContractTypeFieldType : ts_DataClass
    {
        public ts_DataContractFieldType ContractFieldType { get; set; }
        public ContractFieldPage ShowOnPage { get; set; }
    }

    public class ts_DataContractFieldType : ts_DataClass
    {
        public int ContractFieldTypeId => Id;
        public string Name { get; set; }
        public FieldDataType DataType { get; set; }
        /// <summary>Type specific settings, e.g. the interval of a date field.</summary>
        public object FieldSettings { get; set; }

        public override string ToString() => Name;
    }

    public class ts_DataContractField : ts_DataClass
    {
        public ts_DataContract Contract { get; set; }
        public int ContractId => Contract?.Id ?? 0;
        public ts_DataContractFieldType ContractFieldType { get; set; }
        public int ContractFieldTypeId => ContractFieldType?.Id ?? 0;
        public object DataValue { get; set; }
    }

    public class ts_DataContractApprovalStatus : ts_DataClass
    {
        public string Name { get; set; }
        public ts_DataContractApprovalStatus NextStatus { get; set; }

        public override string ToString() => Name;
    }

    public interface IContractInformation : System.ComponentModel.INotifyPropertyChanged
    {
        ts_DataContract ContractData { get; }
        ts_DataPerson Person { get; }
        Zeitraum Period { get; }
        DateTime? StartDate { get; }
        DateTime? EndDate { get; }
        ts_DataOwnerGroup OwnerGroup { get; }
        string ModulGruppe { get; }
        ts_DataContractType ContractType { get; }
        ts_DataContractApprovalStatus ContractApprovalStatus { get; }
        bool IsCanceled { get; }
        bool IsExported { get; }
        bool IsPrimaryContract { get; }
        string ContractDescription { get; }
        bool IsDeleted { get; }
        string GetAdditionalContractInformation();
    }

    public class ts_DataContract : ts_DataClass, IContractInformation, IFilterColumnValues
    {
        private bool m_isDeleted;

        public int ContractId => Id;
        public ts_DataContract ContractData => this;
        public ts_DataPerson Person { get; set; }
        public string PersonName => Person?.KeyName;
        public ts_DataContractType ContractType { get; set; }
        public ts_DataContractApprovalStatus ContractApprovalStatus { get; set; }
        public ts_DataOwnerGroup OwnerGroup { get; set; }
        public string ModulGruppe => OwnerGroup?.Name;
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public Zeitraum Period => new Zeitraum(StartDate ?? DateTime.MinValue, EndDate ?? DateTime.MaxValue);
        public string ExternalContractNo { get; set; }
        public string ContractDescription { get; set; }
        public string Information { get; set; }
        public bool IsCanceled { get; set; }
        public bool IsExported { get; set; }
        public bool IsPrimaryContract { get; set; }
        public bool IsBudgetRelevant { get; set; }
        public ts_DataTaxes.TaxType? SalesTaxType { get; set; }
        public ts_DataContractDetail ContractDetail { get; set; }
        public ts_DataCostCenter CostCenter { get; set; }
        public List<ts_DataCostUnit> CostUnits { get; set; } = new List<ts_DataCostUnit>();
        public List<ts_DataContractDepartment> ContractDepartments { get; set; } = new List<ts_DataContractDepartment>();
        public List<ts_DataContractWorkingTimePeriod> ContractWorkingTimePeriods { get; set; } = new List<ts_DataContractWorkingTimePeriod>();
        public List<ts_DataContractField> ContractFields { get; set; } = new List<ts_DataContractField>();
        public List<ts_DataContractMeasureGroup> ContractMeasureGroups { get; set; } = new List<ts_DataContractMeasureGroup>();
        public List<ts_DataContractConfirmation> ContractConfirmations { get; set; } = new List<ts_DataContractConfirmation>();
        public List<ts_DataContractEngagement> ContractEngagements { get; set; } = new List<ts_DataContractEngagement>();
        /// <summary>Salary rules booked on the contract itself, not on an engagement.</summary>
        public List<ts_DataContractSalaryRules> ContractSalaryRules { get; set; } = new List<ts_DataContractSalaryRules>();

        public bool IsDeleted
        {
            get => m_isDeleted;
            private set
            {
                m_isDeleted = value;
                OnPropertyChanged(nameof(IsDeleted));
            }
        }

        public ts_DataContractConfirmation LatestContractConfirmationWithAttachment =>
            ContractConfirmations.Where(c => c.AttachmentCount > 0).OrderBy(c => c.CreateAt).LastOrDefault();

        public override void Delete()
        {
            base.Delete();
            IsDeleted = true;
        }

        /// <summary>Splits loaded salary rules onto the contract and its engagements.</summary>
        public void FillSalarys(List<ts_DataContractSalaryRules> rules)
        {
            ContractSalaryRules = rules.Where(r => r.Engagement == null).ToList();
            foreach (var engagement in ContractEngagements)
            {
                engagement.ContractSalaryRules = rules.Where(r => r.Engagement == engagement).ToList();
            }
        }

        public ts_DataCostCenter GetEffectiveCostCenter(DateTime date) => CostCenter;

        public IList<ts_DataCostUnit> GetEffectivCostUnit() => CostUnits;

        public ts_DataContractDepartment GetContractDepartment(DateTime date) => ContractDepartments.FirstOrDefault(d => d.Period.ContainsDate(date));

        public string GetWorkingTimeInformations()
        {
            return string.Join(", ", ContractWorkingTimePeriods.Select(p => p.DatePeriod.ToString() + ": " + p.WorkPercent.ToString("N2") + " %"));
        }

        public string GetAdditionalContractInformation() => Information;

        /// <summary>"cft_" plus a field type id gives the stored value of this contract's field of that type.</summary>
        object IFilterColumnValues.GetFilterColumnValue(string name) => name.StartsWith("cft_")
            ? DataStore.All<ts_DataContractField>().FirstOrDefault(f => f.ContractId == Id && f.ContractFieldTypeId.ToString() == name.Substring(4))?.DataValue : null;

        public override string ToString() => PersonName + " " + ContractType;
    }

    public class ts_DataContractDetail : ts_DataClass
    {
        public ts_DataPerson Agentur { get; set; }
    }

    public class ts_DataCostCenter : ts_DataClass
    {
        public string Number { get; set; }
        public string Description { get; set; }
    }

    public class ts_DataCostUnit : ts_DataClass
    {
        public string Number { get; set; }
        public string Description { get; set; }

        /// <summary>Format "nd" gives number and description.</summary>
        public string ToString(string format) => format == "nd" ? Number + " " + Description : Number;
    }

    public class ts_DataContractDepartment : ts_DataClass
    {
        public Zeitraum Period { get; set; }
        public ts_DataWorkArea WorkArea { get; set; }
    }

    public class ts_DataWorkArea : ts_DataClass
    {
        public string BezeichnungAbteilungArbeitsbereich { get; set; }
    }

    public class ts_DataContractWorkingTimePeriod : ts_DataClass
    {
        public Zeitraum DatePeriod { get; set; }
        public double WorkPercent { get; set; }
        public Dictionary<DayOfWeek, double> DayDictionaryOfWorkingTime { get; set; } = new Dictionary<DayOfWeek, double>();
    }

    public class ts_DataContractEngagement : ts_DataClass
    {
        public ts_DataContract Contract { get; set; }
        public string DutyDescription { get; set; }
        public ts_DataProduction Production { get; set; }
        public List<ts_DataContractSalaryRules> ContractSalaryRules { get; set; } = new List<ts_DataContractSalaryRules>();
    }

    public class ts_DataContractSalaryRules : ts_DataClass
    {
        public ts_DataContract Contract { get; set; }
        public int ContractId => Contract?.Id ?? 0;
        public ts_DataContractEngagement Engagement { get; set; }
        public ts_DataTimeAccount Account { get; set; }
        public MaturityCostType CostType { get; set; }
        public double Amount { get; set; }
        public double SocialCostsPercent { get; set; }
        public bool IsCalculatory { get; set; }
        public string SalaryInformation => Amount.ToString("N2");
    }

    public class ts_DataContractConfirmation : ts_DataClass
    {
        public enum ts_DocumentType
        {
            Vertrag,
            Auftragsbestätigung,
            Nachtrag
        }

        public enum ts_ValidityStatus
        {
            Active,
            Inactive
        }

        public ts_DataContract Contract { get; set; }
        public int ContractId => Contract?.Id ?? 0;
        public ts_DocumentType DocumentType { get; set; }
        public ts_ValidityStatus ValidityStatus { get; set; }
        public string Subject { get; set; }
        public string DocumentNo { get; set; }
        public DateTime CreateAt { get; set; }
        public int AttachmentCount { get; set; }
        public List<ts_DataPersContractTracking> ContractTrackings { get; set; } = new List<ts_DataPersContractTracking>();
        public ts_DataPersContractTracking LastTrackingItem => ContractTrackings.Where(t => t.TrackingDate != null).OrderBy(t => t.TrackingDate).LastOrDefault();

        public override string ToString() => Subject;
    }

    public class ts_DataPersContractTracking : ts_DataClass
    {
        public ts_DataPersContractDateStatus ContractTrackingStatus { get; set; }
        public ts_DataContractConfirmation ContractConfirmation { get; set; }
        public DateTime? TrackingDate { get; set; }
        public DateTime? DeadlineDate { get; set; }
        public string Note { get; set; }
        public ts_DataUser UserCreate { get; set; }
        public ts_DataUser UserModified { get; set; }
        public string UserNameModified => UserModified?.UserName;

        public override bool Save(out string message)
        {
            if (ContractTrackingStatus == null || ContractConfirmation == null)
            {
                message = "A tracking entry needs a status and a document.";
                return false;
            }
            UserCreate = UserCreate ?? ts_evt.Security.User;
            UserModified = ts_evt.Security.User;
            return base.Save(out message);
        }
    }

    public class ts_DataPersContractDateStatus : ts_DataClass
    {
        public string Name { get; set; }
        public string NameShort { get; set; }
        public int Sort { get; set; }

        public override string ToString() => Name;
    }

    public class ts_DataPersContractTrackingWorkflow : ts_DataClass
    {
        public ts_DataContractConfirmation.ts_DocumentType DocumentType { get; set; }
        public ts_DataPersContractDateStatus ContractTrackingStatus { get; set; }
        /// <summary>The user or user group account that has to enter this status.</summary>
        public ts_DataUser ByUser { get; set; }
    }

    public class ts_DataContractTrackingFlowsheet : ts_DataClass
    {
        public string Name { get; set; }
        public ts_Module Module { get; set; }
        public List<ts_DataContractType> ContractTypes { get; set; } = new List<ts_DataContractType>();
        public List<ts_DataPersContractTrackingWorkflow> Workflow { get; set; } = new List<ts_DataPersContractTrackingWorkflow>();

        public override string ToString() => Name;
    }

    public enum FilterActiveInactivePersons
    {
        All,
        Active,
        Inactive
    }

    public class PersonFilter
    {
        public enum CompanyPerson
        {
            Both,
            Person,
            Company
        }

        public CompanyPerson CompanyOrPerson { get; set; }
        public FilterActiveInactivePersons ActiveInactiveFilter { get; set; }
    }

    public class ContractFilter
    {
        [Flags]
        public enum PreLoading
        {
            None = 0,
            Employee = 1,
            AD_Llltm = 2
        }

        public IEnumerable<ts_DataContractType> ContractTypes { get; set; }
        public Zeitraum? Period { get; set; }
        public bool WithCanceled { get; set; } = true;
        public PreLoading PreLoadingData { get; set; }
        public IEnumerable<ts_DataPerson> Persons { get; set; }
        public IEnumerable<ts_DataProduction> Productions { get; set; }
        public IEnumerable<ContractTypeAndStatus> ContractTypeStatus { get; set; }

        public bool Fit(ts_DataContract c)
        {
            return (ContractTypes == null || ContractTypes.Contains(c.ContractType))
                   && (Period == null || (c.StartDate ?? DateTime.MinValue) <= Period.Value.End && (c.EndDate ?? DateTime.MaxValue) >= Period.Value.Start)
                   && (WithCanceled || !c.IsCanceled)
                   && (Persons == null || Persons.Contains(c.Person))
                   && (Productions == null || c.ContractEngagements.Any(e => Productions.Contains(e.Production)))
                   && (ContractTypeStatus == null || ContractTypeStatus.Any(s => s.ContractType == c.ContractType && s.Status == c.ContractApprovalStatus));
        }
    }

    public class PersContractConfirmationFilter
    {
        public enum TrackingFilter
        {
            All,
            LastOrDefault,
            DoTo,
            DoToCurrentUser,
            NoTracking,
            TrackingInProcess
        }

        public IEnumerable<ts_DataContract> Contracts { get; set; }
        public IEnumerable<ts_DataContractConfirmation.ts_DocumentType> DocumentTypes { get; set; }
        public ts_DataContractConfirmation.ts_ValidityStatus? ValidityStatus { get; set; }
        public bool WithCanceledContracts { get; set; }
        public bool LoadContractAttachments { get; set; }
        public TrackingFilter Filter { get; set; }
        /// <summary>Keeps documents whose last tracking date lies before this date.</summary>
        public DateTime? LastStatusOlderDate { get; set; }
    }

    public class ts_DataPerson_C : ts_DataClass_C<ts_DataPerson>
    {
        public ts_DataPerson_C()
        {
        }

        public ts_DataPerson_C(ts_Connection connection, PersonFilter filter, object sort)
            : base(DataStore.All<ts_DataPerson>().Where(p => (filter.CompanyOrPerson == PersonFilter.CompanyPerson.Both || p.IsCompany == (filter.CompanyOrPerson == PersonFilter.CompanyPerson.Company))
                                                            && (filter.ActiveInactiveFilter == FilterActiveInactivePersons.All || p.IsActive == (filter.ActiveInactiveFilter == FilterActiveInactivePersons.Active))).OrderBy(p => p.KeyName))
        {
        }
    }

    public class ts_DataContract_C : ts_DataClass_C<ts_DataContract>
    {
        public ts_DataContract_C()
        {
        }

        /// <summary>Contracts that fit a filter criteria; null means all.</summary>
        public ts_DataContract_C(ts_Connection connection, CriteriaOperator filter)
            : base(DataStore.All<ts_DataContract>().Where(c => ReferenceEquals(filter, null) || filter.Fit(c)))
        {
        }

        public ts_DataContract_C(ts_Connection connection, ContractFilter filter, object sort)
            : base(DataStore.All<ts_DataContract>().Where(filter.Fit))
        {
        }

        /// <summary>Persons are held by reference in the store, so they are loaded already.</summary>
        public void LoadPersonen()
        {
        }

        public void LoadContractFields()
        {
            SetChildData2(this, DataStore.All<ts_DataContractField>(), f => f.ContractId, (c, list) => c.ContractFields = list);
        }

        public object GetPreLoadedData(ContractFilter.PreLoading preLoading)
        {
            return preLoading == ContractFilter.PreLoading.AD_Llltm ? new ts_DataContractEngagement_C(this.SelectMany(c => c.ContractEngagements)) : null;
        }
    }

    public class ts_DataContractEngagement_C : ts_DataClass_C<ts_DataContractEngagement>
    {
        public ts_DataContractEngagement_C()
        {
        }

        public ts_DataContractEngagement_C(IEnumerable<ts_DataContractEngagement> engagements) : base(engagements)
        {
        }

        public ts_DataContractEngagement_C LoadRollen() => this;

        public ts_DataContractEngagement_C LoadProductions() => this;
    }

    public class ts_DataContractField_C : ts_DataClass_C<ts_DataContractField>
    {
        public ts_DataContractField_C()
        {
        }

        public ts_DataContractField_C(ts_Connection connection, IEnumerable<ts_DataContract> contracts)
            : base(DataStore.All<ts_DataContractField>().Where(f => contracts.Contains(f.Contract)))
        {
        }
    }

    public class ts_DataContractSalaryRules_C : ts_DataClass_C<ts_DataContractSalaryRules>
    {
        public ts_DataContractSalaryRules_C()
        {
        }

        public ts_DataContractSalaryRules_C(ts_Connection connection, IEnumerable<ts_DataContract> contracts)
            : base(DataStore.All<ts_DataContractSalaryRules>().Where(r => contracts.Contains(r.Contract)))
        {
        }
    }

    public class ts_DataContractConfirmation_C : ts_DataClass_C<ts_DataContractConfirmation>
    {
        public ts_DataContractConfirmation_C()
        {
        }

        public ts_DataContractConfirmation_C(ts_Connection connection, PersContractConfirmationFilter filter)
        {
            var contracts = filter.Contracts?.ToList();
            var types = filter.DocumentTypes?.ToList();
            foreach (var c in DataStore.All<ts_DataContractConfirmation>())
            {
                if ((contracts == null || contracts.Contains(c.Contract)) && (types == null || types.Contains(c.DocumentType))
                    && (filter.ValidityStatus == null || c.ValidityStatus == filter.ValidityStatus) && (filter.WithCanceledContracts || !c.Contract.IsCanceled))
                {
                    c.ContractTrackings = LoadTrackings(c);
                    if (Fits(c, filter))
                    {
                        Add(c);
                    }
                }
            }
        }

        public void LoadTracking()
        {
            ForEach(c => c.ContractTrackings = LoadTrackings(c));
        }

        private static List<ts_DataPersContractTracking> LoadTrackings(ts_DataContractConfirmation confirmation)
        {
            return DataStore.All<ts_DataPersContractTracking>().Where(t => t.ContractConfirmation == confirmation).ToList();
        }

        private static bool Fits(ts_DataContractConfirmation c, PersContractConfirmationFilter filter)
        {
            var dated = c.ContractTrackings.Where(t => t.TrackingDate != null).ToList();
            var open = c.ContractTrackings.Where(t => t.TrackingDate == null && t.DeadlineDate != null).ToList();
            if (filter.LastStatusOlderDate != null && (dated.Count == 0 || dated.Max(t => t.TrackingDate.Value) >= filter.LastStatusOlderDate.Value))
            {
                return false;
            }
            switch (filter.Filter)
            {
                case PersContractConfirmationFilter.TrackingFilter.NoTracking:
                    return dated.Count == 0;
                case PersContractConfirmationFilter.TrackingFilter.TrackingInProcess:
                    return dated.Count > 0;
                case PersContractConfirmationFilter.TrackingFilter.DoTo:
                    return open.Count > 0;
                case PersContractConfirmationFilter.TrackingFilter.DoToCurrentUser:
                    var user = ts_evt.Security.User;
                    return open.Any(t => DataStore.All<ts_DataPersContractTrackingWorkflow>().Any(w => w.ContractTrackingStatus == t.ContractTrackingStatus && w.DocumentType == c.DocumentType
                                                                                                   && (w.ByUser == user || user.MemberOfGroups.Contains(w.ByUser))));
                default:
                    return true;
            }
        }
    }

    public class ts_DataPersContractTracking_C : ts_DataClass_C<ts_DataPersContractTracking>
    {
    }

    public class ts_DataPersContractDateStatus_C : ts_DataClass_C<ts_DataPersContractDateStatus>
    {
    }

    public class ts_DataPersContractTrackingWorkflow_C : ts_DataClass_C<ts_DataPersContractTrackingWorkflow>
    {
    }

    public class ts_DataContractTrackingFlowsheet_C : ts_DataClass_C<ts_DataContractTrackingFlowsheet>
    {
    }

    public class ts_DataContractFieldType_C : ts_DataClass_C<ts_DataContractFieldType>
    {
    }
}
