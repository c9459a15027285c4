/*
 * Windows Forms dialog that exports sales or purchase VAT register documents for a chosen date
 * range into an XML file. The constructor loads the export parameters from Ustawienia_eksportu.xml
 * under path_blank and sets the range to the previous calendar month. The Wykonaj button checks
 * the output folder, saves the parameters and starts getDataWorker. That worker filters register
 * entries, optionally approves buffered ones, sorts each entry into a typed list of the shared
 * Eksport object, adds payments and non-fiscal receipts when enabled, and reports gaps in document
 * numbering. After an optional confirmation, saveDataWorker serializes that same object, strips
 * the list wrapper elements and writes the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using EnovaDoKspXml.DataSets;
using Soneta.Business;
using Soneta.Core;
using Soneta.EwidencjaVat;
using Soneta.Handel;
using Soneta.Kasa;
using Soneta.Types;
using static EnovaDoKspXml.classes.Parametry_importu;
namespace EnovaDoKspXml.Forms
{
    public partial class DatePick : Form
    {

        /// <summary>
        /// Folder browser behind the Przeglądaj button; it is seeded from tbPath in the constructor
        /// and only accepts folders that exist.
        /// </summary>
        FolderBrowserDialog fbdPath = new FolderBrowserDialog();
        String appPath=Path.GetDirectoryName(Application.ExecutablePath);
        Soneta.Business.Context context;
        Soneta.Business.Session session;
        /// <summary>
        /// Set by the user's Yes/No answer in getDataWorker_DoWork; read() uses it to decide
        /// whether buffered register entries are approved before export.
        /// </summary>
        bool wprowadzic = false;
        EwidencjaVatModule ewmod;

        Settings sDS = new Settings();
        String sPath = "";
        /// <summary>
        /// Number of register entries in the filtered view; it is the denominator for progress
        /// percentages in getDataWorker_DoWork.
        /// </summary>
        int numberToCompute = 0;
        /// <summary>
        /// Last percentage sent to ReportProgress, so each value is reported once. bExecute_Click
        /// resets it to zero before every run.
        /// </summary>
        private int highestPercentageReached = 0;
        public bool bAdmin = false;
        arguments args;
        String path_blank = "";
        EnovaDoKspXml.classes.RodzajEwidencji rodzaj;
        /// <summary>
        /// Maps a key to a row index in the Documents table of sDS. The constructor rebuilds that
        /// table and clbDocuments from these indexes.
        /// </summary>
        Dictionary<String, int> storage = new Dictionary<String, int>();
        DS ds = new DS();
        /// <summary>
        /// Full path of the written XML file; saveDataWorker_DoWork sets it and
        /// saveDataWorker_RunWorkerCompleted shows it.
        /// </summary>
        String plik = "";
        /// <summary>
        /// Gap report taken from the load result. A non-empty value makes the user confirm before
        /// the save starts.
        /// </summary>
        String ReportMessage = "";


        private IContainer components;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.Button bExecute;
        private System.Windows.Forms.Button bBrowse;
        private System.Windows.Forms.TextBox tbPath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label resultLabel;
        private System.Windows.Forms.ProgressBar progressBar1;
        private BackgroundWorker getDataWorker;
        private BackgroundWorker saveDataWorker;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem pomocToolStripMenuItem;
        private ToolStripMenuItem oProgramieToolStripMenuItem;
        private CheckedListBox clbDocuments;
        /// <summary>
        /// Export object shared by both workers: getDataWorker_DoWork creates and fills it, and
        /// saveDataWorker_DoWork serializes it.
        /// </summary>
        private EnovaDoKspXml.classes.Eksport xml = null;
        /// <summary>
        /// Date-only bounds taken from the pickers in bExecute_Click. The trade-document receipt
        /// readers filter on them, while the register queries build their own local bounds from
        /// args.
        /// </summary>
        private Soneta.Types.Date data_start;
        private Soneta.Types.Date data_stop;
        /// <summary>
        /// Per-run counters of exported sales and purchase documents. They are reset in
        /// bExecute_Click and shown in the save completion message.
        /// </summary>
        private int il_zaimportowanych_dok_ewidecnja_sprz = 0;
        private int il_zaimportowanych_dok_ewidecnja_zak = 0;
        private BindingSource bsParametry;
        /// <summary>
        /// Export settings loaded by getSettings. Nearly every export step reads its switches and
        /// symbol lists, so it must be loaded before Wykonaj is pressed.
        /// </summary>
        private EnovaDoKspXml.classes.Parametry_importu paramery = null;
        /// <summary>
        /// Collects warnings and per-document error messages for one run. The save worker shows its
        /// Wynik text when it is not empty.
        /// </summary>
        private Uwagi uwagi = new Uwagi();
        private FolderBrowserDialog folderBrowserDialog1;

        /// <summary>
        /// Builds the controls and hooks up the workers only. No settings, session or report kind
        /// are loaded, so paramery stays null and rodzaj keeps its default value.
        /// </summary>
        public DatePick()
        {
            InitializeComponent();
            InitializeBackgroundWorkers();
        }

        /// <summary>
        /// Main constructor. getSettings runs first and throws if the parameter file is missing, so
        /// the form can only be built when settings exist. The title depends on rodzaj, but
        /// getDataWorker_DoWork only accepts sales or purchases.
        /// </summary>
        public DatePick(Session Session, Context Context, String path_blank, EnovaDoKspXml.classes.RodzajEwidencji rodzaj)
        {
            InitializeComponent();
            InitializeBackgroundWorkers();
            this.il_zaimportowanych_dok_ewidecnja_sprz = 0;
            this.path_blank = path_blank;
            getSettings();
            this.rodzaj = rodzaj;
            switch (rodzaj)
            {
                case EnovaDoKspXml.classes.RodzajEwidencji.zak:
                    this.Text = "Tworzenie eksportu zakupów";
                    break;
                case EnovaDoKspXml.classes.RodzajEwidencji.sprz:
                    this.Text = "Tworzenie eksportu sprzedaży";
                    break;
                case EnovaDoKspXml.classes.RodzajEwidencji.kosz:
                    this.Text = "Tworzenie eksportu kosztów";
                    break;
                default:
                    this.Text = "Tworzenie eksportu ?";
                    break;
            }

            context = Context;
            session = Session;
            // Module handles come from the session passed in. The same session later serves the
            // register views and the approval transactions.
            ewmod = EwidencjaVatModule.GetInstance(session);
            CoreModule cm = CoreModule.GetInstance(session);
            DateTime dt_now = DateTime.Now;
            // Default range is the whole previous month: from is the first of the current month
            // moved back one month, and to is the day before the first of the current month. In
            // January, AddMonths(-1) rolls back to December of the previous year.
            DateTime od = new DateTime(dt_now.Year, dt_now.Month, 1);
            od = od.AddMonths(-1);
            DateTime do_ = new DateTime(dt_now.Year, dt_now.Month, 1);
            do_ = do_.AddDays(-1);

            dtpFrom.Value = od;
            dtpTo.Value = do_;
            // Opens the folder browser at the path currently shown in tbPath, which is bound to
            // paramery.sciezka_zapisu.
            fbdPath.SelectedPath = tbPath.Text;
            Soneta.Business.View docs;
            if (rodzaj == EnovaDoKspXml.classes.RodzajEwidencji.sprz)
            {
                docs = cm.DokEwidencja.WgTyp[TypDokumentu.Sprzedaz].CreateView();
            }
            else
            {
                docs = cm.DokEwidencja.WgTyp[TypDokumentu.Zakup].CreateView();
            }
            docs.Context = context;
            // A copy of the Documents table is taken before it is cleared, so rows can be re-added
            // from it. Each storage value is a row index into that copy: columns 0 and 1 are kept
            // as text, and column 2 is parsed as a bool that also sets the item's checked state.
            DataTable dt = sDS.Tables["Documents"].Copy();
            sDS.Tables["Documents"].Clear();
            foreach (KeyValuePair<String, int> rows in storage)
            {
                bool r = Boolean.Parse(dt.Rows[rows.Value][2].ToString());
                sDS.Tables["Documents"].Rows.Add(
                    dt.Rows[rows.Value][0].ToString(),
                    dt.Rows[rows.Value][1].ToString(),
                    r.ToString());
                clbDocuments.Items.Add(dt.Rows[rows.Value][1].ToString(), r);

            }
        }

        /// <summary>
        /// Adds non-fiscal receipts of one document definition symbol. It selects trade documents
        /// that have no register entry and are dated within data_start..data_stop, so
        /// bExecute_Click must have set those fields first.
        /// </summary>
        private void Odczyt_paragonow_niefiskalnych(Soneta.Handel.HandelModule handel, ref DS ds, ref DataStorage dataStorage, ref EnovaDoKspXml.classes.Eksport xml,String symbol)
        {
            Soneta.Business.View handlViewSprzed;
            handlViewSprzed = handel.DokHandlowe.CreateView();
            handlViewSprzed.Condition &= new FieldCondition.Equal("Definicja.Symbol", symbol);
            handlViewSprzed.Condition &= new FieldCondition.Equal("Definicja.Fiskalizowany", false); 
            handlViewSprzed.Condition &= new FieldCondition.GreaterEqual("Data", data_start);
            handlViewSprzed.Condition &= new FieldCondition.LessEqual("Data", data_stop);
            // The Null condition selects documents without a register entry, so these receipts are
            // not also exported through the register loop.
            handlViewSprzed.Condition &= new FieldCondition.Null("Ewidencja",true) ; // brak ewidencji

            foreach (DokumentHandlowy dok in handlViewSprzed)
            {
                read_handlowy_paragon(dok, ref xml);
            }

        }
        /// <summary>
        /// Builds one Dokument_SDN per fiscal-receipt register entry dated in the args range that
        /// is not in the buffer. It reads the args field, so it needs getDataWorker_DoWork to have
        /// stored the arguments first.
        /// </summary>
        private void Odczyt_paragonow_fiskalnych(Soneta.Core.CoreModule core, ref EnovaDoKspXml.classes.Eksport exp)
        {
            Soneta.Business.View dokEwidencjiFiskalnych = core.DokEwidencja.WgTyp[TypDokumentu.ParagonyFiskalne].CreateView();
            Soneta.Types.Date data_start = new Soneta.Types.Date(args.From);
            Soneta.Types.Date data_stop = new Soneta.Types.Date(args.To);
            dokEwidencjiFiskalnych.Condition &= new FieldCondition.GreaterEqual("DataDokumentu", data_start);
            dokEwidencjiFiskalnych.Condition &= new FieldCondition.LessEqual("DataDokumentu", data_stop);
            dokEwidencjiFiskalnych.Condition &= new FieldCondition.Equal("Bufor", false);


            foreach (var dokew in dokEwidencjiFiskalnych)
            {
                EnovaDoKspXml.classes.Dokument_SDN dokument_SDN = new EnovaDoKspXml.classes.Dokument_SDN((DokEwidencji)dokew, paramery);
                exp.dokumenty_Sdn.Add(dokument_SDN);
            }

        }

        /// <summary>
        /// Selects trade documents of the given symbol that are fiscalised, printed and approved,
        /// dated within data_start..data_stop. Each one goes through read_handlowy_paragon, which
        /// turns fiscal ones into SDN entries.
        /// </summary>
        private void Odczyt_paragonow_fiskalnych(Soneta.Handel.HandelModule handel, ref DS dsDokumenty, ref DataStorage dataStorage, ref EnovaDoKspXml.classes.Eksport exp,String symbol)
        {
            Soneta.Business.View handlViewSprzed;
            handlViewSprzed = handel.DokHandlowe.CreateView();
            handlViewSprzed.Condition &= new FieldCondition.Equal("Definicja.Symbol", symbol);
            handlViewSprzed.Condition &= new FieldCondition.Equal("Definicja.Fiskalizowany", true);
            handlViewSprzed.Condition &= new FieldCondition.Equal("ParagonZostałWydrukowany", true);
            handlViewSprzed.Condition &= new FieldCondition.Equal("Zatwierdzony", true);
            handlViewSprzed.Condition &= new FieldCondition.GreaterEqual("Data", data_start);
            handlViewSprzed.Condition &= new FieldCondition.LessEqual("Data", data_stop);

            foreach (DokumentHandlowy dok in handlViewSprzed)
            {
                read_handlowy_paragon(dok, ref xml);
            }
        }

        /// <summary>
        /// Wires both workers to their DoWork, completion and progress handlers. Both constructors
        /// call it once after InitializeComponent, because handlers added twice would run twice.
        /// </summary>
        private void InitializeBackgroundWorkers()
        {
            getDataWorker.DoWork +=
                new System.ComponentModel.DoWorkEventHandler(getDataWorker_DoWork);
            getDataWorker.RunWorkerCompleted +=
                new System.ComponentModel.RunWorkerCompletedEventHandler(
            getDataWorker_RunWorkerCompleted);
            getDataWorker.ProgressChanged +=
                new System.ComponentModel.ProgressChangedEventHandler(
            getDataWorker_ProgressChanged);

            saveDataWorker.DoWork +=
                new System.ComponentModel.DoWorkEventHandler(saveDataWorker_DoWork);
            saveDataWorker.RunWorkerCompleted +=
                new System.ComponentModel.RunWorkerCompletedEventHandler(
            saveDataWorker_RunWorkerCompleted);
            saveDataWorker.ProgressChanged +=
                new System.ComponentModel.ProgressChangedEventHandler(
            saveDataWorker_ProgressChanged);
        }

        // This event handler is where the actual,
        // potentially time-consuming work is done.
        private void getDataWorker_DoWork(object sender,
             DoWorkEventArgs e)
        {
            // Runs on the worker thread, so the cursor change is marshalled to the UI thread
            // through Invoke. The arguments are also stored in the args field, because
            // saveDataWorker_DoWork later builds the file name from them.
            this.Invoke(new Action(() => this.Cursor = Cursors.WaitCursor));
            DataStorage dataStorage = new DataStorage();
            BackgroundWorker worker = sender as BackgroundWorker;
            args = (arguments)e.Argument;

            result result_doWork = new result();
            CoreModule core = CoreModule.GetInstance(this.session);
            Soneta.Handel.HandelModule handel = Soneta.Handel.HandelModule.GetInstance(session);
            // A new Eksport is created each run from the company name, both range dates and the
            // operator name, which replaces any data from an earlier run.
            xml = new EnovaDoKspXml.classes.Eksport(core.Config.Firma.Pieczątka.Nazwa, args.From.Date.ToShortDateString(), args.To.Date.ToShortDateString(), this.session.Login.Operator.Name);
            Soneta.Business.View docs;
            // docsBufor mirrors the docs filters and later gets an extra Bufor condition. Its
            // count tells how many matching entries are still unapproved.
            Soneta.Business.View docsBufor;
            switch (rodzaj)
            {
                case EnovaDoKspXml.classes.RodzajEwidencji.sprz:
                    {
                        docs = core.DokEwidencja.WgTyp[TypDokumentu.Sprzedaz].CreateView();
                        docsBufor = core.DokEwidencja.WgTyp[TypDokumentu.Sprzedaz].CreateView();
                        break;
                    }
                case EnovaDoKspXml.classes.RodzajEwidencji.zak:
                    {
                        docs = core.DokEwidencja.WgTyp[TypDokumentu.Zakup].CreateView();
                        docsBufor = core.DokEwidencja.WgTyp[TypDokumentu.Zakup].CreateView();
                        break;
                    }
                default:
                    // Only sales and purchases are supported; other kinds throw, and the
                    // completion handler shows the message and re-enables the controls.
                    throw new Exception("Rodzaj inny niż sprzeadz lub zakup");
            }

            docs.Context = context;
            Soneta.Types.Date data_start = new Soneta.Types.Date(args.From);
            Soneta.Types.Date data_stop = new Soneta.Types.Date(args.To);

            docs.Condition &= new FieldCondition.GreaterEqual("DataDokumentu", data_start);
            docs.Condition &= new FieldCondition.LessEqual("DataDokumentu", data_stop);
            docsBufor.Condition &= new FieldCondition.GreaterEqual("DataDokumentu", data_start);
            docsBufor.Condition &= new FieldCondition.LessEqual("DataDokumentu", data_stop);

            switch (rodzaj)
            {
                case EnovaDoKspXml.classes.RodzajEwidencji.sprz:
                    {
                        // Restricts entries to the register definition symbols configured for this
                        // kind; an empty symbol list gives an empty In condition.
                        docs.Condition &= new FieldCondition.In("Definicja.Symbol", paramery.sprzedaz.symbole_ewidencja_sprzedazy.ToArray());
                        docsBufor.Condition &= new FieldCondition.In("Definicja.Symbol", paramery.sprzedaz.symbole_ewidencja_sprzedazy.ToArray());
                        break;
                    }


                case EnovaDoKspXml.classes.RodzajEwidencji.zak:
                    {
                        docs.Condition &= new FieldCondition.In("Definicja.Symbol", paramery.zakup.symbole_ewidencji_zakupow.ToArray());
                        docsBufor.Condition &= new FieldCondition.In("Definicja.Symbol", paramery.zakup.symbole_ewidencji_zakupow.ToArray());
                        break;
                    }

                default:
                    throw new Exception("Rodzaj inny niż sprzeadz lub zakup");
            }
            // Counting before and after the PLN filter gives the number of foreign-currency
            // entries left out. For example, 10 before and 7 after adds a note about 3 skipped
            // documents to uwagi.
            int il_przed_usunieciem = docs.Count;

            docs.Condition &= new FieldCondition.In("Wartosc.Symbol", new String[] { "PLN" });
            docsBufor.Condition &= new FieldCondition.In("Wartosc.Symbol", new String[] { "PLN" });
            int il_po_usunieciu = docs.Count;

            if (il_po_usunieciu < il_przed_usunieciem)
            {
                uwagi.Wynik = uwagi.Wynik + "Pominięto " + (il_przed_usunieciem - il_po_usunieciu) + " dokumentów walutowych. \n \n";
            }
            numberToCompute = docs.Count;


            // From here docsBufor counts only buffered entries in the range with PLN value and
            // configured symbols.
            docsBufor.Condition &= new FieldCondition.FieldBool("Bufor");

            if (docsBufor.Count > 0)
            {

                // The question is shown from the worker thread. Yes sets wprowadzic so read()
                // approves buffered entries, No exports only approved ones, and Cancel throws,
                // which ends the run through the error branch of the completion handler.
                DialogResult dialogResult = MessageBox.Show("Ilość nie zatwierdzonych ( wprowadzonych) dokumentów: " + docsBufor.Count + ".\n Czy zatwierdzić ?", "Uwaga", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.No)
                {
                    this.wprowadzic = false;
                }
                else if (dialogResult == DialogResult.Yes)
                {
                    this.wprowadzic = true;
                }
                else
                {
                    throw new Exception("Eskport przerwany przez użytkownika");
                }
            }
            int i = 0;

            // ds is a form field, so it is cleared to drop rows from an earlier run.
            ds.Clear();
            foreach (DokEwidencji dokew in docs)
            {
                read(args.Session, dokew, ref ds, ref dataStorage, ref xml);

                i++;
                // Progress is computed in float to avoid integer division. For example, 3 of 8
                // entries gives 37.5, truncated to 37. It is only reported when it rises above the
                // last sent value.
                int percentProgress = (int)((float)i / (float)numberToCompute * 100);
                if (percentProgress > highestPercentageReached)
                {
                    highestPercentageReached = percentProgress;
                    worker.ReportProgress(percentProgress);
                }
            }

            // Non-fiscal receipts are added only for sales, and only when enabled. They are read
            // once per configured trade symbol.
            if (rodzaj == EnovaDoKspXml.classes.RodzajEwidencji.sprz)
            {
                if (paramery.sprzedaz.import_paragonow_nie_fiskalnych)
                {
                    foreach (String symbol in paramery.sprzedaz.symbole_paragonow_niefiskalnych_handel)
                    {
                        Odczyt_paragonow_niefiskalnych(handel, ref ds, ref dataStorage, ref xml,symbol);
                    }
                }
            }

            // Payments are added after the documents for sales or purchases when import_zaplat is
            // set.
            if (paramery.import_zaplat)
            {
                read_zap(session, args, ref xml, rodzaj);
            }

            String brakujace_dokumenty = "";
            foreach (List l in dataStorage.Values)
            {
                bool first = true;
                int last = 0;
                foreach (int w in l.Value)
                {
                    if (first)
                    {
                        last = w;
                        first = false;
                        continue;
                    }
                    while (last + 1 != w)
                    {
                        brakujace_dokumenty = brakujace_dokumenty + " " + l.sSymbol.Replace("*", (last + 1).ToString());
                        last++;
                    }
                    last = w;
                }
            }
            result_doWork.set("Wczytano dane.");
            if (brakujace_dokumenty != "")
            {
                // A non-empty ListOfNumbers makes the completion handler ask whether to continue
                // before saving.
                result_doWork.ListOfNumbers = "Brakuje dokumentów o następujących numerach:" + brakujace_dokumenty + ".\nKontynuować?";
            }
            e.Result = result_doWork;
        }


        /// <summary>
        /// Runs on the worker thread after a successful load. It depends on the xml and args fields
        /// set by getDataWorker_DoWork, so it must not start before that worker finishes.
        /// </summary>
        private void saveDataWorker_DoWork(object sender,
            DoWorkEventArgs e)
        {
            this.Invoke(new Action(() => this.Cursor = Cursors.WaitCursor));
            result res = new result();

            string temp_folder = this.paramery.sciezka_zapisu;
            // Adds a trailing backslash when it is missing. The path is not empty, because
            // bExecute_Click has already checked that the folder exists.
            if (!temp_folder[temp_folder.Length - 1].Equals('\\')) temp_folder = paramery.sciezka_zapisu + "\\";
            // The file name combines the kind and both dates as short date strings, e.g.
            // eksport_sprz_<from>_<to>.xml. FileMode.Create overwrites an earlier export of the
            // same range.
            plik = temp_folder + "eksport_" + this.rodzaj + "_" + args.From.Date.ToShortDateString() + "_" + args.To.Date.ToShortDateString() + ".xml";

            using (FileStream fs = new FileStream(plik, FileMode.Create))
            {
                var namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
                namespaces.Add("lta", "http://www.vendor.example/");
                // The serializer uses the same namespace as the lta prefix, so every element is
                // written as lta:name. The text replacements below depend on that prefix.
                System.Xml.Serialization.XmlSerializer xmlser = new System.Xml.Serialization.XmlSerializer(typeof(EnovaDoKspXml.classes.Eksport),"http://www.vendor.example/");
                xmlser.Serialize(fs, xml, namespaces);
            }

            // The list wrapper elements are removed as text after serialization, in their open,
            // close and empty forms, so each document element sits directly under the root
            // element.
            string text = File.ReadAllText(plik);

            text = text.Replace("<lta:dokumenty_Fak>", "");
            text = text.Replace("<lta:dokumenty_Fak />", "");
            text = text.Replace("</lta:dokumenty_Fak>", "");

            text = text.Replace("<lta:dokumenty_Fam>", "");
            text = text.Replace("<lta:dokumenty_Fam />", "");
            text = text.Replace("</lta:dokumenty_Fam>", "");

            text = text.Replace("<lta:dokumenty_Wdt>", "");
            text = text.Replace("<lta:dokumenty_Wdt />", "");
            text = text.Replace("</lta:dokumenty_Wdt>", "");

            text = text.Replace("<lta:dokumenty_EX>", "");
            text = text.Replace("<lta:dokumenty_EX />", "");
            text = text.Replace("</lta:dokumenty_EX>", "");

            text = text.Replace("<lta:dokumenty_Sdn>", "");
            text = text.Replace("<lta:dokumenty_Sdn />", "");
            text = text.Replace("</lta:dokumenty_Sdn>", "");

            text = text.Replace(" </lta:dokuemnty_KPKW>", "");
            text = text.Replace(" <lta:dokuemnty_KPKW>", "");
            text = text.Replace(" <lta:dokuemnty_KPKW />", "");
            File.WriteAllText(plik, text);

            this.Invoke(new Action(() => this.Cursor = Cursors.Default));
            // The collected warnings are shown from the worker thread before the result is
            // returned. The completion handler runs only after this box is closed.
            if (uwagi.Wynik.Length > 0)
            {
                MessageBox.Show(uwagi.Wynik, "UWAGA", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            res.set("Dane zapisano w pliku " + plik);
            e.Result = res;
        }

        // This event handler deals with the results of the
        // background operation.
        private void getDataWorker_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread. An error, including the Cancel answer thrown in DoWork, shows
            // its message and re-enables the inputs that bExecute_Click disabled.
            this.Cursor = Cursors.Default;
            if (e.Error != null)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(e.Error.Message);
                this.bExecute.Enabled = true;
                this.dtpFrom.Enabled = true;
                this.dtpTo.Enabled = true;
                this.clbDocuments.Enabled = true;
                this.tbPath.Enabled = true;
                this.bBrowse.Enabled = true;
            }
            else if (e.Cancelled)
            {
                this.resultLabel.Text = "Canceled";
            }
            else
            {
                result res = (result)e.Result;
                ReportMessage = res.ListOfNumbers;
                resultLabel.Text = res.Message;
                this.Cursor = Cursors.Default;
                // When numbering gaps were found, Yes continues to the save worker with a reset
                // progress bar and No ends the run by re-enabling the inputs. Without gaps, the
                // save starts directly.
                if (ReportMessage != "" && ReportMessage != null)
                {
                    this.Cursor = Cursors.Default;
                    DialogResult dialogResult = MessageBox.Show(ReportMessage, "Wystąpiły błędy", MessageBoxButtons.YesNo);
                    if (dialogResult == DialogResult.Yes)
                    {

                        this.resultLabel.Text = "Zapisuje dane.";
                        progressBar1.Value = 0;
                        this.saveDataWorker.RunWorkerAsync();
                    }
                    else
                    {
                        this.bExecute.Enabled = true;
                        this.dtpFrom.Enabled = true;
                        this.dtpTo.Enabled = true;
                        this.clbDocuments.Enabled = true;
                        this.tbPath.Enabled = true;
                        this.bBrowse.Enabled = true;
                    }
                }
                else
                {
                    this.resultLabel.Text = "Zapisuje dane.";
                    progressBar1.Value = 0;
                    this.saveDataWorker.RunWorkerAsync();
                }

            }
        }

        // This event handler deals with the results of the
        // background operation.
        private void saveDataWorker_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e)
        {
            // Error or success re-enables the inputs. On success, the file path and the export
            // counter for the current kind are shown.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                this.bExecute.Enabled = true;
                this.dtpFrom.Enabled = true;
                this.dtpTo.Enabled = true;
                this.clbDocuments.Enabled = true;
                this.tbPath.Enabled = true;
                this.bBrowse.Enabled = true;
            }
            else if (e.Cancelled)
            {
                resultLabel.Text = "Canceled";
            }
            else
            {
                result res = (result)e.Result;
                resultLabel.Text = res.Message;
                progressBar1.Value = 0;
                this.bExecute.Enabled = true;
                this.dtpFrom.Enabled = true;
                this.dtpTo.Enabled = true;
                this.clbDocuments.Enabled = true;
                this.tbPath.Enabled = true;
                this.bBrowse.Enabled = true;
                string komunikat = "Dane zapisane w " + plik + "\n";
                if (rodzaj == EnovaDoKspXml.classes.RodzajEwidencji.sprz)
                {
                    // The counter adds up the values returned by the sales processing method, so
                    // one document that yields both a service and a goods record counts twice.
                    komunikat = komunikat + "Ilość wyeksportowanych dokumentów ewidecnji sprzedaży " + il_zaimportowanych_dok_ewidecnja_sprz;
                }
                else
                {
                    komunikat = komunikat + "Ilość wyeksportowanych dokumentów ewidecnji zakupów " + il_zaimportowanych_dok_ewidecnja_zak;
                }
                MessageBox.Show(komunikat);
            }
        }

        // This event handler updates the progress.
        private void getDataWorker_ProgressChanged(
            object sender, ProgressChangedEventArgs e)
        {
            // ProgressChanged runs on the UI thread, so the bar can be set directly. Values stay
            // between 0 and 100 because of the computation in DoWork.
            progressBar1.Value = e.ProgressPercentage;
        }

        // This event handler updates the progress.
        private void saveDataWorker_ProgressChanged(
            object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
        }

        private void bExecute_Click(object sender, EventArgs e)
        {

            // Counters and the progress high-water mark are reset so a second run in the same
            // dialog starts from zero.
            il_zaimportowanych_dok_ewidecnja_sprz = 0;
            il_zaimportowanych_dok_ewidecnja_zak = 0;
            highestPercentageReached = 0;
            // Stops before any work when the output folder does not exist, which also catches an
            // empty path.
            if (!Directory.Exists(paramery.sciezka_zapisu))
            {
                MessageBox.Show("Katalog " + paramery.sciezka_zapisu + " nie istnieje. \nProszę podaś istniejący folder.");
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            // The parameters, including a folder picked in this session, are saved before the
            // export runs.
            paramery.save(path_blank);

            // The date-only fields are taken from the pickers here; the workers get the raw picker
            // values through args.
            data_start = new Soneta.Types.Date(dtpFrom.Value.Year, dtpFrom.Value.Month, dtpFrom.Value.Day);
            data_stop = new Soneta.Types.Date(dtpTo.Value.Year, dtpTo.Value.Month, dtpTo.Value.Day);
            if (uwagi != null)
            {
                uwagi.Wynik = "";
            }

            // This local args is passed to the worker, which stores it in the field of the same
            // name.
            arguments args = new arguments();
            args.set(session, context);

            args.From = dtpFrom.Value;
            args.To = dtpTo.Value;
            // Inputs stay disabled while the workers run, and the completion handlers enable them
            // again.
            bExecute.Enabled = false;
            dtpFrom.Enabled = false;
            dtpTo.Enabled = false;
            clbDocuments.Enabled = false;
            tbPath.Enabled = false;
            bBrowse.Enabled = false;

            resultLabel.Text = "Przygotowuje dane.";
            getDataWorker.RunWorkerAsync(args);

        }
        /// <summary>
        /// Loads paramery from Ustawienia_eksportu.xml; path_blank is joined to the name directly,
        /// so it must end with a separator. A missing file throws, and so does a missing file found
        /// at open time, as an error saying work cannot continue. On success the binding source
        /// gets the object, so tbPath shows sciezka_zapisu, and both sections run sumowanie.
        /// </summary>
        private bool getSettings()
        {


            if (File.Exists(this.path_blank + "Ustawienia_eksportu.xml"))
            {
                paramery = null;
                try
                {
                    using (FileStream fs = new FileStream(this.path_blank + "Ustawienia_eksportu.xml", FileMode.Open))
                    {
                        var namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
                        namespaces.Add("lta", "http://www.vendor.example/");
                        System.Xml.Serialization.XmlSerializer xmlSerializerTest = new System.Xml.Serialization.XmlSerializer(typeof(EnovaDoKspXml.classes.Parametry_importu), "http://www.vendor.example/");
                        paramery = (EnovaDoKspXml.classes.Parametry_importu)xmlSerializerTest.Deserialize(fs);

                        bsParametry.DataSource = paramery;
                    }
                }
                catch (IOException ex)
                {
                    if (ex.GetType().Name == "FileNotFoundException")
                    {
                        throw new Exception("Brak pliku parametrów \n" + this.path_blank + "Ustawienia_eksportu.xml" + "\nDalsza praca nie jest możliwa");
                    }
                    else
                    {
                        throw ex;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                paramery.sprzedaz.sumowanie();
                paramery.zakup.sumowanie();
                return true;
            }
            else
            {
                throw new Exception("Brak pliku parametrów" + this.path_blank + "Ustawienia_eksportu.xml" + "\nDalsza praca nie jest możliwa");
            }
        }
        /// <summary>
        /// Saves the parameters whenever the dialog closes, keeping the last chosen output folder.
        /// </summary>
        private void DatePick_FormClosing(object sender, FormClosingEventArgs e)
        {
            paramery.save(this.path_blank);
        }

        /// <summary>
        /// Only a folder that exists is accepted. It is written both to tbPath and to
        /// paramery.sciezka_zapisu, which is what the export checks and uses.
        /// </summary>
        private void bBrowse_Click(object sender, EventArgs e)
        {
            if (this.fbdPath.ShowDialog() == DialogResult.OK)
            {
                if (Directory.Exists(fbdPath.SelectedPath))
                {
                    this.tbPath.Text = fbdPath.SelectedPath;
                    paramery.sciezka_zapisu = fbdPath.SelectedPath;
                    tbPath.Text = paramery.sciezka_zapisu;
                }
            }
        }

        /// <summary>
        /// Adds payment settlements to exp.dokuemnty_KPKW for sales or purchases and returns
        /// without changes for other kinds. The view filters by register symbols, PLN amounts and
        /// the payment date range. Each row is then checked again in code against the same rules,
        /// and rows whose document has no register entry are skipped.
        /// </summary>
        private void read_zap(Session session, arguments args
            , ref EnovaDoKspXml.classes.Eksport exp
            , EnovaDoKspXml.classes.RodzajEwidencji rodzaj)
        {
            KasaModule ksModule = KasaModule.GetInstance(session);
            Soneta.Business.View view = ksModule.RozliczeniaSP.CreateView();
            view.Context = context;
            Soneta.Types.Date data_start = new Soneta.Types.Date(args.From);
            Soneta.Types.Date data_stop = new Soneta.Types.Date(args.To);
            if (rodzaj == EnovaDoKspXml.classes.RodzajEwidencji.sprz)
            {

                view.Condition &= new FieldCondition.In("Dokument.Ewidencja.Definicja.Symbol", paramery.sprzedaz.symbole_ewidencja_sprzedazy.ToArray());
            }
            else if (rodzaj == EnovaDoKspXml.classes.RodzajEwidencji.zak)
            {
                view.Condition &= new FieldCondition.In("Dokument.Ewidencja.Definicja.Symbol", paramery.zakup.symbole_ewidencji_zakupow.ToArray());

            }
            else { return; }

            view.Condition &= new FieldCondition.Equal("Dokument.Kwota.Symbol", "PLN");
            view.Condition &= new FieldCondition.Equal("KwotaZaplaty.Symbol", "PLN");
            view.Condition &= new FieldCondition.LessEqual("Data", data_stop);
            view.Condition &= new FieldCondition.GreaterEqual("Data", data_start);
            // Creates the KPKW list if the Eksport object has none, so Add below has a target.
            if (exp.dokuemnty_KPKW == null) exp.dokuemnty_KPKW = new List<EnovaDoKspXml.classes.Dokumenty>();

            foreach (RozliczenieSP row in view.SubTable)
            {
                Soneta.Core.DokEwidencji dokew = row.Dokument.Ewidencja;
                if (dokew != null)
                {
                    if (rodzaj == EnovaDoKspXml.classes.RodzajEwidencji.sprz || rodzaj == EnovaDoKspXml.classes.RodzajEwidencji.zak)
                    {
                        if (rodzaj == EnovaDoKspXml.classes.RodzajEwidencji.sprz && paramery.sprzedaz.symbole_ewidencja_sprzedazy.Contains(row.Dokument.Ewidencja.Definicja.Symbol) == false) continue;
                        if (rodzaj == EnovaDoKspXml.classes.RodzajEwidencji.zak && paramery.zakup.symbole_ewidencji_zakupow.Contains(row.Dokument.Ewidencja.Definicja.Symbol) == false) continue;

                        if (row.Dokument.Kwota.Symbol.Equals("PLN"))
                        {
                            if (row.KwotaZaplaty.Symbol.Equals("PLN"))
                            {
                                if (row.Data > data_stop) continue;
                                if (row.Data < data_start) continue;
                                var dokument_KPKW = new EnovaDoKspXml.classes.Dokument_KPKW(dokew, row);
                                exp.dokuemnty_KPKW.Add(dokument_KPKW);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Buffered trade documents are ignored. A fiscalised definition yields an SDN record; any
        /// other yields a Fak record marked with fizyczny "T".
        /// </summary>
        private void read_handlowy_paragon(DokumentHandlowy dok
            , ref EnovaDoKspXml.classes.Eksport exp
            )
        {
            if (!dok.Bufor)
            {
                if (dok.Definicja.Fiskalizowany)
                {
                    EnovaDoKspXml.classes.Dokument_SDN dokument_SDN = new EnovaDoKspXml.classes.Dokument_SDN(dok, paramery);
                    exp.dokumenty_Sdn.Add(dokument_SDN);
                    return;
                }
                EnovaDoKspXml.classes.Dokument_Fak dokument = new EnovaDoKspXml.classes.Dokument_Fak(dok, paramery);
                dokument.fizyczny = "T";
                exp.dokumenty_Fak.Add(dokument);
            }
        }


        /// <summary>
        /// Handles one register entry. When the user chose to approve buffered entries, its state
        /// is set to Ewidencjonowany and committed in a transaction. Entries not in the buffer have
        /// their number recorded for the gap check, and are then processed by kind. Exceptions
        /// thrown by processing are added to uwagi.Wynik, so one bad document does not stop the
        /// loop.
        /// </summary>
        private void read(Soneta.Business.Session session, Soneta.Core.DokEwidencji dokew
            , ref DS dsDokumenty
            , ref DataStorage dataStorage
            , ref EnovaDoKspXml.classes.Eksport exp
            )
        {
            if (dokew.Bufor == true && wprowadzic == true)
            {
                using (ITransaction trans = session.Logout(true))
                {
                    dokew.Stan = StanEwidencji.Ewidencjonowany;
                    trans.Commit();
                }
                dokew.Stan = Soneta.Core.StanEwidencji.Ewidencjonowany;
            }
            if (!dokew.Bufor)
            {

                // Entries linked to a trade document take their symbol and number from that
                // document; others take them from the register definition and entry number.
                if ((dokew.Dokument != null) && (dokew.Dokument.GetType().Name.Equals("DokumentHandlowy")))
                {

                    dataStorage.Add(dokew.Dokument.Numer.Symbol, dokew.Dokument.Numer.Numer);
                }
                else
                {
                    dataStorage.Add(dokew.Definicja.Symbol, dokew.Numer.Numer);
                }

                if (rodzaj.Equals(EnovaDoKspXml.classes.RodzajEwidencji.sprz))
                {
                    try
                    {
                        int ii = this.Przetwarzanie_dokumentu_ewidecnji_sprzedazy(session, dokew, ref dsDokumenty, ref dataStorage, ref exp);
                        il_zaimportowanych_dok_ewidecnja_sprz = il_zaimportowanych_dok_ewidecnja_sprz + ii;
                    }
                    catch (Exception ex)
                    {
                        uwagi.Wynik = uwagi.Wynik + "\n" + ex.Message;
                    }
                }
                if (rodzaj.Equals(EnovaDoKspXml.classes.RodzajEwidencji.zak))
                {
                    try
                    {
                        int ii = this.Przetwarzanie_dokumentu_ewidecnji_zakupow(session, dokew, ref dsDokumenty, ref dataStorage, ref exp);
                        il_zaimportowanych_dok_ewidecnja_zak = il_zaimportowanych_dok_ewidecnja_zak + ii;
                    }
                    catch (Exception ex)
                    {
                        uwagi.Wynik = uwagi.Wynik + "\n" + ex.Message;
                    }
                }

            }
        }

        /// <summary>
        /// Sorts a sales register entry into export lists and returns how many records it added: 0,
        /// 1 or 2. The checks run in order (margin procedure, domestic, intra-EU supply, service
        /// export, export) and the first matching branch returns. A return of 0 means the entry was
        /// not exported.
        /// </summary>
        private int Przetwarzanie_dokumentu_ewidecnji_sprzedazy(Soneta.Business.Session session, Soneta.Core.DokEwidencji dokew
            , ref DS dsDokumenty
            , ref DataStorage dataStorage
            , ref EnovaDoKspXml.classes.Eksport exp
            )
        {
            int ii = 0;
            // The margin procedure is recognised by the Dopisek or Dodatek feature matching the
            // text case-insensitively, via ToLower. When import_vat_marza is off, the entry goes
            // on to the later checks.
            if ((dokew.Dokument.Features.Definitions.Contains("Dopisek") && dokew.Dokument.Features["Dopisek"].ToString().ToLower().Equals("procedura marży – towary używane")
                    || (dokew.Dokument.Features.Definitions.Contains("Dodatek") && dokew.Dokument.Features["Dodatek"].ToString().ToLower().Equals("procedura marży – towary używane"))))
            {
                if (paramery.sprzedaz.import_vat_marza)
                {
                    EnovaDoKspXml.classes.Dokument_Fam dokumentFam = new EnovaDoKspXml.classes.Dokument_Fam(dokew, paramery);
                    exp.dokumenty_Fam.Add(dokumentFam);
                    return 1;
                }

            }
            // Domestic partners become Fak records only if domestic import is on and the symbol is
            // in the domestic list; otherwise later branches may still take the entry.
            if ((dokew.Podmiot.RodzajPodmiotu == RodzajPodmiotu.Krajowy ))
            {
                if (paramery.sprzedaz.import_faktur_sprzedazy_krajowej && paramery.sprzedaz.symbole_ewidencji_sprzedazy_krajowej.Contains(dokew.Definicja.Symbol))
                {
                    EnovaDoKspXml.classes.Dokument_Fak dokument = new EnovaDoKspXml.classes.Dokument_Fak(dokew, paramery);
                    exp.dokumenty_Fak.Add(dokument);
                    return 1;
                }

            }

            if (paramery.sprzedaz.import_WDT && paramery.sprzedaz.symbole_ewidencji_WDT.Contains(dokew.Definicja.Symbol))
            {
                // An EU or triangular EU partner must have an EU number, or the method throws and
                // read() records the message. One entry can produce an EX record for its service
                // part and a Wdt record for its goods part. For example, services 100 and goods
                // 500 give two records and return 2.
                if (dokew.Podmiot.RodzajPodmiotu == RodzajPodmiotu.Unijny || dokew.Podmiot.RodzajPodmiotu == RodzajPodmiotu.UnijnyTrójstronny)
                {
                    EnovaDoKspXml.classes.Dokument_WDT dok_WDT = new EnovaDoKspXml.classes.Dokument_WDT(dokew, paramery);
                    if (string.IsNullOrEmpty(dok_WDT.kontrahent.ue) == false)
                    {
                        if (dok_WDT.wartosc_uslugi != 0)
                        {
                            if (paramery.sprzedaz.import_eksportu_uslug)
                            {
                                if (paramery.sprzedaz.symbole_ewidencja_eksport_uslug.Contains(dokew.Definicja.Symbol))
                                {
                                    EnovaDoKspXml.classes.Dokument_EX dok_EX = new EnovaDoKspXml.classes.Dokument_EX(dokew, paramery);
                                    exp.dokumenty_EX.Add(dok_EX);
                                    ii++;
                                }
                            }
                        }
                        if (dok_WDT.wartosc_towary != 0)
                        {
                            exp.dokumenty_Wdt.Add(dok_WDT);
                            ii++;
                        }
                        return ii;
                    }
                    else
                    {
                        throw new Exception(dokew.NumerDokumentu + " kontrahent unijny/ unijny trójstronny bez unijnego nip - dokument pominięty");
                    }
                }
                // A partner that is neither EU type but has an EU VAT number longer than two
                // characters and not starting with PL is rejected with a message instead of being
                // exported.
                if (dokew.Podmiot.EuVAT != null && dokew.Podmiot.EuVAT.Length > 2)
                {
                    if (!dokew.Podmiot.EuVAT.Substring(0, 2).Equals("PL"))
                    {
                        throw new Exception(dokew.NumerDokumentu + " kontrahent ma unijny nip, ale nie jest zaznaczony jako kontarhent unijny ani trójstronny - dokument pominięty");
                    }

                }
            }


            // The same EU partner rules as the WDT branch, but only the service part is exported,
            // and only when its symbol is in the service-export list.
            if (paramery.sprzedaz.import_eksportu_uslug && paramery.sprzedaz.symbole_ewidencji_eksport.Contains(dokew.Definicja.Symbol))
            {
                if (dokew.Podmiot.RodzajPodmiotu == RodzajPodmiotu.Unijny || dokew.Podmiot.RodzajPodmiotu == RodzajPodmiotu.UnijnyTrójstronny)
                {
                    EnovaDoKspXml.classes.Dokument_EX dok_EX = new EnovaDoKspXml.classes.Dokument_EX(dokew, paramery);
                    if (string.IsNullOrEmpty(dok_EX.kontrahent.ue) == false)
                    {
                        if (dok_EX.wartosc_uslugi != 0)
                        {
                            if (paramery.sprzedaz.import_eksportu_uslug)
                            {
                                if (paramery.sprzedaz.symbole_ewidencja_eksport_uslug.Contains(dokew.Definicja.Symbol))
                                {
                                    exp.dokumenty_EX.Add(dok_EX);
                                    ii++;
                                }
                            }
                        }
                        return ii;
                    }
                    else
                    {
                        throw new Exception(dokew.NumerDokumentu + " kontrahent unijny/ unijny trójstronny bez unijnego nip - dokument pominięty");
                    }
                }
                if (dokew.Podmiot.EuVAT != null && dokew.Podmiot.EuVAT.Length > 2)
                {
                    if (!dokew.Podmiot.EuVAT.Substring(0, 2).Equals("PL"))
                    {
                        throw new Exception(dokew.NumerDokumentu + " kontrahent ma unijny nip, ale nie jest zaznaczony jako kontarhent unijny ani trójstronny - dokument pominięty");
                    }

                }
            }
            
            // Export documents for foreign partners always add one EX record when enabled and the
            // symbol matches.
            if (paramery.sprzedaz.import_dok_eksportowe && paramery.sprzedaz.symbole_ewidencji_eksport.Contains(dokew.Definicja.Symbol))
            {
                if (dokew.Podmiot.RodzajPodmiotu == RodzajPodmiotu.Zagraniczny)
                {
                    EnovaDoKspXml.classes.Dokument_EX dok_EX = new EnovaDoKspXml.classes.Dokument_EX(dokew, paramery);
                    
                    exp.dokumenty_EX.Add(dok_EX);
                    return 1;
                }
            }

            return 0;

        }

        /// <summary>
        /// Purchases of configured domestic symbols become ZAKF when the built document has net
        /// amounts, otherwise ZAKR. Either way the method returns 1; every other entry returns 0.
        /// </summary>
        private int Przetwarzanie_dokumentu_ewidecnji_zakupow(Soneta.Business.Session session, Soneta.Core.DokEwidencji dokew
            , ref DS dsDokumenty
            , ref DataStorage dataStorage
            , ref EnovaDoKspXml.classes.Eksport exp
            )
        {
            if (paramery.zakup.import_zakupow_krajowych && paramery.zakup.symbole_ewidencji_zakupow_krajowych.Contains(dokew.Definicja.Symbol))
            {
                EnovaDoKspXml.classes.Dokument_ZAKF dokument = new EnovaDoKspXml.classes.Dokument_ZAKF(dokew, paramery);
                if (dokument.netto.kwoty.Count > 0)
                {
                    exp.dokumenty_ZAKF.Add(dokument);
                }
                else
                {
                    EnovaDoKspXml.classes.Dokument_ZAKR dokumentZAKR = new EnovaDoKspXml.classes.Dokument_ZAKR(dokew, paramery);
                    exp.dokumenty_ZAKR.Add(dokumentZAKR);
                }
                return 1;
            }
            return 0;
        }

        private string parseNIP(String nip)
        {
            String ret = nip;
            bool convertOk = false;
            char[] nip_char = nip.ToCharArray();
            int i = 0;
            if ((nip != "") && (nip != null))
            {




                while (convertOk == false)
                {
                    int x = 0;
                    convertOk = int.TryParse(nip_char[i].ToString(), out x);
                    if (convertOk == true)
                    {
                        ret = ret.Remove(0, 1);
                    }
                    i++;
                }
            }
            return ret;
        }
        /// <summary>
        /// Shows the About dialog modally over this form.
        /// </summary>
        private void oProgramieToolStripMenuItem_Click(object sender, EventArgs e)
        {

            FAbout f = new FAbout();
            f.ShowDialog(this);
        }

        /// <summary>
        /// F5 opens the admin dialog. Yes sets bAdmin and any other result clears it. The key is
        /// still passed on to the base handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.F5)
            {
                FAdmin f = new FAdmin();
                if (f.ShowDialog() == DialogResult.Yes) this.bAdmin = true;
                else this.bAdmin = false;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Wired to the Load event in InitializeComponent; the setup work is done in the
        /// constructor.
        /// </summary>
        private void DatePick_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposing the components container also releases the BindingSource that was registered
        /// with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. tbPath's Text is bound to sciezka_zapisu through bsParametry,
        /// clbDocuments is hidden, and both workers report progress and allow cancellation. The
        /// form-level FormClosing and Load handlers are wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatePick));
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.bExecute = new System.Windows.Forms.Button();
            this.bBrowse = new System.Windows.Forms.Button();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.bsParametry = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.resultLabel = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.getDataWorker = new System.ComponentModel.BackgroundWorker();
            this.saveDataWorker = new System.ComponentModel.BackgroundWorker();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.pomocToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oProgramieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clbDocuments = new System.Windows.Forms.CheckedListBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.bsParametry)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtpFrom
            // 
            this.dtpFrom.Location = new System.Drawing.Point(43, 44);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(141, 20);
            this.dtpFrom.TabIndex = 0;
            // 
            // dtpTo
            // 
            this.dtpTo.Location = new System.Drawing.Point(217, 44);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(139, 20);
            this.dtpTo.TabIndex = 1;
            // 
            // bExecute
            // 
            this.bExecute.Location = new System.Drawing.Point(335, 227);
            this.bExecute.Name = "bExecute";
            this.bExecute.Size = new System.Drawing.Size(75, 23);
            this.bExecute.TabIndex = 2;
            this.bExecute.Text = "Wykonaj";
            this.bExecute.UseVisualStyleBackColor = true;
            this.bExecute.Click += new System.EventHandler(this.bExecute_Click);
            // 
            // bBrowse
            // 
            this.bBrowse.Location = new System.Drawing.Point(335, 198);
            this.bBrowse.Name = "bBrowse";
            this.bBrowse.Size = new System.Drawing.Size(75, 23);
            this.bBrowse.TabIndex = 4;
            this.bBrowse.Text = "Przeglądaj";
            this.bBrowse.UseVisualStyleBackColor = true;
            this.bBrowse.Click += new System.EventHandler(this.bBrowse_Click);
            // 
            // tbPath
            // 
            this.tbPath.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsParametry, "sciezka_zapisu", true));
            this.tbPath.Location = new System.Drawing.Point(16, 200);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(313, 20);
            this.tbPath.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Od";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(190, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Do";
            // 
            // resultLabel
            // 
            this.resultLabel.AutoSize = true;
            this.resultLabel.Location = new System.Drawing.Point(13, 232);
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Size = new System.Drawing.Size(97, 13);
            this.resultLabel.TabIndex = 9;
            this.resultLabel.Text = "                              ";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(116, 227);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(213, 23);
            this.progressBar1.TabIndex = 10;
            // 
            // getDataWorker
            // 
            this.getDataWorker.WorkerReportsProgress = true;
            this.getDataWorker.WorkerSupportsCancellation = true;
            // 
            // saveDataWorker
            // 
            this.saveDataWorker.WorkerReportsProgress = true;
            this.saveDataWorker.WorkerSupportsCancellation = true;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pomocToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(422, 24);
            this.menuStrip1.TabIndex = 11;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // pomocToolStripMenuItem
            // 
            this.pomocToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.oProgramieToolStripMenuItem});
            this.pomocToolStripMenuItem.Name = "pomocToolStripMenuItem";
            this.pomocToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.pomocToolStripMenuItem.Text = "Pomoc";
            // 
            // oProgramieToolStripMenuItem
            // 
            this.oProgramieToolStripMenuItem.Name = "oProgramieToolStripMenuItem";
            this.oProgramieToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.oProgramieToolStripMenuItem.Text = "O programie";
            this.oProgramieToolStripMenuItem.Click += new System.EventHandler(this.oProgramieToolStripMenuItem_Click);
            // 
            // clbDocuments
            // 
            this.clbDocuments.Location = new System.Drawing.Point(43, 88);
            this.clbDocuments.Name = "clbDocuments";
            this.clbDocuments.Size = new System.Drawing.Size(120, 94);
            this.clbDocuments.TabIndex = 11;
            this.clbDocuments.Visible = false;
            // 
            // DatePick
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(422, 262);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.resultLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.clbDocuments);
            this.Controls.Add(this.tbPath);
            this.Controls.Add(this.bBrowse);
            this.Controls.Add(this.bExecute);
            this.Controls.Add(this.dtpTo);
            this.Controls.Add(this.dtpFrom);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatePick";
            this.Text = "Tworzenie eksportu zakupów";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DatePick_FormClosing);
            this.Load += new System.EventHandler(this.DatePick_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bsParametry)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
