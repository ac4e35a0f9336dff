// Stand-in do serviço de notificações OneSignal: entrega ao app um id deste
// aparelho e nenhum token de push. Nada mais.
using System;

namespace Com.OneSignal
{
    public delegate void IdsAvailableCallback(string playerID, string pushToken);

    public class OneSignal
    {
        public static OneSignal Current { get; } = new OneSignal();

        public void IdsAvailable(IdsAvailableCallback callback)
        {
            callback(Environment.MachineName, null);
        }
    }
}
