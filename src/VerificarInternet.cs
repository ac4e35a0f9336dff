/*
 * Reports 1 only when full internet access is detected; any other state gives 0.
 */
using Xamarin.Essentials;

namespace lorsaRa
{
    public static class VerificarInternet
    {
        // 1 com internet, 0 sem conexão.
        public static int Conexao()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet ? 1 : 0;
        }
    }
}
