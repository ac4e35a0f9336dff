/*
 * Gets an access token with the password grant and stores it in Preferences, where SelectUsuario
 * and UpdateUsuario read it for their bearer header. ObterToken first checks the login with
 * VerificarEmail, and on 0 swaps it for the address PegarEmail returns. It then posts username,
 * password and grant_type as form data and saves the token plus a local expiry 30 minutes ahead.
 * Both checks finish before the post, since the post uses the swapped value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class Token
    {

        public async Task<string> ObterToken(string email, string senha)
        {
            // On 0 the value is sent as a nick to retornoemail, and the email it returns replaces
            // it for the rest of the method.
            if (await VerificarEmail(email) == 0)
            {
                email = await PegarEmail(email);
            }

            string url = Conf.Url("https://api.loja.example/api/token");
            var returnAccessToken = string.Empty;

            // The post runs on a thread-pool thread and waits with .Result inside it, so the
            // caller's await resumes only after the token is stored.
            await Task.Run(() =>
            {
                var parameters = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("username", email.ToLower().Trim()),
                    new KeyValuePair<string, string>("password", senha),
                    new KeyValuePair<string, string>("grant_type", "password"),
                };

                var request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Content = new FormUrlEncodedContent(parameters);

                var client = new HttpClient();

                var response = client.SendAsync(request);
                using (request)
                using (client)
                using (var content = response.Result.Content)
                {
                    dynamic json = JObject.Parse(content.ReadAsStringAsync().Result);

                    string tokenAcesso = json.access_token;
                    string expirationDate = json.expires_in;

                    // The expiry is this device's UTC clock plus 30 minutes, written with
                    // DateTime.ToString, so its text follows the current culture. A call at 14:00
                    // UTC stores a time of 14:30.
                    TimeSpan t1 = new TimeSpan(0, 30, 0);
                    DateTime dt1 = DateTime.UtcNow;
                    dt1 += t1;
                    string dt = dt1.ToString();


                    Preferences.Set("Token", tokenAcesso);
                    Preferences.Set("ValidadeToken", dt);
                    returnAccessToken = tokenAcesso;
                }
            });

            return returnAccessToken;


        }

        private static async Task<int> VerificarEmail(string email)
        {
            using (var client = new HttpClient())
            {

                var url = Conf.Url("https://api.loja.example/api/verificarseeemail/?email=" + Conf.Codificar(email));

                var content = await client.GetStringAsync(url);
                // Throws if the body is not a JSON number.
                var resultado = JsonConvert.DeserializeObject<int>(content);

                return resultado;


            }
        }

        private static async Task<string> PegarEmail(string login)
        {
            using (var client = new HttpClient())
            {

                var url = Conf.Url("https://api.loja.example/api/retornoemail/?nick=" + Conf.Codificar(login));

                var content = await client.GetStringAsync(url);
                var resultado = JsonConvert.DeserializeObject<string>(content);

                return resultado;


            }
        }
    }
}
