/*
 * Stores and queries TEF card transactions kept in the TEFTRANPAYGO table and maps each row to a
 * TefTransacao or TefTransacaoDto for callers. Inicializar must run before Inserir, Atualizar and
 * RegistrarPagamento, because those use helper services it builds over the inherited Db context.
 * Reads go through InternalFind or direct LINQ queries, and writes go through InternalSave, which
 * chooses insert or update from the row key. Atualizar updates a current transaction and, when
 * given, the original transaction it refers to. RegistrarPagamento turns a stored transaction into
 * a payment record, and most public methods report errors as failed response objects instead of
 * throwing.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Financas.TefAdquirente;
using Consumer.Services.Financeiro;
using Consumer.TefAbstractions;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Tef
{
    /// <summary>
    /// Implements ITransacaoRepository over the TEFTRANPAYGO entity set, using the Logger and Db
    /// members it inherits from ServiceContext.
    /// </summary>
    public class TefTransacaoService : ServiceContext, ITransacaoRepository
    {
        /// <summary>
        /// Helper services stay null until Inicializar runs, so any method that uses them fails
        /// with a null reference if it is called first.
        /// </summary>
        private DbService srvDb;
        private PagamentoService srvPagamento;
        private OperadoraCartaoService srvOperadoraCartao;

        public TefTransacaoService()
        {
        }

        /// <summary>
        /// Builds the three helpers over the same Logger and Db this service uses; calling it again
        /// replaces them with new instances.
        /// </summary>
        public override void Inicializar()
        {
            srvDb = new DbService(Logger, Db);
            srvPagamento = new PagamentoService(Logger, Db);
            srvOperadoraCartao = new OperadoraCartaoService(Logger, Db);
        }
        /// <summary>
        /// Matches on REFTRANSACAOLOCAL even though the parameter is called codigoAutorizacao.
        /// Returns a failed response when no row matches. If
        /// several rows share the pair, the first one the database returns is used.
        /// </summary>
        private SingleResponse<TEFTRANPAYGO> InternalFind(string pontoCaptura, string codigoAutorizacao)
        {
            SingleResponse<TEFTRANPAYGO> resp = null;

            try
            {
                var item = Db.TEFTRANPAYGO
                    .Where(r => r.PONTOCAPTURA == pontoCaptura && r.REFTRANSACAOLOCAL == codigoAutorizacao)
                    .FirstOrDefault();

                // The not-found message is built by formatting the searched reference value into
                // the NaoLocalizado resource text.
                resp = item != null
                    ? new SingleResponse<TEFTRANPAYGO>(item)
                    : new SingleResponse<TEFTRANPAYGO>(false, string.Format(Consumer.Resources.Services.PadraoRes.NaoLocalizado, codigoAutorizacao));
            }
            catch (Exception ex)
            {
                // Database errors are caught here, so callers only see a failed response carrying
                // the selection error text and the exception message on a new line.
                resp = new SingleResponse<TEFTRANPAYGO>(false, Consumer.Resources.Services.PadraoRes.ErroAoSelecionar +
                    Environment.NewLine + ex.Message);
            }

            return resp;
        }
        private SingleResponse<long> InternalSave(TEFTRANPAYGO item)
        {
            SingleResponse<long> resp = null;

            try
            {
                // A CODIGO of zero marks the entity as new and inserts it; any other value marks
                // the whole entity as modified, so every column is written back to the existing
                // row with that key.
                Db.Entry(item).State = item.CODIGO == 0 ? EntityState.Added : EntityState.Modified;

                Db.SaveChanges();

                // The key is read after SaveChanges, so when the database generates it for an
                // insert, the new value is the one returned in Model.
                resp = new SingleResponse<long>(true, Consumer.Resources.Services.PadraoRes.SalvoComSucesso)
                {
                    Model = item.CODIGO
                };
            }
            catch (Exception ex)
            {
                // Appending the inner exception's own inner exception uses string concatenation,
                // so a null adds nothing and a non-null one adds its full text.
                resp = new SingleResponse<long>(false, Consumer.Resources.Services.PadraoRes.ErroAoSalvar +
                    Environment.NewLine + ex.Message + ex.InnerException?.InnerException);
            }

            return resp;
        }
        /// <summary>
        /// Copies the identifying, card and amount columns into a TefTransacao; STATUS,
        /// TIPOCONFIRMACAO, CONFIRMADOEM, ESTORNADOEM and CODIGOESTORNO are not carried over,
        /// unlike in ConverterDto.
        /// </summary>
        private TefTransacao Converter(TEFTRANPAYGO tran)
        { 
            return new TefTransacao
            {
                ID = tran.CODIGO,
                PontoCaptura = tran.PONTOCAPTURA,
                Operacao = tran.OPERACAO,
                RequerConfirmacao = tran.REQUERCONFIRMACAO,
                NomeProvedor = tran.NOMEPROVEDOR,
                IDEstabelecimento = tran.IDESTABELECIMENTO,
                RefTransacaoLocal = tran.REFTRANSACAOLOCAL,
                RefTransacaoPayGo = tran.REFTRANSACAOPAYGO,
                RefTransacaoProvedor = tran.REFTRANSACAOPROVEDOR,
                CodigoAutorizacao = tran.CODIGOAUTORIZACAO,
                Momento = tran.MOMENTO,
                Valor = tran.VALOR,
                CartaoTipo = tran.CARTAOTIPO,
                CartaoNome = tran.CARTAONOME,
                Mensagem = tran.MENSAGEM,
                RefTransacaoLocalOrig = tran.REFTRANSACAOLOCALORIG,
                CodigoParceiro = tran.CODIGOPARCEIRO,
                CriadoEm = tran.CRIADOEM,
                CodigoAdquirente = tran.CODIGOADQUIRENTE
            };
        }

        /// <summary>
        /// Looks a row up by its key; a missing row raises RuleValidationException, which the catch
        /// turns into a failed response along with any database error.
        /// </summary>
        public SingleResponse<TefTransacao> Selecionar(long codigo)
        {
            SingleResponse<TefTransacao> resp;
            try
            {
                var item = Db.TEFTRANPAYGO.Where(r => r.CODIGO == codigo).FirstOrDefault();

                if (item == null)
                {
                    throw new RuleValidationException($"Item {codigo} não localizado.");
                }

                resp = new SingleResponse<TefTransacao>(Converter(item));
            }
            catch (Exception ex)
            {
                resp = new SingleResponse<TefTransacao>(ex);
            }
            return resp;
        }
        /// <summary>
        /// Reuses InternalFind, so the match is on capture point plus local reference; a failed
        /// lookup is passed on with ToSingleResponse, which only changes the response's model type.
        /// </summary>
        public SingleResponse<TefTransacao> Selecionar(string pontoCaptura, string codigoAutorizacao)
        {
            SingleResponse<TefTransacao> resp = null;            

            var responseTran = InternalFind(pontoCaptura, codigoAutorizacao);

            if (!responseTran.Success || responseTran.Model == null)
            {
                resp = responseTran.ToSingleResponse<TefTransacao>();
                return resp;
            }

            var tran = responseTran.Model;

            try
            {
                resp = new SingleResponse<TefTransacao>(Converter(tran));
            }
            catch (Exception ex)
            {
                resp = new SingleResponse<TefTransacao>(ex);
            }

            return resp;
        }
        /// <summary>
        /// A transaction counts as pending when REQUERCONFIRMACAO is "1" and no confirmation time
        /// is stored; when nothing matches, the response holds an empty list.
        /// </summary>
        public ListResponse<TefTransacao> ListarPendentes(string pontoCaptura)
        {           
            ListResponse<TefTransacao> resp = null;
            List<TefTransacao> saida = null;

            try
            {
                var lTran = Db.TEFTRANPAYGO.Where(r => r.PONTOCAPTURA == pontoCaptura &&
                    r.REQUERCONFIRMACAO == "1" && r.CONFIRMADOEM == null).ToList();

                saida = new List<TefTransacao>();
                TefTransacao tran;

                foreach (var item in lTran)
                {
                    tran = Converter(item);
                    
                    saida.Add(tran);
                }

                resp = new ListResponse<TefTransacao>(saida);
            }
            catch (Exception ex)
            {
                resp = new ListResponse<TefTransacao>(ex, "Ocorreu um erro ao listar transações pendentes.");
            }

            return resp;
        }
        /// <summary>
        /// Resolves the acquirer code before saving: it looks one up by CNPJ or by provider name
        /// and creates a new acquirer when none is found.
        /// </summary>
        public SingleResponse<long> Inserir(Consumer.TefAbstractions.TefTransacao model)
        {
            // The acquirer service comes from a factory built on the connection string of this
            // service's Db context.
            IServiceFactory factory = new ServiceFactory(Logger, Db.Database.Connection.ConnectionString);
            ITefAdquirenteService srvTefAdquirente = factory.CriarTefAdquirenteService(null);

            var adquirenteResponse = srvTefAdquirente.RetornarAdquirentePorCnpjOuSigla(model.CnpjAdquirente, model.NomeProvedor);

            if (adquirenteResponse.Success && adquirenteResponse.Model != null)
            {
                model.CodigoAdquirente = adquirenteResponse.Model.Codigo;
            }
            else
            {
                // When the lookup fails or finds nothing, a new acquirer is saved with the
                // provider name as its Sigla and the model's CNPJ, and the code it returns is
                // used.
                var tefAdquirenteDto = new TefAdquirenteDto
                {
                    Sigla = model.NomeProvedor,
                    Cnpj = model.CnpjAdquirente
                };

                var resultCreateAdquirente = srvTefAdquirente.Salvar(tefAdquirenteDto);
                model.CodigoAdquirente = resultCreateAdquirente.Model.Value;
            }

            // Creation time comes from the database server clock through srvDb, so Inicializar
            // must have run.
            var now = srvDb.ObterDataHoraServidor();
            // CODIGO takes model.ID, so an ID of 0 inserts a new row and a nonzero ID overwrites
            // that existing row in InternalSave.
            TEFTRANPAYGO item = new()
            {
                CODIGO = model.ID,
                CRIADOEM = now,
                PONTOCAPTURA = model.PontoCaptura,
                OPERACAO = model.Operacao,
                REQUERCONFIRMACAO = model.RequerConfirmacao,
                NOMEPROVEDOR = model.NomeProvedor,
                IDESTABELECIMENTO = model.IDEstabelecimento,
                REFTRANSACAOLOCAL = model.RefTransacaoLocal,
                REFTRANSACAOPAYGO = model.RefTransacaoPayGo,
                REFTRANSACAOPROVEDOR = model.RefTransacaoProvedor,
                CODIGOAUTORIZACAO = model.CodigoAutorizacao,
                MOMENTO = model.Momento,
                VALOR = model.Valor,
                CARTAOTIPO = model.CartaoTipo,
                CARTAONOME = model.CartaoNome,
                MENSAGEM = model.Mensagem,
                REFTRANSACAOLOCALORIG = model.RefTransacaoLocalOrig,
                CODIGOPARCEIRO = model.CodigoParceiro,
                CONFIRMADOEM = model.ConfirmadoEm,
                STATUS = model.Status,
                TIPOCONFIRMACAO = model.TipoConfirmacao,
                CODIGOADQUIRENTE = model.CodigoAdquirente
            };

            return InternalSave(item);
        }
        /// <summary>
        /// Applies a status change to the transaction named by TranAtual and, when TranOriginal is
        /// given, to the original transaction it refers to, linking the two.
        /// </summary>
        public IExecutionResponse Atualizar(string pontoCaptura, TefAbstractions.TefAtualizacaoTransacao atualizacao)
        {
            IExecutionResponse resp;
            
            // One server timestamp is taken up front so that both rows get the same confirmation
            // or reversal time.
            var now = srvDb.ObterDataHoraServidor();

            var responseTran = InternalFind(pontoCaptura, atualizacao.TranAtual.ReferenciaTransacaoLocal);

            if (!responseTran.Success || responseTran.Model == null)
            {
                // A failed lookup is returned unchanged, and nothing is written.
                return responseTran;
            }

            TEFTRANPAYGO tran = responseTran.Model;
            
            // The status enum is stored as its short numeric value.
            tran.STATUS = (short)atualizacao.TranAtual.Status;
            tran.TIPOCONFIRMACAO = atualizacao.TranAtual.TipoConfirmacao;

            // Only Confirmada and Estornada stamp a time; any other status updates STATUS and
            // TIPOCONFIRMACAO alone.
            if (atualizacao.TranAtual.Status == StatusTransacao.Confirmada)
            {
                tran.CONFIRMADOEM = now;
            }
            else if (atualizacao.TranAtual.Status == StatusTransacao.Estornada)
            {
                tran.ESTORNADOEM = now;
            }

            // The current row is saved before the original is looked up, so it stays updated even
            // if the original is not found afterward.
            resp = InternalSave(tran).ToExecutionResponse();

            if (atualizacao.TranOriginal == null)
            {
                return resp;
            }

            // The original is found by its own local reference within the same capture point.
            responseTran = InternalFind(pontoCaptura, atualizacao.TranOriginal.ReferenciaTransacaoLocal);

            if (!responseTran.Success || responseTran.Model == null)
            {
                resp = responseTran.ToExecutionResponse();
                return resp;
            }

            var tranOrig = responseTran.Model;

            tranOrig.STATUS = (short)atualizacao.TranOriginal.Status;
            // CODIGOESTORNO on the original row points back to the current row's key, which links
            // a reversal to the sale it reverses.
            tranOrig.CODIGOESTORNO = tran.CODIGO;

            if (atualizacao.TranOriginal.Status == StatusTransacao.Confirmada)
            {
                tranOrig.CONFIRMADOEM = now;
            }
            else if (atualizacao.TranOriginal.Status == StatusTransacao.Estornada)
            {
                tranOrig.ESTORNADOEM = now;
            }

            resp = InternalSave(tranOrig).ToExecutionResponse();

            return resp;
        }
        /// <summary>
        /// Builds a payment from a stored transaction and the caller's payment settings, then
        /// records it through srvPagamento.
        /// </summary>
        public SingleResponse<int> RegistrarPagamento(long codTransacao, ITefDefinicoesPagamento pgDef)
        {
            SingleResponse<int> resp = null;
            TEFTRANPAYGO tran;
            Consumer.ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoInfoModel model = null;

            try
            {
                tran = Db.TEFTRANPAYGO
                    .Where(r => r.CODIGO == codTransacao)
                    .FirstOrDefault();

                if (tran == null)
                {
                    // ResponseException is caught below and only its message is returned, so a
                    // missing transaction yields a plain failed response.
                    throw new ResponseException(string.Format(Consumer.Resources.Services.PadraoRes.NaoLocalizado, codTransacao));
                }

                model = new Consumer.ServiceAbstractions.Services.Financas.PagamentoModels.PagamentoInfoModel
                {
                    CodigoCaixa = pgDef.CodigoCaixa,
                    CodigoPedido = pgDef.CodigoPedido,
                    CodigoFormaPagamento = pgDef.CodigoFormaPagamento,
                    Valor = pgDef.Valor,
                    NroParcelas = pgDef.NumeroParcelas,
                    NumeroAutorizacao = tran.CODIGOAUTORIZACAO,
                    NsuTransacao = Helper.ToInt64OrNull(tran.REFTRANSACAOPROVEDOR),
                    Adquirente = tran.NOMEPROVEDOR?.Trim(),
                    Bandeira = tran.CARTAONOME?.Trim(),
                    Observacao = "TEF",
                    CodSolicPagtoFiscal = null,
                    CodTefTranPayGo = tran.CODIGO,
                    IntegradoAutomacao = true
                };

                // Only the first word of the card name is kept as the brand; for example "VISA
                // CREDITO" becomes "VISA".
                if (model.Bandeira != null)
                {
                    string[] splitBandeira = model.Bandeira.Trim().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

                    // A name that is blank after trimming splits into no parts, so Bandeira stays
                    // an empty string.
                    if (splitBandeira.Length >= 1)
                    {
                        model.Bandeira = splitBandeira[0];
                    }
                }

                // The card operator code is resolved from the shortened brand; a failed lookup is
                // rethrown as ResponseException carrying that response.
                var respOp = srvOperadoraCartao.RetornarCodigoOperadoraCartao(model.Bandeira, true);
                
                if (!respOp.Success)
                {
                    throw new ResponseException(respOp);
                }

                model.OperadoraCartao = respOp.Model;                

                // The response from AdicionarPagamento becomes this method's result as it is.
                resp = srvPagamento.AdicionarPagamento(model);
            }
            catch (ResponseException rex)
            {
                resp = new SingleResponse<int>(false, rex.Message);
            }
            catch (Exception ex)
            {
                // Any other error is reported with the save error text and the innermost exception
                // message.
                resp = new SingleResponse<int>(false, Consumer.Resources.Services.PadraoRes.ErroAoSalvar +
                    Environment.NewLine + ex.GetInnerMostExceptionMessage());
            }

            return resp;
        }
        /// <summary>
        /// Returns the most recently created sale on the capture point that has not been reversed,
        /// where a sale is any row whose OPERACAO contains "Cartao Vender".
        /// </summary>
        public SingleResponse<TefTransacao> SelecionarUltimaTransacaoVenda(string pontoCaptura)
        {
            SingleResponse<TefTransacao> resp;

            try
            {
                // AsNoTracking means the row is read without change tracking, so changes to the
                // mapped result never reach the database.
                var item = Db.TEFTRANPAYGO.AsNoTracking().Where(r => r.PONTOCAPTURA == pontoCaptura && 
                    r.ESTORNADOEM == null && r.OPERACAO.Contains("Cartao Vender")).OrderByDescending(r => r.CRIADOEM)
                    .Take(1).FirstOrDefault();

                if (item == null)
                {
                    throw new RuleValidationException($"Última transação de venda não localizada.");
                }

                resp = new SingleResponse<TefTransacao>(Converter(item));
            }
            catch (Exception ex)
            {
                resp = new SingleResponse<TefTransacao>(ex);
            }
            return resp;
        }
        /// <summary>
        /// Matches the given value against any of the four reference columns (local, PayGo,
        /// provider and authorization code), limited to sales that have not been reversed, and
        /// orders them newest key first.
        /// </summary>
        public ListResponse<TefTransacao> SelecionarTransacaoVenda(string pontoCaptura, string nsutransacao)
        {
            ListResponse<TefTransacao> resp = null;
            List<TefTransacao> saida = null;

            try
            {
                var lTran = Db.TEFTRANPAYGO.AsNoTracking().Where(x => x.PONTOCAPTURA == pontoCaptura && x.ESTORNADOEM == null && x.OPERACAO.Contains("Cartao Vender") &&
                (x.REFTRANSACAOLOCAL == nsutransacao || 
                x.REFTRANSACAOPAYGO == nsutransacao || 
                x.REFTRANSACAOPROVEDOR == nsutransacao || 
                x.CODIGOAUTORIZACAO == nsutransacao)).OrderByDescending(r => r.CODIGO).ToList();


                saida = new List<TefTransacao>();
                TefTransacao tran;

                // When no row matches, the loop adds nothing and the response carries an empty
                // list.
                foreach (var item in lTran)
                {
                    tran = Converter(item);
                    
                    saida.Add(tran);
                }
                resp = new ListResponse<TefTransacao>(saida);

                if (saida == null)
                {
                    throw new RuleValidationException($"Transação de venda não localizada.");
                }
            }
            catch (Exception ex)
            {
                resp = new ListResponse<TefTransacao>(ex, "Ocorreu um erro ao selecionar transações de venda.");
            }

            return resp;
        }
        /// <summary>
        /// Like SelecionarTransacao for sales but with no OPERACAO filter; without ordering, the
        /// row returned when several match depends on the database.
        /// </summary>
        public SingleResponse<TefTransacao> SelecionarTransacao(string pontoCaptura, string nsutransacao)
        {
            SingleResponse<TefTransacao> resp;

            try
            {
                var item = Db.TEFTRANPAYGO.AsNoTracking().Where(r => r.PONTOCAPTURA == pontoCaptura && r.ESTORNADOEM == null && (r.REFTRANSACAOLOCAL == nsutransacao || r.REFTRANSACAOPAYGO == nsutransacao || r.REFTRANSACAOPROVEDOR == nsutransacao || r.CODIGOAUTORIZACAO == nsutransacao)).FirstOrDefault();

                if (item == null)
                {
                    throw new RuleValidationException($"Transação TEF não localizada.");
                }

                resp = new SingleResponse<TefTransacao>(Converter(item));
            }
            catch (Exception ex)
            {
                resp = new SingleResponse<TefTransacao>(ex);
            }
            return resp;
        }
        /// <summary>
        /// Points the current station's PayGo configuration at a new capture point while keeping
        /// its stored directory.
        /// </summary>
        public IExecutionResponse AtualizarPontoCapturaVenda(string pontoCaptura)
        {
            IExecutionResponse resp;

            try
            {
                TefConfigService srvTefConfig = SrvCreator.CriarTefConfigService();
                // The station is found by Helper.NomeEstacao; when none exists, the thrown
                // exception becomes the failed response's message.
                ESTACAO estacao = SrvCreator.CriarEstacaoService().Selecionar(Helper.NomeEstacao) ??
                    throw new Exception("Estação não econtrada!");

                //Retorna as configurações atuais para atualiza-las
                var responseConfig = srvTefConfig.RetornarConfigPayGoEstacao(estacao.CODIGO);

                // A failed configuration read stops the update before anything is saved.
                if (!responseConfig.Success)
                {
                    throw new Exception(responseConfig.ErrorMessage);
                }

                // Only station code, capture point and directory are set, so any other view model
                // property is saved with its default value.
                ConfigTefPayGoEstacaoViewModel viewModelNew = new()
                {
                    CodigoEstacao = estacao.CODIGO,
                    PontoCaptura = pontoCaptura,
                    Diretorio = responseConfig.Model.Diretorio
                };

                resp = srvTefConfig.Salvar(viewModelNew);
            }
            catch (Exception ex)
            {
                // Only the exception message is returned, without inner exception details.
                resp = new ExecutionResponse(false, ex.Message);
            }

            return resp;
        }

        /// <summary>
        /// Maps a row to the DTO used by PesquisarAsync, including status, confirmation and
        /// reversal fields, and parses VALOR into ValorTransacao.
        /// </summary>
        private TefTransacaoDto ConverterDto(TEFTRANPAYGO tran)
        {
            TefTransacaoDto saida = new()
            {
                Codigo = tran.CODIGO,
                PontoCaptura = tran.PONTOCAPTURA,
                CriadoEm = tran.CRIADOEM,
                Operacao = tran.OPERACAO,
                RequerConfirmacao = tran.REQUERCONFIRMACAO == "1" ? true : false,
                NomeProvedor = tran.NOMEPROVEDOR,
                RefTranLocal = tran.REFTRANSACAOLOCAL,
                RefTranPayGo = tran.REFTRANSACAOPAYGO,
                RefTranProvedor = tran.REFTRANSACAOPROVEDOR,
                CodigoAutorizacao = tran.CODIGOAUTORIZACAO,
                Momento = tran.MOMENTO,
                Valor = tran.VALOR,
                CartaoNome = tran.CARTAONOME,
                Status = tran.STATUS,
                Pendente = false,
                TipoConfirmacao = tran.TIPOCONFIRMACAO,
                ConfirmadoEm = tran.CONFIRMADOEM,
                EstornadoEm = tran.ESTORNADOEM,
                CodigoTransacaoEstorno = tran.CODIGOESTORNO,
                CodigoParceiro = tran.CODIGOPARCEIRO,
                CodigoAdquirente = tran.CODIGOADQUIRENTE,
                ValorTransacao = tran.VALOR.ToDecimalOrNullFromEnUs(2, true)
            };

            // Pendente is true only when confirmation is required ("1") and no confirmation time
            // exists; for example, a "1" row with a null CONFIRMADOEM is pending.
            if (tran.REQUERCONFIRMACAO == "1")
            {
                if (tran.CONFIRMADOEM == null)
                {
                    saida.Pendente = true;
                }
            }

            return saida;
        }

        /// <summary>
        /// Builds the filter step by step by joining conditions with And, then runs one untracked
        /// query and maps each row with ConverterDto.
        /// </summary>
        public async System.Threading.Tasks.Task<ListResponse<TefTransacaoDto>> PesquisarAsync(
            string pontoCaptura, 
            Intervalo<DateTime> periodo,
            TefConfirmacaoTransacao confirmacao,
            string tipoTransacao)
        {
            ListResponse<TefTransacaoDto> resp = null;
            List<TefTransacaoDto> saida = null;

            try
            {
                System.Linq.Expressions.Expression<Func<TEFTRANPAYGO, bool>> where;

                // An empty capture point means all capture points, expressed as a condition that
                // excludes rows whose PONTOCAPTURA is empty.
                if (pontoCaptura != "")
                {
                    where = r => r.PONTOCAPTURA == pontoCaptura;
                }
                else
                {
                    where = r => r.PONTOCAPTURA != "";
                }

                // Both period bounds are inclusive on CRIADOEM.
                if (periodo != null)
                {
                    where = where.And(r => r.CRIADOEM >= periodo.Inicio && r.CRIADOEM <= periodo.Termino);
                }

                // Confirmados also accepts any row whose STATUS is 1, whether or not it requires
                // confirmation; Pendentes uses the same rule as ListarPendentes, and any other
                // value adds no condition.
                if (confirmacao == TefConfirmacaoTransacao.Confirmados)
                {
                    where = where.And(r => (r.REQUERCONFIRMACAO == "1" && r.CONFIRMADOEM != null) || r.STATUS == 1);
                }
                else if (confirmacao == TefConfirmacaoTransacao.Pendentes)
                {
                    where = where.And(r => r.REQUERCONFIRMACAO == "1" && r.CONFIRMADOEM == null);
                }

                // Only the exact value "SOMENTEVENDAS" limits results to operations containing one
                // of the first two entries of ListaOperacoesVendaTef.Venda.
                if (tipoTransacao == "SOMENTEVENDAS")
                {
                    // The two entries are copied into local strings before the expression is
                    // built, so the query compares against plain string values.
                    var ct1 = ListaOperacoesVendaTef.Venda[0].ToString();
                    var ct2 = ListaOperacoesVendaTef.Venda[1].ToString();

                    where = where.And(r => r.OPERACAO.Contains(ct1) || r.OPERACAO.Contains(ct2));
                }

                // Results come newest key first and are not tracked by the context.
                var lTran = await Db.TEFTRANPAYGO.AsNoTracking().Where(where).OrderByDescending(r => r.CODIGO).ToListAsync();

                saida = new List<TefTransacaoDto>();
                TefTransacaoDto tran;

                foreach (var item in lTran)
                {
                    tran = ConverterDto(item);

                    saida.Add(tran);
                }

                resp = new ListResponse<TefTransacaoDto>(saida);
            }
            catch (Exception ex)
            {
                resp = new ListResponse<TefTransacaoDto>(ex, "Ocorreu um erro ao listar transações.");
            }

            return resp;
        }

        /// <summary>
        /// Returns one pair per TefConfirmacaoTransacao value, holding the enum name and its
        /// description, in Enum.GetValues order, which is ascending by underlying value.
        /// </summary>
        public List<KeyValuePair<string, string>> RetornarOpcoesFiltroConfirmacao()
        {
            var saida = new List<KeyValuePair<string, string>>();
            KeyValuePair<string, string> opcao;

            foreach (TefConfirmacaoTransacao conf in Enum.GetValues(typeof(TefConfirmacaoTransacao)))
            {
                opcao = new KeyValuePair<string, string>(conf.ToString(), EnumHelper.GetDescription(conf));
                saida.Add(opcao);
            }

            return saida;
        }
    }
}
