/*
 * Holds a HomePage constructor that only loads the XAML, and a static cell template for a
 * collection. The template places an image beside two truncated labels and binds them by property
 * name, so each item must expose ImageUrl, Name and Location.
 */
using Newtonsoft.Json;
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
        /// The flag argument is never read; this overload differs only in skipping the OneSignal
        /// registration.
        /// </summary>
        public HomePage(bool flag)
        {
            InitializeComponent();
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
            // The text column is a fixed 80 wide, so longer names and locations are cut with an
            // ellipsis rather than widening the cell.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

            var imagem = new Image
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 60,
                WidthRequest = 60
            };
            // The 60-square image sits in the 70-wide column across both 35-high rows, leaving
            // room around it.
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
            // Row 1 with End alignment keeps the location against the bottom of the cell, under
            // the bold name in row 0.
            Grid.SetRow(lbLocal, 1);
            Grid.SetColumn(lbLocal, 1);
            lbLocal.SetBinding(Label.TextProperty, "Location");
            grid.Children.Add(lbLocal);

            return grid;
        });
    }
}
