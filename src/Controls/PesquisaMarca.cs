/*
 * Looks up products by a brand code and parses the single response twice. The PesquisaMarca items
 * are returned and kept in _produtos. The PesquisaBarraDeProdutos items are kept in _NewProdutos
 * for callers that need the general product shape. Both fields get new collections on each call,
 * so they describe the same response.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using lorsaRa.Models;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class PesquisaMarca
    {
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<Models.PesquisaMarca> _produtos;
        public ObservableCollection<Models.PesquisaBarraDeProdutos> _NewProdutos;

        public async Task<ObservableCollection<Models.PesquisaMarca>> GetPesquisaPorMarca(object codigo)
        {

            // codigo joins the query through its string form, and a null codigo adds nothing after
            // "codigo=".
            var url = Conf.Url("https://api.loja.example/api/PesquisaFiltrosmarcas/?codigo=" + codigo);

            var content = await _client.GetStringAsync(url);
            var produtos = JsonConvert.DeserializeObject<List<Models.PesquisaMarca>>(content);
            var produtos2 = JsonConvert.DeserializeObject<List<Models.PesquisaBarraDeProdutos>>(content);
            _produtos = new ObservableCollection<Models.PesquisaMarca>(produtos);
            _NewProdutos = new ObservableCollection<Models.PesquisaBarraDeProdutos>(produtos2);

            return _produtos;

        }
    }
}
