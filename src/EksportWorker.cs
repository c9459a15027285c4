/*
 * The plug-in's start: the host finds this worker through the assembly's Worker attribute, hands
 * it a Context and offers its two actions, which open the export window for sales or purchases.
 */
using System;
using System.IO;
using EnovaDoKspXml.classes;
using EnovaDoKspXml.Forms;
using Soneta.Business;

[assembly: Worker(typeof(EnovaDoKspXml.EksportWorker))]

namespace EnovaDoKspXml
{
    public class EksportWorker
    {
        public Context Context { get; set; }

        [Action(Common.TraceName + "/Sprzedaż")]
        public void EksportSprzedazy()
        {
            Otworz(RodzajEwidencji.sprz);
        }

        [Action(Common.TraceName + "/Zakupy")]
        public void EksportZakupow()
        {
            Otworz(RodzajEwidencji.zak);
        }

        private void Otworz(RodzajEwidencji rodzaj)
        {
            // CodeBase is where the DLL was loaded from, also when the host runs a shadow copy of it.
            string folder = Path.GetDirectoryName(new Uri(typeof(EksportWorker).Assembly.CodeBase).LocalPath) + Path.DirectorySeparatorChar;
            using (DatePick okno = new DatePick(Context.Session, Context, folder, rodzaj))
            {
                okno.ShowDialog();
            }
        }
    }
}
