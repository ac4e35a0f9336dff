/*
 * Runs a modal sign-up page that fills a country picker, checks the form and registers a new user.
 * The constructor first asks VerificarInternet.Conexao for a status, and on 0 it swaps the app's
 * main page for MainPageSemConexao. Button_Clicked_Cadastro checks the fields in a fixed order and
 * stops at the first failure with a single alert. When every check passes, it asks
 * PesquisarPorUsuarioCad for a duplicate code before calling CadastrarUsuarioNovo. A positive code
 * goes to RespostaCadastro instead of creating the user, and both success and the close button pop
 * this modal.
 */
using lorsaRa.Configuracoes;
using lorsaRa.Controls;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Cadastro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cadastrar : ContentPage
    {        
        public Cadastrar()
        {
            InitializeComponent();

            int internet = VerificarInternet.Conexao();
            // Any other returned value, positive or negative, carries on to build the page.
            if(internet == 0)
            {
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());
                // Returning here skips the picker setup below, so txtPais stays without a title or
                // items.
                return;
            }

            txtPais.Title = "Selecione um País";

            // The order of this list is the picker's order, so SelectedIndex 0 maps to BRASIL and
            // 15 to EUA.
            List<string> conteudoLista = new List<string>()
            {
                "BRASIL",
                "ARGENTINA",
                "BOLÍVIA",
                "CANADÁ",
                "CHILE",
                "COLÔMBIA",
                "EQUADOR",
                "GUIANA",
                "GUIANA FRANCESA",
                "MÉXICO",
                "PARAGUAI",
                "PERU",
                "SURINAME",
                "URUGUAI",
                "VENEZUELA",
                "EUA"
            };

            foreach (var st in conteudoLista)
            {
                txtPais.Items.Add(st);
            }
            
        }

        private async void btFecharModal_Clicked(object sender, EventArgs e)
        {
            // Closes without saving anything; the success path pops the page the same way, so it
            // is expected on the modal stack.
            await Navigation.PopModalAsync();
        }

        private async void Button_Clicked_Cadastro(object sender, EventArgs e)
        {
            var nome = txtNome.Text;
            // Entry.Text is null until the user types, so an untouched field is read as empty.
            var login = (txtUsuario.Text ?? string.Empty).ToLower();
            var email = (txtEmail.Text ?? string.Empty).ToLower();

            var ddd = txtDDD.Text;
            var celular = txtCelular.Text;


            var senha = txtSenha.Text;
            var confSenha = txtConfSenha.Text;
            var confEmail = (txtConfEmail.Text ?? string.Empty).ToLower();
            // SelectedIndex is -1 while no country is picked.
            if (txtPais.SelectedIndex < 0)
            {
                await DisplayAlert("Erro", "Selecione um País", "ok");
                return;
            }
            // pais holds the picker's display text, so picking index 2 stores "BOLÍVIA".
            var pais = txtPais.Items[txtPais.SelectedIndex];

            //Verificar se o email é igual
            if (email.Trim().ToLower() == confEmail.Trim().ToLower())
            {
                //Verificar se o email é válido.
                var emailValido = Conf.ValidaEnderecoEmail(email.Trim().ToLower());
                if (emailValido)
                {

                    // Passwords are compared exactly, with no trimming or case change, unlike the
                    // e-mail check above.
                    if (senha == confSenha)
                    {
                        PesquisarPorUsuarioCad pesquisarPorUsuario = new PesquisarPorUsuarioCad();

                        // login and email arrive lowercased, so "Ana" and "ana" reach the lookup
                        // as the same login.
                        int validacaoCadastro = await pesquisarPorUsuario.GetPesquisarUsuarioCadastrado(login, email, ddd, celular);
                        if (validacaoCadastro > 0)
                        {
                            // RespostaCadastro is async void and not awaited, so this handler ends
                            // while its alert is still open, and the page stays up for
                            // corrections.
                            RespostaCadastro(validacaoCadastro);                                                        
                        }
                        else
                        {
                            CadastrarUsuarioNovo cadastrarUsuario = new CadastrarUsuarioNovo();
                            await cadastrarUsuario.NovoUsuario(nome, login, email, senha, pais, ddd, celular);
                            // The welcome alert is awaited before the modal is popped, so the
                            // message shows on this page before it closes.
                            await DisplayAlert("Parabéns!", "Bem-vindo a nação rubro negra Dortarix, " + login, "ok");
                            await Navigation.PopModalAsync();
                        }
                    }
                    else
                    {
                        await DisplayAlert("Erro", "Senhas não conferem", "ok");
                    }
                }
                else
                {
                    await DisplayAlert("Erro", "Email não é válido", "ok");
                }
            }
            else
            {
                await DisplayAlert("Erro", "Emails não conferem", "ok");
            }

        }

        /// <summary>
        /// Shows an alert for each duplicate code the server returns. The codes combine as a
        /// bitmask: user = 1, e-mail = 2, phone = 4, so 3 = 1 + 2 and 7 = 1 + 2 + 4. Any unlisted
        /// value shows nothing.
        /// </summary>
        public async void RespostaCadastro(int valor)
        {
            switch (valor)
            {
                case 1:
                    await DisplayAlert("Erro", "Usuário já cadastrado!", "ok");
                    break;
                case 2:
                    await DisplayAlert("Erro", "E-mail ja cadastrado!", "ok");
                    break;
                case 3:
                    await DisplayAlert("Erro", "Usuário e e-mail já cadastrados!", "ok");
                    break;
                case 4:
                    await DisplayAlert("Erro", "Ddd e celular já cadastrados!", "ok");
                    break;
                case 5:
                    await DisplayAlert("Erro", "Usuário, ddd e celular já cadastrados!", "ok");
                    break;
                case 6:
                    await DisplayAlert("Erro", "E-mail, ddd e celular já cadastrados!", "ok");
                    break;
                case 7:
                    await DisplayAlert("Erro", "Usuário, e-mail, ddd e celular já cadastrados!", "ok");
                    break;

            }
        }
    }
}
