/*
 * Logs a user in by sending email and password to the login endpoint. It stores the returned
 * integer under the "usuario" preference, which UpdateUsuario later reads as the user code.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class SalvarUsuario
    {

        
        public static async Task<int> GetResultadoLogin(string token, object email, object senha)
        {
            using (var client = new HttpClient())
            {
                var content = await client.GetStringAsync(Conf.Url("https://api.loja.example/api/loginusuario/?email=" + Conf.Codificar(email) + "&senha=" + Conf.Codificar(senha)));
                var resultado = JsonConvert.DeserializeObject<int>(content);

                // Saved before returning, whatever value the server sent.
                Preferences.Set("usuario", resultado.ToString());


                return resultado;
            }


           
        }
    }
}
