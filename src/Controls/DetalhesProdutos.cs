/*
 * Fetches detail records for one product and client by building a query URL from codigo and
 * cliente, then deserializes the JSON list into an observable collection that is also kept in a
 * public field.
 */
using lorsaRa.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class DetalhesProdutos
    {
        private readonly HttpClient _client = new HttpClient();     

        public ObservableCollection<DetalheProdutos> _produtos;

        public async Task<ObservableCollection<DetalheProdutos>> GetProdutosPortugues(object codigo, object cliente)
        {

            // The arguments are concatenated in their string form, so codigo 5 and cliente 7 give
            // the query ?codigo=5&cliente=7.
            var Url = Conf.Url("https://store-api.example/api/Produtos/?codigo="+codigo+"&cliente="+cliente+"");

            // Pegando o json da api 
            var buscarProdutos = await _client.GetStringAsync(Url);

            // Setando JSON para modelo 
            var listarProdutos = JsonConvert.DeserializeObject<List<DetalheProdutos>>(buscarProdutos);
            _produtos = new ObservableCollection<DetalheProdutos>(listarProdutos);
            return _produtos;
        }
    }
}
