/*
 * Shows a read-only report grid of product rows with a status, a description and price-analysis
 * columns, and exports it to an .xlsx file. Callers add rows through the dodajInfo overloads;
 * these number each row from the shared rowIndex counter and return the row's zero-based grid
 * index. aktualizujAnalizeCen later uses that index to fill in or overwrite the price columns, and
 * ustawPodsumowanieAnalizy writes a totals line to the status bar. A custom cell painter swaps a
 * marker value for a lock display, and the export repeats the same lock substitution. Closing the
 * window by hand only hides it, so the rows survive until the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace Subiekt_excel_import
{
    public class CheckListForm : Form
    {
        /// <summary>
        /// Designer container; Dispose releases it when it holds components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DataGridView dataGridView1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem eksportujDoExcelaToolStripMenuItem;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabelSuma;
        private DataGridViewTextBoxColumn ColumnLp;
        private DataGridViewTextBoxColumn ColumnSymbol;
        private DataGridViewTextBoxColumn ColumnNazwa;
        private DataGridViewTextBoxColumn ColumnStatus;
        private DataGridViewTextBoxColumn Opis;
        private DataGridViewTextBoxColumn ColumnAnalizaCenyOstatnia;
        private DataGridViewTextBoxColumn ColumnCenaZPliku;
        private DataGridViewTextBoxColumn ColumnCenaOstatnia;
        private DataGridViewTextBoxColumn ColumnAnalizaCenyMin;
        private DataGridViewTextBoxColumn ColumnAnalizaCenyMax;
        private DataGridViewTextBoxColumn ColumnAnalizaCenyKartotekowa;

        /// <summary>
        /// One-based number of the next row, also shown in the Lp. column. Every add method writes
        /// to grid row rowIndex - 1, so this relies on rows being added only through these methods
        /// and never removed or sorted. Example: after three adds it is 4, and the next row lands
        /// at index 3.
        /// </summary>
        private int rowIndex = 1;
        public CheckListForm()
        {
            // Must run first, because the lines below use dataGridView1, which stays null until
            // InitializeComponent creates it.
            InitializeComponent();
            // Add extra padding for rows
            dataGridView1.DefaultCellStyle.Padding = new Padding(0, 5, 0, 5);
            // Overrides the DisableResizing mode set in InitializeComponent, so wrapped header
            // text can grow the header row.
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            
            // Attach custom painting for lock cells
            dataGridView1.CellPainting += DataGridView1_CellPainting;
        }

        /// <summary>
        /// Replaces the normal drawing of any data cell in the analysis columns (grid indices 5 to
        /// 10) whose value is the marker string "ALL_INC_LOCKED". Other cells fall through and are
        /// painted by the grid as usual.
        /// </summary>
        private void DataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 5 && e.Value != null && e.Value.ToString() == "ALL_INC_LOCKED")
            {
                // Setting Handled stops the grid from also drawing the raw marker text over the
                // custom drawing.
                e.Handled = true;
                e.PaintBackground(e.CellBounds, true);
                
                using (var partialBrush = new SolidBrush(Color.FromArgb(245, 245, 245)))
                {
                    // The light fill covers the whole cell, including the border area, which is
                    // why the border is repainted at the end.
                    e.Graphics.FillRectangle(partialBrush, e.CellBounds);
                }
                
                string pattern = "█▓▒░ ░▒▓█";
                // Draws a faint background pattern first, so the lock text drawn next sits on top
                // of it.
                TextRenderer.DrawText(e.Graphics, pattern, e.CellStyle.Font, e.CellBounds, Color.FromArgb(210, 210, 210), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                
                // Only the first analysis column (index 5) gets the full message; the price
                // columns 6 to 10 get just the lock symbol.
                if (e.ColumnIndex == 5)
                {
                    // Builds the bold font from the cell's own font, keeping its family and size.
                    // The using block disposes it after each paint.
                    using (var msgFont = new Font(e.CellStyle.Font, FontStyle.Bold))
                    {
                        TextRenderer.DrawText(e.Graphics, "🔒 Wykup pakiet All Inclusive, by odblokować", msgFont, e.CellBounds, Color.DarkOrange, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }
                }
                else
                {
                    using (var lockFont = new Font(e.CellStyle.Font, FontStyle.Bold))
                    {
                        TextRenderer.DrawText(e.Graphics, "🔒", lockFont, e.CellBounds, Color.DarkOrange, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }
                }
                
                // Restores the cell border that the fill rectangle painted over.
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
            }
        }
        /// <summary>
        /// Adds a success row: typ true gives "Wczytano" and false gives "Import + Wczytano".
        /// Returns the new row's zero-based index. Example: on the first call rowIndex is 1, the
        /// row goes to index 0, rowIndex becomes 2 and the method returns 2 - 2 = 0.
        /// </summary>
        public int dodajInfo(string nazwaTw, string symbol, bool typ)
        {
            if (typ == true)    // jeżeli się wczytało
            {
                dataGridView1.Rows.Add(new object[] { this.rowIndex, symbol, nazwaTw, "Wczytano" });
            }
            else                // jeżeli się importowało oraz wczytało
            {
                dataGridView1.Rows.Add(new object[] { this.rowIndex, symbol, nazwaTw, "Import + Wczytano" });
            }


            // stylizacje kolumn
            dataGridView1.Rows[this.rowIndex - 1].Cells[3].Style.ForeColor = Color.Green;
            // Deriving the font from InheritedStyle keeps the grid's font family and size and only
            // adds bold.
            dataGridView1.Rows[this.rowIndex - 1].Cells[3].Style.Font = new Font(dataGridView1.Rows[this.rowIndex - 1].Cells[3].InheritedStyle.Font, FontStyle.Bold);
            dataGridView1.Refresh();
            // Scrolls so the row just added is at the top of the visible area.
            dataGridView1.FirstDisplayedScrollingRowIndex = rowIndex - 1;

            rowIndex += 1;
            // rowIndex has already moved past the new row, so subtracting 2 gives the zero-based
            // index of the row just added.
            return rowIndex - 2;
        }

        /// <summary>
        /// typ is not used here. When usuniety is false, nothing is added and rowIndex does not
        /// advance. Unlike the other add methods, this one returns no row index.
        /// </summary>
        public void dodajInfo(string nazwaTw, string symbol, bool typ, bool usuniety)   // metoda przeciążająca, dodająca informację, że dostawa została usunięta.
        {
            if (usuniety)
            {
                dataGridView1.Rows.Add(new object[] { this.rowIndex, symbol, nazwaTw, "Usunięto" });
            }
            else
            {
                return;
            }

            // stylizacje kolumn
            dataGridView1.Rows[this.rowIndex - 1].Cells[3].Style.ForeColor = Color.Green;
            dataGridView1.Rows[this.rowIndex - 1].Cells[3].Style.Font = new Font(dataGridView1.Rows[this.rowIndex - 1].Cells[3].InheritedStyle.Font, FontStyle.Bold);
            dataGridView1.Refresh();
            dataGridView1.FirstDisplayedScrollingRowIndex = rowIndex - 1;

            rowIndex += 1;
        }
        /// <summary>
        /// Success row with an optional warning and no analysis data. Returns the row index from
        /// the full overload.
        /// </summary>
        public int dodajInfo(string nazwaTw, string symbol, bool typ, string warning)
        {
            return dodajInfo(nazwaTw, symbol, typ, warning, null, null, null, null, null, null);
        }

        /// <summary>
        /// Passes analizaCeny into the change column (index 5) only. The row index from the full
        /// overload is dropped.
        /// </summary>
        public void dodajInfo(string nazwaTw, string symbol, bool typ, string warning, string analizaCeny)
        {
            dodajInfo(nazwaTw, symbol, typ, warning, analizaCeny, null, null, null, null, null);
        }

        /// <summary>
        /// Fills the change, minimum, maximum and list-price columns. The file-price and
        /// last-delivery-price columns stay empty.
        /// </summary>
        public void dodajInfo(string nazwaTw, string symbol, bool typ, string warning, string ost, string min, string max, string kart)
        {
            dodajInfo(nazwaTw, symbol, typ, warning, ost, null, null, min, max, kart);
        }

        /// <summary>
        /// Adds a success row and fills whichever optional columns received non-empty strings. Null
        /// or empty arguments leave their cells blank. Columns 5 to 10 receive ost, cPlik, cOst,
        /// min, max and kart in that order. Returns the zero-based row index, which
        /// aktualizujAnalizeCen can take later.
        /// </summary>
        public int dodajInfo(string nazwaTw, string symbol, bool typ, string warning, string ost, string cPlik, string cOst, string min, string max, string kart)
        {
            if (typ == true)    // jeżeli się wczytało
            {
                dataGridView1.Rows.Add(new object[] { this.rowIndex, symbol, nazwaTw, "Wczytano" });
            }
            else                // jeżeli się importowało oraz wczytało
            {
                dataGridView1.Rows.Add(new object[] { this.rowIndex, symbol, nazwaTw, "Import + Wczytano" });
            }

            // stylizacje kolumn
            if (!String.IsNullOrEmpty(warning))
            {
                // ErrorText makes the grid show its error icon in the status cell, with the
                // warning as tooltip. The same text is also written to the Opis column (index 4).
                dataGridView1.Rows[this.rowIndex - 1].Cells[3].ErrorText = warning;
                dataGridView1.Rows[this.rowIndex - 1].Cells[3].Style.ForeColor = Color.Orange;
                dataGridView1.Rows[this.rowIndex - 1].Cells[4].Value = warning;
            }
            else
            {
                // With no warning the row counts as a clean success, so its status is shown in
                // green instead of orange.
                dataGridView1.Rows[this.rowIndex - 1].Cells[3].Style.ForeColor = Color.Green;
            }
            dataGridView1.Rows[this.rowIndex - 1].Cells[3].Style.Font = new Font(dataGridView1.Rows[this.rowIndex - 1].Cells[3].InheritedStyle.Font, FontStyle.Bold);

            // Zapisanie dodatkowych opcji do DataGrida
            if (!String.IsNullOrEmpty(ost))
            {
                // Colour depends only on markers inside ost. A text containing "🔺 Wzrost" turns
                // the change and file-price cells red, "🔻 Spadek" turns them green, and any other
                // text keeps the default colour.
                dataGridView1.Rows[this.rowIndex - 1].Cells[5].Value = ost;
                // Kolorowanie wartości wierszowych dla analizy cen
                if (ost.Contains("🔺 Wzrost"))
                {
                    dataGridView1.Rows[this.rowIndex - 1].Cells[5].Style.ForeColor = Color.Red;
                    dataGridView1.Rows[this.rowIndex - 1].Cells[5].Style.Font = new Font(dataGridView1.Rows[this.rowIndex - 1].Cells[5].InheritedStyle.Font, FontStyle.Bold);
                    dataGridView1.Rows[this.rowIndex - 1].Cells[6].Style.ForeColor = Color.Red;
                    dataGridView1.Rows[this.rowIndex - 1].Cells[6].Style.Font = new Font(dataGridView1.Rows[this.rowIndex - 1].Cells[6].InheritedStyle.Font, FontStyle.Bold);
                }
                else if (ost.Contains("🔻 Spadek"))
                {
                    dataGridView1.Rows[this.rowIndex - 1].Cells[5].Style.ForeColor = Color.Green;
                    dataGridView1.Rows[this.rowIndex - 1].Cells[5].Style.Font = new Font(dataGridView1.Rows[this.rowIndex - 1].Cells[5].InheritedStyle.Font, FontStyle.Bold);
                    dataGridView1.Rows[this.rowIndex - 1].Cells[6].Style.ForeColor = Color.Green;
                    dataGridView1.Rows[this.rowIndex - 1].Cells[6].Style.Font = new Font(dataGridView1.Rows[this.rowIndex - 1].Cells[6].InheritedStyle.Font, FontStyle.Bold);
                }
            }
            if (!String.IsNullOrEmpty(cPlik))
            {
                dataGridView1.Rows[this.rowIndex - 1].Cells[6].Value = cPlik;
            }
            if (!String.IsNullOrEmpty(cOst))
            {
                dataGridView1.Rows[this.rowIndex - 1].Cells[7].Value = cOst;
            }
            if (!String.IsNullOrEmpty(min))
            {
                dataGridView1.Rows[this.rowIndex - 1].Cells[8].Value = min;
            }
            if (!String.IsNullOrEmpty(max))
            {
                dataGridView1.Rows[this.rowIndex - 1].Cells[9].Value = max;
            }
            if (!String.IsNullOrEmpty(kart))
            {
                dataGridView1.Rows[this.rowIndex - 1].Cells[10].Value = kart;
            }

            dataGridView1.Refresh();
            dataGridView1.FirstDisplayedScrollingRowIndex = rowIndex - 1;

            rowIndex += 1;
            return rowIndex - 2;
        }

        /// <summary>
        /// Fills in or overwrites the analysis columns of a row that already exists. Pass the index
        /// returned by dodajInfo. An out-of-range index is ignored without any error. Empty
        /// arguments keep the old cell values, and the row is not scrolled into view.
        /// </summary>
        public void aktualizujAnalizeCen(int rowIdx, string ost, string cPlik, string cOst, string min, string max, string kart)
        {
            // Rows.Count is the upper bound because the grid does not allow users to add rows, so
            // it has no extra new-row line.
            if (rowIdx < 0 || rowIdx >= dataGridView1.Rows.Count) return;
            if (!String.IsNullOrEmpty(ost))
            {
                dataGridView1.Rows[rowIdx].Cells[5].Value = ost;
                // This sets a colour only on a rise or a fall. If the new ost has neither marker,
                // the colour from an earlier update stays in place.
                if (ost.Contains("🔺 Wzrost"))
                {
                    dataGridView1.Rows[rowIdx].Cells[5].Style.ForeColor = Color.Red;
                    dataGridView1.Rows[rowIdx].Cells[5].Style.Font = new Font(dataGridView1.Rows[rowIdx].Cells[5].InheritedStyle.Font, FontStyle.Bold);
                    dataGridView1.Rows[rowIdx].Cells[6].Style.ForeColor = Color.Red;
                    dataGridView1.Rows[rowIdx].Cells[6].Style.Font = new Font(dataGridView1.Rows[rowIdx].Cells[6].InheritedStyle.Font, FontStyle.Bold);
                }
                else if (ost.Contains("🔻 Spadek"))
                {
                    dataGridView1.Rows[rowIdx].Cells[5].Style.ForeColor = Color.Green;
                    dataGridView1.Rows[rowIdx].Cells[5].Style.Font = new Font(dataGridView1.Rows[rowIdx].Cells[5].InheritedStyle.Font, FontStyle.Bold);
                    dataGridView1.Rows[rowIdx].Cells[6].Style.ForeColor = Color.Green;
                    dataGridView1.Rows[rowIdx].Cells[6].Style.Font = new Font(dataGridView1.Rows[rowIdx].Cells[6].InheritedStyle.Font, FontStyle.Bold);
                }
            }
            if (!String.IsNullOrEmpty(cPlik)) dataGridView1.Rows[rowIdx].Cells[6].Value = cPlik;
            if (!String.IsNullOrEmpty(cOst)) dataGridView1.Rows[rowIdx].Cells[7].Value = cOst;
            if (!String.IsNullOrEmpty(min)) dataGridView1.Rows[rowIdx].Cells[8].Value = min;
            if (!String.IsNullOrEmpty(max)) dataGridView1.Rows[rowIdx].Cells[9].Value = max;
            if (!String.IsNullOrEmpty(kart)) dataGridView1.Rows[rowIdx].Cells[10].Value = kart;
            
            dataGridView1.Refresh();
        }

        /// <summary>
        /// The summary may be computed off the UI thread. In that case the call is re-run on the UI
        /// thread through Invoke before any label is touched.
        /// </summary>
        public void ustawPodsumowanieAnalizy(decimal sumaCen, decimal sumaWartosci)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => ustawPodsumowanieAnalizy(sumaCen, sumaWartosci)));
                return;
            }
            // The sign picks the word and Math.Abs removes the minus sign. Example: sumaCen =
            // -12.5 gives "Spadek" and a currency-formatted 12.50 in the current culture.
            string statusCen = sumaCen > 0 ? "Wzrost" : (sumaCen < 0 ? "Spadek" : "Bez zmian");
            string statusWartosci = sumaWartosci > 0 ? "Wzrost" : (sumaWartosci < 0 ? "Spadek" : "Bez zmian");
            
            string info = string.Format("Podsumowanie analizy cen:   Różnica cen jednostkowych: {0:C2} ({1})   |   Sumaryczna różnica wartości: {2:C2} ({3})", 
                Math.Abs(sumaCen), statusCen, Math.Abs(sumaWartosci), statusWartosci);

            toolStripStatusLabelSuma.Text = info;
            // The label colour follows only the total value difference, not the unit-price
            // difference. The export later compares this colour to pick the colour of the summary
            // row.
            if (sumaWartosci > 0)
                toolStripStatusLabelSuma.ForeColor = Color.Red;
            else if (sumaWartosci < 0)
                toolStripStatusLabelSuma.ForeColor = Color.Green;
            else
                toolStripStatusLabelSuma.ForeColor = Color.Black;
        }

        /// <summary>
        /// Error row for an item without a symbol. The symbol column shows the placeholder "(---)".
        /// </summary>
        public int dodajInfo(string nazwaTw, string error)
        {
            return dodajInfo(nazwaTw, "(---)", error);
        }

        /// <summary>
        /// Error rows always show "Błąd" in red, put the message in Opis and leave the analysis
        /// columns empty. Like the success rows, they return the zero-based row index.
        /// </summary>
        public int dodajInfo(string nazwaTw, string symbol, string error)
        {
            // Dodanie nowego wiersza z informacjami o błędzie - nie ma tutaj znaczenia typ, błędy występują albo podczas importu, albo podczas wczytywania
            dataGridView1.Rows.Add(new object[] { this.rowIndex, symbol, nazwaTw, "Błąd" });

            // stylizacje kolumn
            dataGridView1.Rows[this.rowIndex - 1].Cells[3].Style.ForeColor = Color.Red;
            dataGridView1.Rows[this.rowIndex - 1].Cells[3].Style.Font = new Font(dataGridView1.Rows[this.rowIndex - 1].Cells[3].InheritedStyle.Font, FontStyle.Bold);
            dataGridView1.Rows[this.rowIndex - 1].Cells[4].Value = error;
            dataGridView1.Refresh();
            dataGridView1.FirstDisplayedScrollingRowIndex = rowIndex - 1;

            rowIndex += 1;

            return rowIndex - 2;
        }

        private void CheckListForm_KeyDown(object sender, KeyEventArgs e)
        {
            
        }

        private void button1_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// A close started by the user is cancelled and the window is hidden, so the form and its
        /// rows can be shown again. Other close reasons, such as the application shutting down,
        /// close it normally.
        /// </summary>
        private void CheckListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// Builds the whole workbook in memory first and only then asks where to save it.
        /// Cancelling the dialog throws the workbook away. Any exception, including one from
        /// writing the file, is shown in a message box.
        /// </summary>
        private void eksportujDoExcelaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using ExcelPackage pck = new ExcelPackage();
                // One sheet named "Raport" is created and then looked up for filling.
                pck.Workbook.Worksheets.Add("Raport");

                ExcelWorksheet ws = pck.Workbook.Worksheets[1];

                // Nagłówki kolumn
                ws.Cells[1, 1].Value = "Lp.";
                ws.Cells[1, 2].Value = "Symbol";
                ws.Cells[1, 3].Value = "Nazwa";
                ws.Cells[1, 4].Value = "Status";
                ws.Cells[1, 5].Value = "Opis";
                ws.Cells[1, 6].Value = "Analiza - Zmiana";
                ws.Cells[1, 7].Value = "Cena z pliku";
                ws.Cells[1, 8].Value = "Cena z ost. dostawy";
                ws.Cells[1, 9].Value = "Analiza ceny - Min. cena dostaw";
                ws.Cells[1, 10].Value = "Analiza ceny - Max. cena dostaw";
                ws.Cells[1, 11].Value = "Analiza ceny - Cena kartotekowa";

                // Grid row i goes to sheet row i + 2, because row 1 holds the headers. Grid
                // columns are zero-based and sheet columns one-based, so grid column c goes to
                // sheet column c + 1.
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    // ws.Cells[row, column]
                    ws.Cells[i + 2, 1].Value = (i+1).ToString();
                    ws.Cells[i + 2, 2].Value = dataGridView1[1, i].Value;
                    ws.Cells[i + 2, 3].Value = dataGridView1[2, i].Value;
                    ws.Cells[i + 2, 4].Value = dataGridView1[3, i].Value;
                    ws.Cells[i + 2, 5].Value = dataGridView1[4, i].Value;
                    
                    // The analysis block reads grid columns 5 to 10, so it runs only when the grid
                    // has more than ten columns.
                    if (dataGridView1.Columns.Count > 10)
                    {
                        string status = dataGridView1[5, i].Value?.ToString();
                        
                        //Right align 
                        for (int colIdx = 7; colIdx <= 11; colIdx++)
                        {
                           // Right-aligns the price columns, matching the MiddleRight style they
                           // have in the grid.
                           ws.Cells[i + 2, colIdx].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                        }

                        // Same marker check as the cell painter. Only the change column is tested,
                        // and a match locks all six analysis columns in the sheet.
                        if (status == "ALL_INC_LOCKED")
                        {
                            ws.Cells[i + 2, 6].Value = "🔒 Wykup pakiet All Inclusive, by odblokować";
                            ws.Cells[i + 2, 7].Value = "🔒";
                            ws.Cells[i + 2, 8].Value = "🔒";
                            ws.Cells[i + 2, 9].Value = "🔒";
                            ws.Cells[i + 2, 10].Value = "🔒";
                            ws.Cells[i + 2, 11].Value = "🔒";
                        }
                        else
                        {
                            ws.Cells[i + 2, 6].Value = status;
                            ws.Cells[i + 2, 7].Value = dataGridView1[6, i].Value?.ToString();
                            ws.Cells[i + 2, 8].Value = dataGridView1[7, i].Value?.ToString();
                            
                            // Kolorowanie symboli analizy, dostawy i cen w Excelu
                            if (!string.IsNullOrEmpty(status))
                            {
                                // Same colour rules as the grid: a rise is red and a fall is
                                // green, applied to the change and file-price cells.
                                if (status.Contains("🔺 Wzrost"))
                                {
                                    ws.Cells[i + 2, 6].Style.Font.Color.SetColor(Color.Red);
                                    ws.Cells[i + 2, 6].Style.Font.Bold = true;
                                    ws.Cells[i + 2, 7].Style.Font.Color.SetColor(Color.Red);
                                    ws.Cells[i + 2, 7].Style.Font.Bold = true;
                                }
                                else if (status.Contains("🔻 Spadek"))
                                {
                                    ws.Cells[i + 2, 6].Style.Font.Color.SetColor(Color.Green);
                                    ws.Cells[i + 2, 6].Style.Font.Bold = true;
                                    ws.Cells[i + 2, 7].Style.Font.Color.SetColor(Color.Green);
                                    ws.Cells[i + 2, 7].Style.Font.Bold = true;
                                }
                            }

                            ws.Cells[i + 2, 9].Value = dataGridView1[8, i].Value?.ToString();
                            ws.Cells[i + 2, 10].Value = dataGridView1[9, i].Value?.ToString();
                            ws.Cells[i + 2, 11].Value = dataGridView1[10, i].Value?.ToString();
                        }
                    }
                }

                // Zapis podsumowania na dole arkusza (jeżeli statusStrip jest widoczny)
                if (statusStrip1 != null && statusStrip1.Visible && !string.IsNullOrEmpty(toolStripStatusLabelSuma.Text))
                {
                    // Leaves two empty rows below the data. Example: with 3 grid rows the data
                    // fills sheet rows 2 to 4, and the summary goes to row 7.
                    int summaryRow = dataGridView1.Rows.Count + 4;
                    ws.Cells[summaryRow, 1].Value = toolStripStatusLabelSuma.Text;
                    // Merges the summary across all 11 report columns so the long text is not cut
                    // off by column width.
                    ws.Cells[summaryRow, 1, summaryRow, 11].Merge = true;
                    ws.Cells[summaryRow, 1].Style.Font.Bold = true;
                    
                    // Reuses the colour that ustawPodsumowanieAnalizy gave the label. Black, or a
                    // label that was never set, keeps the sheet's default font colour.
                    if (toolStripStatusLabelSuma.ForeColor == Color.Red)
                    {
                        ws.Cells[summaryRow, 1].Style.Font.Color.SetColor(Color.Red);
                    }
                    else if (toolStripStatusLabelSuma.ForeColor == Color.Green)
                    {
                        ws.Cells[summaryRow, 1].Style.Font.Color.SetColor(Color.Green);
                    }
                }

                SaveFileDialog save = new SaveFileDialog();
                save.Filter = "Excel|*.xlsx";
                save.Title = "Zapisz raport Importu";
                save.FileName = "Raport Importu";
                // The file is written only after OK. SaveAs goes to the chosen path.
                if (save.ShowDialog() == DialogResult.OK)
                {
                    pck.SaveAs( new System.IO.FileInfo(save.FileName));
                    System.Windows.Forms.MessageBox.Show("Zapisano", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Standard form cleanup: designer components are released only on an explicit Dispose, and
        /// the base form is always disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the grid with eleven columns in a fixed order: Lp, Symbol, Nazwa, Status, Opis,
        /// change, file price, last-delivery price, min, max and list price. All other methods
        /// address cells by these positions 0 to 10, so adding, removing or reordering columns here
        /// shifts every index used above. The grid is read-only and can only be changed from code.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            this.dataGridView1 = new DataGridView();
            this.ColumnLp = new DataGridViewTextBoxColumn();
            this.ColumnSymbol = new DataGridViewTextBoxColumn();
            this.ColumnNazwa = new DataGridViewTextBoxColumn();
            this.ColumnStatus = new DataGridViewTextBoxColumn();
            this.Opis = new DataGridViewTextBoxColumn();
            this.ColumnAnalizaCenyOstatnia = new DataGridViewTextBoxColumn();
            this.ColumnCenaZPliku = new DataGridViewTextBoxColumn();
            this.ColumnCenaOstatnia = new DataGridViewTextBoxColumn();
            this.ColumnAnalizaCenyMin = new DataGridViewTextBoxColumn();
            this.ColumnAnalizaCenyMax = new DataGridViewTextBoxColumn();
            this.ColumnAnalizaCenyKartotekowa = new DataGridViewTextBoxColumn();
            this.menuStrip1 = new MenuStrip();
            this.eksportujDoExcelaToolStripMenuItem = new ToolStripMenuItem();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabelSuma = new ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridView1.BorderStyle = BorderStyle.None;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.ColumnLp,
            this.ColumnSymbol,
            this.ColumnNazwa,
            this.ColumnStatus,
            this.Opis,
            this.ColumnAnalizaCenyOstatnia,
            this.ColumnCenaZPliku,
            this.ColumnCenaOstatnia,
            this.ColumnAnalizaCenyMin,
            this.ColumnAnalizaCenyMax,
            this.ColumnAnalizaCenyKartotekowa});
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dataGridView1.Location = new Point(0, 24);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.Size = new Size(684, 335);
            this.dataGridView1.TabIndex = 0;
            // 
            // ColumnLp
            // 
            this.ColumnLp.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColumnLp.FillWeight = 15F;
            this.ColumnLp.Frozen = true;
            this.ColumnLp.HeaderText = "Lp.";
            this.ColumnLp.MinimumWidth = 28;
            this.ColumnLp.Name = "ColumnLp";
            this.ColumnLp.ReadOnly = true;
            this.ColumnLp.Width = 28;
            // 
            // ColumnSymbol
            // 
            this.ColumnSymbol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColumnSymbol.HeaderText = "Symbol";
            this.ColumnSymbol.Name = "ColumnSymbol";
            this.ColumnSymbol.ReadOnly = true;
            this.ColumnSymbol.Width = 80;
            // 
            // ColumnNazwa
            // 
            this.ColumnNazwa.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColumnNazwa.FillWeight = 150F;
            this.ColumnNazwa.HeaderText = "Nazwa Towaru";
            this.ColumnNazwa.Name = "ColumnNazwa";
            this.ColumnNazwa.ReadOnly = true;
            this.ColumnNazwa.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.ColumnNazwa.Width = 105;
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColumnStatus.FillWeight = 40F;
            this.ColumnStatus.HeaderText = "Status";
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.ReadOnly = true;
            this.ColumnStatus.Width = 57;
            // 
            // Opis
            // 
            this.Opis.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.Opis.DefaultCellStyle = dataGridViewCellStyle2;
            this.Opis.FillWeight = 200F;
            this.Opis.HeaderText = "Opis";
            this.Opis.Name = "Opis";
            this.Opis.ReadOnly = true;
            // 
            // ColumnAnalizaCenyOstatnia
            // 
            this.ColumnAnalizaCenyOstatnia.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnAnalizaCenyOstatnia.FillWeight = 200F;
            this.ColumnAnalizaCenyOstatnia.HeaderText = "Analiza - Zmiana";
            this.ColumnAnalizaCenyOstatnia.Name = "ColumnAnalizaCenyOstatnia";
            this.ColumnAnalizaCenyOstatnia.ReadOnly = true;
            // 
            // ColumnCenaZPliku
            // 
            this.ColumnCenaZPliku.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.ColumnCenaZPliku.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColumnCenaZPliku.HeaderText = "Cena z pliku";
            this.ColumnCenaZPliku.Name = "ColumnCenaZPliku";
            this.ColumnCenaZPliku.ReadOnly = true;
            // 
            // ColumnCenaOstatnia
            // 
            this.ColumnCenaOstatnia.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.ColumnCenaOstatnia.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnCenaOstatnia.HeaderText = "Cena z ost. dostawy";
            this.ColumnCenaOstatnia.Name = "ColumnCenaOstatnia";
            this.ColumnCenaOstatnia.ReadOnly = true;
            // 
            // ColumnAnalizaCenyMin
            // 
            this.ColumnAnalizaCenyMin.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.ColumnAnalizaCenyMin.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnAnalizaCenyMin.HeaderText = "Analiza ceny - Min. cena dostaw";
            this.ColumnAnalizaCenyMin.Name = "ColumnAnalizaCenyMin";
            this.ColumnAnalizaCenyMin.ReadOnly = true;
            // 
            // ColumnAnalizaCenyMax
            // 
            this.ColumnAnalizaCenyMax.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.ColumnAnalizaCenyMax.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnAnalizaCenyMax.HeaderText = "Analiza ceny - Max. cena dostaw";
            this.ColumnAnalizaCenyMax.Name = "ColumnAnalizaCenyMax";
            this.ColumnAnalizaCenyMax.ReadOnly = true;
            // 
            // ColumnAnalizaCenyKartotekowa
            // 
            this.ColumnAnalizaCenyKartotekowa.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.ColumnAnalizaCenyKartotekowa.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnAnalizaCenyKartotekowa.HeaderText = "Analiza ceny - Cena kartotekowa";
            this.ColumnAnalizaCenyKartotekowa.Name = "ColumnAnalizaCenyKartotekowa";
            this.ColumnAnalizaCenyKartotekowa.ReadOnly = true;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.eksportujDoExcelaToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(684, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // eksportujDoExcelaToolStripMenuItem
            // 
            this.eksportujDoExcelaToolStripMenuItem.Name = "eksportujDoExcelaToolStripMenuItem";
            this.eksportujDoExcelaToolStripMenuItem.Size = new Size(120, 20);
            this.eksportujDoExcelaToolStripMenuItem.Text = "Eksportuj do Excela";
            this.eksportujDoExcelaToolStripMenuItem.Click += new EventHandler(this.eksportujDoExcelaToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabelSuma});
            this.statusStrip1.Location = new Point(0, 359);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new Size(684, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelSuma
            // 
            this.toolStripStatusLabelSuma.AutoToolTip = true;
            this.toolStripStatusLabelSuma.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.toolStripStatusLabelSuma.Name = "toolStripStatusLabelSuma";
            this.toolStripStatusLabelSuma.Size = new Size(669, 17);
            this.toolStripStatusLabelSuma.AutoSize = false;
            this.toolStripStatusLabelSuma.Spring = true;
            this.toolStripStatusLabelSuma.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // CheckListForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(684, 381);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "CheckListForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Okno raportu";
            this.FormClosing += new FormClosingEventHandler(this.CheckListForm_FormClosing);
            this.KeyDown += new KeyEventHandler(this.CheckListForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
