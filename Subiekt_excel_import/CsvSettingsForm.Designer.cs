namespace Subiekt_excel_import
{
    partial class CsvSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelPlik = new System.Windows.Forms.Label();
            this.labelSeparator = new System.Windows.Forms.Label();
            this.comboBoxSeparator = new System.Windows.Forms.ComboBox();
            this.labelKwalifikator = new System.Windows.Forms.Label();
            this.comboBoxKwalifikator = new System.Windows.Forms.ComboBox();
            this.labelKodowanie = new System.Windows.Forms.Label();
            this.comboBoxKodowanie = new System.Windows.Forms.ComboBox();
            this.checkBoxPierwszyJakoNaglowek = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelPlik
            // 
            this.labelPlik.AutoEllipsis = true;
            this.labelPlik.Location = new System.Drawing.Point(12, 9);
            this.labelPlik.Name = "labelPlik";
            this.labelPlik.Size = new System.Drawing.Size(536, 18);
            this.labelPlik.TabIndex = 0;
            this.labelPlik.Text = "Plik:";
            // 
            // labelSeparator
            // 
            this.labelSeparator.AutoSize = true;
            this.labelSeparator.Location = new System.Drawing.Point(12, 39);
            this.labelSeparator.Name = "labelSeparator";
            this.labelSeparator.Size = new System.Drawing.Size(80, 13);
            this.labelSeparator.TabIndex = 1;
            this.labelSeparator.Text = "Separator pól:";
            // 
            // comboBoxSeparator
            // 
            this.comboBoxSeparator.FormattingEnabled = true;
            this.comboBoxSeparator.Items.AddRange(new object[] {
            ";",
            ",",
            "Tab",
            "|"});
            this.comboBoxSeparator.Location = new System.Drawing.Point(150, 36);
            this.comboBoxSeparator.Name = "comboBoxSeparator";
            this.comboBoxSeparator.Size = new System.Drawing.Size(120, 21);
            this.comboBoxSeparator.TabIndex = 2;
            // 
            // labelKwalifikator
            // 
            this.labelKwalifikator.AutoSize = true;
            this.labelKwalifikator.Location = new System.Drawing.Point(12, 66);
            this.labelKwalifikator.Name = "labelKwalifikator";
            this.labelKwalifikator.Size = new System.Drawing.Size(104, 13);
            this.labelKwalifikator.TabIndex = 3;
            this.labelKwalifikator.Text = "Kwalifikator tekstu:";
            // 
            // comboBoxKwalifikator
            // 
            this.comboBoxKwalifikator.FormattingEnabled = true;
            this.comboBoxKwalifikator.Items.AddRange(new object[] {
            "\"",
            "\'"});
            this.comboBoxKwalifikator.Location = new System.Drawing.Point(150, 63);
            this.comboBoxKwalifikator.Name = "comboBoxKwalifikator";
            this.comboBoxKwalifikator.Size = new System.Drawing.Size(120, 21);
            this.comboBoxKwalifikator.TabIndex = 4;
            // 
            // labelKodowanie
            // 
            this.labelKodowanie.AutoSize = true;
            this.labelKodowanie.Location = new System.Drawing.Point(12, 93);
            this.labelKodowanie.Name = "labelKodowanie";
            this.labelKodowanie.Size = new System.Drawing.Size(102, 13);
            this.labelKodowanie.TabIndex = 5;
            this.labelKodowanie.Text = "Kodowanie znaków:";
            // 
            // comboBoxKodowanie
            // 
            this.comboBoxKodowanie.FormattingEnabled = true;
            this.comboBoxKodowanie.Items.AddRange(new object[] {
            "utf-8",
            "windows-1250",
            "iso-8859-2",
            "utf-16"});
            this.comboBoxKodowanie.Location = new System.Drawing.Point(150, 90);
            this.comboBoxKodowanie.Name = "comboBoxKodowanie";
            this.comboBoxKodowanie.Size = new System.Drawing.Size(120, 21);
            this.comboBoxKodowanie.TabIndex = 6;
            // 
            // checkBoxPierwszyJakoNaglowek
            // 
            this.checkBoxPierwszyJakoNaglowek.AutoSize = true;
            this.checkBoxPierwszyJakoNaglowek.Checked = true;
            this.checkBoxPierwszyJakoNaglowek.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPierwszyJakoNaglowek.Location = new System.Drawing.Point(15, 120);
            this.checkBoxPierwszyJakoNaglowek.Name = "checkBoxPierwszyJakoNaglowek";
            this.checkBoxPierwszyJakoNaglowek.Size = new System.Drawing.Size(250, 17);
            this.checkBoxPierwszyJakoNaglowek.TabIndex = 7;
            this.checkBoxPierwszyJakoNaglowek.Text = "Pierwszy wiersz zawiera nazwy kolumn (nagłówek)";
            this.checkBoxPierwszyJakoNaglowek.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(392, 150);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnuluj.Location = new System.Drawing.Point(473, 150);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(75, 25);
            this.buttonAnuluj.TabIndex = 9;
            this.buttonAnuluj.Text = "Anuluj";
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            // 
            // CsvSettingsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAnuluj;
            this.ClientSize = new System.Drawing.Size(560, 187);
            this.Controls.Add(this.labelPlik);
            this.Controls.Add(this.labelSeparator);
            this.Controls.Add(this.comboBoxSeparator);
            this.Controls.Add(this.labelKwalifikator);
            this.Controls.Add(this.comboBoxKwalifikator);
            this.Controls.Add(this.labelKodowanie);
            this.Controls.Add(this.comboBoxKodowanie);
            this.Controls.Add(this.checkBoxPierwszyJakoNaglowek);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonAnuluj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 226);
            this.Name = "CsvSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ustawienia pliku CSV";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelPlik;
        private System.Windows.Forms.Label labelSeparator;
        private System.Windows.Forms.ComboBox comboBoxSeparator;
        private System.Windows.Forms.Label labelKwalifikator;
        private System.Windows.Forms.ComboBox comboBoxKwalifikator;
        private System.Windows.Forms.Label labelKodowanie;
        private System.Windows.Forms.ComboBox comboBoxKodowanie;
        public System.Windows.Forms.CheckBox checkBoxPierwszyJakoNaglowek;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonAnuluj;
    }
}
