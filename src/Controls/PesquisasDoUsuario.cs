/*
 * Fetches entries for a given product code and user code from the user-search endpoint. It caches
 * the parsed list in _produtos before returning it, and each call replaces the field with a new
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using lorsaRa.Models;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class PesquisasDoUsuario
    {
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<Models.PesquisasDoUsuario> _produtos;

        public async Task<ObservableCollection<Models.PesquisasDoUsuario>> GetUsuarioPesquisadosProdutosPortugues(string codigoProduto, string codUsuario)
        {
            // Both codes are joined as given, and a null string joins as empty.
            var url = Conf.Url("https://api.loja.example/api/PesquisaUltPordUsuario/?codigo=" + codigoProduto + "&usuario=" + codUsuario);

            var content = await _client.GetStringAsync(url);
            var produtos = JsonConvert.DeserializeObject<List<Models.PesquisasDoUsuario>>(content);
            _produtos = new ObservableCollection<Models.PesquisasDoUsuario>(produtos);

            return _produtos;

        }
    }
}
