/*
 * Declares contracts for documents that carry net and VAT amounts or a payment list, and a
 * three-value register kind.
 */
using System.Collections.Generic;

namespace EnovaDoKspXml.classes
{
    public interface IDokumentNetto
    {
        Netto netto { get; set; }
        Vat vat { get; set; }
    }

    public interface IZaplata
    {
        List<Zaplata> wplata { get; set; }
    }

    public enum RodzajEwidencji
    {
        sprz,
        kosz,
        zak
    }
}
