// Stand-in do telefone: o que o Android e os renderers do Xamarin.Forms fazem pelo app.
// Uma fila de thread principal, os serviços de plataforma do Xamarin.Forms, os alertas
// (impressos e respondidos com o botão de aceitar) e o ciclo de vida das páginas.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Telefone
{
    // A thread principal: uma fila rodada pelo laço principal, que conta os async void em andamento.
    public class FilaPrincipal : SynchronizationContext
    {
        readonly BlockingCollection<Action> fila = new BlockingCollection<Action>();
        int emAndamento;

        public Action<Exception> AoFalhar = e => Console.WriteLine("[erro] " + e);

        public override void Post(SendOrPostCallback d, object state) => fila.Add(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => d(state);
        public override void OperationStarted() => Interlocked.Increment(ref emAndamento);
        public override void OperationCompleted() => Interlocked.Decrement(ref emAndamento);
        public override SynchronizationContext CreateCopy() => this;

        // Roda a fila até o app assentar: fila vazia e nenhum async void em andamento.
        public bool Assentar(TimeSpan limite)
        {
            var relogio = Stopwatch.StartNew();
            while (relogio.Elapsed < limite)
            {
                if (fila.TryTake(out var acao, 20))
                {
                    try { acao(); }
                    catch (Exception e) { AoFalhar(e); }
                }
                else if (Volatile.Read(ref emAndamento) == 0 && fila.Count == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class Plataforma : IPlatformServices, ISystemResourcesProvider
    {
        public static readonly FilaPrincipal Fila = new FilaPrincipal();
        public static readonly List<string> Alertas = new List<string>();
        public static readonly List<string> Aberturas = new List<string>();
        static bool instalada;

        // Instala a fila e os serviços na thread que chama, uma vez por processo.
        public static void Instalar()
        {
            SynchronizationContext.SetSynchronizationContext(Fila);
            if (instalada) return;
            instalada = true;
            var plataforma = new Plataforma();
            Device.PlatformServices = plataforma;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(plataforma);
            MessagingCenter.Subscribe<Page, AlertArguments>(plataforma, Page.AlertSignalName, (pagina, alerta) =>
            {
                var texto = $"{alerta.Title}: {alerta.Message}";
                Alertas.Add(texto);
                Console.WriteLine("[alerta] " + texto);
                alerta.SetResult(alerta.Accept != null);
            });
        }

        public bool IsInvokeRequired => SynchronizationContext.Current != Fila;
        public void BeginInvokeOnMainThread(Action action) => Fila.Post(_ => action(), null);
        public Ticker CreateTicker() => new TickerParado();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
            size switch { NamedSize.Micro => 10, NamedSize.Small => 12, NamedSize.Large => 20, NamedSize.Title => 24, _ => 14 };
        public Color GetNamedColor(string name) => Color.Default;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => new Armazenamento();
        public string RuntimePlatform => "Telefone";
        public void QuitApplication() => Environment.Exit(0);
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        public void OpenUriAction(Uri uri)
        {
            Aberturas.Add(uri.ToString());
            Console.WriteLine("[abrir] " + uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Task.Delay(interval).ContinueWith(_ => Fila.Post(__ => { if (callback()) StartTimer(interval, callback); }, null));
        }

        // O armazenamento do app (cache de imagens), numa pasta temporária.
        class Armazenamento : IIsolatedStorageFile
        {
            static readonly string raiz = Path.Combine(Path.GetTempPath(), "lorsaRa-armazenamento");
            static string Caminho(string path) => Path.Combine(raiz, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Caminho(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Caminho(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Caminho(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult<DateTimeOffset>(File.GetLastWriteTimeUtc(Caminho(path)));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Caminho(path), mode, access, share));
        }

        // Sem animações na tela de texto.
        class TickerParado : Ticker
        {
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }
    }
}
