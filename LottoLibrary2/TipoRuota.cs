/*
 * The eleven wheels; each value's number indexes the per-draw wheel array of Estrazione.
 */
namespace LottoLibrary2
{
    public enum TipoRuota
    {
        Bari,
        Cagliari,
        Firenze,
        Genova,
        Milano,
        Napoli,
        Palermo,
        Roma,
        Torino,
        Venezia,
        Nazionale
    }
}
