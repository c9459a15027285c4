/*
 * Defines a single public string constant for other code to reference.
 */
using System.Windows.Forms;
using Soneta.Business;

namespace EnovaDoKspXml.classes
{
    public static class Common
    {
        /// <summary>
        /// As a const, this value is compiled into every referencing assembly.
        /// </summary>
        public const string TraceName = "Eksport do KSP";
    }
}
