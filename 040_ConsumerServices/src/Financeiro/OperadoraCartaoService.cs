using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;

namespace Consumer.Services.Financeiro
{
    public class OperadoraCartaoService : ServiceContext
    {
        public OperadoraCartaoService()
        {
        }

        public OperadoraCartaoService(ILogger logger, String connectionString)
            : base(logger, connectionString)
        {
        }

        public OperadoraCartaoService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        /// <summary>
        /// Listar as operadoras da forma de pagamento
        /// </summary>
        /// <param name="codFormaPagto">Código da forma de pagamento</param>
        /// <returns>Lista de operadoras da forma de pagamento ativas</returns>
        public ListResponse<OPERADORACARTAO> ListarOperadorasAtivas(Int32 codFormaPagto)
        {
            ListResponse<OPERADORACARTAO> resposta = null;
            try
            {
                // Active operators are reached through the payment term rows; the same operator
                // appears once per matching term, so duplicates are possible.
                resposta = new ListResponse<OPERADORACARTAO>(Db.FORMAPAGAMENTOPRAZO
                                                               .Where(o => o.DATADELETE == null &&
                                                                           o.CODIGOFORMAPAGAMENTO == codFormaPagto &&
                                                                           o.FORMASPAGAMENTO.DATADELETE == null &&
                                                                           o.OPERADORACARTAO.DATADELETE == null)
                                                               .Select(o => o.OPERADORACARTAO)
                                                               .ToList());
            }
            catch (ResponseException ex)
            {
                // ResponseException is caught separately so its message reaches the caller
                // unchanged instead of the generic search error.
                resposta = new ListResponse<OPERADORACARTAO>(false, ex.Message);
            }
            catch (Exception ex)
            {
                resposta = new ListResponse<OPERADORACARTAO>(ex, PadraoRes.ErroAoPesquisar);
            }
            return resposta;
        }

        /// <summary>
        /// Seleciona a operadora do cartão pelo código da operadora
        /// </summary>
        /// <param name="codigo">Código da operadora</param>
        /// <returns>Operadora do cartão</returns>
        public SingleResponse<OPERADORACARTAO> SelecionarOperadora(Int32 codigo)
        {
            SingleResponse<OPERADORACARTAO> resposta = null;
            try
            {
                // A missing or deleted operator gives a successful response whose Model is null.
                resposta = new SingleResponse<OPERADORACARTAO>(Db.OPERADORACARTAO
                                                                 .Where(r => r.DATADELETE == null &&
                                                                             r.CODIGO == codigo)
                                                                 .FirstOrDefault());
            }
            catch (ResponseException ex)
            {
                resposta = new SingleResponse<OPERADORACARTAO>(false, ex.Message);
            }
            catch (Exception ex)
            {
                resposta = new SingleResponse<OPERADORACARTAO>(ex, PadraoRes.ErroAoSelecionar);
            }
            return resposta;
        }

        /// <summary>
        /// Seleciona a operadora do cartão pelo nome da operadora
        /// </summary>
        /// <param name="nome">Nome da operadora</param>
        /// <returns>Operadora do cartão</returns>
        public SingleResponse<OPERADORACARTAO> SelecionarOperadora(String nome)
        {
            SingleResponse<OPERADORACARTAO> resposta = null;
            try
            {
                // Case is ignored by uppercasing both sides; a null nome throws on ToUpper and
                // becomes an error response.
                resposta = new SingleResponse<OPERADORACARTAO>(Db.OPERADORACARTAO
                                                                 .Where(r => r.DATADELETE == null &&
                                                                             r.NOME.ToUpper() == nome.ToUpper())
                                                                 .FirstOrDefault());
            }
            catch (ResponseException ex)
            {
                resposta = new SingleResponse<OPERADORACARTAO>(false, ex.Message);
            }
            catch (Exception ex)
            {
                resposta = new SingleResponse<OPERADORACARTAO>(ex, PadraoRes.ErroAoSelecionar);
            }
            return resposta;
        }

        /// <summary>
        /// Busca o código da Operadora do Cartão para ser utilizado na NFCe, verificando os dados já existentes na base.
        /// Se não possuir, retorna o código de outras caso o parâmetro seja true
        /// </summary>
        /// <param name="nome">Nome da operadora de cartão</param>
        /// <param name="definirOutrosSeNulo">Se estiver "true" retorna o código de outras caso a operadora não exista</param>
        /// <returns>Código da Operadora de Cartão</returns>
        public SingleResponse<Int16?> RetornarCodigoOperadoraCartao(String nome, Boolean definirOutrosSeNulo)
        {
            SingleResponse<Int16?> resposta;

            // zera o registro para retorno
            Int16? codigoOp = null;

            // verifica se existe o registro no db
            var responseOperadora = SelecionarOperadora(nome);
            // A lookup error and a missing operator are treated alike, so a database failure can
            // still yield 99 when definirOutrosSeNulo is true.
            if (responseOperadora.Success && responseOperadora.Model != null)
            {
                // salva o código da Operadora do Cartão
                codigoOp = responseOperadora.Model.CODIGO;
            }
            else if (definirOutrosSeNulo)
            {
                // retorna outras
                codigoOp = 99;
            }

            // retornando o resultado da pesquisa
            if (codigoOp != null)
                resposta = new SingleResponse<Int16?>(codigoOp);
            else
                resposta = new SingleResponse<Int16?>(false, PadraoRes.ErroAoSelecionar);
            // The response fails only when no operator is found and the fallback is off.
            return resposta;
        }
    }
}
