/*
 * Shows the products of one brand: the constructor checks connectivity, swaps the app root for an
 * offline page when there is none, and otherwise styles the navigation bar and starts an
 * asynchronous load by brand code. Loaded results fill the list and the collection handed to the
 * filter page. The search bar replaces the list with results for the stored user. Each time the
 * page appears, the "atualizarPagina" preference plus Local decides whether to push the
 * product-filter page.
 */
using lorsaRa.Controls;
using lorsaRa.Models;
using lorsaRa.Views.Produtos.Detalhes;
using lorsaRa.Views.Produtos.Filtro;
using lorsaRa.Views.Produtos.ProdBtPesquisa;
using System;

using System.Collections.ObjectModel;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;






namespace lorsaRa.Views.Produtos.Marcas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Marca : ContentPage
    {
        /// <summary>
        /// Added to the parsed "atualizarPagina" value in OnAppearing; only a sum of exactly 1
        /// opens the filter page, e.g. Local 0 with stored "1", or Local 1 with stored "0".
        /// </summary>
        public int Local;
        /// <summary>
        /// Holds the last trimmed search text and stays null until a search runs; it is what
        /// Filtros and FiltoProduto receive.
        /// </summary>
        string Detalhes;
        ObservableCollection<lorsaRa.Models.PesquisaMarca> ListaPesquisaFiltros;
        ObservableCollection<lorsaRa.Models.PesquisaBarraDeProdutos> ListaProdutosPesquisaFiltrosNovo;

        int quantidade;


        public Marca(string marca, int codigo)
        {
            InitializeComponent();

            // Reset so a value left from an earlier page does not, on its own, make OnAppearing
            // push the filter page.
            Preferences.Set("atualizarPagina", "0");

            int conexao = VerificarInternet.Conexao();

            if (conexao == 0)
            {

                // Without a connection the whole root is replaced and this page's loading never
                // starts.
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());
            }
            else
            {

                try
                {

                    Title = string.Format("Produtos / {0}", marca);
                    ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = Color.FromHex("#8B0000");
                    ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;
                    ((NavigationPage)Application.Current.MainPage).BackgroundColor = Color.FromHex("#2c2c2c");

                    // Inicio is async void, so the constructor does not wait for it, and its
                    // errors are handled inside it rather than by this catch.
                    Inicio(codigo);

                }
                catch (Exception ex)
                {
                    DisplayAlert("Erro", ex.Message, "ok");
                }
            }


        }

        private async void Inicio(int codigo)
        {
            try
            {

                lorsaRa.Controls.PesquisaMarca pesquisa = new lorsaRa.Controls.PesquisaMarca();

                await pesquisa.GetPesquisaPorMarca(codigo);

                listaProduto.ItemsSource = pesquisa._produtos;

                ListaPesquisaFiltros = pesquisa._produtos;
                ListaProdutosPesquisaFiltrosNovo = pesquisa._NewProdutos;


                // Drives the label: 0 and 1 give "item", 2 or more give "itens".
                quantidade = pesquisa._produtos.Count;

                if (quantidade > 1)
                {
                    txtQuantidadeItens.Text = quantidade.ToString() + " itens";
                }
                else
                {
                    txtQuantidadeItens.Text = quantidade.ToString() + " item";
                }

                // On an empty result the user is warned and sent back to the root.
                if (quantidade == 0)
                {
                    await DisplayAlert("Aviso", "Nenhum produto da marca encontrada!", "ok");
                    VoltarPagina();

                }
                imgCarregando.IsVisible = false;
                actCarregando.IsVisible = false;

                // Calls the base OnAppearing directly, so the preference check in this class's
                // override is not run here.
                base.OnAppearing();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Erro", ex.Message, "ok");
            }
        }




        private async void listaProduto_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            lorsaRa.Models.PesquisaMarca item = e.Item as lorsaRa.Models.PesquisaMarca;

            // The code is converted to text and trimmed before the detail page opens modally.
            await Navigation.PushModalAsync(new DetalheProduto(item.Codigo.ToString().Trim()));

        }
        private void listaProduto_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection lets the same row be tapped again.
            listaProduto.SelectedItem = null;
        }



        private async void btPesquisa_Completed(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(btPesquisa.Text?.Trim()))
            {
                Detalhes = btPesquisa.Text.Trim();
                string usuario = Preferences.Get("usuario", string.Empty);
                // An empty or non-numeric stored user makes int.Parse throw, and this handler has
                // no catch.
                int id_usuario = int.Parse(usuario);

                lorsaRa.Controls.PesquisaBarraDeProdutos pesquisa = new lorsaRa.Controls.PesquisaBarraDeProdutos();
                // The untrimmed text is sent, while Detalhes keeps the trimmed form.
                await pesquisa.GetPesquisaBarraDeProdutosMarcas(btPesquisa.Text, id_usuario);

                listaProduto.ItemsSource = pesquisa._produtosMarcas;
                // The list shows the brand results, but the filter page later gets the other
                // collection from this search.
                ListaProdutosPesquisaFiltrosNovo = pesquisa._produtos;

                // This local hides the field, so the field keeps the count from Inicio.
                int quantidade = pesquisa._produtosMarcas.Count;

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


        private async void ImageButton_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new Filtros(this.Detalhes, ListaProdutosPesquisaFiltrosNovo, 1));
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            string atualizar = Preferences.Get("atualizarPagina", string.Empty);

            // A missing preference counts as "0".
            if (string.IsNullOrEmpty(atualizar))
            {
                atualizar = "0";
            }

            int valor = int.Parse(atualizar);




            if (Local + valor == 1)
            {

                // Cleared before navigating so the next appearance does not open the page again.
                Preferences.Set("atualizarPagina", "0");

                PaginaPesquisa(Detalhes, Local);
            }
        }

        private async void PaginaPesquisa(string descricao, int local)
        {


            await Navigation.PushAsync(new FiltoProduto(descricao, 1));

        }




        public class ListaProdutosPesquisaFiltros
        {


            public ObservableCollection<lorsaRa.Models.PesquisaBarraDeProdutos> pesquisaBarraDeProdutos { get; set; }

        }


        /// <summary>
        /// Pops every page above the navigation root.
        /// </summary>
        private async void VoltarPagina()
        {
            await Navigation.PopToRootAsync();
        }


    }

}
