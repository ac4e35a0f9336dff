/*
 * Posts a LogFornecedor entry pairing client and Fornecedor numbers as JSON to the LogFornecedores
 * endpoint. All exceptions are caught and dropped and the response is not inspected, so callers
 * cannot tell whether the log was stored.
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
    public class LogFornecedorControls
    {

        public static async Task AddLog(int cliente, int fornecedor)
        {
            try
            {
                string url = Conf.Url("https://store-api.example/api/LogFornecedores");

                LogFornecedor log = new LogFornecedor();
                log.Cliente = cliente;
                log.Fornecedor = fornecedor;              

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
