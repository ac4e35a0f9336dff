/*
 * Home page of a storefront app. The constructor hides all content and checks connectivity.
 * Offline, it swaps the app's main page for an offline page; otherwise it gives three DataTables
 * fixed column layouts and starts the async load in BannerPortugues. That load passes each table
 * to a Banners method and reads back the returned table by fixed row and column indexes into
 * fields and labels. It then sets image sources from those fields, calls DescCarroselProduto and
 * reveals the content. The department tap handlers use the codes captured during that load to log
 * the tap and open a DP page.
 */
using Com.OneSignal;
using Xamarin.Forms;
using System;
using lorsaRa.Views;
using Xamarin.Essentials;
using System.Data;
using lorsaRa.Views.Produtos;
using lorsaRa.Views.Produtos.Departamentos;
using lorsaRa.Controls;
using System.Net.Http;

namespace lorsaRa.Views.Home
{
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// Hold the text of row 0, columns 0–3 of the banner table; ImagensPortugues builds the
        /// banner images from fixed URLs rather than from these values.
        /// </summary>
        object banner1;
        object banner2;
        object banner3;
        object banner4;
        /// <summary>
        /// Product codes from row 0, columns 4–9 of the banner table; ImagensPortugues trims them
        /// into the product image URLs, so they must be assigned before it runs.
        /// </summary>
        object produto1;
        object produto2;
        object produto3;
        object produto4;
        object produto5;
        object produto6;
        /// <summary>
        /// Brand codes come from the even columns of the brand table's first row: marca1 from
        /// column 0 through marca6 from column 10.
        /// </summary>
        string marca1;
        string marca2;
        string marca3;
        string marca4;
        string marca5;
        string marca6;
        /// <summary>
        /// Brand names come from the odd columns of the same row, so slot n pairs code column
        /// 2(n-1) with name column 2n-1.
        /// </summary>
        string nomemarca1;
        string nomemarca2;
        string nomemarca3;
        string nomemarca4;
        string nomemarca5;
        string nomemarca6;
        /// <summary>
        /// Gets ten columns in the constructor and is passed, schema included, to the Banners call,
        /// whose returned table replaces this field.
        /// </summary>
        DataTable dt = new DataTable();
        /// <summary>
        /// Two columns, Dp and Cod, read one department per row; the load expects at least six
        /// rows.
        /// </summary>
        DataTable dt2 = new DataTable();
        /// <summary>
        /// Twelve columns of alternating code and name pairs, read from the first row only.
        /// </summary>
        DataTable dt3 = new DataTable();
        /// <summary>
        /// Read once when the page is created; it is empty if no "usuario" preference exists, and
        /// int.Parse in the tap handlers then throws.
        /// </summary>
        String cliente = Preferences.Get("usuario", String.Empty);
        /// <summary>
        /// Defaults 1–6 stay in place if the load fails before the codes are parsed, and the tap
        /// handlers then navigate with these defaults.
        /// </summary>
        int codcir1 = 1;
        int codcir2 = 2;
        int codcir3 = 3;
        int codcir4 = 4;
        int codcir5 = 5;
        int codcir6 = 6;

        public HomePage()
        {
            InitializeComponent();
            OneSignal.Current.IdsAvailable(async (userID, pushToken) =>
            {
            });

            // Content stays hidden while the load runs; Visivel shows it only on the success path.
            Invisivel();

            // The same preference is reset to "0" in each department handler before navigation.
            Preferences.Set("atualizarPagina", "0");
         
            // A result of 0 replaces the whole main page with a navigation page rooted at
            // MainPageSemConexao, so the table setup and data load below never run.
            if (VerificarInternet.Conexao() == 0)
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());
            else
            {
                // This catch covers only the synchronous part; BannerPortugues is async void, so
                // failures after its first await are handled by its own catch.
                try
                {
                    // Temporary title; Visivel replaces it with "Home" once loading succeeds.
                    Title = "Torcida Exemplo";

                    //CONFIGURANDO A DT DOS BANNERS E PG DE DEPARTAMENTO
                    //PRODUTOS
                    dt.Columns.Add("Banner1");
                    // Column order matters: BannerPortugues reads by index, with 0–3 for banners
                    // and 4–9 for products.
                    dt.Columns.Add("Banner2");
                    dt.Columns.Add("Banner3");
                    dt.Columns.Add("Banner4");
                    dt.Columns.Add("Produto1");
                    dt.Columns.Add("Produto2");
                    dt.Columns.Add("Produto3");
                    dt.Columns.Add("Produto4");
                    dt.Columns.Add("Produto5");
                    dt.Columns.Add("Produto6");
                    // Dp carries the department label text; Cod must hold an integer, because it
                    // is parsed with int.Parse.
                    dt2.Columns.Add("Dp"); 
                    dt2.Columns.Add("Cod");
                    // Each code column is followed by its name column, which gives the even and
                    // odd index pattern used when reading.
                    dt3.Columns.Add("Codigo1");
                    dt3.Columns.Add("NomeMarca1");
                    dt3.Columns.Add("Codigo2");
                    dt3.Columns.Add("NomeMarca2");
                    dt3.Columns.Add("Codigo3");
                    dt3.Columns.Add("NomeMarca3");
                    dt3.Columns.Add("Codigo4");
                    dt3.Columns.Add("NomeMarca4");
                    dt3.Columns.Add("Codigo5");
                    dt3.Columns.Add("NomeMarca5");
                    dt3.Columns.Add("Codigo6");
                    dt3.Columns.Add("NomeMarca6");

                    // Not awaited: the constructor sets the section labels below and returns while
                    // the data is still loading.
                    BannerPortugues();
                    lbDepartamento.Text = "CATEGORIAS";
                    lbMarcas.Text = "COMPRE POR MARCAS";
                    lbProdutos.Text = "CAMPEÕES DE VENDA";

                }
                catch (Exception ex)
                {
                    // Not awaited in the constructor, so construction finishes while the alert is
                    // shown.
                    DisplayAlert("Erro", ex.Message, "ok");
                }
            }
        }

        /// <summary>
        /// Awaits the three Banners calls one after another, each replacing its table field, then
        /// copies cells out by index. Too few rows, or a missing or unparsable cell, throws and
        /// lands in the catch. The content then stays hidden and the loading indicators stay
        /// visible.
        /// </summary>
        private async void BannerPortugues()
        {
            try
            {
                Banners ban = new Banners();
                dt = await ban.BannerseProtuguesVitrine(dt); //Pegando a listagem de banners
                // Only row 0 is read; a DBNull cell becomes an empty string through ToString.
                banner1 = dt.Rows[0][0].ToString();
                banner2 = dt.Rows[0][1].ToString();
                banner3 = dt.Rows[0][2].ToString();
                banner4 = dt.Rows[0][3].ToString();

                produto1 = dt.Rows[0][4].ToString();
                produto2 = dt.Rows[0][5].ToString();
                produto3 = dt.Rows[0][6].ToString();
                produto4 = dt.Rows[0][7].ToString();
                produto5 = dt.Rows[0][8].ToString();
                produto6 = dt.Rows[0][9].ToString();

                dt2 = await ban.BannerseProtuguesDPVitrine(dt2); //Pegando a listagem de departamentos
                // Reads row by row: row i gives label lbCir(i+1) from column 0 and code
                // codcir(i+1) from column 1. For example, row 2 feeds lbCir3 and codcir3.
                lbCir1.Text = dt2.Rows[0][0].ToString();
                lbCir2.Text = dt2.Rows[1][0].ToString();
                lbCir3.Text = dt2.Rows[2][0].ToString();
                lbCir4.Text = dt2.Rows[3][0].ToString();
                lbCir5.Text = dt2.Rows[4][0].ToString();
                lbCir6.Text = dt2.Rows[5][0].ToString();
                //Alimentando os CODs
                codcir1 = int.Parse(dt2.Rows[0][1].ToString());
                // Codes are parsed in order, so a non-numeric Cod in row 3 throws after
                // codcir1–codcir3 are updated and leaves codcir4–codcir6 at their defaults.
                codcir2 = int.Parse(dt2.Rows[1][1].ToString());
                codcir3 = int.Parse(dt2.Rows[2][1].ToString());
                codcir4 = int.Parse(dt2.Rows[3][1].ToString());
                codcir5 = int.Parse(dt2.Rows[4][1].ToString());
                codcir6 = int.Parse(dt2.Rows[5][1].ToString());

                // The brand table is requested only after both earlier tables have been read
                // successfully.
                dt3 = await ban.BannerseProtuguesMarcas(dt3); //Pegando a listagem de Marca
                //Codigos de Marcas
                marca1 = dt3.Rows[0][0].ToString();
                // Example of the pattern: marca2 is column 2, and its name nomemarca2 is column 3.
                marca2 = dt3.Rows[0][2].ToString();
                marca3 = dt3.Rows[0][4].ToString();
                marca4 = dt3.Rows[0][6].ToString();
                marca5 = dt3.Rows[0][8].ToString();
                marca6 = dt3.Rows[0][10].ToString();
                //Nome de Marcas
                nomemarca1 = dt3.Rows[0][1].ToString();
                nomemarca2 = dt3.Rows[0][3].ToString();
                nomemarca3 = dt3.Rows[0][5].ToString();
                nomemarca4 = dt3.Rows[0][7].ToString();
                nomemarca5 = dt3.Rows[0][9].ToString();
                nomemarca6 = dt3.Rows[0][11].ToString();

                // Alimentando os banners caso esteja tudo ok
                ImagensPortugues();

                // Called after the image sources are set and before the content becomes visible.
                DescCarroselProduto();

                // Loading indicators are hidden only here, so a failed load leaves them on screen.
                imgCarregando.IsVisible = false;
                actCarregando.IsVisible = false;

                Visivel();
                base.OnAppearing();
            }
            catch (Exception ex)
            {
                // Shows the exception message; nothing is retried, and the page keeps its hidden
                // state.
                await DisplayAlert("Erro", ex.Message, "ok");
            }
        }
        /// <summary>
        /// Hides every content control of the page; Visivel lists the same controls, so a control
        /// added to one list also belongs in the other.
        /// </summary>
        private void Invisivel()
        {
            lbDepartamento.IsVisible = false;
            lbMarcas.IsVisible = false;
            lbProdutos.IsVisible = false;

            imgBanner1.IsVisible = false;
            imgBanner2.IsVisible = false;
            imgBanner3.IsVisible = false;
            imgBanner4.IsVisible = false;

            imgProduto1.IsVisible = false;
            imgProduto2.IsVisible = false;
            imgProduto3.IsVisible = false;
            imgProduto4.IsVisible = false;
            imgProduto5.IsVisible = false;
            imgProduto6.IsVisible = false;

            imgFornecedor1.IsVisible = false;
            imgFornecedor2.IsVisible = false;
            imgFornecedor3.IsVisible = false;
            imgFornecedor4.IsVisible = false;
            imgFornecedor5.IsVisible = false;
            imgFornecedor6.IsVisible = false;

            imgDertamento1.IsVisible = false;
            imgDertamento2.IsVisible = false;
            imgDertamento3.IsVisible = false;
            imgDertamento4.IsVisible = false;
            imgDertamento5.IsVisible = false;
            imgDertamento6.IsVisible = false;

            txtDesacricaoPro1.IsVisible = false;
            txtValorPro1.IsVisible = false;
            txtDesacricaoPro2.IsVisible = false;
            txtValorPro2.IsVisible = false;
            txtDesacricaoPro3.IsVisible = false;
            txtValorPro3.IsVisible = false;
            txtDesacricaoPro4.IsVisible = false;
            txtValorPro4.IsVisible = false;
            txtDesacricaoPro5.IsVisible = false;
            txtValorPro5.IsVisible = false;
            txtDesacricaoPro6.IsVisible = false;
            txtValorPro6.IsVisible = false;

            grDepartamentos.IsVisible = false;
            btPesquisa.IsVisible = false;
            imgLupa.IsVisible = false;
        }
        /// <summary>
        /// Reverses Invisivel control for control and sets the final title.
        /// </summary>
        private void Visivel()
        {
            this.Title = "Home";

            lbDepartamento.IsVisible = true;
            lbMarcas.IsVisible = true;
            lbProdutos.IsVisible = true;

            imgBanner1.IsVisible = true;
            imgBanner2.IsVisible = true;
            imgBanner3.IsVisible = true;
            imgBanner4.IsVisible = true;

            imgProduto1.IsVisible = true;
            imgProduto2.IsVisible = true;
            imgProduto3.IsVisible = true;
            imgProduto4.IsVisible = true;
            imgProduto5.IsVisible = true;
            imgProduto6.IsVisible = true;

            imgFornecedor1.IsVisible = true;
            imgFornecedor2.IsVisible = true;
            imgFornecedor3.IsVisible = true;
            imgFornecedor4.IsVisible = true;
            imgFornecedor5.IsVisible = true;
            imgFornecedor6.IsVisible = true;

            imgDertamento1.IsVisible = true;
            imgDertamento2.IsVisible = true;
            imgDertamento3.IsVisible = true;
            imgDertamento4.IsVisible = true;
            imgDertamento5.IsVisible = true;
            imgDertamento6.IsVisible = true;

            txtDesacricaoPro1.IsVisible = true;
            txtValorPro1.IsVisible = true;
            txtDesacricaoPro2.IsVisible = true;
            txtValorPro2.IsVisible = true;
            txtDesacricaoPro3.IsVisible = true;
            txtValorPro3.IsVisible = true;
            txtDesacricaoPro4.IsVisible = true;
            txtValorPro4.IsVisible = true;
            txtDesacricaoPro5.IsVisible = true;
            txtValorPro5.IsVisible = true;
            txtDesacricaoPro6.IsVisible = true;
            txtValorPro6.IsVisible = true;

            grDepartamentos.IsVisible = true;
            btPesquisa.IsVisible = true;
            imgLupa.IsVisible = true;
        }

        /// <summary>
        /// Banner, brand and department images use fixed URLs per slot. Only the product image URLs
        /// depend on loaded data: a code of " 123 " becomes ".../Produtos/123-P01.jpg" after Trim.
        /// TimeSpan(0, 0, 30, 0) is days, hours, minutes, seconds, so banner 1 is cached for 30
        /// minutes.
        /// </summary>
        private void ImagensPortugues()
        {
            //Alimentando os banners
            imgBanner1.Source = new UriImageSource
            {
                //oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/BannerVitrine/Banner01-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 30, 0)
            };

            // This image and every one after it in this method are cached for 15 minutes.
            imgBanner2.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/BannerVitrine/Banner02-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgBanner3.Source = new UriImageSource
            {
                //oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/BannerVitrine/Banner03-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgBanner4.Source = new UriImageSource
            {
                //oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/BannerVitrine/Banner04-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };


            //------
            // Alimentando os produtos
            imgProduto1.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/Produtos/" + produto1.ToString().Trim() + "-P01.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            // Same pattern as product 1, built from produto2; the product fields are stored as
            // object and converted with ToString before Trim.
            imgProduto2.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/Produtos/" + produto2.ToString().Trim() + "-P01.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgProduto3.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/Produtos/" + produto3.ToString().Trim() + "-P01.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgProduto4.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/Produtos/" + produto4.ToString().Trim() + "-P01.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgProduto5.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/Produtos/" + produto5.ToString().Trim() + "-P01.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgProduto6.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/Produtos/" + produto6.ToString().Trim() + "-P01.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            //------

            // Alimentando os Fornecedores
            imgFornecedor1.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/MarcasVitrine/Marca01-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            // Brand images are chosen by slot number alone; the loaded marca codes and names play
            // no part in these URLs.
            imgFornecedor2.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/MarcasVitrine/Marca02-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgFornecedor3.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/MarcasVitrine/Marca03-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgFornecedor4.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/MarcasVitrine/Marca04-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgFornecedor5.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/MarcasVitrine/Marca05-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgFornecedor6.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/MarcasVitrine/Marca06-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            //---

            // Alimentando os Dertamentos
            imgDertamento1.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/DepartamentosVitrine/Dp01-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            // Department image n matches slot n, whose label and code came from row n-1 of the
            // department table.
            imgDertamento2.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/DepartamentosVitrine/Dp02-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgDertamento3.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/DepartamentosVitrine/Dp03-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgDertamento4.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/DepartamentosVitrine/Dp04-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgDertamento5.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/DepartamentosVitrine/Dp05-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };

            imgDertamento6.Source = new UriImageSource
            {
                //Oficial
                Uri = new Uri("https://www.imagens-loja.example/clientes/vitrine-exemplo/DepartamentosVitrine/Dp06-por.jpg"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0)
            };
        }

        // Abrindo os produtos

        //Departamento 1
        private async void btDPNavi1(object sender, System.EventArgs e)
        {
            // Resets the shared preference before leaving the page, as the constructor does.
            Preferences.Set("atualizarPagina", "0");
            // Awaited before navigation, so the page is pushed only after logging completes. There
            // is no catch here, so a parse or logging failure stops the navigation.
            await LogDepartamentosControls.AddLog(int.Parse(cliente), codcir1);
            // The DP page gets the label text and the code from the same slot, both set by the
            // same department table row.
            await Navigation.PushAsync(new DP(lbCir1.Text, codcir1));
        }

        //Departamento 2
        private async void btDPNavi2(object sender, System.EventArgs e)
        {
            // Same sequence as department 1 for slot 2.
            Preferences.Set("atualizarPagina", "0");
            // Uses codcir2, which is still the default 2 if the load did not reach its parse.
            await LogDepartamentosControls.AddLog(int.Parse(cliente), codcir2);
            // Passes lbCir2.Text, which is empty if the load failed before setting it.
            await Navigation.PushAsync(new DP(lbCir2.Text, codcir2));
        }



    }
}
