/*
 * Reads the showcase product list from one fixed endpoint with no parameters. It returns the list
 * as a new ObservableCollection that is also kept in _produtos.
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
    public class ProdutosVitrine
    {
        private const string Url = "https://api.loja.example/api/VitrineProdutos";
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<ListaProdutosVitrines> _produtos;

        public async Task<ObservableCollection<ListaProdutosVitrines>> GetProdutosVitrine()
        {
            
            // The fixed address goes through Conf.Url on each call. GetStringAsync throws on a
            // non-success status, which leaves _produtos unchanged.
            var content = await _client.GetStringAsync(Conf.Url(Url));
            var produtos = JsonConvert.DeserializeObject<List<ListaProdutosVitrines>>(content);
            _produtos = new ObservableCollection<ListaProdutosVitrines>(produtos);

            return _produtos;

        }
    }
}
