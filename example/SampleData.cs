// Sample records for the example host: fills the in-memory data store of the host stand-in.
using System;
using System.Collections.Generic;
using System.Text;
using Jalbeno.Contract.Reminder;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Users;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Measures;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework.Tools;
using Confirmation = Jalbeno.DataClasses.Personal.ts_DataContractConfirmation;

namespace ExampleHost
{
    public static class SampleData
    {
        /// <summary>
        /// Records are added before the records that point to them, such as the owner group,
        /// person, seasons, statuses and field types that come before the contracts. Fill expects
        /// the host services to be registered already, because it resolves two of them and casts
        /// them to their concrete types.
        /// </summary>
        public static void Fill()
        {
            // Every date is derived from this single value, so all relative dates agree with each
            // other.
            var today = DateTime.Today;
            var orchestra = DataStore.Add(new ts_DataOwnerGroup { Name = "Orchester" });
            var admin = DataStore.Add(new ts_DataPerson { Name = "Berger", FirstName = "Anna", Mail = "anna.berger@example.org" });
            var user = DataStore.Add(new ts_DataUser { UserName = "aberger", PersObject = admin });
            // The group's OptionsFlag combines Edit, ViewReport and SeeAllContracts as a bitmask
            // in the contract permission area, for the orchestra owner group that the contracts
            // also use.
            user.UserGroups.Add(new ts_DataUserGroup { Name = "Vertragsbüro", PermissionArea = ts_DataPermission.ts_PermissionArea.Contract, OwnerGroup = orchestra,
                OptionsFlag = (int)(ContractDataPermissions.Edit | ContractDataPermissions.ViewReport | ContractDataPermissions.SeeAllContracts) });
            user.Save();
            // The saved user becomes the current user of ts_evt.Security, and the flowsheet
            // workflow below refers to it.
            ts_evt.Security.User = user;

            var season = DataStore.Add(new ts_DataSeason { Name = "Spielzeit " + today.Year, Start = today.AddMonths(-3), Ende = today.AddMonths(9) });
            // The previous season runs from 15 to 3 months ago and ends the day before the current
            // season starts, so the two do not overlap.
            DataStore.Add(new ts_DataSeason { Name = "Spielzeit " + (today.Year - 1), Start = today.AddMonths(-15), Ende = today.AddMonths(-3).AddDays(-1) });
            var production = DataStore.Add(new ts_DataProduction { Title = "Die Zauberflöte", Identifier = "ZF", Season = season });
            // The budget period covers the whole calendar year of today.
            DataStore.Add(new ts_DataBudgetPeriod { Name = "HH " + today.Year, Period = new Zeitraum(new DateTime(today.Year, 1, 1), new DateTime(today.Year, 12, 31)) });
            // This tax record carries the tax type that every contract below uses as its
            // SalesTaxType.
            DataStore.Add(new ts_DataTaxes { Type = ts_DataTaxes.TaxType.AusländerSteuer, ValidFrom = new DateTime(2000, 1, 1), Percent = 15.825 });
            var feeAccount = DataStore.Add(new ts_DataTimeAccount { Name = "Abendgage", Formula = (int)TimeAccountFormula.Fee });

            var signed = DataStore.Add(new ts_DataContractApprovalStatus { Name = "Unterschrieben" });
            var approved = DataStore.Add(new ts_DataContractApprovalStatus { Name = "Genehmigt", NextStatus = signed });
            // The approval chain is built backwards because each status points to its successor:
            // draft, then approved, then signed. Signed has no next status, and every contract
            // starts as a draft.
            var draft = DataStore.Add(new ts_DataContractApprovalStatus { Name = "Entwurf", NextStatus = approved });

            var notes = DataStore.Add(new ts_DataContractFieldType { Name = "Bemerkung", DataType = FieldDataType.String });
            // The date field type carries interval settings of one month.
            var review = DataStore.Add(new ts_DataContractFieldType { Name = "Wiedervorlage", DataType = FieldDataType.Date,
                FieldSettings = new ContractFieldDateTypeSettings { IntervalCount = 1, IntervalUnit = ContractFieldDateTypeSettings.Unit.Months } });
            var guest = DataStore.Add(new ts_DataContractType { Name = "Gastvertrag", ContractTypesCategory = ts_DataContractType.ts_ContractTypesCategory.Guest, Module = ts_Module.ts_Dispo });
            guest.ContractFieldTypes.Add(new ts_DataContractTypeFieldType { ContractFieldType = notes, ShowOnPage = ContractFieldPage.General });
            guest.ContractFieldTypes.Add(new ts_DataContractTypeFieldType { ContractFieldType = review, ShowOnPage = ContractFieldPage.General });
            // The guest type is saved again because its field type links were added after
            // DataStore.Add.
            guest.Save();
            // Only the third contract (i == 2) uses this employee type; the others are guest
            // contracts.
            var employee = DataStore.Add(new ts_DataContractType { Name = "Festvertrag", ContractTypesCategory = ts_DataContractType.ts_ContractTypesCategory.Employee, Module = ts_Module.ts_Salary, WorkPercent = 100, WeeklyHours = 39 });

            DataStore.Add(new ts_DataMeasureGroup { Name = "Tournee" });
            DataStore.Add(new ts_DataMeasureGroup { Name = "Fortbildung" });

            // The agency is a company record and becomes the agency in the detail of the first
            // contract only.
            var agency = DataStore.Add(new ts_DataPerson { Name = "Agentur Klang", IsCompany = true, Mail = "office@klang.example.org" });
            var written = DataStore.Add(new ts_DataPersContractDateStatus { Name = "Erstellt", NameShort = "E", Sort = 1 });
            var sent = DataStore.Add(new ts_DataPersContractDateStatus { Name = "Versendet", NameShort = "V", Sort = 2 });
            // Sort 1 to 3 fixes the order of the three tracking statuses.
            var back = DataStore.Add(new ts_DataPersContractDateStatus { Name = "Zurück", NameShort = "Z", Sort = 3 });
            var flowsheet = new ts_DataContractTrackingFlowsheet { Name = "Gastverträge", Module = ts_Module.ts_Dispo };
            flowsheet.ContractTypes.Add(guest);
            // The workflow steps of the contract document type follow the status order, each
            // assigned to the current user. The flowsheet is added only after its collections are
            // filled, and it applies to guest contracts only.
            foreach (var status in new[] { written, sent, back })
            {
                flowsheet.Workflow.Add(new ts_DataPersContractTrackingWorkflow { DocumentType = Confirmation.ts_DocumentType.Vertrag, ContractTrackingStatus = status, ByUser = user });
            }
            DataStore.Add(flowsheet);

            var names = new[] { ("Keller", "Jonas"), ("Novak", "Mira"), ("Santos", "Luis") };
            for (var i = 0; i < names.Length; i++)
            {
                // The mail address is the first name in lower case.
                var person = DataStore.Add(new ts_DataPerson { Name = names[i].Item1, FirstName = names[i].Item2, Mail = names[i].Item2.ToLower() + "@example.org", SalutationInOpening = "Hallo " + names[i].Item2 });
                // For i = 0, 1, 2 the contracts start 20, 10 and 0 days ago, end 2, 3 and 4 months
                // ahead, and get the external numbers V-100 to V-102.
                var contract = new ts_DataContract
                {
                    Person = person, ContractType = i == 2 ? employee : guest, ContractApprovalStatus = draft, OwnerGroup = orchestra,
                    StartDate = today.AddDays(-20 + i * 10), EndDate = today.AddMonths(2 + i), ContractDescription = "Vertrag " + (i + 1),
                    ExternalContractNo = "V-" + (100 + i), IsBudgetRelevant = true, SalesTaxType = ts_DataTaxes.TaxType.AusländerSteuer,
                    ContractDetail = i == 0 ? new ts_DataContractDetail { Agentur = agency } : null,
                    CostCenter = new ts_DataCostCenter { Number = "4100", Description = "Oper" }
                };
                var engagement = new ts_DataContractEngagement { Contract = contract, DutyDescription = i == 0 ? "Tamino" : "Papageno", Production = production };
                // The rule sits in the engagement's collection, which
                // ContractCosts.CalculateContract adds to the contract's own rules. The amounts
                // are 1200, 1500 and 1800; with 20 % social costs they become 1440, 1800 and 2160
                // over a full period.
                engagement.ContractSalaryRules.Add(new ts_DataContractSalaryRules { Contract = contract, Engagement = engagement, Account = feeAccount, CostType = MaturityCostType.Fee, Amount = 1200 + 300 * i, SocialCostsPercent = 20 });
                contract.ContractEngagements.Add(engagement);
                // StartDate was set in the initializer above, so .Value has a value here.
                contract.ContractFields.Add(new ts_DataContractField { Contract = contract, ContractFieldType = notes, DataValue = "Probenbeginn " + contract.StartDate.Value.ToShortDateString() });
                // The review dates fall 7, 14 and 21 days ahead.
                contract.ContractFields.Add(new ts_DataContractField { Contract = contract, ContractFieldType = review, DataValue = today.AddDays(7 * (i + 1)) });
                var confirmation = new Confirmation { Contract = contract, DocumentType = Confirmation.ts_DocumentType.Vertrag, Subject = "Gastvertrag " + person.Fullname, DocumentNo = "D-" + (1 + i), CreateAt = today.AddDays(-10 + i) };
                confirmation.ContractTrackings.Add(new ts_DataPersContractTracking { ContractConfirmation = confirmation, ContractTrackingStatus = written, TrackingDate = today.AddDays(-5) });
                // The sent deadlines fall yesterday, today and tomorrow for i = 0, 1, 2, which
                // gives one overdue, one due and one upcoming step.
                confirmation.ContractTrackings.Add(new ts_DataPersContractTracking { ContractConfirmation = confirmation, ContractTrackingStatus = sent, DeadlineDate = today.AddDays(i - 1) });
                contract.ContractConfirmations.Add(confirmation);
                // The contract is saved only after its engagement, fields and confirmation are
                // attached.
                contract.Save();
                if (i == 0)
                {
                    // Only the first confirmation gets a document; AddAttachment saves the
                    // confirmation once more.
                    AddAttachment(confirmation, "Vertrag " + person.Fullname + ".txt");
                }
            }
            ((UserPasswordService)Dependency.Resolve<IUserPasswordService>()).IsConfiguredAndHasPermission = true;
        }

        /// <summary>Configures the host's attachment store and files one document for the confirmation.</summary>
        private static void AddAttachment(Confirmation confirmation, string fileName)
        {
            var attachments = (ContractDocumentAttachmentToolsService)Dependency.Resolve<IContractDocumentAttachmentToolsService>();
            attachments.Configured = true;
            // The attachment list is keyed by the confirmation object, and its content is the
            // UTF-8 bytes of the subject.
            attachments.Attachments[confirmation] = new List<ContractDocumentAttachment> { new ContractDocumentAttachment { OriginalFileName = fileName, LastModified = DateTime.Now, Data = Encoding.UTF8.GetBytes(confirmation.Subject) } };
            // The count is set to match the single entry in the list.
            confirmation.AttachmentCount = 1;
            confirmation.Save();
        }
    }
}
