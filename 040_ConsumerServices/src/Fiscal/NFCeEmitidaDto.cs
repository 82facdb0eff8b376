/*
 * Display data for an emitted note: identity, order, series and number, status text, recipient,
 * totals and protocol.
 */
using System;

namespace Consumer.Services.Fiscal
{
    public class NFCeEmitidaDto
    {
        public long Codigo { get; set; }
        public int CodigoPedido { get; set; }
        public Nullable<System.DateTime> DataHoraEmissao { get; set; }
        public int Serie { get; set; }
        public int Numero { get; set; }
        public string SituacaoDescricao { get; set; }
        public string TipoDocumentoDestinatarioNome { get; set; }
        public string NumeroDocumentoDestinatario { get; set; }
        public string JustificativaCancelamento { get; set; }
        public string ChaveAcesso { get; set; }
        /// <summary>
        /// Subtotal, Acrescimo, Desconto and TipoEmissao have internal setters, so only code in
        /// this assembly can fill them; the rest are public.
        /// </summary>
        public decimal? Subtotal { get; internal set; }
        public decimal? Acrescimo { get; internal set; }
        public decimal? Desconto { get; internal set; }
        public decimal Valor { get; set; }
        public Int16? TipoEmissao { get; internal set; }
        public string NumeroProtocolo { get; set; }

    }
}
