namespace LottoLibrary2
{
    using System.Collections.Generic;

    public class Numeri
    {
        public Numeri()
        {
            this.Valori = new List<int>();
        }

        public Numeri(List<int> valori)
        {
            this.Valori = valori;
        }

        public List<int> Valori { get; private set; }

        /// <summary>
        /// The numbers in ascending order joined with '-', such as "5-17-80".
        /// </summary>
        public string Key
        {
            get
            {
                List<int> ordinati = new List<int>(this.Valori);
                ordinati.Sort();
                return string.Join("-", ordinati);
            }
        }

        public void AggiungiNumero(int numero)
        {
            this.Valori.Add(numero);
        }
    }

    /// <summary>
    /// A hit: the numbers that came out, the draw's index and the wheel they came out on.
    /// </summary>
    public class Sortita
    {
        public int IndiceEstrazione;

        public Numeri sortiti;

        public EstrazioneRuota EstrazioneRuota;
    }
}
