/*
 * Builds in code the item templates for a product detail page: one for an image carousel and one
 * for a product card. The carousel template binds each item itself as an image URI. The product
 * template binds each item's ProdutoUrl, Descricao and ValorNovo. DataTemplate calls each factory
 * lambda to create a fresh layout per item.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Produtos.Detalhes
{
    public partial class DetalheProduto : ContentPage
    {
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private DataTemplate CriarTemplateCarrossel()
        {
            return new DataTemplate(() =>
            {
                var imagem = new Image
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Aspect = Aspect.AspectFit
                };

                // Downloaded images stay cached for one day, so a URI shown again within that time
                // is read from the cache rather than fetched again.
                var fonte = new UriImageSource
                {
                    CacheValidity = TimeSpan.FromDays(1),
                    CachingEnabled = true
                };
                // The "." path binds the whole item, so each carousel item must be a value that
                // UriProperty accepts, such as a Uri.
                fonte.SetBinding(UriImageSource.UriProperty, ".");
                imagem.Source = fonte;

                var layout = new StackLayout();
                layout.Children.Add(imagem);
                return layout;
            });
        }

        private DataTemplate CriarTemplateProduto()
        {
            return new DataTemplate(() =>
            {
                var grade = new Grid
                {
                    Padding = new Thickness(5)
                };
                // The fixed rows are 250 and 60 units tall, so the 200×200 image fits in the first
                // row with 50 units to spare.
                grade.RowDefinitions.Add(new RowDefinition { Height = new GridLength(250) });
                grade.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });

                var imagem = new Image
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    WidthRequest = 200,
                    HeightRequest = 200
                };
                imagem.SetBinding(Image.SourceProperty, "ProdutoUrl");
                Grid.SetRow(imagem, 0);
                grade.Children.Add(imagem);

                var pilha = new StackLayout();
                // The stack fills the 60-unit second row and shows the description above the
                // price.
                Grid.SetRow(pilha, 1);

                var lbDescricao = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14,
                    WidthRequest = 200
                };
                Grid.SetColumn(lbDescricao, 1);
                lbDescricao.SetBinding(Label.TextProperty, "Descricao");
                pilha.Children.Add(lbDescricao);

                var lbValor = new Label
                {
                    TextColor = Color.DarkRed,
                    VerticalOptions = LayoutOptions.Start,
                    FontAttributes = FontAttributes.Italic
                };
                // The bound value is displayed as is, because no StringFormat is set.
                lbValor.SetBinding(Label.TextProperty, "ValorNovo");
                Grid.SetRow(lbValor, 1);
                Grid.SetColumn(lbValor, 1);
                pilha.Children.Add(lbValor);

                grade.Children.Add(pilha);
                return grade;
            });
        }
    }
}
