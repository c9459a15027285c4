/*
 * Stand-in for the enova365 host's database: fills a Session from a plain XML data file (its
 * format is in the README). Not the host's code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Soneta.Core;
using Soneta.CRM;
using Soneta.EwidencjaVat;
using Soneta.Handel;
using Soneta.Kasa;
using Soneta.Types;

namespace Soneta.Business
{
    public partial class Session
    {
        public static Session Load(string plik)
        {
            XElement baza = XElement.Load(plik);
            Session s = new Session { NazwaFirmy = A(baza, "firma") };
            s.Login.Operator.Name = A(baza, "operator");
            Dictionary<string, Kontrahent> kontrahenci = new Dictionary<string, Kontrahent>();
            List<KeyValuePair<DokumentHandlowy, XElement>> handlowe = new List<KeyValuePair<DokumentHandlowy, XElement>>();

            foreach (XElement e in baza.Elements("kontrahent"))
            {
                Kontrahent k = new Kontrahent
                {
                    Session = s, Kod = A(e, "kod"), Nazwa = A(e, "nazwa"), NIP = A(e, "nip"), EuVAT = A(e, "euVat"),
                    RodzajPodmiotu = E<RodzajPodmiotu>(e, "rodzaj"), StatusPodmiotu = E<StatusPodmiotu>(e, "status"),
                    VATLiczonyOd = E<VatKontahentaLiczonyOd>(e, "vatOd")
                };
                k.Adres.KodPocztowyS = A(e, "kodPocztowy");
                k.Adres.Miejscowosc = A(e, "miejscowosc");
                k.Adres.Ulica = A(e, "ulica");
                k.Adres.NrDomu = A(e, "nrDomu");
                k.Adres.NrLokalu = A(e, "nrLokalu");
                k.Adres.Telefon = A(e, "telefon");
                Cechy(e, k);
                kontrahenci.Add(k.Kod, k);
            }

            foreach (XElement e in baza.Elements("ewidencja"))
            {
                DokEwidencji dok = new DokEwidencji
                {
                    Session = s, Typ = E<TypDokumentu>(e, "typ"), Stan = E<StanEwidencji>(e, "stan"),
                    Definicja = new DefinicjaDokumentu { Symbol = A(e, "definicja") }, Numer = Numer(e),
                    NumerDokumentu = A(e, "numerDokumentu"), Opis = A(e, "opis"), NrDokumentuK = A(e, "nrDokumentuK"),
                    DataDokumentu = D(e, "dataDokumentu"), DataOperacji = D(e, "dataOperacji"), DataWplywu = D(e, "dataWplywu"),
                    Wartosc = C(e, "wartosc"), Podmiot = kontrahenci[A(e, "kontrahent")]
                };
                // A corrected entry must come earlier in the file than its correction, because
                // entries join the session's rows only when their loop step ends, and First throws
                // when no earlier entry has that number.
                if (A(e, "korygowany") != "")
                {
                    dok.NadrzednyTypRelacji = TypRelacjiDokumentuEwidencji.Korygowany;
                    dok.Nadrzedny = s.Rows.OfType<DokEwidencji>().First(d => d.NumerDokumentu == A(e, "korygowany"));
                }
                foreach (XElement v in e.Elements("vat"))
                {
                    NagEwidencjiVAT nag = new NagEwidencjiVAT { Session = s, DataRozliczenia = D(v, "dataRozliczenia") };
                    nag.DefinicjaPowstaniaObowiazku.PowstanieObowiazku.Zasada = E<ZasadaRozliczaniaVAT>(v, "zasada");
                    foreach (XElement el in v.Elements("element"))
                    {
                        nag.Elementy.Add(new ElemEwidencjiVAT
                        {
                            RodzajSprzedazy = E<RodzajSprzedazyVAT>(el, "rodzaj"), DefinicjaStawki = A(el, "stawka"),
                            Netto = C(el, "netto"), VAT = C(el, "vat")
                        });
                    }
                    dok.naglowkiVat.Add(nag);
                }
                Platnosci(s, e, dok.platnosci, dok);
                Cechy(e, dok);
                XElement h = e.Element("handlowy");
                if (h != null)
                {
                    // The nested trade document takes its number, full number, dates, contractor
                    // and payment list from the entry, overwriting what Handlowy read from it, so
                    // the entry and the document share one list of payments.
                    DokumentHandlowy hd = Handlowy(s, h, kontrahenci, handlowe);
                    hd.Ewidencja = dok;
                    hd.Numer = dok.Numer;
                    hd.NumerPelnyZapisany = dok.NumerDokumentu;
                    hd.Data = dok.DataDokumentu;
                    hd.DataOperacji = dok.DataOperacji;
                    hd.Kontrahent = (Kontrahent)dok.Podmiot;
                    hd.platnosci = dok.platnosci;
                    dok.Dokument = hd;
                }
                s.Rows.Add(dok);
            }

            foreach (XElement e in baza.Elements("handlowy"))
            {
                DokumentHandlowy hd = Handlowy(s, e, kontrahenci, handlowe);
                Platnosci(s, e, hd.platnosci, null);
            }
            // Subordinate numbers are linked only after every trade document has been added, so a
            // document may name one that comes later in the file; each number must equal some
            // document's NumerPelnyZapisany, or First throws.
            foreach (KeyValuePair<DokumentHandlowy, XElement> p in handlowe)
            {
                foreach (string numer in A(p.Value, "podrzedne").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    p.Key.Podrzędne.Add(s.Rows.OfType<DokumentHandlowy>().First(d => d.NumerPelnyZapisany == numer));
            }
            return s;
        }

        static DokumentHandlowy Handlowy(Session s, XElement e, Dictionary<string, Kontrahent> kontrahenci, List<KeyValuePair<DokumentHandlowy, XElement>> handlowe)
        {
            DokumentHandlowy hd = new DokumentHandlowy
            {
                Session = s, Numer = Numer(e), NumerPelnyZapisany = A(e, "numerPelny"),
                Data = D(e, "data"), DataOperacji = D(e, "dataOperacji"), LiczOd = E<SposobLiczeniaVAT>(e, "liczOd"),
                Bufor = (bool?)e.Attribute("bufor") ?? false, Zatwierdzony = (bool?)e.Attribute("zatwierdzony") ?? false,
                ParagonZostałWydrukowany = (bool?)e.Attribute("wydrukowany") ?? false,
                Definicja = new DefinicjaDokumentu
                {
                    Symbol = A(e, "definicja"), Nazwa = A(e, "nazwaDefinicji"), Fiskalizowany = (bool?)e.Attribute("fiskalny") ?? false,
                    BazowaDefinicja = A(e, "bazowa") == "" ? null : new DefinicjaDokumentu { Nazwa = A(e, "bazowa") }
                }
            };
            if (A(e, "kontrahent") != "") hd.Kontrahent = kontrahenci[A(e, "kontrahent")];
            foreach (XElement p in e.Elements("pozycja"))
            {
                PozycjaDokHandlowego poz = new PozycjaDokHandlowego { DefinicjaStawki = A(p, "stawka"), WartoscCy = C(p, "wartosc") };
                poz.Towar.DefinicjaStawki = poz.DefinicjaStawki;
                hd.Pozycje.Add(poz);
            }
            Cechy(e, hd);
            handlowe.Add(new KeyValuePair<DokumentHandlowy, XElement>(hd, e));
            s.Rows.Add(hd);
            return hd;
        }

        static void Platnosci(Session s, XElement e, List<Row> platnosci, DokEwidencji ewidencja)
        {
            foreach (XElement p in e.Elements("platnosc"))
            {
                Platnosc platnosc = new Platnosc { Session = s, Termin = D(p, "termin"), Kwota = C(p, "kwota"), Ewidencja = ewidencja };
                platnosci.Add(platnosc);
                foreach (XElement r in p.Elements("rozliczenie"))
                {
                    Wplata wplata = new Wplata
                    {
                        Session = s, NumerDokumentu = A(r, "wplata"), DataDokumentu = D(r, "data"), DataRozliczenia = D(r, "data"),
                        Kwota = C(r, "kwota"), Rozliczono = true
                    };
                    s.Rows.Add(new RozliczenieSP { Session = s, Dokument = platnosc, Zaplata = wplata, KwotaZaplaty = wplata.Kwota, Data = wplata.DataRozliczenia });
                }
            }
        }

        static void Cechy(XElement e, Row row)
        {
            foreach (XElement c in e.Elements("cecha"))
                row.Features[A(c, "nazwa")] = A(c, "typ") == "Currency" ? (object)C(c, null) : c.Value;
        }

        static Numeracja Numer(XElement e)
        {
            return new Numeracja { Numer = (int?)e.Attribute("numer") ?? 0, Symbol = A(e, "symbolNumeru") };
        }

        static string A(XElement e, string nazwa)
        {
            return (string)e.Attribute(nazwa) ?? "";
        }

        static T E<T>(XElement e, string nazwa)
        {
            return A(e, nazwa) == "" ? default(T) : (T)Enum.Parse(typeof(T), A(e, nazwa));
        }

        static Date D(XElement e, string nazwa)
        {
            return A(e, nazwa) == "" ? new Date() : new Date(DateTime.ParseExact(A(e, nazwa), "yyyy-MM-dd", CultureInfo.InvariantCulture));
        }

        /// <summary>An amount from an attribute (or, with no name, the element's text) in the element's waluta, PLN by default.</summary>
        static Currency C(XElement e, string nazwa)
        {
            string tekst = nazwa == null ? e.Value : A(e, nazwa);
            string waluta = A(e, "waluta");
            return new Currency(decimal.Parse(tekst == "" ? "0" : tekst, CultureInfo.InvariantCulture), waluta == "" ? "PLN" : waluta);
        }
    }
}
