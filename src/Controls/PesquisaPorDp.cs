/*
 * Searches products by a department code and reads the one JSON body into two lists. The DP items
 * are returned and kept in _produtos, and the PesquisaBarraDeProdutos items are kept in
 * _NewProdutos. Both fields are replaced on each call, so they always come from the same response.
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
    public class PesquisaPorDp
    {
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<DP> _produtos;
        public ObservableCollection<Models.PesquisaBarraDeProdutos> _NewProdutos;

        public async Task<ObservableCollection<DP>> GetPesquisaPorDP(object codigo)
        {
            // A null codigo joins as an empty string, so the query ends in "codigo=".
            var url = Conf.Url("https://api.loja.example/api/pesquisadepartamentos/?codigo=" + codigo);

            var content = await _client.GetStringAsync(url);
            var produtos = JsonConvert.DeserializeObject<List<DP>>(content);
            var produtos2 = JsonConvert.DeserializeObject<List<Models.PesquisaBarraDeProdutos>>(content);
            _produtos = new ObservableCollection<DP>(produtos);
            _NewProdutos = new ObservableCollection<Models.PesquisaBarraDeProdutos>(produtos2);

            return _produtos;

        }
    }
}
