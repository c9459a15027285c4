/*
 * Tests of how the export window is opened and what it keeps between openings: the menu actions,
 * the dates they preset, the F5 and About dialogs, a missing settings file and the chosen output
 * folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EnovaDoKspXml.classes;
using EnovaDoKspXml.Forms;
using Soneta.Business;
using Xunit;

namespace EnovaDoKspXml.Tests
{
    public class OknoTests
    {
        [Theory]
        [InlineData(RodzajEwidencji.sprz, "Tworzenie eksportu sprzedaży")]
        [InlineData(RodzajEwidencji.zak, "Tworzenie eksportu zakupów")]
        public void Akcja_otwiera_okno_eksportu_za_poprzedni_miesiac(RodzajEwidencji rodzaj, string tytul)
        {
            using (Okno okno = new Okno())
            {
                // The action shows the window modally, so Okno records its caption and closes it
                // with OK. The test then takes that closed form as okno.Form to read its date
                // pickers.
                EksportWorker worker = new EksportWorker { Context = new Context(okno.Session) };
                if (rodzaj == RodzajEwidencji.sprz) worker.EksportSprzedazy();
                else worker.EksportZakupow();

                Assert.Equal(new[] { tytul }, okno.Komunikaty);
                okno.Form = (DatePick)okno.Dialogi[0];
                // For example, on 15 March the window spans 1 February to 28 February, or to 29
                // February in a leap year.
                DateTime pierwszy = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                Assert.Equal(pierwszy.AddMonths(-1), okno.Pole<DateTimePicker>("dtpFrom").Value.Date);
                Assert.Equal(pierwszy.AddDays(-1), okno.Pole<DateTimePicker>("dtpTo").Value.Date);
            }
        }

        [Fact]
        public void F5_otwiera_okno_hasla_a_Pomoc_O_programie_okno_o_programie()
        {
            using (Okno okno = new Okno())
            {
                DatePick f = okno.Otworz(RodzajEwidencji.sprz);
                // ProcessDialogKey is protected, so it is called through reflection.
                typeof(DatePick).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { Keys.F5 });
                okno.Pole<ToolStripMenuItem>("oProgramieToolStripMenuItem").PerformClick();

                // Both dialogs get the default OK, so bAdmin stays false.
                Assert.Equal(new[] { "Hasło", "O programie" }, okno.Komunikaty);
                Assert.IsType<FAdmin>(okno.Dialogi[0]);
                Assert.False(f.bAdmin);
                Assert.IsType<FAbout>(okno.Dialogi[1]);
            }
        }

        [Fact]
        public void Bez_pliku_ustawien_okno_sie_nie_otwiera()
        {
            using (Okno okno = new Okno())
            {
                // Folder ends with a separator, so the name joins to it directly.
                File.Delete(okno.Folder + "Ustawienia_eksportu.xml");
                Exception blad = Assert.Throws<Exception>(() => okno.Otworz(RodzajEwidencji.sprz));
                Assert.StartsWith("Brak pliku parametrów", blad.Message);
            }
        }

        [Fact]
        public void Wybrany_folder_wynikow_zostaje_po_ponownym_otwarciu()
        {
            using (Okno okno = new Okno())
            {
                string inny = Directory.CreateDirectory(Path.Combine(okno.Folder, "inny")).FullName;
                DatePick f = okno.Otworz(RodzajEwidencji.sprz);
                okno.Pole<TextBox>("tbPath").Text = inny;
                // ValidateChildren runs the path box's validation before the window closes. The
                // next window, opened for purchases, shows the same folder.
                f.ValidateChildren();
                f.Close();

                okno.Otworz(RodzajEwidencji.zak);
                Assert.Equal(inny, okno.Pole<TextBox>("tbPath").Text);
            }
        }
    }
}
