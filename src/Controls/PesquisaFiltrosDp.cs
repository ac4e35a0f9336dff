/*
 * Fetches the filter list from one fixed endpoint with no parameters. It deserializes the JSON
 * array into FiltrosDp items, then caches it in _produtos as a new observable collection and
 * returns it.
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
   public class PesquisaFiltrosDP
    {
        private const string Url = "https://api.loja.example/api/Pesquisafiltrosdp";
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<FiltrosDp> _produtos;

        public async Task<ObservableCollection<FiltrosDp>> GetFiltrosDP()
        {
            
            var content = await _client.GetStringAsync(Conf.Url(Url));
            var produtos = JsonConvert.DeserializeObject<List<FiltrosDp>>(content);
            // Replaced, not cleared, so anything bound to an earlier collection keeps the old
            // items.
            _produtos = new ObservableCollection<FiltrosDp>(produtos);

            return _produtos;

        }
    }
}
