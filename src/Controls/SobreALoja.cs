/*
 * Loads the store description from one fixed endpoint and parses it into Sobre items. It keeps a
 * new collection in _texto, which it also returns.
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
    public class SobreALoja
    {
        readonly HttpClient _client = new HttpClient();
        private readonly string Url = "https://api.loja.example/api/SobreALoja";

        public ObservableCollection<Sobre> _texto;

        public async Task<ObservableCollection<Sobre>> GetSobreLoja()
        {

            var content = await _client.GetStringAsync(Conf.Url(Url));

            var produtos = JsonConvert.DeserializeObject<List<Sobre>>(content);
            // Replaced per call. A JSON null body makes this constructor throw
            // ArgumentNullException.
            _texto = new ObservableCollection<Sobre>(produtos);

            return _texto;
        }
    }
}
