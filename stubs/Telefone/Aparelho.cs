// Stand-in do telefone: a tela. Cria o App, mostra a página do topo como texto
// (cada elemento visível na ordem do layout) e faz os toques, o texto digitado e as escolhas.
using Xamarin.Forms;

namespace Telefone
{
    public class Elemento
    {
        public string Texto;
        public Action<string> Acao;

        public void Tocar() => Acao(null);
        public void Digitar(string texto) => Acao(texto);
    }

    public class Aparelho
    {
        public readonly lorsaRa.App App;
        Page visivel;

        public Aparelho()
        {
            Plataforma.Instalar();
            App = new lorsaRa.App();
            App.ModalPushed += (s, e) => Atualizar();
            App.ModalPopped += (s, e) => Atualizar();
            App.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) Raiz(); };
            Raiz();
        }

        // A página do topo: o modal de cima, senão a página atual da navegação.
        public Page Topo => App.MainPage.Navigation.ModalStack.LastOrDefault() ?? (App.MainPage as NavigationPage)?.CurrentPage ?? App.MainPage;

        public bool Assentar() => Plataforma.Fila.Assentar(TimeSpan.FromSeconds(20));

        void Raiz()
        {
            App.MainPage.IsPlatformEnabled = true;
            if (App.MainPage is NavigationPage navegacao)
            {
                navegacao.Pushed += (s, e) => Atualizar();
                navegacao.Popped += (s, e) => Atualizar();
                navegacao.PoppedToRoot += (s, e) => Atualizar();
            }
            Atualizar();
        }

        // A página que sai recebe Disappearing; a que chega ao topo, Appearing.
        void Atualizar() => Plataforma.Fila.Post(_ =>
        {
            var topo = Topo;
            if (topo == visivel) return;
            visivel?.SendDisappearing();
            visivel = topo;
            topo.IsPlatformEnabled = true;
            topo.SendAppearing();
        }, null);

        public void Voltar()
        {
            if (App.MainPage.Navigation.ModalStack.Count > 0)
                App.MainPage.Navigation.PopModalAsync();
            else if (App.MainPage.Navigation.NavigationStack.Count > 1)
                App.MainPage.Navigation.PopAsync();
        }

        public List<Elemento> Elementos()
        {
            var lista = new List<Elemento>();
            Visitar(Topo, lista);
            return lista;
        }

        public Elemento Achar(string texto) =>
            Elementos().FirstOrDefault(e => e.Acao != null && e.Texto.Contains(texto))
            ?? throw new InvalidOperationException($"'{texto}' não está na tela:\n{Imprimir()}");

        public string Imprimir()
        {
            var titulo = Topo.Title;
            var linhas = new List<string> { $"== {(string.IsNullOrEmpty(titulo) ? Topo.GetType().Name : titulo)} ==" };
            int n = 0;
            foreach (var e in Elementos())
                linhas.Add(e.Acao == null ? e.Texto : $"[{++n}] {e.Texto}");
            return string.Join(Environment.NewLine, linhas);
        }

        // Um comando: "n" toca, "n texto" digita ou escolhe o item k de um seletor.
        public void Comando(string linha)
        {
            var partes = linha.Trim().Split(' ', 2);
            var numerados = Elementos().Where(e => e.Acao != null).ToList();
            if (!int.TryParse(partes[0], out var n) || n < 1 || n > numerados.Count)
            {
                Console.WriteLine("Comandos: n, n texto, voltar, tela, sair");
                return;
            }
            numerados[n - 1].Acao(partes.Length > 1 ? partes[1] : null);
        }

        static bool Oculto(Element e)
        {
            if (e is VisualElement v && !v.IsVisible) return true;
            if (e.Parent is not Grid grade || e is not View vista) return false;
            // Linha ou coluna de altura ou largura zero esconde o que está nela.
            int linha = Grid.GetRow(vista), coluna = Grid.GetColumn(vista);
            return (linha < grade.RowDefinitions.Count && Zero(grade.RowDefinitions[linha].Height))
                || (coluna < grade.ColumnDefinitions.Count && Zero(grade.ColumnDefinitions[coluna].Width));
        }

        static bool Zero(GridLength medida) => medida.IsAbsolute && medida.Value == 0;

        static string Fonte(ImageSource fonte) => fonte switch
        {
            UriImageSource u => u.Uri?.ToString(),
            FileImageSource f => f.File,
            _ => null
        };

        static TapGestureRecognizer Toque(View v) => v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();

        void Visitar(Element e, List<Elemento> lista)
        {
            if (e == null || Oculto(e)) return;
            switch (e)
            {
                case Label l when Toque(l) is { } toque:
                    lista.Add(new Elemento { Texto = l.Text ?? "", Acao = _ => toque.SendTapped(l) });
                    return;
                case Label l:
                    var texto = l.FormattedText?.ToString() ?? l.Text;
                    if (!string.IsNullOrEmpty(texto)) lista.Add(new Elemento { Texto = texto });
                    return;
                case Entry entrada:
                    lista.Add(new Elemento
                    {
                        Texto = $"{entrada.Placeholder}: {(entrada.IsPassword ? new string('*', entrada.Text?.Length ?? 0) : entrada.Text)}",
                        Acao = t => { entrada.Text = t; entrada.SendCompleted(); }
                    });
                    return;
                case Button b:
                    lista.Add(new Elemento { Texto = $"({b.Text})", Acao = _ => b.SendClicked() });
                    return;
                case ImageButton ib:
                    lista.Add(new Elemento { Texto = $"({Fonte(ib.Source)})", Acao = _ => ib.SendClicked() });
                    return;
                case Image img when Toque(img) is { } toque:
                    lista.Add(new Elemento { Texto = Fonte(img.Source) ?? "(imagem)", Acao = _ => toque.SendTapped(img) });
                    return;
                case Picker seletor:
                    var itens = string.Join(", ", seletor.Items.Select((item, i) => $"{i + 1} {item}"));
                    lista.Add(new Elemento
                    {
                        Texto = $"{seletor.Title}: {seletor.SelectedItem} ({itens})",
                        Acao = k => seletor.SelectedIndex = int.Parse(k) - 1
                    });
                    return;
                case CheckBox caixa:
                    lista.Add(new Elemento { Texto = caixa.IsChecked ? "[x]" : "[ ]", Acao = _ => caixa.IsChecked = !caixa.IsChecked });
                    return;
                case ListView lv:
                    for (int i = 0; i < lv.TemplatedItems.Count; i++)
                    {
                        var celula = lv.TemplatedItems[i];
                        int indice = i;
                        Linha(celula is ViewCell vc ? vc.View : null, celula.BindingContext, lista, () => lv.NotifyRowTapped(indice, celula));
                    }
                    return;
                case ItemsView iv when iv.ItemTemplate != null && iv.ItemsSource != null:
                    foreach (var item in iv.ItemsSource.Cast<object>().ToList())
                    {
                        var modelo = iv.ItemTemplate is DataTemplateSelector seletorModelo ? seletorModelo.SelectTemplate(item, iv) : iv.ItemTemplate;
                        var vista = (View)modelo.CreateContent();
                        vista.BindingContext = item;
                        Linha(vista, item, lista, () =>
                        {
                            if (iv is SelectableItemsView s) s.SelectedItem = item;
                            else if (iv is CarouselView c) c.CurrentItem = item;
                        });
                    }
                    return;
            }
            foreach (var filho in ((IElementController)e).LogicalChildren.ToList())
                Visitar(filho, lista);
        }

        // Uma linha de lista: os textos da linha. Tocar nela toca o único controle dela
        // (uma caixa de marcar), senão a própria linha.
        void Linha(View vista, object item, List<Elemento> lista, Action tocar)
        {
            var dentro = new List<Elemento>();
            Visitar(vista, dentro);
            var textos = dentro.Select(d => d.Texto).ToList();
            if (textos.Count == 0)
                textos.AddRange(Imagens(vista).DefaultIfEmpty(item as string).Where(t => t != null));
            var controles = dentro.Where(d => d.Acao != null).ToList();
            lista.Add(new Elemento { Texto = string.Join(" | ", textos), Acao = controles.Count == 1 ? controles[0].Acao : _ => tocar() });
        }

        static IEnumerable<string> Imagens(Element e) =>
            e == null ? Enumerable.Empty<string>()
            : (e is Image img && Fonte(img.Source) is { } fonte ? new[] { fonte } : Enumerable.Empty<string>())
                .Concat(((IElementController)e).LogicalChildren.SelectMany(Imagens));
    }
}
