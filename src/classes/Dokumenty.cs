/*
 * Builds the shared part of an exported document, meaning its id, its header nag, its kind and its
 * per-rate net and VAT totals, from either a trade document or a VAT register entry. A constructor
 * fills the header and id first. Then StawkiDokuemntuEwidencji or StawkiDokumentuHandlowego sets
 * nag.Data_vat and nag.Rmc and fills the amount lists, which exist only in derived classes that
 * implement IDokumentNetto. Both paths key the totals by the rate string from jaka_stawka, so each
 * rate gets one entry.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Soneta.Handel;
using Soneta.Business;
using Soneta.Core;
using Soneta.Kasa;
using Soneta.EwidencjaVat;
using Soneta.CRM;

namespace EnovaDoKspXml.classes
{
    public abstract class Dokumenty
    {
        /// <summary>
        /// For a register entry linked to a trade document this holds the trade document's Guid;
        /// otherwise it holds the entry's own Guid.
        /// </summary>
        public Id id;
        public Naglowek nag;

        [XmlElement(ElementName="rodzaj")]
        public String rodzaj;

        /// <summary>
        /// Net sums of domestic goods and of domestic services; they are kept out of the XML, and
        /// only the register path adds to them.
        /// </summary>
        [XmlIgnore]
        public decimal wartosc_towary, wartosc_uslugi;

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; this one leaves every field null.
        /// </summary>
        public Dokumenty() { }

        public Dokumenty(Guid _guid)
        {
            id = new Id(_guid); 
        }

        public Dokumenty(DokumentHandlowy dok)
        {
            // The fourth header value is fixed to "Paragon" and the fifth is empty here, whereas
            // the register path passes the entry's Opis and its corrected-document number.
            nag = new Naglowek((DateTime)dok.Data, (DateTime)dok.DataOperacji, dok.NumerPelnyZapisany, "Paragon", String.Empty);
            wartosc_uslugi = new decimal(0.00);
            wartosc_towary = new decimal(0.0);

            View view = dok.Platnosci.CreateView();

            // Only the first payment's due date is used; with no payments, Termin keeps whatever
            // Naglowek gave it.
            if (view.Count > 0)
            {
                nag.Termin = (DateTime)((Platnosc)view[0]).Termin;
            }
            id = new Id(dok.Guid);
        }

        public Dokumenty(DokEwidencji dokew)
        {
            // The catch below reads dokew.NumerDokumentu, so a null entry has to be rejected
            // before the try block.
            if (dokew == null)
                throw new Exception("dokew null");
            try
            {
                nag = new Naglowek((DateTime)dokew.DataDokumentu, (DateTime)dokew.DataOperacji, dokew.NumerDokumentu, dokew.Opis, this.numer_korygowanego(dokew));

                View view = dokew.Platnosci.CreateView();

                wartosc_uslugi = new decimal(0.0);
                wartosc_towary = new decimal(0.0);

                if (view.Count > 0)
                {
                    nag.Termin = (DateTime)((Platnosc)view[0]).Termin;
                }

                // The runtime type name must be exactly DokumentHandlowy, so an object of a
                // derived type falls to the else branch and gets the entry's own Guid.
                if (dokew.Dokument != null && dokew.Dokument.GetType().Name == "DokumentHandlowy")
                {
                    id = new Id(((DokumentHandlowy)dokew.Dokument).Guid);
                }
                else
                {
                    id = new Id(dokew.Guid);
                }

            }
            catch (Exception e)
            {
                // Any failure is rethrown with the document number as the message and the original
                // exception as the inner one, so the failing entry can be found.
                throw new Exception(dokew.NumerDokumentu.ToString(), e);
            }
        }

        // **********************************************************************
        //                   
        // Pobieranie numeru korygowanego
        //          
        // **********************************************************************
        public string numer_korygowanego(DokEwidencji dokew)
        {
            // For a correction, NrDokumentuK is used when it is filled and the parent's number
            // otherwise; any other relation gives null.
            if (dokew.NadrzednyTypRelacji.Equals(TypRelacjiDokumentuEwidencji.Korygowany))
            {
                if (String.IsNullOrEmpty(dokew.NrDokumentuK))
                    return dokew.Nadrzedny.NumerDokumentu;
                else
                    return dokew.NrDokumentuK;
            }
            else
                return null;
        }

        // **********************************************************************
        //                   
        // Pobieranie daty VAT
        //   
        //   W przypadku Zasady automatycznej data rozliczenia z ewidencji VAT
        //          
        // **********************************************************************
        protected void ustal_date_vat_ewidencji(string rodzaj_daty, DokEwidencji dokew, NagEwidencjiVAT pozvat)
        {
            //  ZAŁOŻENIE - jeżeli vat kasowy to i tylko vat kasowy ma akceptować dato w reimporcie
            if (this.nag.Kasowy.Equals('T'))
            {
                // Cash-basis entries always take the document date, whatever the parameter says.
                // StawkiDokuemntuEwidencji sets Kasowy before calling this method, so that order
                // matters.
                this.nag.Data_vat = (DateTime)dokew.DataDokumentu;
                return;
            }
            // Any text other than the three names falls to the default, which takes
            // DataRozliczenia from the register header passed in.
            switch (rodzaj_daty)
            {
                case "DataOperacji":
                    this.nag.Data_vat = (DateTime)dokew.DataOperacji;
                    break;
                case "DataDokumentu":
                    this.nag.Data_vat = (DateTime)dokew.DataDokumentu;
                    break;
                case "DataWplywu":
                    this.nag.Data_vat = (DateTime)dokew.DataWplywu;
                    break;
                default: // zasada automatyczna 
                    this.nag.Data_vat = (DateTime)pozvat.DataRozliczenia;
                    break;
            }
        }

        // **********************************************************************
        //                   
        // Pobieranie daty VAT
        //   
        //   W przypadku Zasady automatycznej data z naglowka dokumentu
        //          
        // **********************************************************************
        protected void ustal_date_vat_ewidencji(string rodzaj_daty, DokEwidencji dokew)
        {
            // Makes the same choice without the cash-basis override; with no register header to
            // read, the default falls back to DataOperacji.
            switch (rodzaj_daty)
            {
                case "DataOperacji":
                    this.nag.Data_vat = (DateTime)dokew.DataOperacji;
                    break;
                case "DataDokumentu":
                    this.nag.Data_vat = (DateTime)dokew.DataDokumentu;
                    break;
                case "DataWplywu":
                    this.nag.Data_vat = (DateTime)dokew.DataWplywu;
                    break;
                default: // zasada automatyczna 
                    this.nag.Data_vat = (DateTime)dokew.DataOperacji;
                    break;
            }
        }


        // **********************************************************************
        //                   
        // Ustalanie kwot do wydruku 
        //          
        // **********************************************************************
        public void StawkiDokuemntuEwidencji(DokEwidencji dokew, Parametry_importu parametry, bool wykazac_towary, bool wykazac_uslugi, RodzajEwidencji rodzaj)
        {
            // Unlike ObliczPodsumowanie, this method adds to ret.netto and ret.vat without
            // creating them, so both must already exist and amounts from earlier calls stay in
            // them.
            IDokumentNetto ret = this as IDokumentNetto;

            if (ret != null)
            {

                foreach (Row row in dokew.NagEwidencjiVATAkcyzy.CreateView())
                {
                    NagEwidencjiVAT nagvat = (NagEwidencjiVAT)row;
                    if (nagvat.DefinicjaPowstaniaObowiazku.PowstanieObowiazku.Zasada.Equals(ZasadaRozliczaniaVAT.NaKasowej))
                    {
                        // The flag is never reset, so one cash-basis header makes the date choice
                        // cash-basis for every later header of the document.
                        this.nag.Kasowy = 'T';
                    }
                    if (rodzaj.Equals(RodzajEwidencji.sprz))
                    {
                        this.ustal_date_vat_ewidencji(parametry.sprzedaz.Data_VAT, dokew, nagvat);
                    }
                    else if (rodzaj.Equals(RodzajEwidencji.zak))
                    {
                        this.ustal_date_vat_ewidencji(parametry.zakup.Data_VAT, dokew, nagvat);
                    }
                    // Four-digit year followed by two-digit month; it is recomputed for every
                    // header, so with several headers the last header's month wins.
                    this.nag.Rmc = this.nag.Data_vat.ToString("yyyyMM");

                    foreach (ElemEwidencjiVAT elem in nagvat.Elementy)
                    {
                        string ptu;

                        Kwota nettoPomoc = new Kwota();
                        Kwota vatPomoc = new Kwota();

                        // The net is added to the goods or services sum before the filters below,
                        // so these sums include elements that are left out of the rate lists.
                        nettoPomoc.wartosc = elem.Netto.Value;

                        if (elem.RodzajSprzedazy == RodzajSprzedazyVAT.KrajTowar)
                        {
                            wartosc_towary += nettoPomoc.wartosc;
                        }
                        if (elem.RodzajSprzedazy == RodzajSprzedazyVAT.KrajUsługa)
                        {
                            wartosc_uslugi += nettoPomoc.wartosc;
                        }

                        // Domestic goods enter the lists only when wykazac_towary is true and
                        // domestic services only when wykazac_uslugi is true; every other kind
                        // always enters.
                        if (elem.RodzajSprzedazy != RodzajSprzedazyVAT.KrajTowar || wykazac_towary)
                        {
                            if (elem.RodzajSprzedazy != RodzajSprzedazyVAT.KrajUsługa || wykazac_uslugi)
                            {

                                vatPomoc.wartosc = elem.VAT.Value;

                                ptu = jaka_stawka(elem.DefinicjaStawki.ToString());

                                nettoPomoc.ptu = ptu;
                                vatPomoc.ptu = ptu;

                                // The VAT entry is found by the same rate, which relies on both
                                // lists always gaining and losing entries together.
                                Kwota netto = ret.netto.kwoty.Find(new Predicate<Kwota>((Kwota kw) => { return (kw.ptu == ptu); })),
                                vat = ret.vat.kwoty.Find(new Predicate<Kwota>((Kwota kw) => { return (kw.ptu == ptu); }));

                                if (netto == null)
                                {
                                    ret.netto.kwoty.Add(nettoPomoc);
                                    ret.vat.kwoty.Add(vatPomoc);
                                }
                                else
                                {
                                    // The old entry is replaced by its sum with the new amount,
                                    // and the replacement moves to the end of the list.
                                    ret.netto.kwoty.Remove(netto);
                                    ret.netto.kwoty.Add(netto + nettoPomoc);

                                    ret.vat.kwoty.Remove(vat);
                                    ret.vat.kwoty.Add(vatPomoc + vat);
                                }
                            }
                        }
                    }
                }
            }
        }



        // **********************************************************************
        //                   
        // Ustalanie kwot do wydruku 
        //          
        // **********************************************************************
        private void ObliczPodsumowanie(bool od_netta, DokumentHandlowy dok, Parametry_importu parametry)
        {
            IDokumentNetto ret = this as IDokumentNetto;

            if (ret != null)
            {
                // The lists are created fresh on each call, so a second run replaces the amounts
                // instead of doubling them.
                ret.netto = new Netto();
                ret.vat = new Vat();
                Kwota kw;

                // Only the sales parameter is read, and DataWplywu is not handled here, so it and
                // any unknown value fall back to DataOperacji.
                switch (parametry.sprzedaz.Data_VAT)
                {
                    case "DataOperacji":
                        this.nag.Data_vat = (DateTime)dok.DataOperacji;
                        break;
                    case "DataDokumentu":
                        this.nag.Data_vat = (DateTime)dok.Data;
                        break;
                    default:
                        this.nag.Data_vat = (DateTime)dok.DataOperacji;
                        break;
                }
                this.nag.Rmc = this.nag.Data_vat.ToString("yyyyMM");

                foreach (PozycjaDokHandlowego poz in dok.Pozycje)
                {
                    string ptu = jaka_stawka(poz.DefinicjaStawki.ToString());
                    kw = ret.netto.kwoty.Find(new Predicate<Kwota>((Kwota p) => { return p.ptu.Equals(ptu); }));

                    if (kw == null)
                    {
                        kw = new Kwota();
                        kw.ptu = ptu;
                        ret.netto.kwoty.Add(kw);
                    }
                    // The loop below treats these per-rate sums as gross when od_netta is false
                    // and splits them into net and VAT.
                    kw.wartosc += poz.WartoscCy.Value;
                }

            foreach (Kwota k in ret.netto.kwoty)
            {
                // Rates zw, np and oo in any letter case, and "-", get no VAT entry and keep their
                // sum as net; jaka_stawka already turns "-" into "OO", so the oo check catches
                // that case.
                if (!k.ptu.ToLower().Equals("zw") && !k.ptu.ToLower().Equals("np") && !k.ptu.ToLower().Equals("oo") && !k.ptu.Equals("-"))
                {
                    decimal stawka;

                    // A rate that fails to parse leaves stawka at 0, which gives zero VAT.
                    decimal.TryParse(k.ptu, out stawka);

                    if (od_netta)
                    {
                        // E.g. net 100.00 at rate 23 gives VAT 23.00, rounded to two places with
                        // banker's rounding.
                        ret.vat.kwoty.Add(new Kwota(k.ptu, decimal.Round((k.wartosc * stawka) / 100, 2)));
                    }
                    else
                    {
                        // E.g. gross 123.00 at rate 23 gives net 100.00 and VAT 23.00; VAT is the
                        // remainder, so net plus VAT always equals the gross sum.
                        decimal netto = decimal.Round(k.wartosc / (1 + (stawka / 100)), 2);

                        ret.vat.kwoty.Add(new Kwota(k.ptu, (k.wartosc - netto)));
                        k.wartosc = netto;

                    }
                }
            }
            }

        }


        /// <summary>
        /// The document's own NaNetto or NaBrutto setting decides the basis; otherwise the
        /// contractor's VATLiczonyOd decides, where Brutto means gross and anything else means net.
        /// </summary>
        public void StawkiDokumentuHandlowego(DokumentHandlowy dok, Parametry_importu parametry)
        {
            if (dok.LiczOd == SposobLiczeniaVAT.NaNetto)
            {
                this.ObliczPodsumowanie(true, dok, parametry);
            }
            else if (dok.LiczOd == SposobLiczeniaVAT.NaBrutto)
            {
                this.ObliczPodsumowanie(false, dok, parametry);
            }
            else
            {
                if (dok.Kontrahent.VATLiczonyOd == VatKontahentaLiczonyOd.Brutto)
                {
                    this.ObliczPodsumowanie(false, dok, parametry);
                }
                else
                {
                    this.ObliczPodsumowanie(true, dok, parametry);
                }
            }

        }

        /// <summary>
        /// Removes every % and turns every - into OO, e.g. "23%" becomes "23"; the result is the
        /// key that groups amounts by rate.
        /// </summary>
        public string jaka_stawka(string p)
        {
            string ret;

            ret = p.Replace("%", "");
            ret = ret.Replace("-", "OO");
            return ret;
        }



    }
}
