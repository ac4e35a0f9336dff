/*
 * Tests for logging in, signing up, password recovery and the account API calls. Most tests drive
 * the app on the text phone through the TesteDoApp helpers, then check the page on top, the single
 * alert shown and the stored preferences. Abrir deletes the preferences first, so each test starts
 * with no user and no token. The store process is shared by every test, so new accounts take their
 * names from NovoCliente to avoid clashing with accounts made earlier. The recovery tests read the
 * code sent by e-mail from the store's records through loja.Codigo.
 */
using lorsaRa.Controls;
using lorsaRa.Views;
using lorsaRa.Views.Cadastro;
using Xamarin.Essentials;
using Xunit;

namespace lorsaRa.Tests
{
    public class ContaTests : TesteDoApp
    {
        /// <summary>
        /// The base constructor stores the shared store fixture and points Conf.Servidor at its
        /// address before each test.
        /// </summary>
        public ContaTests(Loja loja) : base(loja) { }

        [Fact]
        public void Inicio_SemUsuarioAbreOLogin_ComUsuarioAbreOMenu()
        {
            // With no stored user the app is expected to open on the login page. With "1" stored
            // as usuario it should open on the menu page instead.
            Abrir();
            Assert.IsType<MainPage>(Topo);

            Abrir("1");
            Assert.IsType<MainPageLogin>(Topo);
        }

        /// <summary>
        /// The test runs twice, once with the user name and once with the e-mail. Both must reach
        /// the same account, whose code is stored as "1".
        /// </summary>
        [Theory]
        [InlineData("cliente")]
        [InlineData("cliente@loja.com")]
        public void Entrar_ComLoginOuEmail_GravaTokenEUsuarioEAbreOMenu(string login)
        {
            // After a successful login the stored usuario holds the account code as a string and a
            // non-empty Token has been saved.
            Abrir();
            Digitar("E-mail ou usuário", login);
            Digitar("Senha", "1234");
            Tocar("(Entrar)");

            Assert.IsType<MainPageLogin>(Topo);
            Assert.Equal("1", Preferences.Get("usuario", ""));
            Assert.NotEmpty(Preferences.Get("Token", ""));
        }

        [Fact]
        public void Entrar_SenhaComCaracteresReservados_Entra()
        {
            // The password contains & and +, which have special meaning in URL query and form
            // encoding. The login only succeeds if the app sends them without altering them.
            var login = NovoUsuario("ab&c+1");
            Abrir();
            Digitar("E-mail ou usuário", login);
            Digitar("Senha", "ab&c+1");
            Tocar("(Entrar)");

            Assert.IsType<MainPageLogin>(Topo);
            Assert.NotEqual("0", Preferences.Get("usuario", ""));
        }

        /// <summary>
        /// A null senha leaves the password field untouched, which should give the fill-in warning
        /// rather than the invalid-credentials one. In both cases nothing is stored and the login
        /// page stays on top.
        /// </summary>
        [Theory]
        [InlineData("errada", "Aviso: E-mail, usuário ou senha inválidos.")]
        [InlineData(null, "Aviso: Preencha o e-mail ou usuário e a senha.")]
        public void Entrar_SenhaErradaOuEmBranco_AvisaEFica(string senha, string aviso)
        {
            Abrir();
            Digitar("E-mail ou usuário", "cliente");
            if (senha != null) Digitar("Senha", senha);
            Tocar("(Entrar)");

            Assert.Equal(aviso, Alerta());
            Assert.IsType<MainPage>(Topo);
            Assert.Equal("", Preferences.Get("usuario", ""));
        }

        // Um campo nulo fica sem tocar.
        void PreencherCadastro(string login, string email, string confEmail, string senha, string confSenha, string celular, string pais = "1")
        {
            // The first tap opens the sign-up page from the login page. The last tap, on the same
            // label, submits the form.
            Tocar("(Cadastrar)");
            Digitar("Nome", "Novo Cliente");
            Digitar("Usuário", login);
            if (email != null) Digitar("Email", email);
            if (confEmail != null) Digitar("Confirmacao Email", confEmail);
            Digitar("Senha", senha);
            Digitar("Confirmacao Senha", confSenha);
            // The country is reached by its bare label rather than through Digitar, so no ":" is
            // appended and the app is not settled until the next Digitar.
            if (pais != null) tel.Achar("País").Digitar(pais);
            Digitar("DDD", "21");
            Digitar("Celular", celular);
            Tocar("(Cadastrar)");
        }

        [Fact]
        public void Cadastrar_CriaOUsuario_QueDepoisEntra()
        {
            // The login becomes, for example, "novo5001". The same value is reused for the e-mail
            // and the phone number, so they are unique as well.
            var login = "novo" + NovoCliente();
            Abrir();
            PreencherCadastro(login, login + "@loja.com", login + "@loja.com", "abcd", "abcd", login);

            // After a successful sign-up the app returns to the login page, and the new
            // credentials log in straight away.
            Assert.Equal("Parabéns!: Bem-vindo a nação rubro negra Dortarix, " + login, Alerta());
            Assert.IsType<MainPage>(Topo);

            Digitar("E-mail ou usuário", login);
            Digitar("Senha", "abcd");
            Tocar("(Entrar)");
            Assert.IsType<MainPageLogin>(Topo);
        }

        /// <summary>
        /// Each row breaks one rule. The last row passes a null pais so no country is ever chosen,
        /// while the other rows use the default "1". The form must stay on top with the matching
        /// alert.
        /// </summary>
        [Theory]
        [InlineData("a@loja.com", "b@loja.com", "abcd", "Erro: Emails não conferem")]
        [InlineData("semarroba", "semarroba", "abcd", "Erro: Email não é válido")]
        [InlineData("c@loja.com", "c@loja.com", "outra", "Erro: Senhas não conferem")]
        [InlineData("cliente@loja.com", "cliente@loja.com", "abcd", "Erro: Usuário e e-mail já cadastrados!")]
        [InlineData(null, null, "abcd", "Erro: Email não é válido")]
        [InlineData("d@loja.com", "d@loja.com", "abcd", "Erro: Selecione um País", null)]
        public void Cadastrar_DadosQueNaoServem_AvisamENaoCriam(string email, string confEmail, string confSenha, string aviso, string pais = "1")
        {
            Abrir();
            // Every row signs up as "cliente". The phone number is "1" plus a fresh client code,
            // so it never repeats.
            PreencherCadastro("cliente", email, confEmail, "abcd", confSenha, "1" + NovoCliente(), pais);

            Assert.Equal(aviso, Alerta());
            Assert.IsType<Cadastrar>(Topo);
        }

        /// <summary>
        /// The account is created directly through the API class, with no UI involved. Task.Run
        /// runs the call on the thread pool and .Result blocks until it finishes. The password
        /// defaults to "abcd".
        /// </summary>
        string NovoUsuario(string senha = "abcd")
        {
            var login = "conta" + NovoCliente();
            var resposta = Task.Run(() => new CadastrarUsuarioNovo().NovoUsuario("Conta", login, login + "@loja.com", senha, "BRASIL", "31", login)).Result;
            Assert.True(resposta.IsSuccessStatusCode);
            return login;
        }

        /// <summary>
        /// The "e-mail sent" alert is left unread. Callers must consume it with Alerta before the
        /// next alert, because Alerta expects exactly one alert.
        /// </summary>
        void PedirCodigo(string email)
        {
            Abrir();
            Tocar("(Esqueci a senha)");
            Digitar("E-mail", email);
            Tocar("(Enviar)");
        }

        [Fact]
        public void EsqueciSenha_CodigoCertoTrocaASenha_EDepoisOCodigoEstaUsado()
        {
            var login = NovoUsuario();
            var email = login + "@loja.com";
            PedirCodigo(email);
            Assert.Equal("Aviso: E-Mail enviado com o código.", Alerta());
            // This takes the last code the store recorded as e-mailed to this address.
            var codigo = loja.Codigo(email);
            Digitar("Código", codigo);
            Tocar("(Confirmar)");
            Digitar("Senha", "nova1");
            Digitar("Repitir Senha", "nova1");
            Tocar("(Confirmar)");

            Assert.Equal("Aviso: A senha alterada com sucesso!", Alerta());
            Assert.IsType<MainPage>(Topo);
            Digitar("E-mail ou usuário", login);
            Digitar("Senha", "nova1");
            Tocar("(Entrar)");
            Assert.IsType<MainPageLogin>(Topo);

            // A second request discards its alert. Typing the old code again must then be refused
            // as already used, and the screen stays on the send step.
            PedirCodigo(email);
            Alerta();
            Digitar("Código", codigo);
            Tocar("(Confirmar)");
            Assert.Equal("Aviso: Código já utilizado, reenvie um novo código e tente novamente.", Alerta());
            Assert.Contains("(Enviar)", Tela);
        }

        /// <summary>
        /// The code is confirmed on the phone but spent through the API before the new password is
        /// sent. The app must then show an internal error and keep the password screen.
        /// </summary>
        [Fact]
        public void EsqueciSenha_CodigoUsadoAntesDaSenhaNova_AvisaENaoTroca()
        {
            var login = NovoUsuario();
            var email = login + "@loja.com";
            PedirCodigo(email);
            Alerta();
            var codigo = loja.Codigo(email);
            Digitar("Código", codigo);
            Tocar("(Confirmar)");
            // O mesmo código usado noutro aparelho antes da senha nova.
            Task.Run(() => new RecuperarSenha().GetNovaSenha(email, "outra", codigo)).Wait();
            Digitar("Senha", "nova1");
            Digitar("Repitir Senha", "nova1");
            Tocar("(Confirmar)");

            Assert.Equal("Erro: Erro interno na alteração da senha, senha não alterada!.", Alerta());
            Assert.Contains("Repitir Senha:", Tela);
            // The new password must not verify here. In contrast, after a rejected change the
            // other recovery test expects 1 for the original password "abcd".
            Assert.Equal(0, Task.Run(() => Login.GetVerificarLogin(login, "nova1")).Result);
        }

        [Theory]
        [InlineData(null, "Aviso: Campo e-mail está em branco, favor colocar o email.")]
        [InlineData("ninguem@loja.com", "Aviso: E-Mail não encontrado!")]
        public void EsqueciSenha_EmailEmBrancoOuDesconhecido_Avisa(string email, string aviso)
        {
            Abrir();
            Tocar("(Esqueci a senha)");
            if (email != null) Digitar("E-mail", email);
            Tocar("(Enviar)");

            Assert.Equal(aviso, Alerta());
            Assert.Contains("(Enviar)", Tela);
        }

        [Theory]
        [InlineData("1", "Aviso: O código contém 2 dígitos!")]
        [InlineData("000000", "Aviso: Código errado, tente novamente!")]
        public void EsqueciSenha_CodigoCurtoOuErrado_Avisa(string codigo, string aviso)
        {
            // Alerta discards the "code sent" notice, leaving only the alert for the bad code. The
            // screen is expected to stay on the code step.
            PedirCodigo("cliente@loja.com");
            Alerta();
            Digitar("Código", codigo);
            Tocar("(Confirmar)");

            Assert.Equal(aviso, Alerta());
            Assert.Contains("Código:", Tela);
        }

        [Theory]
        [InlineData("abc", "abc", "Aviso: A senha deve conter no minimo 4 digitos ou caracteres.")]
        [InlineData("abcd", "abce", "Aviso: Senhas não conferem, favor tente novamente.")]
        public void EsqueciSenha_SenhaCurtaOuDiferente_AvisaENaoTroca(string senha, string confirmacao, string aviso)
        {
            // The fresh account's password is "abcd". Both rejected changes must leave it still
            // valid, which is checked through GetVerificarLogin.
            var login = NovoUsuario();
            PedirCodigo(login + "@loja.com");
            Alerta();
            Digitar("Código", loja.Codigo(login + "@loja.com"));
            Tocar("(Confirmar)");
            Digitar("Senha", senha);
            Digitar("Repitir Senha", confirmacao);
            Tocar("(Confirmar)");

            Assert.Equal(aviso, Alerta());
            Assert.Contains("Repitir Senha:", Tela);
            Assert.Equal(1, Task.Run(() => Login.GetVerificarLogin(login, "abcd")).Result);
        }

        [Fact]
        public async Task ChamadasDaConta_RespondemComOsDadosDaLoja()
        {
            // The preferences are cleared so that no token from an earlier test remains.
            // GetResultadoLogin stores usuario, and ObterToken must run before GetDados, since the
            // next test shows that GetDados without a token throws.
            ZerarPreferencias();
            var login = NovoUsuario();
            var email = login + "@loja.com";

            var codigo = await SalvarUsuario.GetResultadoLogin(null, login, "abcd");
            Assert.Equal(codigo.ToString(), Preferences.Get("usuario", ""));
            await new Token().ObterToken(login, "abcd");
            Assert.Equal(email, (await new SelectUsuario().GetDados(codigo.ToString())).Single().Email);

            // Mudar para o e-mail e o celular do cliente pronto: 2 + 4.
            Assert.Equal(6, await new PesquisarPorUsuarioCadUpdate().GetPesquisarUsuarioCadastradoUpdate(email, "cliente@loja.com", "31", login, "11", "999990000"));
            // A user's own current e-mail and phone are expected to give 0.
            Assert.Equal(0, await new PesquisarPorUsuarioCadUpdate().GetPesquisarUsuarioCadastradoUpdate(email, email, "31", login, "31", login));

            // The update changes the e-mail to "outro" plus the old e-mail, and reading the
            // account again must return the new value.
            var resposta = await new UpdateUsuario().UpUsuario(login, "outro" + email, "abcd", "BRASIL", "31", login);
            Assert.True(resposta.IsSuccessStatusCode);
            Assert.Equal("outro" + email, (await new SelectUsuario().GetDados(codigo.ToString())).Single().Email);

            // These are the showcase product codes, expected in exactly this order.
            Assert.Equal(new[] { "101", "104", "302", "602" }, (await new ProdutosVitrine().GetProdutosVitrine()).Select(p => p.Codigo));
        }

        [Fact]
        public async Task SelectUsuario_SemToken_ERecusado()
        {
            // With the preferences deleted there is no token, so GetDados is expected to throw
            // HttpRequestException.
            ZerarPreferencias();
            await Assert.ThrowsAsync<HttpRequestException>(() => new SelectUsuario().GetDados("1"));
        }
    }
}
