/*
 * Registers a new user by copying the given fields into a SalvarUsuario object and posting it as
 * JSON to the novousuario endpoint. A success status stores the login name in Preferences under
 * nomeusario. Any exception is turned into a 500 response carrying the exception text, so callers
 * check the returned status instead of catching.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Essentials;
using System.Net.Http.Headers;
using lorsaRa.Models;
using lorsaRa.Configuracoes;
namespace lorsaRa.Controls
{

    public class CadastrarUsuarioNovo
    {
        private readonly HttpClient _client = new HttpClient();
        private const string Url = "https://store-api.example/api/novousuario";
        /// <summary>
        /// Holds the last request object built; each NovoUsuario call overwrites it.
        /// </summary>
        private object salvarUsuario;

        public async Task<HttpResponseMessage> NovoUsuario(string nome, string usuario, string email, string senha, string pais, string ddd, string celular)
        {
            salvarUsuario = new Models.SalvarUsuario()
            {
                email = email,
                celular = celular,
                ddd = ddd,
                login = usuario,
                nome = nome,
                pais = pais,
                senha = senha
            };

            using (var httpClient = new HttpClient())
            {
                var body = JsonConvert.SerializeObject(salvarUsuario);
                // The content type is set by hand because ByteArrayContent carries no media type
                // of its own.
                var content = new ByteArrayContent(Encoding.UTF8.GetBytes(body));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                HttpResponseMessage responseMessage = null;
                try
                {
                    responseMessage = await _client.PostAsync(Conf.Url(Url), content);
                    if (responseMessage.IsSuccessStatusCode)
                        Preferences.Set("nomeusario", usuario);
                }
                catch (Exception ex)
                {
                    // Null here means PostAsync itself threw; if the failure came after a response
                    // arrived, that response is kept but its status is overwritten to 500.
                    if (responseMessage == null)
                    {
                        responseMessage = new HttpResponseMessage();
                    }

                    responseMessage.StatusCode = HttpStatusCode.InternalServerError;
                    responseMessage.ReasonPhrase = string.Format("RestHttpClient.SendRequest failed: {0}", ex);
                }

                return responseMessage;
            }
        }
    }
}
