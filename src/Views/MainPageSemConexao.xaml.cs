/*
 * Page whose button re-checks connectivity and, only when that check returns 1, replaces the app's
 * root page with a new navigation stack chosen by the stored "usuario" preference; any other
 * result leaves this page showing.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace lorsaRa.Views
{
    public partial class MainPageSemConexao : ContentPage
    {
        public MainPageSemConexao()
        {
            InitializeComponent();
        }

        private void btVerificar_Clicked(object sender, EventArgs e)
        {
            var conexao = VerificarInternet.Conexao();
            var usuario = Preferences.Get("usuario", string.Empty);
            if (conexao == 1)
            {
                // A missing or non-numeric value fails the parse and leaves idUsuario at 0, so it
                // goes to MainPage; for example "7" parses to 7 and opens MainPageLogin.
                int.TryParse(usuario, out var idUsuario);
                if (idUsuario < 1)
                {
                    Application.Current.MainPage = new NavigationPage(new MainPage());
                }
                else
                {
                    Application.Current.MainPage = new NavigationPage(new MainPageLogin());
                }
            }
        }
    }
}
