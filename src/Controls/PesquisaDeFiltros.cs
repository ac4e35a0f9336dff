/*
 * Sends the filter choices stored in preferences to a search endpoint as JSON and returns the
 * matching products as an observable collection, which it also keeps in a public field.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class PesquisaDeFiltros
    {
        private const string Url = "https://api.loja.example/api/PesquisaFiltros";
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<Models.PesquisaBarraDeProdutos> _produtos;

        // Pesquisa com os filtros gravados pela tela de Filtros.
        public async Task<ObservableCollection<Models.PesquisaBarraDeProdutos>> Filtrar()
        {
            // Any filter that was never saved is sent as an empty string.
            var filtro = new Models.PesquisaDeFiltros
            {
                Descricao = Preferences.Get("filtroDescricao", string.Empty),
                Cor = Preferences.Get("filtroCor", string.Empty),
                Linha = Preferences.Get("filtroLinha", string.Empty),
                Fornecedor = Preferences.Get("filtroFornecedor", string.Empty),
                Tamanho = Preferences.Get("filtroTamanho", string.Empty)
            };

            var content = new StringContent(JsonConvert.SerializeObject(filtro), Encoding.UTF8, "application/json");
            var resposta = await _client.PostAsync(Conf.Url(Url), content);
            // A non-success status throws here, so _produtos keeps its previous value and nothing
            // is returned.
            resposta.EnsureSuccessStatusCode();

            var produtos = JsonConvert.DeserializeObject<List<Models.PesquisaBarraDeProdutos>>(await resposta.Content.ReadAsStringAsync());
            // Each call replaces _produtos with a new collection, so views bound to the old one
            // are not updated.
            _produtos = new ObservableCollection<Models.PesquisaBarraDeProdutos>(produtos);

            return _produtos;
        }
    }
}
