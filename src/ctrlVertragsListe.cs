/*
 * Shows a list of contracts in a data-class grid and offers row actions from a context menu. The
 * Load handler builds every column once. Each column reads its visibility default from a designer
 * property, and saved user column settings can then override it. Callers set Vertraege and then
 * call LoadData, which loads child data only for visible columns and binds a sortable list through
 * bsContracts. Each cell is produced by a getter callback per row. Artistic fee items are cached
 * in two dictionaries, one per rehearsal calculation mode; LoadData clears both, and the first
 * cost cell drawn afterwards fills the one it needs from the bound list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalbeno.Framework.Annotations;
using Jalbeno.Contract.Budget;
using Jalbeno.Core;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.Forms.Interfaces;
using Jalbeno.Core.Forms.Management.Users;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Settings;
using Jalbeno.Core.Users;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Measures;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Tools;
using ts_DataContractConfirmation = Jalbeno.DataClasses.Personal.ts_DataContractConfirmation;

namespace Jalbeno.Contract.Forms
{
    public partial class ctrlVertragsListe : UserControl
    {
        /// <summary>
        /// Resolved from the dependency container on the first access to Value, not in the
        /// constructor; used to open contracts and to advance their status.
        /// </summary>
        private readonly Lazy<IContractViewService> m_lazyContractViewService =
            new Lazy<IContractViewService>(() => Dependency.Resolve<IContractViewService>());

        /// <summary>
        /// Deletion goes through this service, which also asks the user (see DeleteContract).
        /// </summary>
        private readonly Lazy<IContractService> m_lazyContractService =
            new Lazy<IContractService>(() => Dependency.Resolve<IContractService>());

        /// <summary>
        /// Shows exceptions that DeleteContract catches, so a failed delete reaches the user
        /// instead of escaping the menu handler.
        /// </summary>
        private readonly Lazy<IMessageService> m_lazyMessageService =
            new Lazy<IMessageService>(() => Dependency.Resolve<IMessageService>());

        /// <summary>
        /// Stores and returns the per-user column layout under the key chosen in SaveColumnSettings
        /// and LoadColumnSettings.
        /// </summary>
        private readonly Lazy<ISettingsService> m_settingsService = new Lazy<ISettingsService>(() => Dependency.Resolve<ISettingsService>());

        /// <summary>
        /// Gives access to confirmation attachments; its IsConfigured result also decides whether
        /// the paperclip column and icons appear at all.
        /// </summary>
        private readonly Lazy<IContractDocumentAttachmentToolsService> m_lazyAttachmentToolsService = new Lazy<IContractDocumentAttachmentToolsService>(() => Dependency.Resolve<IContractDocumentAttachmentToolsService>());

        /// <summary>
        /// Supplies the tax percentage for a tax type and date, used by GetContractCostTaxes.
        /// </summary>
        private readonly Lazy<ITaxService> m_taxService =
            new Lazy<ITaxService>(() => Dependency.Resolve<ITaxService>());

        /// <summary>
        /// Fee items per contract computed in RehearsalCalculation.Item mode; null means not built
        /// yet, and LoadData sets it back to null so a new contract set is never answered from the
        /// old one.
        /// </summary>
        private Dictionary<ts_DataContract, List<IFeeItem>> m_artisticContractCostsDictionaryByCalc;

        /// <summary>
        /// Same cache for every other rehearsal mode (the Slot columns); reset and filled the same
        /// way as the Item cache.
        /// </summary>
        private Dictionary<ts_DataContract, List<IFeeItem>> m_artisticContractCostsDictionaryByCast;

        /// <summary>
        /// Resolved in the constructor rather than lazily; supplies the person detail columns and
        /// maps field names to PersonPreload flags.
        /// </summary>
        private readonly IPersonColumnProvider columnProvider;

        /// <summary>
        /// Names of the columns whose visibility makes LoadData fetch salary rules. InitializeGrid
        /// replaces this list, so before the control has loaded it is empty and no fees are loaded.
        /// </summary>
        private IList<string> m_feeColumNames = new List<string>(10);

        /// <summary>
        /// The menu images are set here, while the print button image is only set in the Load
        /// handler.
        /// </summary>
        public ctrlVertragsListe()
        {
            InitializeComponent();
            mnuDeleteContract.Image = ImageResources.Delete;
            tsmiCreateLogin.Image = ImageResources.WebGlobe;
            columnProvider = Dependency.Resolve<IPersonColumnProvider>();
        }
        /// <summary>
        /// Copied into the person column's Format when InitializeGrid runs; changing it after Load
        /// does not reformat the column that already exists.
        /// </summary>
        [DefaultValue("C")]
        [Category("Spaltenformat")]
        public string PersonFormat { get; set; } = "C";

        /// <summary>
        /// Copied into the period column's Format once in InitializeGrid, so it must be set before
        /// the control loads.
        /// </summary>
        [Category("Spaltenformat")]
        [DefaultValue("PrittyPrint")]
        public string PeriodFormat { get; set; } = "PrittyPrint";

        /// <summary>
        /// Copied into the contract type column's Format once in InitializeGrid.
        /// </summary>
        [Category("Spaltenformat")]
        [DefaultValue("n")]
        public string ContractTypeFormat { get; set; } = "n";

        #region Grundsätzliche Einstellungen

        /// <summary>
        /// This and the other VisibleDefault properties are read only in InitializeGrid; if column
        /// settings are loaded afterwards, the saved layout can override them.
        /// </summary>
        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(false)]
        public bool InternalIdVisibleDefault { get; set; } = false;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(false)]
        public bool DepartmentVisibleDefault { get; set; } = false;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(false)]
        public bool CostCenterVisibleDefault { get; set; } = false;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(false)]
        public bool CostUnitVisibleDefault { get; set; } = false;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(false)]
        public bool BudgetVisibleDefault { get; set; } = false;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(false)]
        public bool FeesVisibleDefault { get; set; } = false;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(false)]
        public bool DocumentStatusVisibleDefault { get; set; } = false;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(false)]
        public bool InternalNoteVisibleDefault { get; set; } = false;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(false)]
        public bool NextStatusVisibleDefault { get; set; } = false;

        /// <summary>
        /// The initial visibility of the area (owner group) column.
        /// </summary>
        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(true)]
        public bool ModuleGroupVisibleDefault { get; set; } = true;

        /// <summary>
        /// Controls three columns at once: the working time text, the percentage and the hours.
        /// </summary>
        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(true)]
        public bool WorkingTimeVisibleDefault { get; set; } = true;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(true)]
        public bool IsCanceledVisibleDefault { get; set; } = true;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(true)]
        public bool ContractDescriptionVisibleDefault { get; set; } = true;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(true)]
        public bool ExternalContractNoVisibleDefault { get; set; } = true;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(true)]
        public bool InformationVisibleDefault { get; set; } = true;

        /// <summary>
        /// The attachment column shows only when this is true and the attachment service is
        /// configured.
        /// </summary>
        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(true)]
        public bool AttachmentVisibleDefault { get; set; } = true;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(true)]
        public bool OpenVisibleDefault { get; set; } = true;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(true)]
        public bool PeriodVisibleDefault { get; set; } = true;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(true)]
        public bool PersonVisibleDefault { get; set; } = true;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(true)]
        public bool ContractTypeVisibleDefault { get; set; } = true;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(true)]
        public bool ContractStatusVisibleDefault { get; set; } = true;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(false)]
        public bool IsExportedVisibleDefault { get; set; } = false;

        [Category("Spaltensichtbarkeit (Standard)")]
        [DefaultValue(false)]
        public bool IsPrimaryContractVisibleDefault { get; set; } = false;

        [Category("Spaltensichtbarkeit (Standard)")]
        
        [DefaultValue(false)]
        public bool AgencyVisibleDefault { get; set; } = false;

        /// <summary>
        /// Copied to the grid when columns are built, and read again each time the context menu
        /// opens to show or hide the delete item.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowDelete { get; set; } = true;

        /// <summary>
        /// When true, InitializeGrid ends by applying stored user settings, so saved visibility and
        /// order win over the VisibleDefault properties.
        /// </summary>
        [DefaultValue(true)]
        public bool LoadColumnSettingsAutomatically { get; set; } = true;
        [DefaultValue(false)]
        public bool ShowErrors { get; set; } = false;
        #endregion

        /// <summary>
        /// Combines the preload flags of every visible column with a bitwise OR. For example,
        /// visible columns that map to flags A and B give A | B. If no visible column maps to a
        /// flag, the result is PersonPreload.None.
        /// </summary>
        public PersonPreload GetPreLoadingByVisibleColumns()
        {
            var preLoad = PersonPreload.None;

            foreach (var column in this.dcgContracts.Columns)
            {
                if (this.dcgContracts.IsColumnVisible(column.ColumnName))
                {
                    preLoad |= this.columnProvider.GetPreLoadByFieldName(column.FieldName);
                }
            }
            return preLoad;
        }
        
        /// <summary>
        /// Must run after Vertraege is set and after the grid columns exist, because it uses column
        /// visibility to decide which child data to fetch.
        /// </summary>
        public void LoadData()
        {
            // Detaches the handler from the list bound before, so removals from that old list no
            // longer reach this control.
            if (bsContracts.DataSource is SortableBindingList<IContractInformation> old)
            {
                old.ListChanged -= this.ContractsOnListChanged;
            }

            // Clears both fee caches; the next cost or budget cell rebuilds them from the list
            // bound below.
            m_artisticContractCostsDictionaryByCast = null;
            m_artisticContractCostsDictionaryByCalc = null;

            // Production field data is fetched only if at least one contract field type column is
            // visible; the loop stops at the first visible one.
            bool loadProductionFields = false;
            foreach (var contractFieldType in ts_evt.DataCache.GetMasterDataList<ts_DataContractFieldType_C, ts_DataContractFieldType>())
            {
                if (this.dcgContracts.IsColumnVisible($"#ContractFieldType{contractFieldType.ContractFieldTypeId}"))
                {
                    loadProductionFields = true;
                    break;
                }
            }

            bool loadFees = m_feeColumNames.Any(n => this.dcgContracts.IsColumnVisible(n));
            // The document status and attachment columns both read contract confirmations, so
            // either one being visible triggers that load.
            bool loadConfirmations = this.dcgContracts.IsColumnVisible("#contractDocumentStatus#") || this.dcgContracts.IsColumnVisible("#ATTACHMENT#");

            

            // If none of these columns is visible, no child data is fetched; a column made visible
            // later shows whatever the contracts already hold until LoadData runs again.
            if (loadConfirmations || loadFees || loadProductionFields)
            {
                // Enumerable.Select throws ArgumentNullException when Vertraege is null, so it has
                // to be assigned first.
                List<ts_DataContract> validContracts = this.Vertraege.Select(n => n.ContractData).ToList();

                if (loadConfirmations)
                {
                    // Fetches confirmations for all listed contracts in one query, with their
                    // attachments, the LastOrDefault tracking filter and canceled contracts
                    // included.
                    ts_DataContractConfirmation_C confirmations = new ts_DataContractConfirmation_C(
                        ts_evt.aktConnection,
                        new PersContractConfirmationFilter()
                        {
                            Contracts = validContracts,
                            LoadContractAttachments = true,
                            Filter = PersContractConfirmationFilter.TrackingFilter.LastOrDefault,WithCanceledContracts = true,ValidityStatus = null});

                    // Splits the fetched confirmations by ContractId and hands each contract its
                    // own list through the setter lambda.
                    ts_DataClass_C<ts_DataContract>.SetChildData2(
                        validContracts,
                        confirmations,
                        n => n.ContractId,
                        (c, list) => c.ContractConfirmations = list);
                }

                if (loadFees)
                {
                    // Salary rules for all contracts in one query, handed to each contract through
                    // FillSalarys.
                    var salary = new ts_DataContractSalaryRules_C(ts_evt.aktConnection, validContracts);
                    ts_DataClass_C<ts_DataContract>.SetChildData2(validContracts, salary, n => n.ContractId,
                        (c, list) => c.FillSalarys(list));
                }

                if (loadProductionFields)
                {
                    // Contract field values for all contracts in one query, assigned per contract
                    // by ContractId.
                    var productionFields = new ts_DataContractField_C(ts_evt.aktConnection, validContracts);
                    ts_DataClass_C<ts_DataContract>.SetChildData2(validContracts, productionFields, n => n.ContractId,
                        (c, list) => c.ContractFields = list);
                }
            }
            // Wraps the caller's list in a sortable binding list that sorts and raises change
            // events for the grid.
            var source = new SortableBindingList<IContractInformation>(Vertraege);

            // Subscribes before binding, so an IsDeleted change on any row removes it from the
            // list.
            source.ListChanged += this.ContractsOnListChanged;
            // Points the grid at the binding source first and then swaps the binding source's
            // list, so the grid stays on the same source across reloads.
            this.dcgContracts.DataSource = bsContracts;
            this.bsContracts.DataSource = source;
        }

        /// <summary>
        /// Removes a row once its item reports IsDeleted as true. For example, if the item at index
        /// 3 changes IsDeleted to true, RemoveAt(3) drops it and the grid loses that row. The
        /// removal raises ItemDeleted, which this handler ignores, so it does not run again for it.
        /// </summary>
        private void ContractsOnListChanged(object sender, ListChangedEventArgs args)
        {
            if (args.ListChangedType == ListChangedType.ItemChanged && args.PropertyDescriptor?.Name == nameof(IContractInformation.IsDeleted))
            {
                var list = (SortableBindingList<IContractInformation>)sender;
                var changedObject = list[args.NewIndex];
                var isDeleted = (bool)args.PropertyDescriptor.GetValue(changedObject);
                if (isDeleted)
                {
                    list.RemoveAt(args.NewIndex);
                }
            }
        }

        /// <summary>
        /// Opens the contract behind the row; used by the open link, the row details event and the
        /// context menu.
        /// </summary>
        private void ShowDetails(IContractInformation ci)
        {
            this.m_lazyContractViewService.Value.ShowContract(ci.ContractData);
        }

        /// <summary>
        /// Opens the newest attachment of the contract's latest confirmation that has attachments.
        /// Every missing value or failed result ends the method without a message.
        /// </summary>
        private void ShowAttachment(IContractInformation ci)
        {
            var confirmation = ci.ContractData.LatestContractConfirmationWithAttachment;
            if (confirmation == null)
            {
                return;
            }

            var attachmentsResult = this.m_lazyAttachmentToolsService.Value.GetAttachments(confirmation);
            if (!attachmentsResult.Success)
            {
                return;
            }

            // Sorts by LastModified in descending order, so the newest file is taken; an empty
            // result gives null and nothing opens.
            var lastAttachment = attachmentsResult.ReturnValue.OrderByDescending(a => a.LastModified).FirstOrDefault();
            if (lastAttachment != null)
            {
                var attachmentResult = this.m_lazyAttachmentToolsService.Value.GetAttachmentData(lastAttachment, false);
                if (!attachmentResult.Success)
                {
                    return;
                }

                // Keeps the original file name and extension so the document opens with the
                // matching program.
                var filenameExtension = Path.GetExtension(lastAttachment.OriginalFileName);
                var filenameTitle = Path.GetFileNameWithoutExtension(lastAttachment.OriginalFileName);
                var fileName = ts_FileTools.GetFileName(filenameExtension, "Attachments", filenameTitle);
                
                // Disposes the data stream once it has been copied.
                using (attachmentResult.ReturnValue)
                {
                    // The file stream is closed before the document is shown, so the viewing
                    // program gets the whole file.
                    using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    {
                        attachmentResult.ReturnValue.CopyTo(fs);
                    }
                }
                
                Jalbeno.Framework.Forms.Tools.ShowDocument(fileName);
            }
        }

        /// <summary>
        /// Returns true only when the service reports a deletion. A null contract gives false, and
        /// an exception is shown to the user and also gives false.
        /// </summary>
        private bool DeleteContract([CanBeNull]ts_DataContract contract)
        {
            if (contract != null)
            {
                try
                {
                    return this.m_lazyContractService.Value.AskAndDeleteContract(contract);
                }
                catch (Exception ex)
                {
                    this.m_lazyMessageService.Value.ShowError(ex);
                    return false;
                }
            }

            return false;
        }

        private void mnuDeleteContract_Click(object sender, EventArgs e)
        {
            DeleteCurrent();
        }

        /// <summary>
        /// Does nothing when the current row is not a contract. The result of DeleteContract is not
        /// used here, so the row leaves the list only through the IsDeleted change handled in
        /// ContractsOnListChanged.
        /// </summary>
        public void DeleteCurrent()
        {
            if (!(this.dcgContracts.Current is IContractInformation current))
            {
                return;
            }
            DeleteContract(current.ContractData);
        }

        /// <summary>
        /// Acts on the grid's current row only, not on the whole multi-selection.
        /// </summary>
        public void ShowDetailsCurrent()
        {
            if (!(dcgContracts.Current is IContractInformation current))
            {
                return;
            }
            ShowDetails(current);
        }

        /// <summary>
        /// Collects every selected row and advances them together in one service call; with no
        /// selection, an empty list is passed.
        /// </summary>
        public void SetSelectedToNextStatus()
        {
            var contracts = dcgContracts.SelectedRows.OfType<IContractInformation>().Select(ci=>ci.ContractData).ToList();
            
            m_lazyContractViewService.Value.SetNextStatus(contracts);
        }

        private void mnuOpenContract_Click(object sender, EventArgs e)
        {
            ShowDetailsCurrent();
        }

        /// <summary>
        /// Shows or hides the whole header toolbar, which holds only the print button.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowPrint
        {
            get => this.tsHeader.Visible;
            set => this.tsHeader.Visible = value;
        }

        /// <summary>
        /// Prints the grid with print as the default output and with the captions taken from the
        /// resources.
        /// </summary>
        private void tsbtnPrintList_Click(object sender, EventArgs e)
        {
            var options = new GridPrintOptions
            {
                DefaultOutputFunction = OutputFunction.Print,
                DialogCaption = Properties.Resources.ctrlVertragsListe_PrintList_DialogCaption,
                DocumentCaption = Properties.Resources.ctrlVertragsListe_PrintList_DocumentHeader,
            };

            this.dcgContracts.Print(options);
        }

        /// <summary>
        /// The contracts to show; LoadData reads it and wraps it for binding, so changes to it show
        /// up only after LoadData runs again.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<IContractInformation> Vertraege { get; set; }
        /// <summary>
        /// Evaluated again on every enumeration; selected rows that are not IContractInformation
        /// are skipped.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<IContractInformation> SelectedContracts => this.dcgContracts.SelectedRows.OfType<IContractInformation>();

        #region Column Settings

        /// <summary>
        /// Key for the saved layout. When it is null, the key is built from the control's Name and
        /// "ColumnSettings", so two instances with the same Name share one saved layout.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SettingsInfo? ColumnSettingsInfo { get; set; }

        /// <summary>
        /// Reads the grid's current column layout and stores it as a user setting under the key
        /// from ColumnSettingsInfo or the fallback.
        /// </summary>
        public void SaveColumnSettings()
        {
            var columnSettings = this.dcgContracts.GetColumnSettings();
            var settingsInfo = ColumnSettingsInfo ?? new SettingsInfo(this.Name, "ColumnSettings");
            m_settingsService.Value.SetUserSetting(settingsInfo, columnSettings);
        }

        /// <summary>
        /// Uses the same key rule as SaveColumnSettings, so a layout saved there is found here; the
        /// result, which may be null, goes to ApplyColumnSettings.
        /// </summary>
        public void LoadColumnSettings()
        {
            var settingsInfo = ColumnSettingsInfo ?? new SettingsInfo(this.Name, "ColumnSettings");
            var columnSettings = m_settingsService.Value.GetUserSetting<List<FlexGridColumnSettings>>(settingsInfo);
            ApplyColumnSettings(columnSettings);
        }

        /// <summary>
        /// Passes the column choice to the grid by reference, so a caller can keep the columns
        /// picked in one print dialog and offer them again next time.
        /// </summary>
        public void Print(GridPrintOptions options, [CanBeNull]string dialogText, [CanBeNull]ref List<string> selectedColumns)
        {
            this.dcgContracts.Print(options, dialogText, ref selectedColumns);
        }

        public List<FlexGridColumnSettings> GetColumnSettings()
        {
            return this.dcgContracts.GetColumnSettings();
        }

        /// <summary>
        /// The null the annotation allows is passed on to the grid as it is.
        /// </summary>
        public void ApplyColumnSettings([CanBeNull]List<FlexGridColumnSettings> columnSettings)
        {
            this.dcgContracts.ApplyColumnSettings(columnSettings);
        }

        #endregion

        #region Datagrid Spaltenkonfiguration

        /// <summary>
        /// Called once from the Load handler. The order in which columns are added here is their
        /// initial order, and the fee and production field columns depend on master data present at
        /// that moment.
        /// </summary>
        private void InitializeGrid()
        {
            this.dcgContracts.HighLight = DataClassGridHighLightMode.Row;
            this.dcgContracts.MultiSelectMode = DataClassGridMultiSelectMode.RowOnly;
            this.dcgContracts.MultiSelect = true;
            this.dcgContracts.AllowAddNew = false;
            this.dcgContracts.AllowEditing = false;
            this.dcgContracts.AllowDelete = AllowDelete;
            this.dcgContracts.ExtendLastColumn = true;
            this.dcgContracts.ShowNavigator = true;

            // Shows the paperclip image (map id 0) where GetAttachmentImageMapId returns 0, and no
            // image where it returns null; clicking opens the newest attachment.
            this.dcgContracts.Columns.Add(new UnboundImageLinkGridColumn
            {
                Caption = string.Empty,
                FieldName = "#ATTACHMENT#",
                DataType = typeof(int),
                Width = 14,
                ImageMap = new Dictionary<int, Image> {{0, ImageResources.PaperClip_12x12} },
                ImageAlign = GridImageAlignment.Center,
                Visible = AttachmentVisibleDefault && m_lazyAttachmentToolsService.Value.IsConfigured(),
                GetImageMapId = GetAttachmentImageMapId,
                OnClick = obj => ShowAttachment((IContractInformation)obj)
            });

            // Link column whose click opens the contract details for its row.
            this.dcgContracts.Columns.Add(new LinkGridColumn("#OPEN#", string.Empty, typeof(string),50,
                obj => ShowDetails((IContractInformation)obj), Properties.Resources.ctrlVertragsListe_OpenDetailsLinkText) { Visible = OpenVisibleDefault});

            // Field name, column name and the PeriodFormat property together decide the period
            // cell.
            this.dcgContracts.Columns.Add(new GridColumn(nameof(IContractInformation.Period), Properties.Resources.ctrlVertragsListe_PeriodColumnCaption, typeof(Zeitraum), 150)
            {
                Format = PeriodFormat,
                ColumnName = nameof(IContractInformation.Period), 
                Visible = PeriodVisibleDefault
            });

             this.dcgContracts.Columns.Add(new GridColumn(nameof(IContractInformation.Person), Properties.Resources.ctrlVertragsListe_PersonColumnCaption, typeof(ts_DataPerson), 100)
            {
                Format = PersonFormat,
                ColumnName = nameof(IContractInformation.Person),
                Visible = PersonVisibleDefault
            });

            // Bound to OwnerGroup but given the ModulGruppe column name; its visibility comes from
            // ModuleGroupVisibleDefault.
            this.dcgContracts.Columns.Add(new GridColumn(nameof(IContractInformation.OwnerGroup), Properties.Resources.ctrlVertragsListe_AreaColumnCaption, typeof(ts_DataOwnerGroup), 60)
            {
                ColumnName = nameof(IContractInformation.ModulGruppe), 
                  Visible = ModuleGroupVisibleDefault
              });

             this.dcgContracts.Columns.Add(new GridColumn(nameof(IContractInformation.ContractType), Properties.Resources.ctrlVertragsListe_ContractTypeColumnCaption,
                 typeof(ts_DataContractType), 90){ColumnName = nameof(IContractInformation.ContractType),   Format = ContractTypeFormat,Visible = ContractTypeVisibleDefault});

            // Shows the text from the contract's working time information; with the next two
            // columns it follows WorkingTimeVisibleDefault.
            this.dcgContracts.Columns.Add(new GridColumn("#Workingtime#", Properties.Resources.ctrlVertragsListe_WorkingTime_Caption, typeof(string),
                GetWorkingTimeInformationString)
            {
                Width = 80,
                Visible = WorkingTimeVisibleDefault
            });

            // The getter already returns a text with two decimals, taken from the working time
            // period active now or from the contract type.
            this.dcgContracts.Columns.Add(new GridColumn("#WorkingPercent#", Properties.Resources.ctrlVertragsListe_WorkingPercent_Caption, typeof(string),
                GetWorkingTimePercent)
            {
                Width = 80,
                Format = "P",
                TextAlign = ContentAlignment.MiddleRight,
                Visible = WorkingTimeVisibleDefault
            });

            // The getter returns the hour sum as a text for today's working time period, or "--"
            // when none is found.
            this.dcgContracts.Columns.Add(new GridColumn("#WorkingHours#", Properties.Resources.ctrlVertragsListe_WorkingHours_Caption, typeof(string),
                GetWorkingTimeHours)
            {
                Width = 80,
                Format = "N2",
                TextAlign = ContentAlignment.MiddleRight,
                Visible = WorkingTimeVisibleDefault
            });

             this.dcgContracts.Columns.Add(new GridColumn(nameof(IContractInformation.ContractApprovalStatus), Properties.Resources.ctrlVertragsListe_ContractStateColumnCaption, typeof(ts_DataContractApprovalStatus),80)
             {
                 ColumnName = nameof(IContractInformation.ContractApprovalStatus),
                 Visible = ContractStatusVisibleDefault
             });

             this.dcgContracts.Columns.Add(new GridColumn(nameof(IContractInformation.IsCanceled), Properties.Resources.ctrlVertragsListe_IsCanceledColumnCaption, typeof(bool), 50){
                 ColumnName = nameof(IContractInformation.IsCanceled), Visible = IsCanceledVisibleDefault });

            this.dcgContracts.Columns.Add(new GridColumn(nameof(IContractInformation.IsExported), Properties.Resources.ctrlVertragsListe_IsExported_Caption, typeof(bool), 50)
            {
                ColumnName = nameof(IContractInformation.IsExported),
                Visible = IsExportedVisibleDefault
            });

            // Shows whether the contract is the primary contract.
            this.dcgContracts.Columns.Add(new GridColumn("IsPrimaryContract", Properties.Resources.ctrlVertragsListe_IsPrimaryContract_Caption, typeof(bool), 50)
            {
                ColumnName = nameof(IContractInformation.IsPrimaryContract),
                Visible = IsPrimaryContractVisibleDefault
            });

            this.dcgContracts.Columns.Add(new GridColumn(nameof(IContractInformation.ContractDescription), Properties.Resources.ctrlVertragsListe_ContractDescriptionColumnCaption, typeof(string), 50)
            {
                ColumnName = nameof(IContractInformation.ContractDescription),
                Visible = ContractDescriptionVisibleDefault
            });

            this.dcgContracts.Columns.Add(new GridColumn("ExternalContractNo", Properties.Resources.ctrlVertragsListe_ContractNoColumnCaption, typeof(string), 50)
            {
                ColumnName = "ExernalContractNo",
                Visible = ExternalContractNoVisibleDefault
            });


            // Internal contract id, hidden unless InternalIdVisibleDefault is set.
            this.dcgContracts.Columns.Add(new GridColumn("ContractId",
                Properties.Resources.ctrlVertragsListe_ColumnInternalContractId, typeof(int), 50)
            {
                ColumnName = "ContractId",
                Visible = InternalIdVisibleDefault
            });

            // Wide column filled by the contract information's own additional text.
            this.dcgContracts.Columns.Add(new GridColumn("#INFORMATIONEN#",
                Properties.Resources.ctrlVertragsListe_InformationColumnCaption, typeof(string),
                GetContractInformation)
            {
                Width = 300,
                Visible = InformationVisibleDefault
            });

            // Starts the fee column list with three fixed names; one name per fee account is added
            // in the loop below, and LoadData loads salary rules when any listed column is
            // visible.
            m_feeColumNames = new List<string>()
            {
                "#Budget#",
                "#Costs#",
                "#fees#"
            };

            // Budget per overlapping budget period, computed by GetContractBudget; shown only for
            // budget-relevant contracts.
            this.dcgContracts.Columns.Add(new GridColumn("#Budget#",
                Properties.Resources.ctrlVertragsListe_BudgetColumnCaption, typeof(string),
                this.GetContractBudget)
            {
                Visible = BudgetVisibleDefault,
                Width = 120
            });

            // Contract costs with rehearsals counted per calculation item; the next column uses
            // slots (by cast) instead.
            this.dcgContracts.Columns.Add(new GridColumn("#CostsByCalculation#",
                Properties.Resources.ctrlVertragsListe_CostsColumnCaption, typeof(double),
                o => this.GetContractCosts(o, RehearsalCalculation.Item))
            {
                Visible = BudgetVisibleDefault,
                Width = 120,
                Format = "N2"
            });

            // Costs in Slot mode; artistic contracts here read the by-cast fee cache.
            this.dcgContracts.Columns.Add(new GridColumn("#Costs#",
                Properties.Resources.ctrlVertragsListe_CostsColumnCaption_ByCast, typeof(double),
                o => this.GetContractCosts(o, RehearsalCalculation.Slot))
            {
                Visible = BudgetVisibleDefault,
                Width = 120,
                Format = "N2"
            });

            // The four tax columns combine the two rehearsal modes with the two tax types, and
            // each is derived from the matching cost column through GetContractCostTaxes.
            this.dcgContracts.Columns.Add(new GridColumn("#CostsForeignTaxByCalculation#",
                "Ausländersteuer (Probenkalkulation)", typeof(double),
                o => this.GetContractCostTaxes(o, RehearsalCalculation.Item, ts_DataTaxes.TaxType.AusländerSteuer))
            {
                Visible = BudgetVisibleDefault,
                Width = 120,
                Format = "N2"
            });

            this.dcgContracts.Columns.Add(new GridColumn("#CostsSoliByCalculation",
                "Soli (Probenkalkulation)", typeof(double),
                o => this.GetContractCostTaxes(o, RehearsalCalculation.Item, ts_DataTaxes.TaxType.SolidaritätsSteuer))
            {
                Visible = BudgetVisibleDefault,
                Width = 120,
                Format = "N2"
            });

            this.dcgContracts.Columns.Add(new GridColumn("#CostsForeignTaxByCast#",
                "Ausländersteuer (Proben nach Besetzung)", typeof(double),
                o => this.GetContractCostTaxes(o, RehearsalCalculation.Slot, ts_DataTaxes.TaxType.AusländerSteuer))
            {
                Visible = BudgetVisibleDefault,
                Width = 120,
                Format = "N2"
            });

            this.dcgContracts.Columns.Add(new GridColumn("#CostsSoliByCast#",
                "Soli (Proben nach Besetzung)", typeof(double),
                o => this.GetContractCostTaxes(o, RehearsalCalculation.Slot, ts_DataTaxes.TaxType.SolidaritätsSteuer))
            {
                Visible = BudgetVisibleDefault,
                Width = 120,
                Format = "N2"
            });

            // One fee column per time account whose formula is Fee, so the number of columns
            // follows the master data loaded at Load time.
            var feeAccounts = ts_evt.DataCache.GetMasterDataList<ts_DataTimeAccount_C, ts_DataTimeAccount>().Where(n => (TimeAccountFormula)n.Formula == TimeAccountFormula.Fee);
            foreach (ts_DataTimeAccount account in feeAccounts)
            {
                // Builds the column name from the account id; for example, account id 7 gives
                // "#fee7#".
                string feeColumName = $"#fee{account.TimeAccountId}#";
                // The account variable is a foreach variable, so each lambda captures its own
                // account (C# 5 and later).
                this.dcgContracts.Columns.Add(new GridColumn(feeColumName,
                    Properties.Resources.ctrlVertragsListe_InitializeGrid_FeeAccount_Caption + account.Name,
                    typeof(string),
                    n => this.GetFees(n, account))
                {
                    Width = 120,
                    Visible = FeesVisibleDefault,
                    FontStyleAndColor = n => FontStyleAndColor(n, account)
                });

                // Adds the account's column name so that making it visible causes LoadData to
                // fetch salary rules.
                this.m_feeColumNames.Add(feeColumName);
            }

            // Shows tracking status names of active contract confirmations, falling back to order
            // confirmations.
            this.dcgContracts.Columns.Add(new GridColumn("#contractDocumentStatus#",
                Properties.Resources.ctrlVertragsListe_ContractDocumentSatausColumnCaption, typeof(string),
                this.GetContractDocumentSataus)
            {
                Visible = DocumentStatusVisibleDefault,
                Width = 120
            });

             // Agency name from the contract detail, or an empty text.
             this.dcgContracts.Columns.Add(new GridColumn("#Agency#",
                Properties.Resources.ctrlVertragsListe_ColumnAgency_Caption, typeof(string),
                GetAgency){Visible = AgencyVisibleDefault});
             
            // Department of the contract's department assignment valid today.
            this.dcgContracts.Columns.Add(new GridColumn("#Department#",
                Properties.Resources.ctrlVertragsListe_ColumnDepartment_Caption, typeof(string),
                GetDepartment){Width = 120, ColumnName = "Department", Visible = DepartmentVisibleDefault});

            // Always starts hidden, because there is no VisibleDefault property for it; only saved
            // settings or the user can show it.
            this.dcgContracts.Columns.Add(new GridColumn("#MeasureGroups#",
                Properties.Resources.ctrlVertragsListe_ColumnMeasureGroups_Caption, typeof(string),
                GetMeasureGroups) { Width = 120, ColumnName = "MeasureGroups",Visible = false});

            // Cost center valid today; the style callback greys out rows whose contract has no
            // cost center set.
            this.dcgContracts.Columns.Add(new GridColumn("#CostCenter#",
                Properties.Resources.ctrlVertragsListe_ColumnCostCenter_Caption, typeof(string),
                this.GetCostCenter)
            {
                Width = 120,
                ColumnName = "CostCenter",
                Visible = CostCenterVisibleDefault,FontStyleAndColor=CostCenterFontStyleAndColor
            });

            // Effective cost units of the contract, joined with commas.
            this.dcgContracts.Columns.Add(new GridColumn("#CostUnit#",
                Properties.Resources.ctrlVertragsListe_ColumnCostUnit_Caption, typeof(string),
                this.GetCostUnit)
            {
                Width = 120,
                ColumnName = "CostUnit",
                Visible = CostUnitVisibleDefault
            });

            // Link column that advances only the clicked row's contract to its next status.
            this.dcgContracts.Columns.Add(new LinkGridColumn("SetNextStatus",
                Properties.Resources.ctrlVertragsListe_ColumnNextStatus_Caption, typeof(string), 80, SetNextStatus,
                Properties.Resources.ctrlVertragsListe_ColumnNextStatus_LinkText)
            {Visible = NextStatusVisibleDefault});

            // LoadData checks visibility using this same prefix followed by the field type id, so
            // the adapter's column names have to follow that pattern for production fields to be
            // loaded.
            var productionFields = new FieldColumnAdapter("#ContractFieldType");
            var productionFieldsColumns = productionFields.AddColumns(ts_evt.DataCache.GetMasterDataList<ts_DataContractFieldType_C, ts_DataContractFieldType>(), GetProductionFieldData);
            this.dcgContracts.Columns.AddRange(productionFieldsColumns);

            // Adds the provider's person detail columns; each reads the row's Person through
            // GetPerson.
            var personFieldsColumns = columnProvider.GetColumns(GetPerson,PersonColumnType.String, nameof(IContractInformation.Person), "P");
            this.dcgContracts.Columns.AddRange(personFieldsColumns);

            // Row detail requests on the grid open the contract, the same as the open link.
            this.dcgContracts.DataRowDetailsRequested += this.ContractsOnDataRowDetailsRequested;
            this.dcgContracts.DataContextMenu = this.mnuContractActions;

            // Runs last so that saved settings override the visibility defaults set above.
            if (this.LoadColumnSettingsAutomatically)
            {
                LoadColumnSettings();
            }
        }

        /// <summary>
        /// Returns null for rows that are not contract information, so person columns show no value
        /// there.
        /// </summary>
        private ts_DataPerson GetPerson(object arg)
        {
            if (arg is IContractInformation ci)
            {
                return ci.Person;
            }

            return null;
        }

        /// <summary>
        /// Grey text where the contract has no cost center of its own; otherwise returns null and
        /// no custom style is applied.
        /// </summary>
        private FontStyleAndColor? CostCenterFontStyleAndColor(object arg)
        {
            var contract = ((IContractInformation)arg).ContractData;
            if (contract.CostCenter == null)
            {
                return new FontStyleAndColor {Colors = new BackAndForeColor(Color.Empty, Color.Gray)};
            }

            return null;
        }

        /// <summary>
        /// Returns the value of the contract's first field of the column's field type. A Bool field
        /// type with no field shows false rather than an empty cell; any other type without a field
        /// shows null.
        /// </summary>
        private static object GetProductionFieldData(object data, object colData)
        {
            var contract = ((IContractInformation)data).ContractData;
            var type = (ts_DataContractFieldType)colData;

            // Reads ContractFields as LoadData filled them when a production field column was
            // visible.
            var field = contract.ContractFields.FirstOrDefault(n => n.ContractFieldTypeId == type.ContractFieldTypeId);

            if (field != null)
            {
                return field.DataValue;
            }

            if (type.DataType == FieldDataType.Bool)
            {
                return false;
            }

            return null;
        }

        /// <summary>
        /// The event data is cast straight to IContractInformation, so every row in this grid is
        /// expected to hold one.
        /// </summary>
        private void ContractsOnDataRowDetailsRequested(object sender, GridRowDetailsRequestedEventArgs e)
        {
            var contractInformation = (IContractInformation) e.Data;
            ShowDetails(contractInformation);
        }

        /// <summary>
        /// Joins the contract's effective cost units with commas, each formatted with "nd"; a null
        /// row gives null.
        /// </summary>
        private object GetCostUnit([CanBeNull]object arg)
        {
            var information = (IContractInformation) arg;
            var contract = information?.ContractData;
            if (contract == null)
            {
                return null;
            }

            var costUnitsString = contract.ContractData.GetEffectivCostUnit().JoinToString(",",true, n=>n.ToString("nd"));
            return costUnitsString;
        }

        private object GetEmail([CanBeNull]object arg)
        {
            var information = (IContractInformation)arg;
            if (information == null)
            {
                return null;
            }
            var com = information.Person.ComEntries.FirstOrDefault(n => n.CommunicationEntryType.Medium == ts_DataCommunicationType.KomTyp.eMail);
            return com?.DataValue;
        }

        /// <summary>
        /// Uses the cost center valid today. Its number is followed by the description in brackets,
        /// and a missing cost center gives null.
        /// </summary>
        private object GetCostCenter([CanBeNull] object arg)
        {
            var information = (IContractInformation)arg;
            var contract = information?.ContractData;
            if (contract == null)
            {
                return null;
            }

            var costCenter = contract.GetEffectiveCostCenter(Date.Today);
            if (costCenter != null)
            {
                return costCenter.Number.AddWithBrackets(costCenter.Description);
            }

            return null;
        }

        /// <summary>
        /// Link callback for a single row; a null row or contract does nothing.
        /// </summary>
        private void SetNextStatus([CanBeNull] object arg)
        {
            var information = (IContractInformation)arg;
            var contract = information?.ContractData;
            if (contract != null)
            {
                m_lazyContractViewService.Value.SetNextStatus(contract);
            }
        }

        /// <summary>
        /// Department of the assignment valid today; null when there is no row, contract or
        /// assignment.
        /// </summary>
        [CanBeNull]
        private static object GetDepartment([CanBeNull]object arg)
        {
            var information = (IContractInformation)arg;
            var contract = information?.ContractData;
            if (contract != null)
            {
                var depTo = contract.GetContractDepartment(Date.Today);
                var department = depTo?.WorkArea.BezeichnungAbteilungArbeitsbereich;
                return department;
            }

            return null;
        }

        /// <summary>
        /// Lists measure group names, skipping entries flagged as deleted. For example, groups A, B
        /// (deleted) and C give "A, C".
        /// </summary>
        [CanBeNull]
        private static object GetMeasureGroups([CanBeNull] object arg)
        {
            var information = (IContractInformation)arg;
            var contract = information?.ContractData;
            if (contract != null)
            {
                return contract.ContractMeasureGroups.Where(n=>!n.DeleteFlag).JoinToString(", ", n => n.MeasureGroup.Name);
            }

            return null;
        }

        /// <summary>
        /// Any missing part of the chain from row to agency gives an empty text rather than null.
        /// </summary>
        private object GetAgency([CanBeNull]object arg)
        {
            var information = (IContractInformation)arg;
            return information?.ContractData.ContractDetail?.Agentur?.KeyName ?? string.Empty;
        }

        /// <summary>
        /// Joins with "/" the salary information of every engagement rule booked on this account,
        /// for example "a/b" for two rules. When engagements give nothing, it falls back to the
        /// rules on the contract itself.
        /// </summary>
        private object GetFees([CanBeNull] object arg, ts_DataTimeAccount account)
        {
            var contractInformation = (IContractInformation)arg;
            if (contractInformation != null)
            {
                string rt = contractInformation.ContractData.ContractEngagements
                    .SelectMany(b => b.ContractSalaryRules).Where(n => n.Account == account).Select(n => n.SalaryInformation)
                    .JoinToString("/", true, n => n);

                if (rt == string.Empty)
                {
                    // den direkt zugeordneten Anteil anzeigen.
                    rt = contractInformation.ContractData.ContractSalaryRules.Where(n => n.Account == account).Select(n=>n.SalaryInformation).JoinToString("/", true, (string n) => n);
                }

                return rt;
            }

            return string.Empty;
        }

        /// <summary>
        /// Italic text when any engagement salary rule of the contract is calculatory; otherwise
        /// returns null.
        /// </summary>
        private FontStyleAndColor? FontStyleAndColor(object o, ts_DataTimeAccount account)
        {
            var contractInformation = (IContractInformation)o;
            if (contractInformation != null)
            {
                var sr = contractInformation.ContractData.ContractEngagements.SelectMany(n => n.ContractSalaryRules).Any(n => n.IsCalculatory);
                if (sr)
                {
                    return new FontStyleAndColor {FontStyle = FontStyle.Italic};
                }
            }

            return null;
        }

        [CanBeNull]
        private ts_DataContractSalaryRules GetFirstData(object data, ts_DataTimeAccount account)
        {
            if (data == null)
            {
                return null;
            }
            return ((ts_DataContractEngagement)data).ContractSalaryRules.FirstOrDefault(n => n.Account == account);
        }

        private object GetFees([CanBeNull]object arg)
        {
            var contractInformation = (IContractInformation) arg;
            if (contractInformation != null)
            {
                string rt = contractInformation.ContractData.ContractEngagements
                    .SelectMany(b => b.ContractSalaryRules)
                    .Where(n => n.CostType.EqualsAny(new[] { MaturityCostType.Fee, MaturityCostType.DirectFee }) || contractInformation.ContractData.ContractType.ContractTypesCategory == ts_DataContractType.ts_ContractTypesCategory.Musician && n.CostType == MaturityCostType.ArtisticFee) // alle Gagen nach Vertrag suchen.Auch die Freiberuflichen-Gagen
                    .Select(n => n.SalaryInformation)
                    .JoinToString("/", true, n => n);

                if (rt == string.Empty)
                {
                     // den direkt zugeordneten Anteil anzeigen.
                    rt = contractInformation.ContractData.ContractSalaryRules
                        .Where(n => n.CostType.EqualsAny(new[] { MaturityCostType.Fee, MaturityCostType.DirectFee }))
                        .Select(n => n.SalaryInformation)
                        .JoinToString("/", true, n => n);
                }

                return rt;
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins with "/" the last tracking status of each active confirmation of document type
        /// Vertrag. When there is none, it uses active order confirmations instead and puts the
        /// Auftragsbestätigung type text and ": " before them, for example "X: S" where X is the
        /// type text and S the status name.
        /// </summary>
        private object GetContractDocumentSataus([CanBeNull]object arg)
        {
            var contractInformation = (IContractInformation) arg;
            if (contractInformation != null)
            {
                // Confirmations without a last tracking entry are dropped before joining, so they
                // add no empty parts.
                string rt = contractInformation.ContractData.ContractConfirmations
                    .Where(
                        n => n.DocumentType == ts_DataContractConfirmation.ts_DocumentType.Vertrag
                             &&
                             n.ValidityStatus == ts_DataContractConfirmation.ts_ValidityStatus.Active)
                    .Select(b => b.LastTrackingItem)
                    .Where(n => n != null)
                    .JoinToString("/", true, n => n.ContractTrackingStatus.Name);

                if (rt == string.Empty)
                {
                    rt = contractInformation.ContractData.ContractConfirmations.Where(
                            n =>
                                n.DocumentType == ts_DataContractConfirmation.ts_DocumentType.Auftragsbestätigung
                                &&
                                n.ValidityStatus == ts_DataContractConfirmation.ts_ValidityStatus.Active)
                        .Select(b => b.LastTrackingItem)
                        .Where(n => n != null)
                        .JoinToString("/", true, n => n.ContractTrackingStatus.Name);
                    if (rt != string.Empty)
                    {
                        rt = ts_DataContractConfirmation.ts_DocumentType.Auftragsbestätigung.ConvertToString().Add(rt, ": ");
                    }
                }
                return rt;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gives, per budget period overlapping the contract period, the period name, ": " and an
        /// amount, joined with " / ". For example, periods P1 and P2 with sums 1000 and 500.5 show
        /// "P1: 1,000.00 / P2: 500.50" in an English culture.
        /// </summary>
        private object GetContractBudget([CanBeNull]object arg)
        {
            var contractInformation = (IContractInformation) arg;
            if (contractInformation == null || !contractInformation.ContractData.IsBudgetRelevant)
            {
                return string.Empty;
            }

            // No overlapping budget period means an empty cell, even for a budget-relevant
            // contract.
            var overlappingBudgetPeriods = ts_DataBudgetPeriod_C.GetOverlappingBudgetPeriods(contractInformation.Period);
            if (overlappingBudgetPeriods.Count == 0)
            {
                return string.Empty;
            }

            // Contracts with a budget formula or from the salary module are computed period by
            // period with ContractCosts.CalculateContract.
            if (CalculateByPerso(contractInformation))
            {
                return overlappingBudgetPeriods.JoinToString(" / ", p => p.Name.Add(ContractCosts.CalculateContract(contractInformation.ContractData, p.Period, null, true, default(RehearsalCalculation)).ToString("N2"), ": "));
            }

            // Other contracts use the cached Item-mode fee items and add fee plus social costs for
            // the items dated inside each period.
            var fee = this.GetArtisticCosts(contractInformation.ContractData, RehearsalCalculation.Item);

            return overlappingBudgetPeriods.JoinToString(" / ", p => p.Name.Add(fee.Where(n => p.Period.ContainsDate(n.Date)).Sum(n => n.Fee + n.SocialCosts).ToString("N2"), ": "));
        }

        /// <summary>
        /// Returns 0 when the start or end date is missing. Perso-calculated contracts go through
        /// ContractCosts over ts_DateTime.BaseDatePeriod. All others sum the Fee of their cached
        /// fee items for the given mode, without social costs, unlike the budget column.
        /// </summary>
        private double GetContractCosts([CanBeNull]object arg, RehearsalCalculation rc)
        {
            var contractInformation = (IContractInformation) arg;
            if (contractInformation.StartDate == null || contractInformation.EndDate == null)
            {
                return 0;
            }

            if (CalculateByPerso(contractInformation))
            {
                return ContractCosts.CalculateContract(contractInformation.ContractData, ts_DateTime.BaseDatePeriod, null, false, rc);
            }

            var fee = this.GetArtisticCosts(contractInformation.ContractData, rc);

            return fee.Sum(n => n.Fee);
        }

        /// <summary>
        /// Computes tax on the contract costs for one tax type and rehearsal mode. It is 0 unless
        /// both dates exist, the contract's tax type includes this type and the rate at the start
        /// date is not 0.
        /// </summary>
        private double GetContractCostTaxes([CanBeNull]object arg, RehearsalCalculation rc, ts_DataTaxes.TaxType taxType)
        {
            var contractInformation = (IContractInformation) arg;
            if (contractInformation.StartDate == null || contractInformation.EndDate == null)
            {
                return 0;
            }

            if (contractInformation.ContractData.SalesTaxType == null)
            {
                return 0;
            }

            if (!contractInformation.ContractData.SalesTaxType.Value.IsFlaggedWith(taxType))
            {
                return 0;
            }

            // The rate is taken for the contract's start date only, even for contracts that run
            // across a rate change.
            var taxPercent = this.m_taxService.Value.GetTaxValue(taxType, contractInformation.StartDate.Value);
            if (taxPercent == 0)
            {
                return 0;
            }

            var contractCosts = this.GetContractCosts(arg, rc);
            // Rounds to cents with midpoints away from zero. For example, costs 2.5 at 5 percent
            // give 0.125, which becomes 0.13; banker's rounding would give 0.12.
            var value = Math.Round(contractCosts * taxPercent / 100, 2, MidpointRounding.AwayFromZero);
            return value;
        }

        /// <summary>
        /// Chooses the perso calculation when the contract type has a budget value formula or
        /// belongs to the salary module; otherwise artistic fee items are used.
        /// </summary>
        private static bool CalculateByPerso(IContractInformation contractInformation)
        {
            return !string.IsNullOrEmpty(contractInformation.ContractData.ContractType.BudgetValueFormula) || contractInformation.ContractData.ContractType.Module == ts_Module.ts_Salary;
        }

        /// <summary>
        /// Builds the cache for the requested mode on first use and then looks the contract up.
        /// Item mode has its own cache, and every other mode shares the by-cast cache. A contract
        /// the cache does not hold gets a new empty list.
        /// </summary>
        public List<IFeeItem> GetArtisticCosts(ts_DataContract contract, RehearsalCalculation calculationRehearsalItems)
        {
            if (calculationRehearsalItems == RehearsalCalculation.Item)
            {
                if (this.m_artisticContractCostsDictionaryByCalc == null)
                {
                    this.m_artisticContractCostsDictionaryByCalc = PreLoadArtisticCosts(calculationRehearsalItems);
                }

                if (this.m_artisticContractCostsDictionaryByCalc.TryGetValue(contract, out var val))
                {
                    return val;
                }
            }
            else
            {
                if (this.m_artisticContractCostsDictionaryByCast == null)
                {
                    this.m_artisticContractCostsDictionaryByCast = PreLoadArtisticCosts(calculationRehearsalItems);
                }

                if (this.m_artisticContractCostsDictionaryByCast.TryGetValue(contract, out var val))
                {
                    return val;
                }
            }
            
            return new List<IFeeItem>(0);
        }
        
        /// <summary>
        /// Computes fee items for all suitable bound contracts in one CastFeeManager run and groups
        /// them by contract. If nothing fits, an empty dictionary is returned and cached, so it is
        /// not retried until LoadData resets the cache.
        /// </summary>
        private Dictionary<ts_DataContract, List<IFeeItem>> PreLoadArtisticCosts(RehearsalCalculation calculationRehearsalItems)
        {
            using (new WaitCursor())
            {
                // Reads the list bound by LoadData, not Vertraege, so rows already removed through
                // IsDeleted are not included.
                if (this.bsContracts.DataSource is SortableBindingList<IContractInformation> list)
                {
                    // Only contracts with a known contract type category and both a start and an
                    // end date are calculated.
                    var contracts = list.Where(n => n.ContractType.ContractTypesCategory != ts_DataContractType.ts_ContractTypesCategory.Unknown && n.StartDate.HasValue && n.EndDate.HasValue)
                        .Select(n => n.ContractData).ToList();
                    
                    if (contracts.Count > 0)
                    {
                        // The range runs from the earliest start to the latest end. For example,
                        // contracts on days 10 to 40 and 30 to 60 give one range from day 10 to
                        // day 60.
                        var min = contracts.Min(n => n.StartDate.Value);
                        var max = contracts.Max(n => n.EndDate.Value);

                        // Guards the Zeitraum constructor when the earliest start lies after the
                        // latest end.
                        if (max >= min)
                        {
                            Zeitraum range = new Zeitraum(min, max);
                            

                            // Asks for fees of every cost type (no filter), calculation items
                            // included, in the requested rehearsal mode.
                            var plugin = new CastFeeManager(range, contracts.Select(n => n.ContractData).ToList()) {MaturityCostTypeFilter = null,AddCalculationItems = true,RehearsalCalculationMode = calculationRehearsalItems};
                            var fees = plugin.GetAllFees();
                            Dictionary<ts_DataContract, List<IFeeItem>> rt = fees.GroupBy(n=>n.Contract)
                                    .ToDictionary(n=>n.Key, n=>n.ToList());

                            return rt;
                        }
                    }
                }
            }

            return new Dictionary<ts_DataContract, List<IFeeItem>>(0);
        }

        /// <summary>
        /// Delegates to the row's own additional information text; a null row gives null.
        /// </summary>
        private object GetContractInformation([CanBeNull]object arg)
        {
            var information = (IContractInformation) arg;
            return information?.GetAdditionalContractInformation();
        }

        /// <summary>
        /// Text built by the contract from its working time data; a null row gives an empty text.
        /// </summary>
        private object GetWorkingTimeInformationString([CanBeNull]object arg)
        {
            var contractInformation = (IContractInformation) arg;
            if (contractInformation != null)
            {
                return contractInformation.ContractData.GetWorkingTimeInformations();
            }

            return string.Empty;
        }

        /// <summary>
        /// Prefers the working time period that contains the current moment and sums its day
        /// values. Otherwise it uses the contract type's daily working time for now. With neither,
        /// or for a null row, it shows "--".
        /// </summary>
        private object GetWorkingTimeHours([CanBeNull]object arg)
        {
            var contractInformation = (IContractInformation) arg;
            if (contractInformation != null)
            {
                var period = contractInformation.ContractData.ContractWorkingTimePeriods.FirstOrDefault(n => n.DatePeriod.ContainsDate(DateTime.Now));
                if (period != null)
                {
                    return period.DayDictionaryOfWorkingTime.Sum(n => n.Value).ToHourString();
                }

                var workingTime = contractInformation.ContractData.ContractType.GetDailyWorkingtime(DateTime.Now);
                if (workingTime != null)
                {
                    return workingTime.Sum(n => n.Value).ToHourString();
                }
            }

            return "--";
        }

        /// <summary>
        /// Uses the percentage of the working time period that contains now, or else the contract
        /// type's percentage, formatted with two decimals; a null row shows "--".
        /// </summary>
        private object GetWorkingTimePercent([CanBeNull]object arg)
        {
            var contractInformation = (IContractInformation) arg;
            if (contractInformation != null)
            {
                var period = contractInformation.ContractData.ContractWorkingTimePeriods.FirstOrDefault(n => n.DatePeriod.ContainsDate(DateTime.Now));
                if (period != null)
                {
                    return period.WorkPercent.ToString("N2");
                }

                return contractInformation.ContractData.ContractType.WorkPercent.ToString("N2");
            }

            return "--";
        }

        /// <summary>
        /// Returns image id 0 when the attachment service is configured and any active confirmation
        /// has at least one attachment; otherwise null.
        /// </summary>
        private int? GetAttachmentImageMapId([CanBeNull]object arg)
        {
            var contractInformation = (IContractInformation) arg;
            if (contractInformation != null && m_lazyAttachmentToolsService.Value.IsConfigured())
            {
                bool hasAttachment = contractInformation.ContractData.ContractConfirmations.Any(c => c.ValidityStatus == ts_DataContractConfirmation.ts_ValidityStatus.Active && c.AttachmentCount > 0);
                if (hasAttachment)
                {
                    return 0;
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        /// In the designer the grid is not built, so no services or master data are touched at
        /// design time.
        /// </summary>
        private void ctrlVertragsListe_Load(object sender, EventArgs e)
        {
            if (DesignUtilities.InDesignMode)
            {
                return;
            }

            InitializeGrid();

            this.tsbtnPrintList.Image = ImageResources.GenericPrint;
        }

        /// <summary>
        /// Recomputed every time the menu opens. Enumerable.All returns true for an empty
        /// selection, so with nothing selected the measure group item stays enabled.
        /// </summary>
        private void mnuContractActions_Opening(object sender, CancelEventArgs e)
        {
            this.mnuDeleteContract.Available = AllowDelete;
            var selectedContracts = this.SelectedContracts.Select(n => n.ContractData).ToList();
            var canWrite = selectedContracts.All(n => ts_evt.Security.User.CanWriteContractMeasureParticipations(n));
            this.tmsiAddMeasureGroup.Enabled = canWrite;

            // The login item shows only when the password service resolves and reports that it is
            // configured and that the user has permission.
            var service = Dependency.Resolve<IUserPasswordService>();
            this.tsmiCreateLogin.Available = service != null && service.IsConfiguredAndHasPermission;
        }

        /// <summary>
        /// Edits measure groups of all selected contracts in one dialog. OK saves each contract and
        /// any other result rejects their changes; either way the grid is refreshed afterwards.
        /// </summary>
        private void tsmiAddMeasureGroup_Click(object sender, EventArgs e)
        {
            var selectedContracts = this.SelectedContracts.Select(n => n.ContractData).ToList();
            if (selectedContracts.Count > 0)
            {
                DialogResult dialogResult;
                using (var dlg = new AddDeleteMeasureGroups(selectedContracts))
                {
                    // Refreshes the grid on each property change in the dialog, so the measure group
                    // column updates while it is still open.
                    dlg.PropertyChanged += this.DialogOnPropertyChanged;
                    dialogResult = dlg.ShowDialog(this);
                }
                if (dialogResult == DialogResult.OK)
                {
                    selectedContracts.ForEach(n=>n.Save());
                }
                else
                {
                    selectedContracts.ForEach(n => n.RejectChanges());
                }

                this.dcgContracts.RefreshAll();
            }
        }

        /// <summary>
        /// Shared refresh handler for dialog property changes.
        /// </summary>
        private void DialogOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.dcgContracts.RefreshAll();
        }

        /// <summary>
        /// Offers login creation for the distinct persons of the selected rows.
        /// </summary>
        private void tsmiCreateLogin_Click(object sender, EventArgs e)
        {
            var users = ts_evt.DataCache.GetMasterDataList<ts_DataUser_C, ts_DataUser>();

            // Existing user names and the persons already linked to a user are collected into hash
            // sets, so each AddUser entry can check both cheaply.
            var loginNames = users.Select(n => n.UserName).ToHashSet();
            var contacts = users.Where(n => n.PersObject != null).Select(n => n.PersObject).ToHashSet();
            // Distinct removes persons who appear on several selected contracts, so each gets one
            // entry; each entry is flagged by whether the person is already linked to a user.
            var infos = this.dcgContracts.SelectedRows.Cast<IContractInformation>()
                .Select(n => n.Person).Distinct().Select(n=> new AddUser(n,contacts.Contains(n),loginNames)).ToList();

            // The dialog opens only when at least one person was found.
            if (infos.Count > 0)
            {
                var dlg = Dependency.Resolve<AddUsersDialog>();
                dlg.Users = infos;
                dlg.ShowDialog();
            }
        }
    }
}
