/*
 * Reverses a payment and reports whether a cash register is open, working on the ConsumerContext
 * the caller passes in. EstornarPagamento soft-deletes the payment and unlinks it from order
 * items. When the payment belongs to a register, it records an outflow on that register and lowers
 * a closed register's final balance. It saves only when asked, so a service sharing the context
 * can include these changes in its own SaveChanges.
 */
using Consumer.CommonObjects.Responses;
using System;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System.Linq;
using Consumer.Resources;
using System.Data.Entity;
using Consumer.Resources.Services;
using CALVONO.Common.Extensions;



namespace Consumer.Services.Financeiro
{
    public class CaixaService
    {
        /// <summary>
        /// Supplied by the caller, so changes staged here can be saved by any service holding the
        /// same context.
        /// </summary>
        private ConsumerContext db;
        private DbService dbService;

        public CaixaService(ConsumerContext context)
        {
            this.db = context;
            Inicializar();
        }


        private void Inicializar()
        {
            // Built over the same context and used here only to read the server date and time.
            this.dbService = new DbService(null, this.db);
        }


        public ExecutionResponse EstornarPagamento(int codigoPagamento, int codigoUsuario, string complementoObservacao, bool aplicar)
        {
            ExecutionResponse ret = null;

            try
            {

                // FirstOrDefault may return null for an unknown or already reversed code; the next
                // line then throws and the catch returns it as a failed response.
                PAGAMENTOS pagamento = db.PAGAMENTOS.Include(s => s.CAIXA).Where(r => r.CODIGO == codigoPagamento && r.DATADELETE == null)
                                    .FirstOrDefault();

                CAIXA caixa = pagamento.CAIXA;

                if (caixa != null)
                {

                    // The reversal is an operation of type E whose VALORSAIDA is the payment
                    // value; a payment without a form of payment gets code 0.
                    CAIXAOPERACAO oper = new CAIXAOPERACAO()
                    {
                        CODIGOCAIXA = caixa.CODIGO,
                        CODIGOFORMAPAGAMENTO = pagamento.CODIGOFORMAPAGAMENTO ?? 0,
                        DATAOPERACAO = this.dbService.ObterDataHoraServidor(),
                        TIPO = "E",
                        VALORSAIDA = pagamento.VALOR,
                        OBSERVACAO = string.Format(CaixaServiceRes.UsuarioEstornouPagamentoPertencenteEsseCaixa, caixa.USUARIOS.CONTATOS.NOME, complementoObservacao)
                    };

                    if (caixa.DATAFECHAMENTO.HasValue)
                    {
                        oper.OBSERVACAO += " " + CaixaServiceRes.ValorFinalCaixaFoiAtualizado;
                    }

                    this.db.CAIXAOPERACAO.Add(oper);

                    // A closed register's stored balance is lowered directly: SALDOFINAL 500 and a
                    // payment of 120 give 380, and a null payment value subtracts 0.
                    if (caixa.DATAFECHAMENTO.HasValue)
                    {
                        caixa.SALDOFINAL = caixa.SALDOFINAL - pagamento.VALOR.GetValueOrDefault();
                        this.db.Entry(caixa).State = EntityState.Modified;
                    }

                }

                ExcluirRelacionamentoPagamento(pagamento.CODIGO);
                
                

                pagamento.DATADELETE = this.dbService.ObterDataHoraServidor();
                this.db.Entry(pagamento).State = EntityState.Modified;
                
                // With aplicar false nothing is written here, and the staged changes stay in the
                // context for the caller to save.
                if(aplicar)
                    this.db.SaveChanges();

                ret = new ExecutionResponse();
            }
            catch (Exception e)
            {
                ret = new ExecutionResponse(e);
            }


            return ret;
        }


        /// <summary>
        /// Clears CODIGOPAGAMENTO on every order item that points at the payment.
        /// </summary>
        private void ExcluirRelacionamentoPagamento(int codigoPagamento)
        {
            foreach (var item in this.db.ITENSPEDIDO.Where(r => r.CODIGOPAGAMENTO == codigoPagamento))
            {
                item.CODIGOPAGAMENTO = null;
                this.db.Entry(item).State = EntityState.Modified;
            }
        }


        /// <summary>
        /// Model is true only when the register exists and has no closing date. A missing record,
        /// CODIGO 0, a closed register or an exception gives Success false with a message.
        /// </summary>
        public SingleResponse<bool> CaixaEstaAberto(int codigoCaixa)
        {
            SingleResponse<bool> ret = new SingleResponse<bool>();
            ret.Success = false;
            ret.Model = false;

            try
            {
                // AsNoTracking attaches nothing to the shared context, since the record is only
                // read.
                CAIXA c = this.db.CAIXA.AsNoTracking().Where(f => f.CODIGO == codigoCaixa).FirstOrDefault();

                if (c == null || c.CODIGO == 0)
                {
                    ret = new SingleResponse<bool>(false, CaixaServiceRes.CaixaInvalido);
                    return ret;
                }

                if (c.DATAFECHAMENTO != null)
                {
                    ret = new SingleResponse<bool>(false, string.Format(CaixaServiceRes.CaixaFoiFechadoEm, c.DATAFECHAMENTO?.ToString(FormatoRes.DataHora)));
                    return ret;
                }

                ret = new SingleResponse<bool>(true, CaixaServiceRes.CaixaEstaAberto);
                ret.Model = true;

            }
            catch (Exception e)
            {
                ret = new SingleResponse<bool>(false, "Erro: " + e.GetInnerMostExceptionMessage());
            }

            return ret;
        }



    }
}
