using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using lorsaRa.Models;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class PesquisaMarca
    {
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<global::lorsaRa.Models.PesquisaMarca> _produtos;
        public ObservableCollection<global::lorsaRa.Models.PesquisaBarraDeProdutos> _NewProdutos;

        public async Task<ObservableCollection<global::lorsaRa.Models.PesquisaMarca>> GetPesquisaPorMarca(object codigo)
        {

            var url = Conf.Url("https://api.loja.example/api/PesquisaFiltrosmarcas/?codigo=" + codigo);

            var content = await _client.GetStringAsync(url);
            var produtos = JsonConvert.DeserializeObject<List<global::lorsaRa.Models.PesquisaMarca>>(content);
            var produtos2 = JsonConvert.DeserializeObject<List<global::lorsaRa.Models.PesquisaBarraDeProdutos>>(content);
            _produtos = new ObservableCollection<global::lorsaRa.Models.PesquisaMarca>(produtos);
            _NewProdutos = new ObservableCollection<global::lorsaRa.Models.PesquisaBarraDeProdutos>(produtos2);

            return _produtos;

        }
    }
}
