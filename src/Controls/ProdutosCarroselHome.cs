/*
 * Loads products from the main-products endpoint for a code and parses the JSON array into
 * ProdutosCarroselHome items. It stores them in _produtos, a new collection on each call, which it
 * also returns.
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
    public class ProdutosCarroselHome
    {
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<Models.ProdutosCarroselHome> _produtos;

        public async Task<ObservableCollection<Models.ProdutosCarroselHome>> GetProdutosPortugues(object codigo)
        {
            var url = Conf.Url("https://api.loja.example/api/ProdutosPrincipal/?codigo=" + codigo);

            var content = await _client.GetStringAsync(url);
            var produtos = JsonConvert.DeserializeObject<List<Models.ProdutosCarroselHome>>(content);
            // A JSON null body gives a null list, and this constructor then throws
            // ArgumentNullException. An empty array gives an empty collection.
            _produtos = new ObservableCollection<Models.ProdutosCarroselHome>(produtos);

            return _produtos;

        }
    }
}
