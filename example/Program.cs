/*
 * Does the host's part, and no more: loads the data file into the stand-in session, finds the
 * plug-in's worker through its assembly's Worker attribute, hands it a Context as the host would
 * and calls the chosen action. Example.exe <data file> <sprzedaz|zakupy>
 */
using System;
using System.Linq;
using System.Reflection;
using EnovaDoKspXml;
using Soneta.Business;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length != 2 || (args[1] != "sprzedaz" && args[1] != "zakupy"))
        {
            Console.Error.WriteLine("Użycie: Example.exe <plik danych> <sprzedaz|zakupy>");
            return 1;
        }
        Session session = Session.Load(args[0]);
        string akcja = args[1] == "sprzedaz" ? "/Sprzedaż" : "/Zakupy";
        foreach (WorkerAttribute worker in typeof(EksportWorker).Assembly.GetCustomAttributes<WorkerAttribute>())
        {
            object instancja = Activator.CreateInstance(worker.WorkerType);
            worker.WorkerType.GetProperty("Context").SetValue(instancja, new Context(session));
            worker.WorkerType.GetMethods()
                .First(m => m.GetCustomAttribute<ActionAttribute>()?.Name.EndsWith(akcja) == true)
                .Invoke(instancja, null);
        }
        return 0;
    }
}
