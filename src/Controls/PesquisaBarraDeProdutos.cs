/*
 * Wraps one product-search endpoint and turns its JSON into observable collections in three
 * shapes. Every method builds the same query from descricao and cliente, reads the body as a
 * string and deserializes it. The Dp and Marcas variants parse that same body twice, so the
 * general product list in _produtos is refreshed alongside the typed list they return. _produtos
 * therefore holds the product view of whichever call finished last, and the public fields get new
 * collections on each call rather than being edited in place.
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
    public class PesquisaBarraDeProdutos
    {
        /// <summary>
        /// Shared by all three methods. GetStringAsync throws HttpRequestException on a non-success
        /// status, so the fields then keep their previous collections.
        /// </summary>
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<Models.PesquisaBarraDeProdutos> _produtos;
        public ObservableCollection<DP> _produtosDp;
        public ObservableCollection<Models.PesquisaMarca> _produtosMarcas;


        public async Task<ObservableCollection<Models.PesquisaBarraDeProdutos>> GetPesquisaBarraDeProdutos(object descricao, object cliente)
        {
            var url = Conf.Url("https://api.loja.example/api/PesquisaProdutos/?descricao=" + Conf.Codificar(descricao) + "&cliente=" + Conf.Codificar(cliente));

            var content = await _client.GetStringAsync(url);
            var produtos = JsonConvert.DeserializeObject<List<Models.PesquisaBarraDeProdutos>>(content);
            _produtos = new ObservableCollection<Models.PesquisaBarraDeProdutos>(produtos);

            return _produtos;

        }

        public async Task<ObservableCollection<DP>> GetPesquisaBarraDeProdutosDp(object descricao, object cliente)
        {
            var url = Conf.Url("https://api.loja.example/api/PesquisaProdutos/?descricao=" + Conf.Codificar(descricao) + "&cliente=" + Conf.Codificar(cliente));

            var content = await _client.GetStringAsync(url);
            var produtos = JsonConvert.DeserializeObject<List<DP>>(content);
            // Second parse of the same body, so _produtos and _produtosDp come from one response.
            // The Marcas variant does the same with _produtosMarcas.
            var produtos2 = JsonConvert.DeserializeObject<List<Models.PesquisaBarraDeProdutos>>(content);
            _produtosDp = new ObservableCollection<DP>(produtos);
            _produtos = new ObservableCollection<Models.PesquisaBarraDeProdutos>(produtos2);

            return _produtosDp;

        }

        public async Task<ObservableCollection<Models.PesquisaMarca>> GetPesquisaBarraDeProdutosMarcas(object descricao, object cliente)
        {
            var url = Conf.Url("https://api.loja.example/api/PesquisaProdutos/?descricao=" + Conf.Codificar(descricao) + "&cliente=" + Conf.Codificar(cliente));

            var content = await _client.GetStringAsync(url);
            var produtos = JsonConvert.DeserializeObject<List<Models.PesquisaMarca>>(content);
            var produtos2 = JsonConvert.DeserializeObject<List<Models.PesquisaBarraDeProdutos>>(content);
            _produtosMarcas = new ObservableCollection<Models.PesquisaMarca>(produtos);
            _produtos = new ObservableCollection<Models.PesquisaBarraDeProdutos>(produtos2);

            return _produtosMarcas;

        }
    }
}
