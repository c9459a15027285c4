using System.Windows.Forms;
using Soneta.Business;
using Soneta.Ksiega;

namespace EnovaDoKspXml.classes
{
    public static class Common
    {
        public static string TraceName = "Eksport do KSP";
    }
}
