/*
 * Holds one block of text as a plain model object with a settable property.
 */
namespace lorsaRa.Models
{
    public class Atendimento
    {
        public string Texto { get; set; }
    }
}
