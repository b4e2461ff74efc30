/*
 * Lets the user add or remove one chosen measure group on every contract in a list in one step.
 * The constructor fills the search lookup from the cached master data, and the Add and Remove
 * handlers change each contract's ContractMeasureGroups collection in place as they are clicked,
 * then raise PropertyChanged for Contracts. Add creates a link or clears its DeleteFlag, and
 * Remove only sets DeleteFlag, so links are flagged rather than removed from the collection.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Jalbeno.Core;
using System.Collections.Generic;
using Jalbeno.Core.Forms.Extensions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Measures;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using System.ComponentModel;
using System.Linq;

namespace Jalbeno.Contract.Forms
{
    /// <summary>
    /// Form to add or remove measure groups to/from contracts.
    /// </summary>
    public partial class AddDeleteMeasureGroups : Form, INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes a new instance of AddDeleteMeasureGroups.
        /// </summary>
        /// <param name="contracts">List of contracts to manage.</param>
        public AddDeleteMeasureGroups(IList<ts_DataContract> contracts)
        {
            InitializeComponent();
            // Returns before the images and the data cache are touched, so the designer can open
            // the form.
            if (DesignUtilities.InDesignMode)
            { return; }

            btnAdd.Image = ImageResources.Add;
            btnRemove.Image = ImageResources.Delete;
            
            #region Setting cboMeasureGroups Data
            cboMeasureGroups.SetData<ts_DataMeasureGroup>();
            this.Contracts = contracts;
            cboMeasureGroups.Properties.DataSource = ts_evt.DataCache.GetMasterDataList<ts_DataMeasureGroup_C, ts_DataMeasureGroup>();
            #endregion
        }

        private void btnAdd_Click(object sender, EventArgs e)
        { 
            var measureGroup = cboMeasureGroups.EditValue as ts_DataMeasureGroup; 
            if (measureGroup == null) return; 
            // Example: with three contracts where one already has the group flagged for deletion,
            // that link gets DeleteFlag cleared and the other two get new links, so no contract
            // ends up with a duplicate.
            foreach (var contract in Contracts) 
            { 
                var cmg = contract.ContractMeasureGroups.FirstOrDefault(n => n.MeasureGroupId == measureGroup.MeasureGroupId); 
                if (cmg != null) 
                { 
                    cmg.DeleteFlag = false; 
                    continue; 
                } 
                // New links come from the data cache and need both Contract and MeasureGroup set
                // before they are added.
                cmg = ts_evt.DataCache.GetDataNew<ts_DataContractMeasureGroup_C, ts_DataContractMeasureGroup>(); 
                cmg.Contract = contract; 
                cmg.MeasureGroup = measureGroup; 
                contract.ContractMeasureGroups.Add(cmg); 
            } 
            OnPropertyChanged(nameof(Contracts)); 
        }

        public IList<ts_DataContract> Contracts { get; set; }

        private void btnRemove_Click(object sender, EventArgs e) 
        { 
            var measureGroup = cboMeasureGroups.EditValue as ts_DataMeasureGroup; 
            if (measureGroup == null) return; 
            // Contracts without a link to the group are skipped. Existing links stay in the
            // collection and are only flagged.
            foreach (var contract in Contracts) 
            { 
                var cmg = contract.ContractMeasureGroups.FirstOrDefault(n => n.MeasureGroupId == measureGroup.MeasureGroupId); 
                if (cmg == null) continue; 
                cmg.DeleteFlag = true; 
            } 
            OnPropertyChanged(nameof(Contracts)); 
        }

        /// <summary>
        /// OK and Cancel both just close the form. The DialogResult set on each button in the
        /// designer tells the caller which one was pressed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
