namespace Subiekt_excel_import
{
    partial class Wizard
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panelDGV = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.colExcel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSubiekt = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.panelPrawy = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxTypDokumentu = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.khTextBox = new System.Windows.Forms.TextBox();
            this.buttonSzukajKh = new System.Windows.Forms.Button();
            this.KontrahentComboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxMagazyn = new System.Windows.Forms.ComboBox();
            this.labelWaluta = new System.Windows.Forms.Label();
            this.comboBoxWaluta = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.dateTimePickerDataWystawienia = new System.Windows.Forms.DateTimePicker();
            this.label16 = new System.Windows.Forms.Label();
            this.dateTimePickerDataMagazynowa = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.nrDokTextBox = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.comboBoxSkutekMag = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxRodzajTransakcji = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.comboBoxCenyLiczoneOd = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonNaglowek = new System.Windows.Forms.Button();
            this.labelNaglowekInfo = new System.Windows.Forms.Label();
            this.buttonPrzygotuj = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.radioButtonTrybNowyDok = new System.Windows.Forms.RadioButton();
            this.radioButtonTrybUzupelnij = new System.Windows.Forms.RadioButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBoxRozpoznajTw = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBoxGdyBrakTw = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownIlosc = new System.Windows.Forms.NumericUpDown();
            this.checkBoxAktualizuj = new System.Windows.Forms.CheckBox();
            this.checkBoxDoliczajAkcyze = new System.Windows.Forms.CheckBox();
            this.checkBoxDodawajPowiazane = new System.Windows.Forms.CheckBox();
            this.checkBoxPomijajZeroweIlosci = new System.Windows.Forms.CheckBox();
            this.checkBoxWylaczAnalizeCen = new System.Windows.Forms.CheckBox();
            this.checkBoxFormatAngielski = new System.Windows.Forms.CheckBox();
            this.checkBoxDoliczajKaucje = new System.Windows.Forms.CheckBox();
            this.checkBoxOdliczajKaucjeOdWartosci = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBoxFormaDokumentu = new System.Windows.Forms.GroupBox();
            this.radioButtonFormaDokAutomatyczna = new System.Windows.Forms.RadioButton();
            this.radioButtonFormaDokDoKSeF = new System.Windows.Forms.RadioButton();
            this.radioButtonFormaDokTradycyjna = new System.Windows.Forms.RadioButton();
            this.label18 = new System.Windows.Forms.Label();
            this.textBoxDoDokKSeFNumer = new System.Windows.Forms.TextBox();
            this.panelManagerProfili = new System.Windows.Forms.Panel();
            this.label24 = new System.Windows.Forms.Label();
            this.listZapisaneProfile = new System.Windows.Forms.ListBox();
            this.btnDodajProfil = new System.Windows.Forms.Button();
            this.btnUsunProfil = new System.Windows.Forms.Button();
            this.btnPrzesunWgore = new System.Windows.Forms.Button();
            this.btnPrzesunWdol = new System.Windows.Forms.Button();
            this.checkBoxMpNieWczytujPliku = new System.Windows.Forms.CheckBox();
            this.panelDol = new System.Windows.Forms.Panel();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.labelOpisPrac = new System.Windows.Forms.Label();
            this.checkBoxWyswietlPrzedZapisem = new System.Windows.Forms.CheckBox();
            this.importBtn = new System.Windows.Forms.Button();
            this.panelWyslij = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.labelZglosBlad = new System.Windows.Forms.Label();
            this.labelWyslijSugestie = new System.Windows.Forms.Label();
            this.panelGora = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.przegladajbt = new System.Windows.Forms.Button();
            this.wczytajbt = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.arkuszeCombo = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.numericUpDownOdWiersza = new System.Windows.Forms.NumericUpDown();
            this.buttonOtworzSchemat = new System.Windows.Forms.Button();
            this.buttonZapiszSchemat = new System.Windows.Forms.Button();
            this.buttonWyczysc = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelPanelTop = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.linkLabelAllInclusive = new System.Windows.Forms.LinkLabel();
            this.openExcelFile = new System.Windows.Forms.OpenFileDialog();
            this.twTowarBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.updateWorker = new System.ComponentModel.BackgroundWorker();
            this.importWorker = new System.ComponentModel.BackgroundWorker();
            this.updImpWorker = new System.ComponentModel.BackgroundWorker();
            this.groupBox2.SuspendLayout();
            this.panelDGV.SuspendLayout();
            this.panelPrawy.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBoxFormaDokumentu.SuspendLayout();
            this.panelManagerProfili.SuspendLayout();
            this.panelDol.SuspendLayout();
            this.panelProgress.SuspendLayout();
            this.panelWyslij.SuspendLayout();
            this.panelGora.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIlosc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOdWiersza)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.twTowarBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panelDGV);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 96);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(364, 544);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.Text = "Przypisanie kolumn pliku do pól Subiekta";
            // 
            // panelDGV
            // 
            this.panelDGV.Controls.Add(this.dataGridView1);
            this.panelDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDGV.Location = new System.Drawing.Point(3, 16);
            this.panelDGV.Name = "panelDGV";
            this.panelDGV.Size = new System.Drawing.Size(358, 525);
            this.panelDGV.TabIndex = 18;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colExcel,
            this.colSubiekt});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(358, 525);
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.TabIndex = 17;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            this.dataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
            // 
            // colExcel
            // 
            this.colExcel.Name = "colExcel";
            this.colExcel.HeaderText = "Kolumna w pliku";
            this.colExcel.ReadOnly = true;
            // 
            // colSubiekt
            // 
            this.colSubiekt.Name = "colSubiekt";
            this.colSubiekt.HeaderText = "Pole w Subiekcie";
            // 
            // panelPrawy
            // 
            this.panelPrawy.Controls.Add(this.groupBox3);
            this.panelPrawy.Controls.Add(this.groupBox5);
            this.panelPrawy.Controls.Add(this.tabControl1);
            this.panelPrawy.Controls.Add(this.panelManagerProfili);
            this.panelPrawy.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelPrawy.Location = new System.Drawing.Point(364, 96);
            this.panelPrawy.Name = "panelPrawy";
            this.panelPrawy.Size = new System.Drawing.Size(636, 544);
            this.panelPrawy.TabIndex = 82;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.comboBoxTypDokumentu);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.khTextBox);
            this.groupBox3.Controls.Add(this.buttonSzukajKh);
            this.groupBox3.Controls.Add(this.KontrahentComboBox);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.comboBoxMagazyn);
            this.groupBox3.Controls.Add(this.labelWaluta);
            this.groupBox3.Controls.Add(this.comboBoxWaluta);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.dateTimePickerDataWystawienia);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.dateTimePickerDataMagazynowa);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.nrDokTextBox);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.comboBoxSkutekMag);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.comboBoxRodzajTransakcji);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.comboBoxCenyLiczoneOd);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.buttonNaglowek);
            this.groupBox3.Controls.Add(this.labelNaglowekInfo);
            this.groupBox3.Controls.Add(this.buttonPrzygotuj);
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(310, 423);
            this.groupBox3.TabIndex = 46;
            this.groupBox3.Text = "Dokument";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 23);
            this.label8.Name = "label8";
            this.label8.TabIndex = 20;
            this.label8.Text = "Typ dokumentu:";
            // 
            // comboBoxTypDokumentu
            // 
            this.comboBoxTypDokumentu.Items.AddRange(new object[] {
            "(FS) Faktura sprzedaży",
            "(FSz) Faktura sprzedaży zbiorcza",
            "(FZ) Faktura zakupu",
            "(FM) Faktura marża",
            "(RZ) Rachunek zakupu",
            "(RS) Rachunek sprzedaży",
            "(PZ) Przyjęcie zewnętrzne",
            "(PZv) Przyjęcie zewnętrzne z VAT",
            "(WZ) Wydanie zewnętrzne",
            "(WZv) Wydanie zewnętrzne z VAT",
            "(PW) Przychód wewnętrzny",
            "(RW) Rozchód wewnętrzny",
            "(ZK) Zamówienie od klienta",
            "(ZKzal) Zamówienie zaliczkowe",
            "(ZD) Zamówienie do dostawcy",
            "(PA) Paragon detaliczny",
            "(PAi) Paragon imienny",
            "(MM) Przesunięcie międzymagazynowe",
            "(IW) Inwentaryzacja"});
            this.comboBoxTypDokumentu.Location = new System.Drawing.Point(118, 20);
            this.comboBoxTypDokumentu.Name = "comboBoxTypDokumentu";
            this.comboBoxTypDokumentu.Size = new System.Drawing.Size(184, 21);
            this.comboBoxTypDokumentu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTypDokumentu.FormattingEnabled = true;
            this.comboBoxTypDokumentu.TabIndex = 21;
            this.comboBoxTypDokumentu.SelectedIndexChanged += new System.EventHandler(this.comboBoxTypDokumentu_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 50);
            this.label10.Name = "label10";
            this.label10.TabIndex = 22;
            this.label10.Text = "Kontrahent (symbol):";
            // 
            // khTextBox
            // 
            this.khTextBox.Location = new System.Drawing.Point(118, 47);
            this.khTextBox.Name = "khTextBox";
            this.khTextBox.Size = new System.Drawing.Size(124, 20);
            this.khTextBox.TabIndex = 23;
            this.khTextBox.TextChanged += new System.EventHandler(this.khTextBox_TextChanged);
            // 
            // buttonSzukajKh
            // 
            this.buttonSzukajKh.Location = new System.Drawing.Point(246, 46);
            this.buttonSzukajKh.Name = "buttonSzukajKh";
            this.buttonSzukajKh.Size = new System.Drawing.Size(56, 22);
            this.buttonSzukajKh.TabIndex = 24;
            this.buttonSzukajKh.Text = "Szukaj";
            this.buttonSzukajKh.UseVisualStyleBackColor = true;
            this.buttonSzukajKh.Click += new System.EventHandler(this.buttonSzukajKh_Click);
            // 
            // KontrahentComboBox
            // 
            this.KontrahentComboBox.Location = new System.Drawing.Point(118, 47);
            this.KontrahentComboBox.Name = "KontrahentComboBox";
            this.KontrahentComboBox.Size = new System.Drawing.Size(124, 21);
            this.KontrahentComboBox.FormattingEnabled = true;
            this.KontrahentComboBox.Visible = false;
            this.KontrahentComboBox.TabIndex = 25;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 77);
            this.label6.Name = "label6";
            this.label6.TabIndex = 26;
            this.label6.Text = "Magazyn:";
            // 
            // comboBoxMagazyn
            // 
            this.comboBoxMagazyn.Location = new System.Drawing.Point(118, 74);
            this.comboBoxMagazyn.Name = "comboBoxMagazyn";
            this.comboBoxMagazyn.Size = new System.Drawing.Size(184, 21);
            this.comboBoxMagazyn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMagazyn.FormattingEnabled = true;
            this.comboBoxMagazyn.TabIndex = 27;
            this.comboBoxMagazyn.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // labelWaluta
            // 
            this.labelWaluta.AutoSize = true;
            this.labelWaluta.Location = new System.Drawing.Point(8, 104);
            this.labelWaluta.Name = "labelWaluta";
            this.labelWaluta.TabIndex = 28;
            this.labelWaluta.Text = "Waluta:";
            // 
            // comboBoxWaluta
            // 
            this.comboBoxWaluta.Location = new System.Drawing.Point(118, 101);
            this.comboBoxWaluta.Name = "comboBoxWaluta";
            this.comboBoxWaluta.Size = new System.Drawing.Size(184, 21);
            this.comboBoxWaluta.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWaluta.FormattingEnabled = true;
            this.comboBoxWaluta.TabIndex = 29;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 131);
            this.label13.Name = "label13";
            this.label13.TabIndex = 30;
            this.label13.Text = "Data wystawienia:";
            // 
            // dateTimePickerDataWystawienia
            // 
            this.dateTimePickerDataWystawienia.Location = new System.Drawing.Point(118, 128);
            this.dateTimePickerDataWystawienia.Name = "dateTimePickerDataWystawienia";
            this.dateTimePickerDataWystawienia.Size = new System.Drawing.Size(184, 20);
            this.dateTimePickerDataWystawienia.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerDataWystawienia.TabIndex = 31;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 158);
            this.label16.Name = "label16";
            this.label16.TabIndex = 32;
            this.label16.Text = "Data magazynowa:";
            // 
            // dateTimePickerDataMagazynowa
            // 
            this.dateTimePickerDataMagazynowa.Location = new System.Drawing.Point(118, 155);
            this.dateTimePickerDataMagazynowa.Name = "dateTimePickerDataMagazynowa";
            this.dateTimePickerDataMagazynowa.Size = new System.Drawing.Size(184, 20);
            this.dateTimePickerDataMagazynowa.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerDataMagazynowa.TabIndex = 33;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 185);
            this.label4.Name = "label4";
            this.label4.TabIndex = 34;
            this.label4.Text = "Numer oryginalny:";
            // 
            // nrDokTextBox
            // 
            this.nrDokTextBox.Location = new System.Drawing.Point(118, 182);
            this.nrDokTextBox.Name = "nrDokTextBox";
            this.nrDokTextBox.Size = new System.Drawing.Size(184, 20);
            this.nrDokTextBox.TabIndex = 35;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 212);
            this.label14.Name = "label14";
            this.label14.TabIndex = 36;
            this.label14.Text = "Skutek magazynowy:";
            // 
            // comboBoxSkutekMag
            // 
            this.comboBoxSkutekMag.Items.AddRange(new object[] {
            "Domyślny",
            "Wycofaj"});
            this.comboBoxSkutekMag.Location = new System.Drawing.Point(118, 209);
            this.comboBoxSkutekMag.Name = "comboBoxSkutekMag";
            this.comboBoxSkutekMag.Size = new System.Drawing.Size(184, 21);
            this.comboBoxSkutekMag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSkutekMag.FormattingEnabled = true;
            this.comboBoxSkutekMag.TabIndex = 37;
            this.comboBoxSkutekMag.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 239);
            this.label9.Name = "label9";
            this.label9.TabIndex = 38;
            this.label9.Text = "Rodzaj transakcji:";
            // 
            // comboBoxRodzajTransakcji
            // 
            this.comboBoxRodzajTransakcji.Location = new System.Drawing.Point(118, 236);
            this.comboBoxRodzajTransakcji.Name = "comboBoxRodzajTransakcji";
            this.comboBoxRodzajTransakcji.Size = new System.Drawing.Size(184, 21);
            this.comboBoxRodzajTransakcji.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRodzajTransakcji.FormattingEnabled = true;
            this.comboBoxRodzajTransakcji.TabIndex = 39;
            this.comboBoxRodzajTransakcji.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(8, 266);
            this.label17.Name = "label17";
            this.label17.TabIndex = 40;
            this.label17.Text = "Ceny liczone od:";
            // 
            // comboBoxCenyLiczoneOd
            // 
            this.comboBoxCenyLiczoneOd.Items.AddRange(new object[] {
            "Domyślnie (wg Subiekta)",
            "Od cen netto",
            "Od cen brutto"});
            this.comboBoxCenyLiczoneOd.Location = new System.Drawing.Point(118, 263);
            this.comboBoxCenyLiczoneOd.Name = "comboBoxCenyLiczoneOd";
            this.comboBoxCenyLiczoneOd.Size = new System.Drawing.Size(184, 21);
            this.comboBoxCenyLiczoneOd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCenyLiczoneOd.FormattingEnabled = true;
            this.comboBoxCenyLiczoneOd.TabIndex = 41;
            this.comboBoxCenyLiczoneOd.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 294);
            this.label3.Name = "label3";
            this.label3.TabIndex = 42;
            this.label3.Text = "Nagłówek, pola własne:";
            // 
            // buttonNaglowek
            // 
            this.buttonNaglowek.Location = new System.Drawing.Point(130, 289);
            this.buttonNaglowek.Name = "buttonNaglowek";
            this.buttonNaglowek.Size = new System.Drawing.Size(172, 23);
            this.buttonNaglowek.TabIndex = 43;
            this.buttonNaglowek.Text = "Nagłówek dokumentu…";
            this.buttonNaglowek.UseVisualStyleBackColor = true;
            this.buttonNaglowek.Click += new System.EventHandler(this.buttonNaglowek_Click);
            // 
            // labelNaglowekInfo
            // 
            this.labelNaglowekInfo.Location = new System.Drawing.Point(8, 317);
            this.labelNaglowekInfo.Name = "labelNaglowekInfo";
            this.labelNaglowekInfo.Size = new System.Drawing.Size(294, 68);
            this.labelNaglowekInfo.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelNaglowekInfo.TabIndex = 44;
            this.labelNaglowekInfo.Text = "";
            // 
            // buttonPrzygotuj
            // 
            this.buttonPrzygotuj.Location = new System.Drawing.Point(8, 389);
            this.buttonPrzygotuj.Name = "buttonPrzygotuj";
            this.buttonPrzygotuj.Size = new System.Drawing.Size(294, 26);
            this.buttonPrzygotuj.TabIndex = 45;
            this.buttonPrzygotuj.Text = "Przygotuj dokument (podgląd w Subiekcie)";
            this.buttonPrzygotuj.UseVisualStyleBackColor = true;
            this.buttonPrzygotuj.Click += new System.EventHandler(this.buttonPrzygotuj_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.radioButtonTrybNowyDok);
            this.groupBox5.Controls.Add(this.radioButtonTrybUzupelnij);
            this.groupBox5.Location = new System.Drawing.Point(3, 429);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(310, 46);
            this.groupBox5.TabIndex = 49;
            this.groupBox5.Text = "Tryb importu";
            // 
            // radioButtonTrybNowyDok
            // 
            this.radioButtonTrybNowyDok.Checked = true;
            this.radioButtonTrybNowyDok.AutoSize = true;
            this.radioButtonTrybNowyDok.Location = new System.Drawing.Point(10, 20);
            this.radioButtonTrybNowyDok.Name = "radioButtonTrybNowyDok";
            this.radioButtonTrybNowyDok.TabStop = true;
            this.radioButtonTrybNowyDok.TabIndex = 47;
            this.radioButtonTrybNowyDok.Text = "Nowy dokument";
            this.radioButtonTrybNowyDok.UseVisualStyleBackColor = true;
            this.radioButtonTrybNowyDok.CheckedChanged += new System.EventHandler(this.radioButtonTryb_CheckedChanged);
            // 
            // radioButtonTrybUzupelnij
            // 
            this.radioButtonTrybUzupelnij.AutoSize = true;
            this.radioButtonTrybUzupelnij.Location = new System.Drawing.Point(150, 20);
            this.radioButtonTrybUzupelnij.Name = "radioButtonTrybUzupelnij";
            this.radioButtonTrybUzupelnij.TabIndex = 48;
            this.radioButtonTrybUzupelnij.Text = "Uzupełnij istniejący";
            this.radioButtonTrybUzupelnij.UseVisualStyleBackColor = true;
            this.radioButtonTrybUzupelnij.CheckedChanged += new System.EventHandler(this.radioButtonTryb_CheckedChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Location = new System.Drawing.Point(318, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(308, 314);
            this.tabControl1.TabIndex = 73;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(300, 288);
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.TabIndex = 65;
            this.tabPage1.Text = "Opcje importu";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.comboBoxRozpoznajTw);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.comboBoxGdyBrakTw);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.numericUpDownIlosc);
            this.groupBox4.Controls.Add(this.checkBoxAktualizuj);
            this.groupBox4.Controls.Add(this.checkBoxDoliczajAkcyze);
            this.groupBox4.Controls.Add(this.checkBoxDodawajPowiazane);
            this.groupBox4.Controls.Add(this.checkBoxPomijajZeroweIlosci);
            this.groupBox4.Controls.Add(this.checkBoxWylaczAnalizeCen);
            this.groupBox4.Controls.Add(this.checkBoxFormatAngielski);
            this.groupBox4.Controls.Add(this.checkBoxDoliczajKaucje);
            this.groupBox4.Controls.Add(this.checkBoxOdliczajKaucjeOdWartosci);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Location = new System.Drawing.Point(3, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(294, 282);
            this.groupBox4.TabIndex = 64;
            this.groupBox4.Text = "Towary";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 23);
            this.label12.Name = "label12";
            this.label12.TabIndex = 50;
            this.label12.Text = "Rozpoznaj towar po:";
            // 
            // comboBoxRozpoznajTw
            // 
            this.comboBoxRozpoznajTw.Items.AddRange(new object[] {
            "Symbol",
            "Symbol u dostawcy",
            "Nazwa",
            "Kod Kreskowy",
            "PLU",
            "PW1",
            "PW2",
            "PW3",
            "PW4",
            "PW5",
            "PW6",
            "PW7",
            "PW8",
            "PW dowolne"});
            this.comboBoxRozpoznajTw.Location = new System.Drawing.Point(122, 20);
            this.comboBoxRozpoznajTw.Name = "comboBoxRozpoznajTw";
            this.comboBoxRozpoznajTw.Size = new System.Drawing.Size(168, 21);
            this.comboBoxRozpoznajTw.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRozpoznajTw.FormattingEnabled = true;
            this.comboBoxRozpoznajTw.TabIndex = 51;
            this.comboBoxRozpoznajTw.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 50);
            this.label11.Name = "label11";
            this.label11.TabIndex = 52;
            this.label11.Text = "Gdy brak towaru:";
            // 
            // comboBoxGdyBrakTw
            // 
            this.comboBoxGdyBrakTw.Items.AddRange(new object[] {
            "Pomiń towar",
            "Dodaj automatycznie",
            "Dodaj ręcznie",
            "Dodaj jako usługę jednorazową"});
            this.comboBoxGdyBrakTw.Location = new System.Drawing.Point(122, 47);
            this.comboBoxGdyBrakTw.Name = "comboBoxGdyBrakTw";
            this.comboBoxGdyBrakTw.Size = new System.Drawing.Size(168, 21);
            this.comboBoxGdyBrakTw.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGdyBrakTw.FormattingEnabled = true;
            this.comboBoxGdyBrakTw.DropDownWidth = 200;
            this.comboBoxGdyBrakTw.TabIndex = 53;
            this.comboBoxGdyBrakTw.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 77);
            this.label2.Name = "label2";
            this.label2.TabIndex = 54;
            this.label2.Text = "Ilość gdy brak w pliku:";
            // 
            // numericUpDownIlosc
            // 
            this.numericUpDownIlosc.Location = new System.Drawing.Point(122, 74);
            this.numericUpDownIlosc.Name = "numericUpDownIlosc";
            this.numericUpDownIlosc.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownIlosc.DecimalPlaces = 2;
            this.numericUpDownIlosc.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numericUpDownIlosc.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownIlosc.TabIndex = 55;
            // 
            // checkBoxAktualizuj
            // 
            this.checkBoxAktualizuj.AutoSize = true;
            this.checkBoxAktualizuj.Location = new System.Drawing.Point(8, 100);
            this.checkBoxAktualizuj.Name = "checkBoxAktualizuj";
            this.checkBoxAktualizuj.TabIndex = 56;
            this.checkBoxAktualizuj.Text = "Aktualizuj dane istniejących towarów";
            this.checkBoxAktualizuj.UseVisualStyleBackColor = true;
            this.checkBoxAktualizuj.CheckedChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // checkBoxDoliczajAkcyze
            // 
            this.checkBoxDoliczajAkcyze.AutoSize = true;
            this.checkBoxDoliczajAkcyze.Location = new System.Drawing.Point(8, 121);
            this.checkBoxDoliczajAkcyze.Name = "checkBoxDoliczajAkcyze";
            this.checkBoxDoliczajAkcyze.TabIndex = 57;
            this.checkBoxDoliczajAkcyze.Text = "Doliczaj akcyzę";
            this.checkBoxDoliczajAkcyze.UseVisualStyleBackColor = true;
            this.checkBoxDoliczajAkcyze.CheckedChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // checkBoxDodawajPowiazane
            // 
            this.checkBoxDodawajPowiazane.AutoSize = true;
            this.checkBoxDodawajPowiazane.Location = new System.Drawing.Point(8, 142);
            this.checkBoxDodawajPowiazane.Name = "checkBoxDodawajPowiazane";
            this.checkBoxDodawajPowiazane.TabIndex = 58;
            this.checkBoxDodawajPowiazane.Text = "Dodawaj asortyment powiązany";
            this.checkBoxDodawajPowiazane.UseVisualStyleBackColor = true;
            this.checkBoxDodawajPowiazane.CheckedChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // checkBoxPomijajZeroweIlosci
            // 
            this.checkBoxPomijajZeroweIlosci.AutoSize = true;
            this.checkBoxPomijajZeroweIlosci.Location = new System.Drawing.Point(8, 163);
            this.checkBoxPomijajZeroweIlosci.Name = "checkBoxPomijajZeroweIlosci";
            this.checkBoxPomijajZeroweIlosci.TabIndex = 59;
            this.checkBoxPomijajZeroweIlosci.Text = "Pomijaj pozycje z zerową ilością";
            this.checkBoxPomijajZeroweIlosci.UseVisualStyleBackColor = true;
            this.checkBoxPomijajZeroweIlosci.CheckedChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // checkBoxWylaczAnalizeCen
            // 
            this.checkBoxWylaczAnalizeCen.AutoSize = true;
            this.checkBoxWylaczAnalizeCen.Location = new System.Drawing.Point(8, 184);
            this.checkBoxWylaczAnalizeCen.Name = "checkBoxWylaczAnalizeCen";
            this.checkBoxWylaczAnalizeCen.TabIndex = 60;
            this.checkBoxWylaczAnalizeCen.Text = "Wyłącz analizę cen";
            this.checkBoxWylaczAnalizeCen.UseVisualStyleBackColor = true;
            this.checkBoxWylaczAnalizeCen.CheckedChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // checkBoxFormatAngielski
            // 
            this.checkBoxFormatAngielski.AutoSize = true;
            this.checkBoxFormatAngielski.Location = new System.Drawing.Point(8, 205);
            this.checkBoxFormatAngielski.Name = "checkBoxFormatAngielski";
            this.checkBoxFormatAngielski.TabIndex = 61;
            this.checkBoxFormatAngielski.Text = "Liczby w formacie angielskim (1,234.56)";
            this.checkBoxFormatAngielski.UseVisualStyleBackColor = true;
            this.checkBoxFormatAngielski.Click += new System.EventHandler(this.WymagaAllIn_CheckBoxFormatAngielski_Click);
            // 
            // checkBoxDoliczajKaucje
            // 
            this.checkBoxDoliczajKaucje.AutoSize = true;
            this.checkBoxDoliczajKaucje.Location = new System.Drawing.Point(8, 226);
            this.checkBoxDoliczajKaucje.Name = "checkBoxDoliczajKaucje";
            this.checkBoxDoliczajKaucje.TabIndex = 62;
            this.checkBoxDoliczajKaucje.Text = "Doliczaj kaucję (system kaucyjny)";
            this.checkBoxDoliczajKaucje.UseVisualStyleBackColor = true;
            this.checkBoxDoliczajKaucje.Click += new System.EventHandler(this.WymagaAllIn_CheckBoxFormatAngielski_Click);
            // 
            // checkBoxOdliczajKaucjeOdWartosci
            // 
            this.checkBoxOdliczajKaucjeOdWartosci.AutoSize = true;
            this.checkBoxOdliczajKaucjeOdWartosci.Location = new System.Drawing.Point(8, 247);
            this.checkBoxOdliczajKaucjeOdWartosci.Name = "checkBoxOdliczajKaucjeOdWartosci";
            this.checkBoxOdliczajKaucjeOdWartosci.TabIndex = 63;
            this.checkBoxOdliczajKaucjeOdWartosci.Text = "Odliczaj kaucję od wartości pozycji";
            this.checkBoxOdliczajKaucjeOdWartosci.UseVisualStyleBackColor = true;
            this.checkBoxOdliczajKaucjeOdWartosci.Click += new System.EventHandler(this.WymagaAllIn_CheckBoxFormatAngielski_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBoxFormaDokumentu);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(300, 288);
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.TabIndex = 72;
            this.tabPage2.Text = "KSeF";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBoxFormaDokumentu
            // 
            this.groupBoxFormaDokumentu.Controls.Add(this.radioButtonFormaDokAutomatyczna);
            this.groupBoxFormaDokumentu.Controls.Add(this.radioButtonFormaDokDoKSeF);
            this.groupBoxFormaDokumentu.Controls.Add(this.radioButtonFormaDokTradycyjna);
            this.groupBoxFormaDokumentu.Controls.Add(this.label18);
            this.groupBoxFormaDokumentu.Controls.Add(this.textBoxDoDokKSeFNumer);
            this.groupBoxFormaDokumentu.Location = new System.Drawing.Point(6, 6);
            this.groupBoxFormaDokumentu.Name = "groupBoxFormaDokumentu";
            this.groupBoxFormaDokumentu.Size = new System.Drawing.Size(288, 148);
            this.groupBoxFormaDokumentu.TabIndex = 71;
            this.groupBoxFormaDokumentu.Text = "Forma dokumentu";
            // 
            // radioButtonFormaDokAutomatyczna
            // 
            this.radioButtonFormaDokAutomatyczna.Checked = true;
            this.radioButtonFormaDokAutomatyczna.AutoSize = true;
            this.radioButtonFormaDokAutomatyczna.Location = new System.Drawing.Point(10, 20);
            this.radioButtonFormaDokAutomatyczna.Name = "radioButtonFormaDokAutomatyczna";
            this.radioButtonFormaDokAutomatyczna.TabStop = true;
            this.radioButtonFormaDokAutomatyczna.TabIndex = 66;
            this.radioButtonFormaDokAutomatyczna.Text = "Automatyczna (wg ustawień Subiekta)";
            this.radioButtonFormaDokAutomatyczna.UseVisualStyleBackColor = true;
            this.radioButtonFormaDokAutomatyczna.CheckedChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // radioButtonFormaDokDoKSeF
            // 
            this.radioButtonFormaDokDoKSeF.AutoSize = true;
            this.radioButtonFormaDokDoKSeF.Location = new System.Drawing.Point(10, 43);
            this.radioButtonFormaDokDoKSeF.Name = "radioButtonFormaDokDoKSeF";
            this.radioButtonFormaDokDoKSeF.TabIndex = 67;
            this.radioButtonFormaDokDoKSeF.Text = "Do KSeF (faktura ustrukturyzowana)";
            this.radioButtonFormaDokDoKSeF.UseVisualStyleBackColor = true;
            this.radioButtonFormaDokDoKSeF.Click += new System.EventHandler(this.WymagaAllIn_RadioClick);
            // 
            // radioButtonFormaDokTradycyjna
            // 
            this.radioButtonFormaDokTradycyjna.AutoSize = true;
            this.radioButtonFormaDokTradycyjna.Location = new System.Drawing.Point(10, 66);
            this.radioButtonFormaDokTradycyjna.Name = "radioButtonFormaDokTradycyjna";
            this.radioButtonFormaDokTradycyjna.TabIndex = 68;
            this.radioButtonFormaDokTradycyjna.Text = "Tradycyjna (poza KSeF)";
            this.radioButtonFormaDokTradycyjna.UseVisualStyleBackColor = true;
            this.radioButtonFormaDokTradycyjna.Click += new System.EventHandler(this.WymagaAllIn_RadioClick);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 96);
            this.label18.Name = "label18";
            this.label18.TabIndex = 69;
            this.label18.Text = "Numer KSeF dokumentu (tylko FZ):";
            // 
            // textBoxDoDokKSeFNumer
            // 
            this.textBoxDoDokKSeFNumer.Location = new System.Drawing.Point(10, 114);
            this.textBoxDoDokKSeFNumer.Name = "textBoxDoDokKSeFNumer";
            this.textBoxDoDokKSeFNumer.Size = new System.Drawing.Size(268, 20);
            this.textBoxDoDokKSeFNumer.TabIndex = 70;
            this.textBoxDoDokKSeFNumer.TextChanged += new System.EventHandler(this.WymagaAllIn_TextChanged);
            // 
            // panelManagerProfili
            // 
            this.panelManagerProfili.Controls.Add(this.label24);
            this.panelManagerProfili.Controls.Add(this.listZapisaneProfile);
            this.panelManagerProfili.Controls.Add(this.btnDodajProfil);
            this.panelManagerProfili.Controls.Add(this.btnUsunProfil);
            this.panelManagerProfili.Controls.Add(this.btnPrzesunWgore);
            this.panelManagerProfili.Controls.Add(this.btnPrzesunWdol);
            this.panelManagerProfili.Controls.Add(this.checkBoxMpNieWczytujPliku);
            this.panelManagerProfili.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelManagerProfili.Location = new System.Drawing.Point(318, 322);
            this.panelManagerProfili.Name = "panelManagerProfili";
            this.panelManagerProfili.Size = new System.Drawing.Size(308, 212);
            this.panelManagerProfili.TabIndex = 81;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(4, 4);
            this.label24.Name = "label24";
            this.label24.TabIndex = 74;
            this.label24.Text = "Profile importu:";
            // 
            // listZapisaneProfile
            // 
            this.listZapisaneProfile.Location = new System.Drawing.Point(4, 22);
            this.listZapisaneProfile.Name = "listZapisaneProfile";
            this.listZapisaneProfile.Size = new System.Drawing.Size(200, 147);
            this.listZapisaneProfile.FormattingEnabled = true;
            this.listZapisaneProfile.TabIndex = 75;
            this.listZapisaneProfile.DoubleClick += new System.EventHandler(this.listZapisaneProfile_DoubleClick);
            // 
            // btnDodajProfil
            // 
            this.btnDodajProfil.Location = new System.Drawing.Point(210, 22);
            this.btnDodajProfil.Name = "btnDodajProfil";
            this.btnDodajProfil.Size = new System.Drawing.Size(90, 25);
            this.btnDodajProfil.TabIndex = 76;
            this.btnDodajProfil.Text = "Dodaj profil";
            this.btnDodajProfil.UseVisualStyleBackColor = true;
            this.btnDodajProfil.Click += new System.EventHandler(this.btnDodajProfil_Click);
            // 
            // btnUsunProfil
            // 
            this.btnUsunProfil.Location = new System.Drawing.Point(210, 51);
            this.btnUsunProfil.Name = "btnUsunProfil";
            this.btnUsunProfil.Size = new System.Drawing.Size(90, 25);
            this.btnUsunProfil.TabIndex = 77;
            this.btnUsunProfil.Text = "Usuń profil";
            this.btnUsunProfil.UseVisualStyleBackColor = true;
            this.btnUsunProfil.Click += new System.EventHandler(this.btnUsunProfil_Click);
            // 
            // btnPrzesunWgore
            // 
            this.btnPrzesunWgore.Location = new System.Drawing.Point(210, 80);
            this.btnPrzesunWgore.Name = "btnPrzesunWgore";
            this.btnPrzesunWgore.Size = new System.Drawing.Size(90, 25);
            this.btnPrzesunWgore.TabIndex = 78;
            this.btnPrzesunWgore.Text = "W górę";
            this.btnPrzesunWgore.UseVisualStyleBackColor = true;
            this.btnPrzesunWgore.Click += new System.EventHandler(this.btnPrzesunWgore_Click);
            // 
            // btnPrzesunWdol
            // 
            this.btnPrzesunWdol.Location = new System.Drawing.Point(210, 109);
            this.btnPrzesunWdol.Name = "btnPrzesunWdol";
            this.btnPrzesunWdol.Size = new System.Drawing.Size(90, 25);
            this.btnPrzesunWdol.TabIndex = 79;
            this.btnPrzesunWdol.Text = "W dół";
            this.btnPrzesunWdol.UseVisualStyleBackColor = true;
            this.btnPrzesunWdol.Click += new System.EventHandler(this.btnPrzesunWdol_Click);
            // 
            // checkBoxMpNieWczytujPliku
            // 
            this.checkBoxMpNieWczytujPliku.AutoSize = true;
            this.checkBoxMpNieWczytujPliku.Location = new System.Drawing.Point(6, 175);
            this.checkBoxMpNieWczytujPliku.Name = "checkBoxMpNieWczytujPliku";
            this.checkBoxMpNieWczytujPliku.TabIndex = 80;
            this.checkBoxMpNieWczytujPliku.Text = "Nie wczytuj pliku zapisanego w profilu";
            this.checkBoxMpNieWczytujPliku.UseVisualStyleBackColor = true;
            // 
            // panelDol
            // 
            this.panelDol.Controls.Add(this.panelProgress);
            this.panelDol.Controls.Add(this.panelWyslij);
            this.panelDol.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelDol.Location = new System.Drawing.Point(0, 640);
            this.panelDol.Name = "panelDol";
            this.panelDol.Size = new System.Drawing.Size(1000, 60);
            this.panelDol.TabIndex = 92;
            // 
            // panelProgress
            // 
            this.panelProgress.Controls.Add(this.progressBar1);
            this.panelProgress.Controls.Add(this.labelOpisPrac);
            this.panelProgress.Controls.Add(this.checkBoxWyswietlPrzedZapisem);
            this.panelProgress.Controls.Add(this.importBtn);
            this.panelProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelProgress.Location = new System.Drawing.Point(0, 0);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(750, 60);
            this.panelProgress.TabIndex = 87;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(8, 8);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(330, 20);
            this.progressBar1.TabIndex = 83;
            // 
            // labelOpisPrac
            // 
            this.labelOpisPrac.Location = new System.Drawing.Point(8, 34);
            this.labelOpisPrac.Name = "labelOpisPrac";
            this.labelOpisPrac.Size = new System.Drawing.Size(330, 18);
            this.labelOpisPrac.TabIndex = 84;
            this.labelOpisPrac.Text = "";
            // 
            // checkBoxWyswietlPrzedZapisem
            // 
            this.checkBoxWyswietlPrzedZapisem.AutoSize = true;
            this.checkBoxWyswietlPrzedZapisem.Location = new System.Drawing.Point(350, 18);
            this.checkBoxWyswietlPrzedZapisem.Name = "checkBoxWyswietlPrzedZapisem";
            this.checkBoxWyswietlPrzedZapisem.TabIndex = 85;
            this.checkBoxWyswietlPrzedZapisem.Text = "Wyświetl dokument przed zapisem";
            this.checkBoxWyswietlPrzedZapisem.UseVisualStyleBackColor = true;
            // 
            // importBtn
            // 
            this.importBtn.Location = new System.Drawing.Point(602, 8);
            this.importBtn.Name = "importBtn";
            this.importBtn.Size = new System.Drawing.Size(140, 44);
            this.importBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.importBtn.TabIndex = 86;
            this.importBtn.Text = "Importuj";
            this.importBtn.UseVisualStyleBackColor = true;
            this.importBtn.Click += new System.EventHandler(this.importBtn_Click);
            // 
            // panelWyslij
            // 
            this.panelWyslij.Controls.Add(this.label20);
            this.panelWyslij.Controls.Add(this.labelZglosBlad);
            this.panelWyslij.Controls.Add(this.labelWyslijSugestie);
            this.panelWyslij.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelWyslij.Location = new System.Drawing.Point(750, 0);
            this.panelWyslij.Name = "panelWyslij";
            this.panelWyslij.Size = new System.Drawing.Size(250, 60);
            this.panelWyslij.TabIndex = 91;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(8, 10);
            this.label20.Name = "label20";
            this.label20.TabIndex = 88;
            this.label20.Text = "Masz uwagi do programu?";
            // 
            // labelZglosBlad
            // 
            this.labelZglosBlad.AutoSize = true;
            this.labelZglosBlad.Location = new System.Drawing.Point(8, 32);
            this.labelZglosBlad.Name = "labelZglosBlad";
            this.labelZglosBlad.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelZglosBlad.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelZglosBlad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelZglosBlad.TabIndex = 89;
            this.labelZglosBlad.Text = "Zgłoś błąd";
            this.labelZglosBlad.Click += new System.EventHandler(this.labelZglosBlad_Click);
            // 
            // labelWyslijSugestie
            // 
            this.labelWyslijSugestie.AutoSize = true;
            this.labelWyslijSugestie.Location = new System.Drawing.Point(100, 32);
            this.labelWyslijSugestie.Name = "labelWyslijSugestie";
            this.labelWyslijSugestie.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelWyslijSugestie.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelWyslijSugestie.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelWyslijSugestie.TabIndex = 90;
            this.labelWyslijSugestie.Text = "Wyślij sugestię";
            this.labelWyslijSugestie.Click += new System.EventHandler(this.labelWyslijSugestie_Click);
            // 
            // panelGora
            // 
            this.panelGora.Controls.Add(this.groupBox1);
            this.panelGora.Controls.Add(this.pictureBox1);
            this.panelGora.Controls.Add(this.labelPanelTop);
            this.panelGora.Controls.Add(this.linkLabel1);
            this.panelGora.Controls.Add(this.linkLabel2);
            this.panelGora.Controls.Add(this.linkLabelAllInclusive);
            this.panelGora.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGora.Name = "panelGora";
            this.panelGora.Size = new System.Drawing.Size(1000, 96);
            this.panelGora.TabIndex = 16;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.przegladajbt);
            this.groupBox1.Controls.Add(this.wczytajbt);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.arkuszeCombo);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.numericUpDownOdWiersza);
            this.groupBox1.Controls.Add(this.buttonOtworzSchemat);
            this.groupBox1.Controls.Add(this.buttonZapiszSchemat);
            this.groupBox1.Controls.Add(this.buttonWyczysc);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(692, 84);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.Text = "Plik z danymi (Excel / CSV)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 22);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Plik:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(50, 19);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(420, 20);
            this.textBox1.TabIndex = 1;
            // 
            // przegladajbt
            // 
            this.przegladajbt.Location = new System.Drawing.Point(476, 17);
            this.przegladajbt.Name = "przegladajbt";
            this.przegladajbt.Size = new System.Drawing.Size(100, 23);
            this.przegladajbt.TabIndex = 2;
            this.przegladajbt.Text = "Przeglądaj…";
            this.przegladajbt.UseVisualStyleBackColor = true;
            this.przegladajbt.Click += new System.EventHandler(this.przegladajbt_Click);
            // 
            // wczytajbt
            // 
            this.wczytajbt.Location = new System.Drawing.Point(582, 17);
            this.wczytajbt.Name = "wczytajbt";
            this.wczytajbt.Size = new System.Drawing.Size(100, 23);
            this.wczytajbt.TabIndex = 3;
            this.wczytajbt.Text = "Wczytaj";
            this.wczytajbt.UseVisualStyleBackColor = true;
            this.wczytajbt.Click += new System.EventHandler(this.wczytajbt_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 52);
            this.label5.Name = "label5";
            this.label5.TabIndex = 4;
            this.label5.Text = "Arkusz:";
            // 
            // arkuszeCombo
            // 
            this.arkuszeCombo.Location = new System.Drawing.Point(50, 49);
            this.arkuszeCombo.Name = "arkuszeCombo";
            this.arkuszeCombo.Size = new System.Drawing.Size(160, 21);
            this.arkuszeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.arkuszeCombo.FormattingEnabled = true;
            this.arkuszeCombo.TabIndex = 5;
            this.arkuszeCombo.SelectedIndexChanged += new System.EventHandler(this.arkuszeCombo_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(216, 52);
            this.label15.Name = "label15";
            this.label15.TabIndex = 6;
            this.label15.Text = "od wiersza:";
            // 
            // numericUpDownOdWiersza
            // 
            this.numericUpDownOdWiersza.Location = new System.Drawing.Point(278, 49);
            this.numericUpDownOdWiersza.Name = "numericUpDownOdWiersza";
            this.numericUpDownOdWiersza.Size = new System.Drawing.Size(66, 20);
            this.numericUpDownOdWiersza.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownOdWiersza.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownOdWiersza.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownOdWiersza.TabIndex = 7;
            this.numericUpDownOdWiersza.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // buttonOtworzSchemat
            // 
            this.buttonOtworzSchemat.Location = new System.Drawing.Point(352, 47);
            this.buttonOtworzSchemat.Name = "buttonOtworzSchemat";
            this.buttonOtworzSchemat.Size = new System.Drawing.Size(110, 23);
            this.buttonOtworzSchemat.TabIndex = 8;
            this.buttonOtworzSchemat.Text = "Otwórz schemat";
            this.buttonOtworzSchemat.UseVisualStyleBackColor = true;
            this.buttonOtworzSchemat.Click += new System.EventHandler(this.buttonOtworzSchemat_Click);
            // 
            // buttonZapiszSchemat
            // 
            this.buttonZapiszSchemat.Location = new System.Drawing.Point(466, 47);
            this.buttonZapiszSchemat.Name = "buttonZapiszSchemat";
            this.buttonZapiszSchemat.Size = new System.Drawing.Size(110, 23);
            this.buttonZapiszSchemat.TabIndex = 9;
            this.buttonZapiszSchemat.Text = "Zapisz schemat";
            this.buttonZapiszSchemat.UseVisualStyleBackColor = true;
            this.buttonZapiszSchemat.Click += new System.EventHandler(this.buttonZapiszSchemat_Click);
            // 
            // buttonWyczysc
            // 
            this.buttonWyczysc.Location = new System.Drawing.Point(582, 47);
            this.buttonWyczysc.Name = "buttonWyczysc";
            this.buttonWyczysc.Size = new System.Drawing.Size(100, 23);
            this.buttonWyczysc.TabIndex = 10;
            this.buttonWyczysc.Text = "Wyczyść";
            this.buttonWyczysc.UseVisualStyleBackColor = true;
            this.buttonWyczysc.Click += new System.EventHandler(this.buttonWyczysc_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(700, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(130, 84);
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // labelPanelTop
            // 
            this.labelPanelTop.Location = new System.Drawing.Point(836, 6);
            this.labelPanelTop.Name = "labelPanelTop";
            this.labelPanelTop.Size = new System.Drawing.Size(160, 32);
            this.labelPanelTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelPanelTop.TabIndex = 12;
            this.labelPanelTop.Text = "Subiekt GT\r\nImporter Dokumentu";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(836, 40);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabIndex = 13;
            this.linkLabel1.Text = "Wersja";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(836, 58);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.TabIndex = 14;
            this.linkLabel2.Text = "Kontakt (e-mail)";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // linkLabelAllInclusive
            // 
            this.linkLabelAllInclusive.AutoSize = true;
            this.linkLabelAllInclusive.Location = new System.Drawing.Point(836, 76);
            this.linkLabelAllInclusive.Name = "linkLabelAllInclusive";
            this.linkLabelAllInclusive.TabIndex = 15;
            this.linkLabelAllInclusive.Text = "Pakiet All Inclusive";
            this.linkLabelAllInclusive.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAllInclusive_LinkClicked);
            // 
            // openExcelFile
            // 
            this.openExcelFile.Filter = "Wszystkie dostępne |*.xlsx;*.xls;*.csv;*.txt;*.fpp; | Skoroszyt Excel (*.xlsx)|*.xlsx| Skoroszyt Excel 97-2003 (*.xls)|*.xls| Pliki CSV (*.csv)|*.csv;*.txt;*.fpp";
            // 
            // twTowarBindingSource
            // 
            // 
            // updateWorker
            // 
            // 
            // importWorker
            // 
            // 
            // updImpWorker
            // 
            // 
            // Wizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.panelPrawy);
            this.Controls.Add(this.panelDol);
            this.Controls.Add(this.panelGora);
            this.MinimumSize = new System.Drawing.Size(1016, 739);
            this.Name = "Wizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Subiekt GT Importer Dokumentu";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Wizard_FormClosing);
            this.Load += new System.EventHandler(this.Wizard_Load);
            this.groupBox2.ResumeLayout(false);
            this.panelDGV.ResumeLayout(false);
            this.panelDGV.PerformLayout();
            this.panelPrawy.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBoxFormaDokumentu.ResumeLayout(false);
            this.groupBoxFormaDokumentu.PerformLayout();
            this.panelManagerProfili.ResumeLayout(false);
            this.panelManagerProfili.PerformLayout();
            this.panelDol.ResumeLayout(false);
            this.panelProgress.ResumeLayout(false);
            this.panelProgress.PerformLayout();
            this.panelWyslij.ResumeLayout(false);
            this.panelWyslij.PerformLayout();
            this.panelGora.ResumeLayout(false);
            this.panelGora.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIlosc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOdWiersza)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.twTowarBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.LinkLabel linkLabel2;
    }
}
