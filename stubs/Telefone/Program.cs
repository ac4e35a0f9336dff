// Stand-in do telefone: roda o app numa tela de texto.
// Uso: Telefone [endereço da API da loja]   (padrão http://127.0.0.1:5080)
// Comandos, um por linha: n (toca o elemento n), n texto (digita no campo n e confirma),
// n k (escolhe o item k do seletor n), voltar, tela, sair.
using Telefone;

lorsaRa.Configuracoes.Conf.Servidor = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";

var aparelho = new Aparelho();
while (true)
{
    if (!aparelho.Assentar())
        Console.WriteLine("[aviso] o app ainda está trabalhando");
    Console.WriteLine(aparelho.Imprimir());
    Console.Write("> ");
    var linha = Console.ReadLine();
    if (linha == null || linha.Trim() == "sair") break;
    if (linha.Trim() == "voltar") aparelho.Voltar();
    else if (linha.Trim() != "tela") aparelho.Comando(linha);
}
