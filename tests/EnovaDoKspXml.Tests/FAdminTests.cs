/*
 * Checks that the password dialog gives Yes for exactly the stored admin password and No for
 * anything else.
 */
using System.Windows.Forms;
using EnovaDoKspXml.Forms;
using Xunit;

namespace EnovaDoKspXml.Tests
{
    public class FAdminTests
    {
        [Theory]
        [InlineData("", DialogResult.Yes)]
        [InlineData("x", DialogResult.No)]
        public void Haslo_z_ustawien_daje_Yes_a_inne_No(string dopisek, DialogResult wynik)
        {
            // The stored password is read through reflection from the program's Settings.Default.
            object ustawienia = typeof(FAdmin).Assembly.GetType("EnovaDoKspXml.Properties.Settings").GetProperty("Default").GetValue(null);
            string haslo = (string)ustawienia.GetType().GetProperty("AdminPassword").GetValue(ustawienia);
            using (FAdmin f = new FAdmin())
            {
                // The form is shown first because Button.PerformClick does nothing on a button
                // that cannot be selected, and a hidden one cannot.
                f.Show();
                f.Controls["tbCode"].Text = haslo + dopisek;
                ((Button)f.Controls["bOk"]).PerformClick();
                Assert.Equal(wynik, f.DialogResult);
            }
        }
    }
}
