/*
 * Menu page whose constructor starts the load without awaiting it, so the list fills only after
 * the status call ends, whether it succeeds or fails. Tapping an item creates the page named by
 * its TargetType and pushes it.
 */
using lorsaRa.Controls;
using lorsaRa.Models;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPageLogin : ContentPage
    {
        public MainPageLogin()
        {
            InitializeComponent();
            Title = "Menu";
            inicio();
        }

        // As páginas adicionais só entram no menu quando StatusPaginas as liga.
        private async void inicio()
        {
            try
            {
                // A failure here is only shown in an alert; the menu is still built from whatever
                // the preferences already hold.
                await new StatusPaginaControls().GetStatusPagina();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Erro", ex.Message, "ok");
            }

            var itens = new List<MasterPageItem>
            {
                new MasterPageItem { id = 1, Title = "Home", TargetType = typeof(Home.HomePage) },
                new MasterPageItem { id = 2, Title = "Departamentos", TargetType = typeof(Produtos.FiltrosDP.FiltrosDP) },
                new MasterPageItem { id = 3, Title = "Destaques", TargetType = typeof(Produtos.Prod.DetProduto) }
            };
            var adicionais = new[] { typeof(PaginaAdicional1.PaginaAdd1), typeof(PaginaAdicional2.PaginaAdd2), typeof(PaginaAdicional3.PaginaAdd3) };
            // Slot n is added when preference "pagina" + n is "1", titled from "descricaoPagina" +
            // n with id 3 + n; if only pagina2 is "1", the ids are 1, 2, 3, 5, 7, 8.
            for (int n = 1; n <= adicionais.Length; n++)
            {
                if (Preferences.Get("pagina" + n, string.Empty) == "1")
                    itens.Add(new MasterPageItem { id = 3 + n, Title = Preferences.Get("descricaoPagina" + n, string.Empty), TargetType = adicionais[n - 1] });
            }
            itens.Add(new MasterPageItem { id = 7, Title = "Sobre a Loja", TargetType = typeof(Sobre.SobrePage) });
            itens.Add(new MasterPageItem { id = 8, Title = "Atendimento", TargetType = typeof(Atendimento.Atendimento) });

            listaMenu.ItemsSource = itens;
        }

        private async void listaMenu_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as MasterPageItem;
            // Activator needs a public parameterless constructor on each target type.
            await Navigation.PushAsync((Page)Activator.CreateInstance(item.TargetType));
        }

        private void listaMenu_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection removes the highlight so the same row can be chosen again.
            listaMenu.SelectedItem = null;
        }
    }
}
