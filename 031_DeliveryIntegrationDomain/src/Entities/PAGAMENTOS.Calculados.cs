using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    public partial class PAGAMENTOS
    {
        /// <summary>
        /// Forma de pagamento com a operadora do cartão, quando houver.
        /// </summary>
        [NotMapped]
        public string FormaPagamentoOperadoraCartao => OPERADORACARTAO1 == null
            ? FORMASPAGAMENTO?.DESCRICAO
            : $"{FORMASPAGAMENTO?.DESCRICAO} - {OPERADORACARTAO1.NOME}";
    }
}
