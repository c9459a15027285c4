/*
 * Builds an intra-EU supply record from a VAT register entry: empty netto and vat holders, the
 * client, a rate breakdown from the sales register, and a flag for triangular transactions.
 */
using System.Xml.Serialization;
using Soneta.Business;
using Soneta.Core;

namespace EnovaDoKspXml.classes
{
    public class Dokument_WDT : Dokumenty, IDokumentNetto
    {
        [XmlElement(ElementName = "netto")]
        public Netto netto { get; set; }
        [XmlElement(ElementName = "vat")]
        public Vat vat { get; set; }
        [XmlElement(ElementName = "klient")]
        public Kontrahent kontrahent { get; set; }
        [XmlElement(ElementName = "wtt")]
        public bool wtt { get; set; }

        public Dokument_WDT()
        {
            this.rodzaj = "WDT";
        }
        public Dokument_WDT(Soneta.Core.DokEwidencji dokew, Parametry_importu parametry)
            : base(dokew)
        {
            this.rodzaj = "WDT";
            this.netto = new Netto();
            this.vat = new Vat();
            kontrahent = new Kontrahent(dokew.Podmiot, parametry);
            StawkiDokuemntuEwidencji(dokew, parametry, true, false, RodzajEwidencji.sprz);

            // wtt is true only for EU triangular subjects; plain EU subjects and every other kind
            // get false.
            if (dokew.Podmiot.RodzajPodmiotu == Soneta.Core.RodzajPodmiotu.UnijnyTrójstronny)
                this.wtt = true;
            else
                this.wtt = false;
        }
    }
}
