/*
 * Posts a LogDestaques entry with client and product numbers as JSON to the LogDestaques endpoint.
 * Every exception is swallowed and the response is discarded, so a failed log never reaches the
 * caller.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using lorsaRa.Models;
using lorsaRa.Configuracoes;

namespace lorsaRa.Controls
{
    public class LogDestaquesControl
    {

        public static async Task AddLog(int cliente, int produto)
        {
            try
            {
                string url = Conf.Url("https://store-api.example/api/LogDestaques");

                LogDestaques log = new LogDestaques();
                log.Cliente = cliente;
                log.Produto = produto;              

                // A new client is created for each call and disposed after the post.
                using (HttpClient client = new HttpClient())
                {
                    StringContent content = new StringContent(JsonConvert.SerializeObject(log), Encoding.UTF8, "application/json");

                   await client.PostAsync(url, content);
                }
            }
            catch (Exception)
            {
            }

        }
    }
}
