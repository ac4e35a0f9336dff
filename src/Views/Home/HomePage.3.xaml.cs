using Com.OneSignal;
using ImageCircle.Forms.Plugin.Abstractions;
using Newtonsoft.Json;
using lorsaRa.Helpers;
using lorsaRa.Model;
using lorsaRa.Services;
using lorsaRa.Views.Appp;
using lorsaRa.Views.Toque;
using Plugin.Connectivity;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        #region Constructors
        /// <summary>
        /// Parameterless constructor also hooks OneSignal's ids-available callback; the handler
        /// body is empty, so the ids it receives are discarded here.
        /// </summary>
        public HomePage()
        {
            InitializeComponent();
            OneSignal.Current.IdsAvailable(async (userID, pushToken) =>
            {
            });
        }

        /// <summary>
        /// The flag argument is never read; this overload differs only in skipping the OneSignal
        /// registration.
        /// </summary>
        public HomePage(bool flag)
        {
            InitializeComponent();
        }


        /// <summary>
        /// Routes a tapped circle image by its AutomationId: "Fornecedor_3" opens the fourth brand,
        /// otherwise "Deptos_3" opens the fourth department.
        /// </summary>
        public void OnGestureTapClicked(object sender, EventArgs e)
        {
            if (sender is CircleImage circleImage)
            {
                if (circleImage.AutomationId.Contains("Fornecedor_"))
                {
                    // The suffix after the prefix must be a plain integer within the brand list;
                    // otherwise Convert.ToInt32 throws FormatException or indexing throws
                    // ArgumentOutOfRangeException.
                    NavigationService.pushTagPage(ListaMarcasFornecedores.Marca.ToList()[Convert.ToInt32(circleImage.AutomationId.Replace("Fornecedor_", string.Empty))], false);
                }
                else
                {
                    // Any id without "Fornecedor_" lands here, so it must carry the "Deptos_"
                    // prefix and a valid department index.
                    NavigationService.pushTagPage(ListaClassificacaoe.Classificacao.ToList()[Convert.ToInt32(circleImage.AutomationId.Replace("Deptos_", string.Empty))], false);
                }
            }
        }
        #endregion Constructors

        /// <summary>
        /// Built once and shared as a static field; each instance is a 70-wide image cell spanning
        /// two 35-high rows beside name and location.
        /// </summary>
        private static readonly DataTemplate ColecaoItemTemplate = new DataTemplate(() =>
        {
            var grid = new Grid { Padding = new Thickness(10) };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(35) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(35) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

            var imagem = new Image
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 60,
                WidthRequest = 60
            };
            Grid.SetRowSpan(imagem, 2);
            imagem.SetBinding(Image.SourceProperty, "ImageUrl");
            grid.Children.Add(imagem);

            var lbNome = new Label
            {
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            Grid.SetColumn(lbNome, 1);
            lbNome.SetBinding(Label.TextProperty, "Name");
            grid.Children.Add(lbNome);

            var lbLocal = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                FontAttributes = FontAttributes.Italic,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(lbLocal, 1);
            Grid.SetColumn(lbLocal, 1);
            lbLocal.SetBinding(Label.TextProperty, "Location");
            grid.Children.Add(lbLocal);

            return grid;
        });
    }
}
