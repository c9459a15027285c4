/*
 * Stand-in for the enova365 host's Soneta.Kasa: payments due and their settlements.
 * Not the host's code; only the members the plug-in calls.
 */
using System.Linq;
using Soneta.Business;
using Soneta.Core;
using Soneta.Types;

namespace Soneta.Kasa
{
    public class KasaModule
    {
        readonly Session session;

        KasaModule(Session session)
        {
            this.session = session;
        }

        public static KasaModule GetInstance(Session session)
        {
            return new KasaModule(session);
        }

        public SubTable RozliczeniaSP
        {
            get { return new SubTable(session.Rows.OfType<RozliczenieSP>()); }
        }
    }

    public class Platnosc : Row
    {
        public Date Termin { get; set; }
        public Currency Kwota { get; set; }
        public DokEwidencji Ewidencja { get; set; }
    }

    /// <summary>A settlement of a payment due (Dokument) by a payment received (Zaplata).</summary>
    public class RozliczenieSP : Row
    {
        public Platnosc Dokument { get; set; }
        public Wplata Zaplata { get; set; }
        public Currency KwotaZaplaty { get; set; }
        public Date Data { get; set; }
    }

    public class Wplata : Row
    {
        public string NumerDokumentu { get; set; } = "";
        public Date DataDokumentu { get; set; }
        public Date DataRozliczenia { get; set; }
        public Currency Kwota { get; set; }
        public bool Rozliczono { get; set; }
    }
}
