/*
 * Tests for browsing products through departments, brands, search, the filter screen, product
 * details and the order-by-message button. They run against the store's fixed catalogue. Produtos
 * and Caixas turn the tappable texts into plain names, in screen order, so whole lists can be
 * compared. Most tests open the app as user "1". Tests about viewed products or click records use
 * a fresh client code so earlier tests leave no trace.
 */
using lorsaRa.Views;
using lorsaRa.Views.Produtos.Detalhes;
using lorsaRa.Views.Produtos.Filtro;
using lorsaRa.Views.Produtos.ProdBtPesquisa;
using Telefone;
using Xamarin.Essentials;
using Xunit;

namespace lorsaRa.Tests
{
    public class ProdutosTests : TesteDoApp
    {
        public ProdutosTests(Loja loja) : base(loja) { }

        // Os produtos listados: o primeiro texto de cada linha.
        List<string> Produtos => Tocaveis.Where(t => t.Contains(" | R$")).Select(t => t.Split(" | ")[0]).ToList();

        // As caixas de marcar da tela de filtros.
        List<string> Caixas => Tocaveis.Where(t => t.EndsWith("| [ ]") || t.EndsWith("| [x]")).Select(t => t.Split(" | ")[0]).ToList();

        /// <summary>
        /// Digitar confirms the search field, which starts the search from the home page.
        /// </summary>
        void Pesquisar(string termo)
        {
            Abrir("1");
            Tocar("Home");
            Digitar("Procurar", termo);
        }

        [Fact]
        public void Departamento_ListaPesquisaFiltraOsResultadosEAbreODetalhe()
        {
            Abrir("1");
            Tocar("Departamentos");
            Tocar("CAMISAS");
            // The screen shows a count such as "4 itens", or "1 item" for a single result.
            Assert.Contains("4 itens", Tela);
            Assert.Equal(new[] { "CAMISA OFICIAL I", "CAMISA OFICIAL II", "CAMISA TREINO", "CAMISA RETRÔ" }, Produtos);

            // Searching inside the department results narrows them: "passeio" leaves one product
            // and "bermuda" leaves two.
            Digitar("Procurar", "passeio");
            Assert.Contains("1 item", Tela);
            Digitar("Procurar", "bermuda");
            Assert.Contains("2 itens", Tela);
            Assert.Equal(new[] { "BERMUDA TREINO", "BERMUDA PASSEIO" }, Produtos);

            Tocar("BERMUDA PASSEIO");
            Assert.IsType<DetalheProduto>(Topo);
            // On the detail screen the product name is the second element.
            Assert.Equal("BERMUDA PASSEIO", tel.Elementos()[1].Texto);
            Voltar();

            // The filter options come from the current bermuda results. Marking Casual and
            // applying keeps one product and the title of the search.
            Tocar("(FiltroNovo.png)");
            Assert.Equal(new[] { "Treino", "Casual", "NEGRA", "TORCIDA", "Preto", "Branco", "G", "M" }, Caixas);
            Tocar("Casual |");
            Tocar("(Aplicar Filtro)");
            Assert.Equal("Pesquisa / bermuda", Topo.Title);
            Assert.Equal(new[] { "BERMUDA PASSEIO" }, Produtos);
        }

        [Fact]
        public void Marca_ListaPesquisaFiltraOsResultadosEAbreODetalhe()
        {
            Abrir("1");
            Tocar("Home");
            Tocar("Marca01-por.jpg");
            Tocar("Procurar:");
            Assert.Contains("4 itens", Tela);
            Assert.Equal(new[] { "CAMISA OFICIAL I", "CAMISA OFICIAL II", "AGASALHO VIAGEM", "CAMISA INFANTIL" }, Produtos);

            Digitar("Procurar", "boné");
            Assert.Contains("2 itens", Tela);
            Tocar("BONÉ TRUCKER");
            Assert.Equal("BONÉ TRUCKER", tel.Elementos()[1].Texto);
            Voltar();

            Tocar("(FiltroNovo.png)");
            Assert.Equal(new[] { "Casual", "TORCIDA", "GOLAÇO", "Preto", "Vermelho", "U" }, Caixas);
            Tocar("TORCIDA |");
            Tocar("(Aplicar Filtro)");
            Assert.Equal("Pesquisa / boné", Topo.Title);
            Assert.Equal(new[] { "BONÉ ABA CURVA" }, Produtos);
        }

        /// <summary>
        /// A department or brand with no products shows an alert and returns to the menu page.
        /// </summary>
        [Theory]
        [InlineData("Departamentos", "CALÇADOS", "Aviso: Nenhum produto no departamento encontrado!")]
        [InlineData("Home", "Marca05-por.jpg", "Aviso: Nenhum produto da marca encontrada!")]
        public void DepartamentoOuMarcaSemProdutos_AvisaEVoltaAoInicio(string entrada, string toque, string aviso)
        {
            Abrir("1");
            Tocar(entrada);
            Tocar(toque);

            Assert.Equal(aviso, Alerta());
            Assert.IsType<MainPageLogin>(Topo);
        }

        [Fact]
        public void Pesquisa_MostraResultadosTrocaComNovaPesquisaEAbreODetalhe()
        {
            Pesquisar("camisa");
            // The title is expected in upper case for the first search, but "boné" keeps the case
            // typed on the results page.
            Assert.Equal("Pesquisa / CAMISA", Topo.Title);
            Assert.Contains("5 itens", Tela);

            Digitar("Procurar", "boné");
            Assert.Equal("Pesquisa / boné", Topo.Title);
            Assert.Contains("2 itens", Tela);
            Assert.Equal(new[] { "BONÉ ABA CURVA", "BONÉ TRUCKER" }, Produtos);

            Tocar("BONÉ TRUCKER");
            Assert.Equal("BONÉ TRUCKER", tel.Elementos()[1].Texto);
            Voltar();
            Tocar("(FiltroNovo.png)");
            Assert.IsType<Filtros>(Topo);
        }

        [Fact]
        public void Filtros_MarcarEAplicarGravaEAbreOsResultadosFiltrados()
        {
            Pesquisar("camisa");
            Tocar("(FiltroNovo.png)");
            Assert.Equal(new[] { "Oficial", "Treino", "Retrô", "RUBRO", "NEGRA", "ARQUIBANCADA", "Vermelho", "Preto", "Branco", "M", "G", "P", "PP" }, Caixas);

            Tocar("Vermelho |");
            Tocar("Preto |");
            Tocar("(Aplicar Filtro)");

            // The marked colours are stored quoted and comma-separated, in the order they were
            // tapped, together with the search description.
            Assert.Equal("'Vermelho', 'Preto'", Preferences.Get("filtroCor", ""));
            Assert.Equal("CAMISA", Preferences.Get("filtroDescricao", ""));
            Assert.IsType<FiltoProduto>(Topo);
            Assert.Contains("4 itens", Tela);
            Assert.Equal(new[] { "CAMISA OFICIAL I", "CAMISA OFICIAL II", "CAMISA RETRÔ", "CAMISA INFANTIL" }, Produtos);
        }

        /// <summary>
        /// Applying with nothing marked, or closing with X after marking, both just close the
        /// filters. The stack keeps 3 pages and no colour filter is stored.
        /// </summary>
        [Theory]
        [InlineData("(Aplicar Filtro)", false)]
        [InlineData("(X)", true)]
        public void Filtros_SemMarcarOuNoX_SoFecha(string botao, bool marcar)
        {
            Pesquisar("camisa");
            Tocar("(FiltroNovo.png)");
            if (marcar) Tocar("Branco |");
            Tocar(botao);

            Assert.IsType<PesquisaProduto>(Topo);
            Assert.Equal(3, tel.App.MainPage.Navigation.NavigationStack.Count);
            Assert.Equal("", Preferences.Get("filtroCor", ""));
        }

        /// <summary>
        /// The filtered results page has its own search field, which goes back to search results
        /// that can be filtered again.
        /// </summary>
        [Fact]
        public void ResultadosFiltrados_PesquisamEFiltramDeNovo()
        {
            Pesquisar("camisa");
            Tocar("(FiltroNovo.png)");
            Tocar("Treino |");
            Tocar("(Aplicar Filtro)");
            Assert.IsType<FiltoProduto>(Topo);
            Assert.Equal(new[] { "CAMISA TREINO" }, Produtos);
            Assert.Contains("1 item", Tela);

            Digitar("Procurar", "bermuda");
            Assert.Equal("Pesquisa / bermuda", Topo.Title);
            Assert.Equal(new[] { "BERMUDA TREINO", "BERMUDA PASSEIO" }, Produtos);

            Tocar("(FiltroNovo.png)");
            Tocar("Casual |");
            Tocar("(Aplicar Filtro)");
            Assert.Equal(new[] { "BERMUDA PASSEIO" }, Produtos);
        }

        [Fact]
        public void Detalhe_MostraFotosDadosMaisVistosEUltimosDoUsuario()
        {
            // A fresh client code starts with an empty "last viewed" list, so the first detail
            // must not show that section.
            Abrir(NovoCliente().ToString());
            Tocar("Home");
            Digitar("Procurar", "camisa");
            Tocar("CAMISA TREINO");

            var tela = Tela;
            Assert.Contains("103-P01.jpg", tela);
            Assert.DoesNotContain("103-P02.jpg", tela);
            // Each expected text is checked with a newline after it, so it must appear as a whole
            // line of the screen.
            foreach (var linha in new[] { "R$149,90", "Fornecedor: NEGRA - Cod:PDV-103", "Tamanho: P", "Cor: Branco", "Linha: Treino", "Ano: 2023", "Departamento: CAMISAS", "Camisa leve para treino.", "Os Mais Vistos" })
                Assert.Contains(linha + Environment.NewLine, tela);
            Assert.DoesNotContain("PROMOÇÃO", tela);
            Assert.DoesNotContain("Ultimos Vizualizados", tela);
            Voltar();

            // The second detail lists the first product under "Ultimos Vizualizados". Only its
            // first photo is shown, and this product shows the promotion tag.
            Tocar("CAMISA RETRÔ");
            tela = Tela;
            Assert.Contains("104-P02.jpg", tela);
            Assert.DoesNotContain("104-P03.jpg", tela);
            Assert.Contains("PROMOÇÃO" + Environment.NewLine, tela);
            var elementos = tel.Elementos();
            var ultimo = elementos[elementos.FindIndex(e => e.Texto == "Ultimos Vizualizados") + 1];
            Assert.Equal("CAMISA TREINO | R$149,90", ultimo.Texto);

            // Tapping the last-viewed entry opens that product, and X closes the detail back to
            // the search results.
            ultimo.Tocar();
            Assentar();
            Assert.Equal("CAMISA TREINO", tel.Elementos()[1].Texto);
            Tocar("(X)");
            Assert.IsType<PesquisaProduto>(Topo);

            // Um produto que a loja não tem mais: avisa e o X fecha.
            tel.App.MainPage.Navigation.PushModalAsync(new DetalheProduto("999"));
            Assentar();
            Assert.StartsWith("Erro: ", Alerta());
            Tocar("(X)");
            Assert.IsType<PesquisaProduto>(Topo);
        }

        [Fact]
        public void WhatsApp_RegistraEAbreAConversaComOCodigoDoProduto()
        {
            var cliente = NovoCliente();
            Abrir(cliente.ToString());
            Tocar("Destaques");
            Tocar("CAMISA OFICIAL I");
            Tocar("(Garanta já pelo WhatsApp)");

            // The store must have exactly one LogWhatsApp record for this client, for product 101.
            // The only opened link, once decoded, ends with that product's supplier code.
            Assert.Equal(101, Assert.Single(loja.Registros("LogWhatsApp", cliente)).GetProperty("Produto").GetInt32());
            var conversa = Assert.Single(Plataforma.Aberturas);
            Assert.StartsWith("https://wa.me/?text=", conversa);
            Assert.EndsWith("código : PDV-101", Uri.UnescapeDataString(conversa));
        }
    }
}
