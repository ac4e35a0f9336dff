/*
 * Holds six numbered pairs of Codigo and NomeMarca strings, so one object carries a fixed set of
 * six entries rather than a list of any length.
 */
namespace lorsaRa.Models
{
    public class Marcas
    {
        public string Codigo1 { get; set; }
        public string NomeMarca1 { get; set; }
        public string Codigo2 { get; set; }
        public string NomeMarca2 { get; set; }
        public string Codigo3 { get; set; }
        public string NomeMarca3 { get; set; }
        public string Codigo4 { get; set; }
        public string NomeMarca4 { get; set; }
        public string Codigo5 { get; set; }
        public string NomeMarca5 { get; set; }
        public string Codigo6 { get; set; }
        public string NomeMarca6 { get; set; }

    }
}
