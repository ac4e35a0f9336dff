/*
 * Full product detail record with every field kept as a string, including the point-of-sale code,
 * year, department, supplier, free text and promotion flag; it has no computed properties.
 */
namespace lorsaRa.Models
{
    public class DetalheProdutos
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
    }
}
