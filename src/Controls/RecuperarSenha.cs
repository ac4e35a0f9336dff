/*
 * Runs password recovery in steps the caller takes in order. GetPesquisaValidadeEmail checks the
 * email and, on a "1" answer, calls the RecuperarEmail endpoint with it. GetConfirmarCodigo then
 * checks the code, and GetNovaSenha PUTs the new password with the email and code. Nothing is kept
 * between steps beyond what the caller passes back in.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using lorsaRa.Models;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class RecuperarSenha
    {
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<ResultadoEmail> _NewConfEmail;
        public ObservableCollection<Confirmacao> _NewConfirmacao;

        public async Task<string> GetPesquisaValidadeEmail(string email)
        {
            string respostaEmail = "0";

            var url = Conf.Url("https://api.loja.example/api/VerificarSeEEmail/?email="+Conf.Codificar(email));

            var content = await _client.GetStringAsync(url);

            // Keeps only the last character of the body: "1" gives "1", "10" gives "0", and an
            // empty body leaves the starting "0".
            for (int i = 0; i < content.Length; i++)
            {
                respostaEmail = content[i].ToString();
            }


            if (respostaEmail == "1")
            {
                await FazerCodigo(email);
            }


            return respostaEmail;

        }

        private async Task FazerCodigo(string email)
        {
            try
            {

                var urlEmail = Conf.Url("https://api.loja.example/api/RecuperarEmail/?Email=" + Conf.Codificar(email));

                using (var clientEmail = new HttpClient())
                {
                    var contentEmail = await clientEmail.GetStringAsync(urlEmail);


                    // A non-numeric body throws FormatException, which passes up through
                    // GetPesquisaValidadeEmail to its caller.
                    var resultEmail = int.Parse(contentEmail);
                }


            }
            catch
            { throw; }


        }


        public async Task<string> GetConfirmarCodigo(string email, string codigo)
        {
            // The email is lower-cased and trimmed here and in GetNovaSenha, so both steps send
            // the same form. A null email throws NullReferenceException, and the raw body is
            // returned unparsed.
            var url = Conf.Url("https://api.loja.example/api/VerificarCodigo/?Email=" + Conf.Codificar(email.ToLower().Trim())+"&codigo="+Conf.Codificar(codigo));
            var content = await _client.GetStringAsync(url);
            return content;


        }

        public async Task GetNovaSenha(string email, string senha, string codigo )
        {
            try
            {
                string emailMinusculas = email.ToLower().Trim();
                
                var url = Conf.Url("https://api.loja.example/api/UpdateNovaSenha");

                var novaSenha = new UpdateSenha
                {
                    Email = emailMinusculas,
                    Codigo = codigo,
                    Senha = senha,

                };

                using (var client = new HttpClient())
                {
                    var json = JsonConvert.SerializeObject(novaSenha);

                    // EnsureSuccessStatusCode below throws HttpRequestException on any non-2xx
                    // answer, so a normal return means the server accepted the update.
                    var content = new StringContent(json, Encoding.UTF8, "application/json");

                    (await client.PutAsync(url, content)).EnsureSuccessStatusCode();
                }


            }
            catch
            { throw; }


        }
    }
}
