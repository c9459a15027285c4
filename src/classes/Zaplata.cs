/*
 * Represents one payment entry, serialized as data, wartosc, dok_wplata and nrdok elements plus a
 * nested id element.
 */
using System;


namespace EnovaDoKspXml.classes
{
    public class Zaplata
    {
        [System.Xml.Serialization.XmlElement(ElementName = "data")]
        public DateTime data { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "wartosc")]
        public decimal wartosc { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "dok_wplata")]
        public string dok_wplata_numer { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "nrdok")]
        public string nrdok { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "id")]
        public Id id { get; set; }

        public Zaplata()
        {

            // id is created up front, so callers can assign id.guid without building an Id first.
            id = new Id()
            ;
           
        }

    }

}
