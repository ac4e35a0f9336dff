/*
 * Product model whose string fields are set directly. Three computed properties add a promotion
 * badge image address, a product image address built from Codigo, and a description font size
 * chosen from the screen width stored in preferences. The getters work everything out again on
 * each read, and their setters leave the stored fields as they were.
 */
using Xamarin.Forms;

namespace lorsaRa.Models
{
    public class DP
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
                string _promocao = "";
                // Promocao must hold an integer string, since int.Parse throws on null or
                // non-numeric text; any value other than 1 selects the empty image.
                if (int.Parse(Promocao) == 1)
                {
                    _promocao = "https://www.catalog-host.example/clientes/loja-exemplo/Itens/promocao.jpg";
                }
                else
                {
                    _promocao = "https://www.catalog-host.example/clientes/loja-exemplo/Itens/vazio.jpg";
                }
                return _promocao;
            }
            set { Promocao = Promocao; }
        }
        public string ProdutoUrl
        {
            get
            {
                // The image address is the Codigo value followed by -P01.jpg under the products
                // folder; a null Codigo concatenates as empty and yields just the folder prefix.
                return "https://www.catalog-host.example/clientes/loja-exemplo/Produtos/"+Codigo+"-P01.jpg";
            }
            set
            {
            }
        }
        public double TamanhoFonteDescricao
        {
            get
            {
                double TamanhoFonte = 15;
                // Other platforms keep 15. On Android and iOS the stored width picks a band: width
                // 800 fails <480 and <=720 but passes <=850, giving 12.
                if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS)
                {
                    // The width preference defaults to an empty string, so int.Parse throws if no
                    // width was ever stored.
                    if (int.Parse(Xamarin.Essentials.Preferences.Get("largura", string.Empty)) < 480)
                    {
                        TamanhoFonte = 10.5;
                    }
                    else if (int.Parse(Xamarin.Essentials.Preferences.Get("largura", string.Empty)) <= 720)
                    {
                        TamanhoFonte = 11.5;
                    }
                    else if (int.Parse(Xamarin.Essentials.Preferences.Get("largura", string.Empty)) <= 850)
                    {
                        TamanhoFonte = 12;
                    }
                    else if (int.Parse(Xamarin.Essentials.Preferences.Get("largura", string.Empty)) <= 1080)
                    {
                        TamanhoFonte = 13;
                    }
                    else if (int.Parse(Xamarin.Essentials.Preferences.Get("largura", string.Empty)) <= 1170)
                    {
                        TamanhoFonte = 14;
                    }
                    else if (int.Parse(Xamarin.Essentials.Preferences.Get("largura", string.Empty)) > 1170)
                    {
                        TamanhoFonte = 15;
                    }
                }
                return TamanhoFonte;
            }
            set 
            {
                
            }
        }
    }
}
