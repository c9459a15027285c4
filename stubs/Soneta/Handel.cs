/*
 * Stand-in for the enova365 host's Soneta.Handel: trade documents and their positions.
 * Not the host's code; only the members the plug-in calls.
 */
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Core;
using Soneta.Types;

namespace Soneta.Handel
{
    /// <summary>NaNetto or NaBrutto set on the document; WgKontrahenta leaves it to the contractor.</summary>
    public enum SposobLiczeniaVAT { WgKontrahenta, NaNetto, NaBrutto }

    public class HandelModule
    {
        readonly Session session;

        HandelModule(Session session)
        {
            this.session = session;
        }

        public static HandelModule GetInstance(Session session)
        {
            return new HandelModule(session);
        }

        public SubTable DokHandlowe
        {
            get { return new SubTable(session.Rows.OfType<DokumentHandlowy>()); }
        }
    }

    public class DokumentHandlowy : Dokument
    {
        public Date Data { get; set; }
        public Date DataOperacji { get; set; }
        public string NumerPelnyZapisany { get; set; } = "";
        public CRM.Kontrahent Kontrahent { get; set; }
        public List<PozycjaDokHandlowego> Pozycje { get; } = new List<PozycjaDokHandlowego>();
        public List<object> Podrzędne { get; } = new List<object>();
        public SposobLiczeniaVAT LiczOd { get; set; }
        public bool Bufor { get; set; }
        public bool Zatwierdzony { get; set; }
        public bool ParagonZostałWydrukowany { get; set; }
        public DokEwidencji Ewidencja { get; set; }
    }

    public class PozycjaDokHandlowego
    {
        public string DefinicjaStawki { get; set; } = "";
        public Currency WartoscCy { get; set; }
        public Towar Towar { get; set; } = new Towar();
    }

    public class Towar
    {
        public string DefinicjaStawki { get; set; } = "";
    }
}
