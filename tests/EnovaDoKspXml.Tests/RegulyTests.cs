/*
 * Unit tests of the export's rules, built from inline databases without the window. They cover
 * which date becomes the VAT date, how trade documents split amounts into net and VAT by rate, and
 * how a contractor's name, short name, country and NIP are derived.
 */
using System;
using System.Globalization;
using System.Linq;
using EnovaDoKspXml.classes;
using Soneta.Core;
using Soneta.Handel;
using Xunit;

namespace EnovaDoKspXml.Tests
{
    public class RegulyTests
    {
        /// <summary>
        /// {0} is filled with the contractor's vatOd, Netto or Brutto.
        /// </summary>
        const string Kontrahent = "<kontrahent kod='K' nazwa='Klient' rodzaj='Krajowy' vatOd='{0}' />";

        /// <summary>
        /// Gives the net list, then " | ", then the VAT list, each as "ptu:wartosc". Invariant
        /// culture keeps the decimal point fixed.
        /// </summary>
        static string Kwoty(IDokumentNetto dok)
        {
            return string.Join(" ", dok.netto.kwoty.Select(k => k.ptu + ":" + k.wartosc.ToString(CultureInfo.InvariantCulture))) + " | " + string.Join(" ", dok.vat.kwoty.Select(k => k.ptu + ":" + k.wartosc.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Each Data_VAT setting picks its date: operation on the 4th, document on the 5th, receipt
        /// on the 6th and settlement on the 7th. Under the cash method (NaKasowej) the document
        /// date, the 5th, is used even with DataWplywu. Rmc is year and month, 202611.
        /// </summary>
        [Theory]
        [InlineData("DataOperacji", "Ogólna", 4)]
        [InlineData("DataDokumentu", "Ogólna", 5)]
        [InlineData("DataWplywu", "Ogólna", 6)]
        [InlineData("DataRozliczenia", "Ogólna", 7)]
        [InlineData("DataWplywu", "NaKasowej", 5)]
        public void Data_VAT_wg_ustawienia_a_przy_metodzie_kasowej_data_dokumentu(string ustawienie, string zasada, int dzien)
        {
            DokEwidencji dokew = CoreModule.GetInstance(Okno.Baza("<baza>" + string.Format(Kontrahent, "Netto") +
                "<ewidencja typ='Sprzedaz' kontrahent='K' dataDokumentu='2026-11-05' dataOperacji='2026-11-04' dataWplywu='2026-11-06'>" +
                "<vat zasada='" + zasada + "' dataRozliczenia='2026-11-07'><element stawka='23%' netto='10' vat='2.30' /></vat></ewidencja></baza>"))
                .DokEwidencja.Cast<DokEwidencji>().Single();
            Parametry_importu parametry = new Parametry_importu();
            parametry.sprzedaz.Data_VAT = ustawienie;

            Dokument_Fak fak = new Dokument_Fak(dokew, parametry);

            Assert.Equal(new DateTime(2026, 11, dzien), fak.nag.Data_vat);
            Assert.Equal("202611", fak.nag.Rmc);
        }

        /// <summary>
        /// NaNetto takes values as net: 100.00 at 23% gives VAT 23.00, and 33.33 at 8% gives
        /// 2.6664, rounded to 2.67. NaBrutto takes them as gross: 100.00/1.23 gives 81.30 net and
        /// 18.70 VAT, and 33.33/1.08 gives 30.86 and 2.47. WgKontrahenta follows the contractor's
        /// Brutto, while NaNetto overrides it. The zw, np and "-" (shown as OO) positions keep
        /// their value and get no VAT line.
        /// </summary>
        [Theory]
        [InlineData("NaBrutto", "Netto", "23:81.30 8:30.86 zw:10.00 np:5.00 OO:7.00 | 23:18.70 8:2.47")]
        [InlineData("WgKontrahenta", "Brutto", "23:81.30 8:30.86 zw:10.00 np:5.00 OO:7.00 | 23:18.70 8:2.47")]
        [InlineData("NaNetto", "Brutto", "23:100.00 8:33.33 zw:10.00 np:5.00 OO:7.00 | 23:23.00 8:2.67")]
        public void Dokument_handlowy_dzieli_kwoty_wg_stawek_bez_VAT_dla_zw_np_oo(string liczOd, string vatOd, string kwoty)
        {
            DokumentHandlowy dok = HandelModule.GetInstance(Okno.Baza("<baza>" + string.Format(Kontrahent, vatOd) +
                "<handlowy kontrahent='K' liczOd='" + liczOd + "'><pozycja stawka='23%' wartosc='100.00' /><pozycja stawka='8%' wartosc='33.33' />" +
                "<pozycja stawka='zw' wartosc='10.00' /><pozycja stawka='np' wartosc='5.00' /><pozycja stawka='-' wartosc='7.00' /></handlowy></baza>"))
                .DokHandlowe.Cast<DokumentHandlowy>().Single();

            Assert.Equal(kwoty, Kwoty(new Dokument_Fak(dok, new Parametry_importu())));
        }

        /// <summary>
        /// The 133-character name is split into the first 65 characters and the next 65, and "ccc"
        /// appears in neither. The short name is the first 31 characters, or the skrót feature when
        /// set, or the code when kod_kontrahenta_jako_skrot is on. The same source object is
        /// changed between constructions, and bezCechy keeps what it read at its own construction.
        /// </summary>
        [Fact]
        public void Kontrahent_dzieli_dluga_nazwe_a_skrot_bierze_z_cechy_lub_kodu()
        {
            Soneta.CRM.Kontrahent podmiot = new Soneta.CRM.Kontrahent { Kod = "KOD", Nazwa = new string('a', 65) + new string('b', 65) + "ccc" };
            Parametry_importu parametry = new Parametry_importu();

            Kontrahent bezCechy = new Kontrahent(podmiot, parametry);
            podmiot.Features["skrót"] = "Skrót";
            Kontrahent zCecha = new Kontrahent(podmiot, parametry);
            parametry.kod_kontrahenta_jako_skrot = true;
            Kontrahent zKodem = new Kontrahent(podmiot, parametry);

            Assert.Equal(new string('a', 65), bezCechy.nazwa_p1);
            Assert.Equal(new string('b', 65), bezCechy.nazwa_p2);
            Assert.Equal(new string('a', 31), bezCechy.nazwa_s);
            Assert.Equal("Skrót", zCecha.nazwa_s);
            Assert.Equal("KOD", zKodem.nazwa_s);
        }

        /// <summary>
        /// For EU and triangular contractors, ue is the two-letter prefix of EuVAT. An empty NIP is
        /// then taken from the rest of EuVAT, so FR999 gives 999. A domestic contractor gets no ue
        /// and keeps its NIP.
        /// </summary>
        [Theory]
        [InlineData(RodzajPodmiotu.Unijny, "123456789", "DE123456789", "DE", "123456789")]
        [InlineData(RodzajPodmiotu.UnijnyTrójstronny, "", "FR999", "FR", "999")]
        [InlineData(RodzajPodmiotu.Krajowy, "6761234567", "PL6761234567", null, "6761234567")]
        public void Kontrahent_unijny_ma_kraj_z_unijnego_NIP(RodzajPodmiotu rodzaj, string nip, string euVat, string ue, string wynikNip)
        {
            Soneta.CRM.Kontrahent podmiot = new Soneta.CRM.Kontrahent { Kod = "K", Nazwa = "N", RodzajPodmiotu = rodzaj, NIP = nip, EuVAT = euVat };

            Kontrahent kontrahent = new Kontrahent(podmiot, new Parametry_importu());

            Assert.Equal(ue, kontrahent.ue);
            Assert.Equal(wynikNip, kontrahent.nip);
        }
    }
}
