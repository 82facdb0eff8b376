/*
 * Holds one note record: its key, insertion and optional change times, type code and name, and
 * optional order or reclassification codes.
 */
using System;

namespace Consumer.Services.Fiscal.Info
{
    public class NFInfoDto
    {
        public long Codigo { get; set; }
        public DateTime InseridoEm { get; set; }
        public DateTime? AlteradoEm { get; set; }
        public short CodNFTipo { get; set; }
        public string TipoNfNome { get; set; }
        public int? CodPedido { get; set; }
        public int? CodReclassificacao { get; set; }
    }
}
