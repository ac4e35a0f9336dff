/*
 * Shows a list of featured products fetched as JSON, and lets the user search, tap a product to
 * log the tap and open its details, or see a count of the listed items. The constructor checks
 * connectivity first and either swaps the app to an offline page or styles the navigation bar and
 * starts the load through inicio. The loaded list is stored in _produtos and Listas, while a
 * search only rebinds the on-screen list and leaves both fields holding the featured list.
 */
using lorsaRa.Controls;
using lorsaRa.Models;
using lorsaRa.Views.Produtos.Detalhes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lorsaRa.Configuracoes;

namespace lorsaRa.Views.PaginaAdicional2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaginaAdd2 : ContentPage
    {
        public ObservableCollection<ListaProdutosVitrines> _produtos;
        private readonly HttpClient _client = new HttpClient();
        /// <summary>
        /// Passed through Conf.Url before each request rather than used as is.
        /// </summary>
        private const string Url = "https://api.loja.example/api/Paginas2";

        public object Listas;

        //Capturando o numero do cliente
        string cliente = Preferences.Get("usuario", string.Empty);

        public PaginaAdd2()
        {
            InitializeComponent();

            if (VerificarInternet.Conexao() == 0)
            {
                // With no connection the whole main page is replaced, so this page is built but
                // never shown.
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());
            }
            else
            {
                try
                {
                    // The casts require the app's main page to be a NavigationPage; otherwise the
                    // cast throws and the catch below shows the message as an alert.
                    this.Title = "Destaques";
                    ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = Color.FromHex("#8B0000");
                    ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;
                    ((NavigationPage)Application.Current.MainPage).BackgroundColor = Color.FromHex("#2c2c2c");
                    inicio();
                }
                catch (Exception e)
                {
                    DisplayAlert("Erro", e.Message, "ok");
                }
            }
        }

        //fazendo a requisição de inicio
        private async void inicio()
        {
            try
            {
                //requisicao de produtos
                await GetProdutosVitrine();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Erro", ex.Message, "ok");
            }
        }





        /// <summary>
        /// Loads the featured list from Url, binds it, sets the item count, then hides the loading
        /// image and spinner. A failed request or bad JSON throws to inicio, which shows it as an
        /// alert; the spinner stays visible and the constructor's catch never sees it.
        /// </summary>
        async Task<ObservableCollection<ListaProdutosVitrines>> GetProdutosVitrine()
        {
            var content = await _client.GetStringAsync(Conf.Url(Url));
            var produtos = JsonConvert.DeserializeObject<List<ListaProdutosVitrines>>(content);
            _produtos = new ObservableCollection<ListaProdutosVitrines>(produtos);
            //Aqui está colocando os dados da requisição dentro da lista de produtos
            listaProduto.ItemsSource = _produtos;
            base.OnAppearing();

            //Quantidade de itens
            int quantidade = _produtos.Count;

            if (quantidade > 1)
            {
                // Only counts above one get the plural, so 3 gives "3 itens" while 1 and 0 give "1
                // item" and "0 item".
                txtQuantidadeItens.Text = quantidade.ToString() + " itens";
            }
            else
            {
                txtQuantidadeItens.Text = quantidade.ToString() + " item";
            }

            //ocultando a imagem carregando
            imgCarregando.IsVisible = false;
            actCarregando.IsVisible = false;


            Listas = _produtos;
            return _produtos;
        }

        private async void listaProduto_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Read as dynamic, so Codigo is resolved at run time from whatever item type the
            // current list holds.
            dynamic produto = e.Item;


            // The page-level cliente was read from Preferences when the page was created and must
            // parse as an integer, as must the trimmed product code.
            await LogDestaquesControl.AddLog(int.Parse(cliente), int.Parse(produto.Codigo.ToString().Trim()));


            // The detail page opens only after the log call finishes.
            await Navigation.PushModalAsync(new DetalheProduto(produto.Codigo.ToString().Trim()));

        }

        private void listaProduto_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection keeps tapped rows from staying highlighted; the event it
            // raises again only sets null once more.
            this.listaProduto.SelectedItem = null;
        }

        private async void btPesquisa_Completed(object sender, EventArgs e)
        {

            // A blank or whitespace-only search does nothing, leaving the current list and count
            // in place.
            if (!String.IsNullOrWhiteSpace(btPesquisa.Text))
            {
                // Reads the user again at search time instead of using the value captured when the
                // page was created.
                string cliente = Preferences.Get("usuario", string.Empty);

                Controls.PesquisaBarraDeProdutos pesquisa = new Controls.PesquisaBarraDeProdutos();
                await pesquisa.GetPesquisaBarraDeProdutos(btPesquisa.Text, int.Parse(cliente));

                // Search results replace what is shown, and the count below is recomputed from
                // them with the same singular and plural rule.
                listaProduto.ItemsSource = pesquisa._produtos;
                base.OnAppearing();

                //Quantidade de itens
                int quantidade = pesquisa._produtos.Count;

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
