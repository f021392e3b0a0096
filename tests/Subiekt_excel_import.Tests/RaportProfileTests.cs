using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;
using Subiekt_excel_import.ObiektySGT;
using Subiekt_excel_import.Profile;
using Xunit;
using static Subiekt_excel_import.Tests.Pliki;

namespace Subiekt_excel_import.Tests
{
    public class RaportProfileTests
    {
        private const string Blokada = "ALL_INC_LOCKED";

        [Fact]
        public void RaportPokazujeWierszeBledyIUwagiDokumentuAEksportDoExcelaToSamo()
        {
            string plik = Xlsx("raport", W("Symbol", "Nazwa", "Ilość", "Cena netto", "Magazyn"),
                W("KAWA-250", "Kawa", "2", "12,00", "MAG-X"), W("NIE-MA", "Brak", "1", "5", ""));
            using (var okno = ImportTests.Importuj(plik, "(FZ) Faktura zakupu", o =>
            {
                o.Combo("comboBoxGdyBrakTw").SelectedItem = "Pomiń towar";
                o.MapujZaBlokada(4, "Dokument-Magazyn");
            }))
            {
                var raport = okno.Raport();
                Assert.Equal(3, raport.Count);
                Assert.Equal(new[] { "(---)", "Dokument", "Błąd", "Nie znaleziono magazynu podanego w pliku: MAG-X" }, raport[0].Skip(1).Take(4));
                Assert.Equal(new[] { "KAWA-250", "Kawa mielona 250 g", "Wczytano", null }, raport[1].Skip(1).Take(4));
                Assert.All(raport[1].Skip(5), c => Assert.Equal(Blokada, c));
                // wiersz błędu: wartość klucza rozpoznania (tu symbol) w kolumnie nazwy, kolumna symbolu pusta
                Assert.Equal(new[] { null, "NIE-MA", "Błąd" }, raport[2].Skip(1).Take(3));
                Assert.Contains("Brak takiego towar", raport[2][4]);

                okno.W.checkFrom.ustawPodsumowanieAnalizy(1.5m, -3m);
                string xlsx = Srodowisko.Plik("raport-eksport.xlsx");
                okno.Dialogi.Obsluz = f => Dialogi.WybierzPlik(f, xlsx);
                Odbicie.Wywolaj(okno.W.checkFrom, "eksportujDoExcelaToolStripMenuItem_Click", null, EventArgs.Empty);

                Assert.True(okno.Dialogi.Bylo("Zapisano"));
                using (var pakiet = new ExcelPackage(new FileInfo(xlsx)))
                {
                    ExcelWorksheet ws = pakiet.Workbook.Worksheets["Raport"];
                    Assert.Equal(new[] { "Lp.", "Symbol", "Nazwa", "Status", "Opis", "Analiza - Zmiana" }, Enumerable.Range(1, 6).Select(k => ws.Cells[1, k].Text));
                    for (int w = 0; w < raport.Count; w++)
                        Assert.Equal(raport[w].Take(5).Select(c => c ?? ""), Enumerable.Range(1, 5).Select(k => ws.Cells[w + 2, k].Text));
                    Assert.Equal("🔒 Wykup pakiet All Inclusive, by odblokować", ws.Cells[3, 6].Text);
                    Assert.All(Enumerable.Range(7, 5), k => Assert.Equal("🔒", ws.Cells[3, k].Text));
                    Assert.StartsWith("Podsumowanie analizy cen:", ws.Cells[raport.Count + 4, 1].Text);
                    Assert.Contains("(Spadek)", ws.Cells[raport.Count + 4, 1].Text);
                }
            }
        }
    }
}
