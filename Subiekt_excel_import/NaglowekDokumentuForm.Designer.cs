namespace Subiekt_excel_import
{
    partial class NaglowekDokumentuForm
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Wymagana metoda wsparcia projektanta - nie należy modyfikować
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTytul = new System.Windows.Forms.Label();
            this.textBoxTytul = new System.Windows.Forms.TextBox();
            this.labelPodtytul = new System.Windows.Forms.Label();
            this.textBoxPodtytul = new System.Windows.Forms.TextBox();
            this.labelUwagi = new System.Windows.Forms.Label();
            this.textBoxUwagi = new System.Windows.Forms.TextBox();
            this.labelKategoria = new System.Windows.Forms.Label();
            this.comboBoxKategoria = new System.Windows.Forms.ComboBox();
            this.labelOdebral = new System.Windows.Forms.Label();
            this.textBoxOdebral = new System.Windows.Forms.TextBox();
            this.labelKursWaluty = new System.Windows.Forms.Label();
            this.textBoxKursWaluty = new System.Windows.Forms.TextBox();
            this.labelFlaga = new System.Windows.Forms.Label();
            this.comboBoxFlaga = new System.Windows.Forms.ComboBox();
            this.labelKomentarzFlagi = new System.Windows.Forms.Label();
            this.textBoxKomentarzFlagi = new System.Windows.Forms.TextBox();
            this.labelFlagaGrupy = new System.Windows.Forms.Label();
            this.groupBoxPola = new System.Windows.Forms.GroupBox();
            this.panelPola = new System.Windows.Forms.Panel();
            this.labelInfo = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.groupBoxPola.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTytul
            // 
            this.labelTytul.AutoSize = true;
            this.labelTytul.Location = new System.Drawing.Point(12, 12);
            this.labelTytul.Name = "labelTytul";
            this.labelTytul.Size = new System.Drawing.Size(93, 13);
            this.labelTytul.TabIndex = 0;
            this.labelTytul.Text = "Tytuł dokumentu:";
            // 
            // textBoxTytul
            // 
            this.textBoxTytul.Location = new System.Drawing.Point(12, 28);
            this.textBoxTytul.Name = "textBoxTytul";
            this.textBoxTytul.Size = new System.Drawing.Size(420, 20);
            this.textBoxTytul.TabIndex = 1;
            // 
            // labelPodtytul
            // 
            this.labelPodtytul.AutoSize = true;
            this.labelPodtytul.Location = new System.Drawing.Point(12, 56);
            this.labelPodtytul.Name = "labelPodtytul";
            this.labelPodtytul.Size = new System.Drawing.Size(51, 13);
            this.labelPodtytul.TabIndex = 2;
            this.labelPodtytul.Text = "Podtytuł:";
            // 
            // textBoxPodtytul
            // 
            this.textBoxPodtytul.Location = new System.Drawing.Point(12, 72);
            this.textBoxPodtytul.Name = "textBoxPodtytul";
            this.textBoxPodtytul.Size = new System.Drawing.Size(420, 20);
            this.textBoxPodtytul.TabIndex = 3;
            // 
            // labelUwagi
            // 
            this.labelUwagi.AutoSize = true;
            this.labelUwagi.Location = new System.Drawing.Point(12, 100);
            this.labelUwagi.Name = "labelUwagi";
            this.labelUwagi.Size = new System.Drawing.Size(40, 13);
            this.labelUwagi.TabIndex = 4;
            this.labelUwagi.Text = "Uwagi:";
            // 
            // textBoxUwagi
            // 
            this.textBoxUwagi.Location = new System.Drawing.Point(12, 116);
            this.textBoxUwagi.Multiline = true;
            this.textBoxUwagi.Name = "textBoxUwagi";
            this.textBoxUwagi.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxUwagi.Size = new System.Drawing.Size(420, 60);
            this.textBoxUwagi.TabIndex = 5;
            // 
            // labelKategoria
            // 
            this.labelKategoria.AutoSize = true;
            this.labelKategoria.Location = new System.Drawing.Point(12, 184);
            this.labelKategoria.Name = "labelKategoria";
            this.labelKategoria.Size = new System.Drawing.Size(57, 13);
            this.labelKategoria.TabIndex = 6;
            this.labelKategoria.Text = "Kategoria:";
            // 
            // comboBoxKategoria
            // 
            this.comboBoxKategoria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKategoria.FormattingEnabled = true;
            this.comboBoxKategoria.Location = new System.Drawing.Point(12, 200);
            this.comboBoxKategoria.Name = "comboBoxKategoria";
            this.comboBoxKategoria.Size = new System.Drawing.Size(420, 21);
            this.comboBoxKategoria.TabIndex = 7;
            // 
            // labelOdebral
            // 
            this.labelOdebral.AutoSize = true;
            this.labelOdebral.Location = new System.Drawing.Point(12, 230);
            this.labelOdebral.Name = "labelOdebral";
            this.labelOdebral.Size = new System.Drawing.Size(193, 13);
            this.labelOdebral.TabIndex = 8;
            this.labelOdebral.Text = "Odebrał (osoba odbierająca dokument):";
            // 
            // textBoxOdebral
            // 
            this.textBoxOdebral.Location = new System.Drawing.Point(12, 246);
            this.textBoxOdebral.Name = "textBoxOdebral";
            this.textBoxOdebral.Size = new System.Drawing.Size(420, 20);
            this.textBoxOdebral.TabIndex = 9;
            // 
            // labelKursWaluty
            // 
            this.labelKursWaluty.AutoSize = true;
            this.labelKursWaluty.Location = new System.Drawing.Point(12, 274);
            this.labelKursWaluty.Name = "labelKursWaluty";
            this.labelKursWaluty.Size = new System.Drawing.Size(292, 13);
            this.labelKursWaluty.TabIndex = 10;
            this.labelKursWaluty.Text = "Kurs waluty (tylko dokument w walucie innej niż PLN, np. 4,2567):";
            // 
            // textBoxKursWaluty
            // 
            this.textBoxKursWaluty.Location = new System.Drawing.Point(12, 290);
            this.textBoxKursWaluty.Name = "textBoxKursWaluty";
            this.textBoxKursWaluty.Size = new System.Drawing.Size(120, 20);
            this.textBoxKursWaluty.TabIndex = 11;
            // 
            // labelFlaga
            // 
            this.labelFlaga.AutoSize = true;
            this.labelFlaga.Location = new System.Drawing.Point(12, 318);
            this.labelFlaga.Name = "labelFlaga";
            this.labelFlaga.Size = new System.Drawing.Size(192, 13);
            this.labelFlaga.TabIndex = 16;
            this.labelFlaga.Text = "Flaga własna (po zapisie dokumentu):";
            // 
            // comboBoxFlaga
            // 
            this.comboBoxFlaga.FormattingEnabled = true;
            this.comboBoxFlaga.Location = new System.Drawing.Point(12, 334);
            this.comboBoxFlaga.Name = "comboBoxFlaga";
            this.comboBoxFlaga.Size = new System.Drawing.Size(200, 21);
            this.comboBoxFlaga.TabIndex = 17;
            // 
            // labelKomentarzFlagi
            // 
            this.labelKomentarzFlagi.AutoSize = true;
            this.labelKomentarzFlagi.Location = new System.Drawing.Point(222, 318);
            this.labelKomentarzFlagi.Name = "labelKomentarzFlagi";
            this.labelKomentarzFlagi.Size = new System.Drawing.Size(85, 13);
            this.labelKomentarzFlagi.TabIndex = 18;
            this.labelKomentarzFlagi.Text = "Komentarz flagi:";
            // 
            // textBoxKomentarzFlagi
            // 
            this.textBoxKomentarzFlagi.Location = new System.Drawing.Point(222, 334);
            this.textBoxKomentarzFlagi.Name = "textBoxKomentarzFlagi";
            this.textBoxKomentarzFlagi.Size = new System.Drawing.Size(210, 20);
            this.textBoxKomentarzFlagi.TabIndex = 19;
            // 
            // labelFlagaGrupy
            // 
            this.labelFlagaGrupy.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelFlagaGrupy.Location = new System.Drawing.Point(12, 358);
            this.labelFlagaGrupy.Name = "labelFlagaGrupy";
            this.labelFlagaGrupy.Size = new System.Drawing.Size(420, 30);
            this.labelFlagaGrupy.TabIndex = 20;
            this.labelFlagaGrupy.Text = "";
            // 
            // groupBoxPola
            // 
            this.groupBoxPola.Controls.Add(this.panelPola);
            this.groupBoxPola.Location = new System.Drawing.Point(12, 392);
            this.groupBoxPola.Name = "groupBoxPola";
            this.groupBoxPola.Size = new System.Drawing.Size(420, 184);
            this.groupBoxPola.TabIndex = 12;
            this.groupBoxPola.TabStop = false;
            this.groupBoxPola.Text = "Pola własne dokumentu (rozszerzenie PLUS)";
            // 
            // panelPola
            // 
            this.panelPola.AutoScroll = true;
            this.panelPola.Location = new System.Drawing.Point(6, 19);
            this.panelPola.Name = "panelPola";
            this.panelPola.Size = new System.Drawing.Size(408, 159);
            this.panelPola.TabIndex = 0;
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelInfo.Location = new System.Drawing.Point(12, 584);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(389, 13);
            this.labelInfo.TabIndex = 13;
            this.labelInfo.Text = "Wartość zmapowana z kolumny pliku („Dokument-…”) ma pierwszeństwo przed tym oknem.";
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(276, 606);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 14;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnuluj.Location = new System.Drawing.Point(357, 606);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(75, 23);
            this.buttonAnuluj.TabIndex = 15;
            this.buttonAnuluj.Text = "Anuluj";
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            // 
            // NaglowekDokumentuForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAnuluj;
            this.ClientSize = new System.Drawing.Size(444, 641);
            this.Controls.Add(this.buttonAnuluj);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.groupBoxPola);
            this.Controls.Add(this.labelFlagaGrupy);
            this.Controls.Add(this.textBoxKomentarzFlagi);
            this.Controls.Add(this.labelKomentarzFlagi);
            this.Controls.Add(this.comboBoxFlaga);
            this.Controls.Add(this.labelFlaga);
            this.Controls.Add(this.textBoxKursWaluty);
            this.Controls.Add(this.labelKursWaluty);
            this.Controls.Add(this.textBoxOdebral);
            this.Controls.Add(this.labelOdebral);
            this.Controls.Add(this.comboBoxKategoria);
            this.Controls.Add(this.labelKategoria);
            this.Controls.Add(this.textBoxUwagi);
            this.Controls.Add(this.labelUwagi);
            this.Controls.Add(this.textBoxPodtytul);
            this.Controls.Add(this.labelPodtytul);
            this.Controls.Add(this.textBoxTytul);
            this.Controls.Add(this.labelTytul);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NaglowekDokumentuForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nagłówek dokumentu i pola własne";
            this.groupBoxPola.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelTytul;
        private System.Windows.Forms.TextBox textBoxTytul;
        private System.Windows.Forms.Label labelPodtytul;
        private System.Windows.Forms.TextBox textBoxPodtytul;
        private System.Windows.Forms.Label labelUwagi;
        private System.Windows.Forms.TextBox textBoxUwagi;
        private System.Windows.Forms.Label labelKategoria;
        private System.Windows.Forms.ComboBox comboBoxKategoria;
        private System.Windows.Forms.Label labelOdebral;
        private System.Windows.Forms.TextBox textBoxOdebral;
        private System.Windows.Forms.Label labelKursWaluty;
        private System.Windows.Forms.TextBox textBoxKursWaluty;
        private System.Windows.Forms.Label labelFlaga;
        private System.Windows.Forms.ComboBox comboBoxFlaga;
        private System.Windows.Forms.Label labelKomentarzFlagi;
        private System.Windows.Forms.TextBox textBoxKomentarzFlagi;
        private System.Windows.Forms.Label labelFlagaGrupy;
        private System.Windows.Forms.GroupBox groupBoxPola;
        private System.Windows.Forms.Panel panelPola;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonAnuluj;
    }
}
