/*
 * Most-searched product record, deserialized from JSON by the OsMaisPesquisados control, with
 * every field as a string plus two derived display values.
 */
namespace lorsaRa.Models
{
    public class OsMaisPesquisados
    {
        public string Codigo { get; set; }
        public string CodigoPdv { get; set; }
        public string Descricao { get; set; }
        public string Valor { get; set; }
        public string Tamanho { get; set; }
        public string Ano { get; set; }
        public string Linha { get; set; }
        public string Cor { get; set; }
        public string Departamento { get; set; }
        public string Fornecedor { get; set; }
        public string Texto { get; set; }
        public string Promocao { get; set; }
        /// <summary>
        /// Prefixes Valor with R$ and no space, so a Valor of 10,50 reads R$10,50.
        /// </summary>
        public string ValorNovo
        {
            get => "R$" + this.Valor;
            set { }
        }
        /// <summary>
        /// Image URL built from Codigo, so Codigo 42 gives a path ending in Produtos/42-P01.jpg.
        /// </summary>
        public string ProdutoUrl
        {
            get
            {
                return "https://images.store.example/clientes/loja/Produtos/" + Codigo + "-P01.jpg";
            }
            set
            {

            }
        }



    }
}
