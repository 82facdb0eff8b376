/*
 * Holds an NFC-e record together with its order, totals and protocol data. The trailing comments
 * give the column name each property corresponds to. Most of the status, cancellation and monetary
 * fields are nullable, so a record can exist before it is authorized, cancelled or totalled.
 * TipoEmissao is a non-nullable short, so an unset value reads as 0.
 */
#region Usings

using CALVONO.Common.Fiscal;
using System;

#endregion

namespace Consumer.Services.Fiscal.NFCe
{
    public class NFCeModeloExtendido
    {
        public long? Codigo { get; set; } // CODIGO
        public int CodigoPedido { get; set; } // CODIGOPEDIDO
        public DateTime DataHoraEmissao { get; set; }
        public int CodigoNumericoAleatorio { get; set; } // CODIGORANDOM
        public int Serie { get; set; } // SERIE
        public int Numero { get; set; } // NUMERO
        public string ChaveAcesso { get; set; } // CHAVEACESSO
        public short? SituacaoNFCe { get; set; } // SITUACAONFCE
        public string JustificativaCancelamento { get; set; } // JUSTIFICATIVACANCELAMENTO
        public long? ProtocoloCancelamento { get; set; } // PROTOCOLOCANCELAMENTO
        public short? CodigoTipoDocumento { get; set; } // TIPODOCUMENTO
        public string NumeroDocumentoDestinatario { get; set; } // DOCUMENTODESTINATARIO
        public decimal? Subtotal { get; set; }
        public decimal? Acrescimo { get; set; }
        public decimal? Desconto { get; set; }
        public decimal? Valor { get; set; }
        public short TipoEmissao { get; set; }
        public long? CodigoNFInfo { get; set; }
        public string NumeroProtocolo { get; set; }
    }
}
