/*
 * Sends user name, email, DDD and mobile number to a lookup endpoint and returns the integer it
 * answers with.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class PesquisarPorUsuarioCad
    {
        readonly HttpClient _client = new HttpClient();

        public async Task<int> GetPesquisarUsuarioCadastrado(string usuario, string email, string ddd, string celular)
        {


            var url = Conf.Url("https://api.loja.example/api/PesquisaUsuarioCadastrado/?usuario=" + Conf.Codificar(usuario) + "&email=" + Conf.Codificar(email) + "&ddd=" + Conf.Codificar(ddd) + "&celular=" + Conf.Codificar(celular));

            var content = await _client.GetStringAsync(url);
            // A body that is not a JSON number makes this throw. The meaning of each value is set
            // by the server.
            var resultado = JsonConvert.DeserializeObject<int>(content);

            return resultado;


        }
    }
}
