/*
 * Loads home showcase data from the VitrinePortugues endpoint, deserializing the JSON array into
 * HomeVitrinePortugues items and returning them as an observable collection also stored in a
 * public field.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using lorsaRa.Models;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class HomeVitrine
    {
        private readonly HttpClient _client = new HttpClient();
        
        // Pegando a lista de produtos diretos da api sem tratamento 
        private const string Url = "https://store-api.example/api/VitrinePortugues";

        /// <summary>
        /// Overwritten on each GetVitrinePortugues call; stays null until one succeeds.
        /// </summary>
        public ObservableCollection<HomeVitrinePortugues> _produtos;

        public async Task<ObservableCollection<HomeVitrinePortugues>> GetVitrinePortugues()
        {

            // Pegando o json da api 
            var buscarProdutos = await _client.GetStringAsync(Conf.Url(Url));

            // Setando JSON para modelo 
            var listarProdutos = JsonConvert.DeserializeObject<List<HomeVitrinePortugues>>(buscarProdutos);
            _produtos = new ObservableCollection<HomeVitrinePortugues>(listarProdutos);
            return _produtos;
        }
    }
}
