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
            this.panelGora = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.przegladajbt = new System.Windows.Forms.Button();
            this.wczytajbt = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.arkuszeCombo = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.numericUpDownOdWiersza = new System.Windows.Forms.NumericUpDown();
            this.buttonOtworzSchemat = new System.Windows.Forms.Button();
            this.buttonZapiszSchemat = new System.Windows.Forms.Button();
            this.panelDGV = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.colExcel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSubiekt = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.label10 = new System.Windows.Forms.Label();
            this.buttonWyczysc = new System.Windows.Forms.Button();
            this.panelPrawy = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxTypDokumentu = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxRodzajTransakcji = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.comboBoxSkutekMag = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxMagazyn = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxWaluta = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.comboBoxCenyLiczoneOd = new System.Windows.Forms.ComboBox();
            this.checkBoxWyswietlPrzedZapisem = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.khTextBox = new System.Windows.Forms.TextBox();
            this.KontrahentComboBox = new System.Windows.Forms.ComboBox();
            this.buttonSzukajKh = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.nrDokTextBox = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.dateTimePickerDataWystawienia = new System.Windows.Forms.DateTimePicker();
            this.label16 = new System.Windows.Forms.Label();
            this.dateTimePickerDataMagazynowa = new System.Windows.Forms.DateTimePicker();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBoxRozpoznajTw = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBoxGdyBrakTw = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownIlosc = new System.Windows.Forms.NumericUpDown();
            this.checkBoxAktualizuj = new System.Windows.Forms.CheckBox();
            this.checkBoxPomijajZeroweIlosci = new System.Windows.Forms.CheckBox();
            this.checkBoxDodawajPowiazane = new System.Windows.Forms.CheckBox();
            this.checkBoxDoliczajAkcyze = new System.Windows.Forms.CheckBox();
            this.panelDol = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelWyslij = new System.Windows.Forms.Panel();
            this.labelZglosBlad = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.labelWyslijSugestie = new System.Windows.Forms.Label();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.buttonPrzygotuj = new System.Windows.Forms.Button();
            this.importBtn = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.labelWersja = new System.Windows.Forms.ToolStripStatusLabel();
            this.openExcelFile = new System.Windows.Forms.OpenFileDialog();
            this.twTowarBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.updateWorker = new System.ComponentModel.BackgroundWorker();
            this.importWorker = new System.ComponentModel.BackgroundWorker();
            this.updImpWorker = new System.ComponentModel.BackgroundWorker();
            this.panelGora.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOdWiersza)).BeginInit();
            this.panelDGV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panelPrawy.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIlosc)).BeginInit();
            this.panelDol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelWyslij.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.twTowarBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panelGora
            // 
            this.panelGora.Controls.Add(this.groupBox1);
            this.panelGora.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGora.Location = new System.Drawing.Point(0, 0);
            this.panelGora.Name = "panelGora";
            this.panelGora.Padding = new System.Windows.Forms.Padding(6, 4, 6, 0);
            this.panelGora.Size = new System.Drawing.Size(1000, 84);
            this.panelGora.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.przegladajbt);
            this.groupBox1.Controls.Add(this.wczytajbt);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.arkuszeCombo);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.numericUpDownOdWiersza);
            this.groupBox1.Controls.Add(this.buttonOtworzSchemat);
            this.groupBox1.Controls.Add(this.buttonZapiszSchemat);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(6, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(988, 80);
            this.groupBox1.Text = "Plik";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 22);
            this.label3.Name = "label3";
            this.label3.Text = "Plik:";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(60, 19);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(654, 20);
            // 
            // przegladajbt
            // 
            this.przegladajbt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.przegladajbt.Location = new System.Drawing.Point(720, 17);
            this.przegladajbt.Name = "przegladajbt";
            this.przegladajbt.Size = new System.Drawing.Size(125, 23);
            this.przegladajbt.Text = "Przeglądaj...";
            this.przegladajbt.UseVisualStyleBackColor = true;
            this.przegladajbt.Click += new System.EventHandler(this.przegladajbt_Click);
            // 
            // wczytajbt
            // 
            this.wczytajbt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.wczytajbt.Location = new System.Drawing.Point(851, 17);
            this.wczytajbt.Name = "wczytajbt";
            this.wczytajbt.Size = new System.Drawing.Size(125, 23);
            this.wczytajbt.Text = "Wczytaj";
            this.wczytajbt.UseVisualStyleBackColor = true;
            this.wczytajbt.Click += new System.EventHandler(this.wczytajbt_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 51);
            this.label7.Name = "label7";
            this.label7.Text = "Arkusz:";
            // 
            // arkuszeCombo
            // 
            this.arkuszeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.arkuszeCombo.FormattingEnabled = true;
            this.arkuszeCombo.Location = new System.Drawing.Point(60, 48);
            this.arkuszeCombo.Name = "arkuszeCombo";
            this.arkuszeCombo.Size = new System.Drawing.Size(180, 21);
            this.arkuszeCombo.SelectedIndexChanged += new System.EventHandler(this.arkuszeCombo_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(256, 51);
            this.label15.Name = "label15";
            this.label15.Text = "Nagłówek w wierszu:";
            // 
            // numericUpDownOdWiersza
            // 
            this.numericUpDownOdWiersza.Location = new System.Drawing.Point(376, 49);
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
            this.numericUpDownOdWiersza.Name = "numericUpDownOdWiersza";
            this.numericUpDownOdWiersza.Size = new System.Drawing.Size(70, 20);
            this.numericUpDownOdWiersza.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // buttonOtworzSchemat
            // 
            this.buttonOtworzSchemat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOtworzSchemat.Location = new System.Drawing.Point(720, 46);
            this.buttonOtworzSchemat.Name = "buttonOtworzSchemat";
            this.buttonOtworzSchemat.Size = new System.Drawing.Size(125, 23);
            this.buttonOtworzSchemat.Text = "Otwórz schemat";
            this.buttonOtworzSchemat.UseVisualStyleBackColor = true;
            this.buttonOtworzSchemat.Click += new System.EventHandler(this.buttonOtworzSchemat_Click);
            // 
            // buttonZapiszSchemat
            // 
            this.buttonZapiszSchemat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonZapiszSchemat.Location = new System.Drawing.Point(851, 46);
            this.buttonZapiszSchemat.Name = "buttonZapiszSchemat";
            this.buttonZapiszSchemat.Size = new System.Drawing.Size(125, 23);
            this.buttonZapiszSchemat.Text = "Zapisz schemat";
            this.buttonZapiszSchemat.UseVisualStyleBackColor = true;
            this.buttonZapiszSchemat.Click += new System.EventHandler(this.buttonZapiszSchemat_Click);
            // 
            // panelDGV
            // 
            this.panelDGV.Controls.Add(this.dataGridView1);
            this.panelDGV.Controls.Add(this.label10);
            this.panelDGV.Controls.Add(this.buttonWyczysc);
            this.panelDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDGV.Location = new System.Drawing.Point(0, 84);
            this.panelDGV.Name = "panelDGV";
            this.panelDGV.Padding = new System.Windows.Forms.Padding(6, 4, 6, 36);
            this.panelDGV.Size = new System.Drawing.Size(640, 524);
            this.panelDGV.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colExcel,
            this.colSubiekt});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(6, 24);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(628, 464);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            // 
            // colExcel
            // 
            this.colExcel.HeaderText = "Kolumna w pliku";
            this.colExcel.Name = "colExcel";
            this.colExcel.ReadOnly = true;
            // 
            // colSubiekt
            // 
            this.colSubiekt.HeaderText = "Pole w Subiekcie";
            this.colSubiekt.Name = "colSubiekt";
            // 
            // label10
            // 
            this.label10.Dock = System.Windows.Forms.DockStyle.Top;
            this.label10.Location = new System.Drawing.Point(6, 4);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(628, 20);
            this.label10.Text = "Przypisanie kolumn:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonWyczysc
            // 
            this.buttonWyczysc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonWyczysc.Location = new System.Drawing.Point(6, 494);
            this.buttonWyczysc.Name = "buttonWyczysc";
            this.buttonWyczysc.Size = new System.Drawing.Size(100, 25);
            this.buttonWyczysc.Text = "Wyczyść";
            this.buttonWyczysc.UseVisualStyleBackColor = true;
            this.buttonWyczysc.Click += new System.EventHandler(this.buttonWyczysc_Click);
            // 
            // panelPrawy
            // 
            this.panelPrawy.AutoScroll = true;
            this.panelPrawy.Controls.Add(this.groupBox4);
            this.panelPrawy.Controls.Add(this.groupBox3);
            this.panelPrawy.Controls.Add(this.groupBox2);
            this.panelPrawy.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelPrawy.Location = new System.Drawing.Point(640, 84);
            this.panelPrawy.Name = "panelPrawy";
            this.panelPrawy.Padding = new System.Windows.Forms.Padding(0, 4, 6, 0);
            this.panelPrawy.Size = new System.Drawing.Size(360, 524);
            this.panelPrawy.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.comboBoxTypDokumentu);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.comboBoxRodzajTransakcji);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.comboBoxSkutekMag);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.comboBoxMagazyn);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.comboBoxWaluta);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.comboBoxCenyLiczoneOd);
            this.groupBox2.Controls.Add(this.checkBoxWyswietlPrzedZapisem);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(354, 198);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.Text = "Dokument";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 21);
            this.label8.Name = "label8";
            this.label8.Text = "Typ dokumentu:";
            // 
            // comboBoxTypDokumentu
            // 
            this.comboBoxTypDokumentu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTypDokumentu.FormattingEnabled = true;
            this.comboBoxTypDokumentu.Items.AddRange(new object[] {
            "(FZ) Faktura zakupu",
            "(PZ) Przyjęcie zewnętrzne",
            "(FS) Faktura sprzedaży",
            "(PA) Paragon",
            "(WZ) Wydanie zewnętrzne",
            "(PW) Przyjęcie wewnętrzne",
            "(RW) Rozchód wewnętrzny",
            "(ZD) Zamówienie do dostawcy",
            "(ZK) Zamówienie od klienta",
            "(IW) Inwentaryzacja"});
            this.comboBoxTypDokumentu.Location = new System.Drawing.Point(180, 18);
            this.comboBoxTypDokumentu.Name = "comboBoxTypDokumentu";
            this.comboBoxTypDokumentu.Size = new System.Drawing.Size(162, 21);
            this.comboBoxTypDokumentu.SelectedIndexChanged += new System.EventHandler(this.comboBoxTypDokumentu_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 47);
            this.label9.Name = "label9";
            this.label9.Text = "Rodzaj transakcji VAT:";
            // 
            // comboBoxRodzajTransakcji
            // 
            this.comboBoxRodzajTransakcji.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRodzajTransakcji.FormattingEnabled = true;
            this.comboBoxRodzajTransakcji.Location = new System.Drawing.Point(180, 44);
            this.comboBoxRodzajTransakcji.Name = "comboBoxRodzajTransakcji";
            this.comboBoxRodzajTransakcji.Size = new System.Drawing.Size(162, 21);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 73);
            this.label14.Name = "label14";
            this.label14.Text = "Skutek magazynowy:";
            // 
            // comboBoxSkutekMag
            // 
            this.comboBoxSkutekMag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSkutekMag.FormattingEnabled = true;
            this.comboBoxSkutekMag.Items.AddRange(new object[] {
            "Domyślny",
            "Wycofaj"});
            this.comboBoxSkutekMag.Location = new System.Drawing.Point(180, 70);
            this.comboBoxSkutekMag.Name = "comboBoxSkutekMag";
            this.comboBoxSkutekMag.Size = new System.Drawing.Size(162, 21);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 99);
            this.label6.Name = "label6";
            this.label6.Text = "Magazyn:";
            // 
            // comboBoxMagazyn
            // 
            this.comboBoxMagazyn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMagazyn.FormattingEnabled = true;
            this.comboBoxMagazyn.Location = new System.Drawing.Point(180, 96);
            this.comboBoxMagazyn.Name = "comboBoxMagazyn";
            this.comboBoxMagazyn.Size = new System.Drawing.Size(162, 21);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 125);
            this.label1.Name = "label1";
            this.label1.Text = "Waluta:";
            // 
            // comboBoxWaluta
            // 
            this.comboBoxWaluta.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWaluta.FormattingEnabled = true;
            this.comboBoxWaluta.Location = new System.Drawing.Point(180, 122);
            this.comboBoxWaluta.Name = "comboBoxWaluta";
            this.comboBoxWaluta.Size = new System.Drawing.Size(162, 21);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(8, 151);
            this.label17.Name = "label17";
            this.label17.Text = "Ceny liczone od:";
            // 
            // comboBoxCenyLiczoneOd
            // 
            this.comboBoxCenyLiczoneOd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCenyLiczoneOd.FormattingEnabled = true;
            this.comboBoxCenyLiczoneOd.Items.AddRange(new object[] {
            "Według ustawień dokumentu",
            "Od cen netto",
            "Od cen brutto"});
            this.comboBoxCenyLiczoneOd.Location = new System.Drawing.Point(180, 148);
            this.comboBoxCenyLiczoneOd.Name = "comboBoxCenyLiczoneOd";
            this.comboBoxCenyLiczoneOd.Size = new System.Drawing.Size(162, 21);
            // 
            // checkBoxWyswietlPrzedZapisem
            // 
            this.checkBoxWyswietlPrzedZapisem.AutoSize = true;
            this.checkBoxWyswietlPrzedZapisem.Location = new System.Drawing.Point(11, 175);
            this.checkBoxWyswietlPrzedZapisem.Name = "checkBoxWyswietlPrzedZapisem";
            this.checkBoxWyswietlPrzedZapisem.Text = "Wyświetl przed zapisem";
            this.checkBoxWyswietlPrzedZapisem.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.khTextBox);
            this.groupBox3.Controls.Add(this.KontrahentComboBox);
            this.groupBox3.Controls.Add(this.buttonSzukajKh);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.nrDokTextBox);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.dateTimePickerDataWystawienia);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.dateTimePickerDataMagazynowa);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 202);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(354, 124);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.Text = "Kontrahent i daty";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 21);
            this.label5.Name = "label5";
            this.label5.Text = "Kontrahent (symbol):";
            // 
            // khTextBox
            // 
            this.khTextBox.Location = new System.Drawing.Point(180, 18);
            this.khTextBox.Name = "khTextBox";
            this.khTextBox.Size = new System.Drawing.Size(100, 20);
            // 
            // KontrahentComboBox
            // 
            this.KontrahentComboBox.FormattingEnabled = true;
            this.KontrahentComboBox.Location = new System.Drawing.Point(180, 18);
            this.KontrahentComboBox.Name = "KontrahentComboBox";
            this.KontrahentComboBox.Size = new System.Drawing.Size(100, 21);
            this.KontrahentComboBox.Visible = false;
            // 
            // buttonSzukajKh
            // 
            this.buttonSzukajKh.Location = new System.Drawing.Point(284, 16);
            this.buttonSzukajKh.Name = "buttonSzukajKh";
            this.buttonSzukajKh.Size = new System.Drawing.Size(58, 23);
            this.buttonSzukajKh.Text = "Szukaj";
            this.buttonSzukajKh.UseVisualStyleBackColor = true;
            this.buttonSzukajKh.Click += new System.EventHandler(this.buttonSzukajKh_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 47);
            this.label4.Name = "label4";
            this.label4.Text = "Numer oryginalny:";
            // 
            // nrDokTextBox
            // 
            this.nrDokTextBox.Location = new System.Drawing.Point(180, 44);
            this.nrDokTextBox.Name = "nrDokTextBox";
            this.nrDokTextBox.Size = new System.Drawing.Size(162, 20);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 73);
            this.label13.Name = "label13";
            this.label13.Text = "Data wystawienia:";
            // 
            // dateTimePickerDataWystawienia
            // 
            this.dateTimePickerDataWystawienia.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerDataWystawienia.Location = new System.Drawing.Point(180, 70);
            this.dateTimePickerDataWystawienia.Name = "dateTimePickerDataWystawienia";
            this.dateTimePickerDataWystawienia.Size = new System.Drawing.Size(162, 20);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 99);
            this.label16.Name = "label16";
            this.label16.Text = "Data magazynowa / sprzedaży:";
            // 
            // dateTimePickerDataMagazynowa
            // 
            this.dateTimePickerDataMagazynowa.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerDataMagazynowa.Location = new System.Drawing.Point(180, 96);
            this.dateTimePickerDataMagazynowa.Name = "dateTimePickerDataMagazynowa";
            this.dateTimePickerDataMagazynowa.Size = new System.Drawing.Size(162, 20);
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
            this.groupBox4.Controls.Add(this.checkBoxPomijajZeroweIlosci);
            this.groupBox4.Controls.Add(this.checkBoxDodawajPowiazane);
            this.groupBox4.Controls.Add(this.checkBoxDoliczajAkcyze);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Location = new System.Drawing.Point(0, 326);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(354, 182);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.Text = "Towary";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 21);
            this.label12.Name = "label12";
            this.label12.Text = "Rozpoznaj towary według:";
            // 
            // comboBoxRozpoznajTw
            // 
            this.comboBoxRozpoznajTw.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRozpoznajTw.FormattingEnabled = true;
            this.comboBoxRozpoznajTw.Items.AddRange(new object[] {
            "Symbol",
            "Symbol Dostawcy",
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
            this.comboBoxRozpoznajTw.Location = new System.Drawing.Point(180, 18);
            this.comboBoxRozpoznajTw.Name = "comboBoxRozpoznajTw";
            this.comboBoxRozpoznajTw.Size = new System.Drawing.Size(162, 21);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 47);
            this.label11.Name = "label11";
            this.label11.Text = "Gdy brak towaru:";
            // 
            // comboBoxGdyBrakTw
            // 
            this.comboBoxGdyBrakTw.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGdyBrakTw.FormattingEnabled = true;
            this.comboBoxGdyBrakTw.Items.AddRange(new object[] {
            "Pomiń",
            "Dodaj automatycznie",
            "Dodaj ręcznie",
            "Dodaj jako usługę jednorazową"});
            this.comboBoxGdyBrakTw.Location = new System.Drawing.Point(180, 44);
            this.comboBoxGdyBrakTw.Name = "comboBoxGdyBrakTw";
            this.comboBoxGdyBrakTw.Size = new System.Drawing.Size(162, 21);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 73);
            this.label2.Name = "label2";
            this.label2.Text = "Domyślna ilość:";
            // 
            // numericUpDownIlosc
            // 
            this.numericUpDownIlosc.DecimalPlaces = 2;
            this.numericUpDownIlosc.Location = new System.Drawing.Point(180, 70);
            this.numericUpDownIlosc.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownIlosc.Name = "numericUpDownIlosc";
            this.numericUpDownIlosc.Size = new System.Drawing.Size(100, 20);
            this.numericUpDownIlosc.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // checkBoxAktualizuj
            // 
            this.checkBoxAktualizuj.AutoSize = true;
            this.checkBoxAktualizuj.Location = new System.Drawing.Point(11, 97);
            this.checkBoxAktualizuj.Name = "checkBoxAktualizuj";
            this.checkBoxAktualizuj.Text = "Aktualizuj dane towarów";
            this.checkBoxAktualizuj.UseVisualStyleBackColor = true;
            // 
            // checkBoxPomijajZeroweIlosci
            // 
            this.checkBoxPomijajZeroweIlosci.AutoSize = true;
            this.checkBoxPomijajZeroweIlosci.Location = new System.Drawing.Point(11, 117);
            this.checkBoxPomijajZeroweIlosci.Name = "checkBoxPomijajZeroweIlosci";
            this.checkBoxPomijajZeroweIlosci.Text = "Pomijaj zerowe ilości";
            this.checkBoxPomijajZeroweIlosci.UseVisualStyleBackColor = true;
            // 
            // checkBoxDodawajPowiazane
            // 
            this.checkBoxDodawajPowiazane.AutoSize = true;
            this.checkBoxDodawajPowiazane.Location = new System.Drawing.Point(11, 137);
            this.checkBoxDodawajPowiazane.Name = "checkBoxDodawajPowiazane";
            this.checkBoxDodawajPowiazane.Text = "Dodawaj asortyment powiązany";
            this.checkBoxDodawajPowiazane.UseVisualStyleBackColor = true;
            // 
            // checkBoxDoliczajAkcyze
            // 
            this.checkBoxDoliczajAkcyze.AutoSize = true;
            this.checkBoxDoliczajAkcyze.Location = new System.Drawing.Point(11, 157);
            this.checkBoxDoliczajAkcyze.Name = "checkBoxDoliczajAkcyze";
            this.checkBoxDoliczajAkcyze.Text = "Doliczaj akcyzę";
            this.checkBoxDoliczajAkcyze.UseVisualStyleBackColor = true;
            // 
            // panelDol
            // 
            this.panelDol.Controls.Add(this.pictureBox1);
            this.panelDol.Controls.Add(this.panelWyslij);
            this.panelDol.Controls.Add(this.linkLabel2);
            this.panelDol.Controls.Add(this.buttonPrzygotuj);
            this.panelDol.Controls.Add(this.importBtn);
            this.panelDol.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelDol.Location = new System.Drawing.Point(0, 608);
            this.panelDol.Name = "panelDol";
            this.panelDol.Size = new System.Drawing.Size(1000, 50);
            this.panelDol.TabIndex = 3;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(8, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 40);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabStop = false;
            // 
            // panelWyslij
            // 
            this.panelWyslij.Controls.Add(this.labelZglosBlad);
            this.panelWyslij.Controls.Add(this.label20);
            this.panelWyslij.Controls.Add(this.labelWyslijSugestie);
            this.panelWyslij.Location = new System.Drawing.Point(56, 8);
            this.panelWyslij.Name = "panelWyslij";
            this.panelWyslij.Size = new System.Drawing.Size(230, 34);
            this.panelWyslij.Visible = false;
            // 
            // labelZglosBlad
            // 
            this.labelZglosBlad.AutoSize = true;
            this.labelZglosBlad.Location = new System.Drawing.Point(3, 10);
            this.labelZglosBlad.Name = "labelZglosBlad";
            this.labelZglosBlad.Text = "Zgłoś błąd";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(84, 10);
            this.label20.Name = "label20";
            this.label20.Text = "|";
            // 
            // labelWyslijSugestie
            // 
            this.labelWyslijSugestie.AutoSize = true;
            this.labelWyslijSugestie.Location = new System.Drawing.Point(100, 10);
            this.labelWyslijSugestie.Name = "labelWyslijSugestie";
            this.labelWyslijSugestie.Text = "Wyślij sugestię";
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(300, 18);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Text = "Pomoc";
            this.linkLabel2.Visible = false;
            // 
            // buttonPrzygotuj
            // 
            this.buttonPrzygotuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrzygotuj.Location = new System.Drawing.Point(694, 9);
            this.buttonPrzygotuj.Name = "buttonPrzygotuj";
            this.buttonPrzygotuj.Size = new System.Drawing.Size(145, 32);
            this.buttonPrzygotuj.Text = "Przygotuj dokument";
            this.buttonPrzygotuj.UseVisualStyleBackColor = true;
            this.buttonPrzygotuj.Click += new System.EventHandler(this.buttonPrzygotuj_Click);
            // 
            // importBtn
            // 
            this.importBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.importBtn.Location = new System.Drawing.Point(845, 9);
            this.importBtn.Name = "importBtn";
            this.importBtn.Size = new System.Drawing.Size(145, 32);
            this.importBtn.Text = "Importuj";
            this.importBtn.UseVisualStyleBackColor = true;
            this.importBtn.Click += new System.EventHandler(this.importBtn_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar1,
            this.labelWersja});
            this.statusStrip1.Location = new System.Drawing.Point(0, 658);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(200, 16);
            // 
            // labelWersja
            // 
            this.labelWersja.IsLink = true;
            this.labelWersja.Name = "labelWersja";
            this.labelWersja.Size = new System.Drawing.Size(46, 17);
            this.labelWersja.Text = "Wersja:";
            // 
            // Wizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.panelDGV);
            this.Controls.Add(this.panelPrawy);
            this.Controls.Add(this.panelGora);
            this.Controls.Add(this.panelDol);
            this.Controls.Add(this.statusStrip1);
            this.MinimumSize = new System.Drawing.Size(920, 620);
            this.Name = "Wizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import z Excela do Subiekta";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Wizard_FormClosing);
            this.Load += new System.EventHandler(this.Wizard_Load);
            this.panelGora.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOdWiersza)).EndInit();
            this.panelDGV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panelPrawy.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIlosc)).EndInit();
            this.panelDol.ResumeLayout(false);
            this.panelDol.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelWyslij.ResumeLayout(false);
            this.panelWyslij.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.twTowarBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
