/*
 * Builds a record for a sale without an invoice, from either a trade document or a VAT register
 * entry. In both cases the VAT date is the source's operation date, and the rate breakdown is
 * delegated to the base class helper that matches the source.
 */
using System;
using Soneta.Business;
using Soneta.Core;
using Soneta.Handel;
using Soneta.Types;
using System.Xml.Serialization;
using System.Xml;
using Soneta.Kasa;

namespace EnovaDoKspXml.classes
{
    public class Dokument_SDN : Dokumenty, IDokumentNetto
    {
        [XmlElement(ElementName = "netto")]
        public Netto netto { get; set; }
        [XmlElement(ElementName = "vat")]
        public Vat vat { get; set; }

        public Dokument_SDN()
        {
        }
        public Dokument_SDN(Soneta.Handel.DokumentHandlowy dok, Parametry_importu parametry)
            : base(dok)
        {
            this.rodzaj = "SDN";
            // Relies on the base constructor having created nag; the operation date is cast from
            // the enova date type to DateTime.
            this.nag.Data_vat = (System.DateTime)dok.DataOperacji;
            this.StawkiDokumentuHandlowego(dok, parametry);
        }
        public Dokument_SDN(Soneta.Core.DokEwidencji dokew, Parametry_importu parametry)
            : base(dokew)
        {
            this.rodzaj = "SDN";
            this.nag.Data_vat = (System.DateTime)dokew.DataOperacji;
            this.netto = new Netto();
            this.vat = new Vat();
            this.StawkiDokuemntuEwidencji(dokew, parametry, true, true, RodzajEwidencji.sprz);
        }
    }
}
