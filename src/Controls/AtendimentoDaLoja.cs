/*
 * Fetches Atendimento records from the PesquisaAtendimento endpoint with a GET request,
 * deserializes the JSON array and returns it as an observable collection, keeping the latest
 * result in a public field.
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
    public class AtendimentoDaLoja
    {
        private readonly HttpClient _client = new HttpClient();
        private readonly string Url = "https://store-api.example/api/PesquisaAtendimento";

        /// <summary>
        /// Holds the collection from the last GetSobreLoja call and is replaced on each call; it
        /// stays null until one completes.
        /// </summary>
        public ObservableCollection<Atendimento> _texto;
        public async Task<ObservableCollection<Atendimento>> GetSobreLoja()
        {

            // Pegando o json da api 
            var buscarProdutos = await _client.GetStringAsync(Conf.Url(Url));

            // Setando JSON para modelo 
            var listarLoja = JsonConvert.DeserializeObject<List<Atendimento>>(buscarProdutos);
            // A non-success HTTP status makes GetStringAsync throw before this point, so _texto
            // keeps its previous value.
            _texto = new ObservableCollection<Atendimento>(listarLoja);
             return _texto;
        }
    }
}
