/*
 * Turns one cash or bank settlement of a register entry into a payment record carrying the date,
 * amount, payment document number and the number of the settled document.
 */
using Soneta.Business;
using Soneta.Core;
using Soneta.Handel;
using Soneta.Kasa;
using System;
using System.Xml.Serialization;

namespace EnovaDoKspXml.classes
{
    public class Dokument_KPKW : Dokumenty
    {
        [XmlElement(ElementName = "wplata")]
        public Zaplata wplata { get; set; }


        public Dokument_KPKW()
        {
            this.rodzaj = "KPKW";
        }
        public Dokument_KPKW(Soneta.Core.DokEwidencji dok, Soneta.Kasa.RozliczenieSP rozl)
            : base(dok)
        {
            this.rodzaj = "KPKW";
            // nag and id are cleared so the serializer omits the header and identifier and only
            // the wplata element carries data.
            this.nag = null;
            wplata = new Zaplata();
            this.id = null;
            wplata.data = (System.DateTime)rozl.Data;
            // The guid identifies the linked trade document when there is one, otherwise the
            // register entry itself.
            if (dok.Dokument != null && dok.Dokument.GetType().Name == "DokumentHandlowy")
                wplata.id.guid = ((Soneta.Handel.DokumentHandlowy)dok.Dokument).Guid;
            else
                wplata.id.guid = dok.Guid;
            wplata.wartosc = rozl.KwotaZaplaty.Value;
            wplata.dok_wplata_numer = rozl.Zaplata.NumerDokumentu;
            wplata.nrdok = dok.NumerDokumentu;
        }
    }
}
