/*
 * Holds a string, an object and a two-argument callback, each stored in a private field by the
 * constructor.
 */
using System;

namespace lorsaRa.Views.Sobre
{
    internal class UIBarButtonItem
    {
        private string v;
        private object plain;
        private Action<object, object> p;

        public UIBarButtonItem(string v, object plain, Action<object, object> p)
        {
            this.v = v;
            this.plain = plain;
            this.p = p;
        }
    }
}
