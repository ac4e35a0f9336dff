/*
 * Loads a list of featured products from a web endpoint, shows it in a list with an item count,
 * and lets the user search or open a product. The constructor first checks connectivity. With no
 * connection it replaces the app's root page; otherwise it styles the navigation bar and starts
 * loading without waiting for it. A search replaces the list's source with the results. A tap logs
 * the product against the stored user and then opens its detail page modally.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using lorsaRa.Models;
using lorsaRa.Controls;
using Xamarin.Essentials;
using lorsaRa.Configuracoes;

namespace lorsaRa.Views.Produtos.Prod
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetProduto : ContentPage
    {
        const string Url = "https://vitrine-api.example/api/VitrineProdutos";
        public ObservableCollection<ListaProdutosVitrines> _produtos;
        readonly HttpClient _client = new HttpClient();
        public object Listas;

        public DetProduto()
        {

            InitializeComponent();
            // When Conexao returns 0, styling and loading are skipped entirely.
            if (VerificarInternet.Conexao() == 0)
            {
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());

            }
            else
            {
                // The casts below expect MainPage to be a NavigationPage; any exception here is
                // shown as an alert.
                try
                {
                    Title = "Destaques";
                    // Estilo da Barra de navegação (opcional)
                    ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = Color.FromHex("#8B0000");
                    ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;
                    ((NavigationPage)Application.Current.MainPage).BackgroundColor = Color.FromHex("#2c2c2c");
                    // inicio is async void and not awaited, so the constructor returns before data
                    // arrives, and load errors are reported by inicio's own catch, not this one.
                    inicio();
                }
                catch (Exception ex)
                {
                    DisplayAlert("Erro", ex.Message, "ok");
                }
            }
               
        }

        async void inicio()
        {
            try
            {
                await GetProdutosVitrine();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Erro", ex.Message, "ok");
            }
        }



        /// <summary>
        /// Read once when the page is created; an empty value makes int.Parse in the tap handler
        /// throw.
        /// </summary>
        string cliente = Preferences.Get("usuario", string.Empty);

        //TAMANHO DA FONTE
        void TamanhoFonte()
        {
            if ((Device.RuntimePlatform == Device.Android) || (Device.RuntimePlatform == Device.iOS))
            {
                var largura = int.Parse(Preferences.Get("largura", string.Empty));



            }
        }

        /// <summary>
        /// Downloads the JSON, deserializes it into a list, binds a new ObservableCollection to the
        /// list view, then hides the loading indicators and stores the same collection in Listas.
        /// </summary>
        async Task<ObservableCollection<ListaProdutosVitrines>> GetProdutosVitrine()
        {
            var content = await _client.GetStringAsync(Conf.Url(Url));
            List<ListaProdutosVitrines> produtos = JsonConvert.DeserializeObject<List<ListaProdutosVitrines>>(content);
            this._produtos = new ObservableCollection<ListaProdutosVitrines>(produtos);
            listaProduto.ItemsSource = _produtos;
            this.OnAppearing();

            int quantidade = _produtos.Count;
            // Only counts above 1 get the plural: 3 gives "3 itens", while 1 and 0 both give
            // "item".
            if (quantidade > 1)
            {
                txtQuantidadeItens.Text = quantidade.ToString() + " itens";
            }
            else
            {
                txtQuantidadeItens.Text = quantidade.ToString() + " item";
            }

            imgCarregando.IsVisible = false;
            actCarregando.IsVisible = false;
            this.Listas = _produtos;


            return _produtos;
        }
        async void listaProduto_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            dynamic produto = e.Item;
            // The log is awaited before navigation, so if logging throws, the detail page is not
            // opened; Codigo is trimmed and parsed as an int for the log but passed as a string to
            // the page.
            await LogDestaquesControl.AddLog(int.Parse(cliente), int.Parse(produto.Codigo.ToString().Trim()));

            await this.Navigation.PushModalAsync(new lorsaRa.Views.Produtos.Detalhes.DetalheProduto(produto.Codigo.ToString().Trim()));
        }

        void listaProduto_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection raises ItemSelected again with a null item, which just clears
            // it once more.
            listaProduto.SelectedItem = null;
        }

        async void btPesquisa_Completed(object sender, EventArgs e)
        {
            // Null or whitespace-only text is ignored, though the search itself receives the
            // untrimmed text.
            if (!string.IsNullOrEmpty(btPesquisa.Text?.Trim()))
            {
                string cliente = Preferences.Get("usuario", string.Empty);
                var produtos = new Controls.PesquisaBarraDeProdutos();

                await produtos.GetPesquisaBarraDeProdutos(btPesquisa.Text, int.Parse(cliente));

                listaProduto.ItemsSource = produtos._produtos;

                this.OnAppearing();

                int quantidade = produtos._produtos.Count;
                if (quantidade > 1)
                {
                    txtQuantidadeItens.Text = quantidade.ToString() + " itens";
                }
                else
                {
                    txtQuantidadeItens.Text = quantidade.ToString() + " item";
                }


            }
        }
    }
}
