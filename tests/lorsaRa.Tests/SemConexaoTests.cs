/*
 * Runs the text phone as its own process under unshare -n, with its own preference file and its
 * own store API inside the new network namespace. The phone's output is read one character at a
 * time into saida, and Tela splits it into screens at each prompt. The test checks that retrying
 * keeps the no-connection screen until a veth pair is added with nsenter. The next retry then
 * reaches the login or the menu, depending on the stored user.
 */
using System.Diagnostics;
using System.Text;
using Xunit;

namespace lorsaRa.Tests
{
    // O telefone (stubs/Telefone) como processo, num namespace de rede sem interfaces (unshare -n):
    // o app se vê sem conexão até que uma interface suba.
    [Collection("Loja")]
    public class SemConexaoTests
    {
        readonly StringBuilder saida = new StringBuilder();

        // Espera o telefone mostrar a tela pela vez n (cada tela termina no prompt "> ").
        string Tela(int n)
        {
            var relogio = Stopwatch.StartNew();
            while (relogio.Elapsed < TimeSpan.FromSeconds(60))
            {
                lock (saida)
                {
                    var telas = saida.ToString().Split("> ");
                    if (telas.Length > n) return telas[n - 1];
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException(saida.ToString());
        }

        static void Rodar(string programa, params string[] argumentos) => Process.Start(programa, argumentos).WaitForExit();

        [Theory]
        [InlineData("{}", "== Entrar ==")]
        [InlineData("{\"usuario\":\"1\"}", "== Menu ==")]
        public void SemConexao_TentarNovamenteSoSaiQuandoHaRede(string preferencias, string destino)
        {
            // Preferences "{}" have no user, so the phone should reach the login screen. A stored
            // usuario "1" should lead to the menu instead.
            var pasta = Directory.CreateTempSubdirectory("lorsaRa-semrede").FullName;
            Directory.CreateDirectory(Path.Combine(pasta, "lorsaRa"));
            File.WriteAllText(Path.Combine(pasta, "lorsaRa", "preferencias.json"), preferencias);
            var endereco = "http://127.0.0.1:" + Loja.PortaLivre();
            // A API da loja roda no mesmo namespace, no loopback, que não conta como conexão.
            var script = $"ip link set lo up; dotnet '{Loja.Dll("LojaApi")}' --urls {endereco} >/dev/null & api=$!; " +
                $"until (exec 3<>/dev/tcp/{endereco[7..].Replace(':', '/')}) 2>/dev/null; do sleep 0.2; done; " +
                $"dotnet '{Loja.Dll("Telefone")}' {endereco}; kill $api";
            // Standard input is redirected so the test can type commands, and the child's
            // XDG_CONFIG_HOME points at the temporary preferences.
            var inicio = new ProcessStartInfo("unshare", ["-n", "bash", "-c", script]) { RedirectStandardInput = true, RedirectStandardOutput = true };
            inicio.Environment["XDG_CONFIG_HOME"] = pasta;
            using var telefone = Process.Start(inicio);
            // Output is read character by character because the prompt "> " ends without a
            // newline, so waiting for whole lines would never return the last screen.
            Task.Run(() =>
            {
                int c;
                while ((c = telefone.StandardOutput.Read()) >= 0)
                    lock (saida) saida.Append((char)c);
            });

            try
            {
                Assert.Contains("Sem conexão com a internet.", Tela(1));
                // The phone program treats "1" as a tap on element 1.
                telefone.StandardInput.WriteLine("1");
                Assert.Contains("Sem conexão com a internet.", Tela(2));

                // This enters the network namespace of the unshare process and adds a veth pair
                // with both ends up. Connectivity counts any non-loopback interface that is up as
                // Internet.
                Rodar("nsenter", "-t", telefone.Id.ToString(), "-n", "sh", "-c", "ip link add v0 type veth peer name v1 && ip link set v0 up && ip link set v1 up");
                telefone.StandardInput.WriteLine("1");
                Assert.StartsWith(destino, Tela(3).Trim());
                Assert.DoesNotContain("[erro]", Tela(3));

                // Closing input makes ReadLine return null, so the phone exits its loop and the
                // script then kills the API.
                telefone.StandardInput.Close();
                Assert.True(telefone.WaitForExit(30000));
            }
            finally
            {
                // If the phone did not exit, the whole process tree is killed.
                if (!telefone.HasExited) telefone.Kill(true);
            }
        }
    }
}
