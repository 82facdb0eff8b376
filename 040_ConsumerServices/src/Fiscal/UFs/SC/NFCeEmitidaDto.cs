/*
 * Holds one issued document record with its access key, number, series and emission type. Desconto
 * and Acrescimo are nullable and may be null, while Valor always has a value.
 */
using System;

namespace Consumer.Services.Fiscal.UFs.SC
{
    public class NFCeEmitidaDto
    {
        public int Codigo { get; set; }
        public long CodNFInfo { get; set; }
        public DateTime Data { get; set; }
        public string ChaveAcesso { get; set; }
        public int Numero { get; set; }
        public int Serie { get; set; }
        public short TipoEmissao { get; set; }
        public decimal? Desconto { get; set; }
        public decimal? Acrescimo { get; set; }
        public decimal Valor { get; set; }
        public string CpfCnpj { get; set; }
    }
}
