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


            var url = Conf.Url("https://api.loja.example/api/PesquisaUsuarioCadastradoUpdate/?email=" + Codificar(email) + "&email2=" + Codificar(email2) + "&ddd=" + Codificar(ddd) + "&celular=" + Codificar(celular) + "&ddd2=" + Codificar(ddd2) + "&celular2=" + Codificar(celular2));

            var content = await _client.GetStringAsync(url);
            var resultado = JsonConvert.DeserializeObject<int>(content);

            return resultado;


        }

        private static string Codificar(string valor)
        {
            return Uri.EscapeDataString(valor ?? string.Empty);
        }
    }
}
