/*
 * xUnit tests that drive the storefront pages through the TesteDoApp base class and its Loja
 * fixture. Each test opens the app with a client id, then taps, types and goes back. It asserts on
 * the top page's type and title, on the screen text, on the alert, and on the records that Loja
 * keeps per client. Tests that check records use a new client from NovoCliente, so only their own
 * taps are counted and Assert.Single holds. When LojaForaDoAr is called matters: before Abrir it
 * makes the menu itself fail, and after Abrir it makes only the page being opened fail.
 */
using lorsaRa.Views.Home;
using lorsaRa.Views.PaginaAdicional1;
using lorsaRa.Views.PaginaAdicional2;
using lorsaRa.Views.PaginaAdicional3;
using lorsaRa.Views.Produtos.Departamentos;
using lorsaRa.Views.Produtos.Detalhes;
using lorsaRa.Views.Produtos.FiltrosDP;
using lorsaRa.Views.Produtos.Marcas;
using lorsaRa.Views.Produtos.Prod;
using lorsaRa.Views.Produtos.ProdBtPesquisa;
using lorsaRa.Views.Sobre;
using Xamarin.Forms;
using Xunit;

namespace lorsaRa.Tests
{
    public class VitrineTests : TesteDoApp
    {
        /// <summary>
        /// Passes the Loja fixture on to TesteDoApp.
        /// </summary>
        public VitrineTests(Loja loja) : base(loja) { }

        [Fact]
        public void Menu_ListaAsEntradasLigadasEAbreCadaPagina()
        {
            Abrir("1");
            // The two arrays are parallel, so entry i must open page type i. For example,
            // "Lançamentos" opens PaginaAdd1 and "Presentes" opens PaginaAdd3. No entry opens
            // PaginaAdd2.
            var entradas = new[] { "Home", "Departamentos", "Destaques", "Lançamentos", "Presentes", "Sobre a Loja", "Atendimento" };
            var paginas = new[] { typeof(HomePage), typeof(FiltrosDP), typeof(DetProduto), typeof(PaginaAdd1), typeof(PaginaAdd3), typeof(SobrePage), typeof(Views.Atendimento.Atendimento) };
            // Checks the exact order and count of the menu entries, not just that they are
            // present.
            Assert.Equal(entradas, Tocaveis);

            for (int i = 0; i < entradas.Length; i++)
            {
                Tocar(entradas[i]);
                Assert.IsType(paginas[i], Topo);
                // Going back to the menu lets the next entry be tapped.
                Voltar();
            }
        }

        [Fact]
        public void Menu_LojaForaDoAr_AvisaEListaAsEntradasFixas()
        {
            // The store is taken down before the menu loads. The menu then alerts, and only five
            // entries remain: "Lançamentos" and "Presentes" are missing.
            LojaForaDoAr();
            Abrir("1");

            Assert.StartsWith("Erro: ", Alerta());
            Assert.Equal(new[] { "Home", "Departamentos", "Destaques", "Sobre a Loja", "Atendimento" }, Tocaveis);
        }

        // A loja para de responder depois do menu: cada página avisa em vez de derrubar o app.
        [Theory]
        [InlineData("Home")]
        [InlineData("Departamentos")]
        [InlineData("Destaques")]
        [InlineData("Lançamentos")]
        [InlineData("Outlet")]
        [InlineData("Presentes")]
        [InlineData("Sobre a Loja")]
        [InlineData("Atendimento")]
        [InlineData("Procurar")]
        public void Paginas_LojaForaDoArAoAbrir_Avisam(string entrada)
        {
            Abrir("1");
            // "Procurar" lives on Home, so Home is opened while the store still answers, and only
            // the search runs with it down.
            if (entrada == "Procurar") Tocar("Home");
            LojaForaDoAr();
            if (entrada == "Procurar")
                Digitar("Procurar", "camisa");
            else if (entrada == "Outlet")
            {
                // "Outlet" has no menu entry, so its page is pushed directly. The returned Task is
                // not awaited, and Assentar runs before the alert is read.
                tel.App.MainPage.Navigation.PushAsync(new PaginaAdd2());
                Assentar();
            }
            else
                Tocar(entrada);

            Assert.StartsWith("Erro: ", Alerta());
        }

        [Fact]
        public void Home_MostraBannersDepartamentosMarcasECampeoes()
        {
            Abrir("1");
            Tocar("Home");

            var tela = Tela;
            Assert.Equal("Home", Topo.Title);
            // Banners and brands are counted by the path segment in their texts: 4 and 6.
            Assert.Equal(4, Tocaveis.Count(t => t.Contains("/BannerVitrine/")));
            Assert.Equal(6, Tocaveis.Count(t => t.Contains("/MarcasVitrine/")));
            // Adding Environment.NewLine requires each department name to end a line of Tela.
            foreach (var departamento in new[] { "CAMISAS", "BERMUDAS", "AGASALHOS", "BONÉS", "INFANTIL", "ACESSÓRIOS" })
                Assert.Contains(departamento + Environment.NewLine, tela);
            Assert.Contains("CAMISA OFICIAL II" + Environment.NewLine + "R$249,90", tela);
            Assert.Contains("CAMISA INFANTIL" + Environment.NewLine + "R$159,90", tela);
            // After loading, the loading image must be hidden.
            Assert.False(Topo.FindByName<Image>("imgCarregando").IsVisible);
        }

        [Fact]
        public void Home_ToquesRegistramEAbremAsPaginas()
        {
            var cliente = NovoCliente();
            Abrir(cliente.ToString());
            Tocar("Home");

            Tocar("Banner02-por.jpg");
            // On the detail page, element 1 holds the product name. Banner 02 leads to product
            // AGASALHO VIAGEM and is logged as code 301.
            Assert.Equal("AGASALHO VIAGEM", tel.Elementos()[1].Texto);
            Assert.Equal(301, Assert.Single(loja.Registros("ClickLogBanners", cliente)).GetProperty("Codigo").GetInt32());
            Voltar();

            Tocar("Dp02-por.jpg");
            Assert.Equal("Produtos / BERMUDAS", Topo.Title);
            // "Dp02" is logged as department 2, which is BERMUDAS.
            Assert.Equal(2, Assert.Single(loja.Registros("LogDepartamentos", cliente)).GetProperty("DP").GetInt32());
            Voltar();

            Tocar("Marca01-por.jpg");
            Assert.Equal("Produtos / RUBRO", Topo.Title);
            // "Marca01" is logged as supplier 10 and shows as RUBRO.
            Assert.Equal(10, Assert.Single(loja.Registros("LogFornecedores", cliente)).GetProperty("Fornecedor").GetInt32());
            Voltar();

            Tocar("Produtos/102-P01.jpg");
            Assert.Equal("CAMISA OFICIAL II", tel.Elementos()[1].Texto);
            Voltar();

            // A search of only spaces must stay on HomePage. "camisa" shows up in the title in
            // upper case.
            Digitar("Procurar", "   ");
            Assert.IsType<HomePage>(Topo);
            Digitar("Procurar", "camisa");
            Assert.IsType<PesquisaProduto>(Topo);
            Assert.Equal("Pesquisa / CAMISA", Topo.Title);
        }

        [Fact]
        public void Departamentos_ListaTodosERegistraEAbreOTocado()
        {
            var cliente = NovoCliente();
            Abrir(cliente.ToString());
            Tocar("Departamentos");

            Assert.Equal(new[] { "CAMISAS", "BERMUDAS", "AGASALHOS", "BONÉS", "INFANTIL", "ACESSÓRIOS", "CALÇADOS" }, Tocaveis);
            Tocar("AGASALHOS");
            Assert.IsType<DP>(Topo);
            Assert.Equal("Produtos / AGASALHOS", Topo.Title);
            // AGASALHOS is third in the list and is logged as DP 3.
            Assert.Equal(3, Assert.Single(loja.Registros("LogDepartamentos", cliente)).GetProperty("DP").GetInt32());
        }

        /// <summary>
        /// Each row gives the entry, the item count text, a product to tap and the code it logs.
        /// The null row opens page 2 directly.
        /// </summary>
        [Theory]
        [InlineData("Destaques", "4 itens", "CAMISA RETRÔ", 104)]
        [InlineData("Lançamentos", "3 itens", "BERMUDA PASSEIO", 202)]
        [InlineData(null, "2 itens", "CAMISA TREINO", 103)]
        [InlineData("Presentes", "4 itens", "CACHECOL DA TORCIDA", 601)]
        public void Destaques_ListamPesquisamERegistramOToque(string entrada, string quantidade, string produto, int codigo)
        {
            var cliente = NovoCliente();
            Abrir(cliente.ToString());
            if (entrada != null)
                Tocar(entrada);
            else
            {
                // A página 2 está desligada nos dados; aberta como o menu a abriria ligada.
                tel.App.MainPage.Navigation.PushAsync(new PaginaAdd2());
                Assentar();
            }

            Assert.Contains(quantidade, Tela);
            Tocar(produto);
            Assert.IsType<DetalheProduto>(Topo);
            Assert.Equal(codigo, Assert.Single(loja.Registros("LogDestaques", cliente)).GetProperty("Produto").GetInt32());
            Voltar();

            Tocar("Procurar:");
            // Tapping "Procurar:" with nothing typed keeps the full count.
            Assert.Contains(quantidade, Tela);
            Digitar("Procurar", "boné");
            Assert.Contains("2 itens", Tela);
            // Skip(1) drops the first item of Tocaveis, and Split keeps the text before " | ". The
            // same two caps must come back from each of the four pages.
            Assert.Equal(new[] { "BONÉ ABA CURVA", "BONÉ TRUCKER" }, Tocaveis.Skip(1).Select(t => t.Split(" | ")[0]));

            Tocar("BONÉ TRUCKER");
            Assert.Equal("BONÉ TRUCKER", tel.Elementos()[1].Texto);
            // Both product taps are logged in order: first the row's product, then 402 for BONÉ
            // TRUCKER.
            Assert.Equal(new[] { codigo, 402 }, loja.Registros("LogDestaques", cliente).Select(r => r.GetProperty("Produto").GetInt32()));
        }

        [Theory]
        [InlineData("Sobre a Loja", "A loja oficial da torcida: camisas, agasalhos e acessórios, com entrega para todo o Brasil.")]
        [InlineData("Atendimento", "Atendimento de segunda a sábado, das 9h às 18h, pelo WhatsApp e pelo e-mail atendimento@loja.example.")]
        public void SobreEAtendimento_MostramOTextoDaLoja(string entrada, string texto)
        {
            Abrir("1");
            Tocar(entrada);

            // The title equals the entry text, and the body is read from the label named txtTexto.
            Assert.Equal(entrada, Topo.Title);
            Assert.Equal(texto, Topo.FindByName<Label>("txtTexto").Text);
        }
    }
}
