/*
 * Describes export metadata: date, time, company, period bounds, encoding, person and version,
 * each written as the named XML element.
 */
using System;

namespace EnovaDoKspXml.classes
{
    public class Info
    {
        [System.Xml.Serialization.XmlElement(ElementName="data")]
       public string data { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName="czas")]
       public string czas { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName="firma")]
       public string firma { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName="okres_od")]
       public string okres_od { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName="okres_do")]
       public string okres_do { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName="kodowanie")]
       public string kodowanie { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName="osoba")]
       public string osoba { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName="ver")]
        public string ver { get; set; }


        /// <summary>
        /// A parameterless constructor lets XmlSerializer create the object before it fills the
        /// properties.
        /// </summary>
        public Info()
        {
        }
        /// <summary>
        /// Takes every value from the caller and fixes ver at 2.0.
        /// </summary>
        public Info(string data, string czas, string firma, string od, string okres_do, string kodowanie, string osoba)
        {
            this.data = data;
            this.czas = czas;
            this.firma = firma;
            this.kodowanie = kodowanie;
            this.okres_od = od;
            this.okres_do = okres_do;
            this.osoba = osoba;
            this.ver = "2.0";
        }

        /// <summary>
        /// Stamps the current date and time, sets kodowanie to UTF and leaves ver null, so
        /// XmlSerializer omits the ver element.
        /// </summary>
        public Info(string firma,string od, string okres_do, string osoba)
        {
            // Date comes from Today and time from Now, both as short strings in the current
            // culture's format, so the text differs between locales.
            data = System.DateTime.Today.ToShortDateString();
            czas = System.DateTime.Now.ToShortTimeString();
            this.firma = firma;
            kodowanie = "UTF";
            this.okres_od = od;
            this.okres_do = okres_do;
            this.osoba = osoba;
        }

    }
}
