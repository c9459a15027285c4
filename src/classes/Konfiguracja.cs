/*
 * Stores and reads the add-on's settings in the enova configuration tree under a fixed two-level
 * node path. Each public property persists a symbol, name or plain string through SetValue and, on
 * read, turns the stored text back into a business object by looking it up in the matching
 * module's keyed collection. A missing node or attribute falls back to a built-in default, so
 * reads work before anything has been saved.
 */
using Soneta.Business;
using Soneta.Config;
using Soneta.Tools;
using Soneta.Handel;
using Soneta.Core;
using Soneta.Towary;
using Soneta.Kasa;
using Soneta.Types;
using System.Windows.Forms;

namespace EnovaDoKspXml.classes
{
    public class Konfiguracja : ISessionable
    {
        CfgNode root;

        Session session;
        public Session Session { get { return this.session; } }

        bool readOnly = true;
        public bool ReadOnly { get { return this.readOnly; } }


        /// <summary>
        /// Takes the configuration root from a new CfgManager for the given session; every later
        /// read and write goes through it.
        /// </summary>
        public Konfiguracja(Session _session, bool _readOnly)
        {
            this.session = _session;
            this.readOnly = _readOnly;

            CfgManager manager = new CfgManager(this.session);
            this.root = manager.Root;
        }

        /// <summary>
        /// Opens an editable session from the root's session, creates the top node and the settings
        /// leaf when absent, then adds the attribute or overwrites its value. Nothing persists
        /// until CommitUI runs, and disposing the session without it discards the change.
        /// </summary>
        private void SetValue<T>(string name, T value, AttributeType type)
        {
            using (var t = this.root.Session.Logout(true))
            {
                CfgNode teltabexNode = root.FindSubNode("TeltabexImportZHurt", false);
                if (teltabexNode == null)
                {
                    teltabexNode = root.AddNode("TeltabexImportZHurt", CfgNodeType.Node);
                }
                CfgNode settingsNode = teltabexNode.FindSubNode("Ustawienia", false);

                if (settingsNode == null)
                {
                    settingsNode = teltabexNode.AddNode("Ustawienia", CfgNodeType.Leaf);
                }
                CfgAttribute attribute = settingsNode.FindAttribute(name, false);

                if (attribute == null)
                {
                    attribute = settingsNode.AddAttribute(name, type, value);
                }
                else
                {
                    attribute.Value = value;
                }

                t.CommitUI();
            }

        }

        /// <summary>
        /// Stops at the first missing level and returns def. A present attribute is cast directly
        /// to T, so a value stored with a different type raises InvalidCastException instead of
        /// returning the default.
        /// </summary>
        private T GetValue<T>(string name, T def)
        {
            CfgNode teltabexNode = root.FindSubNode("TeltabexImportZHurt", false);
            if (teltabexNode == null)
            {
                return def;
            }
            CfgNode settingsNode = teltabexNode.FindSubNode("Ustawienia", false);
            if (settingsNode == null)
            {
                return def;
            }
            CfgAttribute attribute = settingsNode.FindAttribute(name, false);
            if (attribute == null)
            {
                return def;
            }

            return (T)attribute.Value;
        }

        /// <summary>
        /// The getter returns the trade definition whose symbol is stored, with "BO" as the
        /// default; the indexer lookup depends on that symbol existing in the database.
        /// </summary>
        public Soneta.Handel.DefDokHandlowego DomyslnaDefinicjaBO
        {
            get
            {
                return HandelModule.GetInstance(this.Session).DefDokHandlowych.WgSymbolu[this.GetValue<string>("DomyslnaDefinicjaBO", "BO")];
            }
            set
            {
                // The setter stores only the symbol, and a null value throws
                // NullReferenceException before anything is written.
                this.SetValue("DomyslnaDefinicjaBO", value.Symbol, AttributeType._string);
            }
        }
        public Soneta.Towary.DefinicjaCeny DefinicjaCeny
        {
            get
            {
                return TowaryModule.GetInstance(this.Session).DefinicjeCen.WgNazwy[this.GetValue<string>("DefinicjaCeny", "")];
            }
            set
            {
                this.SetValue("DefinicjaCeny", value.Nazwa, AttributeType._string);
            }
        }
        public Soneta.Core.DefinicjaDokumentu DefinicjaSprzedazEwidencja
        {
            get
            {
                return CoreModule.GetInstance(this.Session).DefDokumentow.WgSymbolu[this.GetValue<string>("DefinicjaSprzedazEwidencja", "SPT")];
            }
            set
            {
                this.SetValue("DefinicjaSprzedazEwidencja", value.Symbol, AttributeType._string);
            }
        }
        public Soneta.Core.DefinicjaDokumentu DefinicjaZakupEwidencja
        {
            get
            {
                return CoreModule.GetInstance(this.Session).DefDokumentow.WgSymbolu[this.GetValue<string>("DefinicjaZakupEwidencja", "ZR")];
            }
            set
            {
                this.SetValue("DefinicjaZakupEwidencja", value.Symbol, AttributeType._string);
            }
        }
        public Soneta.Kasa.EwidencjaSP DefinicjaEwidencjaSP
        {
            get
            {
                return KasaModule.GetInstance(this.Session).EwidencjeSP.WgNazwy[this.GetValue<string>("DefinicjaEwidencjaSP", "Firmowy rachunek bankowy")];
            }
            set
            {
                this.SetValue("DefinicjaEwidencjaSP", value.Nazwa, AttributeType._string);
            }
        }
      
        /// <summary>
        /// A plain string setting with no lookup; it defaults to the C drive root.
        /// </summary>
        public string SciezkaHURT
        {
            get
            {
                return this.GetValue<string>("SciezkaHURT", @"c:\");
            }
            set
            {
                this.SetValue("SciezkaHURT", value, AttributeType._string);
            }
        }
        /// <summary>
        /// Stored as text, with "NIE" as the default when unset.
        /// </summary>
        public string JedenMagazyn
        {
            get
            {
                return this.GetValue<string>("JedenMagazyn", "NIE");
            }
            set
            {
                this.SetValue("JedenMagazyn", value, AttributeType._string);
            }
        }


    }
}
