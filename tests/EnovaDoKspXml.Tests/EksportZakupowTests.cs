/*
 * Tests of the purchase export, run through Okno against the shared data file and an inline
 * database. They check which kind each entry gets (ZAKF, ZAKR, KPKW for payments). They also check
 * the rates, values, VAT dates and column (kolumna) written to the file, and the count reported at
 * the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using EnovaDoKspXml.classes;
using Xunit;

namespace EnovaDoKspXml.Tests
{
    public class EksportZakupowTests
    {
        const string Plik = "eksport_zak_01.11.2026_30.11.2026.xml";
        static readonly XNamespace lta = Okno.Lta;

        /// <summary>
        /// Joins the values of every descendant with that name, in document order, so a two-line
        /// invoice gives "23 23".
        /// </summary>
        static string Pole(XElement dok, string nazwa)
        {
            return string.Join(" ", dok.Descendants(lta + nazwa).Select(e => e.Value));
        }

        [Fact]
        public void Eksport_zapisuje_faktury_rachunki_i_zaplaty_zakupu()
        {
            using (Okno okno = new Okno())
            {
                // No to "Uwaga" leaves buffered documents unapproved and out of the file.
                okno.Odpowiedzi["Uwaga"] = DialogResult.No;
                okno.Otworz(RodzajEwidencji.zak);
                okno.Wykonaj(new DateTime(2026, 11, 1), new DateTime(2026, 11, 30));

                var d = okno.Dokumenty(Plik);
                Assert.Equal(new[] { "KPKW FZ/10/2026", "ZAKF FZ/10/2026", "ZAKF IU/1/2026", "ZAKR R/5/2026" }, d.Keys.OrderBy(k => k, StringComparer.Ordinal));
                Assert.Equal("23 23", Pole(d["ZAKF FZ/10/2026"], "ptu"));
                Assert.Equal("1000.00 230.00", Pole(d["ZAKF FZ/10/2026"], "wartosc"));
                // data_vat is written as a full date and time, and compared as that text.
                Assert.Equal("2026-11-12T00:00:00", Pole(d["ZAKF FZ/10/2026"], "data_vat"));
                Assert.Equal("1230.00", Pole(d["KPKW FZ/10/2026"], "wartosc"));
                Assert.Equal("Z", Pole(d["ZAKF FZ/10/2026"], "kolumna"));
                // The import-of-services invoice IU/1/2026 has its single amount under rate OO.
                Assert.Equal("OO", Pole(d["ZAKF IU/1/2026"], "ptu"));
                Assert.Equal("2000.00", Pole(d["ZAKF IU/1/2026"], "wartosc"));
                Assert.Equal("2026-11-08T00:00:00", Pole(d["ZAKF IU/1/2026"], "data_vat"));
                Assert.Equal("300.00", Pole(d["ZAKR R/5/2026"], "zakup"));
                Assert.Equal("K", Pole(d["ZAKR R/5/2026"], "kolumna"));
                Assert.Equal("Dane zapisane w " + okno.Wyniki + "\\" + Plik + "\nIlość wyeksportowanych dokumentów ewidecnji zakupów 3", okno.Komunikaty.Last());
            }
        }

        /// <summary>
        /// A.1 has VAT elements by rate, so it becomes ZAKF with column K and rate 8. B/1 has only
        /// a trade document, so it becomes ZAKR with column Z and its wartosc 55.00 as the purchase
        /// amount.
        /// </summary>
        [Fact]
        public void Wpis_z_kwotami_wg_stawek_to_ZAKF_a_bez_nich_ZAKR_a_watki_nie_siegaja_do_kontrolek_okna()
        {
            string dane = @"<baza>
  <kontrahent kod='K' nazwa='Dostawca' rodzaj='Krajowy' />
  <ewidencja typ='Zakup' definicja='ZAK' numer='1' numerDokumentu='A/1' dataDokumentu='2026-11-02' dataWplywu='2026-11-03' stan='Ewidencjonowany' wartosc='108.00' kontrahent='K'>
    <vat dataRozliczenia='2026-11-03'><element rodzaj='KrajUsługa' stawka='8%' netto='100.00' vat='8.00' /></vat>
  </ewidencja>
  <ewidencja typ='Zakup' definicja='ZAK' numer='2' numerDokumentu='B/1' dataDokumentu='2026-11-04' stan='Ewidencjonowany' wartosc='55.00' kontrahent='K'>
    <handlowy definicja='FZ' />
  </ewidencja>
</baza>";
            using (Okno okno = new Okno(dane))
            {
                // With this on, any touch of a window control from a BackgroundWorker thread
                // throws, so a finished export shows the workers keep off the controls.
                // Okno.Dispose puts back the earlier value.
                Control.CheckForIllegalCrossThreadCalls = true;
                okno.Otworz(RodzajEwidencji.zak);
                okno.Wykonaj(new DateTime(2026, 11, 1), new DateTime(2026, 11, 30));

                var d = okno.Dokumenty(Plik);
                Assert.Equal(new[] { "ZAKF A/1", "ZAKR B/1" }, d.Keys.OrderBy(k => k, StringComparer.Ordinal));
                Assert.Equal("K", Pole(d["ZAKF A/1"], "kolumna"));
                Assert.Equal("8 8", Pole(d["ZAKF A/1"], "ptu"));
                Assert.Equal("Z", Pole(d["ZAKR B/1"], "kolumna"));
                Assert.Equal("55.00", Pole(d["ZAKR B/1"], "zakup"));
            }
        }
    }
}
