/*
 * Filter values for a product search, with Descricao, Cor, Linha, Fornecedor and Tamanho all held
 * as strings.
 */
namespace lorsaRa.Models
{
    public class PesquisaDeFiltros
    {
        public string Descricao { get; set; }
        public string Cor { get; set; }
        public string Linha { get; set; }
        public string Fornecedor { get; set; }
        public string Tamanho { get; set; }
    }
}
