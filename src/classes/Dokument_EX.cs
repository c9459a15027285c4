/*
 * Builds the record for one export-type sale from an enova VAT register entry. The counterparty
 * kind decides what is filled: export subjects get both goods and services totals, EU or EU
 * triangular subjects get only the services total, and any other kind leaves both at zero. Every
 * path still creates empty netto and vat holders and a client record.
 */
using System.Xml.Serialization;
using Soneta.Business;
using Soneta.Core;


namespace EnovaDoKspXml.classes
{
    public class Dokument_EX : Dokumenty, IDokumentNetto
    {
        [XmlElement(ElementName = "netto")]
        public Netto netto { get; set; }
        [XmlElement(ElementName = "vat")]
        public Vat vat { get; set; }
        [XmlElement(ElementName = "klient")]
        public Kontrahent kontrahent { get; set; }
        [XmlElement(ElementName = "towary")]
        public decimal towary { get; set; }
        [XmlElement(ElementName = "uslugi")]
        public decimal uslugi { get; set; }

        public Dokument_EX()
        {
            this.rodzaj = "EX";
        }

        public Dokument_EX(Soneta.Core.DokEwidencji dokew, Parametry_importu parametry)
            : base(dokew)
        {
            this.rodzaj = "EX";
            this.netto = new Netto();
            this.vat = new Vat();
            kontrahent = new Kontrahent(dokew.Podmiot, parametry);
            // For export subjects the rate helper runs first, and only then are the base totals
            // copied into towary and uslugi, so both values reflect what that call left behind.
            if (dokew.Podmiot.RodzajPodmiotu == Soneta.Core.RodzajPodmiotu.Eksportowy)
            {
                this.StawkiDokuemntuEwidencji(dokew, parametry, true, true, RodzajEwidencji.sprz);
                this.towary = this.wartosc_towary;
                this.uslugi = this.wartosc_uslugi;
            }
            else if (dokew.Podmiot.RodzajPodmiotu == Soneta.Core.RodzajPodmiotu.UnijnyTrójstronny || dokew.Podmiot.RodzajPodmiotu == Soneta.Core.RodzajPodmiotu.Unijny)
            {
                // EU subjects copy only wartosc_uslugi, so towary keeps its default of zero in the
                // output.
                this.StawkiDokuemntuEwidencji(dokew, parametry, false, true, RodzajEwidencji.sprz);
                this.uslugi = this.wartosc_uslugi;
            }
        }

    }
}
