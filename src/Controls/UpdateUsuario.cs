/*
 * Sends the signed-in user's profile changes as a JSON PUT and reports the outcome as an
 * HttpResponseMessage instead of throwing. The user code comes from the "usuario" preference that
 * SalvarUsuario.GetResultadoLogin sets. The bearer token comes from the "Token" preference that
 * Token.ObterToken sets. Both must run first for the request to carry real values.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using lorsaRa.Models;
using Xamarin.Essentials;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class UpdateUsuario
    {
        private const string Url = "https://api.loja.example/api/updateusuario";

        readonly HttpClient _client = new HttpClient();

        private object salvarUsuario;
        public async Task<HttpResponseMessage> UpUsuario(string usuario, string email, string senha, string pais, string ddd, string celular)
        {
            var codigo = Preferences.Get("usuario", string.Empty);

            salvarUsuario = new Models.UpdateUsuario()
            {
                
                Codigo = codigo,
                email = email,
                celular = celular,
                ddd = ddd,
                login = usuario,
                pais = pais,
                senha = senha,
            };

            using (var httpClient = new HttpClient())
            {

                var token = Preferences.Get("Token", string.Empty);

                // The header is set on the instance-wide _client, so it is overwritten on each
                // call and stays for later calls on this object.
                _client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Bearer", token);

                var json = JsonConvert.SerializeObject(salvarUsuario);
                var content = new ByteArrayContent(Encoding.UTF8.GetBytes(json));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                HttpResponseMessage responseMessage = null;

                try
                {
                    responseMessage = await _client.PutAsync(Conf.Url(Url), content);
                }

                catch (Exception ex)
                {
                    // When PutAsync throws, no response was ever assigned, so a new one is built
                    // with status 500 and the exception text as its reason. Server error statuses
                    // come back as returned and do not pass through here.
                    if (responseMessage == null)
                    {
                        responseMessage = new HttpResponseMessage();
                    }
                    responseMessage.StatusCode = System.Net.HttpStatusCode.InternalServerError;
                    responseMessage.ReasonPhrase = $"RestHttpClient.SendRequest failed: {ex}";
                }
                return responseMessage;
            }

        }
    }
}
