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
		private void loadMagazynyToComboBox()
		{
			Recordset recordset = new RecordsetClass();
			string activeConnectionString = "SELECT mag_Id, mag_Symbol FROM sl_Magazyn";
			((_Recordset)recordset).CursorLocation = CursorLocationEnum.adUseClient;
			((_Recordset)recordset).Open((object)activeConnectionString, (object)Wizard.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
			while (!((_Recordset)recordset).EOF)
			{
				this.magazyny.Add(new Magazyn(((_Recordset)recordset).Fields[(object)"mag_Symbol"].Value.ToString(), (int)((_Recordset)recordset).Fields[(object)"mag_Id"].Value));
				((_Recordset)recordset).MoveNext();
			}
			((_Recordset)recordset).Close();
			this.magazyny = Enumerable.ToList<Magazyn>((IEnumerable<Magazyn>)Enumerable.OrderBy<Magazyn, string>((IEnumerable<Magazyn>)this.magazyny, (Func<Magazyn, string>)(x => x.symbol)));
			this.comboBoxMagazyn.DataSource = (object)this.magazyny;
			this.comboBoxMagazyn.DisplayMember = "symbol";
			this.comboBoxMagazyn.ValueMember = "id";
		}

		private void loadWalutyToComboBox()
		{
			Recordset recordset = new RecordsetClass();
			string activeConnectionString = "SELECT wl_Id, wl_Symbol, wl_Nazwa FROM sl_Waluta WHERE wl_Aktywna = 1";
			((_Recordset)recordset).CursorLocation = CursorLocationEnum.adUseClient;
			((_Recordset)recordset).Open((object)activeConnectionString, (object)Wizard.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
			while (!((_Recordset)recordset).EOF)
			{
				this.waluty.Add(new Waluta()
				{
					Id = (int)((_Recordset)recordset).Fields[(object)"wl_Id"].Value,
					Symbol = ((_Recordset)recordset).Fields[(object)"wl_Symbol"].Value.ToString(),
					Nazwa = ((_Recordset)recordset).Fields[(object)"wl_Nazwa"].Value.ToString()
				});
				((_Recordset)recordset).MoveNext();
			}
			((_Recordset)recordset).Close();
			this.comboBoxWaluta.DataSource = (object)this.waluty;
			this.comboBoxWaluta.DisplayMember = "Symbol";
			this.comboBoxWaluta.ValueMember = "Symbol";
		}

		private bool CzyAutoSymbole()
		{
			bool autoSymbol = false;
			try
			{
				Recordset recordset = new RecordsetClass();
				string activeConnectionString = "SELECT twp_SymbolAuto FROM tw_Parametr";
				((_Recordset)recordset).CursorLocation = CursorLocationEnum.adUseClient;
				((_Recordset)recordset).Open((object)activeConnectionString, (object)Wizard.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
				while (!((_Recordset)recordset).EOF)
				{
					autoSymbol = (bool)((_Recordset)recordset).Fields[(object)"twp_SymbolAuto"].Value;
					break;
				}
				((_Recordset)recordset).Close();
			}
			catch (Exception ex)
			{
			}
			return autoSymbol;
		}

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
					Stream stream = openFileDialog.OpenFile();
					if (stream != null)
					{
						stream.Dispose();
						this.arkuszeCombo.Items.Clear();
						this.wczytajbt_Click(null, null);
					}
				}
				catch (Exception ex)
				{
					int num = (int)MessageBox.Show(ex.Message);
				}
			}
		}

		private void wczytajbt_Click(object sender, EventArgs e)
		{
			string source = this.textBox1.Text;
			if (Enumerable.Count<ComboBoxItemData>((IEnumerable<ComboBoxItemData>)this.ComboboxLista) == 0)
				this.GenerujListy();
			string lower1 = source.ToLower();
			if (source.ToLower()[lower1.Length - 1].Equals('s'))
				this.wczytajXLS(lower1);
			else if (source.ToLower()[lower1.Length - 1].Equals('x'))
				this.wczytajXLSX(lower1);
			else if (source.ToLower()[lower1.Length - 1].Equals('v') || source.ToLower()[lower1.Length - 1].Equals('t') || source.ToLower().EndsWith("fpp"))
				this.wczytajCSV(lower1);
		}

		private DataTable WorksheetToDataTable(ExcelWorksheet oSheet)
		{
			if (oSheet.Dimension == null)
				return new DataTable(oSheet.Name);
			int row = oSheet.Dimension.End.Row;
			int column = oSheet.Dimension.End.Column;
			DataTable dataTable = new DataTable(oSheet.Name);
			DataRow row1 = (DataRow)null;
			int num = (int)this.numericUpDownOdWiersza.Value;
			for (int index1 = num; index1 <= row; ++index1)
			{
				if (index1 > num)
					row1 = dataTable.Rows.Add();
				for (int index2 = 1; index2 <= column; ++index2)
				{
					if (index1 == 1 || index1 == num)
					{
						if (((ExcelRangeBase)((ExcelWorksheet)oSheet).Cells[index1, index2]).Value != null)
						{
							string nazwa = ((ExcelRangeBase)((ExcelWorksheet)oSheet).Cells[index1, index2]).Value.ToString();
							dataTable.Columns.Add(dataTable.Columns.Contains(nazwa) ? nazwa + index2 : nazwa);
						}
						else
							dataTable.Columns.Add("");
					}
					else if (((ExcelRangeBase)((ExcelWorksheet)oSheet).Cells[index1, index2]).Value != null)
						row1[index2 - 1] = (object)((ExcelRangeBase)((ExcelWorksheet)oSheet).Cells[index1, index2]).Value.ToString();
					else
						row1[index2 - 1] = (object)"";
				}
			}
			return dataTable;
		}

		public DataTable GetDataTableFromCsv(
		  string path,
		  char column,
		  char text,
		  string kodowanie = "utf-8",
		  bool firstRowHeader = true)
		{
			string directoryName = Path.GetDirectoryName(path);
			string fileName = Path.GetFileName(path);
			DataTable dataTable;
			using (GenericParserAdapter genericParserAdapter = new GenericParserAdapter(path))
			{
				genericParserAdapter.MaxBufferSize = 98000;
				genericParserAdapter.MaxRows = 0;
				Encoding encoding = Encoding.GetEncoding(kodowanie);
				genericParserAdapter.SetDataSource(path, encoding);
				genericParserAdapter.ColumnDelimiter = new char?(column);
				genericParserAdapter.TextQualifier = new char?(text);
				genericParserAdapter.FirstRowHasHeader = firstRowHeader;
				dataTable = genericParserAdapter.GetDataTable();
			}
			DataRow row = dataTable.NewRow();
			for (int index = 0; index < dataTable.Columns.Count && dataTable.Rows.Count > 0; ++index)
				row[index] = (object)dataTable.Rows[0][index].ToString();
			return dataTable;
		}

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
					if (this.arkuszeCombo.Items.Count == 0)
					{
						int num1 = (int)this.arkuszeCombo.Items.Add((object)"CSV");
						this.arkuszeCombo.SelectedIndex = 0;
					}
					this.LadowaniePliku = false;
					for (int columnIndex = 0; columnIndex < this.dTable.Columns.Count; ++columnIndex)
					{
						DataGridViewRow dataGridViewRow = this.dataGridView1.Rows[this.dataGridView1.Rows.Add(new object[1]
						{
										   (object) this.dTable.Columns[columnIndex].ColumnName
						})];
						setCellComboBoxItems(dataGridView1, columnIndex, 1, ComboboxLista);
					}
					this.dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
					int num2 = (int)MessageBox.Show("Otwarto plik pomyślnie", "Otwarto pomyślnie", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				catch (Exception ex)
				{
					int num2 = (int)MessageBox.Show(ex.Message);
				}
			}
		}

		private void wczytajXLS(string source)
		{
			this.dataGridView1.Rows.Clear();
			DataTable openSchema = (DataTable)null;
			try
			{
				string connectionString = (string)null;
				OleDbConnectionStringBuilder connectionStringBuilder = new OleDbConnectionStringBuilder();
				connectionStringBuilder.Provider = "Microsoft.Jet.OleDb.4.0";
				connectionStringBuilder.DataSource = source;
				connectionStringBuilder["Extended Properties"] = "Excel 8.0;HDR=YES;IMEX=1";
				connectionString = connectionStringBuilder.ConnectionString;
				this.excelConn = new OleDbConnection(connectionString);
				this.excelConn.Open();
				int num1 = (int)MessageBox.Show("Otwarto plik pomyślnie", "Otwarto pomyślnie", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				OleDbConnection excelConn = this.excelConn;
				Guid tables = OleDbSchemaGuid.Tables;
				object[] restrictions = (object[])null;
				openSchema = excelConn.GetOleDbSchemaTable(tables, restrictions);
				if (this.arkuszeCombo.Items.Count == 0)
				{
					this.LadowaniePliku = true;
					for (int index = 0; index < openSchema.Rows.Count; ++index)
						this.arkuszeCombo.Items.Add((object)openSchema.Rows[index]["TABLE_NAME"].ToString());
					this.arkuszeCombo.SelectedIndex = 0;
					this.LadowaniePliku = false;
				}
				string text = this.arkuszeCombo.Text;
				OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter("select * from [" + text.Replace("]", "]]") + "]", this.excelConn);
				DataSet dataSet1 = new DataSet();
				oleDbDataAdapter.Fill(dataSet1, "[" + text + "]");
				this.excelConn.Close();
				this.dTable = dataSet1.Tables["[" + text + "]"];
				int num2 = (int)this.numericUpDownOdWiersza.Value;
				for (int index = 0; index < num2 - 2; ++index)
				{
					if (this.dTable.Rows.Count > 0)
					{
						DataRowCollection rows = this.dTable.Rows;
						rows.RemoveAt(0);
					}
				}
				if (num2 > 1)
				{
					for (int index = 0; index < this.dTable.Columns.Count; ++index)
					{
						string str = this.dTable.Rows.Count > 0 ? this.dTable.Rows[0][index].ToString() : "";
						if (str == "")
							str = "Kolumna " + (index + 1).ToString();
						if (this.dTable.Rows.Count > 0 && str != "")
							this.dTable.Columns[index].ColumnName = this.dTable.Columns.Contains(str) && this.dTable.Columns.IndexOf(str) != index ? str + (index + 1) : str;
					}
					if (this.dTable.Rows.Count > 0)
					{
						DataRowCollection rows = this.dTable.Rows;
						rows.RemoveAt(0);
					}
				}
				for (int columnIndex = 0; columnIndex < this.dTable.Columns.Count; ++columnIndex)
				{
					DataGridViewRow dataGridViewRow = this.dataGridView1.Rows[this.dataGridView1.Rows.Add(new object[1]
					{
										   (object) this.dTable.Columns[columnIndex].ColumnName
					})];
					setCellComboBoxItems(dataGridView1, columnIndex, 1, ComboboxLista);
				}
				this.dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
			}
			catch (Exception ex)
			{
				this.excelConn?.Close();
				int num = (int)MessageBox.Show(ex.Message);
			}
		}

		private void wczytajXLSX(string source)
		{
			this.dataGridView1.Rows.Clear();
			ExcelPackage excelPackage = (ExcelPackage)null;
			try
			{
				excelPackage = new ExcelPackage(new FileInfo(source));
				ExcelWorkbook workbook = (ExcelWorkbook)null;
				try
				{
					workbook = excelPackage.Workbook;
				}
				catch
				{
				}
				if (workbook == null)
					throw new Exception("Nie udało się załadować danych skoroszytu.");
				int num = Enumerable.Count<ExcelWorksheet>((IEnumerable<ExcelWorksheet>)workbook.Worksheets, (Func<ExcelWorksheet, bool>)(w => w != null));
				if (this.arkuszeCombo.Items.Count == 0)
				{
					this.LadowaniePliku = true;
					for (int index = 0; index < num; ++index)
					{
						string name = excelPackage.Workbook.Worksheets[index + 1].Name;
						int num1 = (int)this.arkuszeCombo.Items.Add((object)name);
					}
					this.arkuszeCombo.SelectedIndex = 0;
					this.LadowaniePliku = false;
				}
				this.dTable = this.WorksheetToDataTable(excelPackage.Workbook.Worksheets[this.arkuszeCombo.SelectedIndex + 1]);
				for (int columnIndex = 0; columnIndex < this.dTable.Columns.Count; ++columnIndex)
				{
					DataGridViewRow dataGridViewRow = this.dataGridView1.Rows[this.dataGridView1.Rows.Add(new object[1]
					{
										   (object) this.dTable.Columns[columnIndex].ColumnName
					})];
					setCellComboBoxItems(dataGridView1, columnIndex, 1, ComboboxLista);
				}
				this.dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
			}
			catch (Exception ex)
			{
				int num = (int)MessageBox.Show(ex.Message);
			}
			finally
			{
				if (excelPackage != null)
				{
					excelPackage.Dispose();
					excelPackage = (ExcelPackage)null;
				}
			}
		}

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
					object obj = cell.Items.Add((object)itemsToAdd[index]);
				}
				// 1. Exact match attempt (case insensitive)
				string nazwaOryg = dataGridView1[0, rowIndex].Value.ToString().ToLower();
				int index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == nazwaOryg));

				if (index1 < 0) // If exact match failed, try a modified string match
				{
					string nazwaKol = UsunPlZnaki(dataGridView1[0, rowIndex].Value.ToString().ToLower().Replace(" ", ""));
					// 2. Exact modified string match
					index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == nazwaKol));
					if (index1 < 0) // 3. Prefix modified string match
						index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower().StartsWith(nazwaKol)));
					
					// 4. General heuristics & contains
					if (index1 < 0) 
					{
						if (nazwaKol.Contains("ksef") || nazwaKol.Contains("ksefid") || nazwaKol.Contains("idksef") || nazwaKol.Contains("numerksef"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("dokument-numer ksef")));
						else if (nazwaKol.Contains("numeroryginalny") || nazwaKol.Contains("docnumber") || nazwaKol.Contains("oryginalny") || nazwaKol.Contains("nrdokumentu") || nazwaKol.Contains("dokumentuzewn") || nazwaKol.Contains("sygnatura"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("dokument-numer oryginalny")));
						else if (nazwaKol.Contains("datawystawienia") || nazwaKol.Contains("issuedate") || nazwaKol.Contains("datazamowienia"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("dokument-data wystawienia")));
						else if (nazwaKol.Contains("datamagazynowa"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("dokument-data magazynowa")));
						else if (nazwaKol.Contains("kodkreskowy") || nazwaKol.Contains("ean") || nazwaKol.Contains("barcode"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("kod kreskowy")));
						else if (nazwaKol.Contains("dostawcy") || nazwaKol.Contains("supplier") || nazwaKol.Contains("dostawca"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("symbol u dostawcy")));
						else if (nazwaKol.Contains("cenazakupu") || nazwaKol.Contains("cenanetto") || nazwaKol.Contains("netprice") || nazwaKol.Contains("cenabezvat") || nazwaKol.Contains("unitprice") || nazwaKol == "netto" || nazwaKol == "price" || nazwaKol.Contains("cenan."))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("cena netto")));
						else if (nazwaKol.Contains("cenabrutto") || nazwaKol.Contains("grossprice") || nazwaKol == "brutto")
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("cena brutto")));
						else if (nazwaKol.Contains("masanetto") || nazwaKol.Contains("waganetto") || nazwaKol.Contains("netweight"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("masa netto")));
						else if (nazwaKol.Contains("masabrutto") || nazwaKol.Contains("wagabrutto") || nazwaKol.Contains("grossweight"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("masa brutto")));
						else if (nazwaKol.Contains("intrastat") || nazwaKol.Contains("kodcn") || nazwaKol.Contains("cncode") || nazwaKol.Contains("hscode") || nazwaKol == "cn")
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("intrastat kod wg cn")));
						else if (nazwaKol.Contains("pkwiu"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("pkwiu")));
						else if (nazwaKol.Contains("gtu"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("gtu")));
						else if (nazwaKol.Contains("kodproduktu") || nazwaKol.Contains("reference") || nazwaKol.Contains("sku") || nazwaKol.Contains("kod") || nazwaKol.Contains("symbol") || nazwaKol.Contains("index") || nazwaKol.Contains("indeks") || nazwaKol.Contains("itemcode") || nazwaKol.Contains("partnumber") || nazwaKol.Contains("nrwewnetrzny"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("symbol")));
						else if (nazwaKol.Contains("waluta") || nazwaKol.Contains("currency") || nazwaKol == "ccy")
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("dokument-waluta")));
						else if (nazwaKol.Contains("kontrahent") || nazwaKol.Contains("klient") || nazwaKol.Contains("customer") || nazwaKol.Contains("client") || nazwaKol.Contains("nabywca") || nazwaKol.Contains("odbiorca") || nazwaKol.Contains("podmiot") || nazwaKol.Contains("sprzedawca") || nazwaKol.Contains("kupujacy"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("dokument-kontrahent")));
						else if (nazwaKol.Contains("ilosc") || nazwaKol.Contains("stan") || nazwaKol.Contains("quantity") || nazwaKol.Contains("qty") || nazwaKol.Contains("amount") || nazwaKol.StartsWith("il.") || nazwaKol == "il" || nazwaKol.Contains("sztuki") || nazwaKol.Contains("szt."))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("ilość")));
						else if (nazwaKol.Contains("magazyn") || nazwaKol.Contains("warehouse") || nazwaKol == "mag")
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("dokument-magazyn")));
						else if (nazwaKol.Contains("tax") || nazwaKol.Contains("vat") || nazwaKol.Contains("podatek"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("vat")));
						else if (nazwaKol.Contains("jm") || nazwaKol.Contains("j.m.") || nazwaKol.Contains("unit") || nazwaKol.Contains("iu") || nazwaKol.Contains("uom"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("jednostkamiary")));
						else if (nazwaKol.Contains("nazwa") || nazwaKol.Contains("name") || nazwaKol.Contains("productname") || nazwaKol.Contains("towar") || nazwaKol.Contains("produkt"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("nazwa")));
						else if (nazwaKol.Contains("opis") || nazwaKol.Contains("description"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("opis pozycji")));
						else if (nazwaKol.Contains("glebokosc") || nazwaKol.Contains("depth"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("głębokość")));
						else if (nazwaKol.Contains("szerokosc") || nazwaKol.Contains("width"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("szerokość")));
						else if (nazwaKol.Contains("wysokosc") || nazwaKol.Contains("height"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("wysokość")));
						else if (nazwaKol.Contains("objetosc") || nazwaKol.Contains("volume"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("objętość")));
						else if (nazwaKol.Contains("number") || nazwaKol.Contains("numer"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("dokument-numer oryginalny")));
						else if (nazwaKol.Contains("date") || nazwaKol.Contains("data"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("dokument-data wystawienia")));
						else if (nazwaKol.Contains("waga") || nazwaKol.Contains("weight"))
							index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => x.Nazwa.ToLower() == ("masa netto")));
					}
					
					if (index1 < 0) 
						index1 = itemsToAdd.FindIndex((Predicate<ComboBoxItemData>)(x => nazwaKol.Contains(x.Nazwa.ToLower().Replace(" ", ""))));
				}
				
				if (index1 >= 0 && itemsToAdd[index1].DlaAllIn)
				{
					if (!UstawieniaGlobalne.CzyMaLicencjeAllIn(this.nip, false))
						index1 = -1;
				}
				ComboBoxItemData value = index1 < 0 ? itemsToAdd[0] : itemsToAdd[index1];

				if (value != null && !value.JestMulti && value.Nazwa != "---")
				{
					bool isTaken = false;
					for (int r = 0; r < rowIndex; r++)
					{
						if (dataGrid.Rows[r].Cells[colIndex] is DataGridViewComboBoxCell otherCell && otherCell.Value != null)
						{
							ComboBoxItemData otherVal = otherCell.Value as ComboBoxItemData;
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
				cell.Value = (object)value;
			}
			catch (Exception ex)
			{
			}
			
			try
			{
				if (this.schematDT != null)
				{
					for (int columnIndex = 0; columnIndex < this.schematDT.Columns.Count; ++columnIndex)
						((DataGridViewComboBoxCell)this.dataGridView1.Rows[columnIndex].Cells[1]).Value = (object)this.schematDT.Rows[0][columnIndex].ToString();
				}
			}
			catch (Exception ex)
			{
			}
		}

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
