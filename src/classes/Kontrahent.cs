/*
 * Flattens an enova counterparty into the short, length-limited fields of the export's client
 * element. The short name, a name split into two chunks of up to 65 characters, the address, the
 * tax numbers and the phone are copied, with several fields trimmed by przytnij. For EU subjects
 * the VAT number is split into a country prefix and a national part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.Handel;
using Soneta.Core;
using Soneta.Business;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace EnovaDoKspXml.classes
{
    public class Kontrahent
    {
        /// <summary>
        /// skrpot
        /// </summary>
        public string nazwa_s { get; set; }
        /// <summary>
        /// część nazwy wyrażona max 65 znaków
        /// </summary>
        public string nazwa_p1 { get; set; }
        /// <summary>
        /// druga część nazwy wyrażona max 65 znaków
        /// </summary>
        public string nazwa_p2 { get; set; }
        public string pna { get; set; }
        public string miasto { get; set; }
        public string ulica { get; set; }
        public string nrd { get; set; }
        public string nrm { get; set; }
        public string nip { get; set; }
        public string ue { get; set; }
        public string id_fir { get; set; }
        public string tel { get; set; }
        public string mail { get; set; }

        public Kontrahent()
        {

        }
        public Kontrahent(Soneta.Core.IPodmiot podmiot, Parametry_importu parametry)
        {
              int dlugosc = podmiot.Nazwa.Length;
           // A short name taken from the counterparty code is used whole, while one from the
           // "skrót" feature or from the full name is trimmed to 31 characters.
           if (parametry.kod_kontrahenta_jako_skrot)
           {
              this.nazwa_s = podmiot.Kod;
           }
            else if (((Soneta.Business.IRow)podmiot).Features.Definitions.Contains("skrót"))
            {
                this.nazwa_s = przytnij(31, ((Soneta.Business.IRow)podmiot).Features["skrót"].ToString());
            }
            else
            {
                this.nazwa_s = przytnij(31, podmiot.Nazwa);
            }
            // Names over 65 characters are split into chunks, and anything past 130 characters is
            // dropped. A 150-character name gives p1 = characters 0–64 and p2 = 65–129, losing the
            // last 20; a 100-character name gives p2 = the remaining 35.
            if (dlugosc > 65)
            {
                this.nazwa_p1 = podmiot.Nazwa.Substring(0, 65);
                if (dlugosc > (130))
                {
                    this.nazwa_p2 = podmiot.Nazwa.Substring(65, 65);
                }
                else
                {
                    this.nazwa_p2 = podmiot.Nazwa.Substring(65);
                }
            }
            else
            {
                this.nazwa_p1 = podmiot.Nazwa;
            }
           
            // The structured postal code is preferred; the text form is used only when it is
            // non-empty, and otherwise pna is null.
            if (podmiot.Adres._Kod != null)
                this.pna = podmiot.Adres._Kod.ToString();
            else if(!String.IsNullOrEmpty(podmiot.Adres.KodPocztowyS))
                this.pna = podmiot.Adres.KodPocztowyS;
            else
                this.pna = null;
            if (!(podmiot.Adres).Equals(null))
            {
                this.ulica = podmiot.Adres.Ulica;
                this.nrd = podmiot.Adres.NrDomu;
                this.nrm = podmiot.Adres.NrLokalu;
                this.miasto = podmiot.Adres.Miejscowosc;
            }
            else
            {
                this.ulica = null;
                this.nrd = null;
                this.nrd = null;
                this.miasto = null;
            }
            this.nip = ((Soneta.Core.INipHost)podmiot).NIP;
            // When a NIP exists, ue is the EU VAT number with the NIP text removed (EuVAT "DE123"
            // with NIP "123" gives "DE"). Without a NIP, two leading uppercase letters become ue
            // and the remainder becomes nip.
            if (podmiot.RodzajPodmiotu.Equals(Soneta.Core.RodzajPodmiotu.Unijny) || podmiot.RodzajPodmiotu.Equals(Soneta.Core.RodzajPodmiotu.UnijnyTrójstronny))
            {
                if (!String.IsNullOrEmpty(((Soneta.Core.INipHost)podmiot).NIP))
                {
                    this.ue = ((Soneta.Core.IEuVatHost)podmiot).EuVAT.Replace(((Soneta.Core.INipHost)podmiot).NIP, "");
                }
                else if (((Soneta.Core.IEuVatHost)podmiot).EuVAT.Length > 1)
                {
                    string ph = ((Soneta.Core.IEuVatHost)podmiot).EuVAT.Substring(0, 2);
                    if (Regex.IsMatch(ph, "[A-Z]{2}"))
                    {
                        ue = ph;

                        this.nip = ((Soneta.Core.IEuVatHost)podmiot).EuVAT.Remove(0,2);
                    }
                }
            }
            else
                this.ue = null;
            // The code is cut to 20 characters and the phone to 15; mail is never filled here.
            this.id_fir = przytnij(20, podmiot.Kod);
            this.tel = przytnij(15, podmiot.Adres.Telefon);
        }
        /// <summary>
        /// Keeps the first dl characters. The input must not be null, because its Length is read
        /// before any check.
        /// </summary>
        private string przytnij(int dl, string napis)
        {
            if (napis.Length > dl)
                return napis.Remove(dl);
            return napis;
        }
    }
}
