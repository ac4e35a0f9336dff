/*
 * Sends two emails and two DDD/mobile pairs to a lookup endpoint and returns its integer answer.
 * Each of the six values passes through Conf.Codificar before it joins the query.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class PesquisarPorUsuarioCadUpdate
    {
        readonly HttpClient _client = new HttpClient();

        public async Task<int> GetPesquisarUsuarioCadastradoUpdate(string email, string email2, string ddd, string celular, string ddd2, string celular2)
        {


            var url = Conf.Url("https://api.loja.example/api/PesquisaUsuarioCadastradoUpdate/?email=" + Conf.Codificar(email) + "&email2=" + Conf.Codificar(email2) + "&ddd=" + Conf.Codificar(ddd) + "&celular=" + Conf.Codificar(celular) + "&ddd2=" + Conf.Codificar(ddd2) + "&celular2=" + Conf.Codificar(celular2));

            var content = await _client.GetStringAsync(url);
            // Throws if the body is not a JSON number. A non-success status has already thrown at
            // GetStringAsync.
            var resultado = JsonConvert.DeserializeObject<int>(content);

            return resultado;


        }
    }
}
