/*
 * Maps the archive's wheel codes to TipoRuota by table position, lists every TipoRuota value, and
 * adds numbers wrapping past 90.
 */
namespace LottoLibrary2
{
    using System;
    using System.Collections.Generic;

    public static partial class Utility
    {
        /// <summary>
        /// The archive's codes of the wheels, in the order of TipoRuota.
        /// </summary>
        internal static readonly string[] DescrizioniBrevi = { "BA", "CA", "FI", "GE", "MI", "NA", "PA", "RM", "TO", "VE", "RN" };

        public static List<TipoRuota> PrendiRuoteVisibili()
        {
            // A new list on each call, in ascending enum value order.
            return new List<TipoRuota>((TipoRuota[])Enum.GetValues(typeof(TipoRuota)));
        }

        /// <summary>
        /// The sum "fuori 90": 60 + 45 gives 15.
        /// </summary>
        public static int Somma90(int a, int b)
        {
            int somma = a + b;
            // One subtraction suffices for inputs 1 to 90: 90 + 90 gives 90.
            if (somma > 90)
            {
                somma = somma - 90;
            }

            return somma;
        }

        public static TipoRuota OttieniTipoRuotaDaDescrizioneBreve(string descrizioneBreve)
        {
            // The code's position in the table is cast straight to TipoRuota.
            return (TipoRuota)Array.IndexOf(DescrizioniBrevi, descrizioneBreve);
        }
    }
}
