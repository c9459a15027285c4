/*
 * Stand-in for the enova365 host's Soneta.EwidencjaVat: a register entry's VAT headers and their
 * elements. Not the host's code; only the members the plug-in calls.
 */
using System.Collections.Generic;
using Soneta.Business;
using Soneta.Types;

namespace Soneta.EwidencjaVat
{
    public enum ZasadaRozliczaniaVAT { Ogólna, NaKasowej }
    public enum RodzajSprzedazyVAT { KrajTowar, KrajUsługa }

    public class EwidencjaVatModule
    {
        public static EwidencjaVatModule GetInstance(Session session)
        {
            return new EwidencjaVatModule();
        }
    }

    public class NagEwidencjiVAT : Row
    {
        public DefinicjaPowstaniaObowiazku DefinicjaPowstaniaObowiazku { get; set; } = new DefinicjaPowstaniaObowiazku();
        public Date DataRozliczenia { get; set; }
        public List<ElemEwidencjiVAT> Elementy { get; } = new List<ElemEwidencjiVAT>();
    }

    public class DefinicjaPowstaniaObowiazku
    {
        public PowstanieObowiazku PowstanieObowiazku { get; set; } = new PowstanieObowiazku();
    }

    public class PowstanieObowiazku
    {
        public ZasadaRozliczaniaVAT Zasada { get; set; }
    }

    public class ElemEwidencjiVAT
    {
        public RodzajSprzedazyVAT RodzajSprzedazy { get; set; }
        /// <summary>The rate's text, e.g. "23%", "zw", "np" or "-".</summary>
        public string DefinicjaStawki { get; set; } = "";
        public Currency Netto { get; set; }
        public Currency VAT { get; set; }
    }
}
