/*
 * Parameterless constructor; the page is built by the code InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorsaRa.Views.Produtos.Detalhes {
	public partial class DetalheProduto : ContentPage {

		public DetalheProduto () {
			InitializeComponent ();
		}
	}
}
