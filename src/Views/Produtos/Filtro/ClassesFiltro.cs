/*
 * Four nested types of identical shape, each pairing a Descricao text with a Checado flag, are
 * grouped under an otherwise empty container class, which holds no state of its own.
 */
namespace lorsaRa.Views.Produtos.Filtro
{
    public class ClassesFiltro
    {
        public ClassesFiltro()
        {

        }

        /// <summary>
        /// The four nested types share no base type or interface, so code handling one kind cannot
        /// take the others.
        /// </summary>
        public class ListaCor
        {
            /// <summary>
            /// Stays null until assigned.
            /// </summary>
            public string Descricao
            {
                get; set;
            }
            /// <summary>
            /// Starts false until assigned.
            /// </summary>
            public bool Checado
            {
                get; set;
            }
        }
        public class ListaTamanho
        {
            public string Descricao
            {
                get; set;
            }
            public bool Checado
            {
                get; set;
            }
        }


        public class ListaFornecedor
        {
            public string Descricao
            {
                get; set;
            }
            public bool Checado
            {
                get; set;
            }
        }


        public class ListaLinha
        {
            public string Descricao
            {
                get; set;
            }
            public bool Checado
            {
                get; set;
            }
        }
    }
}
