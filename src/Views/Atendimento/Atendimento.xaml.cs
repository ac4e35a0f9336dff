using lorsaRa.Controls;
using lorsaRa.Models;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Grid = Xamarin.Forms.Grid;

namespace lorsaRa.Views.Atendimento
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Atendimento : ContentPage
    {
        private ObservableCollection<Models.Atendimento> _texto;
        public Atendimento()
        {
            InitializeComponent();
            // A result of 0 means no connection; the whole app root is swapped for the offline
            // page and the rest of this constructor is skipped.
            if (VerificarInternet.Conexao() == 0)
            {
                Xamarin.Forms.Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new MainPageSemConexao());
            }
            else
            {
                // The casts assume the current root is a NavigationPage; any other root throws and
                // ends in the alert below.
                try
                {
                    Title = "Atendimento";
                    ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).BarBackgroundColor = Xamarin.Forms.Color.FromHex("#8B0000");
                    ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).BarTextColor = Xamarin.Forms.Color.White;
                    ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).BackgroundColor = Xamarin.Forms.Color.FromHex("#2c2c2c");
                    // Not awaited: it returns at its first await, so the catch here never sees
                    // failures from the load or from reading the saved width.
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
                Controls.AtendimentoDaLoja locations = new Controls.AtendimentoDaLoja();
                await locations.GetSobreLoja();
                // Must follow the awaited load; the label is filled only after the service has
                // answered.
                _texto = locations._texto;
                txtTexto.FontSize = TamanhoFonte();
                // Each item overwrites the label, so only the last text shows; an empty collection
                // leaves the label blank.
                foreach (var items in _texto)
                {
                    txtTexto.Text = items.Texto.ToString();
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Erro", ex.Message, "ok");
            }
        }
        /// <summary>
        /// Maps the width saved under "largura" to a font size, e.g. 700 gives 14 and 1080 gives
        /// 17. Other platforms always get 17.
        /// </summary>
        public double TamanhoFonte()
        {
            double TamanhoFonte = 17;
            if (Xamarin.Forms.Device.RuntimePlatform == "Android" || Xamarin.Forms.Device.RuntimePlatform == "iOS")
            {
                // Throws FormatException when "largura" was never saved, since the empty default
                // cannot be parsed.
                if (Int32.Parse(Xamarin.Essentials.Preferences.Get("largura", string.Empty)) < 480)
                {
                    TamanhoFonte = 12;
                }
                else if (Int32.Parse(Xamarin.Essentials.Preferences.Get("largura", string.Empty)) < 651)
                {
                    TamanhoFonte = 13;
                }
                else if (Int32.Parse(Xamarin.Essentials.Preferences.Get("largura", string.Empty)) < 961)
                {
                    TamanhoFonte = 14;
                }
                else if (Int32.Parse(Xamarin.Essentials.Preferences.Get("largura", string.Empty)) < 1080)
                {
                    TamanhoFonte = 15;
                }
                else if (Int32.Parse(Xamarin.Essentials.Preferences.Get("largura", string.Empty)) >= 1080)
                {
                    TamanhoFonte = 17;
                }
            }
            return TamanhoFonte;
        }
    }
}
