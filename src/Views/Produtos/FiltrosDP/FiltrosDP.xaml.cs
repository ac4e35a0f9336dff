/*
 * Shows the department filters as a tappable list. The constructor first checks connectivity: with
 * none, it swaps the app's root page for the offline page and stops. Otherwise it colours the
 * navigation bar and starts loading the filters. Tapping a row records a log entry for the stored
 * user and department code, then opens that department's page.
 */
using System;
using lorsaRa.Views;
using lorsaRa.Models;
using Xamarin.Forms;
using lorsaRa.Views.Produtos.Departamentos;
using Xamarin.Essentials;
using lorsaRa.Controls;
using System.Net.Http;
using Newtonsoft.Json;

namespace lorsaRa.Views.Produtos.FiltrosDP
{
    public partial class FiltrosDP : ContentPage
    {
        /// <summary>
        /// Read once when the page is built; it is parsed as an integer on every tap.
        /// </summary>
        string cliente = Preferences.Get("usuario", string.Empty);
        public FiltrosDP()
        {
            InitializeComponent();

            if (VerificarInternet.Conexao() == 0)
            {
                App.Current.MainPage = new NavigationPage(new MainPageSemConexao());
                return;
            }
            try
            {
                Title = "Departamentos";
                ((NavigationPage)App.Current.MainPage).BarBackgroundColor = Color.FromHex("#8B0000");
                ((NavigationPage)App.Current.MainPage).BarTextColor = Color.White;
                ((NavigationPage)App.Current.MainPage).BackgroundColor = Color.FromHex("#2c2c2c");
                // inicio is not awaited here, so its own try/catch handles load errors that this
                // catch cannot see.
                inicio();
            
              }
            catch (Exception e){
                DisplayAlert("Erro", e.Message, "ok");
            }
        }
        private async void inicio()
        {
            try
            {
                PesquisaFiltrosDP pesquisa = new PesquisaFiltrosDP();
                await pesquisa.GetFiltrosDP();
                // Runs only after GetFiltrosDP finishes, so the list binds the collection it
                // filled.
                listaProduto.ItemsSource = pesquisa._produtos;
                base.OnAppearing();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Erro", ex.Message, "ok");
            }
        }
        private async void listaProduto_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            FiltrosDp dp = e.Item as FiltrosDp;

            // The log call is awaited first, so if it throws, the navigation below does not
            // happen.
            await LogDepartamentosControls.AddLog(int.Parse(cliente), int.Parse(dp.Codigo.ToString().Trim()));

            await Navigation.PushAsync(new Departamentos.DP(dp.Descricao.ToString().Trim(), int.Parse(dp.Codigo.ToString().Trim())));

        }

        private void listaProduto_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection stops the row staying highlighted; all tap handling lives in
            // ItemTapped.
            listaProduto.SelectedItem = null;
        }

        private async void btFecharModal_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
