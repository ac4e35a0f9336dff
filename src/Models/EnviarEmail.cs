/*
 * Carries an email address and an integer Key together.
 */
namespace lorsaRa.Models
{
    public class EnviarEmail
    {
        public string Email { get; set; }
        public int Key { get; set; }
    }
}
