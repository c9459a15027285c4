/*
 * Builds the record for a sales invoice from either an enova VAT register entry or a trade
 * document. Both constructors fill the client from the document's counterparty, mark
 * private-person buyers, and then hand the rate breakdown to the base class helper that matches
 * the source.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using Soneta.Handel;
using Soneta.Core;
using Soneta.Types;
using Soneta.Business;
using Soneta.Kasa;

namespace EnovaDoKspXml.classes
{
    public class Dokument_Fak : Dokumenty, IDokumentNetto
    {
        [XmlElement(ElementName = "fizyczny")]
        public string fizyczny { get; set; }
        [XmlElement(ElementName = "netto")]
        public Netto netto { get; set; }
        [XmlElement(ElementName = "vat")]
        public Vat vat { get; set; }
        [XmlElement(ElementName = "klient")]
        public Kontrahent kontrahent { get; set; }
        public string numer;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to read records back; it sets only
        /// the kind code.
        /// </summary>
        public Dokument_Fak()
        {
            
            this.rodzaj = "FAK";
        }
        public Dokument_Fak(Soneta.Core.DokEwidencji dokew, Parametry_importu parametry)
            : base(dokew)
        {

            this.rodzaj = "FAK";
            this.netto = new Netto();
            this.vat = new Vat();
            kontrahent = new Kontrahent(dokew.Podmiot, parametry);
            // fizyczny is set to "T" only for final consumers; otherwise it stays null and
            // XmlSerializer leaves the element out.
            if (dokew.Podmiot.StatusPodmiotu.Equals(Soneta.Core.StatusPodmiotu.Finalny))
            {
                fizyczny = "T";
            }
            StawkiDokuemntuEwidencji(dokew, parametry, true, true, RodzajEwidencji.sprz);
        }
        /// <summary>
        /// Used when starting from a trade document rather than a register entry, so the client
        /// comes from dok.Kontrahent and rates come from the trade-document helper.
        /// </summary>
        public Dokument_Fak(Soneta.Handel.DokumentHandlowy dok, Parametry_importu parametry)
            : base(dok)
        {
            this.rodzaj = "FAK";
            this.netto = new Netto();
            this.vat = new Vat();
            kontrahent = new Kontrahent(dok.Kontrahent, parametry);
            if (dok.Kontrahent.StatusPodmiotu.Equals(Soneta.Core.StatusPodmiotu.Finalny))
            {
                fizyczny = "T";
            }
            StawkiDokumentuHandlowego(dok, parametry);
        }
    }
    
}
