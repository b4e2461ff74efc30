using System;
using System.Windows.Forms;

namespace Jalbeno.Contract.Forms
{
    partial class ctrlVertragsListe {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlVertragsListe));
            this.components = new System.ComponentModel.Container();
            this.bsContracts = new System.Windows.Forms.BindingSource();
            this.mnuContractActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuOpenContract = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteContract = new System.Windows.Forms.ToolStripMenuItem();
            this.tmsiAddMeasureGroup = new ToolStripMenuItem();
            this.tsmiCreateLogin = new ToolStripMenuItem();
            this.tsHeader = new System.Windows.Forms.ToolStrip();
            this.tsbtnPrintList = new System.Windows.Forms.ToolStripButton();
            this.dcgContracts = new Jalbeno.Core.Forms.Grid.ctrlDataClassGrid();
            ((System.ComponentModel.ISupportInitialize)(this.bsContracts)).BeginInit();
            this.mnuContractActions.SuspendLayout();
            this.tsHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dcgContracts)).BeginInit();
            this.SuspendLayout();
            // 
            // mnuContractActions
            // 
            this.mnuContractActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.mnuOpenContract,
                    this.mnuDeleteContract,
                    this.tmsiAddMeasureGroup,
                    this.tsmiCreateLogin});
            this.mnuContractActions.Name = "contextMenuStrip2";
            resources.ApplyResources(this.mnuContractActions, "mnuContractActions");
            this.mnuContractActions.Opening += new System.ComponentModel.CancelEventHandler(this.mnuContractActions_Opening);
            // 
            // mnuOpenContract
            // 
            this.mnuOpenContract.Name = "mnuOpenContract";
            resources.ApplyResources(this.mnuOpenContract, "mnuOpenContract");
            this.mnuOpenContract.Click += new System.EventHandler(this.mnuOpenContract_Click);
            // 
            // mnuDeleteContract
            // 
            this.mnuDeleteContract.Name = "mnuDeleteContract";
            resources.ApplyResources(this.mnuDeleteContract, "mnuDeleteContract");
            this.mnuDeleteContract.Click += new System.EventHandler(this.mnuDeleteContract_Click);
            // 
            // tmsiAddMeasureGroup
            // 
            this.tmsiAddMeasureGroup.Name = "tmsiAddMeasureGroup";
            resources.ApplyResources(this.tmsiAddMeasureGroup, "tmsiAddMeasureGroup");
            this.tmsiAddMeasureGroup.Click += new EventHandler(this.tsmiAddMeasureGroup_Click);
            // 
            // tsmiCreateLogin
            // 
            this.tsmiCreateLogin.Name = "tsmiCreateLogin";
            resources.ApplyResources(this.tsmiCreateLogin, "tsmiCreateLogin");
            this.tsmiCreateLogin.Click += new EventHandler(this.tsmiCreateLogin_Click);
            // 
            // tsHeader
            // 
            this.tsHeader.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.tsbtnPrintList});
            resources.ApplyResources(this.tsHeader, "tsHeader");
            this.tsHeader.Name = "tsHeader";
            // 
            // tsbtnPrintList
            // 
            this.tsbtnPrintList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbtnPrintList, "tsbtnPrintList");
            this.tsbtnPrintList.Name = "tsbtnPrintList";
            this.tsbtnPrintList.Click += new System.EventHandler(this.tsbtnPrintList_Click);
            // 
            // dcgContracts
            // 
            resources.ApplyResources(this.dcgContracts, "dcgContracts");
            this.dcgContracts.Name = "dcgContracts";
            this.dcgContracts.ToolbarCaption = "";
            this.dcgContracts.TopRowIndex = 0;
            // 
            // ctrlVertragsListe
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dcgContracts);
            this.Controls.Add(this.tsHeader);
            this.Name = "ctrlVertragsListe";
            this.Load += new System.EventHandler(this.ctrlVertragsListe_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bsContracts)).EndInit();
            this.mnuContractActions.ResumeLayout(false);
            this.tsHeader.ResumeLayout(false);
            this.tsHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dcgContracts)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BindingSource bsContracts;
        private ContextMenuStrip mnuContractActions;
        private ToolStripMenuItem mnuDeleteContract;
        private ToolStripMenuItem mnuOpenContract;
        private ToolStrip tsHeader;
        private ToolStripButton tsbtnPrintList;
        private Core.Forms.Grid.ctrlDataClassGrid dcgContracts;
        private ToolStripMenuItem tmsiAddMeasureGroup;
        private ToolStripMenuItem tsmiCreateLogin;
    }
}
