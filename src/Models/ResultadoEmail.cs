/*
 * Two wrappers for an Int result: untyped in ResultadoEmail, int in Confirmacao.
 */
namespace lorsaRa.Models
{
    public class ResultadoEmail
    {
        public object Int { get; set; }
    }
    public class Confirmacao
    {
        public int Int { get; set; }
    }
}
