/*
 * Fetches the brand list from the API, deserializes the JSON array into Marcas objects and stores
 * them in _produtos before returning that collection.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using lorsaRa.Models;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class VitrineMarcas
    {
        private readonly HttpClient _client = new HttpClient();
        public ObservableCollection<Marcas> _produtos;

        private const string Url = "https://vitrine-api.example/api/Marcas";

        public async Task<ObservableCollection<Marcas>> GetVitrineMarcasPortugues()
        {
            // Conf.Url swaps scheme and host when Conf.Servidor is set; otherwise the fixed
            // address is used.
            var content = await _client.GetStringAsync(Conf.Url(Url));
            var marcas = JsonConvert.DeserializeObject<List<Marcas>>(content);

            // Each call replaces _produtos with a new collection instead of adding to the previous
            // one.
            _produtos = new ObservableCollection<Marcas>(marcas);

            return _produtos;
        }
    }
}
