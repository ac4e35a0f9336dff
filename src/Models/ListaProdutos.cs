/*
 * Product list row holding description, status, image URL, price and code, all as strings.
 */
namespace lorsaRa.Models
{
    public class ListaProdutos
    {
        public string Descricao { get; set; }
        public string Status { get; set; }
        public string ImageUrl { get; set; }
        public string Preco { get; set; }
        public string Codigo { get; set; }
    }
}
