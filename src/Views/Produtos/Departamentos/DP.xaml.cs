/*
 * Shows the products of one department, lets the user search and filter them, and opens a
 * product's details when it is tapped. The constructor checks connectivity and styles the
 * navigation bar, then starts Inicio, which loads the department's products and fills the list and
 * the item-count label. A search through the search bar replaces the list and the collection
 * passed to the Filtros modal. OnAppearing reads the "atualizarPagina" preference to decide
 * whether to open the FiltoProduto page with the last search text.
 */
using lorsaRa.Controls;
using lorsaRa.Models;
using lorsaRa.Views.Produtos.Detalhes;
using lorsaRa.Views.Produtos.Filtro;
using System;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Produtos.Departamentos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DP : ContentPage
    {
        public class ListaProdutosPesquisaFiltros
        {
            public ObservableCollection<Models.PesquisaBarraDeProdutos> pesquisaBarraDeProdutos { get; set; }
        }

        ObservableCollection<Models.DP> ListaPesquisaFiltros;

        /// <summary>
        /// Passed to the Filtros modal; Inicio fills it from the department load and each
        /// search-bar search replaces it.
        /// </summary>
        ObservableCollection<Models.PesquisaBarraDeProdutos> ListaProdutosPesquisaFiltrosNovo;

        /// <summary>
        /// Holds the last trimmed search text. It stays "" until a search runs, and both Filtros
        /// and FiltoProduto receive it.
        /// </summary>
        string Detalhes = "";
        int quantidade;
        /// <summary>
        /// Added to the "atualizarPagina" value in OnAppearing. At its default of 0, the redirect
        /// fires only when the preference reads "1".
        /// </summary>
        public int Local;
        public DP(string dp, int codigo)
        {
            
            InitializeComponent();
            // Resetting the flag stops a leftover value from triggering the OnAppearing redirect
            // the first time this page appears.
            Preferences.Set("atualizarPagina", "0");          
            if (VerificarInternet.Conexao() == 0)
            {
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());
            }
            else
            {
                try
                {
                  
                    // The casts below require the main page to be a NavigationPage; any exception
                    // here is shown as an alert.
                    Title = string.Format("Produtos / {0}", dp);
                                    
                    ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = Color.FromHex("#8B0000");
                    ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;
                    ((NavigationPage)Application.Current.MainPage).BackgroundColor = Color.FromHex("#2c2c2c");                  
                    // Inicio is async void, so the constructor returns before the products arrive;
                    // the loading indicators stay visible until Inicio finishes.
                    Inicio(codigo);
                }
                catch (Exception ex)
                {
                    DisplayAlert("Erro", ex.Message, "ok");
                }
            }                    
        }

        private async void VoltarPagina()
        {
            await Navigation.PopToRootAsync();
        }

        private async void Inicio(int codigo)
        {
            try
            {
                var pesquisa = new PesquisaPorDp();
                await pesquisa.GetPesquisaPorDP(codigo);
                listaProduto.ItemsSource = pesquisa._produtos;
                ListaPesquisaFiltros = pesquisa._produtos;
                ListaProdutosPesquisaFiltrosNovo = pesquisa._NewProdutos;
                quantidade = pesquisa._produtos.Count;
                // Label example: 0 gives "0 item", 1 gives "1 item", 5 gives "5 itens".
                if (quantidade > 1)
                {
                    txtQuantidadeItens.Text = quantidade.ToString() + " itens";
                }
                else
                {
                    txtQuantidadeItens.Text = quantidade.ToString() + " item";
                }
                // An empty department shows the alert and then pops back to the root page.
                if (quantidade == 0)
                {
                    await DisplayAlert("Aviso", "Nenhum produto no departamento encontrado!", "ok");
                    VoltarPagina();                
                }
                imgCarregando.IsVisible = false;
                actCarregando.IsVisible = false;
                base.OnAppearing();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Erro", ex.Message, "ok");
            }
        }

        async void listaProduto_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as Models.DP;
            // The product code, converted to text and trimmed, is what DetalheProduto receives.
            await Navigation.PushModalAsync(new DetalheProduto(item.Codigo.ToString().Trim()));

        }

        private void listaProduto_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clear selection
            listaProduto.SelectedItem = null;
        }

        private async void btPesquisa_Completed(object sender, EventArgs e)
        {
            // A null or blank text does nothing; the XAML starts it as "".
            if (!string.IsNullOrEmpty(btPesquisa.Text?.Trim()))
            {
                Detalhes = btPesquisa.Text.Trim();

                string usuario = Preferences.Get("usuario", string.Empty);
                var pesquisa = new Controls.PesquisaBarraDeProdutos();
                // The user id is the "usuario" preference parsed as an int. The search gets the
                // untrimmed text, while Detalhes keeps the trimmed one.
                await pesquisa.GetPesquisaBarraDeProdutosDp(btPesquisa.Text, int.Parse(usuario));
                listaProduto.ItemsSource = pesquisa._produtosDp;
                // After a search, the filter modal works on the search results instead of the
                // department list.
                ListaProdutosPesquisaFiltrosNovo = pesquisa._produtos;
                int quantidade = pesquisa._produtosDp.Count;

                if (quantidade > 1)
                {
                    txtQuantidadeItens.Text = quantidade.ToString() + " itens";
                }
                else
                {
                    txtQuantidadeItens.Text = quantidade.ToString() + " item";
                }               

                base.OnAppearing();
            }

        }

        async void PaginaPesquisa(string descricao, int local)
        {
            // The local argument is not used; FiltoProduto is always opened with 1.
            await Navigation.PushAsync(new Views.Produtos.ProdBtPesquisa.FiltoProduto(descricao, 1));
        }

        private async void ImageButton_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new Filtros(Detalhes, ListaProdutosPesquisaFiltrosNovo, 1));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            string valor = Preferences.Get("atualizarPagina", string.Empty);
            if (string.IsNullOrEmpty(valor))
            {
                valor = "0";
            }
            // Example: with Local 0 and the preference at "1", the sum is 1, so the flag is
            // cleared first and the search page opens only once.
            if (Local + int.Parse(valor) == 1)
            {
                Preferences.Set("atualizarPagina", "0");
                PaginaPesquisa(Detalhes, Local);
            }
        }
    }
}
