/*
 * Records a department visit by posting a LogDepartamentos object with client and DP numbers as
 * JSON to the LogDepartamentos endpoint. Exceptions are caught and discarded and the response
 * status is ignored, so callers learn nothing of failures.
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
    public class LogDepartamentosControls
    {

        public static async Task AddLog(int cliente, int dp)
        {
            try
            {
                string url = Conf.Url("https://store-api.example/api/LogDepartamentos");

                LogDepartamentos log = new LogDepartamentos();
                log.Cliente = cliente;
                log.DP = dp;              

                using (HttpClient client = new HttpClient())
                {
                    StringContent content = new StringContent(JsonConvert.SerializeObject(log), Encoding.UTF8, "application/json");

                   // The post is awaited inside the try, so network errors are swallowed as well.
                   await client.PostAsync(url, content);
                }
            }
            catch (Exception)
            {
            }

        }

    }

}
