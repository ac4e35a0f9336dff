/*
 * Shared fixture that starts the store API as a child dotnet process on a free loopback port,
 * waits until it answers, and points Conf.Servidor at it. It also reads back the store's recorded
 * clicks and e-mails. A module initializer moves the preference file into a temporary folder
 * before any test runs. TesteDoApp gives each test a fresh phone: Abrir resets the preferences and
 * the platform lists, then every action settles the app and fails on any captured error. Tests run
 * one at a time because Conf.Servidor, the preference file and the platform lists are shared by
 * the whole process.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.Json;
using lorsaRa.Configuracoes;
using Telefone;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace lorsaRa.Tests
{
    // A API da loja (stubs/LojaApi) numa porta livre do loopback, para todos os testes.
    public class Loja : IDisposable
    {
        /// <summary>
        /// This is the name of the folder two levels above the output folder. For example,
        /// ".../bin/Debug/net10.0/" trims to ".../bin/Debug/net10.0" and gives "Debug", so Dll
        /// looks for the stubs built in the same configuration.
        /// </summary>
        public static readonly string Configuracao = Path.GetFileName(Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd('/')));
        /// <summary>
        /// Going up five levels, past net10.0, the configuration, bin, lorsaRa.Tests and tests,
        /// reaches the repository root.
        /// </summary>
        public static readonly string Raiz = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        public static string Dll(string projeto) => Path.Combine(Raiz, "stubs", projeto, "bin", Configuracao, "net10.0", projeto + ".dll");

        public readonly string Endereco;
        readonly Process api;

        /// <summary>
        /// This runs when the test assembly loads, before any Preferences call. On Unix,
        /// ApplicationData follows XDG_CONFIG_HOME, so the preference file lands in the temporary
        /// folder. The lorsaRa subfolder is created so that File.Delete in ZerarPreferencias finds
        /// its directory; a missing directory would make it throw.
        /// </summary>
        [ModuleInitializer]
        internal static void PreferenciasTemporarias()
        {
            var pasta = Directory.CreateTempSubdirectory("lorsaRa-testes").FullName;
            Directory.CreateDirectory(Path.Combine(pasta, "lorsaRa"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", pasta);
        }

        public Loja()
        {
            Endereco = "http://127.0.0.1:" + PortaLivre();
            // Standard output is redirected and drained asynchronously, so the child is never
            // blocked by a full pipe.
            api = Process.Start(new ProcessStartInfo("dotnet", [Dll("LojaApi"), "--urls", Endereco]) { RedirectStandardOutput = true });
            api.BeginOutputReadLine();
            using var cliente = new HttpClient();
            // The loop polls up to 100 times, 200 ms apart, for about 20 seconds in total. If the
            // API never answers, the constructor carries on without failing.
            for (int i = 0; i < 100 && !Respondeu(cliente); i++) Thread.Sleep(200);
            Conf.Servidor = Endereco;
        }

        bool Respondeu(HttpClient cliente)
        {
            // Any exception, such as a refused connection while the API is still starting, counts
            // as not answered yet.
            try { return cliente.GetAsync(Endereco + "/registros").Result.IsSuccessStatusCode; }
            catch { return false; }
        }

        public static int PortaLivre()
        {
            // Binding to port 0 lets the system choose a free port. The listener is stopped before
            // returning, so the port is free for the caller.
            var escuta = new TcpListener(IPAddress.Loopback, 0);
            escuta.Start();
            var porta = ((IPEndPoint)escuta.LocalEndpoint).Port;
            escuta.Stop();
            return porta;
        }

        // Os registros de cliques que a loja recebeu de um cliente.
        public List<JsonElement> Registros(string tipo, int cliente)
        {
            using var http = new HttpClient();
            var json = JsonDocument.Parse(http.GetStringAsync(Endereco + "/registros").Result).RootElement;
            return json.GetProperty("Registros").EnumerateArray()
                .Where(r => r.GetProperty("Tipo").GetString() == tipo && r.GetProperty("Dados").GetProperty("Cliente").GetInt32() == cliente)
                .Select(r => r.GetProperty("Dados")).ToList();
        }

        // O último código de recuperação "enviado" para um e-mail.
        public string Codigo(string email)
        {
            using var http = new HttpClient();
            var json = JsonDocument.Parse(http.GetStringAsync(Endereco + "/registros").Result).RootElement;
            // Last throws if no e-mail was ever recorded for this address.
            return json.GetProperty("Emails").EnumerateArray().Last(e => e.GetProperty("Para").GetString() == email).GetProperty("Codigo").GetString();
        }

        /// <summary>
        /// Kill(true) ends the whole process tree started by dotnet.
        /// </summary>
        public void Dispose() => api.Kill(true);
    }

    /// <summary>
    /// All classes in the "Loja" collection share one Loja instance, which is started once and
    /// disposed at the end.
    /// </summary>
    [CollectionDefinition("Loja")]
    public class ColecaoLoja : ICollectionFixture<Loja> { }

    // O app no telefone de texto (stubs/Telefone), com as preferências zeradas.
    [Collection("Loja")]
    public abstract class TesteDoApp
    {
        protected readonly Loja loja;
        protected Aparelho tel;
        readonly List<Exception> erros = new List<Exception>();
        /// <summary>
        /// The counter is shared by all test classes. The first NovoCliente returns 5001, and
        /// Interlocked keeps the numbers unique.
        /// </summary>
        static int proximoCliente = 5000;

        protected TesteDoApp(Loja loja)
        {
            this.loja = loja;
            // The address is reset for every test, since LojaForaDoAr may have pointed it at a
            // dead port.
            Conf.Servidor = loja.Endereco;
        }

        // A loja para de responder: o app passa a chamar uma porta sem ninguém.
        protected static void LojaForaDoAr() => Conf.Servidor = "http://127.0.0.1:" + Loja.PortaLivre();

        // Um código de cliente que nenhum outro teste usou.
        protected static int NovoCliente() => Interlocked.Increment(ref proximoCliente);

        protected static void ZerarPreferencias() =>
            File.Delete(Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "lorsaRa", "preferencias.json"));

        protected Aparelho Abrir(string usuario = null)
        {
            // The order matters. The preferences are cleared before usuario is set, the platform
            // alerts and openings are emptied, and queue failures are routed into erros. Only then
            // is a new phone built and settled.
            ZerarPreferencias();
            if (usuario != null) Preferences.Set("usuario", usuario);
            Plataforma.Alertas.Clear();
            Plataforma.Aberturas.Clear();
            Plataforma.Fila.AoFalhar = erros.Add;
            tel = new Aparelho();
            Assentar();
            return tel;
        }

        protected void Assentar()
        {
            // Assentar returning false means the app is still working. The second check fails on
            // any error captured since Abrir.
            Assert.True(tel.Assentar(), "o app não assentou");
            Assert.Empty(erros);
        }

        protected Page Topo => tel.Topo;
        protected string Tela => tel.Imprimir();

        // Os textos dos elementos que se pode tocar, na ordem da tela.
        protected List<string> Tocaveis => tel.Elementos().Where(e => e.Acao != null).Select(e => e.Texto).ToList();

        protected void Tocar(string texto)
        {
            tel.Achar(texto).Tocar();
            Assentar();
        }

        protected void Digitar(string campo, string texto)
        {
            tel.Achar(campo + ":").Digitar(texto);
            Assentar();
        }

        protected void Voltar()
        {
            tel.Voltar();
            Assentar();
        }

        // Alerta mostrado desde a última vez que se olhou.
        protected string Alerta()
        {
            // Assert.Single fails when there is no alert or more than one, and the list is then
            // cleared.
            var alerta = Assert.Single(Plataforma.Alertas);
            Plataforma.Alertas.Clear();
            return alerta;
        }
    }
}
