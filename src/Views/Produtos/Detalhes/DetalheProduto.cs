/*
 * Shows the detail page for one product code. The constructor checks connectivity, hides the
 * content behind a loading view, scales fonts by the stored screen width and starts Inicio. Inicio
 * awaits four loads in a fixed order and only then reveals the content: the carousel images found
 * by HEAD requests, the product record copied into the twelve-column table dt, the most-searched
 * list, and the current user's searched list. Dados fills codsistema and codigo, which the
 * WhatsApp button later logs and sends, and sets its own width-based font sizes over the
 * constructor's. Tapping an item in either list hides the content and reruns Inicio for that
 * item's code on the same page.
 */
using lorsaRa.Configuracoes;
using lorsaRa.Controls;
using lorsaRa.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Produtos.Detalhes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetalheProduto : ContentPage
    {
        /// <summary>
        /// Last result list returned by GetProdutosPortugues; Dados iterates it to fill dt.
        /// </summary>
        private ObservableCollection<DetalheProdutos> dtProdutos;
        /// <summary>
        /// Column 1 (CodigoPdv) of the loaded product, set by Dados and quoted in the WhatsApp
        /// message text.
        /// </summary>
        private string codigo;
        /// <summary>
        /// Holds the loaded product as one row of twelve string columns; indices 0 to 11 map
        /// Codigo, CodigoPdv, Descricao, Fornecedor, Valor, Tamanho, Cor, Linha, Ano, Departamento,
        /// Promocao and Texto in that order.
        /// </summary>
        DataTable dt = new DataTable();
        DataTable dtOsMais = new DataTable();
        /// <summary>
        /// Read once when the page is created; btWhatsApp_Clicked parses it as the client id for
        /// the log, so a later change to the preference is not seen through this field.
        /// </summary>
        private string cliente = Preferences.Get("usuario", string.Empty);
        /// <summary>
        /// Column 0 (Codigo) of the loaded product; it stays empty until Dados finishes, and the
        /// WhatsApp button whose handler parses it is only made visible after that.
        /// </summary>
        private string codsistema = "";
        /// <summary>
        /// Refreshed from the same preference in the constructor and again on each VistosUsuario
        /// call.
        /// </summary>
        private string usuario;

       
        /// <summary>
        /// produto is the product code handed to Inicio and from there to every loader.
        /// </summary>
        public DetalheProduto(string produto)
        {
            InitializeComponent();
           
            //Verificar a internet
            int conexao = VerificarInternet.Conexao();
            usuario = Preferences.Get("usuario", string.Empty);

            // With no connection the app's root page is replaced by the offline page, and none of
            // the table, font or load steps below run.
            if(conexao == 0)
            {
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());
            }
            else
            {
                // Content starts hidden behind the loading image and indicator; VisivelTela
                // reveals it once Inicio has completed all its loads.
                InvisivelTela();

                // Twelve columns are needed because Dados writes indices 0 through 11 of row 0.
                dt.Columns.Add("Coluna1");
                dt.Columns.Add("Coluna2");
                dt.Columns.Add("Coluna3");
                dt.Columns.Add("Coluna4");
                dt.Columns.Add("Coluna5");
                dt.Columns.Add("Coluna6");
                dt.Columns.Add("Coluna7");
                dt.Columns.Add("Coluna8");
                dt.Columns.Add("Coluna9");
                dt.Columns.Add("Coluna10");
                dt.Columns.Add("Coluna11");
                dt.Columns.Add("Coluna12");

                dtOsMais.Columns.Add("Coluna1");
                dtOsMais.Columns.Add("Coluna2");
                dtOsMais.Columns.Add("Coluna3");
                dtOsMais.Columns.Add("Coluna5");
                dtOsMais.Columns.Add("Coluna6");
                dtOsMais.Columns.Add("Coluna7");
                dtOsMais.Columns.Add("Coluna8");
                dtOsMais.Columns.Add("Coluna9");
                dtOsMais.Columns.Add("Coluna10");
                dtOsMais.Columns.Add("Coluna11");
                dtOsMais.Columns.Add("Coluna12");
                
                
                // On Android the top bar is made taller and the close button becomes a 40x40
                // transparent button with white text; its FontSize of 20 is always overwritten by
                // the width bands below, which cover every width.
                if(Device.RuntimePlatform == "Android")
                {
                    grBarraSuperior.HeightRequest = 100;
                    btFecharModal.HeightRequest = 40;
                    btFecharModal.WidthRequest = 40;
                    btFecharModal.BackgroundColor = Color.Transparent;
                    btFecharModal.TextColor = Color.White;
                    btFecharModal.FontSize = 20;
                     
                }

                if (Device.RuntimePlatform == "Android" || Device.RuntimePlatform == "iOS")
                {
                    if (int.Parse(Preferences.Get("largura", string.Empty)) < 480)
                    {
                        txtDescricao.FontSize = 15.5;
                        btFecharModal.FontSize = 22;

                        //Questões da descrição do produto...
                        txtFornecedorEPdv.FontSize = 14;
                        txtTamanhos.FontSize = 14;
                        txtLinha.FontSize = 14;
                        txtCor.FontSize = 14;
                        txtLi.FontSize = 14;
                        txtAno.FontSize = 14;
                        txtDepartamento.FontSize = 14;
                        txtTexto.FontSize = 14;
                        txtPromocao.FontSize = 18;

                    }
                    else
                    {
                        if (int.Parse(Preferences.Get("largura", string.Empty)) <= 720)
                        {
                            
                            txtDescricao.FontSize = 16.5;
                            btFecharModal.FontSize = 23;


                            //Questões da descrição do produto...
                            txtFornecedorEPdv.FontSize = 14.5;
                            txtTamanhos.FontSize = 14.5;
                            txtLinha.FontSize = 14.5;
                            txtCor.FontSize = 14.5;
                            txtLi.FontSize = 14.5;
                            txtAno.FontSize = 14.5;
                            txtDepartamento.FontSize = 14.5;
                            txtTexto.FontSize = 14.5;
                            txtPromocao.FontSize = 18;
                        }
                        else
                        {
                            if (int.Parse(Preferences.Get("largura", string.Empty)) <= 850)
                            {
                                txtDescricao.FontSize = 17.5;
                                btFecharModal.FontSize = 23;
                              
                                //Questões da descrição do produto...
                                txtFornecedorEPdv.FontSize = 15;
                                txtTamanhos.FontSize = 15;
                                txtLinha.FontSize = 15;
                                txtCor.FontSize = 15;
                                txtLi.FontSize = 15;
                                txtAno.FontSize = 15;
                                txtDepartamento.FontSize = 15;
                                txtTexto.FontSize = 15;
                                txtPromocao.FontSize = 19;
                            }
                            else
                            {
                                if (int.Parse(Preferences.Get("largura", string.Empty)) <= 1080)
                                {
                                    txtDescricao.FontSize = 18;
                                    btFecharModal.FontSize = 24;

                                    //Questões da descrição do produto...
                                    txtFornecedorEPdv.FontSize = 15;
                                    txtTamanhos.FontSize = 15;
                                    txtLinha.FontSize = 15;
                                    txtCor.FontSize = 15;
                                    txtLi.FontSize = 15;
                                    txtAno.FontSize = 15;
                                    txtDepartamento.FontSize = 15;
                                    txtTexto.FontSize = 15;
                                    txtPromocao.FontSize = 19;
                                }
                                else
                                {

                                    if (int.Parse(Preferences.Get("largura", string.Empty)) <= 1170)
                                    {
                                        txtDescricao.FontSize = 19;
                                        btFecharModal.FontSize = 25;

                                        //Questões da descrição do produto...
                                        txtFornecedorEPdv.FontSize = 16;
                                        txtTamanhos.FontSize = 16;
                                        txtLinha.FontSize = 16;
                                        txtCor.FontSize = 16;
                                        txtLi.FontSize = 16;
                                        txtAno.FontSize = 16;
                                        txtDepartamento.FontSize = 16;
                                        txtTexto.FontSize = 16;
                                        txtPromocao.FontSize = 20;
                                    }
                                    else
                                    {
                                        // Reached only for widths above 1170, since every smaller
                                        // width took an earlier branch.
                                        if (int.Parse(Preferences.Get("largura", string.Empty)) > 1170)
                                        {
                                            txtDescricao.FontSize = 20;
                                            btFecharModal.FontSize = 25;

                                            //Questões da descrição do produto...
                                            txtFornecedorEPdv.FontSize = 16;
                                            txtTamanhos.FontSize = 16;
                                            txtLinha.FontSize = 16;
                                            txtCor.FontSize = 16;
                                            txtLi.FontSize = 16;
                                            txtAno.FontSize = 16;
                                            txtDepartamento.FontSize = 16;
                                            txtTexto.FontSize = 16;
                                            txtPromocao.FontSize = 20;
                                        }
                                    }
                                }
                            }
                        }

                    }
                }

                // Inicio is async void and not awaited, so the constructor returns while loading
                // continues and the page shows the loading view meanwhile.
                Inicio(produto);

              

            }


        }

        /// <summary>
        /// Runs the four loads one after another and reveals the page only after all finish. An
        /// exception in any step is shown as an alert and the page stays on the loading view.
        /// </summary>
        private async void Inicio(string produto)
        {
            try
            {
            
          
                await ImagensProdutos(produto);
                await Dados(produto);
                await OsMaisVistos(produto);
                await VistosUsuario(produto);
            

                // Reached only when all four loads succeed, so btWhatsApp becomes clickable only
                // after Dados has set codsistema and codigo.
                VisivelTela();

            
           

            }
            catch (Exception ex)
            {
                await DisplayAlert("Erro", ex.Message, "ok");
            }
        }


        /// <summary>
        /// Binds the most-searched list for this product code to listaProduto; the ItemsSource is
        /// replaced on each run, so loading another product swaps the whole list.
        /// </summary>
        private async Task OsMaisVistos(string produto)
        {
            //Pegar a informação dos produtos
            Controls.OsMaisPesquisados _itens = new Controls.OsMaisPesquisados();

            //Busca as informações dos produtos.
            listaProduto.ItemsSource = await _itens.GetMaisPesquisadosProdutosPortugues(produto);

            base.OnAppearing();

            
        }

        /// <summary>
        /// Binds the current user's searched products for this code and collapses that section when
        /// there are none.
        /// </summary>
        private async Task VistosUsuario(string produto)
        {

            //Buscar a informação do usuario (Cliente)
            usuario = Preferences.Get("usuario", string.Empty);


            //Pegar a informação dos produtos
            Controls.PesquisasDoUsuario _pesquisados = new Controls.PesquisasDoUsuario();

            listaProdutoUsuario.ItemsSource = await _pesquisados.GetUsuarioPesquisadosProdutosPortugues(produto, usuario);
                 

           
            // Rows 12 and 13 of grProdutos belong to this section. With an empty result both get
            // height 0 so no blank gap remains; otherwise they get 35 and 350. The count is read
            // from the helper's _produtos collection after the await. The rows are replaced on
            // every load, so a product with history loaded after one without restores the section.
            if (_pesquisados._produtos.Count == 0)
            {
                grProdutos.RowDefinitions[12] = new RowDefinition { Height = 0 };
                grProdutos.RowDefinitions[13] = new RowDefinition { Height = 0 };
            }
            else
            {
                grProdutos.RowDefinitions[12] = new RowDefinition { Height = 35 };
                grProdutos.RowDefinitions[13] = new RowDefinition { Height = 350 };
            }


            base.OnAppearing();

          


        }

        /// <summary>
        /// Tries up to three pictures named after the trimmed product code with "-P01.jpg",
        /// "-P02.jpg" and "-P03.jpg", checking each in turn before adding it. Each check uses the
        /// address returned by Conf.Url, while the carousel receives the unconverted URL. Missing
        /// pictures are skipped without leaving a gap: if only P02 and P03 exist, the carousel gets
        /// two items with P02 first. If none exist, the carousel gets an empty list.
        /// </summary>
        private async Task ImagensProdutos(string produto)
        {
           
            //Lista para colocar as imagems dos produtos.
            List<string> imagens = new List<string>();

            //Monta o caminho da imagen.
            string Url1 = "https://images.example/clientes/loja/Produtos/" + produto.ToString().Trim() + "-P01.jpg";

            //Verifica se a imagem existe ...
          if (await VerificarExistenciaImagem(Conf.Url(Url1)))
            {
                //Se existe, carrega a imagem.
                imagens.Add(Url1);
            }
                      

            //Monta o caminho da imagen.
            string Url2 = "https://images.example/clientes/loja/Produtos/" + produto.ToString().Trim() + "-P02.jpg";

            //Verifica se a imagem existe ...
            if (await VerificarExistenciaImagem(Conf.Url(Url2)))
            {
                //Se existe, carrega a imagem.
                imagens.Add(Url2);
            }
            

            //Monta o caminho da imagen.
            string Url3 = "https://images.example/clientes/loja/Produtos/" + produto.ToString().Trim() + "-P03.jpg";

            //Verifica se a imagem existe ...
            if (await VerificarExistenciaImagem(Conf.Url(Url3)))
            {
                //Se existe, carrega a imagem.
                imagens.Add(Url3);
            }

            //Carrega o carroslel com os caminhos da imagens encontradas.
            CarroselProdutos.ItemsSource = imagens;
         
           

        }

        /// <summary>
        /// Sends a HEAD request so only headers come back, and answers true only for status 200.
        /// HttpWebRequest raises WebException for error statuses such as 404, and any other
        /// failure, such as a bad address or no network, is caught too. The method therefore never
        /// throws, and a failure just means the image is left out.
        /// </summary>
        private async Task<Boolean> VerificarExistenciaImagem(string uriToImage)
        {
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(uriToImage);
            request.Method = "HEAD";

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)await request.GetResponseAsync())
                {

                    // Other success codes also reach this test and count as absent.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                     
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            catch (WebException)
            {
                return false;
            }
            catch (Exception)
            {

                return false;
            }

        }


        /// <summary>
        /// Loads the product record for codProduto, using the client id parsed from the "usuario"
        /// preference, copies it into row 0 of dt, then sets the width-dependent fonts and the
        /// label texts. An empty or non-numeric preference makes int.Parse throw, which Inicio
        /// reports as an alert.
        /// </summary>
        private async Task Dados(string codProduto)
        {
            string cliente = Preferences.Get("usuario", String.Empty);


            //Pegar a informação dos produtos
            DetalhesProdutos _itens = new DetalhesProdutos();


            //Busca as informações dos produtos.
            dtProdutos = await _itens.GetProdutosPortugues(codProduto, int.Parse(cliente));
            dt.Rows.Clear();
            foreach (DetalheProdutos p in dtProdutos)
            {
               //Insere na variavel.
                dt.Rows.Add();
                // Every product returned writes into row 0, so when several products come back the
                // last one wins; the rows of an earlier load are cleared first.
                dt.Rows[0][0] = p.Codigo.ToString();
                dt.Rows[0][1] = p.CodigoPdv.ToString();
                dt.Rows[0][2] = p.Descricao.ToString();
                dt.Rows[0][3] = p.Fornecedor.ToString();
                dt.Rows[0][4] = p.Valor.ToString();
                dt.Rows[0][5] = p.Tamanho.ToString();
                dt.Rows[0][6] = p.Cor.ToString();
                dt.Rows[0][7] = p.Linha.ToString();
                dt.Rows[0][8] = p.Ano.ToString();
                dt.Rows[0][9] = p.Departamento.ToString();
                dt.Rows[0][10] = p.Promocao.ToString();
                dt.Rows[0][11] = p.Texto.ToString();
            }

            // If the service returned no products, dt has no rows and this index throws; Inicio
            // catches it and the page stays on the loading view.
            codsistema = dt.Rows[0][0].ToString();
            
          


            if (Device.RuntimePlatform == "Android" || Device.RuntimePlatform == "iOS")
            {
                if (int.Parse(Preferences.Get("largura", string.Empty)) < 480)
                {
                    //Questões da descrição do produto...
                    txtDescricao.FontSize = 18;
                    txtValor.FontSize = 20;
                    txtFornecedorEPdv.FontSize = 12;
                    txtTamanhos.FontSize = 12;
                    txtCor.FontSize = 12;
                    txtLi.FontSize = 12;
                    txtAno.FontSize = 12;
                    txtDepartamento.FontSize = 12;
                    txtPromocao.FontSize = 12;
                    txtTexto.FontSize = 12;

                    //Questões da barra dos produtos...
                    // Row 4 of grPrincipal holds the bottom bar with the WhatsApp button; its
                    // height shrinks as the screen gets wider, from 140 down to 50.
                    grPrincipal.RowDefinitions[4] = new RowDefinition { Height = 140 };
                    btWhatsApp.HeightRequest = 140;

                    gridWhatsaap = new Grid { HeightRequest = 160 };


                }
                else
                {
                    if (int.Parse(Preferences.Get("largura", string.Empty)) <= 720)
                    {
                        //Questões da descrição do produto...
                        txtDescricao.FontSize = 19;
                        txtValor.FontSize = 21;
                        txtFornecedorEPdv.FontSize = 13;
                        txtTamanhos.FontSize = 13;
                        txtCor.FontSize = 13;
                        txtLi.FontSize = 13;
                        txtAno.FontSize = 13;
                        txtDepartamento.FontSize = 13;
                        txtPromocao.FontSize = 13;
                        txtTexto.FontSize = 13;

                        //Questões da barra dos produtos...
                        grPrincipal.RowDefinitions[4] = new RowDefinition { Height = 140 };
                        btWhatsApp.HeightRequest = 140;

                        gridWhatsaap = new Grid { HeightRequest = 140 };
                    }
                    else
                    { 
                        
                        if (int.Parse(Preferences.Get("largura", string.Empty)) <= 850)
                        {
                            //Questões da descrição do produto...
                            txtDescricao.FontSize = 20;
                            txtValor.FontSize = 22;
                            txtFornecedorEPdv.FontSize = 14;
                            txtTamanhos.FontSize = 14;
                            txtCor.FontSize = 14;
                            txtLi.FontSize = 14;
                            txtAno.FontSize = 14;
                            txtDepartamento.FontSize = 14;
                            txtPromocao.FontSize = 14;
                            txtTexto.FontSize = 14;

                            //Questões da barra dos produtos...
                            grPrincipal.RowDefinitions[4] = new RowDefinition { Height = 110 };
                            btWhatsApp.HeightRequest = 110;

                            gridWhatsaap = new Grid { HeightRequest = 110 };


                        }
                        else
                        {
                            if (int.Parse(Preferences.Get("largura", string.Empty)) <= 1080)
                            {
                                //Questões da descrição do produto...
                                txtDescricao.FontSize = 21;
                                txtValor.FontSize = 23;
                                txtFornecedorEPdv.FontSize = 15;
                                txtTamanhos.FontSize = 15;
                                txtCor.FontSize = 15;
                                txtLi.FontSize = 15;
                                txtAno.FontSize = 15;
                                txtDepartamento.FontSize = 15;
                                txtPromocao.FontSize = 15;
                                txtTexto.FontSize = 15;

                                //Questões da barra dos produtos...
                                grPrincipal.RowDefinitions[4] = new RowDefinition { Height = 75 };
                                btWhatsApp.HeightRequest = 75;

                                gridWhatsaap = new Grid { HeightRequest = 75 };

                            }
                            else
                            {

                                // Reached only for widths above 1080, since every smaller width
                                // took an earlier branch.
                                if (int.Parse(Preferences.Get("largura", string.Empty)) > 1080)
                                {
                                    //Questões da descrição do produto...
                                    txtDescricao.FontSize = 22;
                                    txtValor.FontSize = 24;
                                    txtFornecedorEPdv.FontSize = 16;
                                    txtTamanhos.FontSize = 16;
                                    txtCor.FontSize = 16;
                                    txtLi.FontSize = 16;
                                    txtAno.FontSize = 16;
                                    txtDepartamento.FontSize = 16;
                                    txtPromocao.FontSize = 16;
                                    txtTexto.FontSize = 16;

                                    //Questões da barra dos produtos...
                                    grPrincipal.RowDefinitions[4] = new RowDefinition { Height = 50 };
                                    btWhatsApp.HeightRequest = 50;

                                    gridWhatsaap = new Grid { HeightRequest = 50 };
                                }
                            }
                        }
                    }

                }
            }


            //Carregar daddos do Produtos
            //Questões da descrição do produto...
            
            txtDescricao.Text = dt.Rows[0][2].ToString();
            // The price is prefixed with "R$" and printed as the Valor string converted by
            // ToString, with no number formatting applied here.
            txtValor.Text = "R$" + dt.Rows[0][4].ToString();
            // The supplier line combines column 3 with the PDV code from column 1.
            txtFornecedorEPdv.Text = "Fornecedor: " + dt.Rows[0][3].ToString() + " - Cod:" + dt.Rows[0][1].ToString();
            txtTamanhos.Text = "Tamanho: " + dt.Rows[0][5].ToString();
            txtCor.Text = "Cor: " + dt.Rows[0][6].ToString();
            txtLi.Text = "Linha: " + dt.Rows[0][7].ToString();
            txtAno.Text = "Ano: " + dt.Rows[0][8].ToString();

            //Codigo do produto.
            codigo = dt.Rows[0][1].ToString();

            txtDepartamento.Text = "Departamento: " + dt.Rows[0][9].ToString();
            // Every "0" is removed and every "1" becomes "PROMOÇÃO", so a flag of "1" shows the
            // word and "0" shows nothing.
            txtPromocao.Text = dt.Rows[0][10].ToString().Replace("0", "").Replace("1","PROMOÇÃO");
            txtTexto.Text = dt.Rows[0][11].ToString();

           

        }

        //Botão que fecha a janela.
        private async void btFecharModal_Clicked(object sender, EventArgs e)
        {

            //Função que fecha a janela.
            await Navigation.PopModalAsync();

        }

        /// <summary>
        /// Records the click with the client id and codsistema, then opens WhatsApp with a message
        /// carrying codigo. Both ids go through int.Parse, so they must hold numeric text; the
        /// button stays hidden until Dados has set codsistema.
        /// </summary>
        private async void btWhatsApp_Clicked(object sender, EventArgs e)
        {

            //Coloca o log
            await LogWhatsAppControl.AddLog(int.Parse(cliente), int.Parse(codsistema));

            // The message quotes the PDV code from column 1, not the system code sent to the log.
            OpenChat.Whatsapp("Olá, gostária de uma ajuda para a compra do produto do código : "+ codigo);

        }


        /// <summary>
        /// Hides the loading image and indicator and shows the same set of controls that
        /// InvisivelTela hides.
        /// </summary>
        private void VisivelTela()
        {
            imgCarregando.IsVisible = false;
            actCarregando.IsVisible = false;
            grProdutos.IsVisible = true;
            Barra.IsVisible = true;
            btWhatsApp.IsVisible = true;
            txtDescricao.IsVisible = true;
            CarroselProdutos.IsVisible = true;
            indicatorView.IsVisible = true;
        }


        /// <summary>
        /// Called before every load, including reloads from list taps, so the old product and the
        /// WhatsApp button stay hidden until the new data arrives.
        /// </summary>
        private void InvisivelTela()
        {
            indicatorView.IsVisible = false;
            CarroselProdutos.IsVisible = false;
            grProdutos.IsVisible = false;
            Barra.IsVisible = false;
            btWhatsApp.IsVisible = false;
            txtDescricao.IsVisible = false;
            imgCarregando.IsVisible = true;
            actCarregando.IsVisible = true;
           

        }

        /// <summary>
        /// Handles a tap on a most-searched item by reloading this page with the item's trimmed
        /// code, instead of opening a new page.
        /// </summary>
        private void listaProduto_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = e.CurrentSelection.FirstOrDefault() as Models.OsMaisPesquisados;
            // Clearing the selection at the end of this handler fires it again with an empty
            // selection; this check makes that second call return at once.
            if (item == null) return;

            InvisivelTela();
            // Not awaited, so the selection is reset straight away while loading runs, and any
            // error surfaces through Inicio's alert.
            Inicio(item.Codigo.ToString().Trim());
            
            ((CollectionView)sender).SelectedItem = null;
        }

        /// <summary>
        /// Does the same as listaProduto_SelectionChanged for the user's own searched list, whose
        /// items are Models.PesquisasDoUsuario.
        /// </summary>
        private void listaProduto_usuario_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = e.CurrentSelection.FirstOrDefault() as Models.PesquisasDoUsuario;
            if (item == null) return;

            InvisivelTela();
            Inicio(item.Codigo.ToString().Trim());

            ((CollectionView)sender).SelectedItem = null;
        }
    }
}
