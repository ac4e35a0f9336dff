/*
 * Payload for a LogDestaques entry, pairing product and client numbers.
 */
namespace lorsaRa.Models
{
    public class LogDestaques
    {
        public int Produto { get; set; }
        public int Cliente { get; set; }

    }
}
