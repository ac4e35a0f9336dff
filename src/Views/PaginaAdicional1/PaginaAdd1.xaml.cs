/*
 * Shows a list of featured products fetched from a web endpoint, and lets the user search or open
 * a product. The constructor checks connectivity, styles the navigation bar and starts the load
 * through inicio, which awaits GetProdutosVitrine and reports its errors. GetProdutosVitrine binds
 * the results to listaProduto, updates the item count and hides the loading indicators. Tapping a
 * product logs the tap with the stored user id, then opens its detail page, and completing the
 * search box swaps in search results.
 */
using lorsaRa.Controls;
using lorsaRa.Views.Produtos.Detalhes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using lorsaRa.Models;
using lorsaRa.Configuracoes;

namespace lorsaRa.Views.PaginaAdicional1
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaginaAdd1 : ContentPage
    {
        private const string Url = "https://api.loja.example/api/Paginas1";
        readonly HttpClient _client = new HttpClient();
        public ObservableCollection<ListaProdutosVitrines> _produtos;
        public object Listas;
        /// <summary>
        /// Read once when the page is built, so a later change to the stored "usuario" is not seen
        /// by the tap handler.
        /// </summary>
        string cliente = Preferences.Get("usuario", string.Empty);

        public PaginaAdd1()
        {
            InitializeComponent();

            // When the check returns 0, the app root becomes the offline page and no products are
            // requested.
            if (VerificarInternet.Conexao() == 0)
            {
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());
            }

            else
            {
                try
                {
                    // These casts throw if the current MainPage is not a NavigationPage, and the
                    // catch below shows that message.
                    Title = "Destaques";
                    ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = Color.FromHex("#8B0000");
                    ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;
                    ((NavigationPage)Application.Current.MainPage).BackgroundColor = Color.FromHex("#2c2c2c");
                    // inicio is async void and not awaited, so a failed request or bad JSON is not
                    // caught by this try block; inicio shows the alert for it.
                    inicio();
                }
                catch (Exception ex)
                {
                    DisplayAlert("Erro", ex.Message, "ok");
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




        private async System.Threading.Tasks.Task<ObservableCollection<ListaProdutosVitrines>> GetProdutosVitrine()
        {

            var json = await _client.GetStringAsync(Conf.Url(Url));

            // The list is wrapped in an ObservableCollection and also kept in Listas, so other
            // code can reach the same instance that is bound to the view.
            var produtos = JsonConvert.DeserializeObject<List<ListaProdutosVitrines>>(json);
            _produtos = new ObservableCollection<ListaProdutosVitrines>(produtos);
            listaProduto.ItemsSource = _produtos;

            OnAppearing();
            var quantidade = _produtos.Count;
            // Only counts above 1 get the plural, so 3 gives "3 itens" while 1 and 0 give "1 item"
            // and "0 item".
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
            // Dynamic, so Codigo is looked up at run time on whatever type the list holds.
            dynamic produto = e.Item;

            // Both ids must parse as integers, so the stored user and the trimmed product code
            // need to be numeric.
            await LogDestaquesControl.AddLog(int.Parse(cliente), int.Parse(produto.Codigo.ToString().Trim()));

            await Navigation.PushModalAsync(new DetalheProduto(produto.Codigo.ToString().Trim()));

        }

        private void listaProduto_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection removes the row highlight; taps are still handled by
            // ItemTapped.
            listaProduto.SelectedItem = null;
        }

        private async void btPesquisa_Completed(object sender, EventArgs e)
        {
            // A box that is empty or holds only whitespace leaves the current list as it is.
            if (!String.IsNullOrEmpty(btPesquisa.Text?.Trim()))
            {
                // This local copy is re-read at search time and hides the field of the same name.
                string cliente = Preferences.Get("usuario", string.Empty);
                Controls.PesquisaBarraDeProdutos pesquisa = new Controls.PesquisaBarraDeProdutos();


                await pesquisa.GetPesquisaBarraDeProdutos(btPesquisa.Text, Convert.ToInt32(cliente));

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
