/*
 * Root object for the XML export, holding a header plus one list per document kind. Callers add
 * records of the matching Dokument_* class to each list, and XmlSerializer writes each list as an
 * element named after the property with "dokument" children. Both constructors build empty lists,
 * so callers can add records at once without null checks.
 */
using System;
using System.Collections.Generic;
using Soneta.Business;
using Soneta.Core;
using Soneta.Handel;
using Soneta.Types;
using System.Xml;
using Soneta.Kasa;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Linq.Expressions;

namespace EnovaDoKspXml.classes
{
    /// <summary>
    /// Klasa zawiera wszystkie dparametry eksportu 
    /// </summary>
    [Serializable]
    public class Eksport
    {
        [XmlElement(ElementName = "info")]
        public Info info { get; set; }
        /// <summary>
        /// The lists are typed as the base Dokumenty, so each XmlArrayItem names the single derived
        /// type the serializer will accept. Adding a record of another subtype to a list makes
        /// XmlSerializer throw during serialization.
        /// </summary>
        [XmlArrayItem("dokument", Type = typeof(Dokument_Fak))]
        public List<Dokumenty> dokumenty_Fak { get; set; }
        [XmlArrayItem("dokument", Type = typeof(Dokument_Fam))]
        public List<Dokumenty> dokumenty_Fam { get; set; }
        [XmlArrayItem("dokument", Type = typeof(Dokument_SDN))]
        public List<Dokumenty> dokumenty_Sdn { get; set; }
        [XmlArrayItem("dokument", Type = typeof(Dokument_WDT))]
        public List<Dokumenty> dokumenty_Wdt { get; set; }
        [XmlArrayItem("dokument", Type = typeof(Dokument_EX))]
        public List<Dokumenty> dokumenty_EX { get; set; }
        [XmlArrayItem("dokument", Type = typeof(Dokument_KPKW))]
        public List<Dokumenty> dokuemnty_KPKW { get; set; }
        [XmlArrayItem("dokument", Type = typeof(Dokument_ZAKF))]
        public List<Dokumenty> dokumenty_ZAKF { get; set; }
        [XmlArrayItem("dokument", Type = typeof(Dokument_ZAKR))]
        public List<Dokumenty> dokumenty_ZAKR { get; set; }


        /// <summary>
        /// Needed by XmlSerializer for reading, and creates the same empty lists and default header
        /// as the other constructor.
        /// </summary>
        public Eksport()
        {
            dokumenty_Fak  = new List<Dokumenty>();
            dokumenty_Fam = new List<Dokumenty>();
            dokumenty_Sdn = new List<Dokumenty>();
            dokumenty_Wdt = new List<Dokumenty>();
            dokumenty_EX = new List<Dokumenty>();
            dokumenty_ZAKR = new List<Dokumenty>();
            dokumenty_ZAKF = new List<Dokumenty>();
            dokuemnty_KPKW = new List<Dokumenty>();
            info = new Info();

 
        }

        /// <summary>
        /// Passes the company, the period bounds and the person straight to the Info header.
        /// </summary>
        public Eksport(string firma,string okres_od,string okres_do,string osoba)
        {

            dokumenty_Fak  = new List<Dokumenty>();
            dokumenty_Fam = new List<Dokumenty>();
            dokumenty_Sdn = new List<Dokumenty>();
            dokumenty_Wdt = new List<Dokumenty>();
            dokumenty_EX = new List<Dokumenty>();
            dokumenty_ZAKR = new List<Dokumenty>();
            dokumenty_ZAKF = new List<Dokumenty>();
            dokuemnty_KPKW = new List<Dokumenty>();
            info = new Info(firma,okres_od,okres_do,osoba);

 
        }
    }
}
