/*
 * Holds one observable list of PesquisaBarraDeProdutos items, which raises change events when
 * items are added or removed.
 */
using lorsaRa.Models;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Produtos.ProdBtPesquisa
{
    public class ListaProdutosPesquisaFiltros
    {
        /// <summary>
        /// This property stays null until a caller assigns it, because nothing in the class creates
        /// it.
        /// </summary>
        public ObservableCollection<PesquisaBarraDeProdutos> pesquisaBarraDeProdutos { get; set; }


    }
}
