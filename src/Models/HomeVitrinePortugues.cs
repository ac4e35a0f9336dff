/*
 * One home showcase entry with four banner strings and six product strings, filled by JSON
 * deserialization in HomeVitrine.GetVitrinePortugues.
 */
namespace lorsaRa.Models
{
    public class HomeVitrinePortugues
    {
        public string Banner1 { get; set; }
        public string Banner2 { get; set; }
        public string Banner3 { get; set; }
        public string Banner4 { get; set; }
        public string Produto1 { get; set; }
        public string Produto2 { get; set; }
        public string Produto3 { get; set; }
        public string Produto4 { get; set; }
        public string Produto5 { get; set; }
        public string Produto6 { get; set; }
    }
}
