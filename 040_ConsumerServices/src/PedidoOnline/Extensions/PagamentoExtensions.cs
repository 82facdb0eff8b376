using System.Linq;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.CustomQueries.Geral;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.PedidoOnline
{
    public static class PagamentoExtensions
    {
        /// <summary>
        /// Exclui o pagamento com a hora do servidor: lança a saída no caixa que o recebeu, com o
        /// motivo como observação, e libera os itens que ele pagava. Quem chama grava.
        /// </summary>
        public static void Excluir(this PAGAMENTOS self, ConsumerContext db, int codigoUsuario, string motivo = null)
        {
            self.DATADELETE = new Queries(db).ObterDataHoraServidor();

            if (self.CODIGOCAIXA.HasValue && self.CODIGOFORMAPAGAMENTO.HasValue)
            {
                db.CAIXAOPERACAO.Add(new CAIXAOPERACAO
                {
                    CODIGOCAIXA = self.CODIGOCAIXA.Value,
                    CODIGOFORMAPAGAMENTO = self.CODIGOFORMAPAGAMENTO.Value,
                    DATAOPERACAO = self.DATADELETE.Value,
                    TIPO = "E",
                    VALORSAIDA = self.VALOR,
                    OBSERVACAO = motivo
                });
            }

            foreach (var item in db.ITENSPEDIDO.Where(i => i.CODIGOPAGAMENTO == self.CODIGO))
            {
                item.CODIGOPAGAMENTO = null;
            }
        }
    }
}
