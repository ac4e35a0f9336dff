/*
 * Shows the product search results for a term, loaded through Controls.PesquisaBarraDeProdutos
 * with the stored user id. The constructor checks connectivity, styles the navigation bar and,
 * when local is 1, starts the first load. The search entry reruns the same query and replaces the
 * list. The latest term and results are kept in fields so the filter button can pass them to
 * Filtros. A shared "atualizarPagina" preference acts as a flag that OnAppearing reads to decide
 * whether to open FiltoProduto.
 */
using lorsaRa.Models;
using lorsaRa.Views.Produtos.Detalhes;
using lorsaRa.Views.Produtos.Filtro;
using System;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Produtos.ProdBtPesquisa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PesquisaProduto : ContentPage
    {
        string Detalhes;

        public int Local;
        /// <summary>
        /// Holds the last loaded result set; it starts empty, so the filter page gets an empty
        /// collection if opened before any load finishes.
        /// </summary>
        ObservableCollection<PesquisaBarraDeProdutos> ListaPesquisaFiltros = new ObservableCollection<PesquisaBarraDeProdutos>();
        public PesquisaProduto(String detalhes, int local)
        {
            Detalhes = detalhes;
            InitializeComponent();
            // A result of 0 replaces the app's main page, and none of the setup below runs.
            if (VerificarInternet.Conexao() == 0)
            {
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());

            }
            else
            {
                try
                {
                    Title = string.Format("Pesquisa / {0}", detalhes);

                    (Application.Current.MainPage as NavigationPage).BarBackgroundColor = Color.FromHex("#8B0000");
                    (Application.Current.MainPage as NavigationPage).BarTextColor = Color.White;
                    (Application.Current.MainPage as NavigationPage).BackgroundColor = Color.FromHex("#2c2c2c");
                    
                    // Only 1 triggers a load; 2 and any other value leave the list unloaded.
                    switch (local)
                    {
                        case 1:
                            // inicio is async void, so the flag below is set before the search
                            // completes.
                            inicio(detalhes);
                            Preferences.Set("atualizarPagina", "0");
                            break;

                        case 2:
                            break;

                        default:
                            break;
                    }
                    Detalhes = detalhes;                   
                }
                catch (Exception e)
                {
                    {
                        // Any setup failure ends here, including MainPage not being a
                        // NavigationPage.
                        DisplayAlert("Erro", e.Message, "ok");
                    }
                }
            }
        }
        private async void PaginaPesquisa(string descricao, int local)
        {
            // Always passes 1 as FiltoProduto's second argument, whatever local holds.
            await Navigation.PushAsync(new FiltoProduto(descricao, 1));
        }
        private async void inicio(string detalhes)
        {
            try
            {
                var usuario = Preferences.Get("usuario", string.Empty);
                Controls.PesquisaBarraDeProdutos pesquisa = new Controls.PesquisaBarraDeProdutos();
                // int.Parse throws if no "usuario" was stored; the catch below shows that as an
                // alert.
                await pesquisa.GetPesquisaBarraDeProdutos(detalhes, int.Parse(usuario));
                listaProduto.ItemsSource = pesquisa._produtos;
                ListaPesquisaFiltros = pesquisa._produtos;
                int count = pesquisa._produtos.Count;
                // Only counts above 1 get the plural, so no results reads "0 item".
                if (count > 1)
                {
                    txtQuantidadeItens.Text = count.ToString() + " itens";
                }
                else
                {
                    txtQuantidadeItens.Text = count.ToString() + " item";
                }

                imgCarregando.IsVisible = false;
          
                actCarregando.IsVisible = false;
                // Calls the ContentPage handler directly, not this page's override, so the flag
                // check is not rerun.
                base.OnAppearing();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Erro", ex.Message, "ok");
            }
        }

        private async void listaProduto_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as PesquisaBarraDeProdutos;
            await Navigation.PushModalAsync(new DetalheProduto(item.Codigo.ToString().Trim()));
        }

        private void listaProduto_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection removes the highlight and lets the same row be tapped again.
            listaProduto.SelectedItem = null;
        }

        private async void btPesquisa_Completed(object sender, EventArgs e)
        {
            // A blank or whitespace-only entry is ignored and the current list stays.
            if (!String.IsNullOrEmpty(btPesquisa.Text?.Trim()))
            {
                Detalhes = btPesquisa.Text.Trim();
                var usuario = Preferences.Get("usuario", string.Empty);
                Controls.PesquisaBarraDeProdutos pesquisa = new Controls.PesquisaBarraDeProdutos();
                await pesquisa.GetPesquisaBarraDeProdutos(btPesquisa.Text.Trim(), int.Parse(usuario));
                // Setting null first makes the ListView drop the old rows before it binds the new
                // collection.
                listaProduto.ItemsSource = null;
                listaProduto.ItemsSource = pesquisa._produtos;
                ListaPesquisaFiltros = pesquisa._produtos;
                int count = pesquisa._produtos.Count;
                if (count > 1)
                {
                    txtQuantidadeItens.Text = count.ToString() + " itens";
                }
                else
                {
                    txtQuantidadeItens.Text = count.ToString() + " item";
                }
                base.OnAppearing();
                Title = string.Format("Pesquisa / {0}", btPesquisa.Text.Trim());
            }
        }

        

        private async void ImageButton_Clicked(object sender, EventArgs e)
        {
            // Passes the current term and the latest results to the filter page, with 2.
            await Navigation.PushModalAsync(new Filtros(Detalhes, ListaPesquisaFiltros, 2));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            string result = Preferences.Get("atualizarPagina", string.Empty);

            // A missing flag counts as "0".
            result = (String.IsNullOrEmpty(result)) ? "0" : result;

            // For example, Local 0 with flag "1" sums to 1 and opens the filter page, while Local
            // 0 with "0" does nothing. A non-numeric flag makes int.Parse throw.
            if (Local + int.Parse(result) == 1)
            {
                // The flag is reset before navigating, so coming back to this page does not open
                // the filter page again.
                Preferences.Set("atualizarPagina", "0");

                PaginaPesquisa(Detalhes, Local);
            }
        }
    }
}
