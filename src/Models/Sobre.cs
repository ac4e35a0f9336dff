/*
 * Holds one Texto string as a single-field object.
 */
namespace lorsaRa.Models
{
    public class Sobre
    {
        public string Texto { get; set; }

    }
}
