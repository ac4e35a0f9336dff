/*
 * Fetches a user's data by code, sending a bearer token taken from the "Token" preference that
 * Token.ObterToken writes. It returns the data as a new collection also kept in _produtos. A fresh
 * HttpClient is made and disposed per call, so the header never carries over.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using lorsaRa.Models;
using Xamarin.Essentials;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class SelectUsuario
    {

        public ObservableCollection<SelectUser> _produtos;

        public async Task<ObservableCollection<SelectUser>> GetDados(string codigo)
        {
            // An absent preference yields the empty string, not null.
            string token = Preferences.Get("Token", string.Empty);

            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                var url = Conf.Url("https://api.loja.example/api/selectusuario/?codigo=" + codigo);

                var content = await client.GetStringAsync(url);
                var produtos = JsonConvert.DeserializeObject<List<SelectUser>>(content);
                _produtos = new ObservableCollection<SelectUser>(produtos);

                return _produtos;
            }

        }
    }
}
