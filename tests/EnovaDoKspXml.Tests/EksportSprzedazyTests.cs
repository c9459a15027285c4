/*
 * Tests of the sales export that drive the window through Okno, against the shared data file or
 * small inline databases. Message boxes are answered by caption. Each test then reads the written
 * XML, keyed by document kind and number, and checks amounts, flags, message texts and whether
 * documents left in the buffer were approved. Texts and amounts are compared as exact strings, so
 * any change to wording or number formatting in the export breaks these tests.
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
    public class EksportSprzedazyTests
    {
        /// <summary>
        /// The file name the export is expected to give for the period Od to Do, 1 to 30 November
        /// 2026.
        /// </summary>
        const string Plik = "eksport_sprz_01.11.2026_30.11.2026.xml";
        static readonly XNamespace lta = Okno.Lta;
        static readonly DateTime Od = new DateTime(2026, 11, 1), Do = new DateTime(2026, 11, 30);

        /// <summary>
        /// Joins every kwota under the named list (netto, vat or brutto) as "ptu:wartosc" separated
        /// by spaces, for example "23:50 8:10". A document without that list throws instead of
        /// giving an empty string.
        /// </summary>
        static string Kwoty(XElement dok, string lista)
        {
            return string.Join(" ", dok.Element(lta + lista).Descendants(lta + "kwota").Select(k => k.Element(lta + "ptu").Value + ":" + k.Element(lta + "wartosc").Value));
        }

        [Fact]
        public void Eksport_zapisuje_kazdy_rodzaj_dokumentu_i_podaje_ich_liczbe()
        {
            using (Okno okno = new Okno())
            {
                // Yes to "Uwaga" approves the documents still in the buffer, as the last assertion
                // on FV/5/2026 checks. Yes to "Wystąpiły błędy" goes on past the missing-number
                // and skipped-document reports.
                okno.Odpowiedzi["Uwaga"] = DialogResult.Yes;
                okno.Odpowiedzi["Wystąpiły błędy"] = DialogResult.Yes;
                okno.Otworz(RodzajEwidencji.sprz);
                // Rounded down to the whole minute, so the check holds whether or not the written
                // czas has seconds. The upper bound is read after the export has finished.
                TimeSpan przed = TimeSpan.FromMinutes(Math.Floor(DateTime.Now.TimeOfDay.TotalMinutes));
                okno.Wykonaj(Od, Do);

                Assert.InRange(TimeSpan.Parse(XElement.Load(Path.Combine(okno.Wyniki, Plik)).Descendants(lta + "czas").Single().Value), przed, DateTime.Now.TimeOfDay);
                var d = okno.Dokumenty(Plik);
                // Ordinal order keeps the expected list independent of culture. FV/3/2026 is
                // absent from the data and WDT/2/2026 is skipped, so neither appears.
                Assert.Equal(new[] { "EX EXP/1/2026", "EX WDT/1/2026", "FAK FV/1/2026", "FAK FV/2/2026", "FAK FV/5/2026", "FAK FVK/1/2026", "FAK PA/1/2026", "FAM FV/4/2026", "KPKW FV/1/2026", "WDT WDT/1/2026" }, d.Keys.OrderBy(k => k, StringComparer.Ordinal));
                Assert.Equal("23:100.00", Kwoty(d["FAK FV/1/2026"], "netto"));
                Assert.Equal("23:23.00", Kwoty(d["FAK FV/1/2026"], "vat"));
                Assert.Equal("FV/1/2026", d["FAK FVK/1/2026"].Descendants(lta + "nr_kor").Single().Value);
                Assert.Equal("T", d["FAK FV/2/2026"].Element(lta + "fizyczny").Value);
                // Here netto is written without decimals while vat has two, so the helper's output
                // is compared exactly as the file holds it.
                Assert.Equal("23:50 8:10", Kwoty(d["FAK PA/1/2026"], "netto"));
                Assert.Equal("23:11.50 8:0.80", Kwoty(d["FAK PA/1/2026"], "vat"));
                Assert.Equal("T", d["FAK PA/1/2026"].Element(lta + "fizyczny").Value);
                Assert.Equal("23:1230.00", Kwoty(d["FAM FV/4/2026"], "brutto"));
                Assert.Equal("800.00", d["FAM FV/4/2026"].Element(lta + "zakup").Value);
                Assert.Equal("0:1000.00", Kwoty(d["WDT WDT/1/2026"], "netto"));
                Assert.Equal("DE", d["WDT WDT/1/2026"].Descendants(lta + "ue").Single().Value);
                Assert.Equal("np:200.00", Kwoty(d["EX WDT/1/2026"], "netto"));
                Assert.Equal("500.00", d["EX EXP/1/2026"].Element(lta + "towary").Value);
                Assert.Equal("123.00", d["KPKW FV/1/2026"].Descendants(lta + "wartosc").Single().Value);
                // The KPKW entry is keyed by the paid invoice's number; dok_wplata holds the
                // number of the receipt that settled it.
                Assert.Equal("KP/1/2026", d["KPKW FV/1/2026"].Descendants(lta + "dok_wplata").Single().Value);

                // These texts are matched verbatim, including their spacing and spelling.
                Assert.Contains("Ilość nie zatwierdzonych ( wprowadzonych) dokumentów: 1.\n Czy zatwierdzić ?", okno.Komunikaty);
                Assert.Contains("Brakuje dokumentów o następujących numerach: FV/3/2026.\nKontynuować?", okno.Komunikaty);
                Assert.Contains(okno.Komunikaty, k => k.StartsWith("Pominięto 1 dokumentów walutowych.") && k.Contains("WDT/2/2026 kontrahent unijny/ unijny trójstronny bez unijnego nip - dokument pominięty"));
                Assert.Equal("Dane zapisane w " + okno.Wyniki + "\\" + Plik + "\nIlość wyeksportowanych dokumentów ewidecnji sprzedaży 8", okno.Komunikaty.Last());
                Assert.False(okno.Ewidencja("FV/5/2026").Bufor);
            }
        }

        /// <summary>
        /// The PL contractor is Krajowy but has an EU VAT number, so its WDT W/1 is skipped with a
        /// note. The EXP E/1 of a UnijnyTrójstronny contractor still goes out as EX. Its country FR
        /// is taken from the prefix of euVat.
        /// </summary>
        [Fact]
        public void Unijny_NIP_bez_rodzaju_unijnego_jest_pomijany_a_uslugi_unijne_z_eksportu_ida_do_EX_takze_bez_eksportu_towarow()
        {
            string dane = @"<baza>
  <kontrahent kod='PL' nazwa='Krajowy z unijnym NIP' euVat='DE111' rodzaj='Krajowy' />
  <kontrahent kod='UE' nazwa='Unijny' nip='222' euVat='FR222' rodzaj='UnijnyTrójstronny' />
  <ewidencja typ='Sprzedaz' definicja='WDT' numer='1' numerDokumentu='W/1' dataDokumentu='2026-11-02' stan='Ewidencjonowany' kontrahent='PL'>
    <vat><element stawka='0%' netto='10.00' /></vat>
  </ewidencja>
  <ewidencja typ='Sprzedaz' definicja='EXP' numer='1' numerDokumentu='E/1' dataDokumentu='2026-11-03' stan='Ewidencjonowany' kontrahent='UE'>
    <vat><element rodzaj='KrajTowar' stawka='0%' netto='30.00' /><element rodzaj='KrajUsługa' stawka='np' netto='40.00' /></vat>
  </ewidencja>
</baza>";
            // The callback edits the parameters before Okno saves them, so the window reads them
            // with export documents switched off.
            using (Okno okno = new Okno(dane, p => p.sprzedaz.import_dok_eksportowe = false))
            {
                okno.Otworz(RodzajEwidencji.sprz);
                okno.Wykonaj(Od, Do);

                var d = okno.Dokumenty(Plik);
                Assert.Equal(new[] { "EX E/1" }, d.Keys);
                // With import_dok_eksportowe off, the 30.00 KrajTowar element gives towary 0,
                // while the 40.00 service still goes out as uslugi.
                Assert.Equal("0 40.00", d["EX E/1"].Element(lta + "towary").Value + " " + d["EX E/1"].Element(lta + "uslugi").Value);
                Assert.Equal("FR", d["EX E/1"].Descendants(lta + "ue").Single().Value);
                // The skip note follows a line break inside the first message shown.
                Assert.Contains("\nW/1 kontrahent ma unijny nip, ale nie jest zaznaczony jako kontarhent unijny ani trójstronny - dokument pominięty", okno.Komunikaty[0]);
            }
        }

        /// <summary>
        /// No leaves FV/5/2026 in the buffer and exports the rest without it. Cancel stops the
        /// export, writes no file and enables the Wykonaj button again.
        /// </summary>
        [Theory]
        [InlineData(DialogResult.No)]
        [InlineData(DialogResult.Cancel)]
        public void Dokumenty_w_buforze_bez_zgody_nie_sa_zatwierdzane_ani_eksportowane(DialogResult odpowiedz)
        {
            using (Okno okno = new Okno())
            {
                okno.Odpowiedzi["Uwaga"] = odpowiedz;
                okno.Odpowiedzi["Wystąpiły błędy"] = DialogResult.Yes;
                okno.Otworz(RodzajEwidencji.sprz);
                okno.Wykonaj(Od, Do);

                Assert.True(okno.Ewidencja("FV/5/2026").Bufor);
                if (odpowiedz == DialogResult.No)
                    Assert.DoesNotContain("FAK FV/5/2026", okno.Dokumenty(Plik).Keys);
                else
                {
                    Assert.False(File.Exists(Path.Combine(okno.Wyniki, Plik)));
                    Assert.Equal("Eskport przerwany przez użytkownika", okno.Komunikaty.Last());
                    Assert.True(okno.Pole<Button>("bExecute").Enabled);
                }
            }
        }

        [Fact]
        public void Brakujace_numery_sa_wymieniane_a_bez_zgody_plik_nie_powstaje()
        {
            string dane = @"<baza>
  <kontrahent kod='K' nazwa='Klient' rodzaj='Krajowy' />
  <ewidencja typ='Sprzedaz' definicja='SPT' numer='4' symbolNumeru='FV/*/2026' numerDokumentu='FV/4/2026' dataDokumentu='2026-11-04' stan='Ewidencjonowany' kontrahent='K'><handlowy /></ewidencja>
  <ewidencja typ='Sprzedaz' definicja='SPT' numer='1' symbolNumeru='FV/*/2026' numerDokumentu='FV/1/2026' dataDokumentu='2026-11-01' stan='Ewidencjonowany' kontrahent='K'><handlowy /></ewidencja>
  <ewidencja typ='Sprzedaz' definicja='SPT' numer='7' numerDokumentu='R/7' dataDokumentu='2026-11-02' stan='Ewidencjonowany' kontrahent='K' />
  <ewidencja typ='Sprzedaz' definicja='SPT' numer='9' numerDokumentu='R/9' dataDokumentu='2026-11-03' stan='Ewidencjonowany' kontrahent='K' />
</baza>";
            using (Okno okno = new Okno(dane))
            {
                // No to the error report means no file is written, and the window is ready to run
                // again.
                okno.Odpowiedzi["Wystąpiły błędy"] = DialogResult.No;
                okno.Otworz(RodzajEwidencji.sprz);
                okno.Wykonaj(Od, Do);

                Assert.Equal(new[] { "Brakuje dokumentów o następujących numerach: FV/2/2026 FV/3/2026 SPT.\nKontynuować?" }, okno.Komunikaty);
                Assert.False(File.Exists(Path.Combine(okno.Wyniki, Plik)));
                Assert.True(okno.Pole<Button>("bExecute").Enabled);
            }
        }
    }
}
