// Stand-in do Xamarin.Essentials do telefone: as preferências do app.
// Guardadas num arquivo na pasta de dados do usuário, para que o usuário logado
// continue logado de uma execução para outra, como num telefone.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object trava = new object();

        static string Arquivo => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "lorsaRa", "preferencias.json");

        public static string Get(string chave, string padrao)
        {
            lock (trava)
            {
                return Ler().TryGetValue(chave, out var valor) ? valor : padrao;
            }
        }

        // Um valor nulo remove a chave.
        public static void Set(string chave, string valor)
        {
            lock (trava)
            {
                var valores = Ler();
                if (valor == null)
                    valores.Remove(chave);
                else
                    valores[chave] = valor;
                Directory.CreateDirectory(Path.GetDirectoryName(Arquivo));
                File.WriteAllText(Arquivo, JsonConvert.SerializeObject(valores));
            }
        }

        static Dictionary<string, string> Ler()
        {
            return File.Exists(Arquivo)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Arquivo))
                : new Dictionary<string, string>();
        }
    }
}
