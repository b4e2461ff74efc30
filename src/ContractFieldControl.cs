/*
 * Shows and edits the custom fields of one contract on a dynamic field control, limited to the
 * field types of the contract's type that belong to the page in ShowOnPage. Setting Contract
 * builds the layout and fills in the stored values. Save writes the control's values back to the
 * contract's ContractFields, and RejectChanges reloads them from the contract.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;

// ReSharper disable once CheckNamespace
namespace Jalbeno.Contract.Forms
{
    public partial class ContractFieldControl : UserControl, IContractControl
    {
        private ts_DataContract m_contract;

        public ContractFieldControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Contract must have been set before an editable control is saved, because m_contract is
        /// used without a check.
        /// </summary>
        public void Save()
        {
            if (fieldControl1.IsEditable == false)
                return;

            foreach (var fd in fieldControl1.Data)
            {
                var cfd = m_contract.ContractFields.FirstOrDefault(n => n.ContractFieldType == (ts_DataContractFieldType)fd.Field);
                // A field cleared in the control removes its stored record: the record is deleted
                // and taken out of the collection.
                if (fd.IsEmpty)
                {
                    if (cfd != null)
                    {
                        cfd.Delete();
                        m_contract.ContractFields.Remove(cfd);
                    }
                    continue;
                }

                // A filled field with no stored record gets a new one from the data cache, linked
                // to the contract and its field type, before the value is written and saved.
                if (cfd == null)
                {
                    cfd = ts_evt.DataCache.GetDataNew<ts_DataContractField_C, ts_DataContractField>();
                    cfd.Contract = m_contract;
                    cfd.ContractFieldType = (ts_DataContractFieldType)fd.Field;
                    m_contract.ContractFields.Add(cfd);
                }
                cfd.DataValue = fd.Data;
                cfd.Save();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TextToControlDistance
        {
            get { return fieldControl1.TextToControlDistance; }
            set { fieldControl1.TextToControlDistance = value; }
        }

        /// <summary>
        /// Assigning the same contract again rebuilds the layout from the stored values and drops
        /// edits not yet saved. When no contract was ever set, the setter returns and nothing
        /// happens.
        /// </summary>
        public void RejectChanges()
        {
            Contract = m_contract;
        }

        public ContractFieldPage ShowOnPage { get; set; }

        /// <summary>
        /// Keeps the order of the contract type's field types. Data is null for a field type the
        /// contract has no value for. ShowOnPage is read here, so it must be set before Contract.
        /// </summary>
        private List<FieldData> GetFieldData(ts_DataContract contract)
        {
            var fieldData =
                contract.ContractType.ContractFieldTypes.Where(n => n.ShowOnPage == ShowOnPage).Select(
                    n => new FieldData(n.ContractFieldType)
                    {
                        Data =
                            contract.ContractFields.FirstOrDefault(nc => nc.ContractFieldType == n.ContractFieldType)?.DataValue
                    });
            return fieldData.ToList();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ts_DataContract Contract
        {
            get { return m_contract; }
            set
            {
                // Null is ignored and the previous contract stays loaded.
                if (value == null) return;
                m_contract = value;

                var fieldData = GetFieldData(value);

                // The layout has to be built from the field types before FillData can put values
                // into it.
                fieldControl1.BuildLayout(fieldData.Select(n => n.Field), false, null);
                fieldControl1.FillData(fieldData);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsContractEditable
        {
            get { return fieldControl1.IsEditable; }
            set { fieldControl1.IsEditable = value; }
        }

        public void FinishEditing()
        {
            Save();
        }
    }
}
