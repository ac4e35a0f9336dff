/*
 * Registration payload built by CadastrarUsuarioNovo; Json.NET writes these lowercase property
 * names as the JSON keys.
 */
namespace lorsaRa.Models
{
   public class SalvarUsuario
    {       
        public string nome { get; set; }
        public string login { get; set; }
        public string senha { get; set; }
        public string email { get; set; }
        public string ddd { get; set; }
        public string celular { get; set; }
        public string pais { get; set; }
    }
}
