/*
 * Shows the store's "about" text. The constructor checks connectivity and either replaces the
 * app's main page with a no-connection page or sets the title and navigation bar colours and
 * starts loading. inicio fetches the entries through SobreALoja, sets the font size from
 * TamanhoFonte and writes each entry into txtTexto in turn, so the last entry's text is what
 * remains.
 */
using lorsaRa.Controls;
using System;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Sobre
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SobrePage : ContentPage
    {
        ObservableCollection<Models.Sobre> _texto;
        public SobrePage()
        {
            InitializeComponent();

            if (VerificarInternet.Conexao() == 0)
            {
                // When Conexao returns 0, the whole main page is swapped out and this page is
                // never set up.
                App.Current.MainPage = new NavigationPage(new MainPageSemConexao());
            }

            else
            {
                try
                {
                    Title = "Sobre a Loja";
                    ((NavigationPage)App.Current.MainPage).BarBackgroundColor = Color.FromHex("#8B0000");
                    ((NavigationPage)App.Current.MainPage).BarTextColor = Color.White;
                    ((NavigationPage)App.Current.MainPage).BackgroundColor = Color.FromHex("#2c2c2c");
                    // inicio is async void, so the constructor returns before the text loads, and
                    // load errors are caught inside inicio rather than by the catch below.
                    inicio();
                    
                }

                catch (Exception ex)
                { DisplayAlert("Erro", ex.Message, "ok"); }
            }
        }
        
        async void inicio()
        {
            try
            {
                SobreALoja sobreALoja = new SobreALoja();
                await sobreALoja.GetSobreLoja();
                _texto = sobreALoja._texto;
                txtTexto.FontSize = TamanhoFonte();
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
            if(Device.RuntimePlatform == "Android" || Device.RuntimePlatform == "iOS")
            {
                // The stored width is parsed again for each check. For example, 700 fails the
                // checks for under 480 and under 651 and passes the one for under 961, giving 14.
                // Platforms other than Android and iOS keep 17.
                if (int.Parse(Preferences.Get("largura", string.Empty)) < 480)
                {
                    tamanhoFonte = 12;
                }
                else if (int.Parse(Preferences.Get("largura", string.Empty)) < 651)
                {
                    tamanhoFonte = 13;
                }
                else if (int.Parse(Preferences.Get("largura", string.Empty)) < 961)
                {
                    tamanhoFonte = 14;
                }
                else if (int.Parse(Preferences.Get("largura", string.Empty)) < 1080)
                {
                    tamanhoFonte = 15;
                }
                else if (int.Parse(Preferences.Get("largura", string.Empty)) >= 1080)
                {
                    tamanhoFonte = 17;
                }
            }

            return tamanhoFonte;
        }
    }
}
