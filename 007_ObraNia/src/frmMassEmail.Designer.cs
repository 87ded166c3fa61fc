namespace ObraNia {
    partial class frmMassEmail {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if( disposing && ( components != null ) ) {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent( ) {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObraNia.frmMassEmail));
            this.lblSelectCategory = new System.Windows.Forms.Label();
            this.lblCallers = new System.Windows.Forms.Label();
            this.lblPopulateCaption = new System.Windows.Forms.Label();
            this.cmbCategory = new System.Windows.Forms.ComboBox();
            this.lvCallers = new System.Windows.Forms.ListView();
            this.btnPopulate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lvCallers1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // lblSelectCategory
            // 
            this.lblSelectCategory.AutoSize = true;
            this.lblSelectCategory.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectCategory.Location = new System.Drawing.Point(12, 9);
            this.lblSelectCategory.Name = "lblSelectCategory";
            this.lblSelectCategory.Size = new System.Drawing.Size(170, 13);
            this.lblSelectCategory.TabIndex = 0;
            this.lblSelectCategory.Text = "LNGSELECTCALLERCATEGORY";
            // 
            // lblCallers
            // 
            this.lblCallers.AutoSize = true;
            this.lblCallers.BackColor = System.Drawing.Color.Transparent;
            this.lblCallers.Location = new System.Drawing.Point(12, 49);
            this.lblCallers.Name = "lblCallers";
            this.lblCallers.Size = new System.Drawing.Size(147, 13);
            this.lblCallers.TabIndex = 1;
            this.lblCallers.Text = "LNGCALLERSINCATEGORY";
            // 
            // lblPopulateCaption
            // 
            this.lblPopulateCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblPopulateCaption.Location = new System.Drawing.Point(8, 227);
            this.lblPopulateCaption.Name = "lblPopulateCaption";
            this.lblPopulateCaption.Size = new System.Drawing.Size(113, 57);
            this.lblPopulateCaption.TabIndex = 2;
            this.lblPopulateCaption.Text = "LNGPOPULATECALLERSTOBCC";
            // 
            // cmbCategory
            // 
            this.cmbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCategory.FormattingEnabled = true;
            this.cmbCategory.Location = new System.Drawing.Point(15, 25);
            this.cmbCategory.Name = "cmbCategory";
            this.cmbCategory.Size = new System.Drawing.Size(298, 21);
            this.cmbCategory.TabIndex = 1;
            this.cmbCategory.SelectedIndexChanged += new System.EventHandler(this.cmbCategory_SelectedIndexChanged);
            // 
            // lvCallers
            // 
            this.lvCallers.Location = new System.Drawing.Point(12, 65);
            this.lvCallers.Name = "lvCallers";
            this.lvCallers.Size = new System.Drawing.Size(301, 157);
            this.lvCallers.TabIndex = 2;
            this.lvCallers.UseCompatibleStateImageBehavior = false;
            this.lvCallers.View = System.Windows.Forms.View.List;
            this.lvCallers.SelectedIndexChanged += new System.EventHandler(this.lvCallers_SelectedIndexChanged);
            // 
            // btnPopulate
            // 
            this.btnPopulate.AutoSize = true;
            this.btnPopulate.Location = new System.Drawing.Point(131, 228);
            this.btnPopulate.Name = "btnPopulate";
            this.btnPopulate.Size = new System.Drawing.Size(182, 25);
            this.btnPopulate.TabIndex = 3;
            this.btnPopulate.Text = "LNGPOPULATENOW";
            this.btnPopulate.UseVisualStyleBackColor = true;
            this.btnPopulate.Click += new System.EventHandler(this.btnPopulate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(131, 259);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(182, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "LNGCANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lvCallers1
            // 
            this.lvCallers1.Location = new System.Drawing.Point(390, 65);
            this.lvCallers1.Name = "lvCallers1";
            this.lvCallers1.Size = new System.Drawing.Size(290, 157);
            this.lvCallers1.TabIndex = 7;
            this.lvCallers1.UseCompatibleStateImageBehavior = false;
            // 
            // frmMassEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ObraNia.Properties.Resources._1024X768;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(325, 296);
            this.Controls.Add(this.lvCallers1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPopulate);
            this.Controls.Add(this.lvCallers);
            this.Controls.Add(this.cmbCategory);
            this.Controls.Add(this.lblPopulateCaption);
            this.Controls.Add(this.lblCallers);
            this.Controls.Add(this.lblSelectCategory);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMassEmail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LNGMASSEMAIL";
            this.Load += new System.EventHandler(this.frmMassEmail_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblSelectCategory;
        private System.Windows.Forms.Label lblCallers;
        private System.Windows.Forms.Label lblPopulateCaption;
        private System.Windows.Forms.ComboBox cmbCategory;
        private System.Windows.Forms.ListView lvCallers;
        private System.Windows.Forms.Button btnPopulate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ListView lvCallers1;
    }
}
