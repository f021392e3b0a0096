/*
 * Fills the wizard's warehouse and currency combo boxes from the database through ADODB recordsets
 * on the shared Wizard.subConn connection, and reads the chosen import file into the dTable field.
 * The file is read with the OleDb Jet provider for .xls, with EPPlus for .xlsx, or with
 * GenericParser for CSV-style text. Each loader then adds one dataGridView1 row per source column,
 * with the column name in the first cell. It then calls setCellComboBoxItems, which fills that
 * row's combo cell with target fields from ComboboxLista and preselects a likely match. The sheet
 * list in arkuszeCombo is filled only while it is empty, with LadowaniePliku set to true during
 * the filling.
 */
using ADODB;
using GTHResultTlumacz;
using GenericParsing;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Subiekt_excel_import.ObiektySGT;

namespace Subiekt_excel_import
{
	public partial class Wizard : Form
	{
		/// <summary>
		/// Appends every row of sl_Magazyn to magazyny, sorts the list by symbol and binds it, so
		/// the combo shows symbols and its SelectedValue is the warehouse id.
		/// </summary>
		private void loadMagazynyToComboBox()
		{
			Recordset recordset = new RecordsetClass();
			string zapytanie = "SELECT mag_Id, mag_Symbol FROM sl_Magazyn";
			recordset.CursorLocation = CursorLocationEnum.adUseClient;
			recordset.Open(zapytanie, Wizard.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
			while (!recordset.EOF)
			{
				this.magazyny.Add(new Magazyn(recordset.Fields["mag_Symbol"].Value.ToString(), (int)recordset.Fields["mag_Id"].Value));
				recordset.MoveNext();
			}
			recordset.Close();
			// OrderBy returns a new list, which replaces the field before binding, so the combo
			// shows the sorted order.
			this.magazyny = this.magazyny.OrderBy(x => x.symbol).ToList();
			this.comboBoxMagazyn.DataSource = this.magazyny;
			this.comboBoxMagazyn.DisplayMember = "symbol";
			this.comboBoxMagazyn.ValueMember = "id";
		}

		/// <summary>
		/// Loads only active currencies. Both DisplayMember and ValueMember are Symbol, so
		/// SelectedValue yields the symbol text, not wl_Id.
		/// </summary>
		private void loadWalutyToComboBox()
		{
			Recordset recordset = new RecordsetClass();
			string zapytanie = "SELECT wl_Id, wl_Symbol, wl_Nazwa FROM sl_Waluta WHERE wl_Aktywna = 1";
			recordset.CursorLocation = CursorLocationEnum.adUseClient;
			recordset.Open(zapytanie, Wizard.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
			while (!recordset.EOF)
			{
				this.waluty.Add(new Waluta()
				{
					Id = (int)recordset.Fields["wl_Id"].Value,
					Symbol = recordset.Fields["wl_Symbol"].Value.ToString(),
					Nazwa = recordset.Fields["wl_Nazwa"].Value.ToString()
				});
				recordset.MoveNext();
			}
			recordset.Close();
			this.comboBoxWaluta.DataSource = this.waluty;
			this.comboBoxWaluta.DisplayMember = "Symbol";
			this.comboBoxWaluta.ValueMember = "Symbol";
		}

		/// <summary>
		/// Reads the automatic-symbol flag from tw_Parametr. The result is false when the table has
		/// no rows or when any exception occurs, because the catch swallows it.
		/// </summary>
		private bool CzyAutoSymbole()
		{
			bool autoSymbol = false;
			try
			{
				Recordset recordset = new RecordsetClass();
				string zapytanie = "SELECT twp_SymbolAuto FROM tw_Parametr";
				recordset.CursorLocation = CursorLocationEnum.adUseClient;
				recordset.Open(zapytanie, Wizard.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
				// The break makes this loop run at most once, so only the first row's value
				// counts.
				while (!recordset.EOF)
				{
					autoSymbol = (bool)recordset.Fields["twp_SymbolAuto"].Value;
					break;
				}
				recordset.Close();
			}
			catch (Exception ex)
			{
			}
			return autoSymbol;
		}

		/// <summary>
		/// After the user confirms a file, stores its full path and short name, enables the load
		/// button and starts loading at once.
		/// </summary>
		private void przegladajbt_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Filter = "Wszystkie dostępne |*.xlsx;*.xls;*.csv;*.txt;*.fpp; | Skoroszyt Excel (*.xlsx)|*.xlsx| Skoroszyt Excel 97-2003 (*.xls)|*.xls| Pliki CSV (*.csv)|*.csv;*.txt;*.fpp";
				openFileDialog.FilterIndex = 1;
				openFileDialog.RestoreDirectory = true;
				if (openFileDialog.ShowDialog() != DialogResult.OK)
					return;
				try
				{
					this.textBox1.Text = openFileDialog.FileName;
					this.nazwaWczytanegoPliku = openFileDialog.SafeFileName;
					this.wczytajbt.Enabled = true;
					// The stream is opened only to check that the file can be read. It is disposed
					// straight away and the loaders reopen the file by path.
					Stream stream = openFileDialog.OpenFile();
					if (stream != null)
					{
						stream.Dispose();
						// Clearing the sheet list makes the loaders fill it with the new file's
						// sheet names, since they add names only when the list is empty.
						this.arkuszeCombo.Items.Clear();
						this.wczytajbt_Click(null, null);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Chooses a loader by the last character of the lower-cased path. For example, "Dane.XLS"
		/// becomes "dane.xls", which ends in 's' and goes to wczytajXLS; "a.xlsx" ends in 'x';
		/// ".csv" ends in 'v' and ".txt" in 't'. ".fpp" ends in 'p', so it needs the EndsWith test.
		/// </summary>
		private void wczytajbt_Click(object sender, EventArgs e)
		{
			string source = this.textBox1.Text;
			// The list of target fields is built on the first load only and reused after that.
			if (this.ComboboxLista.Count == 0)
				this.GenerujListy();
			string sciezka = source.ToLower();
			if (sciezka[sciezka.Length - 1].Equals('s'))
				this.wczytajXLS(sciezka);
			else if (sciezka[sciezka.Length - 1].Equals('x'))
				this.wczytajXLSX(sciezka);
			else if (sciezka[sciezka.Length - 1].Equals('v') || sciezka[sciezka.Length - 1].Equals('t') || sciezka.EndsWith("fpp"))
				this.wczytajCSV(sciezka);
		}

		/// <summary>
		/// Turns an EPPlus worksheet into a string-only DataTable named after the sheet. The sheet
		/// row set in numericUpDownOdWiersza supplies the column names and later rows become data.
		/// An empty sheet, where Dimension is null, gives a table with no columns.
		/// </summary>
		private DataTable WorksheetToDataTable(ExcelWorksheet oSheet)
		{
			if (oSheet.Dimension == null)
				return new DataTable(oSheet.Name);
			int ostatniWiersz = oSheet.Dimension.End.Row;
			int ostatniaKolumna = oSheet.Dimension.End.Column;
			DataTable dataTable = new DataTable(oSheet.Name);
			DataRow wiersz = null;
			int odWiersza = (int)this.numericUpDownOdWiersza.Value;
			for (int nrWiersza = odWiersza; nrWiersza <= ostatniWiersz; ++nrWiersza)
			{
				// No DataRow is created for the header row, so data starts at row odWiersza + 1.
				// For example, with odWiersza = 2, sheet row 3 becomes the table's first row.
				if (nrWiersza > odWiersza)
					wiersz = dataTable.Rows.Add();
				for (int nrKolumny = 1; nrKolumny <= ostatniaKolumna; ++nrKolumny)
				{
					if (nrWiersza == 1 || nrWiersza == odWiersza)
					{
						if (oSheet.Cells[nrWiersza, nrKolumny].Value != null)
						{
							string nazwa = oSheet.Cells[nrWiersza, nrKolumny].Value.ToString();
							// A repeated header gets its 1-based column number appended: a second
							// "Cena" in column 4 becomes "Cena4". An empty header cell adds a
							// column with an empty name, which DataTable replaces with a default
							// name.
							dataTable.Columns.Add(dataTable.Columns.Contains(nazwa) ? nazwa + nrKolumny : nazwa);
						}
						else
							dataTable.Columns.Add("");
					}
					else if (oSheet.Cells[nrWiersza, nrKolumny].Value != null)
						wiersz[nrKolumny - 1] = oSheet.Cells[nrWiersza, nrKolumny].Value.ToString();
					else
						wiersz[nrKolumny - 1] = "";
				}
			}
			return dataTable;
		}

		/// <summary>
		/// Parses a delimited text file into a DataTable using the given column delimiter, text
		/// qualifier and encoding name. Encoding.GetEncoding throws for a name it does not know.
		/// </summary>
		public DataTable GetDataTableFromCsv(
		  string path,
		  char column,
		  char text,
		  string kodowanie = "utf-8",
		  bool firstRowHeader = true)
		{
			DataTable dataTable;
			using (GenericParserAdapter genericParserAdapter = new GenericParserAdapter(path))
			{
				genericParserAdapter.MaxBufferSize = 98000;
				genericParserAdapter.MaxRows = 0;
				// The file is given again together with the chosen encoding, so that encoding is
				// used for reading.
				genericParserAdapter.SetDataSource(path, Encoding.GetEncoding(kodowanie));
				genericParserAdapter.ColumnDelimiter = column;
				genericParserAdapter.TextQualifier = text;
				genericParserAdapter.FirstRowHasHeader = firstRowHeader;
				dataTable = genericParserAdapter.GetDataTable();
			}
			return dataTable;
		}

		/// <summary>
		/// Asks for the CSV settings first. If the dialog is cancelled, the function returns before
		/// the grid is cleared, so the previous mapping stays.
		/// </summary>
		private void wczytajCSV(string source)
		{
			using (CsvSettingsForm csvSettingsForm = new CsvSettingsForm(this, source))
			{
				if (csvSettingsForm.ShowDialog() != DialogResult.OK)
					return;
				this.dataGridView1.Rows.Clear();
				try
				{
					this.dTable = this.GetDataTableFromCsv(source, csvSettingsForm.column, csvSettingsForm.text, csvSettingsForm.encode, csvSettingsForm.checkBoxPierwszyJakoNaglowek.Checked);
					this.LadowaniePliku = true;
					// A CSV file has no sheets, so a single "CSV" entry stands in the sheet list
					// and is selected.
					if (this.arkuszeCombo.Items.Count == 0)
					{
						this.arkuszeCombo.Items.Add("CSV");
						this.arkuszeCombo.SelectedIndex = 0;
					}
					this.LadowaniePliku = false;
					for (int columnIndex = 0; columnIndex < this.dTable.Columns.Count; ++columnIndex)
					{
						this.dataGridView1.Rows.Add(this.dTable.Columns[columnIndex].ColumnName);
						setCellComboBoxItems(dataGridView1, columnIndex, 1, ComboboxLista);
					}
					this.dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
					MessageBox.Show("Otwarto plik pomyślnie", "Otwarto pomyślnie", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Reads the selected sheet of an .xls file through OleDb. HDR=YES makes the driver use
		/// sheet row 1 as column names, and IMEX=1 is the mixed-types setting passed in the
		/// Extended Properties.
		/// </summary>
		private void wczytajXLS(string source)
		{
			this.dataGridView1.Rows.Clear();
			DataTable openSchema = null;
			try
			{
				OleDbConnectionStringBuilder connectionStringBuilder = new OleDbConnectionStringBuilder();
				connectionStringBuilder.Provider = "Microsoft.Jet.OleDb.4.0";
				connectionStringBuilder.DataSource = source;
				connectionStringBuilder["Extended Properties"] = "Excel 8.0;HDR=YES;IMEX=1";
				this.excelConn = new OleDbConnection(connectionStringBuilder.ConnectionString);
				this.excelConn.Open();
				// The success message is shown once the connection opens, before the sheet is
				// read, so a later error still brings up a second message.
				MessageBox.Show("Otwarto plik pomyślnie", "Otwarto pomyślnie", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				openSchema = this.excelConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
				if (this.arkuszeCombo.Items.Count == 0)
				{
					this.LadowaniePliku = true;
					for (int index = 0; index < openSchema.Rows.Count; ++index)
						this.arkuszeCombo.Items.Add(openSchema.Rows[index]["TABLE_NAME"].ToString());
					this.arkuszeCombo.SelectedIndex = 0;
					this.LadowaniePliku = false;
				}
				string arkusz = this.arkuszeCombo.Text;
				// A ']' inside the sheet name is doubled so that the name stays valid inside the
				// bracketed identifier.
				OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter("select * from [" + arkusz.Replace("]", "]]") + "]", this.excelConn);
				DataSet dataSet = new DataSet();
				// The table is stored under the bracketed sheet name, and it is fetched back under
				// that same key below.
				oleDbDataAdapter.Fill(dataSet, "[" + arkusz + "]");
				this.excelConn.Close();
				this.dTable = dataSet.Tables["[" + arkusz + "]"];
				int odWiersza = (int)this.numericUpDownOdWiersza.Value;
				// The driver has already used sheet row 1 as headers, so odWiersza - 2 rows are
				// removed to reach the chosen header row. For example, with odWiersza = 3, one row
				// (sheet row 2) is removed and sheet row 3 is now first.
				for (int index = 0; index < odWiersza - 2; ++index)
				{
					if (this.dTable.Rows.Count > 0)
					{
						this.dTable.Rows.RemoveAt(0);
					}
				}
				// When the header row is not row 1, the first remaining row supplies the column
				// names and is then removed. With odWiersza = 1 the driver's headers are kept.
				if (odWiersza > 1)
				{
					for (int index = 0; index < this.dTable.Columns.Count; ++index)
					{
						string nazwa = this.dTable.Rows.Count > 0 ? this.dTable.Rows[0][index].ToString() : "";
						// An empty header cell is named "Kolumna N" using the 1-based column
						// number, for example "Kolumna 3".
						if (nazwa == "")
							nazwa = "Kolumna " + (index + 1).ToString();
						if (this.dTable.Rows.Count > 0 && nazwa != "")
							this.dTable.Columns[index].ColumnName = this.dTable.Columns.Contains(nazwa) && this.dTable.Columns.IndexOf(nazwa) != index ? nazwa + (index + 1) : nazwa;
					}
					if (this.dTable.Rows.Count > 0)
					{
						this.dTable.Rows.RemoveAt(0);
					}
				}
				for (int columnIndex = 0; columnIndex < this.dTable.Columns.Count; ++columnIndex)
				{
					this.dataGridView1.Rows.Add(this.dTable.Columns[columnIndex].ColumnName);
					setCellComboBoxItems(dataGridView1, columnIndex, 1, ComboboxLista);
				}
				this.dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
			}
			catch (Exception ex)
			{
				// The null-conditional close covers failures that happen before the connection was
				// created.
				this.excelConn?.Close();
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Reads the selected sheet of an .xlsx file with EPPlus. Any error is shown in a message
		/// box, and the package is always disposed in finally.
		/// </summary>
		private void wczytajXLSX(string source)
		{
			this.dataGridView1.Rows.Clear();
			ExcelPackage excelPackage = null;
			try
			{
				excelPackage = new ExcelPackage(new FileInfo(source));
				ExcelWorkbook workbook = null;
				// Any exception from reading the workbook is swallowed and leaves workbook null,
				// which is then reported with a single readable message.
				try
				{
					workbook = excelPackage.Workbook;
				}
				catch
				{
				}
				if (workbook == null)
					throw new Exception("Nie udało się załadować danych skoroszytu.");
				int liczbaArkuszy = workbook.Worksheets.Count(w => w != null);
				if (this.arkuszeCombo.Items.Count == 0)
				{
					this.LadowaniePliku = true;
					// The worksheet collection is indexed here from 1, so combo position i maps to
					// Worksheets[i + 1].
					for (int index = 0; index < liczbaArkuszy; ++index)
					{
						this.arkuszeCombo.Items.Add(excelPackage.Workbook.Worksheets[index + 1].Name);
					}
					this.arkuszeCombo.SelectedIndex = 0;
					this.LadowaniePliku = false;
				}
				// The same offset by one maps the selected combo index back to its worksheet.
				this.dTable = this.WorksheetToDataTable(excelPackage.Workbook.Worksheets[this.arkuszeCombo.SelectedIndex + 1]);
				for (int columnIndex = 0; columnIndex < this.dTable.Columns.Count; ++columnIndex)
				{
					this.dataGridView1.Rows.Add(this.dTable.Columns[columnIndex].ColumnName);
					setCellComboBoxItems(dataGridView1, columnIndex, 1, ComboboxLista);
				}
				this.dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				if (excelPackage != null)
				{
					excelPackage.Dispose();
					excelPackage = null;
				}
			}
		}

		/// <summary>
		/// Fills the target-field combo in cell (rowIndex, colIndex) and chooses an initial value
		/// by matching the source column name in column 0. Matching first tries an exact lower-case
		/// match. It then tries a normalized name, lower-cased with spaces and Polish diacritics
		/// removed, as an exact match and then as a prefix. Next come keyword rules, and last a
		/// containment check. Any exception leaves the cell as far as it was filled.
		/// </summary>
		private void setCellComboBoxItems(
		  DataGridView dataGrid,
		  int rowIndex,
		  int colIndex,
		  List<ComboBoxItemData> itemsToAdd)
		{
			try
			{
				DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dataGrid.Rows[rowIndex].Cells[colIndex];
				cell.ValueType = typeof(ComboBoxItemData);
				cell.DisplayMember = "Nazwa";
				cell.Items.Clear();
				for (int index = 0; index < itemsToAdd.Count; ++index)
				{
					cell.Items.Add(itemsToAdd[index]);
				}
				// 1. Exact match attempt (case insensitive)
				string nazwaOryg = dataGridView1[0, rowIndex].Value.ToString().ToLower();
				int indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == nazwaOryg);

				if (indeks < 0) // If exact match failed, try a modified string match
				{
					string nazwaKol = UsunPlZnaki(dataGridView1[0, rowIndex].Value.ToString().ToLower().Replace(" ", ""));
					// 2. Exact modified string match
					indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == nazwaKol);
					if (indeks < 0) // 3. Prefix modified string match
						indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower().StartsWith(nazwaKol));
					
					// 4. General heuristics & contains
					if (indeks < 0) 
					{
						// The branches are tested in order and the first one that fits wins. For
						// example, "Kod kreskowy" becomes "kodkreskowy" and matches the barcode
						// rule before the broader "kod" rule for symbol. "cenanetto" reaches "cena
						// netto" before any weight rule.
						if (nazwaKol.Contains("ksef") || nazwaKol.Contains("ksefid") || nazwaKol.Contains("idksef") || nazwaKol.Contains("numerksef"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "dokument-numer ksef");
						else if (nazwaKol.Contains("numeroryginalny") || nazwaKol.Contains("docnumber") || nazwaKol.Contains("oryginalny") || nazwaKol.Contains("nrdokumentu") || nazwaKol.Contains("dokumentuzewn") || nazwaKol.Contains("sygnatura"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "dokument-numer oryginalny");
						else if (nazwaKol.Contains("datawystawienia") || nazwaKol.Contains("issuedate") || nazwaKol.Contains("datazamowienia"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "dokument-data wystawienia");
						else if (nazwaKol.Contains("datamagazynowa"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "dokument-data magazynowa");
						else if (nazwaKol.Contains("kodkreskowy") || nazwaKol.Contains("ean") || nazwaKol.Contains("barcode"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "kod kreskowy");
						else if (nazwaKol.Contains("dostawcy") || nazwaKol.Contains("supplier") || nazwaKol.Contains("dostawca"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "symbol u dostawcy");
						else if (nazwaKol.Contains("cenazakupu") || nazwaKol.Contains("cenanetto") || nazwaKol.Contains("netprice") || nazwaKol.Contains("cenabezvat") || nazwaKol.Contains("unitprice") || nazwaKol == "netto" || nazwaKol == "price" || nazwaKol.Contains("cenan."))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "cena netto");
						else if (nazwaKol.Contains("cenabrutto") || nazwaKol.Contains("grossprice") || nazwaKol == "brutto")
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "cena brutto");
						else if (nazwaKol.Contains("masanetto") || nazwaKol.Contains("waganetto") || nazwaKol.Contains("netweight"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "masa netto");
						else if (nazwaKol.Contains("masabrutto") || nazwaKol.Contains("wagabrutto") || nazwaKol.Contains("grossweight"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "masa brutto");
						else if (nazwaKol.Contains("intrastat") || nazwaKol.Contains("kodcn") || nazwaKol.Contains("cncode") || nazwaKol.Contains("hscode") || nazwaKol == "cn")
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "intrastat kod wg cn");
						else if (nazwaKol.Contains("pkwiu"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "pkwiu");
						else if (nazwaKol.Contains("gtu"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "gtu");
						else if (nazwaKol.Contains("kodproduktu") || nazwaKol.Contains("reference") || nazwaKol.Contains("sku") || nazwaKol.Contains("kod") || nazwaKol.Contains("symbol") || nazwaKol.Contains("index") || nazwaKol.Contains("indeks") || nazwaKol.Contains("itemcode") || nazwaKol.Contains("partnumber") || nazwaKol.Contains("nrwewnetrzny"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "symbol");
						else if (nazwaKol.Contains("waluta") || nazwaKol.Contains("currency") || nazwaKol == "ccy")
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "dokument-waluta");
						else if (nazwaKol.Contains("kontrahent") || nazwaKol.Contains("klient") || nazwaKol.Contains("customer") || nazwaKol.Contains("client") || nazwaKol.Contains("nabywca") || nazwaKol.Contains("odbiorca") || nazwaKol.Contains("podmiot") || nazwaKol.Contains("sprzedawca") || nazwaKol.Contains("kupujacy"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "dokument-kontrahent");
						else if (nazwaKol.Contains("ilosc") || nazwaKol.Contains("stan") || nazwaKol.Contains("quantity") || nazwaKol.Contains("qty") || nazwaKol.Contains("amount") || nazwaKol.StartsWith("il.") || nazwaKol == "il" || nazwaKol.Contains("sztuki") || nazwaKol.Contains("szt."))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "ilość");
						else if (nazwaKol.Contains("magazyn") || nazwaKol.Contains("warehouse") || nazwaKol == "mag")
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "dokument-magazyn");
						else if (nazwaKol.Contains("tax") || nazwaKol.Contains("vat") || nazwaKol.Contains("podatek"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "vat");
						else if (nazwaKol.Contains("jm") || nazwaKol.Contains("j.m.") || nazwaKol.Contains("unit") || nazwaKol.Contains("iu") || nazwaKol.Contains("uom"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "jednostkamiary");
						else if (nazwaKol.Contains("nazwa") || nazwaKol.Contains("name") || nazwaKol.Contains("productname") || nazwaKol.Contains("towar") || nazwaKol.Contains("produkt"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "nazwa");
						else if (nazwaKol.Contains("opis") || nazwaKol.Contains("description"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "opis pozycji");
						else if (nazwaKol.Contains("glebokosc") || nazwaKol.Contains("depth"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "głębokość");
						else if (nazwaKol.Contains("szerokosc") || nazwaKol.Contains("width"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "szerokość");
						else if (nazwaKol.Contains("wysokosc") || nazwaKol.Contains("height"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "wysokość");
						else if (nazwaKol.Contains("objetosc") || nazwaKol.Contains("volume"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "objętość");
						else if (nazwaKol.Contains("number") || nazwaKol.Contains("numer"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "dokument-numer oryginalny");
						else if (nazwaKol.Contains("date") || nazwaKol.Contains("data"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "dokument-data wystawienia");
						else if (nazwaKol.Contains("waga") || nazwaKol.Contains("weight"))
							indeks = itemsToAdd.FindIndex(x => x.Nazwa.ToLower() == "masa netto");
					}
					
					// Last resort: picks the first option whose lower-cased, space-free name
					// occurs inside the column name. For example, "pkwiutowaru" contains "pkwiu".
					if (indeks < 0) 
						indeks = itemsToAdd.FindIndex(x => nazwaKol.Contains(x.Nazwa.ToLower().Replace(" ", "")));
				}
				
				// Options marked DlaAllIn are dropped back to no match unless the licence check
				// for this.nip passes.
				if (indeks >= 0 && itemsToAdd[indeks].DlaAllIn)
				{
					if (!UstawieniaGlobalne.CzyMaLicencjeAllIn(this.nip, false))
						indeks = -1;
				}
				// With no match, the first option in the list is used.
				ComboBoxItemData value = indeks < 0 ? itemsToAdd[0] : itemsToAdd[indeks];

				// Except for multi-use options and "---", an option chosen by an earlier row falls
				// back to the first option. Only rows above are checked, so the leftmost column
				// keeps the match.
				if (value != null && !value.JestMulti && value.Nazwa != "---")
				{
					bool isTaken = false;
					for (int r = 0; r < rowIndex; r++)
					{
						if (dataGrid.Rows[r].Cells[colIndex] is DataGridViewComboBoxCell otherCell && otherCell.Value != null)
						{
							ComboBoxItemData otherVal = otherCell.Value as ComboBoxItemData;
							// Earlier cells may hold a ComboBoxItemData or plain text, since the
							// schema step below writes strings, so both are compared by name.
							string otherName = otherVal != null ? otherVal.Nazwa : otherCell.Value.ToString();
							if (otherName == value.Nazwa)
							{
								isTaken = true;
								break;
							}
						}
					}
					if (isTaken)
						value = itemsToAdd[0];
				}
				cell.Value = value;
			}
			catch (Exception ex)
			{
			}
			
			try
			{
				// When a saved schema is loaded, its first row sets row i's combo value to the
				// text of schema column i for every schema column. This runs on every call, and
				// the first failure silently ends the loop.
				if (this.schematDT != null)
				{
					for (int columnIndex = 0; columnIndex < this.schematDT.Columns.Count; ++columnIndex)
						((DataGridViewComboBoxCell)this.dataGridView1.Rows[columnIndex].Cells[1]).Value = this.schematDT.Rows[0][columnIndex].ToString();
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Replaces Polish diacritics with plain letters. Only lower-case forms are handled,
		/// because callers lower-case the text first. A null input returns null.
		/// </summary>
		private string UsunPlZnaki(string input)
		{
			return input?.Replace("ą", "a")
				?.Replace("ę", "e")
				?.Replace("ó", "o")
				?.Replace("ł", "l")
				?.Replace("ć", "c")
				?.Replace("ń", "n")
				?.Replace("ś", "s")
				?.Replace("ż", "z")
				?.Replace("ź", "z");
		}
	}
}
