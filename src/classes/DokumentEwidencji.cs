/*
 * Pairs a register document's name with its short form, both set by the constructor.
 */
namespace EnovaDoKspXml.classes
{
    public class DokumentEwidencji
    {
        public string Nazwa { get; set; }
        public string Skrot { get; set; }

        public DokumentEwidencji(string nazwa, string skrot)
        {
            this.Nazwa = nazwa;
            this.Skrot = skrot;
        }
    }
}
