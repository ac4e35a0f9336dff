/*
 * Records a banner click by posting a LogBanners object holding client, banner and code as JSON to
 * the ClickLogBanners endpoint. Every exception is swallowed and the response is never read, so
 * the caller gets no signal of success or failure.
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
    public class LogBannersControl
    {

        public static async Task AddLog(int cliente, int banner, int codigo)
        {
            try
            {
                string url = Conf.Url("https://store-api.example/api/ClickLogBanners");

                LogBanners log = new LogBanners();
                log.Cliente = cliente;
                log.Banner = banner;
                log.Codigo = codigo;                

                // A new client is created for each call and disposed once the post completes.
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
