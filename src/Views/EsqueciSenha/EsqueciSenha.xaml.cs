/*
 * A three-step password reset screen that asks for an email, then a code sent to it, then a new
 * password, moving between steps by toggling control visibility on one page instead of navigating.
 * The email and codigo fields carry state between the click handlers: Enviar_Clicked sets email,
 * btConfirmar_Clicked sets codigo, and btSenhaNova_Clicked sends both. Each server call on
 * Controls.RecuperarSenha returns a numeric string that picks which step is shown next. A
 * successful reset closes the page with PopModalAsync.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.EsqueciSenha
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EsqueciSenha : ContentPage
    {
        /// <summary>
        /// Lowercased for the lookup, then overwritten after a successful lookup with the trimmed
        /// text as typed, and that second value is what the confirm and new-password calls send.
        /// </summary>
        private string email;
        /// <summary>
        /// Null until the server accepts a code in btConfirmar_Clicked. It is then sent along with
        /// the new password.
        /// </summary>
        private string codigo;

        public EsqueciSenha()
        {
            InitializeComponent();
            //INTERNET
            var conexao = VerificarInternet.Conexao();
            // When Conexao returns 0, the app's root page is replaced with a NavigationPage on
            // MainPageSemConexao, and the visibility setup below is skipped.
            if (conexao == 0)
            {
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());
                return;
            }


            // The starting state shows only the email step. The code step and the new-password
            // step stay hidden until the server answers.
            btConfirmar.IsVisible = false;
            lbCodigo.IsVisible = false;
            txtCodigo.IsVisible = false;

            txtEmail.IsVisible = true;
            btEnviar.IsVisible = true;
            lbColoqueEmail.IsVisible = true;

            lbNovaSenha.IsVisible = false;
            txtSenha.IsVisible = false;
            txtConfirmarSenha.IsVisible = false;
            btSenhaNova.IsVisible = false;

        }

        private async void btFecharModal_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        private async void Enviar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // IsNullOrWhiteSpace also covers null and empty input, so any blank or space-only
                // entry stops here.
                if (string.IsNullOrEmpty(txtEmail.Text) || string.IsNullOrWhiteSpace(txtEmail.Text))
                {
                    await DisplayAlert("Aviso", "Campo e-mail está em branco, favor colocar o email.", "ok");
                    return;
                }
                else
                {

                    email = txtEmail.Text.ToLower();

                    Controls.RecuperarSenha usuario = new Controls.RecuperarSenha();
                    var retorno = await usuario.GetPesquisaValidadeEmail(email);
                    // Only "0" and "1" are handled. Any other result leaves the switch with no
                    // message and no change of step.
                    switch (retorno)
                    {
                        case "0":
                            await DisplayAlert("Aviso", "E-Mail não encontrado!", "ok");
                            return;
                        case "1":
                            lbColoqueEmail.IsVisible = false;
                            email = txtEmail.Text.Trim();
                            txtEmail.IsVisible = false;
                            btEnviar.IsVisible = false;

                            lbCodigo.IsVisible = true;
                            txtCodigo.IsVisible = true;
                            btConfirmar.IsVisible = true;

                            await DisplayAlert("Aviso", "E-Mail enviado com o código.", "ok");
                            return;
                    }
                }
            }
            catch
            {
                await DisplayAlert("Erro", "Erro interno para enviar email de confirmação. E-mail não enviado!", "ok");
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

        }

        private async void btConfirmar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Only codes shorter than 2 characters are rejected here. Longer input is passed
                // to the server unchanged.
                if (string.IsNullOrEmpty(txtCodigo.Text) || txtCodigo.Text.Length < 2)
                {
                    await DisplayAlert("Aviso", "O código contém 2 dígitos!", "ok");
                    return;
                }
                else
                {

                    Controls.RecuperarSenha recuperar = new Controls.RecuperarSenha();

                    // This relies on email having been set by Enviar_Clicked. The confirm button
                    // only becomes visible after that handler succeeds.
                    var retorno = await recuperar.GetConfirmarCodigo(email, txtCodigo.Text);

                    switch (retorno)
                    {
                        case "0":
                            await DisplayAlert("Aviso", "Código errado, tente novamente!", "ok");
                            return;

                        case "1":
                            lbColoqueEmail.IsVisible = false;
                            // email is taken again from txtEmail, which still holds the text from
                            // step one even though it is hidden.
                            email = txtEmail.Text.Trim();
                            txtEmail.IsVisible = false;
                            btEnviar.IsVisible = false;

                            lbCodigo.IsVisible = false;
                            txtCodigo.IsVisible = false;
                            btConfirmar.IsVisible = false;

                            lbNovaSenha.IsVisible = true;
                            txtSenha.IsVisible = true;
                            txtConfirmarSenha.IsVisible = true;
                            btSenhaNova.IsVisible = true;
                            // The accepted code is kept here so btSenhaNova_Clicked can send it
                            // with the new password.
                            codigo = txtCodigo.Text;
                            return;

                        // Results "2", "3" and "4" all return the user to the email step to
                        // request a new code. "2" and "4" show the same message, and any unlisted
                        // result leaves the screen unchanged.
                        case "2":
                            btConfirmar.IsVisible = false;
                            lbCodigo.IsVisible = false;
                            txtCodigo.IsVisible = false;

                            txtEmail.IsVisible = true;
                            btEnviar.IsVisible = true;
                            lbColoqueEmail.IsVisible = true;

                            await DisplayAlert("Aviso", "Código vêncido, reenvie um novo código e tente novamente.", "ok");
                            return;

                        case "3":
                            btConfirmar.IsVisible = false;
                            lbCodigo.IsVisible = false;
                            txtCodigo.IsVisible = false;

                            txtEmail.IsVisible = true;
                            btEnviar.IsVisible = true;
                            lbColoqueEmail.IsVisible = true;

                            await DisplayAlert("Aviso", "Código já utilizado, reenvie um novo código e tente novamente.", "ok");
                            return;

                        case "4":

                            btConfirmar.IsVisible = false;
                            lbCodigo.IsVisible = false;
                            txtCodigo.IsVisible = false;

                            txtEmail.IsVisible = true;
                            btEnviar.IsVisible = true;
                            lbColoqueEmail.IsVisible = true;

                            await DisplayAlert("Aviso", "Código vêncido, reenvie um novo código e tente novamente.", "ok");
                            return;
                    }
                }
            }
            catch
            {
                await DisplayAlert("Erro", "Erro interno na alteração ao enviar código!", "ok");
            }


        }

        private async void btSenhaNova_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Equality is checked before length. Two null or two empty entries count as equal
                // in C#, so they pass this test and are then rejected by the length check below.
                if (txtSenha.Text == txtConfirmarSenha.Text)
                {
                    // Passwords shorter than 4 characters are refused before any server call is
                    // made. For example, "abc" is refused and "abcd" is accepted.
                    if (string.IsNullOrEmpty(txtSenha.Text) || txtSenha.Text.Length < 4)
                    {
                        await DisplayAlert("Aviso", "A senha deve conter no minimo 4 digitos ou caracteres.", "ok");
                        return;
                    }

                    Controls.RecuperarSenha recuperar = new Controls.RecuperarSenha();

                    // GetNovaSenha throws when the server refuses the change, so success is
                    // reported only when the call does not throw.
                    await recuperar.GetNovaSenha(email, txtConfirmarSenha.Text, codigo);

                    await DisplayAlert("Aviso", "A senha alterada com sucesso!", "ok");
                    // The entries are cleared before the page is popped, so no password text stays
                    // in the controls.
                    txtCodigo.Text = "";
                    txtSenha.Text = "";
                    txtConfirmarSenha.Text = "";
                    await Navigation.PopModalAsync();

                    return;
                }
                // This is reached only when the two password entries differ.
                await DisplayAlert("Aviso", "Senhas não conferem, favor tente novamente.", "ok");
            }
            catch
            {
                // Any exception lands here, including a refusal thrown by GetNovaSenha. The page
                // stays open on the new-password step with the entries unchanged.
                await DisplayAlert("Erro", "Erro interno na alteração da senha, senha não alterada!.", "ok");
            }
        }
    }
}
