/*
 * Holds the export settings chosen by the user: output path, client short-name rule, payment
 * import, and separate sales and purchase sections. The whole object can be written to an XML file
 * with a fixed name and its own namespace prefix.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace EnovaDoKspXml.classes
{
    public class Parametry_importu
    {
        public string sciezka_zapisu { get; set; }
        public bool kod_kontrahenta_jako_skrot { get; set; }
        public bool import_zaplat { get; set; }
        public Parametry_importu_sprzedazy sprzedaz { get; set; }
        public Parametry_importu_zakupow zakup { get; set; }

        public Parametry_importu()
        {
            this.sprzedaz = new Parametry_importu_sprzedazy();
            this.zakup = new Parametry_importu_zakupow();    
        }

        /// <summary>
        /// The fixed file name is appended directly to path, so path must end with a directory
        /// separator; FileMode.Create overwrites an existing file.
        /// </summary>
        public void save(string path)
        {
            using (FileStream fileStream = new FileStream(path + "Ustawienia_eksportu.xml", FileMode.Create))
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("lta", "http://www.vendor.example/");

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Parametry_importu),
                    "http://www.vendor.example/");

                xmlSerializer.Serialize(fileStream, this,ns);
            }
        }
    }

    public class Parametry_importu_zakupow
    {
        /// <summary>
        /// This purchase VAT-date setting is separate from the one in the sales section.
        /// </summary>
        public string Data_VAT { get; set; }
        public bool import_zakupow_krajowych { get; set; }
        [XmlArrayItem("symbole_ewidencji_zakupow_krajowych", Type = typeof(string))]
        public List<string> symbole_ewidencji_zakupow_krajowych { get; set; }
        [XmlArrayItem("symbole_def_handlo_zakupow_oo", Type = typeof(string))]
        public List<string> symbole_def_handlo_zakupow_oo { get; set; }
        [XmlArrayItem("symbole_ewidencji_zakupow", Type = typeof(string))]
        public List<string> symbole_ewidencji_zakupow { get; set; }

        public Parametry_importu_zakupow()
        {
        }

        /// <summary>
        /// Rebuilds symbole_ewidencji_zakupow from the domestic list when that import is enabled,
        /// and otherwise leaves it empty. Union drops duplicates, so ["A","B","A"] becomes
        /// ["A","B"]; when the flag is set the domestic list must not be null, or Union throws.
        /// </summary>
        public void sumowanie()
        {
            List<string> ewidencje = new List<string>();

            if (this.import_zakupow_krajowych)
            {
                ewidencje =
                    ewidencje.Union(this.symbole_ewidencji_zakupow_krajowych).ToList();

            }
            this.symbole_ewidencji_zakupow = ewidencje;
        }
    }
}
