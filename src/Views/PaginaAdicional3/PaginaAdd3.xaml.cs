/*
 * Loads a product list from a web endpoint into the page's list view, shows its item count, and
 * lets the user search or open a product's detail page. The constructor checks connectivity first
 * and either replaces the app's main page with an offline page or styles the navigation bar and
 * starts loading. Loading runs through inicio, which awaits GetProdutosVitrine and turns any
 * exception into an alert. Tapping an item logs the tap with the stored user id and product code,
 * then opens the detail page modally.
 */
using Newtonsoft.Json;
using lorsaRa.Controls;
using lorsaRa.Models;
using lorsaRa.Views.Produtos.Detalhes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lorsaRa.Configuracoes;

namespace lorsaRa.Views.PaginaAdicional3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaginaAdd3 : ContentPage
    {
        private readonly HttpClient _client = new HttpClient();
        private const string Url = "https://api.vitrine-loja.example/api/Paginas3";
        public ObservableCollection<ListaProdutosVitrines> _produtos;
        /// <summary>
        /// Read once when the page is created; the tap handler parses it with int.Parse, so it must
        /// hold an integer.
        /// </summary>
        string cliente = Preferences.Get("usuario", string.Empty);
        public object Listas;
        public PaginaAdd3()
        {
            InitializeComponent();
            if (VerificarInternet.Conexao() == 0)
            {
                // Replaces the whole navigation stack instead of pushing, so no styling or loading
                // happens for this page.
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());

            }
            else
            {
                try
                {
                    // The casts below assume the current main page is a NavigationPage; otherwise
                    // a cast throws and the catch shows its message.
                    Title = "Destaques";
                    ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = Color.FromHex("#8B0000");
                    ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;
                    ((NavigationPage)Application.Current.MainPage).BackgroundColor = Color.FromHex("#2c2c2c");

                    // inicio is async void, so the constructor returns before the data arrives;
                    // the loading image and indicator stay visible until GetProdutosVitrine hides
                    // them.
                    inicio();
                }
                catch (Exception erro)
                {
                    DisplayAlert("Erro", erro.Message, "ok");
                }
            }
        }
        private async void inicio()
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

        private async Task<ObservableCollection<ListaProdutosVitrines>> GetProdutosVitrine()
        {
            var content = await _client.GetStringAsync(Conf.Url(Url));

            var produtos = JsonConvert.DeserializeObject<List<ListaProdutosVitrines>>(content);
            _produtos = new ObservableCollection<ListaProdutosVitrines>(produtos);
            listaProduto.ItemsSource = _produtos;

            OnAppearing();
            var quantidade = _produtos.Count;
            // Only counts above 1 get the plural: 0 gives "0 item", 1 gives "1 item", 3 gives "3
            // itens".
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
            Listas = _produtos;
            return _produtos;
        }

        private async void listaProduto_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            dynamic produto = e.Item;
            // The log call is awaited before navigating, so if it throws, the detail page is not
            // opened.
            await LogDestaquesControl.AddLog(int.Parse(cliente), int.Parse(produto.Codigo.ToString().Trim()));
            await Navigation.PushModalAsync(new DetalheProduto(produto.Codigo.ToString().Trim()));
        }

        private void listaProduto_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection right away keeps the tapped row from staying highlighted.
            listaProduto.SelectedItem = null;
        }
        private async void btPesquisa_Completed(object sender, EventArgs e)
        {
            // Blank or whitespace-only text does nothing, leaving the current list shown.
            if (!string.IsNullOrWhiteSpace(btPesquisa.Text))
            {

                // Re-reads the user id instead of using the field, so a value stored after the
                // page was created is used.
                string cliente = Preferences.Get("usuario", string.Empty);
                var pesquisa = new Controls.PesquisaBarraDeProdutos();
                await pesquisa.GetPesquisaBarraDeProdutos(btPesquisa.Text, int.Parse(cliente));
                // Unlike the initial load, this leaves _produtos and Listas holding the first
                // loaded list.
                listaProduto.ItemsSource = pesquisa._produtos;
                OnAppearing();
                var quantidade = pesquisa._produtos.Count;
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
