/*
 * Holds one issued document as plain settable properties with no behavior. CodigoNFInfo,
 * CodigoPedido, CodNF and CodNFTipo are nullable and may be left null, while Serie, Numero and
 * Valor always carry a value.
 */
using System;

namespace Consumer.Services.Fiscal.NFe
{
    public class NFeEmitidaDto
    {
        public long Codigo { get; set; }
        public long? CodigoNFInfo { get; set; }
        public int? CodigoPedido { get; set; }
        public DateTime DataHoraEmissao { get; set; }
        public int? CodNF { get; set; }
        public short Serie { get; set; }
        public int Numero { get; set; }
        public string SituacaoDescricao { get; set; }
        public string TipoDocumentoDestinatarioNome { get; set; }
        public string NumeroDocumentoDestinatario { get; set; }
        public string JustificativaCancelamento { get; set; }
        public decimal Valor { get; set; }
        public short? CodNFTipo { get; set; }
        public string NFTipoNome { get; set; }
    }
}
