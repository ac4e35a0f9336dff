/*
 * Groups Email, Senha and Codigo strings into one object.
 */
namespace lorsaRa.Models
{
    public class UpdateSenha
    {
        public string Email { get; set; }
        public string Senha { get; set; }
        public string Codigo { get; set; }
    }
}
