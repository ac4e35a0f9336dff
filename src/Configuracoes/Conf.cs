using System;
using System.Text.RegularExpressions;

namespace lorsaRa.Configuracoes
{
    public class Conf
    {
        // Servidor da API (esquema e host). Vazio: os endereços como estão escritos.
        public static string Servidor = "";

        // Troca o esquema e o host do endereço pelo Servidor, mantendo caminho e consulta.
        public static string Url(string endereco)
        {
            if (string.IsNullOrEmpty(Servidor))
            {
                return endereco;
            }
            int caminho = endereco.IndexOf('/', endereco.IndexOf("://") + 3);
            return Servidor.TrimEnd('/') + endereco.Substring(caminho);
        }

        // Valor pronto para a consulta do endereço; nulo vai vazio.
        public static string Codificar(object valor)
        {
            return Uri.EscapeDataString(Convert.ToString(valor) ?? string.Empty);
        }

        public static bool ValidaEnderecoEmail(string enderecoEmail)
        {
            try
            {
                Regex novoEmail = new Regex(@"\w+@[a-zA-Z_]+?\.[a-zA-Z]{2,3}");

                if (novoEmail.IsMatch(enderecoEmail))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                throw;
            }

        }
    }
}
