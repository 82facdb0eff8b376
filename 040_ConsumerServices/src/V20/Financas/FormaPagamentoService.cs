/*
 * Reads payment-method rows through Options.Unit and answers questions about them as responses.
 * Lookups by code use Find, and a missing row is raised as DBKeyNotFoundException so the
 * surrounding catch turns it into an error response. The fiscal checks combine configuration from
 * ConfiguracaoFlyweight with the row's CODIGOFISCAL to decide which extra payment data is
 * required. RetornaCodigosPagamentosOnline filters active, online, undeleted rows and returns only
 * their codes.
 */
using Consumer.Common.Db;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Financas.FormaPagamentoModels;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;

namespace Consumer.Services.V20.Financas
{
    public class FormaPagamentoService : ServiceUnit, IFormaPagamentoService
    {

        /// <summary>
        /// Looks the row up by primary key; a missing key and any other failure both come back as
        /// an error response, differing only in how they are logged.
        /// </summary>
        public SingleResponse<FormaPagamentoDto> Selecionar(int codFormaPagto)
        {
            try
            {
                FORMASPAGAMENTO fpgto = Options.Unit.FormaPagamento.Find(codFormaPagto);
                if (fpgto == null)
                    throw new DBKeyNotFoundException(codFormaPagto.ToString());

                return new SingleResponse<FormaPagamentoDto>(fpgto.Map());
            }
            catch (DBKeyNotFoundException ex)
            {
                // Not-found is logged as its message only, while other failures go through
                // WriteException with the full exception.
                Logger?.WriteError(ex.Message);
                return new SingleResponse<FormaPagamentoDto>(ex);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<FormaPagamentoDto>(ex);
            }
        }

        /// <summary>
        ///  Retorna se a forma de pagamento requer operadora de cartão (código fiscal de cartão com a regra fiscal ativa)
        /// </summary>
        /// <param name="codFormaPagto">Código da forma de pagamento</param>
        public SingleResponse<bool> RequerOperadoraCartao(int codFormaPagto)
        {
            try
            {
                bool requerOper = false;
                // When the fiscal rule is inactive the database is never queried, so even an
                // unknown code returns false instead of an error.
                FiscalConfig fiscalConfig = ConfiguracaoFlyweight.GetFiscalConfig();
                if (fiscalConfig.Ativo)
                {
                    FORMASPAGAMENTO fpgto = Options.Unit.FormaPagamento.Find(codFormaPagto);
                    if (fpgto == null)
                        throw new DBKeyNotFoundException(codFormaPagto.ToString());

                    // Only fiscal codes 3 and 4 set the flag; code 11, for example, returns false
                    // here although RequerDadosPagamento asks for a POS for it.
                    if (fpgto.CODIGOFISCAL.In(3, 4))
                        requerOper = true;
                }
                return new SingleResponse<bool>(requerOper);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
        }

        public SingleResponse<DadosPgtoObrigacao> RequerDadosPagamento(int codFormaPagto)
        {
            // These configuration reads sit outside the try, so an exception they raise reaches
            // the caller rather than becoming an error response.
            var estConfig = ConfiguracaoFlyweight.GetEstabelecimentoConfig();
            var fiscalConfig = ConfiguracaoFlyweight.GetFiscalConfig();
            var pagConfig = ConfiguracaoFlyweight.GetPagamentoConfig();
            var exigirInfoPagtoCartaoPix = pagConfig.ExigirInfoPagtoCartaoPix;
            try
            {
                DadosPgtoObrigacao dadosPgtoObrigacao = new DadosPgtoObrigacao();

                // Both the payment switch and the fiscal rule must be on before the row is looked
                // up; otherwise the object is returned as constructed.
                if (!exigirInfoPagtoCartaoPix)
                    return new SingleResponse<DadosPgtoObrigacao>(dadosPgtoObrigacao);

                if (!fiscalConfig.Ativo)
                    return new SingleResponse<DadosPgtoObrigacao>(dadosPgtoObrigacao);

                FORMASPAGAMENTO fpgto = Options.Unit.FormaPagamento.Find(codFormaPagto);
                if (fpgto == null)
                    throw new DBKeyNotFoundException(codFormaPagto.ToString());
                Int32 codFiscal = fpgto.CODIGOFISCAL;
                // The two groups share no codes, so at most one block runs: 10 sets RequerPos and
                // RequerNumeroAutorizacao, 21 sets RequerCodigoOperadoraCartao and
                // RequerNumeroAutorizacao, and a code such as 5 leaves every flag as constructed.
                if (codFiscal.In(3, 4, 11, 10))
                {
                    dadosPgtoObrigacao.RequerPos = true;
                    dadosPgtoObrigacao.RequerNumeroAutorizacao = true;
                }
                if (codFiscal.In(18, 21))
                {
                    dadosPgtoObrigacao.RequerCodigoOperadoraCartao = true;
                    dadosPgtoObrigacao.RequerNumeroAutorizacao = true;
                }

                return new SingleResponse<DadosPgtoObrigacao>(dadosPgtoObrigacao);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<DadosPgtoObrigacao>(ex);
            }
        }

        public ListResponse<int> RetornaCodigosPagamentosOnline()
        {
            try
            {
                // Rows count only when ATIVO and ONLINE both equal the integer value of SimNao.Sim
                // and DATADELETE is null, which excludes rows marked deleted.
                EFSelectParam<FORMASPAGAMENTO> selectParam = new EFSelectParam<FORMASPAGAMENTO>()
                {
                    Filter = r => r.ATIVO == (int)SimNao.Sim && r.ONLINE == (int)SimNao.Sim && r.DATADELETE == null
                };
                // Only CODIGO is kept from each matching row; no match yields an empty list, not
                // an error.
                return new ListResponse<int>(Options.Unit.FormaPagamento.Select(selectParam).Select(x => x.CODIGO).ToList());
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<int>(ex);
            }
        }
    }
}
