/*
 * Shows contract documents in a C1FlexGrid, with one row per document and one date column per
 * tracking status, and lets the user record, delete and annotate those dates. On load the view
 * fills its filters and cell styles. FillGrid then builds the status columns from the chosen
 * flowsheet and document types, loads contracts and their confirmations for the checked seasons
 * and filters, and has FillGridRows and AddContractDocument write the rows. Each row keeps its
 * confirmation in the row's UserData, and each status cell keeps its ts_DataPersContractTracking
 * in the cell's UserData; editing, drawing, tooltips, deleting and the notes dialog all read that
 * state. Menus open contracts and documents, send mail to persons or their agencies, and print the
 * grid.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DevExpress.XtraEditors.Controls;
using Jalbeno.Core;
using Jalbeno.Core.Controls.Filter;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.FilterControls;
using Jalbeno.Core.Forms.Printing;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.License;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Extensions;
using Jalbeno.Framework.Forms.GridManager;
using Jalbeno.Framework.Mail;
using Jalbeno.Framework.Tools;
using PersContractConf = Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.GridManager;

#endregion

namespace Jalbeno.Contract.Forms.Tracking
{
    [ViewInfo(Name = "ContractTrackingView", Id = "Jalbeno.Kontakt.Contract.ContractTrackingView")]
    public partial class ContractTrackingView : ViewBase
    {
        /// <summary>
        /// Indices of the fixed columns, which are always columns 0 to 10. Status columns are
        /// appended after them, starting at fgTracking.Cols.Fixed, so any new fixed column must
        /// also raise the count set in ContractTrackingView_Load.
        /// </summary>
        private const int ColumnIndexName = 0;
        private const int ColumnIndexContractType = 1;
        private const int ColumnIndexPeriod = 2;
        private const int ColumnIndexRoles = 3;
        private const int ColumnIndexDocumentType = 4;
        private const int ColumnIndexSubject = 5;
        private const int ColumnIndexCreationDate = 6;
        private const int ColumnIndexDocumentNo = 7;
        private const int ColumnIndexExternalContractNo = 8;
        private const int ColumnIndexContractStatus = 9;
        /// <summary>
        /// Holds statuses that a document's trackings carry but that have no column in the current
        /// grid. Load gives it width 0, and AddContractDocument widens it to 110 once it has
        /// something to show.
        /// </summary>
        private const int ColumnIndexStatusNotInWorkflow = 10;

        /// <summary>
        /// Standard .NET short date format, used for the date columns and for the text written back
        /// after an edit.
        /// </summary>
        private const string DATEFORMAT = "d";
        /// <summary>
        /// Settings keys handed to MailReceiverSelector.SendMail by both mail paths, so the mailing
        /// dialogs of this view share one stored context.
        /// </summary>
        private readonly SettingsInfo m_mailingSettingsInfo = new SettingsInfo
        {
            Context = "ContractTracking",
            Key = "MailingInformation",
            Section = "ContractTracking"
        };
        private readonly SettingsInfo m_mailParameterSettingsInfo = new SettingsInfo
        {
            Context = "ContractTracking",
            Key = "mailParameter",
            Section = "ContractTracking"
        };
        /// <summary>
        /// Per-user key under which the grid's column layout is loaded in ContractTrackingView_Load
        /// and saved in CloseView.
        /// </summary>
        private readonly SettingsInfo m_columnSettingsInfo = new SettingsInfo
        {
            Key = "ColumnSettings",
            Section = "ContractTracking"
        };

        /// <summary>
        /// Lazy cache built by ContainsStatus: for each document type, the set of statuses its
        /// workflow allows. It is set to null whenever the flowsheet changes, so that the next
        /// lookup rebuilds it.
        /// </summary>
        private IDictionary<PersContractConf.ts_DataContractConfirmation.ts_DocumentType, HashSet<ts_DataPersContractDateStatus>> m_documentTypeStatisdict;
        /// <summary>
        /// Maps each status shown in the grid to its column index. FillGrid rebuilds it each time
        /// it creates the columns, and AddContractDocument uses it to place each tracking entry.
        /// </summary>
        private Dictionary<ts_DataPersContractDateStatus, int> m_statusColDict;
        /// <summary>
        /// Cell styles created in ContractTrackingView_Load: greyed for statuses a document type
        /// does not use, date-formatted for usable cells, plus green and light-coral variants of
        /// the date style for open deadlines.
        /// </summary>
        private CellStyle m_noEntryCellStyle, m_entryCellStyle, m_beforeDeadlineStyle, m_afterDeadlineStyle;
        private readonly IMessageService m_messageService;
        private readonly IContractViewService m_contractViewService;
        private readonly ISettingsService m_settingsService;
        private ContextMenuStrip m_cmsHeader;
        /// <summary>
        /// Confirmations from the last load that got past the document-type check; the mail helpers
        /// read it and return empty lists while it is still null.
        /// </summary>
        private PersContractConf.ts_DataContractConfirmation_C m_contractConfirmations;
        /// <summary>
        /// Contract-type tree shown in ddCostCenter; its selection becomes the contract-type filter
        /// in FillGrid.
        /// </summary>
        private DispoContractTypeTree m_contractTypeTree;
        private IContractNotificationService m_contractNotificationservice;


        /// <summary>
        /// Stores the injected services and sets up the lookups, images and checked combos. No data
        /// is loaded here; ContractTrackingView_Load does that.
        /// </summary>
        public ContractTrackingView(ISettingsService settingsService, IMessageService messageService, IContractViewService contractViewService, IContractNotificationService contractNotificationservice)
        {
            InitializeComponent();

            m_settingsService = settingsService;
            m_messageService = messageService;
            m_contractViewService = contractViewService;
            m_contractNotificationservice = contractNotificationservice;

            cboContractTrackingFlowsheet.Properties.Columns.Add(
                    new LookUpColumnInfo("Name"));
            cboContractTrackingFlowsheet.Properties.DisplayMember = "Name";
            cboContractTrackingFlowsheet.Properties.ShowHeader = false;
            cboContractTrackingFlowsheet.Properties.ShowFooter = false;

            tsmiPrint.Image = ImageResources.GenericPrint;

            cboPerson.Properties.Columns.Add(new LookUpColumnInfo("KeyName"));
            cboPerson.Properties.Columns.Add(new LookUpColumnInfo("FirstName"));
            cboPerson.Properties.DisplayMember = "KeyName";
            cboPerson.Properties.NullText = string.Empty;
            cboPerson.Properties.ShowHeader = false;
            cboPerson.Properties.ShowFooter = false;
            // Person and production lookups have empty NullText and are made nullable, so a null
            // EditValue means "no filter" in FillGrid.
            cboPerson.MakeNullableFilter();

            cboProduction.Properties.Columns.Add(new LookUpColumnInfo("Title"));
            cboProduction.Properties.Columns.Add(new LookUpColumnInfo("Identifier"));
            cboProduction.Properties.DisplayMember = "Title";
            cboProduction.Properties.NullText = string.Empty;
            cboProduction.Properties.ShowHeader = false;
            cboProduction.Properties.ShowFooter = false;
            cboProduction.MakeNullableFilter();

            // The tree is created here and handed to ddCostCenter;
            // cboContractTrackingFlowsheet_EditValueChanged fills it with the flowsheet's contract
            // types.
            m_contractTypeTree = new DispoContractTypeTree();
            m_contractTypeTree.AllCaption = string.Empty;
            m_contractTypeTree.ExpandAllNodes();
            ddCostCenter.Tree = m_contractTypeTree;
            ddCostCenter.PopupControlHeight = 400;
            ddCostCenter.PopupControlWidth = 400;

            cboSeasons.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            cboSeasons.Properties.SelectAllItemVisible = false;
            // EditValueType List puts the checked values into a list; GetCheckedSeasons and
            // GetCheckedDocumentTyps read the items' CheckState directly instead.
            cboSeasons.Properties.EditValueType = DevExpress.XtraEditors.Repository.EditValueTypeCollection.List;
            cboDokementType.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            cboDokementType.Properties.SelectAllItemVisible = false;
            cboDokementType.Properties.EditValueType = DevExpress.XtraEditors.Repository.EditValueTypeCollection.List;

            btnOpenContract.Image = ImageResources.Contract;
            btnOpenDocument.Image = ImageResources.Document;
        }

        [NotNull]
        private IList<ts_DataSeason> GetCheckedSeasons()
        {
           // Each checked item's Value is the ts_DataSeason placed there in
           // ContractTrackingView_Load. An empty result makes Period null, and FillGrid then stops
           // after drawing only the header row.
           return cboSeasons.Properties.Items.Where(i => i.CheckState == CheckState.Checked)
                .Select(i => (ts_DataSeason)((ListBoxItem)i).Value).ToList();
        }

        [NotNull]
        private IList<PersContractConf.ts_DataContractConfirmation.ts_DocumentType> GetCheckedDocumentTyps()
        {
            // Values are the document types added by
            // cboContractTrackingFlowsheet_EditValueChanged; an empty list makes FillGrid return
            // at once.
            return cboDokementType.Properties.Items.Where(i => i.CheckState == CheckState.Checked)
                 .Select(i => (PersContractConf.ts_DataContractConfirmation.ts_DocumentType)((ListBoxItem)i).Value)
                 .ToList();
        }

        /// <summary>
        /// Reloads the production lookup for the seasons now checked, so the production filter only
        /// offers productions of those seasons.
        /// </summary>
        private void cboSeasons_EditValueChanged(object sender, EventArgs e)
        {
            cboProduction.Properties.DataSource = new ts_DataProduction_C(ts_evt.aktConnection,
                new ProductionFilter { Seasons = GetCheckedSeasons() }, null);
        }

        /// <summary>
        /// Column settings are saved before the base class closes the view, so widths, order and
        /// visibility persist for the user.
        /// </summary>
        public override bool CloseView(bool force)
        {
            SaveGridSettings();
            return base.CloseView(force);
        }

        private void ContractTrackingView_Load(object sender, EventArgs e)
        {
            // Only seasons whose end is today or later start checked. For example, a season that
            // ended last month is listed but left unchecked.
            cboSeasons.Properties.Items.AddRange(ts_evt.BasicCache.SeasonsOfCurrentUser
                .Select(n => new CheckedListBoxItem(n, n.Name, n.Ende >= DateTime.Today ? CheckState.Checked : CheckState.Unchecked)).ToArray());

            // Flowsheets are kept only when the user's licensed modules include the flowsheet's
            // Module flag.
            var licenseManager = Dependency.Resolve<ILicenseManager>();
            var lic = licenseManager.GetAssignedModules(ts_evt.Security.User);

            var fs = ts_evt.DataCache.GetMasterDataList<ts_DataContractTrackingFlowsheet_C, ts_DataContractTrackingFlowsheet>()
                .Where(n => lic.HasFlag(n.Module)).ToList();

            // With no usable flowsheet the lookup shows the "no tracking" text and the whole view
            // is disabled.
            if (fs.Count == 0)
            {
                cboContractTrackingFlowsheet.Properties.NullText = Properties.Resources.ContractTrackingView_NoTrackingText;
                Enabled = false;
            }

            cboContractTrackingFlowsheet.Properties.DataSource = fs;

            cboContractTrackingFlowsheet.SelectFirstItem();

            // noEntry copies the Normal style with the fixed-column background, to grey out
            // statuses a document type does not use.
            m_noEntryCellStyle = fgTracking.Styles.Add("noEntry", fgTracking.Styles.Normal);
            m_noEntryCellStyle.BackColor = fgTracking.Styles.Fixed.BackColor;

            m_entryCellStyle = fgTracking.Styles.Add("Entry", fgTracking.Styles.Normal);
            m_entryCellStyle.DataType = typeof(DateTime);
            m_entryCellStyle.Format = DATEFORMAT;
            m_entryCellStyle.TextAlign = TextAlignEnum.RightCenter;

            // Both deadline styles are based on "Entry", so they keep its date format and right
            // alignment and change only the text colour.
            m_beforeDeadlineStyle = fgTracking.Styles.Add("beforeDeadline", "Entry");
            m_beforeDeadlineStyle.ForeColor = Color.DarkGreen;

            m_afterDeadlineStyle = fgTracking.Styles.Add("afterDeadlineStyle", "Entry");
            m_afterDeadlineStyle.ForeColor = Color.LightCoral;


            fgTracking.Styles.Fixed.TextAlign = TextAlignEnum.LeftTop;
            // All 11 base columns are fixed, so they stay in place while the status columns
            // scroll; Custom merging lets FillGridRows merge cells vertically in them.
            fgTracking.Cols.Count = 11;
            fgTracking.Cols.Fixed = 11;
            fgTracking.AllowMergingFixed = AllowMergingEnum.Custom;

            fgTracking.Cols[ColumnIndexName].Width = 120;
            fgTracking.Cols[ColumnIndexContractType].Width = 120;
            fgTracking.Cols[ColumnIndexPeriod].Width = 80;
            fgTracking.Cols[ColumnIndexRoles].Width = 150;
            fgTracking.Cols[ColumnIndexDocumentType].Width = 80;
            fgTracking.Cols[ColumnIndexSubject].Width = 130;
            fgTracking.Cols[ColumnIndexCreationDate].Width = 80;
            fgTracking.Cols[ColumnIndexDocumentNo].Width = 50;
            fgTracking.Cols[ColumnIndexContractStatus].Width = 100;
            fgTracking.Cols[ColumnIndexExternalContractNo].Width = 100;
            // Width 0 keeps this column hidden until AddContractDocument has text for it.
            fgTracking.Cols[ColumnIndexStatusNotInWorkflow].Width = 0;

            fgTracking.Cols[ColumnIndexName].Name = "Person";
            fgTracking.Cols[ColumnIndexContractType].Name = "ContractType";
            fgTracking.Cols[ColumnIndexPeriod].Name = "Period";
            fgTracking.Cols[ColumnIndexRoles].Name = "ProductionRole";
            fgTracking.Cols[ColumnIndexDocumentType].Name = "Document";
            fgTracking.Cols[ColumnIndexSubject].Name = "Subject";
            fgTracking.Cols[ColumnIndexCreationDate].Name = "Date";
            fgTracking.Cols[ColumnIndexDocumentNo].Name = "DocumentNo";
            fgTracking.Cols[ColumnIndexExternalContractNo].Name = "ContractExternalID";
            fgTracking.Cols[ColumnIndexContractStatus].Name = "ContractStatus";
            fgTracking.Cols[ColumnIndexStatusNotInWorkflow].Name = "StatusNotInWorkflow";

            fgTracking.Cols[ColumnIndexExternalContractNo].Visible = false;
            fgTracking.Cols[ColumnIndexContractStatus].Visible = false;

            fgTracking.Cols[ColumnIndexName].Caption = Jalbeno.Contract.Forms.Properties.Resources.ContractTrackingView_ColumnPersonCaption;
            fgTracking.Cols[ColumnIndexContractType].Caption = Jalbeno.Contract.Forms.Properties.Resources.ContractTrackingView_ColumnContracttypeCaption;
            fgTracking.Cols[ColumnIndexPeriod].Caption = Jalbeno.Contract.Forms.Properties.Resources.ContractTrackingView_ColumnPeriodCaption;
            fgTracking.Cols[ColumnIndexRoles].Caption = Jalbeno.Contract.Forms.Properties.Resources.ContractTrackingView_ColumnProductionRole;
            fgTracking.Cols[ColumnIndexDocumentType].Caption = Jalbeno.Contract.Forms.Properties.Resources.ContractTrackingView_ColumnDocumentCaption;
            fgTracking.Cols[ColumnIndexSubject].Caption = Jalbeno.Contract.Forms.Properties.Resources.ContractTrackingView_ColumnSubject;
            fgTracking.Cols[ColumnIndexCreationDate].Caption = Jalbeno.Contract.Forms.Properties.Resources.ContractTrackingView_ColumnDateCaption;
            fgTracking.Cols[ColumnIndexDocumentNo].Caption = Jalbeno.Contract.Forms.Properties.Resources.ContractTrackingView_ColumnDocumentNo;
            fgTracking.Cols[ColumnIndexExternalContractNo].Caption = Jalbeno.Contract.Forms.Properties.Resources.ContractTrackingView_ColumnExternalContractNo;
            fgTracking.Cols[ColumnIndexContractStatus].Caption = Jalbeno.Contract.Forms.Properties.Resources.ContractTrackingView_ColumnContractStatus;
            fgTracking.Cols[ColumnIndexStatusNotInWorkflow].Caption = Jalbeno.Contract.Forms.Properties.Resources.ContractTrackingView_ColumnStatusNotInWorkflow;

            // Editing is switched on for the whole grid if any of the user's Contract user groups
            // has the Edit flag; AddContractDocument then turns it off per row for contracts whose
            // owner group lacks that right.
            fgTracking.AllowEditing =
                ts_evt.Security.User.UserGroups.Any(
                    ug =>
                        ug.PermissionArea == ts_DataPermission.ts_PermissionArea.Contract &&
                        ((ContractDataPermissions)ug.OptionsFlag).HasFlag(ContractDataPermissions.Edit));

            // LoadGridSettings runs after FillGrid, so the saved layout is applied to columns that
            // already exist.
            FillGrid();
            LoadGridSettings();
        }

        private void LoadGridSettings()
        {
            // The user's saved column list is passed straight to ApplyGridColumnSettings; this
            // code does not check it.
            var columnSettings = m_settingsService.GetUserSetting<List<FlexGridColumnSettings>>(m_columnSettingsInfo, false);
            fgTracking.ApplyGridColumnSettings(columnSettings);
        }

        private void SaveGridSettings()
        {
            var columnSettings = fgTracking.GetGridColumnSettings();
            m_settingsService.SetUserSetting(m_columnSettingsInfo, columnSettings);
        }

        private void FillGrid()
        {
            // Merges are cleared first because the row layout is about to change and old merged
            // ranges would span the wrong rows.
            fgTracking.MergedRanges.Clear();

            var documentTypes = GetCheckedDocumentTyps();

            // With no document type checked the method returns here, and the grid keeps its
            // previous columns and rows.
            if (documentTypes.Count == 0)
                return;

            var documenttypes = new HashSet<PersContractConf.ts_DataContractConfirmation.ts_DocumentType>(documentTypes);
            IList<ts_DataPersContractDateStatus> usedStatusColumn;
            // "Show all" makes a column for every status in the master data, in the order the
            // cache returns it. Otherwise only the statuses used by the flowsheet's workflow for
            // the checked document types are shown, each once, sorted by Sort.
            if (chkShowAll.Checked)
            {
                usedStatusColumn = ts_evt.DataCache.GetMasterDataList<ts_DataPersContractDateStatus_C, ts_DataPersContractDateStatus>();
            }
            else
            {
                usedStatusColumn = FlowSheet.Workflow.Where(n2 => documenttypes.Contains(n2.DocumentType))
                .Select(n => n.ContractTrackingStatus).Distinct().OrderBy(n => n.Sort).ToList();
            }

            m_statusColDict = new Dictionary<ts_DataPersContractDateStatus, int>(usedStatusColumn.Count);

            // Shrinking to the fixed count first drops every old status column, so the new columns
            // start clean at index Fixed.
            fgTracking.Cols.Count = fgTracking.Cols.Fixed;
            fgTracking.Cols.Count = fgTracking.Cols.Fixed + usedStatusColumn.Count;

            // Example: with 11 fixed columns and 3 statuses, the statuses get columns 11, 12 and
            // 13. Row 0 holds their names, and each column's UserData holds its status for
            // GetOrAdd and fgTracking_StartEdit.
            var index = fgTracking.Cols.Fixed;
            foreach (ts_DataPersContractDateStatus status in usedStatusColumn)
            {
                m_statusColDict.Add(status, index);
                fgTracking.Cols[index].Width = 110;
                fgTracking.Cols[index].UserData = status;
                fgTracking.SetData(0, index, status.Name);
                fgTracking.Cols[index].Format = DATEFORMAT;
                fgTracking.Cols[index].DataType = typeof(DateTime?);
                index++;
            }

            // Only the header row remains, so missing seasons leave an empty grid with the new
            // columns.
            fgTracking.Rows.Count = 1;

            var period = Period;

            if (!period.HasValue)
                return;

            var p = period.Value;

            // The flowsheet's contract types set here are replaced a few lines below by the tree
            // selection, which is what the query ends up using.
            var contractFilter = new ContractFilter
            {
                ContractTypes = FlowSheet.ContractTypes,
                Period = p,
                WithCanceled = false,
                PreLoadingData = ContractFilter.PreLoading.AD_Llltm
            };

            if (cboPerson.EditValue != null)
            {
                contractFilter.Persons = new[] { (ts_DataPerson)cboPerson.EditValue };
            }

            contractFilter.ContractTypes = m_contractTypeTree.SelectedContractTypes;

            if (cboProduction.EditValue != null)
            {
                contractFilter.Productions = new[] { (ts_DataProduction)cboProduction.EditValue };
            }

            var contracts = new ts_DataContract_C(ts_evt.aktConnection, contractFilter, null);
            // Persons, engagement roles and productions are loaded in bulk for the contracts,
            // because AddContractDocument reads names and role descriptions for every row.
            contracts.LoadPersonen();
            ((ts_DataContractEngagement_C)contracts.GetPreLoadedData(ContractFilter.PreLoading.AD_Llltm)).LoadRollen().LoadProductions();

            var cFilter = new PersContractConf.PersContractConfirmationFilter
            {
                Contracts = contracts,
                DocumentTypes = documenttypes
            };

            // The radio buttons choose the tracking filter. When rbAll is checked no branch runs,
            // and cFilter.Filter keeps its default.
            if (rbDoTo.Checked)
            {
                cFilter.Filter = PersContractConf.PersContractConfirmationFilter.TrackingFilter.DoTo;
            }
            else if (rbDoToCurrentUser.Checked)
            {
                cFilter.Filter = PersContractConf.PersContractConfirmationFilter.TrackingFilter.DoToCurrentUser;
            }
            else if (rbNoTracking.Checked)
            {
                cFilter.Filter = PersContractConf.PersContractConfirmationFilter.TrackingFilter.NoTracking;
            }
            else if (rbTrackingInProcess.Checked)
            {
                cFilter.Filter = PersContractConf.PersContractConfirmationFilter.TrackingFilter.TrackingInProcess;
            }
            else if (rbDealLine.Checked)
            {
                // The deadline option filters by the last status date: with "14" in cboDays the
                // limit is today minus 14 days. Text that is not an integer sets no date limit.
                if (int.TryParse(cboDays.Text, out int days))
                {
                    cFilter.LastStatusOlderDate = DateTime.Today.AddDays(days * -1);
                }
            }

            m_contractConfirmations = new PersContractConf.ts_DataContractConfirmation_C(ts_evt.aktConnection, cFilter);
            // One grid row per confirmation plus the header row; FillGridRows starts writing at
            // row 1.
            fgTracking.Rows.Count = m_contractConfirmations.Count + 1;
            m_contractConfirmations.LoadTracking();

            FillGridRows();
            // The header menu is rebuilt after each load so its check marks match the columns'
            // current visibility.
            InitContextMenuHeader();
        }

        /// <summary>
        /// Covers every checked season as one span, from the earliest start to the latest end,
        /// including any gap between them. For example, a spring season and an autumn season give
        /// one period from the spring start to the autumn end.
        /// </summary>
        private Zeitraum? Period
        {
            get
            {
                var seasons = GetCheckedSeasons();

                if (seasons.Count == 0)
                    return null;

                return new Zeitraum(seasons.Min(n => n.Start), seasons.Max(n => n.Ende));
            }
        }

        /// <summary>
        /// Tells whether a status belongs to a document type's workflow. The lookup is built from
        /// all workflow master data, not only the current flowsheet's.
        /// </summary>
        private bool ContainsStatus(PersContractConf.ts_DataContractConfirmation.ts_DocumentType doc, ts_DataPersContractDateStatus status)
        {
            if (m_documentTypeStatisdict == null)
            {
                m_documentTypeStatisdict = new Dictionary<PersContractConf.ts_DataContractConfirmation.ts_DocumentType, HashSet<ts_DataPersContractDateStatus>>();
                var data = ts_evt.DataCache.GetMasterDataList<ts_DataPersContractTrackingWorkflow_C, ts_DataPersContractTrackingWorkflow>().
                    ToLookup(n => n.DocumentType);

                // Every enum value gets an entry, and a lookup returns an empty sequence for a
                // missing key, so a type with no workflow maps to an empty set and the indexer
                // below finds every defined type.
                foreach (var contractConfirmationDocumentType in ts_Tools.EnumToList<PersContractConf.ts_DataContractConfirmation.ts_DocumentType>().Select(n => n.Key))
                {
                    m_documentTypeStatisdict.Add(contractConfirmationDocumentType, data[contractConfirmationDocumentType].Select(n => n.ContractTrackingStatus).ToHashSet());
                }
            }
            return m_documentTypeStatisdict[doc].Contains(status);
        }

        /// <summary>
        /// Rows are sorted by person name, then grouped by contract within a person, then ordered
        /// by creation date within a contract. Example: one person with a 3-document contract in
        /// rows 1 to 3 and a 1-document contract in row 4 gets Period and ContractType merged over
        /// rows 1 to 3 and the name merged over rows 1 to 4.
        /// </summary>
        private void FillGridRows()
        {
            var rowIndex = 1;

            foreach (var personConfs in m_contractConfirmations.GroupBy(n => n.Contract.PersonName).OrderBy(n => n.Key))
            {
                var firstRowOfPersonConfs = rowIndex;
                foreach (var refs in personConfs.GroupBy(n => n.Contract))
                {
                    var firstRowOfRefs = rowIndex;

                    foreach (var confirmation in refs.OrderBy(n => n.CreateAt))
                    {
                        rowIndex = AddContractDocument(rowIndex, confirmation);
                    }

                    // A group that ends where it began covers one row, so nothing is merged.
                    if (firstRowOfRefs != rowIndex - 1)
                    {
                        fgTracking.MergedRanges.Add(fgTracking.GetCellRange(firstRowOfRefs, ColumnIndexPeriod, rowIndex - 1, ColumnIndexPeriod));
                        fgTracking.MergedRanges.Add(fgTracking.GetCellRange(firstRowOfRefs, ColumnIndexContractType, rowIndex - 1, ColumnIndexContractType));
                    }
                }


                if (firstRowOfPersonConfs != rowIndex - 1)
                {
                    fgTracking.MergedRanges.Add(fgTracking.GetCellRange(firstRowOfPersonConfs, ColumnIndexName, rowIndex - 1,
                        ColumnIndexName));
                }
            }
        }

        /// <summary>
        /// Writes one confirmation into a row and returns the next free row index. OpenDocument
        /// also calls it to redraw a row after the document was edited.
        /// </summary>
        private int AddContractDocument(int row, PersContractConf.ts_DataContractConfirmation c)
        {
            var ppRow = fgTracking.Rows[row];
            // The row's UserData holds the confirmation that StartEdit, GetOrAdd, OpenDocument and
            // CurrentContractConfirmation read back.
            ppRow.UserData = c;
            fgTracking.SetData(row, ColumnIndexName, c.Contract.PersonName);
            fgTracking.SetData(row, ColumnIndexContractType, c.Contract.ContractType.Name);
            fgTracking.SetData(row, ColumnIndexPeriod, c.Contract.Period.ToString("MM/yy"));
            fgTracking.SetData(row, ColumnIndexRoles, c.Contract.ContractEngagements.JoinToString(", ", cr => cr.DutyDescription, JoinToStringOptions.AllowNull));
            fgTracking.SetData(row, ColumnIndexDocumentType, c.DocumentType.ConvertToString());
            fgTracking.SetData(row, ColumnIndexSubject, c.Subject);
            fgTracking.SetData(row, ColumnIndexCreationDate, c.CreateAt.ToShortDateString());
            fgTracking.SetData(row, ColumnIndexDocumentNo, c.DocumentNo);
            fgTracking.SetData(row, ColumnIndexExternalContractNo, c.Contract.ExternalContractNo);
            fgTracking.SetData(row, ColumnIndexContractStatus, c.Contract.ContractApprovalStatus.Name);
            // Cleared because the trackings below add to this cell and a redrawn row would repeat them.
            fgTracking.SetData(row, ColumnIndexStatusNotInWorkflow, null);

            // Per-row lock: the row stays editable only if one of the user's Contract groups
            // matches this contract's owner group and has Edit.
            if (!ts_evt.Security.User.UserGroups.Any(ug => ug.PermissionArea == ts_DataPermission.ts_PermissionArea.Contract && ug.OwnerGroup == c.Contract.OwnerGroup &&
                 ((ContractDataPermissions)ug.OptionsFlag).HasFlag(ContractDataPermissions.Edit)))
            {
                ppRow.AllowEditing = false;
            }

            // Each status cell first gets the usable or greyed style, from whether the document
            // type's workflow has that status. SetCellEntry may then replace it with a deadline
            // style.
            foreach (var status in m_statusColDict)
            {
                // A redrawn row starts with empty status cells, so an entry that is gone leaves no
                // old date behind.
                fgTracking.SetData(row, status.Value, null);
                fgTracking.SetUserData(row, status.Value, null);
                if (ContainsStatus(c.DocumentType, status.Key))
                {
                    fgTracking.SetCellStyle(row, status.Value, m_entryCellStyle);
                }
                else
                {
                    fgTracking.SetCellStyle(row, status.Value, m_noEntryCellStyle);
                }
            }

            foreach (var entry in c.ContractTrackings)
            {
                // A tracking whose status has a column is shown there; the others are collected as
                // text in the hidden column.
                if (m_statusColDict.TryGetValue(entry.ContractTrackingStatus, out var col))
                {
                    SetCellEntry(row, col, entry);
                }
                else // Statuse die nicht zum Flow gehören aber in der DB stehen
                {
                    if (entry.TrackingDate == null) continue;

                    var dataObject = string.Empty;

                    if(fgTracking.GetData(row, ColumnIndexStatusNotInWorkflow) != null)
                        dataObject = fgTracking.GetData(row, ColumnIndexStatusNotInWorkflow).ToString();

                    // Each entry adds "NameShort:date" with "/" passed as the separator, so
                    // several foreign statuses end up in the one cell.
                    dataObject = dataObject.Add(entry.ContractTrackingStatus.NameShort + ":" + entry.TrackingDate.Value.ToString(DATEFORMAT), "/");

                    fgTracking.SetData(row, ColumnIndexStatusNotInWorkflow, dataObject);
                    fgTracking.Cols[ColumnIndexStatusNotInWorkflow].Width = 110;
                }
            }

            row++;
            return row;
        }

        /// <summary>
        /// A set tracking date wins; without one, an open deadline is shown in green while it is
        /// today or later and in light coral once it has passed. The entry is stored in the cell's
        /// UserData either way, which owner-draw, tooltips and Delete rely on.
        /// </summary>
        private void SetCellEntry(int row, int col, ts_DataPersContractTracking entry)
        {
            if (entry.TrackingDate != null)
            {
                fgTracking.SetData(row, col, entry.TrackingDate);
            }
            else if (entry.DeadlineDate != null)
            {
                if (entry.DeadlineDate.Value >= DateTime.Today)
                {
                    fgTracking.SetCellStyle(row, col, m_beforeDeadlineStyle);
                }
                else
                {
                    fgTracking.SetCellStyle(row, col, m_afterDeadlineStyle);
                }
                fgTracking.SetData(row, col, entry.DeadlineDate);
            }
            fgTracking.SetUserData(row, col, entry);
        }

        /// <summary>
        /// Runs after the grid editor commits. StartEdit only allows editing on empty usable cells,
        /// so the value is expected to be a date; a valid date is saved and the cell gets the plain
        /// date style again, dropping any deadline colour.
        /// </summary>
        private void fgTracking_AfterEdit(object sender, RowColEventArgs e)
        {
            var obj = fgTracking.GetData(e.Row, e.Col);

            if (obj != null && DateTime.TryParse(obj.ToString(), out var newDate))
            {
                AddSetDate(e.Row, e.Col, newDate);
                fgTracking.SetCellStyle(e.Row, e.Col, m_entryCellStyle);
            }
            else
            {
                Debug.Fail("Datetime Picker kann eigentlich nicht Null sein oder ein ungültiges Date haben");
            }
        }

        /// <summary>
        /// The entry is saved before the notification is sent, so no notification goes out for a
        /// date that failed to save; a failed save throws with the message from Save.
        /// </summary>
        private void AddSetDate(int row, int col, DateTime date)
        {
            var entry = GetOrAdd(row, col);

            entry.TrackingDate = date;
            fgTracking.SetData(row, col, date.ToString("d"));
            if (!entry.Save(out var msg))
            {
                throw new Exception(msg);
            }

            m_contractNotificationservice.SendNotification(entry.ContractConfirmation);
        }


        /// <summary>
        /// Entries that are new, have no date or are dated today are deleted without asking; older
        /// dates need a Yes. The cell's data and UserData are both cleared so that drawing and
        /// GetOrAdd no longer see the entry.
        /// </summary>
        private void Delete(int row, int col)
        {
            var entry = fgTracking.GetUserData(row, col) as ts_DataPersContractTracking;

            if (entry == null)
                return;

            if (entry.IsNew || entry.TrackingDate == null || entry.TrackingDate.Value.Date == DateTime.Today ||
                m_messageService.AskYesNoQuestion(string.Format(Properties.Resources.ContractTrackingView_DeleteYesNoQuestion,
                    entry.ContractTrackingStatus.Name, entry.TrackingDate.Value.ToShortDateString())) == MessageServiceResult.Yes)
            {
                entry.Delete();
                fgTracking.SetData(row, col, null);
                fgTracking.SetUserData(row, col, null);
            }
        }

        /// <summary>
        /// The person list is loaded the first time the lookup gets focus and then kept; only
        /// active persons, not companies, are offered.
        /// </summary>
        private void cboPerson_Enter(object sender, EventArgs e)
        {
            if (cboPerson.Properties.DataSource == null)
            {
                cboPerson.Properties.DataSource = new ts_DataPerson_C(ts_evt.aktConnection,
                    new PersonFilter
                    {
                        CompanyOrPerson = PersonFilter.CompanyPerson.Person,
                        ActiveInactiveFilter = FilterActiveInactivePersons.Active
                    }, null);
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            FillGrid();
        }

        /// <summary>
        /// Draws the normal cell first, then overlays the tracking's user labels (creator, plus the
        /// last modifier if different, joined by "/") and a red corner mark when a note exists.
        /// </summary>
        private void fgTracking_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            e.Handled = true;

            e.DrawCell(DrawCellFlags.Background);
            e.DrawCell(DrawCellFlags.Border);
            e.DrawCell(DrawCellFlags.Content);

            var entry = fgTracking.GetUserData(e.Row, e.Col) as ts_DataPersContractTracking;

            if (entry == null)
                return;

            string objectLabel = string.Empty;

            if (entry.UserCreate != null)
            {
                objectLabel = entry.UserCreate.ToString("i");
            }

            if (entry.UserModified != null && entry.UserCreate != entry.UserModified)
            {
                objectLabel = objectLabel.Add(entry.UserModified.ToString("i"), "/");
            }

            if (!string.IsNullOrEmpty(entry.Note))
            {
                e.Graphics.DrawNotesSign(Brushes.Red, new Point(e.Bounds.Right - 1, e.Bounds.Top), 4, Corner.TopRight);
            }
            
            // Warum mache ich das eigentlich mit dem noch ungezeichneten Rechteck ??? OK ! wegen dem DateTimePicker!
            var rectangleF = new RectangleF(e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Width - 60, e.Bounds.Height - 4);
            if (rectangleF.Width > 0)
            {
                e.Graphics.DrawString(objectLabel, Font, Brushes.Black, rectangleF);
            }
        }

        /// <summary>
        /// A status cell can be edited only if its status belongs to the row's document type and no
        /// tracking date is set yet; the editor then starts with today's date. A set date cannot be
        /// edited, only deleted and entered again.
        /// </summary>
        private void fgTracking_StartEdit(object sender, RowColEventArgs e)
        {
            var entry = fgTracking.GetUserData(e.Row, e.Col) as ts_DataPersContractTracking;

            var confirmation = (PersContractConf.ts_DataContractConfirmation) fgTracking.Rows[e.Row].UserData;

            if (ContainsStatus(confirmation.DocumentType, (ts_DataPersContractDateStatus)fgTracking.Cols[e.Col].UserData))
            {
                if (entry == null || entry.TrackingDate == null)
                {
                    fgTracking.Editor.Text = DateTime.Today.ToString("d");
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Delete works only while the grid and the current row allow editing, and F5 reloads the
        /// grid with the current filters.
        /// </summary>
        private void fgTrackingOnKeyDown(object sender, KeyEventArgs keyEventArgs)
        {
            if (keyEventArgs.KeyCode == Keys.Delete && fgTracking.AllowEditing && fgTracking.Rows[fgTracking.Row].AllowEditing)
            {
                Delete(fgTracking.Row, fgTracking.Col);
            }
            else if (keyEventArgs.KeyCode == Keys.F5)
            {
                FillGrid();
            }
        }

        private void fgTracking_DoubleClick(object sender, EventArgs e)
        {
            // Only double-clicks on fixed columns 0 to 9 open the document; status columns and the
            // hidden column are left to editing.
            if (!(fgTracking.MouseCol < fgTracking.Cols.Fixed - 1))
                return;

            OpenDocument();
        }

        private void OpenDocument()
        {
            var row = fgTracking.Row;

            if (row <= 0)
                return;

            var entry = (PersContractConf.ts_DataContractConfirmation)fgTracking.Rows[row].UserData;
            if (entry == null)
                return;

            // The row is redrawn only when ShowContractConfirmation returns true.
            var b = m_contractViewService.ShowContractConfirmation(entry);
            if (b)
            {
                AddContractDocument(fgTracking.Row, entry);
            }
        }

        [CanBeNull]
        private PersContractConf.ts_DataContractConfirmation CurrentContractConfirmation()
        {
            var row = fgTracking.Row;

            // Row 0 is the header, so only data rows give a confirmation.
            if (row <= 0)
                return null;

            var entry = (PersContractConf.ts_DataContractConfirmation)fgTracking.Rows[row].UserData;

            if (entry == null)
                return null;

            return entry;
        }

        private void btnOpenDocument_Click(object sender, EventArgs e)
        {
            OpenDocument();
        }

        /// <summary>
        /// Moves the selection to the row under the mouse so menu actions work on that row, and
        /// swaps in the column menu when the header row is hit.
        /// </summary>
        private void fgTracking_MouseDown(object sender, MouseEventArgs e)
        {
            fgTracking.Row = fgTracking.MouseRow;
            fgTracking.ContextMenuStrip = fgTracking.Row == 0 ? m_cmsHeader : ctx;
        }

        private void btnOpenContract_Click(object sender, EventArgs e)
        {
            var entry = CurrentContractConfirmation();

            if (entry == null)
                return;

            Dependency.Resolve<IContractViewService>().ShowContract(entry.Contract);
        }

        private void InitContextMenuHeader()
        {
            m_cmsHeader?.Dispose();
            m_cmsHeader = new ContextMenuStrip();

            // One check item for each fixed column except the hidden StatusNotInWorkflow column,
            // each reflecting that column's current visibility.
            foreach (Column col in fgTracking.Cols)
            {
                if (col.Index < fgTracking.Cols.Fixed - 1)
                {
                    var item = new ToolStripMenuItem(col.Caption) { CheckOnClick = true, Tag = col, Checked = col.Visible };
                    item.CheckedChanged += item_CheckedChanged;

                    m_cmsHeader.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Checking or unchecking an item shows or hides the column stored in its Tag.
        /// </summary>
        private void item_CheckedChanged(object sender, EventArgs e)
        {
            var item = (ToolStripMenuItem)sender;
            var col = (Column)item.Tag;
            col.Visible = item.Checked;
        }

        /// <summary>
        /// The tooltip appears only over cells whose entry has a note or a deadline; on any other
        /// cell all tooltips are removed.
        /// </summary>
        private void fgTracking_MouseEnterCell(object sender, RowColEventArgs e)
        {
            var entry = fgTracking.GetUserData(e.Row, e.Col) as ts_DataPersContractTracking;

            if (entry != null && (!string.IsNullOrEmpty(entry.Note) || entry.DeadlineDate != null))
            {
                toolTip.ToolTipTitle = entry.ContractConfirmation.Contract.PersonName.AddWithBrackets(entry.ContractConfirmation.Subject);
                var text = string.Format(Jalbeno.Contract.Forms.Properties.Resources.ContractTrackingView_ToolTipText,
                    entry.ContractTrackingStatus.Name, entry.DeadlineDate, entry.TrackingDate, entry.UserNameModified, entry.Note);
                toolTip.SetToolTip(fgTracking, text);
            }
            else
            {
                toolTip.RemoveAll();
            }
        }

        /// <summary>
        /// GetOrAdd creates and attaches a new entry when the cell has none, even if the dialog is
        /// closed without changes. SetCellEntry then redraws the cell from whatever state the entry
        /// has.
        /// </summary>
        private void btnShowNotes_Click(object sender, EventArgs e)
        {
            var entry = GetOrAdd(fgTracking.Row, fgTracking.Col);
            new ContractTrackingDetailDialog(entry).ShowDialog(this);
            SetCellEntry(fgTracking.Row, fgTracking.Col, entry);
        }

        /// <summary>
        /// Returns the cell's entry, or creates one for the column's status and the row's
        /// confirmation, adds it to the confirmation's trackings and stores it in the cell. It
        /// expects a status column on a data row, where FillGrid and AddContractDocument put those
        /// objects; the new entry is not saved here.
        /// </summary>
        private ts_DataPersContractTracking GetOrAdd(int row, int col)
        {
            var entry = fgTracking.GetUserData(row, col) as ts_DataPersContractTracking;

            if (entry == null)
            {
                entry = ts_evt.DataCache.GetDataNew<ts_DataPersContractTracking_C, ts_DataPersContractTracking>();
                entry.ContractTrackingStatus = (ts_DataPersContractDateStatus) fgTracking.Cols[col].UserData;
                entry.ContractConfirmation = (PersContractConf.ts_DataContractConfirmation) fgTracking.Rows[row].UserData;
                entry.ContractConfirmation.ContractTrackings.Add(entry);
                fgTracking.SetUserData(row, col, entry);
            }
            return entry;
        }

        private void SendMail(List<IMailingReceiver> receivers)
        {
            var mrs = Dependency.Resolve<MailReceiverSelector>();
            var result = mrs.SendMail(receivers, m_mailingSettingsInfo, m_mailParameterSettingsInfo);
            if (!result.Success)
            {
                m_messageService.ShowError(result.Message);
            }
        }

        private IEnumerable<ts_DataPerson> GetPersonsFromContractConfirmations()
        {
            if (m_contractConfirmations == null)
                return new List<ts_DataPerson>();

            // GroupBy on the contract's person gives each person once, even with several
            // documents.
            return m_contractConfirmations.GroupBy(c => c.Contract.Person).Select(c => c.Key).ToList();
        }

        private IEnumerable<ts_DataContract> GetContractsFromContractConfirmations()
        {
            if (m_contractConfirmations == null)
                return new List<ts_DataContract>();

            return m_contractConfirmations.GroupBy(c => c.Contract).Select(c => c.Key).ToList();
        }

        /// <summary>
        /// For every contract in the loaded confirmations, adds the agency as a Cc receiver when
        /// the contract has one, then the person as To. Both are grouped by the contract's person
        /// so that SendGroupedMail can sort them under that person.
        /// </summary>
        private IEnumerable<IMailingReceiver> GetMailReceiverAndAgencysFromContractConfirmations()
        {
            if (m_contractConfirmations == null)
                return new List<IMailingReceiver>();

            var receivers = new List<IMailingReceiver>();

            var contracts = GetContractsFromContractConfirmations().ToList();

            foreach (var contract in contracts)
            {
                var receiverPerson = contract.Person.GetGroupedMailingReceiver(contract.Person, MailingDeliveryType.To);

                if (contract.ContractDetail != null && contract.ContractDetail.Agentur != null)
                {
                    var receiverAgency = contract.ContractDetail.Agentur.GetGroupedMailingReceiver(contract.Person, MailingDeliveryType.Cc);
                    receivers.Add(receiverAgency);
                }

                receivers.Add(receiverPerson);
            }

            return receivers;
        }

        private void SendGroupedMail(List<IMailingReceiver> receivers)
        {
            var mrs = Dependency.Resolve<MailReceiverSelector>();
            // The grouping callbacks cast every receiver to GroupedByPersonMailingReceiver, so the
            // list must hold only receivers of that type.
            var result = mrs.SendMail(receivers, m_mailingSettingsInfo, m_mailParameterSettingsInfo, GroupingFunction, GroupingHeaderFunction, null, true);
            if (!result.Success)
            {
                m_messageService.ShowError(result.Message);
            }
        }

        object GroupingFunction(IMailingReceiver mailingReceiver)
        {
            var grouped = (GroupedByPersonMailingReceiver)mailingReceiver;
            return grouped.GroupedByPerson;
        }

        string GroupingHeaderFunction(IMailingReceiver mailingReceiver)
        {
            var grouped = (GroupedByPersonMailingReceiver)mailingReceiver;
            return grouped.GroupedByPerson.Fullname;
        }

        /// <summary>
        /// Shared by both single-mail menu items; the sender decides whether the agency address
        /// goes in Cc. GetOrAdd is used to reach the row's confirmation, and on a status cell
        /// without an entry it also attaches a new unsaved one.
        /// </summary>
        private void btnEmailTo_Click(object sender, EventArgs e)
        {
            var mailer = Dependency.Resolve<IMailerService>();
            var entry = GetOrAdd(fgTracking.Row, fgTracking.Col);
            var to = entry.ContractConfirmation.Contract.Person.Mail;
            var salutation = entry.ContractConfirmation.Contract.Person.SalutationInOpening;
            string cc = null;
            if (sender.Equals(btnEmailToPersonAndAgency) && entry.ContractConfirmation.Contract.ContractDetail != null && entry.ContractConfirmation.Contract.ContractDetail.Agentur != null)
            {
                cc = entry.ContractConfirmation.Contract.ContractDetail.Agentur.Mail;
            }

            mailer.SendMailTo(to, cc, null, null, salutation, null);
        }

        /// <summary>
        /// Null while nothing is selected in the flowsheet lookup.
        /// </summary>
        private ts_DataContractTrackingFlowsheet FlowSheet => (ts_DataContractTrackingFlowsheet)cboContractTrackingFlowsheet.EditValue;

        private void cboContractTrackingFlowsheet_EditValueChanged(object sender, EventArgs e)
        {
            // The status cache is cleared because the new flowsheet may use other workflows.
            m_documentTypeStatisdict = null;

            m_contractTypeTree.FillTree(FlowSheet.ContractTypes);
            m_contractTypeTree.NoCheckedItemsAsEmptyList = true;
            // All contract types of the flowsheet start checked, and NoCheckedItemsAsEmptyList
            // makes an unchecked tree yield an empty list for the contract filter.
            m_contractTypeTree.SetAllCheckState(true);

            cboDokementType.Properties.Items.Clear();
            // Document types are the distinct ones in the flowsheet's workflow, all checked by
            // default.
            cboDokementType.Properties.Items.AddRange(FlowSheet.Workflow.Select(n => n.DocumentType).Distinct()
                .Select(n => new CheckedListBoxItem(n, n.ConvertToString(), CheckState.Checked)).ToArray());
        }

        /// <summary>
        /// Sorting reorders rows, so the merges made by FillGridRows no longer match and are
        /// removed.
        /// </summary>
        private void fgTracking_AfterSort(object sender, SortColEventArgs e)
        {
            fgTracking.MergedRanges.Clear();
        }

        private void tsmiEmailPersons_Click(object sender, EventArgs e)
        {
            SendMail(GetPersonsFromContractConfirmations().Select(p => p.GetMailingReceiver(MailingDeliveryType.To)).ToList());
        }

        private void tsmiEmailPersonsAgencys_Click(object sender, EventArgs e)
        {
            SendGroupedMail(GetMailReceiverAndAgencysFromContractConfirmations().ToList());
        }

        private void tsmiPrint_Click(object sender, EventArgs e)
        {
            // Both captions are the view caption followed by the checked-season period, or the
            // caption alone when no season is checked.
            var gridPrintOptions = new GridPrintOptions
            {
                DialogCaption = base.Caption.AddWithSpace(Period.HasValue?Period.ToString():string.Empty),
                DocumentCaption = base.Caption.AddWithSpace(Period.HasValue ? Period.ToString() : string.Empty),
                DefaultPrintFormats = true,
                DefaultOutputFunction = OutputFunction.Printout
            };

            var dlg = new frmGridPrintDialog(fgTracking, gridPrintOptions) { PrintLandscape = true };
            dlg.ShowDialog(this);
        }
    }
}
