/*
 * Copies a payment's document date, number, settlement date, amount and settled flag into private
 * properties; kwota_rozliczona keeps its default.
 */
using System;
using Soneta.Kasa;
using Soneta.Types;

namespace EnovaDoKspXml.classes
{
    public class WplatyCl
    {
        
        DateTime dataDok { get; set; }
        string numer { get; set; }
        DateTime dataRozliczenia { get; set; }
        Currency kwota_wplaty { get; set; }
        Currency kwota_rozliczona { get; set; }
        bool rozliczona { get; set; }

        public WplatyCl(Wplata w)
        {
            // Explicit casts turn the payment's date values into DateTime.
            dataDok = (DateTime)w.DataDokumentu;
            numer = w.NumerDokumentu;
            dataRozliczenia = (DateTime)w.DataRozliczenia;
            kwota_wplaty = w.Kwota;
            rozliczona = w.Rozliczono;
            
        }


    }

}
