/*
 * Builds a record for a margin-scheme sale from a VAT register entry. When the entry is linked to
 * a trade document, the lines are grouped by VAT rate into gross amounts, the VAT date is set, and
 * a purchase value is read from a custom feature. Without a linked trade document only the client
 * and the private-person flag are filled, and brutto stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using Soneta.Core;
using Soneta.Types;
using Soneta.Handel;
using Soneta.Business;

namespace EnovaDoKspXml.classes
{
    public class Dokument_Fam : Dokumenty
    {

        [XmlElement(ElementName = "fizyczny")]
        public string fizyczny { get; set; }
        [XmlElement(ElementName = "brutto")]
        public Netto brutto { get; set; }
        [XmlElement(ElementName = "klient")]
        public Kontrahent kontrahent { get; set; }
        [XmlElement(ElementName = "zakup")]
        public decimal zakup { get; set; }
        public string numer;


        public Dokument_Fam()
        {

            this.rodzaj = "FAM";
        }
        public Dokument_Fam(Soneta.Core.DokEwidencji dokew, Parametry_importu parametry)
            : base(dokew)
        {

            this.rodzaj = "FAM";
            kontrahent = new Kontrahent(dokew.Podmiot, parametry);
            if (dokew.Podmiot.StatusPodmiotu.Equals(Soneta.Core.StatusPodmiotu.Finalny))
            {
                fizyczny = "T";
            }
            //ustalnie daty vat_zakup
            if (dokew.Dokument != null && dokew.Dokument.GetType().Name == "DokumentHandlowy")
            {
                // The runtime type name must equal "DokumentHandlowy" exactly before this cast is
                // reached, so other document types skip the whole block.
                Soneta.Handel.DokumentHandlowy hdm = (Soneta.Handel.DokumentHandlowy)dokew.Dokument;
                List<Kwota> listkwot = new List<Kwota>();
                // Lines are grouped by the rate text with "%" removed, and WartoscCy values are
                // summed per group. For example, lines at 23% worth 100 and 50 and one at 8% worth
                // 20 give two amounts: "23" = 150 and "8" = 20.
                foreach (Soneta.Handel.PozycjaDokHandlowego rekord in hdm.Pozycje)
                {
                    string ptu = rekord.Towar.DefinicjaStawki.ToString().Replace("%", "");
                    Kwota kwota = listkwot.Find(p => p.ptu.Equals(ptu));
                    if (kwota == null)
                    {
                        kwota = new Kwota();
                        kwota.ptu = ptu;
                        listkwot.Add(kwota);
                    }
                    kwota.wartosc = kwota.wartosc + rekord.WartoscCy.Value;

                }
                // brutto is created only when there is at least one line, so the foreach below
                // never touches a null holder; with no lines the element is omitted.
                if (listkwot.Count > 0)
                {
                    this.brutto = new Netto();
                }
                // The VAT date is chosen from the entry's document date when it falls before a
                // fixed cutoff, otherwise from the operation date, and the same value is assigned
                // on each pass.
                foreach (Kwota kwota in listkwot)
                {
                    brutto.kwoty.Add(kwota);
                    //ustalenie daty vat
                    if (dokew.DataDokumentu < new Date(2014, 01, 01))
                        this.nag.Data_vat = (System.DateTime)dokew.DataDokumentu;
                    else
                        this.nag.Data_vat = (System.DateTime)dokew.DataOperacji;

                }
                // The lowercase feature "zakup" is checked first and "Zakup" is checked only if it
                // is missing or empty. The value is taken only when its runtime type is Currency;
                // otherwise zakup stays 0.
                if (hdm.Features.Definitions.Contains("zakup") && !String.IsNullOrEmpty(hdm.Features["zakup"].ToString()))
                {
                    if (hdm.Features["zakup"].GetType().Name.Equals("Currency"))
                    {
                        this.zakup = ((Currency)hdm.Features["zakup"]).Value;
                    }
                }
                else if (hdm.Features.Definitions.Contains("Zakup") && !String.IsNullOrEmpty(hdm.Features["Zakup"].ToString()))
                {
                    if (hdm.Features["Zakup"].GetType().Name.Equals("Currency"))
                    {
                        this.zakup = ((Currency)hdm.Features["Zakup"]).Value;
                    }
                }
            }
        }
    }
}
