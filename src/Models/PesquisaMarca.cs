/*
 * Brand search result item whose raw fields are strings, with computed properties for a promotion
 * image URL chosen by Promocao, a product image URL from Codigo, and a font size derived from the
 * largura preference.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace lorsaRa.Models
{
    public class PesquisaMarca
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string Fornecedor { get; set; }
        public string Valor { get; set; }
        public string Tamanho { get; set; }
        public string Linha { get; set; }
        public string Cor { get; set; }
        public string Promocao { get; set; }
        public string PromocaoUrl
        {
            get
            {
                string urlPromocao = "";
                // Promocao is parsed as an integer: 1 picks the promocao image and every other
                // number picks vazio, while a null or non-numeric value throws from int.Parse.
                if (int.Parse(Promocao) == 1)
                {
                    urlPromocao = "https://images.store.example/clientes/loja/Itens/promocao.jpg";
                }
                else
                {
                    urlPromocao = "https://images.store.example/clientes/loja/Itens/vazio.jpg";
                }
                return urlPromocao;
            }
            set
            {
                Promocao = Promocao;
            }
        }

        /// <summary>
        /// Formed from Codigo, so Codigo 9 gives a path ending in Produtos/9-P01.jpg.
        /// </summary>
        public string ProdutoUrl
        {
            get
            {
                return "https://images.store.example/clientes/loja/Produtos/" + Codigo + "-P01.jpg";
            }
            set
            {

            }
        }

        /// <summary>
        /// Defaults to 15, which other platforms return without reading anything. On Android and
        /// iOS, largura must parse as an integer and is checked against ascending limits. For
        /// largura 400 the first test, under 480, already matches, so the result is 10.5; values
        /// above 1170 keep 15.
        /// </summary>
        public double TamanhoFonteDescricao
        {
            get
            {
                double descricao = 15;
                if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS)
                {
                    if (int.Parse(Preferences.Get("largura", string.Empty)) < 480)
                    {
                        descricao = 10.5;
                    }
                    else if (int.Parse(Preferences.Get("largura", string.Empty)) <= 720)
                    {
                        descricao = 11.5;
                    }
                    else if (int.Parse(Preferences.Get("largura", string.Empty)) <= 850)
                    {
                        descricao = 12;
                    }
                    else if (int.Parse(Preferences.Get("largura", string.Empty)) <= 1080)
                    {
                        descricao = 13;
                    }
                    else if (int.Parse(Preferences.Get("largura", string.Empty)) <= 1170)
                    {
                        descricao = 14;
                    }
                    else if (int.Parse(Preferences.Get("largura", string.Empty)) > 1170)
                    {
                        descricao = 15;
                    }
                }

                return descricao;
            }
            set
            {

            }
        }
    }
}
