/*
 * Holds a document header: a Kasowy flag, document, posting, VAT and due dates, period, number,
 * correction number and description. Several constructors fill different subsets of these fields,
 * and unset DateTime fields stay DateTime.MinValue.
 */
using System;


namespace EnovaDoKspXml.classes
{
    public class Naglowek
    {

        /// <summary>
        /// Kasowy and Opis carry no XmlElement attribute, so XmlSerializer names their elements
        /// after the properties.
        /// </summary>
        public char Kasowy { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "data_dok")]
        public DateTime Data_dok { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "data_ksp")]
        public DateTime Data_ksp { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "data_vat")]
        public DateTime Data_vat { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "termin")]
        public DateTime Termin { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "rmc")]
        public string Rmc { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "nr_dok")]
        public string Nr_dok { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "nr_kor")]
        public string Nr_kor { get; set; }
        public string Opis { get; set; }


        /// <summary>
        /// Sets every field from the arguments, including Data_vat, Termin and Rmc, which the
        /// shorter constructors leave unset.
        /// </summary>
        public Naglowek(char kasowy, DateTime data_dok, DateTime data_ksp, DateTime data_vat, DateTime termin, string rmc, string nr_dok, string nr_kor, string opis)
        {

            Kasowy = kasowy;
            Data_dok = data_dok;
            Data_ksp = data_ksp;
            Data_vat = data_vat;
            Termin = termin;
            Rmc = rmc;
            Nr_dok = nr_dok;
            Nr_kor = nr_kor; 
            Opis = opis;


        }

        /// <summary>
        /// Sets dates, number, description and correction number, and defaults Kasowy to 'N'.
        /// Data_vat and Termin stay DateTime.MinValue, and Rmc stays null.
        /// </summary>
        public Naglowek(DateTime data_dok, DateTime data_ksp, string nr_dok, string opis, string nr_kor)
        {
            Data_dok = data_dok;
            Data_ksp = data_ksp;
            Nr_dok = nr_dok;
            Opis = opis;
            Nr_kor = nr_kor;
            Kasowy = 'N';
        }

        /// <summary>
        /// Matches the previous constructor without nr_kor, so Nr_kor stays null and is left out on
        /// serialization.
        /// </summary>
        public Naglowek(DateTime data_dok, DateTime data_ksp, string nr_dok, string opis)
        {
            Data_dok = data_dok;
            Data_ksp = data_ksp;
            Nr_dok = nr_dok;
            Opis = opis;
            Kasowy = 'N';
        }
        /// <summary>
        /// The parameterless form is needed by XmlSerializer; here Kasowy stays the null character,
        /// not 'N'.
        /// </summary>
        public Naglowek()
        { 
        }


    }
}
