/*
 * Stand-in for the enova365 host's Soneta.CRM: the contractor.
 * Not the host's code; only the members the plug-in calls.
 */
using Soneta.Business;
using Soneta.Core;

namespace Soneta.CRM
{
    public enum VatKontahentaLiczonyOd { Netto, Brutto }

    public class Kontrahent : Row, IPodmiot, INipHost
    {
        public string Kod { get; set; } = "";
        public string Nazwa { get; set; } = "";
        public string NIP { get; set; } = "";
        public string EuVAT { get; set; } = "";
        public Adres Adres { get; } = new Adres();
        public RodzajPodmiotu RodzajPodmiotu { get; set; }
        public StatusPodmiotu StatusPodmiotu { get; set; }
        public VatKontahentaLiczonyOd VATLiczonyOd { get; set; }
    }
}
