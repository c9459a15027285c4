/*
 * Holds net amounts as a list of Kwota items, serialized as kwota elements; starts empty.
 */
using System.Collections.Generic;



namespace EnovaDoKspXml.classes
{
    public class Netto
    {
        [System.Xml.Serialization.XmlArrayItem("kwota", typeof(Kwota))]
        public List<Kwota> kwoty;

        public Netto()
        {
            kwoty = new List<Kwota>();
        }
    }
}
