/*
 * User record with an integer Codigo plus Nome, Email, Login, DDD, Celular, Pais and Role strings.
 */
namespace lorsaRa.Models
{
    public class SelectUser
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Email { get; set; }
        public string Login { get; set; }
        public string DDD { get; set; }
        public string Celular { get; set; }
        public string Pais { get; set; }
        public string Role { get; set; }
    }
}
