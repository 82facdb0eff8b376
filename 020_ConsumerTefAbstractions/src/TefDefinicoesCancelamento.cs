using System;

namespace Consumer.TefAbstractions
{
    /// <summary>
    ///     Classe que possui campos para Cancelar Pagamento
    ///     * Utilizado em ITefOperacao.CancelarPagamento*
    /// </summary>
    public class TefDefinicoesCancelamento
    {
        /// <summary>
        ///     Data e Hora da Venda
        /// </summary>
        public DateTime DataHora { get; set; }

        /// <summary>
        ///     Valor da transação original
        /// </summary>
        public decimal Valor { get; set; }

        /// <summary>
        ///     Valor a Cancelar
        /// </summary>
        public decimal ValorCancelar { get; set; }

        /// <summary>
        ///     NSU Doc da Transação a cancelar
        /// </summary>
        public string Nsu { get; set; }

        /// <summary>
        ///     NSU Doc da Transação Original no Host
        /// </summary>
        public string CodigoAutorizacao { get; set; }

        /// <summary>
        ///     Valor true: Caso a automação receba o retorno sem utilizar o comando do driver, a transação deverá ser lançada na caixa».
        /// </summary>
        public bool LancarVendaManual { get; set; }
    }
}
