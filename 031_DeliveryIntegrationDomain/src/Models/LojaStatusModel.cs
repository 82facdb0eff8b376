using DeliveryIntegration.Domain.Enumerators;
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models
{
    /// <summary>
    /// Store status for an operation and sales channel, with the checks behind it.
    /// </summary>
    public class LojaStatusModel
    {
        public string Operacao { get; set; }
        public string CanalVenda { get; set; }
        public bool Acessivel { get; set; }
        public MerchantStatus Status { get; set; }
        /// <summary>
        /// Each check gives a reason the store may not accept orders; see Validacao.Id.
        /// </summary>
        public List<Validacao> Validacoes { get; set; }
        public Message Mensagem { get; set; }


        public class Validacao
        {
            /// <summary>
            /// Pode ser 3 valores
            /// SALES_CHANNEL, loja está desabilitado em um canal de venda.
            /// ORDER, Não recebe mais pedidos da plataformas externas
            /// OPENING_HOURS, A loja está fechada de acordo com os horarios configurados
            /// </summary>
            public string Id { get; set; }
            public string Codigo { get; set; }//Código da validação
            public string Status { get; set; }//INFO ou ERROR
            public Message Mensagem { get; set; }
        }

        /// <summary>
        /// Display text with title, subtitle and description.
        /// </summary>
        public class Message
        {
            public string Titulo { get; set; }
            public string Subtitulo { get; set; }
            public string Descricao { get; set; }
        }
    }
}
