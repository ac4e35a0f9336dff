/*
 * Partial HomePage holding the tap handlers that take the user from the home screen to
 * departments, banner products, carousel products, brands and search results, plus the routine
 * that fills the six carousel product cards. Every handler first writes "0" to the
 * "atualizarPagina" preference and then navigates. Department, banner and brand handlers also
 * await a log call with the parsed client code before navigating. Departments, brands and search
 * are pushed onto the navigation stack, while banner and carousel products open as modal pages.
 */
using lorsaRa.Controls;
using lorsaRa.Models;
using lorsaRa.Views.Home;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Home
{
    public partial class HomePage : ContentPage
    {
        //Departamentos
        async void btDPNavi3(object sender, EventArgs e)
        {

            // Written before any await, so the preference is set even if the log call or
            // navigation below fails.
            Preferences.Set("atualizarPagina", "0");

            // int.Parse throws on a non-numeric cliente, and the throw happens before AddLog runs.
            // The log is awaited before the push, so the page opens only after logging finishes,
            // and a failing log call stops the navigation.
            await LogDepartamentosControls.AddLog(int.Parse(cliente), codcir3);

            // The label text and the code go together, so this DP page gets the name shown on the
            // third circle and the code kept for it.
            await Navigation.PushAsync(new Produtos.Departamentos.DP(lbCir3.Text, codcir3));

        }
        /// <summary>
        /// Same steps as btDPNavi3, using the fourth circle's label and code.
        /// </summary>
        async void btDPNavi4(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await LogDepartamentosControls.AddLog(int.Parse(cliente), codcir4);

            await Navigation.PushAsync(new Produtos.Departamentos.DP(lbCir4.Text, codcir4));

        }
        /// <summary>
        /// Same steps as btDPNavi3, using the fifth circle's label and code.
        /// </summary>
        async void btDPNavi5(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await LogDepartamentosControls.AddLog(int.Parse(cliente), codcir5);

            await Navigation.PushAsync(new Produtos.Departamentos.DP(lbCir5.Text, codcir5));

        }
        /// <summary>
        /// Same steps as btDPNavi3, using the sixth circle's label and code.
        /// </summary>
        async void btDPNavi6(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await LogDepartamentosControls.AddLog(int.Parse(cliente), codcir6);

            await Navigation.PushAsync(new Produtos.Departamentos.DP(lbCir6.Text, codcir6));

        }

        /*FIM DEPARTAMENTOS*/

        /* BANNERS_BLOCO */

        async void btBannerNav1(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            // The banner value is trimmed and then parsed, so a value of " 123 " is logged as 123.
            // The second argument is the constant 1 in all four banner handlers.
            await LogBannersControl.AddLog(int.Parse(cliente), 1, int.Parse(banner1.ToString().Trim()));

            // The same trimmed text, "123" in that example, is what the product detail page
            // receives. It opens modally, unlike the department and brand pages.
            await Navigation.PushModalAsync(new Produtos.Detalhes.DetalheProduto(banner1.ToString().Trim()));
        }
        /// <summary>
        /// Same steps as btBannerNav1, using banner2.
        /// </summary>
        async void btBannerNav2(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await LogBannersControl.AddLog(int.Parse(cliente), 1, int.Parse(banner2.ToString().Trim()));

            await Navigation.PushModalAsync(new Produtos.Detalhes.DetalheProduto(banner2.ToString().Trim()));
        }
        /// <summary>
        /// Same steps as btBannerNav1, using banner3.
        /// </summary>
        async void btBannerNav3(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await LogBannersControl.AddLog(int.Parse(cliente), 1, int.Parse(banner3.ToString().Trim()));

            await Navigation.PushModalAsync(new Produtos.Detalhes.DetalheProduto(banner3.ToString().Trim()));
        }
        /// <summary>
        /// Same steps as btBannerNav1, using banner4.
        /// </summary>
        async void btBannerNav4(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await LogBannersControl.AddLog(int.Parse(cliente), 1, int.Parse(banner4.ToString().Trim()));

            await Navigation.PushModalAsync(new Produtos.Detalhes.DetalheProduto(banner4.ToString().Trim()));
        }
        //* _BANNERS_BLOCO_ *//

        /* PRODUTOS_CARROSEL */

        async void btProduto1(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            // Carousel taps write no log, unlike banners. The trimmed product code goes straight
            // to the modal detail page.
            await Navigation.PushModalAsync(new Produtos.Detalhes.DetalheProduto(produto1.ToString().Trim()));

        }
        /// <summary>
        /// Same steps as btProduto1, using produto2. The same holds for the handlers down to
        /// btProduto6.
        /// </summary>
        async void btProduto2(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await Navigation.PushModalAsync(new Produtos.Detalhes.DetalheProduto(produto2.ToString().Trim()));

        }
        async void btProduto3(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await Navigation.PushModalAsync(new Produtos.Detalhes.DetalheProduto(produto3.ToString().Trim()));

        }
        async void btProduto4(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await Navigation.PushModalAsync(new Produtos.Detalhes.DetalheProduto(produto4.ToString().Trim()));
        }
        async void btProduto5(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await Navigation.PushModalAsync(new Produtos.Detalhes.DetalheProduto(produto5.ToString().Trim()));

        }
        async void btProduto6(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await Navigation.PushModalAsync(new Produtos.Detalhes.DetalheProduto(produto6.ToString().Trim()));

        }
        //* _PRODUTOS_CARROSEL_*//

        /* MARCAS */

        async void btFornecedorNav1(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            // marca1 must be numeric. It is parsed here for the log and parsed again for the page,
            // and a parse failure stops both.
            await LogFornecedorControls.AddLog(int.Parse(cliente), int.Parse(marca1));

            // The Marca page receives the brand's display name together with its numeric code.
            await Navigation.PushAsync(new Produtos.Marcas.Marca(nomemarca1, int.Parse(marca1)));

        }

        /// <summary>
        /// Same steps as btFornecedorNav1, using the second brand's name and code. The handlers
        /// down to btFornecedorNav6 follow the same pattern.
        /// </summary>
        async void btFornecedorNav2(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await LogFornecedorControls.AddLog(int.Parse(cliente), int.Parse(marca2));

            await Navigation.PushAsync(new Produtos.Marcas.Marca(nomemarca2, int.Parse(marca2)));

        }
        async void btFornecedorNav3(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await LogFornecedorControls.AddLog(int.Parse(cliente), int.Parse(marca3));

            await Navigation.PushAsync(new Produtos.Marcas.Marca(nomemarca3, int.Parse(marca3)));

        }
        async void btFornecedorNav4(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await LogFornecedorControls.AddLog(int.Parse(cliente), int.Parse(marca4));

            await Navigation.PushAsync(new Produtos.Marcas.Marca(nomemarca4, int.Parse(marca4)));

        }
        async void btFornecedorNav5(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await LogFornecedorControls.AddLog(int.Parse(cliente), int.Parse(marca5));

            await Navigation.PushAsync(new Produtos.Marcas.Marca(nomemarca5, int.Parse(marca5)));

        }
        async void btFornecedorNav6(object sender, EventArgs e)
        {
            Preferences.Set("atualizarPagina", "0");

            await LogFornecedorControls.AddLog(int.Parse(cliente), int.Parse(marca6));

            await Navigation.PushAsync(new Produtos.Marcas.Marca(nomemarca6, int.Parse(marca6)));

        }
        /* _MARCAS_ */

        async void DescCarroselProduto()
        {
            try
            {
                // One ProdutosCarroselHome instance serves all six lookups. Each call below is
                // awaited in turn, so the six requests run one after another, not in parallel.
                var detalhes = new lorsaRa.Controls.ProdutosCarroselHome();

                await detalhes.GetProdutosPortugues(produto1.ToString().Trim());

                // Each item overwrites the same two labels, so if the lookup returns several
                // items, the last item's description and price stay visible.
                foreach (var produto in detalhes._produtos)
                {
                    Preferences.Set("atualizarPagina", "0");

                    txtDesacricaoPro1.Text = produto.Descricao.ToString();
                    txtValorPro1.Text = produto.ValorNovo.ToString();

                }

                // The second card is filled from the second carousel code, following the same
                // steps as the first card.
                await detalhes.GetProdutosPortugues(produto2.ToString().Trim());

                foreach (var produto in detalhes._produtos)
                {
                    Preferences.Set("atualizarPagina", "0");

                    txtDesacricaoPro2.Text = produto.Descricao.ToString();
                    txtValorPro2.Text = produto.ValorNovo.ToString();

                }

                await detalhes.GetProdutosPortugues(produto3.ToString().Trim());

                foreach (var produto in detalhes._produtos)
                {
                    Preferences.Set("atualizarPagina", "0");

                    txtDesacricaoPro3.Text = produto.Descricao.ToString();
                    txtValorPro3.Text = produto.ValorNovo.ToString();

                }

                await detalhes.GetProdutosPortugues(produto4.ToString().Trim());

                foreach (var produto in detalhes._produtos)
                {
                    Preferences.Set("atualizarPagina", "0");

                    txtDesacricaoPro4.Text = produto.Descricao.ToString();
                    txtValorPro4.Text = produto.ValorNovo.ToString();

                }

                await detalhes.GetProdutosPortugues(produto5.ToString().Trim());

                foreach (var produto in detalhes._produtos)
                {
                    Preferences.Set("atualizarPagina", "0");

                    txtDesacricaoPro5.Text = produto.Descricao.ToString();
                    txtValorPro5.Text = produto.ValorNovo.ToString();

                }

                await detalhes.GetProdutosPortugues(produto6.ToString().Trim());
                foreach (var produto in detalhes._produtos)
                {
                    Preferences.Set("atualizarPagina", "0");

                    txtDesacricaoPro6.Text = produto.Descricao.ToString();
                    txtValorPro6.Text = produto.ValorNovo.ToString();

                }

                // The loading image and spinner are hidden, and Visivel runs, only once all six
                // lookups have finished without an exception.
                imgCarregando.IsVisible = false;
                actCarregando.IsVisible = false;

                Visivel();
            }
            catch (Exception ex)
            {
                // Any failure in any of the six lookups jumps here. Cards filled before the
                // failure keep their text, and the loading indicators stay visible.
                await DisplayAlert("Erro", ex.Message, "ok");
            }
        }

        async void btPesquisa_Completed(object sender, EventArgs e)
        {
            // The null-conditional Trim treats null, empty and whitespace-only text alike. In that
            // case the handler only sets the preference and does not navigate.
            if (string.IsNullOrEmpty(btPesquisa.Text?.Trim()))
            {
                Preferences.Set("atualizarPagina", "0");

            }
            else
            {
                Preferences.Set("atualizarPagina", "0");

                // The search term is trimmed and upper-cased, so " abc " is passed as "ABC", and 1
                // is passed as the second argument.
                await Navigation.PushAsync(new Produtos.ProdBtPesquisa.PesquisaProduto(btPesquisa.Text.Trim().ToUpper(), 1));

                // The box is cleared only after the push has been awaited, so the search results
                // page still received the term.
                btPesquisa.Text = "";
            }
        }
    }
}
