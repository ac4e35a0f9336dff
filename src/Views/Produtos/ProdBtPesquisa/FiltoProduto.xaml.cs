/*
 * A product search results page that loads products from a filter search or a typed search, shows
 * them in a list with an item count, and opens product details or a filter screen. The constructor
 * sends the app to a no-connection page when offline; otherwise it styles the navigation bar and,
 * when local is 1, starts loading filtered results. OnAppearing reads the shared "atualizarPagina"
 * preference with Local to decide whether to push a fresh copy of this page. The search term and
 * the last loaded list are kept so the filter screen can be opened with them.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lorsaRa.Controls;
using lorsaRa.Models;

namespace lorsaRa.Views.Produtos.ProdBtPesquisa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FiltoProduto : ContentPage
    {
        /// <summary>
        /// Current search term, used in the title and passed to the filter screen and to a reloaded
        /// page.
        /// </summary>
        string Detalhes;
        public int Local;

        /// <summary>
        /// Last loaded result collection, handed to the filter screen.
        /// </summary>
        ObservableCollection<lorsaRa.Models.PesquisaBarraDeProdutos> ListaPesquisaFiltros;

        public FiltoProduto(string detalhes, int local)
        {
            InitializeComponent();
            if(VerificarInternet.Conexao() == 0)
            {
                // Replaces the whole navigation stack, so the styling below is skipped and the
                // page is never shown.
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());
                return;
            }
            try
            {               
                this.Title = string.Format("Pesquisa / {0}", detalhes);
                ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = Color.FromHex("#8B0000");
                ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;
                var navigationPage = (NavigationPage)Application.Current.MainPage;
                navigationPage.BackgroundColor = Color.FromHex("#2c2c2c");
                

                // Only 1 triggers a load; 2 builds the page without fetching results.
                switch (local)
                {
                    case 1: //localização pesquisa
                        Preferences.Set("atualizarPagina", "0");
                        inicio(detalhes);
                        break;
                    case 2:
                        break;
                }
                this.Detalhes = detalhes;
            }
            catch (Exception ex)
            {
                DisplayAlert("Erro", ex.Message, "ok");
            }

        }


        async void PaginaPesquisa(string descricao, int local)
        {
            await Navigation.PushAsync(new FiltoProduto(descricao, 1));
        }
        /// <summary>
        /// Runs fire-and-forget from the constructor, so the page can appear before results arrive;
        /// the loading indicators stay visible until the list is filled.
        /// </summary>
        async void inicio(string detalhes)
        {
            try
            {
                Preferences.Set("atualizarPagina", "0");
                Controls.PesquisaDeFiltros pesquisa = new Controls.PesquisaDeFiltros();
                await pesquisa.Filtrar();
                listaProduto.ItemsSource = pesquisa._produtos;
                ListaPesquisaFiltros = pesquisa._produtos;
                int quantidade = pesquisa._produtos.Count;
                // A count of 0 or 1 gets the singular label, e.g. 0 gives "0 item" and 3 gives "3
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
                // Calls the base page's handler directly, so this page's refresh check in
                // OnAppearing does not run again.
                base.OnAppearing();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Erro", ex.Message, "ok");
            }
        }

        async void listaProduto_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as lorsaRa.Models.PesquisaBarraDeProdutos;
            await Navigation.PushModalAsync(new lorsaRa.Views.Produtos.Detalhes.DetalheProduto(item.Codigo.ToString().Trim()));
        }

        void listaProduto_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection removes the row highlight; taps are still reported through
            // ItemTapped.
            listaProduto.SelectedItem = null;
        }

        async void btPesquisa_Completed(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(btPesquisa.Text?.Trim()))
            {
                
                Detalhes = btPesquisa.Text.Trim();
                // The stored user value is parsed as an integer for the search call.
                string logado = Preferences.Get("usuario", string.Empty);
                lorsaRa.Controls.PesquisaBarraDeProdutos pesquisa = new lorsaRa.Controls.PesquisaBarraDeProdutos();
                await pesquisa.GetPesquisaBarraDeProdutos(btPesquisa.Text.Trim(), int.Parse(logado));
                // Setting ItemsSource to null first forces the list to rebind.
                listaProduto.ItemsSource = null;
                listaProduto.ItemsSource = pesquisa._produtos;
                ListaPesquisaFiltros = pesquisa._produtos;
                int quantidade = pesquisa._produtos.Count;
                if (quantidade > 1)
                {
                    txtQuantidadeItens.Text = quantidade.ToString() + " itens";
                }
                else
                {
                    txtQuantidadeItens.Text = quantidade.ToString() + " item";
                }

                base.OnAppearing();
                Title = string.Format("Pesquisa / {0}", btPesquisa.Text.Trim());
                Detalhes = btPesquisa.Text.Trim();
            }
        }

        async void ImageButton_Clicked(object sender, EventArgs e)
        {
                  
            await Navigation.PushModalAsync(new lorsaRa.Views.Produtos.Filtro.Filtros(Detalhes, ListaPesquisaFiltros,2));
        }

        protected override void OnAppearing()
        {

            base.OnAppearing();

            string Atualizapagina = Preferences.Get("atualizarPagina", string.Empty);

            if (String.IsNullOrEmpty(Atualizapagina))
            {
                Atualizapagina = "0";
            }

            // Reloads only when the sum is exactly 1, e.g. Local 0 with a stored "1"; the
            // preference is reset to "0" first so the new page does not repeat the reload.
            int atuPagina = Local + int.Parse(Atualizapagina);

            if (atuPagina == 1)
            {
                Preferences.Set("atualizarPagina", "0");
                PaginaPesquisa(Detalhes, Local);
            }
        }
    }
}
