using System;
using Xamarin.Forms;

namespace lorsaRa.Controls
{
    public class OpenChat
    {
        // Abre o WhatsApp com a mensagem já escrita.
        public static void Whatsapp(string mensagem)
        {
            Device.OpenUri(new Uri("https://wa.me/?text=" + Uri.EscapeDataString(mensagem)));
        }
    }
}
