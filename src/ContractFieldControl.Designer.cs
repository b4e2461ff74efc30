namespace Jalbeno.Contract.Forms
{
    partial class ContractFieldControl
    {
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
            if (disposing && (components != null))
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
            this.fieldControl1 = new Jalbeno.Core.Forms.DynamicFieldControl.FieldControl();
            this.SuspendLayout();
            // 
            // fieldControl1
            // 
            this.fieldControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fieldControl1.Location = new System.Drawing.Point(0, 0);
            this.fieldControl1.Name = "fieldControl1";
            this.fieldControl1.Size = new System.Drawing.Size(427, 423);
            this.fieldControl1.TabIndex = 0;
            // 
            // ContractFieldControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fieldControl1);
            this.Name = "ContractFieldControl";
            this.Size = new System.Drawing.Size(427, 423);
            this.ResumeLayout(false);

        }
        #endregion

        private Core.Forms.DynamicFieldControl.FieldControl fieldControl1;

    }
}
