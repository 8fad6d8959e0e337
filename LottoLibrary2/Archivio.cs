namespace LottoLibrary2
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    public static class Statiche
    {
        /// <summary>
        /// The archive that the program loaded at start.
        /// </summary>
        public static Archivio archivio;
    }

    /// <summary>
    /// The draws of an archive in date order, numbered from 1 to NumeroEstrazioni.
    /// </summary>
    public class Archivio
    {
        private List<Estrazione> _estrazioni = new List<Estrazione>();

        public int NumeroEstrazioni
        {
            get { return this._estrazioni.Count; }
        }

        public Estrazione OttieniEstrazione(int indice)
        {
            return this._estrazioni[indice - 1];
        }

        /// <summary>
        /// Reads a text archive with one line per wheel per draw: the date as yyyy/MM/dd, the
        /// wheel's code (BA ... RN) and its five numbers in drawn order, separated by tabs.
        /// </summary>
        public static Archivio Carica(string nomeFile)
        {
            SortedDictionary<DateTime, Estrazione> estrazioni = new SortedDictionary<DateTime, Estrazione>();
            foreach (string riga in File.ReadAllLines(nomeFile))
            {
                string[] sp = riga.Split('\t');
                DateTime data = DateTime.ParseExact(sp[0], "yyyy/MM/dd", CultureInfo.InvariantCulture);
                Estrazione estrazione = null;
                if (!estrazioni.TryGetValue(data, out estrazione))
                {
                    estrazione = new Estrazione(data);
                    estrazioni.Add(data, estrazione);
                }

                Numeri numeri = new Numeri();
                for (int ii = 2; ii <= 6; ii++)
                {
                    numeri.AggiungiNumero(int.Parse(sp[ii]));
                }

                estrazione.AggiungiEstrazioneRuota(new EstrazioneRuota(Utility.OttieniTipoRuotaDaDescrizioneBreve(sp[1]), numeri));
            }

            Archivio archivio = new Archivio();
            Estrazione precedente = null;
            foreach (Estrazione estrazione in estrazioni.Values)
            {
                estrazione.IndiceAssoluto = archivio._estrazioni.Count + 1;
                estrazione.IndiceMensile = 1;
                if (precedente != null && precedente.Data.Month == estrazione.Data.Month && precedente.Data.Year == estrazione.Data.Year)
                {
                    estrazione.IndiceMensile = precedente.IndiceMensile + 1;
                }
                else if (precedente != null)
                {
                    precedente.UltimaDelMese = true;
                }

                archivio._estrazioni.Add(estrazione);
                precedente = estrazione;
            }

            return archivio;
        }
    }

    public class Estrazione
    {
        private EstrazioneRuota[] _estrazioniRuota = new EstrazioneRuota[Utility.DescrizioniBrevi.Length];

        public Estrazione(DateTime data)
        {
            this.Data = data;
        }

        public DateTime Data { get; private set; }

        /// <summary>
        /// The draw's position in the archive, from 1.
        /// </summary>
        public int IndiceAssoluto { get; internal set; }

        /// <summary>
        /// 1 for the first draw of its month, 2 for the second, and so on.
        /// </summary>
        public int IndiceMensile { get; internal set; }

        /// <summary>
        /// True when the archive's next draw falls in another month.
        /// </summary>
        public bool UltimaDelMese { get; internal set; }

        /// <summary>
        /// The numbers of one wheel, or null when this draw holds none for it.
        /// </summary>
        public EstrazioneRuota OttieniEstrazioneRuota(TipoRuota ruota)
        {
            return this._estrazioniRuota[(int)ruota];
        }

        internal void AggiungiEstrazioneRuota(EstrazioneRuota estrazioneRuota)
        {
            this._estrazioniRuota[(int)estrazioneRuota.Ruota] = estrazioneRuota;
        }
    }

    public class EstrazioneRuota
    {
        public EstrazioneRuota(TipoRuota ruota, Numeri numeri)
        {
            this.Ruota = ruota;
            this.Numeri = numeri;
        }

        public TipoRuota Ruota { get; private set; }

        /// <summary>
        /// The five numbers in drawn order.
        /// </summary>
        public Numeri Numeri { get; private set; }

        public string Descrizione
        {
            get { return this.Ruota.ToString(); }
        }

        public string DescrizioneCorta
        {
            get { return Utility.DescrizioniBrevi[(int)this.Ruota]; }
        }

        /// <summary>
        /// True when every number given is among the five drawn.
        /// </summary>
        public bool ContieneNumeri(Numeri numeri)
        {
            foreach (int numero in numeri.Valori)
            {
                if (!this.Numeri.Valori.Contains(numero))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
