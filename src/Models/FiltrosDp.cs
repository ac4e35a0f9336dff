/*
 * Filter option that pairs a code with its description, both kept as strings.
 */
namespace lorsaRa.Models
{
    public class FiltrosDp
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
