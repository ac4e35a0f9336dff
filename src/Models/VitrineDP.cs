/*
 * Pairs a Dp string with a Cod string as one record.
 */
namespace lorsaRa.Models
{
    public class VitrineDP
    {
        public string Dp { get; set; }
        public string Cod { get; set; }
    }
}
