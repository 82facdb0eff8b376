/*
 * Records payments for orders through an Entity Framework context, manages planned payments that
 * can later be approved into real payments, and looks up card acquirer data. AdicionarPagamento
 * checks that the cash register is open and builds a PAGAMENTOS row stamped with the database
 * server's time. ConfigurarPagamento then fills in the card operator, credit date and fee rate
 * from OPERADORACARTAO and FORMAPAGAMENTOPRAZO before the row is saved. AprovarPagamentoPrevisto
 * turns a PAGAMENTOSPREVISTOS row into a PagamentoInfoModel, reuses AdicionarPagamento, and links
 * the new payment code back to the planned row. Inicializar must run before any method that reads
 * server time, because it creates srvDb. Every public method except Inicializar and the card-data
 * checks catches exceptions and returns them in a response object instead of throwing.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Data.Entity.Core.Objects;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using Consumer.Services;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using System.Data.Entity;
using Consumer.Services.Financeiro;
using System.Data.Entity.Infrastructure;
using System.Transactions;
using Consumer.ServiceAbstractions.Services.Financas;
using TimeoutException = System.TimeoutException;
using Consumer.Db.Firebird;
using Consumer.Resources.Services;
using CALVONO.Consumer.Data.Context;
using System.Data.Common;
using Consumer.Utils.Extensions.Logging;


namespace Consumer.Services.Financeiro
{
    /// <summary>
    /// Payment service that works on the context provided by ServiceContext, either built from a
    /// connection string or passed in so that several services can share one context.
    /// </summary>
    public class PagamentoService : ServiceContext
    {
        /// <summary>
        /// Reads the database server's clock. It is created in Inicializar on the same logger and
        /// context, so it stays null until Inicializar has run.
        /// </summary>
        private DbService srvDb;

        public PagamentoService()
        {
        }

        public PagamentoService(ILogger logger, string connectionString)
            : base(logger, connectionString)
        {
        }

        /// <summary>
        /// Construtor com injeção de dependência de contexto do EF (para multi contexto)
        /// </summary>
        public PagamentoService(ILogger logger, ConsumerContext context) : base(logger, context)
        {
        }

        /// <summary>
        /// Must be called before AdicionarPagamento, AdicionarPagamentoPrevisto,
        /// ExcluirPagamentoPrevisto or either approval method, since each of them calls
        /// srvDb.ObterDataHoraServidor.
        /// </summary>
        public override void Inicializar()
        {
            this.srvDb = new DbService(this.Logger, this.Db);
        }

        /// <summary>
        /// Returns true only for payment method codes 3, 4, 10 and 11. Any other value, including 0
        /// or a negative number, returns false.
        /// </summary>
        public bool VerificarExistenciaDadosTransacaoCartao(int formaPagamento)
        {
            bool retorno = false;

            if (formaPagamento == 3 || formaPagamento == 4 || formaPagamento == 10 || formaPagamento == 11)
            {
                retorno = true;
            }
            return retorno;
        }
        /// <summary>
        /// Casts the enum to its integer value and applies the same fixed code check as the int
        /// overload.
        /// </summary>
        public bool VerificarExistenciaDadosTransacaoCartao(CALVONO.Common.FormasPagamento formaPagamento)
        {
            return VerificarExistenciaDadosTransacaoCartao((int)formaPagamento);
        }

        /// <summary>
        /// Fills in OPERADORACARTAO, DATACREDITO and PERCENTUALTAXA on an entity that has not been
        /// saved yet. Returns true only when an operator row was found. The entity is changed in
        /// place even when the result is false.
        /// </summary>
        private bool ConfigurarPagamento(PAGAMENTOS pgto)
        {
            bool retorno = false;

            //configura operadora e prazo de crédito
            OPERADORACARTAO operadoraSelecionada = null;

            //verifica se passou a operadora, caso positivo, pesquisa a operadora na tabela OPERADORACARTAO
            //Caso negativo, tenta localizar a operadora pela bandeira recebida
            if ((pgto.OPERADORACARTAO.HasValue))
            {
                // An explicit operator code takes priority. BANDEIRAMFE is looked at only when no
                // code was given.
                operadoraSelecionada = this.Db.OPERADORACARTAO.Where(r => r.CODIGO == pgto.OPERADORACARTAO).FirstOrDefault();
            }
            else if (!string.IsNullOrEmpty(pgto.BANDEIRAMFE))
            {
                //Tenta localizar operadora enviada pelo TEF e verifica se não foi enviado como código
                int codigooperadora = 0;
                // When the text is not numeric, TryParse leaves codigooperadora at 0. For "ABC"
                // the query below then matches CODIGO 0 or any NOME that starts with "ABC",
                // compared without regard to case. For "5" it matches CODIGO 5 or a name starting
                // with "5". The first match wins.
                int.TryParse(pgto.BANDEIRAMFE, out codigooperadora);

                operadoraSelecionada = this.Db.OPERADORACARTAO
                    .Where(r => r.CODIGO == codigooperadora || r.NOME.ToUpper().StartsWith(pgto.BANDEIRAMFE.ToUpper()))
                    .FirstOrDefault();
            }

            //Validação da operadora localizada
            if (operadoraSelecionada != null)
            {
                retorno = true;

                //registra codigo da operadora do cartão de crédito
                if (!(pgto.OPERADORACARTAO.HasValue))
                {
                    // An operator code passed in by the caller is never overwritten. Only an
                    // operator found through the brand text is written back.
                    pgto.OPERADORACARTAO = operadoraSelecionada.CODIGO;
                }

                // The key is the pair (payment method, operator), in that order. When no pair
                // matches, DATACREDITO and PERCENTUALTAXA keep the values the caller set.
                FORMAPAGAMENTOPRAZO fpp = this.Db.FORMAPAGAMENTOPRAZO.Find(pgto.CODIGOFORMAPAGAMENTO, pgto.OPERADORACARTAO);
                if (fpp != null)
                {
                    var dataAtual = srvDb.ObterDataHoraServidor();

                    if (fpp.PRAZODIAS > 0)
                    {
                        // Example: with PRAZODIAS 30 and a server date of the 1st, the date 30
                        // days later is passed to Helper.NextWorkDay. The time of day is dropped
                        // before the days are added.
                        pgto.DATACREDITO = Helper.NextWorkDay(dataAtual.Date.AddDays(fpp.PRAZODIAS.ToInt32()));
                    }
                    else
                    {
                        // A term of zero or less means the credit date is the server's current
                        // date.
                        pgto.DATACREDITO = dataAtual.Date;
                    }

                    pgto.PERCENTUALTAXA = fpp.PERCENTUALTAXA;
                }
            }

            //Caso não tenha operadora, será atribuído 99 (outras)
            if (!(pgto.OPERADORACARTAO.HasValue))
            {
                // The fallback applies only to payment method codes above 2. For codes 1 and 2
                // without an operator, OPERADORACARTAO stays null.
                if (pgto.CODIGOFORMAPAGAMENTO > 2)
                {
                    pgto.OPERADORACARTAO = 99;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Saves a new payment and returns its generated CODIGO in Model. Fails without touching
        /// the database when the register is closed.
        /// </summary>
        public SingleResponse<int> AdicionarPagamento(PagamentoInfoModel model)
        {
            //response
            SingleResponse<int> response;

            //monitora o tempo de execucao (stopwatch)
            Stopwatch sw = Stopwatch.StartNew();

            try
            {
                // Example: with no register in the model and none in clsParametros, code 0 is
                // used, and CaixaEstaAberto(0) decides whether the payment may continue.
                var codigoCaixa = model.CodigoCaixa ?? clsParametros.CodigoCaixaAberto ?? 0;

                // CaixaService is built on this same context, so it reads through the same
                // connection and change tracker.
                var srvCaixa = new CaixaService(this.Db);
                var retCaixa = srvCaixa.CaixaEstaAberto(codigoCaixa);
                if (!retCaixa.Model)
                {
                    response = new SingleResponse<int>(false, retCaixa.ErrorMessage);
                    return response;
                }

                // The service creator is built lazily and kept in the inherited property for later
                // calls.
                if (this.SrvCreator == null)
                {
                    this.SrvCreator = new ServiceCreator(this.Logger, this.DbSettings);
                }

                // A missing station leaves CODIGOESTACAO null instead of failing.
                var estacao = this.SrvCreator.CriarEstacaoService().Selecionar(Helper.NomeEstacao);

                // Server time is used instead of the local clock, so DATAPAGAMENTO matches the
                // database across stations. DATACREDITO starts as that date and may be moved later
                // by ConfigurarPagamento.
                var dataAtual = srvDb.ObterDataHoraServidor();

                //instancia a entidade pagamento
                var newPgto = new PAGAMENTOS
                {
                    CODIGOCAIXA = codigoCaixa,
                    CODIGOPEDIDO = model.CodigoPedido,
                    CODSOLICPAGAMENTOFISCAL = model.CodSolicPagtoFiscal,
                    CODTEFTRANPAYGO = model.CodTefTranPayGo,
                    DATAPAGAMENTO = dataAtual,
                    DATACREDITO = dataAtual.Date,
                    CODIGOCATEGORIACONTAS = CategoriaContas.RecebimentoVendas,
                    CODIGOFORMAPAGAMENTO = model.CodigoFormaPagamento,
                    VALOR = model.Valor,
                    OPERADORACARTAO = model.OperadoraCartao,
                    NUMEROAUTORIZACAOCARTAO = model.NumeroAutorizacao,
                    NSUTRANSACAO = model.NsuTransacao,
                    ADQUIRENTEMFE = model.Adquirente?.LadoEsquerdo(255),
                    BANDEIRAMFE = model.Bandeira?.LadoEsquerdo(10),
                    NROPARCELA = model.NroParcelas,
                    OBSERVACAO = model.Observacao?.LadoEsquerdo(255),
                    VALORTROCO = model.ValorTroco,
                    PREPAGO = model.PrePago ? "1" : "0",
                    CODIGOPOS = model.CodigoPos,
                    CODIGOESTACAO = estacao?.CODIGO,
                    CODSOLICPAGAMENTO = model.CodSolicPagto,
                    CODIGOCREDENCIADORACARTAO = model.CodigoCredenciadoraCartao,
                    INTEGRADOAUTOMACAO = model.IntegradoAutomacao ? OpcoesSNNumero.Sim : OpcoesSNNumero.Nao
                };

                //Configura informações de operadora e prazo
                this.ConfigurarPagamento(newPgto);

                //adiciona
                this.Db.PAGAMENTOS.Add(newPgto);

                //persiste
                this.Db.SaveChanges();

                //retorna sucesso
                response = new SingleResponse<int>(true, PagamentoServiceRes.PagamentoAdicionadoComSucesso) { Model = newPgto.CODIGO };
            }
            catch (Exception ex)
            {
                // Only this method logs the exception and records elapsed time. The other methods
                // just wrap the error in their response.
                this.Logger?.WriteException(ex);

                //retorna erro
                response = new SingleResponse<int>(ex);
            }

            //stop stopwatch
            sw.Stop();
            // Runs on both the success path and the exception path, but not on the early return
            // for a closed register.
            Execution.Register(this, sw.Elapsed);

            //retorno
            return response;
        }

        /// <summary>
        /// Returns the payment with FORMASPAGAMENTO loaded in the same query. Soft-deleted rows
        /// (DATADELETE set) are treated as absent. The entity is not tracked, so edits to it are
        /// not saved by this context's SaveChanges.
        /// </summary>
        public SingleResponse<PAGAMENTOS> SelecionarPagamento(int codigo)
        {
            //response
            SingleResponse<PAGAMENTOS> response = null;

            try
            {
                response = new SingleResponse<PAGAMENTOS>(Db.PAGAMENTOS.Include("FORMASPAGAMENTO").AsNoTracking().Where(r => r.CODIGO == codigo && r.DATADELETE == null).FirstOrDefault());
            }
            catch (Exception ex)
            {
                // Only the innermost exception message is kept. The exception object itself is not
                // passed on.
                response = new SingleResponse<PAGAMENTOS>(false, ex.GetInnerMostExceptionMessage());
            }

            return response;
        }
        /// <summary>
        /// Lists the non-deleted payments of an order as untracked entities. An order with no
        /// payments gives an empty list.
        /// </summary>
        public ListResponse<PAGAMENTOS> SelecionarPagamentosPedido(int codigoPedido)
        {
            //response
            ListResponse<PAGAMENTOS> response = null;
            try
            {
                response = new ListResponse<PAGAMENTOS>((Db.PAGAMENTOS.AsNoTracking().Where(r => r.CODIGOPEDIDO == codigoPedido && r.DATADELETE == null)).ToList());
            }
            catch (Exception ex)
            {
                response = new ListResponse<PAGAMENTOS>(false, ex.GetInnerMostExceptionMessage());
            }

            return response;
        }

        /// <summary>
        /// Saves a planned payment stamped with server time. No register check and no operator or
        /// term lookup are done here; those happen when the planned payment is approved.
        /// </summary>
        public SingleResponse<int> AdicionarPagamentoPrevisto(PagamentoPrevistoInfoModel model)
        {
            //response
            SingleResponse<int> response = null;

            try
            {
                var dataAtual = srvDb.ObterDataHoraServidor();

                //instancia a entidade pagamento
                var newPgto = new PAGAMENTOSPREVISTOS
                {
                    CODIGOPEDIDO = model.CodigoPedido,
                    DATAPAGAMENTO = dataAtual,
                    CODIGOFORMAPAGAMENTO = model.CodigoFormaPagamento,
                    VALOR = model.Valor,
                    OPERADORACARTAO = model.OperadoraCartao,
                    OBSERVACAO = model.Observacao?.LadoEsquerdo(255),
                    VALORTROCO = model.ValorTroco,
                    CODIGOUSUARIOCADASTRO = model.CodigoUsuarioCadastro,
                    PREPAGO = model.PrePago ? "1" : "0",
                    NUMEROAUTORIZACAOCARTAO = model.NumeroAutorizacao,
                    CODIGOCREDENCIADORACARTAO = model.CodigoCredenciadoraCartao
                };

                //adiciona
                this.Db.PAGAMENTOSPREVISTOS.Add(newPgto);

                //persiste
                this.Db.SaveChanges();

                //retorna sucesso
                response = new SingleResponse<int>(true, PagamentoServiceRes.PagamentoPrevistoAdicionadoComSucesso) { Model = newPgto.CODIGO };
            }
            catch (Exception ex)
            {
                //retorna erro
                response = new SingleResponse<int>(ex);
            }

            //retorno
            return response;
        }

        /// <summary>
        /// Soft delete: the row stays in the table with DATADELETE and the acting user set. The
        /// query methods above leave out rows marked this way.
        /// </summary>
        public SingleResponse<bool> ExcluirPagamentoPrevisto(int codigoPagamentoPrevisto, int codigoUsuario)
        {
            //response
            SingleResponse<bool> response = null;

            try
            {
                var dataAtual = srvDb.ObterDataHoraServidor();

                var pagPrev = this.Db.PAGAMENTOSPREVISTOS.Find(codigoPagamentoPrevisto);
                pagPrev.CODIGOUSUARIO = codigoUsuario;
                pagPrev.DATADELETE = dataAtual;

                //persiste
                this.Db.SaveChanges();

                //retorna sucesso
                response = new SingleResponse<bool>(true, PagamentoServiceRes.PagamentoPrevistoRemovidoComSucesso);
            }
            catch (Exception ex)
            {
                //retorna erro
                response = new SingleResponse<bool>(ex);
            }

            //retorno
            return response;
        }

        /// <summary>
        /// Approves a planned payment by creating a real payment through AdicionarPagamento, then
        /// marks the planned row as done. The two changes are saved by separate SaveChanges calls,
        /// with the payment written first.
        /// </summary>
        public SingleResponse<int> AprovarPagamentoPrevisto(int codigoPagamentoPrevisto, int codigoUsuario)
        {
            //response
            SingleResponse<int> response = null;

            try
            {
                // The instance is tracked by this context, so the fields set after a successful
                // AdicionarPagamento are saved by the later SaveChanges on the same context.
                var PagamentoPrevisto = this.Db.PAGAMENTOSPREVISTOS.Find(codigoPagamentoPrevisto);

                // A planned payment that was already approved or deleted cannot be approved again.
                if (PagamentoPrevisto.DATADELETE != null || PagamentoPrevisto.DATAEFETIVACAO != null)
                {
                    response = new SingleResponse<int>(false, PagamentoServiceRes.ImpossivelAprovarPagamentoPrevisto);
                    return response;
                }

                // Looks for an active term of the planned payment's method whose operator matches
                // the stored operator code.
                var prazoPagamentoPrevisto = PagamentoPrevisto.FORMASPAGAMENTO.FORMAPAGAMENTOPRAZO.Where(p => p.DATADELETE == null && p.OPERADORACARTAO.CODIGO == PagamentoPrevisto.OPERADORACARTAO).FirstOrDefault();
                // Without a matching term, approval is refused when the method has any active term
                // whose method code is not 21 or 18. Example: a method with no active terms at all
                // passes this check and continues with OperadoraCartao null.
                if (prazoPagamentoPrevisto == null && PagamentoPrevisto.FORMASPAGAMENTO.FORMAPAGAMENTOPRAZO.Any(p => p.DATADELETE == null && p.CODIGOFORMAPAGAMENTO != 21 && p.CODIGOFORMAPAGAMENTO != 18))
                {
                    response = new SingleResponse<int>(false, PagamentoServiceRes.ImpossivelAprovarPagamentoPrevisto);
                    return response;
                }

                //instancia a entidade pagamento
                var newPgto = new PagamentoInfoModel
                {
                    CodigoPedido = PagamentoPrevisto.CODIGOPEDIDO,
                    CodigoCaixa = clsParametros.CodigoCaixaAberto,
                    CodigoFormaPagamento = PagamentoPrevisto.CODIGOFORMAPAGAMENTO.ToInt32(),
                    Valor = PagamentoPrevisto.VALOR.ToDecimal(),
                    ValorTroco = PagamentoPrevisto.VALORTROCO,
                    OperadoraCartao = prazoPagamentoPrevisto?.CODIGOOPERADORACARTAO,
                    Observacao = PagamentoPrevisto.OBSERVACAO,
                    PrePago = PagamentoPrevisto.PREPAGO == "1",
                    NumeroAutorizacao = PagamentoPrevisto.NUMEROAUTORIZACAOCARTAO,
                    CodigoCredenciadoraCartao = (short?)PagamentoPrevisto.CODIGOCREDENCIADORACARTAO
                };

                //adiciona
                var adicionar = this.AdicionarPagamento(newPgto);

                // The planned row is stamped only when the payment was really saved. Otherwise the
                // error message from AdicionarPagamento is passed back unchanged.
                if (adicionar.Success)
                {
                    var dataAtual = srvDb.ObterDataHoraServidor();

                    PagamentoPrevisto.CODIGOUSUARIO = codigoUsuario;
                    PagamentoPrevisto.CODIGOPAGAMENTO = adicionar.Model;
                    PagamentoPrevisto.DATAEFETIVACAO = dataAtual;

                    //persiste
                    this.Db.SaveChanges();

                    //retorna sucesso
                    response = new SingleResponse<int>(true, PagamentoServiceRes.PagamentoPrevistoAprovadoComSucesso) { Model = adicionar.Model };
                }
                else
                {
                    response = new SingleResponse<int>(false, adicionar.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                //retorna erro
                response = new SingleResponse<int>(ex);
            }

            //retorno
            return response;
        }

        /// <summary>
        /// Links an existing payment code to a planned payment without creating a payment and
        /// without the deleted or already-approved checks of the automatic approval.
        /// </summary>
        public SingleResponse<bool> AprovarPagamentoPrevistoManual(int CodigoPagamentoPrevisto, int CodigoPagamento, int codigoUsuario)
        {
            //response
            SingleResponse<bool> response = null;

            try
            {
                var dataAtual = srvDb.ObterDataHoraServidor();


                var PagamentoPrevisto = this.Db.PAGAMENTOSPREVISTOS.Find(CodigoPagamentoPrevisto);

                PagamentoPrevisto.CODIGOUSUARIO = codigoUsuario;
                PagamentoPrevisto.CODIGOPAGAMENTO = CodigoPagamento;
                PagamentoPrevisto.DATAEFETIVACAO = dataAtual;

                //persiste
                this.Db.SaveChanges();

                //retorna sucesso
                response = new SingleResponse<bool>(true, PagamentoServiceRes.PagamentoPrevistoAprovadoComSucesso) { Model = true };
            }
            catch (Exception ex)
            {
                //retorna erro
                response = new SingleResponse<bool>(ex);
            }

            //retorno
            return response;
        }

        /// <summary>
        /// Follows the fiscal payment request to its POS and returns that POS's acquirer code. When
        /// no request matches, FirstOrDefault on a short gives 0.
        /// </summary>
        public SingleResponse<short> SelecionarCodigoCredenciadoraPOS(int codSolicPgtoFiscal)
        {
            try
            {
                return new SingleResponse<short>(this.Db.SOLICPAGAMENTOFISCAL
                                        .Where(r => r.CODIGO == codSolicPgtoFiscal)
                                        .Select(r => r.POS.CODCREDENCIADORACARTAO)
                                        .FirstOrDefault());
            }
            catch (Exception ex)
            {
                return new SingleResponse<short>(ex, "Seleção de credenciadora do cartão");
            }
        }

        /// <summary>
        /// Matches an acquirer by code or by acronym, whichever row comes first. Returns null in
        /// Model when nothing matches.
        /// </summary>
        public SingleResponse<short?> SelecionarCodigoCredenciadoraTEF(string sigla, int? codigo)
        {
            try
            {
                return new SingleResponse<short?>(this.Db.TEFADQUIRENTE
                                        .Where(r => (r.CODIGO == codigo) || (r.SIGLA == sigla))
                                        .Select(r => r.CODCREDENCIADORACARTAO)
                                        .FirstOrDefault());
            }
            catch (Exception ex)
            {
                return new SingleResponse<short?>(ex, "Seleção de credenciadora do cartão TEF");
            }
        }

        /// <summary>
        /// Loads the PayGo TEF transaction and passes its provider name as the acronym and its
        /// acquirer code to the overload above.
        /// </summary>
        public SingleResponse<short?> SelecionarCodigoCredenciadoraTEF(long codTefTran)
        {
            try
            {
                var tef = this.Db.TEFTRANPAYGO.Where(r => r.CODIGO == codTefTran).FirstOrDefault();
                var nomeProvedor = tef?.NOMEPROVEDOR;
                var codigoAdquirente = tef?.CODIGOADQUIRENTE;

                // When both identifiers are missing, including the case where the transaction does
                // not exist, the exception is thrown here and caught below as an error response.
                if (String.IsNullOrEmpty(nomeProvedor) && !codigoAdquirente.HasValue)
                {
                    throw new RuleValidationException($"Adquirente não localizado para transação TEF {codTefTran}");
                }

                return SelecionarCodigoCredenciadoraTEF(nomeProvedor, codigoAdquirente);
            }
            catch (Exception ex)
            {
                return new SingleResponse<short?>(ex, "Seleção de credenciadora do cartão TEF");
            }
        }
        /// <summary>
        /// Reads only the transaction's acquirer code. A missing transaction passes null to the
        /// CNPJ lookup instead of failing here.
        /// </summary>
        public SingleResponse<string> SelecionarCnpjCredenciadoraTEF(long codTefTran)
        {
            try
            {
                var tef = this.Db.TEFTRANPAYGO.Where(r => r.CODIGO == codTefTran).Select(r => r.CODIGOADQUIRENTE).FirstOrDefault();

                return SelecionarCnpjCredenciadoraTEF(tef);
            }
            catch (Exception ex)
            {
                return new SingleResponse<string>(ex, "Seleção de CNPJ credenciadora do cartão TEF");
            }
        }

        /// <summary>
        /// Returns the CNPJ of the acquirer with the given code, or null in Model when there is no
        /// match.
        /// </summary>
        public SingleResponse<string> SelecionarCnpjCredenciadoraTEF(int? codigo)
        {
            try
            {
                return new SingleResponse<string>(this.Db.TEFADQUIRENTE
                                        .Where(r => r.CODIGO == codigo)
                                        .Select(r => r.CNPJ)
                                        .FirstOrDefault());
            }
            catch (Exception ex)
            {
                return new SingleResponse<string>(ex, "Seleção de CNPJ credenciadora do cartão TEF");
            }
        }

    }
}
