/*
 * Fetches the most-searched product list for a code from the PesquisaOsMaisVisitados endpoint and
 * returns it as an observable collection of Models.OsMaisPesquisados, keeping the result in a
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
    public class OsMaisPesquisados
    {
        private readonly HttpClient _client = new HttpClient();
       
        /// <summary>
        /// The model type is fully qualified because this class has the same name,
        /// OsMaisPesquisados.
        /// </summary>
        public ObservableCollection<Models.OsMaisPesquisados> _produtos;

        public async Task<ObservableCollection<Models.OsMaisPesquisados>> GetMaisPesquisadosProdutosPortugues(string codigo)
        {

            // Pegando a lista de produtos diretos da api sem tratamento 
            var Url = Conf.Url("https://store-api.example/api/PesquisaOsMaisVisitados/?codigo=" + codigo); 
            
            // Pegando o json da api 
            var buscarProdutos = await _client.GetStringAsync(Url);

            // Setando JSON para modelo 
            var listarProdutos = JsonConvert.DeserializeObject<List<Models.OsMaisPesquisados>>(buscarProdutos);
            // A JSON null body yields a null list, which the ObservableCollection constructor
            // rejects with ArgumentNullException.
            _produtos = new ObservableCollection<Models.OsMaisPesquisados>(listarProdutos);
            return _produtos;
        }
    }
}
