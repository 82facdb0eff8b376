/*
 * Holds one TEF transaction as a property bag with no behaviour. It carries identifiers and
 * references from the local side, PayGo and the provider, confirmation and reversal state with
 * timestamps, plus optional partner, acquirer and amount data.
 */
using Consumer.Utils;
using System;

namespace Consumer.Services.Tef
{
    public class TefTransacaoDto
    {
        public long Codigo { get; set; }
        public string PontoCaptura { get; set; }
        public DateTime CriadoEm { get; set; }
        public string Operacao { get; set; }
        public bool RequerConfirmacao { get; set; }
        public string NomeProvedor { get; set; }
        public string RefTranLocal { get; set; }
        public string RefTranPayGo { get; set; }
        public string RefTranProvedor { get; set; }
        public string CodigoAutorizacao { get; set; }
        public string Momento { get; set; }
        public string Valor { get; set; }
        public string CartaoNome { get; set; }
        public short Status { get; set; }
        public bool Pendente { get; set; }
        public string TipoConfirmacao { get; set; }
        public DateTime? ConfirmadoEm { get; set; }
        public DateTime? EstornadoEm { get; set; }
        public long? CodigoTransacaoEstorno { get; set; }


        //Dados extras
        public short? CodigoParceiro { get; set; }
        public int? CodigoAdquirente { get; set; }
        /// <summary>
        /// Valor is kept as text while ValorTransacao is a nullable decimal, and nothing here
        /// converts one to the other.
        /// </summary>
        public decimal? ValorTransacao { get; set; }





    }
}
