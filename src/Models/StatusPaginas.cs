/*
 * Three numbered Pagina values, each paired with a matching Descricao, all held as strings.
 */
namespace lorsaRa.Models
{
    public class StatusPaginas
    {
        public string Pagina1 { get; set; }
        public string Pagina2 { get; set; }
        public string Pagina3 { get; set; }
        public string Descricao1 { get; set; }
        public string Descricao2 { get; set; }
        public string Descricao3 { get; set; }

    }
}
