/*
 * Options for a payment step on an order. PagamentoInfoOpcao carries the order identifiers, flags,
 * an optional on-credit entry and a list of POS payments. PagamentoPos is one POS payment with its
 * amount and authorization.
 */
using Consumer.ServiceAbstractions.Services.Financas.ContaCorrenteModels;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Financas.PagamentoModels
{
    public class PagamentoInfoOpcao
    {
        public int CodigoPedido { get; set; }
        public int Numero { get; set; }
        public int QuantidadePessoas { get; set; }
        public bool BloquearFinalizacao { get; set; }
        public bool HabilitaPagamentoPrevisto { get; set; }
        public bool FechouConta { get; set; }
        /// <summary>
        /// This is the only flag that defaults to true; every other bool here starts as false.
        /// </summary>
        public bool ProcessarFechamento { get; set; } = true;
        public bool PagamentoFiado { get; set; }
        public string StatusModificadoDelivery { get; set; }
        public LancamentoParam Fiado { get; set; }
        public bool SolicitouImpressaoConta { get; set; }
        public bool Atualizou { get; set; }
        public bool ImprimirSenhaAtendimento { get; set; }
        /// <summary>
        /// This list has no initializer, so it stays null until set, unlike the dashboard
        /// collections.
        /// </summary>
        public List<PagamentoPos> PagamentoPosList { get; set; }

    }
    public class PagamentoPos
    {
        public int CodigoPedido { get; set; }
        public int? CodigoPOS { get; set; }
        public decimal Valor { get; set; }
        public string Descricao { get; set; }
        public string NumeroAutorizacao { get; set; }
    }
}
