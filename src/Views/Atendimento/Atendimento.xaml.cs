/*
 * Page that shows a store text. When the connectivity check reports 0, it swaps the app root to a
 * no-connection page. Otherwise it styles the navigation bar and starts inicio, which loads the
 * text through AtendimentoDaLoja and writes it into txtTexto at a size that TamanhoFonte picks
 * from the stored screen width.
 */
using lorsaRa.Controls;
using lorsaRa.Models;
using System;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Atendimento
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Atendimento : ContentPage
    {
        private ObservableCollection<Models.Atendimento> _texto;
        public Atendimento()
        {
            InitializeComponent();
            if (VerificarInternet.Conexao() == 0)
            {
                // Replacing MainPage discards the current navigation stack, and the rest of the
                // page setup is skipped.
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());
            }
            else
            {
                try
                {
                    // The casts below assume MainPage is a NavigationPage; otherwise an
                    // InvalidCastException lands in the catch and is shown as an alert.
                    Title = "Atendimento";
                    ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = Color.FromHex("#8B0000");
                    ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;
                    ((NavigationPage)Application.Current.MainPage).BackgroundColor = Color.FromHex("#2c2c2c");
                    // inicio is async void and is not awaited, so the constructor returns before
                    // the text arrives; inicio handles its own errors.
                    inicio();
                }
                catch (Exception er)
                {
                    DisplayAlert("Erro", er.Message, "ok");
                }
            }
        }

        private async void inicio()
        {
            try
            {
                AtendimentoDaLoja atendimento = new AtendimentoDaLoja();
                await atendimento.GetSobreLoja();
                // Reads the collection that GetSobreLoja filled; a null collection makes the
                // foreach throw, and the catch reports it.
                _texto = atendimento._texto;
                txtTexto.FontSize = TamanhoFonte();
                // Each item overwrites the label, so only the last item's text stays visible.
                foreach (var item in _texto)
                {
                    txtTexto.Text = item.Texto.ToString();
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Erro", ex.Message, "ok");
            }
        }
        public double TamanhoFonte()
        {
            double tamanhoFonte = 17;
            // On Android and iOS the width picks a band: width 700 fails <480 and <651 but passes
            // <961, giving 14. Other platforms keep 17. A missing width preference makes
            // Int32.Parse throw.
            if (Device.RuntimePlatform == "Android" || Device.RuntimePlatform == "iOS")
            {
                if (Int32.Parse(Preferences.Get("largura", string.Empty)) < 480)
                {
                    tamanhoFonte = 12;
                }
                else if (Int32.Parse(Preferences.Get("largura", string.Empty)) < 651)
                {
                    tamanhoFonte = 13;
                }
                else if (Int32.Parse(Preferences.Get("largura", string.Empty)) < 961)
                {
                    tamanhoFonte = 14;
                }
                else if (Int32.Parse(Preferences.Get("largura", string.Empty)) < 1080)
                {
                    tamanhoFonte = 15;
                }
                else if (Int32.Parse(Preferences.Get("largura", string.Empty)) >= 1080)
                {
                    tamanhoFonte = 17;
                }
            }
            return tamanhoFonte;
        }
    }
}
