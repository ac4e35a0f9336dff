/*
 * A modal page that lets the user pick colours, sizes, lines and suppliers to narrow a product
 * search, and hands the choice back through Xamarin.Essentials Preferences. The constructor takes
 * the search text and the current result list. TirarDuplicidades reduces that list to the distinct
 * values of each attribute, binds them to four lists and sizes the grid rows to fit them. The
 * apply button has the four FiltroDe methods turn the checked entries into quoted, comma-separated
 * strings, saves them with the search text and an "atualizarPagina" flag, then closes the modal.
 */
using MoreLinq;
using lorsaRa.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Produtos.Filtro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Filtros : ContentPage
    {
        /// <summary>
        /// Page code passed in by the caller. Only 1 and 2 make the apply button do anything, and
        /// it stays 0 when the constructor finds no connection.
        /// </summary>
        int Pag;
        string DadosPesquisa;
        /// <summary>
        /// Search results received from the caller; TirarDuplicidades reads them to build the
        /// filter options.
        /// </summary>
        ObservableCollection<PesquisaBarraDeProdutos> _load = new ObservableCollection<PesquisaBarraDeProdutos>();
        /// <summary>
        /// One reduced entry per item of _load, holding only colour, line, supplier and size as
        /// strings.
        /// </summary>
        List<PesquisaBarraDeProdutos> novo = new List<PesquisaBarraDeProdutos>();
        /// <summary>
        /// These four option lists (colour, size, supplier, line) feed the on-screen lists, and the
        /// FiltroDe methods read their Checado flags. TirarDuplicidades replaces them with
        /// deduplicated lists.
        /// </summary>
        List<ClassesFiltro.ListaCor> c = new List<ClassesFiltro.ListaCor>();
        List<ClassesFiltro.ListaTamanho> t = new List<ClassesFiltro.ListaTamanho>();
        List<ClassesFiltro.ListaFornecedor> f = new List<ClassesFiltro.ListaFornecedor>();
        List<ClassesFiltro.ListaLinha> l = new List<ClassesFiltro.ListaLinha>();
        public ObservableCollection<PesquisaBarraDeProdutos> retornoFiltro = new ObservableCollection<PesquisaBarraDeProdutos>();
        /// <summary>
        /// Two text columns per table, the attribute value and a "false" flag, written by
        /// FiltrosIniciais.
        /// </summary>
        System.Data.DataTable dtCor = new System.Data.DataTable();
        System.Data.DataTable dtTamanho = new System.Data.DataTable();
        System.Data.DataTable dtLinha = new System.Data.DataTable();
        System.Data.DataTable dtFornecedor = new System.Data.DataTable();
        /// <summary>
        /// Each holds the untrimmed string its FiltroDe method last built, still ending in ", ".
        /// </summary>
        string returncores = "";
        string returnfornecedor = "";
        string returntamanho = "";
        string returnlinha = "";
        /// <summary>
        /// Scratch height reused for each grid row that TirarDuplicidades sizes.
        /// </summary>
        int tl;

        public Filtros(string Pesquisa, ObservableCollection<PesquisaBarraDeProdutos> Lista, int Pagina)
        {            
            InitializeComponent();
            // When Conexao returns 0, the app's main page is replaced with MainPageSemConexao, and
            // the search text, list and page code are left unset.
            if (VerificarInternet.Conexao() == 0)
            {
                Application.Current.MainPage = new NavigationPage(new MainPageSemConexao());
            }
            else
            {
                DadosPesquisa = Pesquisa;
                _load = Lista;
                // The columns must exist before FiltrosIniciais writes cell values by index.
                dtCor.Columns.Add("colunaCor1");
                dtCor.Columns.Add("colunaCor2");
                dtLinha.Columns.Add("colunaLinha1");
                dtLinha.Columns.Add("colunaLinha2");
                dtFornecedor.Columns.Add("colunaFornecedor1");
                dtFornecedor.Columns.Add("colunaFornecedor2");
                dtTamanho.Columns.Add("colunaTamanho1");
                dtTamanho.Columns.Add("colunaTamanho2");
                // FiltrosIniciais only does work when novo has entries. TirarDuplicidades is what
                // fills novo and then assigns new c, t, l and f lists, so the page shows the lists
                // built by that second call.
                FiltrosIniciais();
                TirarDuplicidades();
                Pag = Pagina;
            }
        }

        /// <summary>
        /// For each entry of novo, adds a row to every table with the attribute text and "false".
        /// It then turns every row into an option object, parsing Checado back with
        /// Convert.ToBoolean, so "false" becomes false, and appends it to c, t, l or f. With novo
        /// empty, the tables and lists are left untouched.
        /// </summary>
        private void FiltrosIniciais()
        {
            int count = 0;
            if (novo.Count > 0)
            {
                foreach (var item in novo)
                {
                    dtCor.Rows.Add();
                    dtCor.Rows[count][0] = item.Cor.ToString();
                    dtCor.Rows[count][1] = "false";

                    dtTamanho.Rows.Add();
                    dtTamanho.Rows[count][0] = item.Tamanho.ToString();
                    dtTamanho.Rows[count][1] = "false";

                    dtLinha.Rows.Add();
                    dtLinha.Rows[count][0] = item.Linha.ToString();
                    dtLinha.Rows[count][1] = "false";

                    dtFornecedor.Rows.Add();
                    dtFornecedor.Rows[count][0] = item.Fornecedor.ToString();
                    dtFornecedor.Rows[count][1] = "false";
                }
                for (int a = 0; a < dtCor.Rows.Count; a++)
                {
                    c.Add(new ClassesFiltro.ListaCor { Descricao = dtCor.Rows[a][0].ToString(), Checado = Convert.ToBoolean(dtCor.Rows[a][1].ToString()) });
                }

                for (int a = 0; a < dtTamanho.Rows.Count; a++)
                {
                    t.Add(new ClassesFiltro.ListaTamanho { Descricao = dtTamanho.Rows[a][0].ToString(), Checado = Convert.ToBoolean(dtTamanho.Rows[a][1].ToString()) });
                }


                for (int a = 0; a < dtLinha.Rows.Count; a++)
                {
                    l.Add(new ClassesFiltro.ListaLinha { Descricao = dtLinha.Rows[a][0].ToString(), Checado = Convert.ToBoolean(dtLinha.Rows[a][1].ToString()) });
                }


                for (int a = 0; a < dtFornecedor.Rows.Count; a++)
                {
                    f.Add(new ClassesFiltro.ListaFornecedor { Descricao = dtFornecedor.Rows[a][0].ToString(), Checado = Convert.ToBoolean(dtFornecedor.Rows[a][1].ToString()) });
                }
            }

        }

        private void Button_Clicked_Cor(object sender, EventArgs e)
        {

        }

        private void Button_Clicked_Tamanho(object sender, EventArgs e)
        {

        }

        private void Button_Clicked_Linha(object sender, EventArgs e)
        {

        }

        private void Button_Clicked_Fornecedor(object sender, EventArgs e)
        {

        }

        private void btFecharModal_Clicked(object sender, EventArgs e)
        {
            // Closes without writing Preferences, so no new filter is handed back.
            Navigation.PopModalAsync();
        }

        /// <summary>
        /// Builds the four filter strings from the current Checado flags before deciding whether
        /// there is anything to save.
        /// </summary>
        private void btAplicarFiltro_Clicked(object sender, EventArgs e)
        {
            string Cores = FiltroDeCores();
            string Fornecedor = FiltroDeFornecedor();
            string Tamanho = FiltroDeTamanho();
            string Linha = FiltroDeLinha();

            // Both page branches behave identically. Any other Pag value saves nothing and leaves
            // the modal open.
            if (Pag == 1)
            {
                // When nothing is checked, the modal closes without touching Preferences, so
                // previously saved filters and the flag keep their old values.
                if (String.IsNullOrEmpty(Cores) && String.IsNullOrEmpty(Fornecedor) && String.IsNullOrEmpty(Tamanho) && String.IsNullOrEmpty(Linha))
                {
                    Navigation.PopModalAsync();
                }
                else
                {
                    // An attribute with nothing checked is saved as an empty string. The search
                    // text is stored with the filters, and "atualizarPagina" is set to "1".
                    Preferences.Set("filtroFornecedor", Fornecedor);
                    Preferences.Set("filtroCor", Cores);
                    Preferences.Set("filtroTamanho", Tamanho);
                    Preferences.Set("filtroDescricao", DadosPesquisa);
                    Preferences.Set("filtroLinha", Linha);
                    Preferences.Set("atualizarPagina", "1");
                    // PopModalAsync is not awaited, so the handler returns before the modal has
                    // finished closing.
                    Navigation.PopModalAsync();
                }
            }

            if (Pag == 2)
            {
                if (String.IsNullOrEmpty(Cores) && String.IsNullOrEmpty(Fornecedor) && String.IsNullOrEmpty(Tamanho) && String.IsNullOrEmpty(Linha))
                {
                    Navigation.PopModalAsync();
                }
                else
                {
                    Preferences.Set("filtroFornecedor", Fornecedor);
                    Preferences.Set("filtroCor", Cores);
                    Preferences.Set("filtroTamanho", Tamanho);
                    Preferences.Set("filtroDescricao", DadosPesquisa);
                    Preferences.Set("filtroLinha", Linha);
                    Preferences.Set("atualizarPagina", "1");
                    Navigation.PopModalAsync();
                }
            }
        }

        /// <summary>
        /// Copies each line option into a temporary table, keeps the checked ones wrapped in single
        /// quotes and joined by ", ". For example, checked "A" and "C" with unchecked "B" build
        /// "'A', 'C', ", which is trimmed to "'A', 'C'". With nothing checked it returns an empty
        /// string.
        /// </summary>
        public string FiltroDeLinha()
        {
            string retorno = "";
            // Reset so that a second tap does not append to the previous result.
            returnlinha = "";

            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("coluna1");
            dt.Columns.Add("coluna2");

            int count = 0;

            foreach (var item in l)
            {
                dt.Rows.Add();
                dt.Rows[count][0] = item.Descricao.ToString();
                // bool.ToString yields "True" or "False", which is why the test below also accepts
                // the capitalised form.
                dt.Rows[count][1] = item.Checado.ToString();

                count++;
            }

            for (int a = 0; a < dt.Rows.Count; a++)
            {
                if (dt.Rows[a][1].ToString() == "true" || dt.Rows[a][1].ToString() == "True")
                {
                    returnlinha = returnlinha + ("'" + dt.Rows[a][0].ToString() + "', ");
                }
            }

            if (returnlinha.Length > 0)
            {
                // Removes the trailing ", " left by the last appended value.
                retorno = returnlinha.Substring(0, returnlinha.Length - 2);
            }

            return retorno;
        }

        /// <summary>
        /// Same steps as FiltroDeLinha, applied to the supplier options in f.
        /// </summary>
        public string FiltroDeFornecedor()
        {
            string retorno = "";
            returnfornecedor = "";

            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("coluna1");
            dt.Columns.Add("coluna2");

            int count = 0;

            foreach (var item in f)
            {
                dt.Rows.Add();
                dt.Rows[count][0] = item.Descricao.ToString();
                dt.Rows[count][1] = item.Checado.ToString();

                count++;
            }

            for (int a = 0; a < dt.Rows.Count; a++)
            {
                if (dt.Rows[a][1].ToString() == "true" || dt.Rows[a][1].ToString() == "True")
                {
                    returnfornecedor = returnfornecedor + ("'" + dt.Rows[a][0].ToString() + "', ");
                }
            }

            if (returnfornecedor.Length > 0)
            {
                retorno = returnfornecedor.Substring(0, returnfornecedor.Length - 2);
            }

            return retorno;
        }

        /// <summary>
        /// Same steps as FiltroDeLinha, applied to the size options in t.
        /// </summary>
        public string FiltroDeTamanho()
        {
            string retorno = "";
            returntamanho = "";

            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("coluna1");
            dt.Columns.Add("coluna2");

            int count = 0;

            foreach (var item in t)
            {
                dt.Rows.Add();
                dt.Rows[count][0] = item.Descricao.ToString();
                dt.Rows[count][1] = item.Checado.ToString();

                count++;
            }

            for (int a = 0; a < dt.Rows.Count; a++)
            {
                if (dt.Rows[a][1].ToString() == "true" || dt.Rows[a][1].ToString() == "True")
                {
                    returntamanho = returntamanho + ("'" + dt.Rows[a][0].ToString() + "', ");
                }
            }

            if (returntamanho.Length > 0)
            {
                retorno = returntamanho.Substring(0, returntamanho.Length - 2);
            }

            return retorno;
        }

        /// <summary>
        /// Same steps as FiltroDeLinha, applied to the colour options in c.
        /// </summary>
        public string FiltroDeCores()
        {
            string retorno = "";
            returncores = "";

            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("coluna1");
            dt.Columns.Add("coluna2");

            int count = 0;

            foreach(var item in c)
            {
                dt.Rows.Add();
                dt.Rows[count][0] = item.Descricao.ToString();
                dt.Rows[count][1] = item.Checado.ToString();

                count++;
            }

            for (int a = 0; a < dt.Rows.Count; a++)
            {
                if (dt.Rows[a][1].ToString() == "true" || dt.Rows[a][1].ToString() == "True")
                {
                    returncores = returncores + ("'" + dt.Rows[a][0].ToString() + "', ");
                }
            }

            if(returncores.Length > 0)
            {
                retorno = returncores.Substring(0, returncores.Length - 2);
            }

            return retorno;
        }


        /// <summary>
        /// Projects _load into novo, builds one deduplicated option list per attribute, stores them
        /// in the fields and binds them, then sets each grid row's height from its option count.
        /// </summary>
        private void TirarDuplicidades()
        {

            // This local l shadows the field l, which is why the field is reached as this.l
            // further down.
            List<ClassesFiltro.ListaCor> l = new List<ClassesFiltro.ListaCor>();
            List<ClassesFiltro.ListaLinha> l1 = new List<ClassesFiltro.ListaLinha>();
            List<ClassesFiltro.ListaFornecedor> l2 = new List<ClassesFiltro.ListaFornecedor>();
            List<ClassesFiltro.ListaTamanho> l3 = new List<ClassesFiltro.ListaTamanho>();

            List<ClassesFiltro.ListaCor> cores;
            List<ClassesFiltro.ListaLinha> linha;
            List<ClassesFiltro.ListaFornecedor> fornecedor;
            List<ClassesFiltro.ListaTamanho> tamanho;

            // Calls ToString on each attribute, so an item whose Cor, Linha, Fornecedor or Tamanho
            // is null throws here.
            var group = _load.Select(item => new PesquisaBarraDeProdutos
            {
                Cor = item.Cor.ToString(),
                Linha = item.Linha.ToString(),
                Fornecedor = item.Fornecedor.ToString(),
                Tamanho = item.Tamanho.ToString()
            })
                            .Distinct();

            foreach (var item in group)
            {
                novo.Add(item);
            }


            foreach (var item in novo)
            {
                l.Add(new ClassesFiltro.ListaCor { Descricao = item.Cor.ToString() });
            }

            // MoreLinq's DistinctBy keeps the first item for each Descricao in its original order.
            // For example, Azul, Preto, Azul becomes Azul, Preto.
            cores = l.DistinctBy(x => x.Descricao).ToList();

            foreach (var item in novo)
            {
                l1.Add(new ClassesFiltro.ListaLinha { Descricao = item.Linha.ToString() });
            }

            linha = l1.DistinctBy(x => x.Descricao).ToList();

            foreach (var item in novo)
            {
                l2.Add(new ClassesFiltro.ListaFornecedor { Descricao = item.Fornecedor.ToString() });
            }

            fornecedor = l2.DistinctBy(x => x.Descricao).ToList();

            foreach (var item in novo)
            {
                l3.Add(new ClassesFiltro.ListaTamanho { Descricao = item.Tamanho.ToString() });
            }

            tamanho = l3.DistinctBy(x => x.Descricao).ToList();

            // Replacing the fields discards anything FiltrosIniciais appended to them earlier.
            c = cores;
            this.l = linha;
            this.f = fornecedor;
            t = tamanho;


            // Distinct yields the same option objects held in the fields, so the Checado values
            // that the FiltroDe methods read belong to the items shown on screen.
            this.listaFornecedor.ItemsSource = f.Distinct();
            this.listaTamanho.ItemsSource = t.Distinct();
            this.listaLinha.ItemsSource = this.l.Distinct();
            this.listaCor.ItemsSource = c.Distinct();

            // These counting loops give each list's Count. Each row gets 60 units per option, so
            // three distinct lines give a height of 180.
            int h = 0;
            foreach (var item in this.l)
            {
                h++;
            }

            this.tl = (h * 60);
            // Rows 1, 3, 5 and 7 size the line, supplier, colour and size lists. grLinha needs at
            // least eight row definitions, or this indexing throws.
            this.grLinha.RowDefinitions[1].Height = tl;

            int k = 0;

            foreach (var item in this.f)
            {
                k++;
            }

            tl = (k * 60);
            this.grLinha.RowDefinitions[3].Height = tl;

            int i = 0;

            foreach (var item in this.c)
            {
                i++;
            }

            tl = (i * 60);
            this.grLinha.RowDefinitions[5].Height = tl;

            int chk = 0;

            foreach (var item in t)
            {
                chk++;
            }

            tl = (chk * 60);
            this.grLinha.RowDefinitions[7].Height = tl;
        }



        private void listaCor_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        /// <summary>
        /// Clearing the selection keeps the tapped row from staying highlighted and lets the same
        /// row raise the event again.
        /// </summary>
        private void listaCor_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            listaCor.SelectedItem = null;
        }

        private void listaTamanho_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        /// <summary>
        /// Clears the size list's selection for the same reason as the colour list.
        /// </summary>
        private void listaTamanho_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            listaTamanho.SelectedItem = null;
        }

        private void listaLinha_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        /// <summary>
        /// Clears the line list's selection for the same reason as the colour list.
        /// </summary>
        private void listaLinha_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            listaLinha.SelectedItem = null;
        }

        private void listaFornecedor_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        /// <summary>
        /// Clears the supplier list's selection for the same reason as the colour list.
        /// </summary>
        private void listaFornecedor_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            listaFornecedor.SelectedItem = null;
        }
    }
}
