/*
 * Pairs an Email string with a Codigo string.
 */
namespace lorsaRa.Models
{
    public class SalvarCodigoDB
    {
        public string Email { get; set; }
        public string Codigo { get; set; }
    }
}
