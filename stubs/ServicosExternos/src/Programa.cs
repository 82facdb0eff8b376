// Stand-in host for the outside HTTP services the program calls (see ServicoLocal): starts the services named
// on the command line as nome=porta, each on 127.0.0.1, prints their addresses and runs until it is ended.
using System;
using System.Collections.Generic;
using System.Threading;

namespace ServicosExternos
{
    public static class Programa
    {
        /// <summary>Os serviços pelo nome que a linha de comando usa.</summary>
        public static readonly Dictionary<string, Func<int, ServicoLocal>> Servicos = new Dictionary<string, Func<int, ServicoLocal>>
        {
            ["paymenthub"] = porta => new PaymentHub(porta),
            ["cep"] = porta => new ServicoCep(porta),
            ["mapas"] = porta => new ServicoMapas(porta),
            ["fusohorario"] = porta => new ServicoFusoHorario(porta),
            ["fiscal"] = porta => new ServicoFiscal(porta),
            ["gestor"] = porta => new ServicoGestor(porta),
            ["ifood"] = porta => new IfoodLocal(porta),
            ["99food"] = porta => new NoveNoveFoodLocal(porta),
            ["meldania"] = porta => new MeldaNiaLocal(porta),
            ["auth"] = porta => new AutenticacaoLocal(porta),
        };

        public static int Main(string[] args)
        {
            var iniciados = new List<ServicoLocal>();
            foreach (var arg in args)
            {
                var partes = arg.Split('=');
                if (partes.Length != 2 || !Servicos.TryGetValue(partes[0], out var criar) || !int.TryParse(partes[1], out var porta))
                {
                    Console.Error.WriteLine($"uso: ServicosExternos.exe nome=porta ... (nomes: {string.Join(", ", Servicos.Keys)})");
                    return 2;
                }
                var servico = criar(porta);
                iniciados.Add(servico);
                Console.WriteLine($"{partes[0]} {servico.Endereco}");
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
