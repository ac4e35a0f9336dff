/*
 * Builds the product detail page in code and keeps each control in a field so other members can
 * set it. A three-row star grid holds the top bar, a scrolling area with image carousel and detail
 * grid, and the WhatsApp bar. It must run only once per page, as adding a resource key twice
 * throws.
 */
namespace lorsaRa.Views.Produtos.Detalhes {
    using System.Collections.Generic;
    using Xamarin.Forms;

    public partial class DetalheProduto : ContentPage {
        /// <summary>
        /// Builds the whole page in code; several controls start hidden, and the loading logo
        /// overlays rows 0 to 4.
        /// </summary>
        private void InitializeComponent() {
            BackgroundColor = Color.White;
            Resources.Add("AppBackgroundColor", Color.FromHex("#EEEEEE"));
            Resources.Add("Textos", Color.Black);
            Resources.Add("TextoTitulo", Color.Red);
            Resources.Add("Vermelho", Color.FromHex("#F31D1F"));
            Resources.Add("VermelhoClaro", Color.FromHex("#CCCCCC"));
            Resources.Add("Preto", Color.Black);
            Resources.Add("BarraSuperior", Color.DarkRed);
            Resources.Add("Branco", Color.White);

            var layoutRaiz = new StackLayout();
            var scroll = new ScrollView { Orientation = ScrollOrientation.Vertical };
            var gradeProdutos = new Grid();
            var pilhaProdutos = new StackLayout();

            grMain = new Grid();
            grMain.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.23, GridUnitType.Star) });
            grMain.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.5, GridUnitType.Star) });
            grMain.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.1, GridUnitType.Star) });

            // Top bar
            var margemBarra = new OnPlatform<Thickness>();
            margemBarra.Platforms.Add(new On { Platform = new List<string> { Device.iOS }, Value = new Thickness(0, 0, 0, 0) });
            margemBarra.Platforms.Add(new On { Platform = new List<string> { Device.Android }, Value = new Thickness(0, -45, 0, 0) });

            grBarraSuperior = new Grid {
                BackgroundColor = (Color)Resources["BarraSuperior"],
                Margin = margemBarra
            };
            Grid.SetRow(grBarraSuperior, 0);
            Grid.SetColumn(grBarraSuperior, 0);
            Grid.SetColumnSpan(grBarraSuperior, 3);
            grBarraSuperior.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grBarraSuperior.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grBarraSuperior.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            grBarraSuperior.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60, GridUnitType.Star) });

            btFecharModal = new Button {
                HeightRequest = 35,
                WidthRequest = 50,
                FontSize = 25,
                Padding = new Thickness(2),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontFamily = "Verdana",
                TextColor = Color.White,
                Margin = new Thickness(0, 15, 0, 0),
                Text = "X",
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(btFecharModal, 0);
            Grid.SetRowSpan(btFecharModal, 2);
            btFecharModal.Clicked += btFecharModal_Clicked;
            grBarraSuperior.Children.Add(btFecharModal);

            txtDescricao = new Label {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 20,
                TextColor = (Color)Resources["Branco"],
                IsVisible = false
            };
            Grid.SetRow(txtDescricao, 1);
            Grid.SetColumn(txtDescricao, 1);
            grBarraSuperior.Children.Add(txtDescricao);
            grMain.Children.Add(grBarraSuperior);

            // Scrollable content
            Grid.SetRow(scroll, 1);
            Grid.SetColumn(scroll, 0);
            Grid.SetColumnSpan(scroll, 3);

            grPrincipal = new Grid();
            grPrincipal.RowDefinitions.Add(new RowDefinition { Height = new GridLength(350) });
            grPrincipal.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
            grPrincipal.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15) });
            grPrincipal.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grPrincipal.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            grPrincipal.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5) });
            grPrincipal.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grPrincipal.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5) });

            indicatorView = new IndicatorView {
                IndicatorColor = Color.LightGray,
                SelectedIndicatorColor = Color.DarkGray,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(indicatorView, 1);
            Grid.SetRow(indicatorView, 1);

            CarroselProdutos = new CarouselView {
                IndicatorView = indicatorView,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(CarroselProdutos, 0);
            Grid.SetColumnSpan(CarroselProdutos, 3);
            Grid.SetRow(CarroselProdutos, 0);
            CarroselProdutos.ItemTemplate = CriarTemplateCarrossel();
            grPrincipal.Children.Add(CarroselProdutos);
            grPrincipal.Children.Add(indicatorView);

            Barra = new Grid {
                Margin = new Thickness(25, 6, 25, 6),
                BackgroundColor = (Color)Resources["VermelhoClaro"],
                IsVisible = false
            };
            Grid.SetRow(Barra, 2);
            Grid.SetColumn(Barra, 1);
            grPrincipal.Children.Add(Barra);

            // Loading overlay
            var carregamento = new RelativeLayout {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(carregamento, 0);
            Grid.SetColumnSpan(carregamento, 3);
            Grid.SetRow(carregamento, 0);
            Grid.SetRowSpan(carregamento, 5);

            var pilhaCarregando = new StackLayout();
            imgCarregando = new Image { Source = ImageSource.FromFile("LogoLojaCarregando.png") };
            pilhaCarregando.Children.Add(imgCarregando);
            actCarregando = new ActivityIndicator {
                Color = Color.DarkRed,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsVisible = true,
                IsRunning = true
            };
            pilhaCarregando.Children.Add(actCarregando);
            ((ICollection<View>)carregamento.Children).Add(pilhaCarregando);
            grPrincipal.Children.Add(carregamento);

            // Product details
            Grid.SetColumn(gradeProdutos, 1);
            Grid.SetRow(gradeProdutos, 3);

            grProdutos = new Grid { IsVisible = false };
            grProdutos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            for (int i = 0; i < 8; i++) {
                grProdutos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });
            }
            grProdutos.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grProdutos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(35) });
            grProdutos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(350) });
            grProdutos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(35) });
            grProdutos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(350) });

            Label CriarDetalhe(int linha, double tamanho, string cor) {
                var label = new Label {
                    FontSize = tamanho,
                    TextColor = (Color)Resources[cor]
                };
                Grid.SetRow(label, linha);
                grProdutos.Children.Add(label);
                return label;
            }

            txtValor = new Label {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 25,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = (Color)Resources["Vermelho"]
            };
            Grid.SetRow(txtValor, 0);
            grProdutos.Children.Add(txtValor);

            txtFornecedorEPdv = CriarDetalhe(1, 16, "Preto");
            txtTamanhos = CriarDetalhe(2, 16, "Preto");
            txtLinha = CriarDetalhe(3, 16, "Preto");
            txtCor = CriarDetalhe(4, 16, "Preto");
            txtLi = CriarDetalhe(5, 16, "Preto");
            txtAno = CriarDetalhe(6, 16, "Preto");
            txtDepartamento = CriarDetalhe(7, 16, "Preto");
            txtPromocao = CriarDetalhe(8, 20, "Vermelho");
            txtTexto = CriarDetalhe(9, 16, "Preto");

            lbMaisVistos = new Label {
                Text = "Os Mais Vistos",
                FontSize = 24,
                TextColor = Color.DarkRed,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(lbMaisVistos, 10);
            grProdutos.Children.Add(lbMaisVistos);

            listaProduto = new CollectionView {
                ItemsLayout = LinearItemsLayout.Horizontal,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                SelectionMode = SelectionMode.Single
            };
            Grid.SetRow(listaProduto, 11);
            listaProduto.SelectionChanged += listaProduto_SelectionChanged;
            listaProduto.ItemTemplate = CriarTemplateProduto();
            grProdutos.Children.Add(listaProduto);

            lbUltimosVizualizados = new Label {
                Text = "Ultimos Vizualizados",
                FontSize = 24,
                TextColor = Color.DarkRed,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(lbUltimosVizualizados, 12);
            grProdutos.Children.Add(lbUltimosVizualizados);

            listaProdutoUsuario = new CollectionView {
                ItemsLayout = LinearItemsLayout.Horizontal,
                WidthRequest = 150,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                SelectionMode = SelectionMode.Single
            };
            Grid.SetRow(listaProdutoUsuario, 13);
            listaProdutoUsuario.SelectionChanged += listaProduto_usuario_SelectionChanged;
            listaProdutoUsuario.ItemTemplate = CriarTemplateProduto();
            grProdutos.Children.Add(listaProdutoUsuario);

            pilhaProdutos.Children.Add(grProdutos);
            gradeProdutos.Children.Add(pilhaProdutos);
            grPrincipal.Children.Add(gradeProdutos);
            scroll.Content = grPrincipal;
            grMain.Children.Add(scroll);

            // WhatsApp bar
            gridWhatsaap = new Grid { HeightRequest = 50 };
            Grid.SetRow(gridWhatsaap, 2);
            Grid.SetColumn(gridWhatsaap, 0);
            Grid.SetColumnSpan(gridWhatsaap, 3);

            btWhatsApp = new Button {
                TextColor = Color.White,
                Text = "Garanta já pelo WhatsApp",
                IsVisible = false,
                Margin = new Thickness(0),
                BackgroundColor = Color.Green
            };
            btWhatsApp.Clicked += btWhatsApp_Clicked;
            gridWhatsaap.Children.Add(btWhatsApp);
            grMain.Children.Add(gridWhatsaap);

            layoutRaiz.Children.Add(grMain);
            Content = layoutRaiz;
        }

        private Grid grMain;
        private Grid grBarraSuperior;
        private Button btFecharModal;
        private Label txtDescricao;
        private Grid grPrincipal;
        private IndicatorView indicatorView;
        private CarouselView CarroselProdutos;
        private Grid Barra;
        private Image imgCarregando;
        private ActivityIndicator actCarregando;
        /// <summary>
        /// Rows: value at 0, detail labels at 1 to 9, then the list titles and horizontal lists at
        /// 10 to 13.
        /// </summary>
        private Grid grProdutos;
        private Label txtValor;
        private Label txtFornecedorEPdv;
        private Label txtTamanhos;
        private Label txtLinha;
        private Label txtCor;
        private Label txtLi;
        private Label txtAno;
        private Label txtDepartamento;
        private Label txtPromocao;
        private Label txtTexto;
        private Label lbMaisVistos;
        private Label lbUltimosVizualizados;
        private CollectionView listaProduto;
        private CollectionView listaProdutoUsuario;
        private Grid gridWhatsaap;
        private Button btWhatsApp;
    }
}
