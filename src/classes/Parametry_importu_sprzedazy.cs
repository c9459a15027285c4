/*
 * Holds sales-import settings: on/off flags per sales category, a VAT date string, and symbol
 * lists that XmlSerializer writes with the named item elements. sumowanie merges the lists of the
 * enabled categories into symbole_ewidencja_sprzedazy, so the category lists must be filled before
 * it is called.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace EnovaDoKspXml.classes
{
    public class Parametry_importu_sprzedazy
    {

        public bool import_paragonow_nie_fiskalnych { get; set; }
        public bool import_WDT {get;set;}
        public bool import_dok_eksportowe { get; set; }
        public bool import_eksportu_uslug { get; set; }
        public bool import_faktur_sprzedazy_krajowej { get; set; }
        public bool import_vat_marza { get; set; }
        public string Data_VAT { get; set; }
        [System.Xml.Serialization.XmlArrayItem("symbol_paragonu_niefiskalnego_handel", typeof(string))]
        public List<string> symbole_paragonow_niefiskalnych_handel { get; set; }
        [System.Xml.Serialization.XmlArrayItem("symbole_ewidencji_WDT",typeof(string))]
        public List<string> symbole_ewidencji_WDT { get; set; }
        [System.Xml.Serialization.XmlArrayItem("symbole_ewidencji_eksport",typeof(string))]
        public List<string> symbole_ewidencji_eksport { get; set; }
        [System.Xml.Serialization.XmlArrayItem("symbole_eksport_uslug",typeof(string))]
        public List<string> symbole_ewidencja_eksport_uslug { get; set; }
        [System.Xml.Serialization.XmlArrayItem("symbole_sprzedaz_krajowa",typeof(string))]
        public List<string> symbole_ewidencji_sprzedazy_krajowej { get; set; }
        [System.Xml.Serialization.XmlArrayItem("symbole_ewidencja_sprzedazy",typeof(string))]
        public List<string> symbole_ewidencja_sprzedazy { get; set; }

        public Parametry_importu_sprzedazy()
        {

        }

        /// <summary>
        /// Reads only the WDT, domestic, export and service-export flags and rebuilds the combined
        /// list from scratch, dropping its earlier contents. Union removes duplicates and keeps
        /// first-seen order: WDT {A,B} and export {B,C} with both flags on give {A,B,C}. A list
        /// whose flag is on must not be null, since Union throws on a null argument.
        /// </summary>
        public void sumowanie()
        {
            // This local shadows the property of the same name, which is assigned only at the end.
            List<string> symbole_ewidencja_sprzedazy = new List<string>();


            if (import_WDT)
            {
                symbole_ewidencja_sprzedazy = symbole_ewidencja_sprzedazy.Union(symbole_ewidencji_WDT).ToList();
            }
            if (import_faktur_sprzedazy_krajowej){
                symbole_ewidencja_sprzedazy = symbole_ewidencja_sprzedazy.Union(symbole_ewidencji_sprzedazy_krajowej).ToList();
            }
            if (import_dok_eksportowe){
                symbole_ewidencja_sprzedazy = symbole_ewidencja_sprzedazy.Union(symbole_ewidencji_eksport).ToList();
            }
            if (import_eksportu_uslug){
                symbole_ewidencja_sprzedazy = symbole_ewidencja_sprzedazy.Union(symbole_ewidencja_eksport_uslug).ToList();
            }

            // The this prefix is needed to reach the property past the local; with all four flags
            // off the result is an empty list, not null.
            this.symbole_ewidencja_sprzedazy = symbole_ewidencja_sprzedazy;
        }


    }
}
