using lorsaRa.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace lorsaRa
{
    public class App : Application
    {
        public App()
        {
            // Sem internet abre a tela de sem conexão; sem usuário gravado, o login; senão, o menu.
            int.TryParse(Preferences.Get("usuario", string.Empty), out var idUsuario);
            if (VerificarInternet.Conexao() == 0)
            {
                MainPage = new NavigationPage(new MainPageSemConexao());
            }
            else if (idUsuario < 1)
            {
                MainPage = new NavigationPage(new Views.MainPage());
            }
            else
            {
                MainPage = new NavigationPage(new MainPageLogin());
            }
        }
    }
}
