/*
 * Carries a receipt's order header: type and origin enums, open and close times, money totals,
 * people count, customer, password or number labels and attendant names. FinalizadoEm is nullable,
 * so an open order prints without a close time.
 */
using CALVONO.Common;
using System;

namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom
{
    public class ImpressaoPedido
    {
        public PedidosTipo TipoEnum { get; set; }
        public PedidoOrigens Origem { get; set; }
        public DateTime AbertoEm { get; set; }
        public DateTime? FinalizadoEm { get; set; }
        public decimal? ValorItens { get; set; }
        public decimal TotalDesconto { get; set; }
        public decimal TotalDescontoIcmsDeson { get; set; }
        public decimal TotalServico { get; set; }
        public decimal ValorEntrega { get; set; }
        public decimal Troco { get; set; }
        public decimal ValorIva { get; set; }
        public int QuantidadePessoas { get; set; }
        /// <summary>
        /// ValorPorPessoa is nullable while QuantidadePessoas is a plain int; nothing here derives
        /// the per-person value from the count or from Total.
        /// </summary>
        public decimal? ValorPorPessoa { get; set; }
        public int? CodigoCliente { get; set; }
        public string NomeCliente { get; set; }
        public string CpfCnpj { get; set; }
        public decimal Total { get; set; }
        public string TempoPermanencia { get; set; }
        public string NomePedido { get; set; }
        public string Senha { get; set; }
        public string SenhaOuNumero { get; set; }
        public string InfoOrigem { get; set; }
        public string InfoMesaComanda { get; set; }
        public string NomeContatoLogado { get; set; }
        public string NomeAtendente { get; set; }
        /// <summary>
        /// Only a flag: CpfCnpj keeps its text even when ExibeCpfCliente is false.
        /// </summary>
        public bool ExibeCpfCliente { get; set; }
    }
}
