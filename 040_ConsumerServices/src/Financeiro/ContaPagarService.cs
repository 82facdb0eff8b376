using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Services.Geral;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using System;
using System.Linq;

namespace Consumer.Services.Financeiro
{
    /// <summary>
    /// Serviço da conta a pagar (debitos)
    /// </summary>
    public class ContaPagarService : ServiceContext
    {
        private DbService srvDb;
        private LogGeralService srvLogGeral;

        public ContaPagarService(ILogger logger, String connectionString)
            : base(logger, connectionString)
        {
        }

        public ContaPagarService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        /// <summary>
        /// Função de inicializar o serviço
        /// </summary>
        public override void Inicializar()
        {
            // Both helpers share this service's context, so the log entry and the delete use the
            // same Db.
            srvDb = new DbService(Logger, Db);
            srvLogGeral = new LogGeralService(Logger, Db);
        }

        /// <summary>
        /// Exclui uma conta a pagar
        /// </summary>
        /// <param name="codigo">Código da conta a pagar</param>
        /// <param name="codigoUsuario">Código do usuário que deseja excluir</param>
        /// <returns>Resposta com execução da solicitação</returns>
        public ExecutionResponse Excluir(Int32 codigo, Int32? codigoUsuario)
        {
            ExecutionResponse resposta = null;
            CALVONO.Consumer.Data.Entities.CONTASPAGAR registro = null;
            try
            {
                // Verifica se o registro existe
                registro = Db.CONTASPAGAR.Where(r => r.CODIGO == codigo).FirstOrDefault();
                if (registro == null)
                    throw new ResponseException(
                        String.Format(PadraoRes.NaoLocalizado, codigo));

                // Realiza a exclusão do registro = Atualiza a data de delete
                registro.DATADELETE = srvDb.ObterDataHoraServidor();
                Db.Entry(registro).State = System.Data.Entity.EntityState.Modified;
                // The soft delete is saved before the log is written; if the log fails, the row
                // stays deleted and the caller receives a failure message.
                Db.SaveChanges();

                // Grava log de exclusão
                var log = $"Conta a Pagar Excluída. Conta N/ {registro.CODIGO}, Parcela N/ {registro.PARCELA}, Fornecedor N/ {registro.CODIGOFORNECEDOR}, " +
                          $"Data Cadastro: {registro.DATACADASTRO}, Data Vencimento: {registro.DATAVENCIMENTO}, Data Pagamento: {registro.DATAPAGAMENTO}, " +
                          $"Valor R$ {registro.VALOR}, Valor Pago R$ {registro.VALORPAGO}, Descrição: {registro.DESCRICAO}";
                // The fixed area text and zero identify this log category; codigoUsuario may be
                // null and is passed through unchanged.
                srvLogGeral.Salvar("Financeiro -> Contas a Pagar", 0, log, codigoUsuario);

                // Exclusão realizada com sucesso
                resposta = new ExecutionResponse(true, PadraoRes.ExcluidoComSucesso);
            }
            catch (ResponseException ex)
            {
                resposta = new ExecutionResponse(false, ex.Message);
            }
            catch (Exception ex)
            {
                resposta = new ExecutionResponse(false, ex.GetInnerMostExceptionMessage());
            }
            return resposta;
        }
    }
}
