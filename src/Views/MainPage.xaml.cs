/*
 * Login screen that checks both fields are filled, requests a token, verifies the credentials,
 * loads the login result and then swaps the app root for the menu. Registration and password
 * recovery open as modal pages.
 */
using lorsaRa.Controls;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
            Title = "Entrar";
        }

        private async void btEntrar_Clicked(object sender, EventArgs e)
        {
            // Only the login is trimmed; the password is sent as typed, so a password of only
            // spaces passes the empty check.
            var login = txtEmail.Text?.Trim();
            var senha = txtSenha.Text;

            if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(senha))
            {
                await DisplayAlert("Aviso", "Preencha o e-mail ou usuário e a senha.", "ok");
                return;
            }

            try
            {
                // Grava o "Token" e, com o login conferido, o "usuario".
                var token = await new Token().ObterToken(login, senha);

                // A result of 0 means the credentials were rejected and stops before
                // GetResultadoLogin runs.
                if (await Login.GetVerificarLogin(login, senha) == 0)
                {
                    await DisplayAlert("Aviso", "E-mail, usuário ou senha inválidos.", "ok");
                    return;
                }

                await Login.GetResultadoLogin(token, login, senha);
                // Replacing the root instead of pushing clears the stack, so Back cannot return
                // here.
                Application.Current.MainPage = new NavigationPage(new MainPageLogin());
            }
            catch
            {
                await DisplayAlert("Erro", "Erro interno ao entrar, tente novamente.", "ok");
            }
        }

        private async void btCadastrar_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new Cadastro.Cadastrar());
        }

        private async void btEsqueciSenha_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new EsqueciSenha.EsqueciSenha());
        }
    }
}
