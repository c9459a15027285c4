/*
 * Pairs a VAT rate label with an amount, and lets two amounts of the same rate be added.
 */
using System;

namespace EnovaDoKspXml.classes
{
    public class Kwota
    {
        [System.Xml.Serialization.XmlElement(ElementName = "ptu")]
        public string ptu { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "wartosc")]
        public decimal wartosc { get; set; }

        /// <summary>
        /// Adds only when the ptu strings match exactly (case-sensitive), returning a new Kwota:
        /// ("A", 10) + ("A", 5) gives ("A", 15). Different rates throw, and a null c1.ptu throws
        /// NullReferenceException.
        /// </summary>
        public static Kwota operator +(Kwota c1, Kwota c2)
        {
            if (c1.ptu.Equals(c2.ptu))
                return new Kwota(c1.ptu, c1.wartosc + c2.wartosc);
            else
                throw new Exception("Kwoty " + c1.wartosc + " " + c2.wartosc + " należą do róznych stawek, nie ''ich dodawać");
        }
        public Kwota()
        {

        }
        public Kwota(string ptu, decimal wartosc)
        {
            this.ptu = ptu;
            this.wartosc = wartosc;
        }
    }
}
