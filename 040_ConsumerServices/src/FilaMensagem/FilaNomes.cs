/*
 * Supplies fixed sets of queue names, built from OpcoesFilaEntregador and OpcoesFilaPedidoOnline
 * values, for filtering messages by queue. It also defines the parameter object that
 * FilaMensagemService reads in VerificarMensagens and LimparMensagens.
 */
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

namespace Consumer.Services.FilaMensagem
{
    public static class FilaNomes
    {
        /// <summary>
        /// A new array is built on each call, so a caller may change it without affecting other
        /// callers.
        /// </summary>
        public static string[] ObterFilasAppEntregador()
        {
            return new string[] 
            { 
                OpcoesFilaEntregador.PedidoEnvio, 
                OpcoesFilaEntregador.PedidoFinalizacao,
                OpcoesFilaEntregador.PedidoEntregador,
                OpcoesFilaEntregador.NotificacaoEntregador,
                OpcoesFilaEntregador.EntregadorNovo,
                OpcoesFilaEntregador.EntregadorExcluir,
                OpcoesFilaEntregador.PedidoCancelado
            };
        }

        public static string[] ObterFilasPedidosOnline()
        {
            return new string[]
            {
                OpcoesFilaPedidoOnline.Envio,
                OpcoesFilaPedidoOnline.Finalizacao
            };
        }
    }

    public class VerificacaoMensagensParam
    {
        public string[] Filas { get; set; }
        public string Tag { get; set; }
        public int? NroRetiradas { get; set; }
        public int? QtdMaxima { get; set; }
        /// <summary>
        /// True by default, so expired messages are skipped unless a caller turns this off; null or
        /// empty Filas, a null Tag and null limits add no filter.
        /// </summary>
        public bool VerificarExpiracao { get; set; } = true;
    }
}
