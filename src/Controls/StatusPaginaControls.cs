/*
 * Pulls page status settings from one endpoint and writes them into Preferences as strings, so
 * other code can read them without another request. Nothing is returned: the results live only in
 * the six preference keys.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using lorsaRa.Models;
using Xamarin.Essentials;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class StatusPaginaControls
    {
        private const string Url = "https://api.loja.example/api/StatusPaginas";
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<StatusPaginas> _status;


        public async Task GetStatusPagina()
        {
            var content = await _client.GetStringAsync(Conf.Url(Url));

            var pagina = JsonConvert.DeserializeObject<List<StatusPaginas>>(content);

            // Every item writes the same six keys, so with several items the last one wins. An
            // empty list writes nothing and leaves earlier values in place.
            foreach (var op in pagina)
            {
                Preferences.Set("pagina1", op.Pagina1.ToString());
                Preferences.Set("pagina2", op.Pagina2.ToString());
                Preferences.Set("pagina3", op.Pagina3.ToString());


                Preferences.Set("descricaoPagina1", op.Descricao1.ToString());
                Preferences.Set("descricaoPagina2", op.Descricao2.ToString());
                Preferences.Set("descricaoPagina3", op.Descricao3.ToString());
            }


        }
    }
}
