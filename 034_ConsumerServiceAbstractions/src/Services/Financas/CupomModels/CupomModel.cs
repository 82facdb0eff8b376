/*
 * Defines a discount coupon: name, validity range, active and hidden flags, usage limits, minimum
 * order value, discount amount and type, and audit timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Financas.CupomModels
{
    public class CupomModel
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Required rejects null or empty names, and names longer than 20 characters fail
        /// validation.
        /// </summary>
        [Required, StringLength(20)]
        public string Nome { get; set; }
        /// <summary>
        /// Nothing here checks that ValidadeInicio precedes ValidadeFim.
        /// </summary>
        public DateTime ValidadeInicio { get; set; }
        public DateTime ValidadeFim { get; set; }
        public bool Ativo { get; set; }
        public string Origem { get; set; }
        public bool SomentePrimeiraCompra { get; set; }
        /// <summary>
        /// The nullable minimum and limits let "no restriction" be stored as null rather than as
        /// zero.
        /// </summary>
        public decimal? ValorMinimoPedido { get; set; }
        public int? QtdLimiteGeral { get; set; }
        public int? QtdLimiteCliente { get; set; }
        /// <summary>
        /// DescontoValor is read together with DescontoTipo. Because the type is a free string,
        /// whether 10 means an amount or a percent depends on code elsewhere.
        /// </summary>
        public decimal DescontoValor { get; set; }
        public string DescontoTipo { get; set; }
        public string AplicacaoTipo { get; set; }
        [StringLength(60)]
        public string Descricao { get; set; }
        public DateTime DataInsert { get; set; }
        public DateTime? DataUpdate { get; set; }
        public DateTime? DataDelete { get; set; }
        public bool Oculto { get; set; }
    }
}
