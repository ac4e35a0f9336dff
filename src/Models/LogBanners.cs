/*
 * Payload for a banner click log holding code, client and banner numbers.
 */
namespace lorsaRa.Models
{
    public class LogBanners
    {
        public int Codigo { get; set; }
        public int Cliente { get; set; }
        public int Banner { get; set; }
    }
}
