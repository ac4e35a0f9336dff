/*
 * Carousel item with description and value, where ValorNovo returns Valor prefixed by R$.
 */
namespace lorsaRa.Models
{
    public class ProdutosCarroselHome
    {
        public string Descricao { get; set; }
        public string Valor { get; set; }
        public string ValorNovo { get => "R$"+this.Valor; set { } }
    }
}
