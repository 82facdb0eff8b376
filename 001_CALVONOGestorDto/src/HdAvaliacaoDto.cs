using System;

namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO para listagem/avaliação de interações técnicas (tickets Zendesk e chamadas de CallCenter).
    ///
    /// Este objeto agrega campos comuns das origens para que a avaliação de atendimentos
    /// possa ser exibida de forma unificada.
    /// </summary>
    public class HdAvaliacaoDto
    {
        /// <summary>
        /// Código único da entrada em avaliação.
        /// </summary>
        public long Codigo { get; set; }

        /// <summary>
        /// ID do ticket Zendesk quando a fonte for ZenDesk.
        /// </summary>
        public long? ZendeskId { get; set; }

        /// <summary>
        /// ID da chamada (CallCenter) quando a fonte for suporte telefônico.
        /// </summary>
        public long? CallId { get; set; }

        /// <summary>
        /// Código do cliente associado, quando existente.
        /// </summary>
        public int? CodigoCliente { get; set; }

        /// <summary>
        /// Indica se o problema foi resolvido segundo o solicitante.
        /// </summary>
        public bool? Resolvido { get; set; }

        /// <summary>
        /// Nota de avaliação do atendimento.
        /// </summary>
        public sbyte? NotaAtendimento { get; set; }

        /// <summary>
        /// Nota de indicação (NPS).
        /// </summary>
        public sbyte? NotaIndicacao { get; set; }

        /// <summary>
        /// Observação livre do cliente sobre o atendimento.
        /// </summary>
        public string? Observacao { get; set; }

        /// <summary>
        /// Data em que a avaliação foi registrada.
        /// </summary>
        public DateTime? AvaliadoEm { get; set; }

        /// <summary>
        /// Nome do cliente associado ao registro de suporte (quando disponível).
        /// </summary>
        public string? ClienteNome { get; set; }

        /// <summary>
        /// Email do cliente associado (quando disponível).
        /// </summary>
        public string? ClienteEmail { get; set; }


        /// <summary>
        /// Código do cliente associado diretamente ao ticket/origem (pode divergir de <see cref="CodigoCliente"/>).
        /// </summary>
        public int? CodigoClienteTicket { get; set; }

        /// <summary>
        /// Nome do cliente associado ao ticket/origem (se houver).
        /// </summary>
        public string? ClienteTicketNome { get; set; }

        /// <summary>
        /// Email do cliente associado ao ticket/origem (se houver).
        /// </summary>
        public string? ClienteTicketEmail { get; set; }


        /// <summary>
        /// Código do colaborador que realizou o atendimento (quando identificado).
        /// </summary>
        public int? CodigoColaboradorAvaliado { get; set; }

        /// <summary>
        /// Nome do colaborador que realizou o atendimento (quando disponível).
        /// </summary>
        public string? ColaboradorAvaliadoNome { get; set; }

        /// <summary>
        /// Tipo de origem deste registro (Zendesk, CallCenter ou ClienteNps).
        /// </summary>
        public HdAvaliacaoTipo Tipo
        {
            // Computed on every read and never stored, so changing ZendeskId or CallId changes the
            // type immediately.
            get
            {
                // Order matters: when both ZendeskId and CallId are set, the record counts as
                // ZenDesk.
                if (ZendeskId != null) return HdAvaliacaoTipo.ZenDesk;
                // Checked only when ZendeskId is null.
                if (CallId != null) return HdAvaliacaoTipo.CallCenter;

                // With neither id set the record is treated as NPS feedback, so ClienteNps is the
                // fallback, not an explicit marker.
                return HdAvaliacaoTipo.ClienteNps;
            }
        }
    }

    /// <summary>
    /// Enum que identifica a origem do registro de suporte.
    /// </summary>
    public enum HdAvaliacaoTipo
    {
        /// <summary>
        /// Registro originado por ticket Zendesk.
        /// </summary>
        ZenDesk = 0,

        /// <summary>
        /// Registro originado por chamada de suporte registrada no CallCenter.
        /// </summary>
        CallCenter = 1,

        /// <summary>
        /// Registro de feedback NPS do cliente.
        /// </summary>
        ClienteNps = 2
    }
}
