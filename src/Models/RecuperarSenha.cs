/*
 * Body with a single lowercase email property.
 */
namespace lorsaRa.Models
{
    public class RecuperarSenha
    {
        public string email {get; set;}
    }
}
