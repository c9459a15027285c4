/*
 * Stand-in for the enova365 host's Soneta.Core: the VAT-register entries (DokEwidencji), the
 * contractor interfaces and the company's configuration. Not the host's code; only the members
 * the plug-in calls.
 */
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Types;

namespace Soneta.Core
{
    public enum TypDokumentu { Sprzedaz, Zakup, ParagonyFiskalne }
    public enum StanEwidencji { Wprowadzony, Ewidencjonowany }
    /// <summary>Zagraniczny and Eksportowy are two names of one kind: a contractor outside the EU.</summary>
    public enum RodzajPodmiotu { Krajowy, Unijny, UnijnyTrójstronny, Zagraniczny, Eksportowy = Zagraniczny }
    public enum StatusPodmiotu { PodmiotGospodarczy, Finalny }
    public enum TypRelacjiDokumentuEwidencji { Brak, Korygowany }

    public interface INipHost
    {
        string NIP { get; }
    }

    public interface IEuVatHost
    {
        string EuVAT { get; }
    }

    public interface IPodmiot : IEuVatHost
    {
        string Kod { get; }
        string Nazwa { get; }
        Adres Adres { get; }
        RodzajPodmiotu RodzajPodmiotu { get; }
        StatusPodmiotu StatusPodmiotu { get; }
    }

    public class Adres
    {
        public object _Kod { get; set; }
        public string KodPocztowyS { get; set; } = "";
        public string Ulica { get; set; } = "";
        public string NrDomu { get; set; } = "";
        public string NrLokalu { get; set; } = "";
        public string Miejscowosc { get; set; } = "";
        public string Telefon { get; set; } = "";
    }

    public class DefinicjaDokumentu
    {
        public string Symbol { get; set; } = "";
        public string Nazwa { get; set; } = "";
        public bool Fiskalizowany { get; set; }
        public DefinicjaDokumentu BazowaDefinicja { get; set; }
    }

    /// <summary>A document's number: Numer, and Symbol, the numbering pattern with * for the number.</summary>
    public class Numeracja
    {
        public int Numer { get; set; }
        public string Symbol { get; set; } = "";
    }

    /// <summary>What a register entry and a trade document share.</summary>
    public abstract class Dokument : Row
    {
        internal List<Row> platnosci = new List<Row>();

        public DefinicjaDokumentu Definicja { get; set; } = new DefinicjaDokumentu();
        public Numeracja Numer { get; set; } = new Numeracja();

        public SubTable Platnosci
        {
            get { return new SubTable(platnosci); }
        }
    }

    public class CoreModule
    {
        readonly Session session;

        CoreModule(Session session)
        {
            this.session = session;
        }

        public static CoreModule GetInstance(Session session)
        {
            return new CoreModule(session);
        }

        public Config Config
        {
            get { return new Config { Firma = new Firma { Pieczątka = new Pieczątka { Nazwa = session.NazwaFirmy } } }; }
        }

        public DokEwidencjaTable DokEwidencja
        {
            get { return new DokEwidencjaTable(session.Rows.OfType<DokEwidencji>()); }
        }

        public class DokEwidencjiRow : Dokument
        {
            StanEwidencji stan;
            Dokument dokument;
            internal List<Row> naglowkiVat = new List<Row>();

            public TypDokumentu Typ { get; set; }

            /// <summary>A change inside a transaction is undone unless the transaction is committed.</summary>
            public StanEwidencji Stan
            {
                get { return stan; }
                // Only Stan records an undo step in this stub; any other property set inside a
                // transaction keeps its new value after the transaction is disposed without
                // Commit, whereas enova365 rolls back every uncommitted change.
                set
                {
                    StanEwidencji stary = stan;
                    if (Session != null) Session.Cofnij(() => stan = stary);
                    stan = value;
                }
            }

            public bool Bufor
            {
                get { return stan != StanEwidencji.Ewidencjonowany; }
            }

            /// <summary>The source document, or the entry itself when it has none.</summary>
            public Dokument Dokument
            {
                get { return dokument ?? this; }
                set { dokument = value; }
            }

            public IPodmiot Podmiot { get; set; }
            public string NumerDokumentu { get; set; } = "";
            public Date DataDokumentu { get; set; }
            public Date DataOperacji { get; set; }
            public Date DataWplywu { get; set; }
            public string Opis { get; set; } = "";
            public Currency Wartosc { get; set; }
            public TypRelacjiDokumentuEwidencji NadrzednyTypRelacji { get; set; }
            public string NrDokumentuK { get; set; } = "";
            public DokEwidencji Nadrzedny { get; set; }

            public SubTable NagEwidencjiVATAkcyzy
            {
                get { return new SubTable(naglowkiVat); }
            }
        }
    }

    public class DokEwidencji : CoreModule.DokEwidencjiRow
    {
    }

    public class DokEwidencjaTable : SubTable
    {
        public DokEwidencjaTable(IEnumerable<DokEwidencji> wiersze) : base(wiersze)
        {
        }

        /// <summary>The table itself, indexed by the entries' type.</summary>
        public DokEwidencjaTable WgTyp
        {
            get { return this; }
        }

        public SubTable this[TypDokumentu typ]
        {
            get { return new SubTable(wiersze.Cast<DokEwidencji>().Where(d => d.Typ == typ)); }
        }
    }

    public class Config
    {
        public Firma Firma { get; set; }
    }

    public class Firma
    {
        public Pieczątka Pieczątka { get; set; }
    }

    public class Pieczątka
    {
        public string Nazwa { get; set; }
    }
}
