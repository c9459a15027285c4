/*
 * Holds gross amounts as a list of Kwota items, each serialized as a kwota element; the list
 * starts empty.
 */
using System.Collections.Generic;



namespace EnovaDoKspXml.classes
{
    public class Brutto
    {
        [System.Xml.Serialization.XmlArrayItem("kwota", typeof(Kwota))]
        public List<Kwota> kwoty;

        public Brutto()
        {
            kwoty = new List<Kwota>();
        }
    }
}
