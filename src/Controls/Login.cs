/*
 * Calls two login endpoints with the email and password passed through Conf.Codificar into the
 * query string, and parses each reply as a single integer. GetResultadoLogin also sends a bearer
 * token and saves the parsed integer in Preferences under usuario; GetVerificarLogin only returns
 * it.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class Login
    {

        public static async Task<int> GetResultadoLogin(string token,object email, object senha)
        {
            using (var httpClient = new HttpClient { DefaultRequestHeaders = { Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token) } })
            {
                var Url = Conf.Url("https://store-api.example/api/loginusuario/?email=" + Conf.Codificar(email) + "&senha=" + Conf.Codificar(senha));

                var resultadoDaBusca = await httpClient.GetStringAsync(Url);

                // The body must be a bare JSON integer, and anything not convertible to int makes
                // DeserializeObject throw; HTTP error statuses already throw in GetStringAsync,
                // before anything is saved.
                var resultado = JsonConvert.DeserializeObject<int>(resultadoDaBusca);
                Preferences.Set("usuario", resultado.ToString());
                return resultado;
            }
        }

        public static async Task<int> GetVerificarLogin(object email, object senha)
        {
            using (var httpClient = new HttpClient())
            {
                var Url = Conf.Url("https://store-api.example/api/anteslogin/?email=" + Conf.Codificar(email) + "&senha=" + Conf.Codificar(senha));

                var resultadoDaBusca = await httpClient.GetStringAsync(Url);

                var resultado = JsonConvert.DeserializeObject<int>(resultadoDaBusca);

                return resultado;
            }
        } 
    }
}
