/*
 * Builds a flat-rate purchase record from a VAT register entry: the client, the entry's whole
 * value as the purchase amount, and the same trade-document column flag used for purchase
 * invoices.
 */
using System.Xml.Serialization;
using Soneta.Core;

namespace EnovaDoKspXml.classes
{
    public class Dokument_ZAKR : Dokumenty
    {
        [XmlElement(ElementName = "kolumna")]
        public string kolumna { get; set; }
        [XmlElement(ElementName = "klient")]
        public Kontrahent kontrahent { get; set; }
        /// <summary>
        /// A public field rather than a property, but XmlSerializer still writes it as a "zakup"
        /// element.
        /// </summary>
        public decimal zakup = 0;

        public Dokument_ZAKR()
        {
            this.rodzaj = "ZAKR";
        }
        public Dokument_ZAKR(Soneta.Core.DokEwidencji dokew, Parametry_importu parametry)
            : base(dokew)
        {
            this.rodzaj = "ZAKR";
            kontrahent = new Kontrahent(dokew.Podmiot, parametry);
            this.zakup = dokew.Wartosc.Value;

            if (dokew.Dokument != null && dokew.Dokument.GetType().Name == "DokumentHandlowy")
                this.kolumna = "Z";
            else
                this.kolumna = "K";
        }
    }
}
