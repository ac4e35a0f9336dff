using System;
using System.Text.RegularExpressions;

namespace lorsaRa.Configuracoes
{
    public class Conf
    {
        public static bool ValidaEnderecoEmail(string enderecoEmail)
        {
            try
            {
                string email = enderecoEmail;

                Regex novoEmail = new Regex(@"\w+@[a-zA-Z_]+?\.[a-zA-Z]{2,3}");

                if (novoEmail.IsMatch(email))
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
