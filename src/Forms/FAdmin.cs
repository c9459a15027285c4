/*
 * Shows a small password dialog: the Ok button, Enter in the text box and closing the window all
 * compare the typed text with the AdminPassword setting, and give DialogResult Yes on a match and
 * No otherwise.
 */
using System;
using System.Windows.Forms;

namespace EnovaDoKspXml.Forms
{
    public partial class FAdmin : Form
    {
        public FAdmin()
        {
            InitializeComponent();
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // The match is an exact, case-sensitive comparison with the setting's text.
            if (tbCode.Text == Properties.Settings.Default.AdminPassword.ToString())
                this.DialogResult = DialogResult.Yes;
            else
                this.DialogResult = DialogResult.No;
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Runs on every close, including the title-bar button, so the result follows the typed
        /// text however the dialog ends.
        /// </summary>
        private void FAdmin_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (tbCode.Text == Properties.Settings.Default.AdminPassword.ToString())
                this.DialogResult = DialogResult.Yes;
            else
                this.DialogResult = DialogResult.No;
        }

        private void tbCode_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter is handled on key release and acts like the Ok button.
            if (e.KeyCode == Keys.Enter)
            {
                if (tbCode.Text == Properties.Settings.Default.AdminPassword.ToString())
                    this.DialogResult = DialogResult.Yes;
                else
                    this.DialogResult = DialogResult.No;
                this.Close();
                this.Dispose();
            }
        }
    }
}
