/*
 * Test helper: runs the export window as the program does, on this thread with a WinForms message
 * loop, and answers each modal message box or dialog it opens by its caption (OK unless told
 * otherwise), so that no test waits on one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using EnovaDoKspXml.classes;
using EnovaDoKspXml.Forms;
using Soneta.Business;
using Soneta.Core;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EnovaDoKspXml.Tests
{
    /// <summary>
    /// Each instance gets its own temporary folder. The bin folder's Ustawienia_eksportu.xml is
    /// saved there with the output path set to a wyniki subfolder, and the session is loaded from a
    /// data file or inline XML. The constructor also sets Polish culture and a WinForms
    /// synchronization context, and starts a 50 ms timer whose Odpowiadaj answers dialogs. Tests
    /// call Otworz, then Wykonaj, which pumps messages until both workers stop, then read the file
    /// with Dokumenty. Dispose undoes the context and thread-check changes and deletes the folder.
    /// </summary>
    sealed class Okno : IDisposable
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly XNamespace Lta = "http://www.vendor.example/";
        /// <summary>
        /// The trailing separator lets callers append a file name directly, as in Folder +
        /// "Ustawienia_eksportu.xml".
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "eksport-" + Guid.NewGuid()) + Path.DirectorySeparatorChar;
        public readonly string Wyniki;
        public readonly Session Session;
        public readonly Dictionary<string, DialogResult> Odpowiedzi = new Dictionary<string, DialogResult>();
        /// <summary>The texts of the message boxes and the captions of the dialogs, in the order shown.</summary>
        public readonly List<string> Komunikaty = new List<string>();
        public readonly List<Form> Dialogi = new List<Form>();
        public DatePick Form;
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// Captured at construction so Dispose can restore them for the next test.
        /// </summary>
        readonly SynchronizationContext poprzedni = SynchronizationContext.Current;
        readonly bool sprawdzacWatki = Control.CheckForIllegalCrossThreadCalls;

        public Okno(string dane = "dane.xml", Action<Parametry_importu> ustaw = null)
        {
            Wyniki = Path.Combine(Folder, "wyniki");
            Directory.CreateDirectory(Wyniki);
            // The settings file is read in the Lta namespace, the same one save writes and the
            // export uses.
            Parametry_importu parametry = (Parametry_importu)new System.Xml.Serialization.XmlSerializer(typeof(Parametry_importu), Lta.NamespaceName)
                .Deserialize(new StringReader(File.ReadAllText(Path.Combine(Bin, "Ustawienia_eksportu.xml"))));
            parametry.sciezka_zapisu = Wyniki;
            // Runs before save, so the window opened later sees the test's changes.
            ustaw?.Invoke(parametry);
            parametry.save(Folder);
            Session = Baza(dane);
            // Set for this thread and as the default for other threads, so the workers' threads
            // format dates and amounts the same way.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
            // Needed so the BackgroundWorker events return to this thread, where Czekaj pumps the
            // message loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            timer.Tick += Odpowiadaj;
            timer.Start();
        }

        /// <summary>Loads a session from a data file in the test folder, or from the XML text given.</summary>
        public static Session Baza(string dane)
        {
            // Text not starting with "<" is taken as a file name in the bin folder.
            if (!dane.StartsWith("<")) return Session.Load(Path.Combine(Bin, dane));
            string plik = Path.GetTempFileName();
            File.WriteAllText(plik, dane);
            Session session = Session.Load(plik);
            File.Delete(plik);
            return session;
        }

        public DatePick Otworz(RodzajEwidencji rodzaj)
        {
            Form = new DatePick(Session, new Context(Session), Folder, rodzaj);
            Form.Show();
            return Form;
        }

        public T Pole<T>(string nazwa)
        {
            return (T)typeof(DatePick).GetField(nazwa, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(Form);
        }

        /// <summary>Sets the period, clicks Wykonaj and runs the message loop until both workers are done.</summary>
        public void Wykonaj(DateTime od, DateTime doDnia)
        {
            Pole<DateTimePicker>("dtpFrom").Value = od;
            Pole<DateTimePicker>("dtpTo").Value = doDnia;
            Pole<Button>("bExecute").PerformClick();
            // Both workers must be idle, because the export runs the data worker and then the save
            // worker.
            Czekaj(() => !Pole<BackgroundWorker>("getDataWorker").IsBusy && !Pole<BackgroundWorker>("saveDataWorker").IsBusy);
        }

        public DokEwidencji Ewidencja(string numer)
        {
            return CoreModule.GetInstance(Session).DokEwidencja.Cast<DokEwidencji>().Single(d => d.NumerDokumentu == numer);
        }

        public void Czekaj(Func<bool> koniec)
        {
            Stopwatch czas = Stopwatch.StartNew();
            do
            {
                // DoEvents lets the timer tick and the workers' completion events run. After 60
                // seconds it simply returns, and the test's assertions then fail.
                Application.DoEvents();
                Thread.Sleep(10);
            } while (!koniec() && czas.Elapsed < TimeSpan.FromSeconds(60));
        }

        /// <summary>The documents of the written file, by their rodzaj and nr_dok (KPKW by the paid document's number).</summary>
        public Dictionary<string, XElement> Dokumenty(string plik)
        {
            // ToDictionary throws on a repeated key. The number is the first descendant named
            // nr_dok or nrdok in any namespace, which for KPKW is the paid document's number.
            return XElement.Load(Path.Combine(Wyniki, plik)).Descendants(Lta + "dokument")
                .ToDictionary(d => d.Element(Lta + "rodzaj").Value + " " + d.Descendants().First(e => e.Name.LocalName == "nr_dok" || e.Name.LocalName == "nrdok").Value);
        }

        void Odpowiadaj(object sender, EventArgs e)
        {
            // Works on a copy, since the answered forms close while the timer keeps running.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // The window under test, forms already answered and hidden forms are left alone.
                if (f == Form || Dialogi.Contains(f) || !f.Visible) continue;
                Dialogi.Add(f);
                // Forms with a private msgbox_text field are recorded by that text; other forms by
                // their caption.
                FieldInfo tekst = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Komunikaty.Add(tekst != null ? (string)tekst.GetValue(f) : f.Text);
                DialogResult odpowiedz;
                // A caption not in Odpowiedzi gets OK.
                if (!Odpowiedzi.TryGetValue(f.Text, out odpowiedz)) odpowiedz = DialogResult.OK;
                // Setting DialogResult on a modal form closes it and makes ShowDialog return that
                // answer.
                f.BeginInvoke(new Action(() => f.DialogResult = odpowiedz));
            }
        }

        public void Dispose()
        {
            timer.Dispose();
            // The window is disposed before the folder holding its settings and output is deleted.
            if (Form != null) Form.Dispose();
            SynchronizationContext.SetSynchronizationContext(poprzedni);
            Control.CheckForIllegalCrossThreadCalls = sprawdzacWatki;
            Directory.Delete(Folder, true);
        }
    }
}
