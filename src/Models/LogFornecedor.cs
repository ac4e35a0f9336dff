/*
 * Payload pairing Cliente and Fornecedor numbers, posted by LogFornecedorControls.AddLog.
 */
namespace lorsaRa.Models
{
    public class LogFornecedor
    {
        public int Cliente { get; set; }
        public int Fornecedor { get; set; }
    }
}
