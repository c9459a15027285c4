/*
 * The About box: the program's name and version, and Ok to close it.
 */
using System;
using System.Windows.Forms;

namespace EnovaDoKspXml.Forms
{
    public partial class FAbout : Form
    {
        public FAbout()
        {
            InitializeComponent();
            lName.Text = "EnovaDoKspXml\nWersja " + typeof(FAbout).Assembly.GetName().Version;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
