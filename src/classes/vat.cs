/*
 * Holds VAT amounts as a list of Kwota items, serialized as kwota elements; starts empty.
 */
using System.Collections.Generic;



namespace EnovaDoKspXml.classes
{
    public class Vat
    {
        [System.Xml.Serialization.XmlArrayItem("kwota", typeof(Kwota))]
        public List<Kwota> kwoty;

        public Vat()
        {
            kwoty = new List<Kwota>();
        }
    }
}
