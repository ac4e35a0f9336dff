/*
 * Loads the department showcase from one fixed endpoint and parses the JSON array into VitrineDP
 * items. It keeps a new collection in _produtos, which it returns.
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
    public class VitrineDp
    {
        private const string Url = "https://api.loja.example/api/VitrineDp";
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<VitrineDP> _produtos;

        public async Task<ObservableCollection<VitrineDP>> GetVitrineDpPortugues()
        {
            var content = await _client.GetStringAsync(Conf.Url(Url));
            var produtos = JsonConvert.DeserializeObject<List<VitrineDP>>(content);
            // A JSON null body makes this constructor throw ArgumentNullException. An empty array
            // gives an empty collection.
            _produtos = new ObservableCollection<VitrineDP>(produtos);

            return _produtos;

        }
    }
}
