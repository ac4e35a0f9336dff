using lorsaRa.Services;
using lorsaRa.Viewmodels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Produtos.Detalhes {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class DetalheProduto : ContentPage {

		public DetalheProduto () {
			InitializeComponent ();
		}

		/// <summary>
		/// Builds each item's layout in code. The lambda runs once per item, so every item gets its
		/// own Grid and views, bound to that item's context.
		/// </summary>
		static DataTemplate CriarTemplateProduto () {
			return new DataTemplate (() => {
				var grid = new Grid { Padding = new Thickness (5) };
				// Row 0 is 250 high to hold the 200x200 picture. Row 1 is 60 high for the
				// description and the price.
				grid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (250) });
				grid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (60) });

				var imagem = new Image {
					Aspect = Aspect.AspectFit,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					WidthRequest = 200,
					HeightRequest = 200
				};
				// Binding paths are matched by name on the item's BindingContext. If one of these
				// properties is renamed, its view is left blank without an error.
				imagem.SetBinding (Image.SourceProperty, "ProdutoUrl");
				Grid.SetRow (imagem, 0);
				grid.Children.Add (imagem);

				// Children stack in the order they are added, so the description appears above the
				// price.
				var pilha = new StackLayout ();
				Grid.SetRow (pilha, 1);

				var descricao = new Label {
					VerticalOptions = LayoutOptions.Center,
					FontAttributes = FontAttributes.Bold,
					FontSize = 14,
					WidthRequest = 200
				};
				Grid.SetColumn (descricao, 1);
				descricao.SetBinding (Label.TextProperty, "Descricao");
				pilha.Children.Add (descricao);

				var valor = new Label {
					TextColor = Color.DarkRed,
					VerticalOptions = LayoutOptions.Start,
					FontAttributes = FontAttributes.Italic
				};
				valor.SetBinding (Label.TextProperty, "ValorNovo");
				Grid.SetRow (valor, 1);
				Grid.SetColumn (valor, 1);
				pilha.Children.Add (valor);

				grid.Children.Add (pilha);
				return grid;
			});
		}
	}
}
