/*
 * Builds a purchase invoice record from a VAT register entry using the purchase register rates. If
 * the rates produce no amounts and the linked document's definition symbol is configured as an
 * "OO" purchase, the entry's whole value becomes one "OO" amount and a VAT date is set. The output
 * column shows whether the entry came from a trade document.
 */
using System.Linq;
using System.Xml.Serialization;
using Soneta.Business;
using Soneta.Core;

namespace EnovaDoKspXml.classes
{
    public class Dokument_ZAKF :  Dokumenty, IDokumentNetto
    {
        [XmlElement(ElementName = "kolumna")]
        public string kolumna { get; set; }
        [XmlElement(ElementName = "netto")]
        public Netto netto { get; set; }
        [XmlElement(ElementName = "vat")]
        public Vat vat { get; set; }
        [XmlElement(ElementName = "klient")]
        public Kontrahent kontrahent { get; set; }

        public Dokument_ZAKF()
        {
            this.rodzaj = "ZAKF";
        }
        public Dokument_ZAKF(Soneta.Core.DokEwidencji dokew, Parametry_importu parametry)
            : base(dokew)
        {
            this.rodzaj = "ZAKF";
            this.netto = new Netto();
            this.vat = new Vat();
            kontrahent = new Kontrahent(dokew.Podmiot, parametry);
            StawkiDokuemntuEwidencji(dokew, parametry, true, true, RodzajEwidencji.zak);
            // All three conditions are needed: an existing rate breakdown wins, a missing linked
            // document would make the symbol lookup fail, and only configured symbols qualify.
            if (this.netto.kwoty.Count == 0 && dokew.Dokument != null && parametry.zakup.symbole_def_handlo_zakupow_oo.Contains(dokew.Dokument.Definicja.Symbol) == true)
            {
                this.netto.kwoty.Add(new Kwota("OO", dokew.Wartosc.Value));
                // With the sales setting "DataRozliczenia", the VAT date comes from the register
                // entry of the first subordinate internal VAT-due document, matched by its
                // definition name or its base definition's name. If no such document exists, no
                // date is set.
                if (parametry.sprzedaz.Data_VAT == "DataRozliczenia")
                {
                    foreach (object rekord in ((Soneta.Handel.DokumentHandlowy)dokew.Dokument).Podrzędne)
                    {
                        if (rekord.GetType().Name == "DokumentHandlowy")
                        {
                            Soneta.Handel.DokumentHandlowy dokhandl = (Soneta.Handel.DokumentHandlowy)rekord;
                            if (dokhandl.Definicja.Nazwa == "Dokument wewn. VAT należny" || (dokhandl.Definicja.BazowaDefinicja != null && dokhandl.Definicja.BazowaDefinicja.Nazwa == "Dokument wewn. VAT należny"))
                            {
                                this.ustal_date_vat_ewidencji(parametry.sprzedaz.Data_VAT, dokhandl.Ewidencja);
                                break;
                            }
                        }
                    }
                    
                }
                else
                {
                    this.ustal_date_vat_ewidencji(parametry.sprzedaz.Data_VAT, dokew);
                }
            }
            // Column "Z" marks entries backed by a trade document, and "K" marks all others.
            if (dokew.Dokument != null && dokew.Dokument.GetType().Name == "DokumentHandlowy")
                this.kolumna = "Z";
            else
                this.kolumna = "K";
        }
    }
}
