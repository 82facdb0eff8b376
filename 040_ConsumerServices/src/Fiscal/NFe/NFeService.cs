/*
 * Runs the NFe lifecycle for the current station: emission, printing, status resolution,
 * cancellation, invalidation, search and deletion of local note records. Most remote operations go
 * one of two ways, chosen by the emiteNFViaComponente flag: through ServicoTSNFe with an
 * environment and authorization built from the service parameters, or through a local
 * ComponenteNFe initialized with the station's configuration. Inicializar has to have run before
 * the other members are used, since they read the services, settings and station it loads. Changes
 * to a note are written through SalvarNota, which also refreshes the linked order. Remote
 * operations are bracketed by a request record kept by srvSolicitacao.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Db.Firebird;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.Services.Fiscal.Info;
using Consumer.Services.Geral;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using TS.Componente.Fiscal;
using TS.Componente.Fiscal.NFe;
using MelvoLix;
using MelvoLix.Commom;
using MelvoLix.NFe;
using PedidoService = Consumer.Services.Pedido.PedidoService;
using MelvoLixNFe = MelvoLix.NFe;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace Consumer.Services.Fiscal.NFe
{
    public partial class NFeService : ServiceContext
    {
        /// <summary>
        /// Result of selecting or registering this machine's station by name. EmitirAsync refuses
        /// to emit while it is unsuccessful or has no Model.
        /// </summary>
        private SingleResponse<ESTACAO> estacao;
        private CONFIG config;
        private CONFIGNFCE configNfce;
        /// <summary>
        /// Station code stamped on new notes and used to load the component configuration. It stays
        /// 0 when the station lookup returns no Model.
        /// </summary>
        private short codigoEstacao;
        private LogGeralService srvLogGeral;
        private DbService srvDb;
        private PedidoService srvPedido;
        private ConteudoService srvConteudo;
        private InfoService srvInfo;
        private SolicitacaoService srvSolicitacao;
        /// <summary>
        /// Set in Inicializar when CONFIGNFCE.EMITENFVIACOMPONENTE equals 1. It selects the
        /// component path over the service path in emission, printing, resolution and cancellation,
        /// and invalidation only works when it is set.
        /// </summary>
        private bool emiteNFViaComponente;
        private EstacaoService srvEstacao;
        /// <summary>
        /// Supplies the per-station configuration that every ComponenteNFe instance receives in
        /// Inicializar.
        /// </summary>
        private ParametrosComponenteTS parametrosComponenteTS;

        /// <summary>
        /// Inicializa uma nova instância de <see cref="NFeService">NFe Service</see>.
        /// </summary>
        /// <param name="logger">Logger da aplicação.</param>
        /// <param name="connectionString">String de conexão com o banco de dados.</param>
        public NFeService(ILogger logger, string connectionString)
            : base(logger, connectionString)
        {
        }

        /// <summary>
        /// Inicializa uma nova instância de <see cref="NFeService">NFe Service</see>.
        /// </summary>
        /// <param name="logger">Logger da aplicação.</param>
        /// <param name="context">Contexto do Banco de Dados.</param>
        public NFeService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        /// <summary>
        /// All helper services share this instance's Logger and Db context, so their changes are
        /// saved by the same context. config and configNfce take the first row of their tables, and
        /// configNfce is dereferenced here, so a CONFIGNFCE row is required. The station must be
        /// resolved before codigoEstacao is derived from it.
        /// </summary>
        public override void Inicializar()
        {
            srvDb = new DbService(Logger, Db);
            srvPedido = new PedidoService(Logger, Db);
            srvConteudo = new ConteudoService(Logger, Db);
            srvInfo = new InfoService(Logger, Db);
            srvSolicitacao = new SolicitacaoService(Logger, Db);
            srvLogGeral = new LogGeralService(Logger, Db);
            srvEstacao = new EstacaoService(Logger, Db);
            config = Db.CONFIG.FirstOrDefault();
            configNfce = Db.CONFIGNFCE.FirstOrDefault();
            estacao = srvEstacao.SelecionarOuCadastrar(Helper.NomeEstacao);
            codigoEstacao = estacao.Model != null ? estacao.Model.CODIGO : codigoEstacao;
            emiteNFViaComponente = configNfce.EMITENFVIACOMPONENTE == 1;
            parametrosComponenteTS = new ParametrosComponenteTS(Logger, Db);
        }

        /// <summary>
        /// Seleciona os dados da NFe pelo código.
        /// </summary>
        /// <param name="codigoNFe"></param>
        /// <returns></returns>
        public SingleResponse<NFE> SelecionarNFe(long codigoNFe)
        {
            // A missing note and a query exception both come back as failed responses; this method
            // never throws.
            SingleResponse<NFE> resultado = null;
            try
            {
                NFE nota = Db.NFE.FirstOrDefault(r => r.CODIGO == codigoNFe);
                if (nota == null)
                {
                    resultado = new SingleResponse<NFE>(false, $"Nota fiscal {codigoNFe} não localizada.");
                    return resultado;
                }
                resultado = new SingleResponse<NFE>
                {
                    Model = nota,
                };
            }
            catch (Exception ex)
            {
                resultado = new SingleResponse<NFE>(false, $"Erro ao consultar a NFCe código {codigoNFe}: " + ex.GetInnerMostExceptionMessage());
            }
            return resultado;
        }

        /// <summary>
        /// Marks the entity Added or Modified and calls SaveChanges on the shared context, so any
        /// other pending changes in Db are saved as well. The message says "cancelada" when a
        /// cancellation protocol is set and "emitida" otherwise. The Model is the note's CODIGO as
        /// read after saving. A failure to refresh the linked order is logged but does not fail the
        /// save.
        /// </summary>
        private SingleResponse<long> SalvarNota(NFE item, bool novo)
        {
            SingleResponse<long> resultado;
            try
            {
                Db.Entry(item).State = novo
                    ? System.Data.Entity.EntityState.Added
                    : System.Data.Entity.EntityState.Modified;
                Db.SaveChanges();
                string msg = item.PROTOCOLOCANCELAMENTO == null ? "emitida" : "cancelada";
                resultado = new SingleResponse<long>
                {
                    Message = $"Nota fiscal: {item.NUMERO} - Série: {item.SERIE} {msg} com sucesso.",
                    Model = item.CODIGO
                };
                if (item.CODIGOPEDIDO.HasValue)
                {
                    IExecutionResponse respostaSituacao = srvPedido.AtualizarSituacaoEmissaoNotaPedido(item.CODIGOPEDIDO.Value);
                    if (!respostaSituacao.Success)
                        Logger?.WriteResponse(respostaSituacao);
                }
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "Erro ao salvar nota");
                resultado = new SingleResponse<long>(false, "Erro ao salvar nota: " + ex.GetInnerMostExceptionMessage());
            }
            return resultado;
        }

        /// <summary>
        /// Turns a parsed send result into a stored NFE row. A null codigoNota inserts a new note
        /// built from the emission content; otherwise the existing row is updated. The situation
        /// comes from the return's status code and message.
        /// </summary>
        private SingleResponse<NotaSalvaViewModel> ArmazenarDadosNota(
            long? codigoNota, ConteudoEmissao conteudo, RetornoEnvioNFe retorno)
        {
            SingleResponse<NotaSalvaViewModel> response = null;
            bool novo = true;
            NFE nota = null;

            try
            {
                // The access key in the return is parsed to obtain the note number; the model
                // argument is the enum's default value.
                ChaveAcessoNota info = ChaveAcessoNF.Parse(Logger, retorno.Chave, default(ModelosDocumentoFiscal));
                SituacoesNFCe situacao = CupomFiscalHelper
                    .VerificarAutorizacao(
                        retorno.CodigoStatus.ToInt16(),
                        retorno.Mensagem, ModelosDocumentoFiscal.NFe);

                // In component mode a return without a key gets a substitute key: the issuer CNPJ,
                // the note number and the series concatenated as text. Example: issuer value X,
                // number 57 and series 1 give "X571", and a missing BlocoC gives "571". Number and
                // series are also taken from the content.
                if (emiteNFViaComponente && string.IsNullOrEmpty(info.Chave))
                {
                    info.Chave = conteudo.BlocoC?.CNPJ_C02 + conteudo.nNF_B08.ToString() + conteudo.serie_B07.ToString();
                    info.Numero = conteudo.nNF_B08;
                    info.Serie = conteudo.serie_B07;
                }

                // A new row takes the recipient's document from the CNPJ, then the CPF, then the
                // foreign id, whichever is first non-null. A missing protocol is stored as an
                // empty string.
                if (codigoNota == null)
                {
                    nota = new NFE
                    {
                        CHAVEACESSO = info.Chave,
                        DATAHORAEMISSAO = conteudo.dhEmi_B09.DateTime,
                        CODNFINFO = conteudo.CodigoNFInfo,
                        CODIGOPEDIDO = conteudo.CodigoPedido,
                        CODIGOSITUACAO = (short)situacao,
                        CODIGONUMERICOALEATORIO = conteudo.cNF_B03,
                        SERIE = conteudo.serie_B07,
                        NUMERO = info.Numero,
                        VALOR = conteudo.vNF_W16,
                        CODIGOTIPODOCUMENTO = (short)conteudo.BlocoE.TipoDocumentoDestinatario,
                        NUMERODOCUMENTODESTINATARIO =
                            conteudo.BlocoE.CNPJ_E02
                            ?? conteudo.BlocoE.CPF_E03
                            ?? conteudo.BlocoE.idEstrangeiro_E03a,
                        NUMEROPROTOCOLO = retorno.NumeroProtocolo ?? "",
                        CODIGOESTACAO = codigoEstacao
                    };
                }
                else
                {
                    // codigoNota must refer to an existing row. Only the key, emission time,
                    // situation, value and protocol change on this path.
                    novo = false;
                    nota = Db.NFE.Where(r => r.CODIGO == codigoNota.Value).FirstOrDefault();
                    nota.CHAVEACESSO = info.Chave;
                    nota.DATAHORAEMISSAO = conteudo.dhEmi_B09.DateTime;
                    nota.CODIGOSITUACAO = (short)situacao;
                    nota.VALOR = conteudo.vNF_W16;
                    nota.NUMEROPROTOCOLO = retorno.NumeroProtocolo ?? "";
                }

                // A failed save is passed back converted to this result type. On success the view
                // model carries the saved code and the derived situation, which
                // SolicitarEnvioAsync checks for rejection.
                SingleResponse<long> respostaSalvaNota = SalvarNota(nota, novo);
                if (!respostaSalvaNota.Success)
                {
                    response = respostaSalvaNota.ToSingleResponse<NotaSalvaViewModel>();
                    return response;
                }
                response = new SingleResponse<NotaSalvaViewModel>
                {
                    Model = new NotaSalvaViewModel
                    {
                        Codigo = respostaSalvaNota.Model,
                        Situacao = situacao,
                    },
                };
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "Erro ao salvar dados da nota");
                response = new SingleResponse<NotaSalvaViewModel>(
                    false, "Ocorreu um erro ao armazenar os dados da nota: " + ex.GetInnerMostExceptionMessage());
            }
            return response;
        }

        /// <summary>
        /// Sends one note and records every step. It builds the TX2 content, adds a request record,
        /// sends through the service or the component, parses the reply, stores the note, and then
        /// updates the request with the reply. A rejected or unanswered note is stored first and
        /// then turned into a failed response. Errors are caught and returned as failed responses
        /// rather than thrown.
        /// </summary>
        private async Task<SingleResponse<NotaSalvaViewModel>> SolicitarEnvioAsync(
            ParametroServicoComponenteNFe paramSrvCompoTS,
            ParametroServicoTecnoSpeed paramServico,
            EnvioParametroNFe paramEnvio,
            ConteudoEmissao conteudo
        )
        {
            IExecutionResponse respostaatualizacao = null;
            SingleResponse<string> respostaenvio = null;
            long? codsolic = null, codigonfe = null;
            SingleResponse<NotaSalvaViewModel> response;
            string exceptionMessage;

            AcoesNF acao = AcoesNF.EmitirNota;
            // A resend is recorded as ResolverCupom. Its result updates the existing note whose
            // code comes from InfoReenvio instead of inserting a new one.
            if (paramEnvio.Reenvio)
            {
                acao = AcoesNF.ResolverCupom;
                codigonfe = paramEnvio.InfoReenvio.CodigoNotaFiscal;
            }

            try
            {
                // Monta dados para envio
                var gerador = new GeradorTx2NFeNFCe() { Conteudo = conteudo };
                // The flag is passed to the generator, so the TX2 text is built for the mode in
                // use.
                DadosEnvioNFe dadosEnvio = new DadosEnvioNFe { ConteudoTx2 = gerador.ConverterParaTx2(emiteNFViaComponente) };

                // LOG CONTEUDO TX2
                Logger?.WriteInfo("Conteúdo TX2 - Início");
                Logger?.WriteInfo(Environment.NewLine + dadosEnvio.ConteudoTx2);
                Logger?.WriteInfo("Conteúdo TX2 - Fim" + Environment.NewLine);

                // Grava solicitação
                var respostasolicitenvio = srvSolicitacao.Adicionar(acao, conteudo);
                // If the request cannot be recorded, nothing is sent.
                if (!respostasolicitenvio.Success)
                {
                    response = respostasolicitenvio.ToSingleResponse<NotaSalvaViewModel>();
                    return response;
                }
                // From here codsolic is set, so the block after the catches will still update the
                // request if a later step fails.
                codsolic = respostasolicitenvio.Model;

                // Efetua envio
                SingleResponse<RetornoEnvioNFe> respostatratamentoenvio;
                // Service path: the parameters are required, and the environment, authorization,
                // group and CNPJ all come from them.
                if (!emiteNFViaComponente)
                {
                    if (paramServico == null)
                        throw new Exception("Não foi possível obter as configurações fiscais da licença");

                    var ambiente = FactoryNFe.Selecionar(paramServico.TipoAmbiente);
                    ambiente.Autorizacao = paramServico.ObterAutorizacao();
                    dadosEnvio.Grupo = paramServico.Grupo;
                    dadosEnvio.Cnpj = paramServico.Cnpj;


                    respostaenvio = await new ServicoTSNFe(Logger).EnviarAsync(ambiente, dadosEnvio);
                    if (respostaenvio?.Model != null)
                        Logger?.WriteInfo(respostaenvio.Model);
                }
                else
                {
                    // Component path: the component is initialized with this station's
                    // configuration before the TX2 text is sent.
                    if (paramSrvCompoTS == null)
                        throw new Exception("O Componente Fiscal NFe da TecnoSpeed não está instalado! Faça a instalação antes de prosseguir.");

                    XmlDocument xNFe = new XmlDocument();
                    ComponenteNFe componenteNFe = new ComponenteNFe(paramSrvCompoTS, Logger);
                    var ret = parametrosComponenteTS.RetornaDadosConfig(codigoEstacao);
                    componenteNFe.Inicializar(ret).ThrowWhenFalse();
                    var respostaCompo = componenteNFe.EnviarNFe(dadosEnvio.ConteudoTx2);
                    xNFe = componenteNFe.xDoc;

                    // A null component reply is thrown as a ResponseException. A non-null but
                    // unsuccessful reply continues, with its ErrorMessage used as the reply text
                    // when Model is empty.
                    if (respostaCompo == null)
                        throw new ResponseException(respostaCompo);

                    respostaenvio = respostaCompo;

                    if (string.IsNullOrEmpty(respostaenvio?.Model))
                        respostaenvio.Model = respostaenvio.ErrorMessage;

                    Logger?.WriteInfo(respostaenvio.Model);
                }

                // Only the service path fails on Success false at this point. In component mode an
                // unsuccessful reply is still parsed, so its status can be stored with the note.
                if (!respostaenvio.Success && !emiteNFViaComponente)
                    throw new ResponseException(respostaenvio);

                // An empty reply text fails in either mode.
                if (string.IsNullOrEmpty(respostaenvio.Model))
                    throw new ResponseException("Resposta do envio nula ou vazia");

                Logger?.WriteInfo("Retorno: " + respostaenvio.Model);
                // Trata resultado envio.
                respostatratamentoenvio = null;
                // The service reply is parsed as line-separated text; the component reply uses its
                // own parser.
                if (!emiteNFViaComponente)
                {
                    respostatratamentoenvio = new TratamentoRetornoNFe(Logger, respostaenvio.Model)
                        .TratarRetornoEnvio(SeparadoresResultado.Linha);
                }
                else
                {
                    respostatratamentoenvio = new TratamentoRetornoNFe(Logger, respostaenvio.Model).TratarRetornoEnvioComponente();
                }

                // A parse failure, or a parse that yields no model, aborts before any note is
                // stored.
                if (!respostatratamentoenvio.Success)
                    throw new ResponseException(respostatratamentoenvio);
                if (respostatratamentoenvio.Model == null)
                    throw new ResponseException("Resposta do tratamento de envio inválida!");

                // Salva resultado envio
                response = ArmazenarDadosNota(codigonfe, conteudo, respostatratamentoenvio.Model);
                // A failed save is not thrown. The response from ArmazenarDadosNota is returned as
                // it is, and the request is still updated with the reply below.
                if (response.Success)
                {
                    codigonfe = response.Model.Codigo;
                    // These checks run after the note is stored, so a rejected or unanswered note
                    // stays in NFE with that situation while the caller receives a failure. The
                    // exception also skips the request update inside the try and leaves it to the
                    // block after the catches. In component mode the rejection message includes
                    // the status code and text.
                    if (response.Model.Situacao == SituacoesNFCe.Rejeitada)
                    {
                        if (!emiteNFViaComponente)
                        {
                            throw new ResponseException(
                                $"Nota fiscal Rejeitada. Por favor, verifique o motivo, realize a correção e tente novamente.");
                        }
                        else
                        {
                            throw new ResponseException(
                               $"Nota fiscal Rejeitada: {respostatratamentoenvio.Model.CodigoStatus} - {respostatratamentoenvio.Model.Mensagem}. Por favor, verifique o motivo, realize a correção e tente novamente.");

                        }
                    }
                    else if (response.Model.Situacao == SituacoesNFCe.SemRetorno)
                    {
                        throw new ResponseException(
                            $"Erro ao relizar a emissão da nota fiscal. Não foi possível obter o retorno da Sefaz. \n\n " +
                            $"Erro: {respostatratamentoenvio.Model.CodigoStatus} - {respostatratamentoenvio.Model.Mensagem}. \n\n " +
                            $"Por favor, aguarde 180 segundos e tente novamente.");
                    }
                }

                // Atualiza solicitação
                if (codsolic.HasValue)
                {
                    // Records the parsed status code, the original reply message and, when one was
                    // stored, the note's code.
                    respostaatualizacao = srvSolicitacao.AtualizarEnvio(
                        codsolic.Value,
                        respostatratamentoenvio.Model.CodigoStatus,
                        respostatratamentoenvio.Model.MensagemOriginal,
                        codNFe: codigonfe);
                }
            }
            catch (ResponseException resEx)
            {
                // ResponseException messages are returned as they are. Null references and other
                // exceptions get a descriptive prefix.
                Logger?.WriteError(resEx.Message);
                exceptionMessage = resEx.Message;
                response = new SingleResponse<NotaSalvaViewModel>(false, exceptionMessage);
            }
            catch (NullReferenceException nullEx)
            {
                Logger?.WriteError(nullEx, "NullReference");
                exceptionMessage = "Erro de referência nula : " + nullEx.GetInnerMostExceptionMessage();
                response = new SingleResponse<NotaSalvaViewModel>(false, exceptionMessage);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "General");
                exceptionMessage = "Não foi possível emitir a nota: " + ex.GetInnerMostExceptionMessage();
                response = new SingleResponse<NotaSalvaViewModel>(false, exceptionMessage);
            }

            // Se não atualizou a solicitação (erro e webexception), tenta atualizar ao final
            if (
                    respostaatualizacao == null
                    && codsolic.HasValue
                )
            {
                // Runs when the request was recorded but not updated in the try, for example after
                // a rejection or any exception. It stores the raw reply text and the note code if
                // one was saved. If no reply was obtained, the resulting exception is caught here
                // and only logged; a failure in this block never changes the returned response.
                try
                {
                    respostaatualizacao = srvSolicitacao.AtualizarEnvio(
                        codsolic.Value, mensagemOriginal: respostaenvio.Model, codNFe: codigonfe);
                    if (!respostaatualizacao.Success)
                        Logger?.WriteResponse(respostaatualizacao);
                }
                catch (Exception ex)
                {
                    exceptionMessage = $"Erro ao atualizar solicitação {codsolic.Value} ";
                    Logger?.WriteError(ex, exceptionMessage);
                }

            }

            return response;
        }

        ///<summary>
        ///Emite uma nota fiscal.
        /// </summary>
        /// <param name="paramSrvCompoTS">Parâmetros do componente fiscal da TecnoSpeed.</param>
        /// <param name="paramServico">Parâmetros do serviço TecnoSpeed.</param>
        /// <param name="paramEnvio">Dados do envio.</param>
        /// <param name="codNFInfo">Código das informações da nota.</param>
        /// <returns></returns>
        public async Task<SingleResponse<NotaSalvaViewModel>> EmitirAsync(
                ParametroServicoComponenteNFe paramSrvCompoTS, ParametroServicoTecnoSpeed paramServico, EnvioParametroNFe paramEnvio, long codNFInfo)
        {
            // Emission requires a resolved station. Otherwise the station response is logged and
            // returned, converted to this result type.
            if (!estacao.Success || estacao.Model == null)
            {
                Logger?.WriteResponse(estacao);
                return estacao.ToSingleResponse<NotaSalvaViewModel>();
            }
            // The station code is written back into paramEnvio before the content is generated
            // from it.
            paramEnvio.CodigoEstacao = codigoEstacao;

            // Gera dados
            SingleResponse<ConteudoEmissao> respostaconteudo = srvConteudo.GerarConteudoEnvio(codNFInfo, paramEnvio);
            // If the content cannot be generated from the NFInfo record, that failure is returned
            // and nothing is sent.
            if (!respostaconteudo.Success)
                return respostaconteudo.ToSingleResponse<NotaSalvaViewModel>();
            // Efetua emissão
            ConteudoEmissao conteudo = respostaconteudo.Model;
            IExecutionResponse respostanumerauto;
            SingleResponse<NotaSalvaViewModel> resultado;
            // A resend in service mode switches automatic numbering off before sending. If
            // switching it off fails, nothing is sent.
            if (paramEnvio.Reenvio && !emiteNFViaComponente)
            {
                respostanumerauto = await ConfigurarNumeracaoAutomaticaAsync(paramServico, paramEnvio, habilitar: false);
                if (!respostanumerauto.Success)
                {
                    Logger?.WriteResponse(respostanumerauto);
                    return respostanumerauto.ToSingleResponse<NotaSalvaViewModel>();
                }
            }


            resultado = await SolicitarEnvioAsync(
                paramSrvCompoTS, paramServico, paramEnvio, conteudo);

            // Switching numbering back on runs whatever the send result was. If it fails, its
            // failure replaces the send result, even when the note was emitted.
            if (paramEnvio.Reenvio && !emiteNFViaComponente)
            {
                respostanumerauto = await ConfigurarNumeracaoAutomaticaAsync(paramServico, paramEnvio, habilitar: true);
                if (!respostanumerauto.Success)
                {
                    Logger?.WriteResponse(respostanumerauto);
                    return respostanumerauto.ToSingleResponse<NotaSalvaViewModel>();
                }
            }
            
            return resultado;
        }


        /// <summary>
        /// Efetua a consulta das notas fiscais a partir de um filtro de campo e valor.
        /// </summary>
        /// <param name="paramServico"></param>
        /// <param name="parametro"></param>
        /// <returns></returns>
        public async Task<SingleResponse<RetornoConsultaNF>> ConsultarAsync(
                ParametroServicoTecnoSpeed paramServico, ConsultaParametroNFe parametro)
        {
            SingleResponse<RetornoConsultaNF> response = null;
            // Unlike the rest of this method, a null parameter set throws instead of returning a
            // failed response; ConsultarSolicitacaoAsync catches that exception.
            if (paramServico == null)
                throw new Exception("Não foi possível obter as configurações fiscais da licença");
            var ambiente = FactoryNFe.Selecionar(paramServico.TipoAmbiente);
            ambiente.Autorizacao = paramServico.ObterAutorizacao();
            // Filtro and Campos are passed straight from the parameter, with an empty Ordem and a
            // fixed Origem of 1.
            var dados = new DadosConsultaNFe
            {
                Grupo = paramServico.Grupo,
                Cnpj = paramServico.Cnpj,
                Filtro = parametro.Filtros,
                Campos = parametro.Campos,
                Ordem = "",
                Origem = 1,
            };
            var srv = new ServicoTSNFe(Logger);
            try
            {
                var respostaconsulta = await srv.ConsultarAsync(ambiente, dados);
                if (!respostaconsulta.Success)
                    throw new ResponseException(respostaconsulta);
                // The reply is split on "|" and matched against the requested field list. On a
                // parse failure the raw reply is logged for inspection.
                response = new RetornoConsultaNFParser(Logger, ModelosDocumentoFiscal.NFe)
                    .Parse(respostaconsulta.Model, dados.Campos.ToArray(), "|");
                if (!response.Success)
                    Logger?.WriteInfo(respostaconsulta.Model);
            }
            catch (ResponseException rex)
            {
                Logger?.WriteError(rex.Message);
                response = new SingleResponse<RetornoConsultaNF>(false, rex.Message);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "General");
                response = new SingleResponse<RetornoConsultaNF>(false, ex.GetInnerMostExceptionMessage());
            }
            // Every outcome, successful or not, is logged before returning.
            Logger?.WriteResponse(response);
            return response;
        }

        #region Impressão

        /// <summary>
        /// Solicita a impressão de um DAV-NFC-e.
        /// </summary>
        /// <param name="paramCompoTS"></param>
        /// <param name="paramServico"></param>
        /// <param name="parametro"></param>
        /// <returns></returns>
        public async Task<SingleResponse<RetornoImpressaoNFe>> ImprimirAsync(
            ParametroServicoComponenteNFe paramCompoTS,
            ParametroServicoTecnoSpeed paramServico,
            ImpressaoParametroNFe parametro)
        {
            SingleResponse<RetornoImpressaoNFe> response = null;

            // Find looks the note up by primary key, so CodigoNFe is the note's CODIGO.
            var nota = Db.NFE.Find(parametro.CodigoNFe);
            if (nota == null)
                response = new SingleResponse<RetornoImpressaoNFe>(false, $"Nota Fiscal {parametro.CodigoNFe} não localizada!");
            if (response != null)
                return response;

            // The note is identified by its access key, and the Base64 return type is requested.
            var param = new DadosImpressaoNFe
            {
                ChaveNota = nota.CHAVEACESSO,
                Url = TiposRetornoImpressao.Base64
            };

            if (!emiteNFViaComponente)
            {
                if (paramServico == null)
                    throw new Exception("Não foi possível obter as configurações fiscais da licença");
                var ambiente = FactoryNFe.Selecionar(paramServico.TipoAmbiente);
                ambiente.Autorizacao = paramServico.ObterAutorizacao();
                param.Grupo = paramServico.Grupo;
                param.Cnpj = paramServico.Cnpj;
                var ret = await new ServicoTSNFe(Logger).ImprimirAsync(ambiente, param);
                // A failed service reply is reported as Mensagem followed by MensagemOriginal in
                // parentheses.
                if (ret.Sucesso)
                {
                    response = new SingleResponse<RetornoImpressaoNFe>
                    {
                        Model = ret,
                    };
                }
                else
                {
                    response = new SingleResponse<RetornoImpressaoNFe>(
                        false, ret.Mensagem + " (" + ret.MensagemOriginal + ")");
                }
            }
            else
            {
                // Component path: an initialization failure returns at once with its message.
                // Otherwise the note is printed on the station's configured NFe printer, looked up
                // through a config service created on the same connection string.
                var compoTS = new ComponenteNFe(paramCompoTS, Logger);
                var ret = parametrosComponenteTS.RetornaDadosConfig(codigoEstacao);
                var respRet = compoTS.Inicializar(ret);
                if (respRet == null || !respRet.Success)
                {
                    response = new SingleResponse<RetornoImpressaoNFe>(false, $"Não foi possível realizar a solicitação de impressão. Info: {respRet.Message}");
                    return response;
                }

                var srvNFConfig = new ServiceFactory(Logger, Db.Database.Connection.ConnectionString).CriarNFConfigService();
                var impNFe = srvNFConfig.SelecionarConfigEstacao(codigoEstacao).Model.ImpressoraNFe;
                var res = compoTS.ImprimirNFe("", param.ChaveNota, impNFe);
                // The response is built from the component's success flag and its message plus
                // InfoDados.
                response = new SingleResponse<RetornoImpressaoNFe>(res.Sucesso, res.Mensagem + " (" + res.InfoDados + ")");
            }

            return response;
        }

        #endregion Impressão

        #region Resolução

        /// <summary>
        /// Saves only when the situation derived from the return differs from the stored code; an
        /// unchanged situation is reported as a failure. The fallback success text is used only
        /// when the save's message is empty.
        /// </summary>
        private IExecutionResponse ArmazenarDadosResolucaoNota(ResolucaoParametroNFe param, RetornoResolucaoNFe retorno)
        {
            IExecutionResponse resposta = null;
            NFE nota = Db.NFE.Where(r => r.CODIGO == param.CodigoNFe).FirstOrDefault();
            SituacoesNFCe situacao = CupomFiscalHelper
                .VerificarAutorizacao(
                    retorno.CodigoStatus.ToInt16(),
                    retorno.Mensagem, ModelosDocumentoFiscal.NFe);

            if ((int)situacao != nota.CODIGOSITUACAO)
            {
                nota.CODIGOSITUACAO = (short)situacao;
                resposta = SalvarNota(nota, novo: false).ToExecutionResponse();
                if (resposta.Success && string.IsNullOrEmpty(resposta.Message))
                    resposta.Message = "Nota fiscal atualizada com sucesso!";
            }
            else
            {
                resposta = new ExecutionResponse(false, "A Nota Fiscal não possui atualização em sua situação!");
            }
            return resposta;
        }

        /// <summary>
        /// Always uses the remote service. A ResolverNota request is recorded before the call. If
        /// recording succeeded, the request is updated with the return afterwards; if it failed,
        /// that failure is only logged and the resolution result is still returned.
        /// </summary>
        private async Task<IExecutionResponse> SolicitarResolucaoAsync(
            ParametroServicoTecnoSpeed paramServico,
            ResolucaoParametroNFe paramResolucao,
            string chaveAcesso)
        {
            // This exception is not caught here or in ResolverAsync, so it reaches ResolverAsync's
            // caller.
            if (paramServico == null)
                throw new Exception("Não foi possível obter as configurações fiscais da licença");

            IExecutionResponse resposta, respostaatualizacao;
            RetornoResolucaoNFe retorno;
            var ambiente = FactoryNFe.Selecionar(paramServico.TipoAmbiente);
            ambiente.Autorizacao = paramServico.ObterAutorizacao();
            var dados = new DadosResolucaoNFe
            {
                Grupo = paramServico.Grupo,
                Cnpj = paramServico.Cnpj,
                ChaveNota = chaveAcesso,
            };
            var srv = new ServicoTSNFe(Logger);

            // Grava solicitação
            SingleResponse<long> solicitregistro = srvSolicitacao.AdicionarNFe(paramResolucao.CodigoNFe, AcoesNF.ResolverNota);

            retorno = await srv.ResolverAsync(ambiente, dados);
            // A failed remote call leaves the note untouched and reports Mensagem with
            // MensagemOriginal.
            if (!retorno.Sucesso)
                resposta = new ExecutionResponse(false, retorno.Mensagem + " (" + retorno.MensagemOriginal + ")");
            else
                resposta = ArmazenarDadosResolucaoNota(paramResolucao, retorno);

            // Atualiza solicitação
            if (solicitregistro.Success)
            {
                respostaatualizacao = srvSolicitacao.AtualizarRetorno(solicitregistro.Model, retorno);
                if (!respostaatualizacao.Success)
                    Logger?.WriteResponse(respostaatualizacao);
            }
            else
            {
                Logger?.WriteResponse(solicitregistro);
            }
            return resposta;
        }

        /// <summary>
        /// Atualiza a situação de uma nota fiscal a partir do retorno da Sefaz.
        /// </summary>
        /// <param name="paramNFeTS"></param>
        /// <param name="paramServico"></param>
        /// <param name="paramResolucao"></param>
        /// <returns></returns>
        public async Task<ValidationResponse<bool>> ResolverAsync(
            ParametroServicoComponenteNFe paramNFeTS,
            ParametroServicoTecnoSpeed paramServico,
            ResolucaoParametroNFe paramResolucao)
        {
            // Problems are collected before any work starts: a missing note, or, for a note linked
            // to an NFInfo record, a failed interval check on its ResolverNota requests.
            var lista = new List<ValidationResult>();
            NFE nota = await Db.NFE.FindAsync(paramResolucao.CodigoNFe);
            if (nota == null)
            {
                lista.Add(new ValidationResult("Código de Nota Fiscal não localizado."));
            }
            else if (nota.CODNFINFO.HasValue)
            {
                IExecutionResponse respostaintervalo = srvSolicitacao.VerificarIntervalo(nota.CODNFINFO.Value, AcoesNF.ResolverNota);
                if (!respostaintervalo.Success)
                    lista.Add(new ValidationResult(respostaintervalo.ErrorMessage));
            }
            if (lista.Count > 0)
            {
                return new ValidationResponse<bool>(false, $"A Nota Fiscal {paramResolucao.CodigoNFe} não pode ser resolvida!")
                {
                    Validations = lista
                };
            }

            IExecutionResponse resposta = null;
            // Service mode resolves through SolicitarResolucaoAsync and component mode through
            // AtualizarSituacaoNotaViaComponenteAsync. Both results are converted to a
            // ValidationResponse.
            if (!emiteNFViaComponente)
                resposta = await SolicitarResolucaoAsync(paramServico, paramResolucao, nota.CHAVEACESSO);
            else
                resposta = AtualizarSituacaoNotaViaComponenteAsync(paramNFeTS, paramServico, nota);
            return resposta.ToValidationResponse<bool>();
        }

        #endregion Resolução

        #region Cancelamento

        /// <summary>
        /// Stores the cancellation only when the derived situation is Cancelada or
        /// CanceladaForaPrazo; any other situation is reported as "not cancelled". In component
        /// mode both situations are stored as Cancelada. The justification and protocol are saved
        /// as well, and the protocol makes SalvarNota's message say "cancelada".
        /// </summary>
        private IExecutionResponse ArmazenarDadosCancelamentoNota(CancelamentoParametroNFe param, RetornoCancelamentoNFe retorno)
        {
            IExecutionResponse resposta = null;
            NFE nota = Db.NFE.Where(r => r.CODIGO == param.CodigoNFe).FirstOrDefault();
            SituacoesNFCe situacao = CupomFiscalHelper
                .VerificarAutorizacao(
                    retorno.CodigoStatus.ToInt16(),
                    retorno.Mensagem, ModelosDocumentoFiscal.NFe);

            if (situacao == SituacoesNFCe.Cancelada || situacao == SituacoesNFCe.CanceladaForaPrazo)
            {
                nota.CODIGOSITUACAO = (short)(!emiteNFViaComponente ? situacao : SituacoesNFCe.Cancelada);
                nota.JUSTIFICATIVACANCELAMENTO = param.Justificativa;
                nota.PROTOCOLOCANCELAMENTO = retorno.ProtocoloAutorizacao;
                resposta = SalvarNota(nota, novo: false).ToExecutionResponse();
                if (resposta.Success && string.IsNullOrEmpty(resposta.Message))
                    resposta.Message = "Solicitação de cancelamento da Nota fiscal registrado com sucesso!";
            }
            else
            {
                resposta = new ExecutionResponse(false, "A Nota Fiscal não está cancelada!");
            }
            return resposta;
        }

        /// <summary>
        /// Records a CancelarNota request before either path runs, then sends the cancellation by
        /// the remote service or the local component. The outcome is stored by
        /// ArmazenarDadosCancelamentoNota, and the request is updated with the return when
        /// recording it succeeded.
        /// </summary>
        private async Task<IExecutionResponse> SolicitarCancelamentoAsync(
            ParametroServicoComponenteNFe paramCompoTS,
            ParametroServicoTecnoSpeed paramServico,
            CancelamentoParametroNFe paramCancelamento,
            string chaveAcesso,
            string numeroProt)
        {
            IExecutionResponse resposta, respostaatualizacao;
            RetornoCancelamentoNFe retorno;
            var dados = new DadosCancelamentoNFe
            {
                ChaveNota = chaveAcesso,
                Justificativa = paramCancelamento.Justificativa,
            };
            var srv = new ServicoTSNFe(Logger);

            // Grava solicitação
            SingleResponse<long> solicitregistro = srvSolicitacao.AdicionarNFe(paramCancelamento.CodigoNFe, AcoesNF.CancelarNota);

            if (!emiteNFViaComponente)
            {
                if (paramServico == null)
                    throw new Exception("Não foi possível obter as configurações fiscais da licença");

                var ambiente = FactoryNFe.Selecionar(paramServico.TipoAmbiente);
                ambiente.Autorizacao = paramServico.ObterAutorizacao();
                dados.Grupo = paramServico.Grupo;
                dados.Cnpj = paramServico.Cnpj;
                retorno = await srv.CancelarAsync(ambiente, dados);
            }
            else
            {
                // The component needs the issuer CNPJ reduced to digits, the time zone from
                // config, the note's access key, the original authorization protocol passed in as
                // numeroProt, and the trimmed justification.
                var paramCancel = new CancelamentoParam
                {
                    Cnpj = Helper.SelecionarDigitosNumericos(config.CNPJ),
                    Chave = chaveAcesso,
                    Protocolo = numeroProt,
                    Justificativa = paramCancelamento.Justificativa.Trim(),
                    FusoHorario = config.FUSOHORARIO,
                };

                if (paramCompoTS == null)
                    throw new Exception("O Componente Fiscal NFe da TecnoSpeed não está instalado! Faça a instalação antes de prosseguir.");

                ComponenteNFe componenteNFe = new ComponenteNFe(paramCompoTS, Logger);
                var ret = parametrosComponenteTS.RetornaDadosConfig(codigoEstacao);
                componenteNFe.Inicializar(ret).ThrowWhenFalse();
                var respostaCompo = componenteNFe.CancelarNFe(paramCancel);
                // A null or unsuccessful component reply is thrown. Nothing catches it here or in
                // CancelarAsync, so it reaches CancelarAsync's caller, and the request record
                // added above is not updated.
                if (respostaCompo == null || !respostaCompo.Success)
                    throw new ResponseException(respostaCompo);

                // The component reply is XML. Sucesso is set to true, and the nProt, cStat,
                // xMotivo and xEvento elements are read at any depth, with the last occurrence of
                // each kept.
                XDocument xmlRetorno = XDocument.Parse(respostaCompo.Model);
                retorno = new RetornoCancelamentoNFe
                {
                    MensagemOriginal = respostaCompo.Model,
                    Sucesso = true,
                };
                // ProtocoloAutorizacao ends up as the last nProt value, or 0 when the reply has
                // none.
                long? protocolo = 0;
                foreach (XElement elemento in xmlRetorno.Descendants())
                {
                    if (elemento.Name.LocalName == "nProt")
                    {
                        retorno.ProtocoloAutorizacao = Helper.ToInt64(elemento.Value);
                        protocolo = Helper.ToInt64(elemento.Value);
                    }
                    if (elemento.Name.LocalName == "cStat")
                        retorno.CodigoStatus = Helper.ToInt16(elemento.Value);
                    if (elemento.Name.LocalName == "xMotivo")
                        retorno.Mensagem = elemento.Value;
                    if (elemento.Name.LocalName == "xEvento")
                        retorno.Evento = elemento.Value;
                }
                retorno.ProtocoloAutorizacao = protocolo;
            }

            // In component mode Sucesso is always true at this point, so the outcome depends on
            // the cStat-derived situation checked in ArmazenarDadosCancelamentoNota.
            if (!retorno.Sucesso)
                resposta = new ExecutionResponse(false, retorno.Mensagem + " (" + retorno.MensagemOriginal + ")");
            else
                resposta = ArmazenarDadosCancelamentoNota(paramCancelamento, retorno);

            // Atualiza solicitação
            if (solicitregistro.Success)
            {
                respostaatualizacao = srvSolicitacao.AtualizarRetorno(solicitregistro.Model, retorno);
                if (!respostaatualizacao.Success)
                    Logger?.WriteResponse(respostaatualizacao);
            }
            else
            {
                Logger?.WriteResponse(solicitregistro);
            }
            return resposta;
        }

        /// <summary>
        /// Solicita o cancelamento de uma nota fiscal.
        /// </summary>
        /// <param name="paramCompoTS"></param>
        /// <param name="paramServico"></param>
        /// <param name="paramCancelamento"></param>
        /// <returns></returns>
        public async Task<ValidationResponse<bool>> CancelarAsync(
            ParametroServicoComponenteNFe paramCompoTS,
            ParametroServicoTecnoSpeed paramServico,
            CancelamentoParametroNFe paramCancelamento)
        {
            // A missing note, or one that already has a cancellation protocol, is refused before
            // anything is recorded or sent.
            var lista = new List<ValidationResult>();
            NFE nota = await Db.NFE.FindAsync(paramCancelamento.CodigoNFe);
            if (nota == null)
                lista.Add(new ValidationResult("Código da Nota Fiscal não localizado."));
            else if (nota.PROTOCOLOCANCELAMENTO.HasValue)
                lista.Add(new ValidationResult($"A Nota Fiscal já está cancelada (protocolo: {nota.PROTOCOLOCANCELAMENTO})."));

            if (lista.Count > 0)
            {
                return new ValidationResponse<bool>(false, $"A Nota Fiscal {paramCancelamento.CodigoNFe} não pode ser cancelada!")
                {
                    Validations = lista
                };
            }

            var resposta = await SolicitarCancelamentoAsync(
                paramCompoTS, paramServico, paramCancelamento, nota.CHAVEACESSO, nota.NUMEROPROTOCOLO);
            return resposta.ToValidationResponse<bool>();
        }

        #endregion Cancelamento

        #region Pesquisa

        /// <summary>
        /// A missing note raises a RuleValidationException that is caught and wrapped, so callers
        /// always receive a response object.
        /// </summary>
        public async Task<SingleResponse<NFE>> SelecionarNotaAsync(long codNFe)
        {
            SingleResponse<NFE> resposta;
            try
            {
                NFE nota = await Db.NFE.Where(r => r.CODIGO == codNFe).FirstOrDefaultAsync();
                if (nota == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codNFe));
                resposta = new SingleResponse<NFE>(nota);
            }
            catch (Exception ex)
            {
                resposta = new SingleResponse<NFE>(ex);
            }
            return resposta;
        }

        /// <summary>
        /// Builds the data needed for a resend: the note's identity and, when linked, the NFInfo
        /// DTO. A failed NFInfo lookup fails the whole call. CODIGONUMERICOALEATORIO.Value is read
        /// directly, so a note without that value ends in the catch as a failed response.
        /// </summary>
        public async Task<SingleResponse<NFeReenvioDto>> SelecionarNotaReenvioAsync(long codNFe)
        {
            SingleResponse<NFeReenvioDto> resposta;
            try
            {
                NFeReenvioDto dto;
                NFE nota = await Db.NFE.Where(r => r.CODIGO == codNFe).FirstOrDefaultAsync();
                if (nota == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codNFe));

                dto = new NFeReenvioDto
                {
                    Codigo = nota.CODIGO,
                    CodNF = nota.CODIGONUMERICOALEATORIO.Value,
                    Serie = nota.SERIE,
                    NumNF = nota.NUMERO,
                    CodPedido = nota.CODIGOPEDIDO,
                };
                if (nota.CODNFINFO.HasValue)
                {
                    var respostainfo = srvInfo.SelecionarDto(nota.CODNFINFO.Value);
                    if (!respostainfo.Success)
                        throw new ResponseException(respostainfo);
                    dto.NFInfo = respostainfo.Model;
                }
                resposta = new SingleResponse<NFeReenvioDto>(dto);
            }
            catch (Exception ex)
            {
                resposta = new SingleResponse<NFeReenvioDto>(ex);
            }
            return resposta;
        }

        public async Task<ListResponse<NFeEmitidaDto>> PesquisarNotasEmitidasAsync(ParametroPesquisaNFeEmitida parametro)
        {
            // The range is widened to whole days. Example: a start on the 3rd and an end on the
            // 5th cover the first minute of the 3rd through the last minute of the 5th.
            DateTime dhinicio = parametro.DataInicio.RetornarPrimeiroMinutoDoDia();
            DateTime dhtermino = parametro.DataTermino.RetornarUltimoMinutoDoDia();
            ListResponse<NFeEmitidaDto> resposta;
            NFeEmitidaDto dto;

            IQueryable<NFE> consulta = Db.NFE
                .Include(r => r.SITUACAONFCE)
                .Include(r => r.TIPODOCUMENTODESTINATARIO)
                .AsNoTracking()
                .AsQueryable();

            // The default FiltroData filters by the note's emission time; any other value filters
            // by the linked order's opening date.
            if (parametro.FiltroData == default)
                consulta = consulta.Where(r => r.DATAHORAEMISSAO >= dhinicio && r.DATAHORAEMISSAO <= dhtermino);
            else
                consulta = consulta.Where(r => r.PEDIDOS.DATAABERTURA >= dhinicio && r.PEDIDOS.DATAABERTURA <= dhtermino);

            // The recipient document filter is an exact match and applies only when a value is
            // given.
            if (!string.IsNullOrEmpty(parametro.NroDocumento))
                consulta = consulta.Where(r => r.NUMERODOCUMENTODESTINATARIO == parametro.NroDocumento);

            consulta = consulta.OrderByDescending(r => r.DATAHORAEMISSAO);

            try
            {
                var lista = new List<NFeEmitidaDto>();
                // The query runs here and returns newest notes first. A linked NFINFO supplies the
                // note type. A note tied only to an order is labelled with the Pedido description,
                // and any other note keeps no type.
                foreach (NFE item in await consulta.ToListAsync())
                {
                    dto = new NFeEmitidaDto
                    {
                        Codigo = item.CODIGO,
                        CodigoNFInfo = item.CODNFINFO,
                        CodigoPedido = item.CODIGOPEDIDO,
                        DataHoraEmissao = item.DATAHORAEMISSAO,
                        CodNF = item.CODIGONUMERICOALEATORIO,
                        Serie = item.SERIE,
                        Numero = item.NUMERO,
                        SituacaoDescricao = item.SITUACAONFCE.DESCRICAO,
                        TipoDocumentoDestinatarioNome = item.TIPODOCUMENTODESTINATARIO.NOME,
                        NumeroDocumentoDestinatario = item.NUMERODOCUMENTODESTINATARIO,
                        JustificativaCancelamento = item.JUSTIFICATIVACANCELAMENTO,
                        Valor = item.VALOR,
                    };
                    if (item.NFINFO != null)
                    {
                        dto.CodNFTipo = item.NFINFO.CODNFTIPO;
                        dto.NFTipoNome = item.NFINFO.NFTIPO.NOME;
                    }
                    else if (item.CODIGOPEDIDO.HasValue)
                    {
                        dto.NFTipoNome = NFTipos.Pedido.GetDescription();
                    }
                    lista.Add(dto);
                }
                resposta = new ListResponse<NFeEmitidaDto>(lista);
            }
            catch (Exception ex)
            {
                resposta = new ListResponse<NFeEmitidaDto>(ex);
            }
            return resposta;
        }

        /// <summary>
        /// Lists closed orders without an emitted note. Orders are taken from
        /// configNfce.DATAINICIALUSO on when that is set, optionally narrowed to one order code and
        /// an opening-date period, newest code first.
        /// </summary>
        public async Task<List<NFeEmitirDto>> PesquisarNotasEmitir(int? codigoPedido, int countNFe, PesquisaNotasEmitirParam param)
        {
            var lista = new List<NFeEmitirDto>();
            DateTime? inicio = configNfce.DATAINICIALUSO;

            IQueryable<PEDIDOS> consulta = Db.PEDIDOS.Listar()
                .Include(r => r.CONTATOSCOLABORADOR)
                .Where(r => r.NOTAEMITIDA == null || r.NOTAEMITIDA == 0)
                .AsNoTracking()
                .AsQueryable();

            if (inicio.HasValue)
                consulta = consulta.Where(r => r.DATAFECHAMENTO >= inicio);
            else
                consulta = consulta.Where(r => r.DATAFECHAMENTO.HasValue);

            if (codigoPedido.HasValue)
                consulta = consulta.Where(r => r.CODIGO == codigoPedido);

            if (param.Periodo.Inicio.HasValue)
                consulta = consulta.Where(r => r.DATAABERTURA >= param.Periodo.Inicio.Value);

            if (param.Periodo.Termino.HasValue)
                consulta = consulta.Where(r => r.DATAABERTURA <= param.Periodo.Termino.Value);

            consulta = consulta.OrderByDescending(r => r.CODIGO);

            // Without a specific order only countNFe orders are fetched. The ValorFinal > 0 filter
            // then runs in memory, so fewer than countNFe items can come back.
            if (!codigoPedido.HasValue)
                consulta = consulta.Take(countNFe);

            var pedidos = (await consulta.ToListAsync()).Where(r => r.ValorFinal > 0).ToList();
            foreach (PEDIDOS pedido in pedidos)
            {
                var item = new NFeEmitirDto
                {
                    CodigoPedido = pedido.CODIGO,
                    DataFechamento = pedido.DATAFECHAMENTO,
                    Numero = pedido.NUMERO,
                    TotalItens = pedido.VALORTOTALITENS,
                    TotalServico = pedido.TOTALSERVICO,
                    ValorEntrega = pedido.VALORENTREGA,
                    TotalDesconto = pedido.TOTALDESCONTO,
                    TotalDescontoIcmsDeson = pedido.TOTALDESCONTOICMSDESON,
                    ValorTroco = pedido.VALORTROCO,
                    NomeColaborador = pedido.CONTATOSCOLABORADOR?.NOME,
                    Tipo = pedido.Tipo,
                    Total = pedido.ValorFinal,
                    Status = pedido.Status,
                };
                lista.Add(item);
            }
            return lista;
        }

        /// <summary>
        /// Counts closed orders without an emitted note, from the configured start date when set,
        /// with no period or count limit. The order value is computed inside the query, and null
        /// parts other than VALORENTREGA count as 0. Example: delivery 5, items 20, discount 25 and
        /// every other part null sum to 0, so that order is not counted.
        /// </summary>
        public int PesquisarQtdeNotasEmitir()
        {
            DateTime? inicio = configNfce.DATAINICIALUSO;
            Expression<Func<PEDIDOS, bool>> filtro =
                r => r.DATAFECHAMENTO != null && (r.NOTAEMITIDA == null || r.NOTAEMITIDA == 0);
            if (inicio.HasValue)
                filtro = filtro.And(r => r.DATAFECHAMENTO >= inicio.Value);

            IQueryable<PEDIDOS> consulta = Db.PEDIDOS.Listar().Where(filtro);
            return consulta
                .Where(r => r.VALORENTREGA
                    + (r.VALORTOTALITENS ?? 0)
                    + (r.TOTALSERVICO ?? 0)
                    + (r.VALORTROCO ?? 0)
                    + (r.VALORIVA ?? 0)
                    - (r.TOTALDESCONTO ?? 0)
                    - (r.TOTALDESCONTOICMSDESON ?? 0) > 0)
                .Count();
        }

        #endregion Pesquisa

        /// <summary>
        /// Deletes a local note record unless its situation code is 1, which the message reports as
        /// authorized. Requests pointing at the note are unlinked and each gets a history entry.
        /// The order's NOTAEMITIDA is cleared only when no other note belongs to that order. The
        /// unlinking, the order change and the deletion are saved together by one SaveChanges, and
        /// the order log is written afterwards.
        /// </summary>
        public IExecutionResponse ExcluirRegistroNota(long codigoNota, ExcluirRegistroNotaParam param)
        {
            IExecutionResponse resposta = null;
            string mensagem = null;
            int codigoPedido = 0;
            string descricao;
            try
            {
                NFE nfe = Db.NFE.Where(r => r.CODIGO == codigoNota).FirstOrDefault();
                if (nfe == null)
                    return new ExecutionResponse(false, $"Nota NF-e {codigoNota} não encontrada!");

                if (nfe.CODIGOSITUACAO == 1)
                    return new ExecutionResponse(false, $"Nota NF-e {codigoNota} está com Situação AUTORIZADA e não pode ser excluída!");

                // The same description goes into each request's history and into the order log,
                // recording user and justification.
                descricao = $"Exclusão NF-e {nfe.NUMERO} Série {nfe.SERIE} Situacao {nfe.CODIGOSITUACAO} por {param.Usuario}. Just: '{param.Justificativa}'.";
                // A note without an order is logged against order code 0.
                codigoPedido = nfe.CODIGOPEDIDO ?? 0;

                // Desvincula as solicitações da nota
                foreach (SOLICNFINFO solicitacao in Db.SOLICNFINFO.Where(r => r.CODNFE == nfe.CODIGO).ToList())
                {
                    solicitacao.CODNFE = null;
                    Db.Entry(solicitacao).State = System.Data.Entity.EntityState.Modified;
                    srvSolicitacao.AdicionarHistorico(solicitacao.CODIGO, descricao);
                }

                // Sem outras notas para o pedido, desmarca a emissão
                if (nfe.CODIGOPEDIDO.HasValue && Db.NFE.Where(r => r.CODIGOPEDIDO == nfe.CODIGOPEDIDO && r.CODIGO != nfe.CODIGO).Count() == 0)
                {
                    PEDIDOS pedido = Db.PEDIDOS.Where(r => r.CODIGO == nfe.CODIGOPEDIDO).FirstOrDefault();
                    pedido.NOTAEMITIDA = null;
                    Db.Entry(pedido).State = System.Data.Entity.EntityState.Modified;
                }

                mensagem = $"Nota fiscal - NF-e {nfe.NUMERO} Série {nfe.SERIE} excluída com sucesso!";
                Db.Entry(nfe).State = System.Data.Entity.EntityState.Deleted;
                Db.SaveChanges();

                // A failed log write is returned as the result even though the note has already
                // been deleted.
                resposta = srvLogGeral.Salvar("Pedido", codigoPedido, descricao, null);
                if (!resposta.Success)
                    return resposta;

                resposta = new ExecutionResponse
                {
                    Message = mensagem,
                };
            }
            catch (Exception ex)
            {
                resposta = new ExecutionResponse(false, "Erro ao excluir a NF-e: " + ex.GetInnerMostExceptionMessage());
            }
            Logger?.WriteResponse(resposta);
            return resposta;
        }

        /// <summary>
        /// Only works in component mode; in service mode it fails with an explanatory message. The
        /// component's XML reply is logged, then nProt, cStat and xMotivo are read from it. Any
        /// cStat other than 102 is a rejection, and an xMotivo of "EXCEPTION", in any letter case,
        /// is also a failure.
        /// </summary>
        public SingleResponse<string> InutilizarNotas(ParametroServicoComponenteNFe paramSrvCompoTS, ParametrosInutilizacaoNF paramInut)
        {
            SingleResponse<string> resposta = new SingleResponse<string>();
            try
            {
                if (emiteNFViaComponente)
                {
                    XmlDocument xmlRetorno = new XmlDocument();
                    ComponenteNFe componenteNFe = new ComponenteNFe(paramSrvCompoTS, Logger);
                    var ret = parametrosComponenteTS.RetornaDadosConfig(codigoEstacao);
                    componenteNFe.Inicializar(ret).ThrowWhenFalse();
                    SingleResponse<string> respostainut = componenteNFe.InutilizarNF(paramInut);
                    xmlRetorno = componenteNFe.xDoc;
                    if (respostainut == null || !respostainut.Success)
                        throw new ResponseException(respostainut);

                    resposta.Model = xmlRetorno.InnerXml;
                    Logger?.WriteInfo(resposta.Model);

                    // Protocolo, status e motivo
                    string[] valores = new string[] { "", "", "" };
                    foreach (XElement elemento in XDocument.Parse(xmlRetorno.InnerXml).Descendants())
                    {
                        if (elemento.Name.LocalName == "nProt")
                            valores[0] = elemento.Value;
                        if (elemento.Name.LocalName == "cStat")
                            valores[1] = elemento.Value;
                        if (elemento.Name.LocalName == "xMotivo")
                            valores[2] = elemento.Value;
                    }

                    // An empty or non-numeric cStat makes the conversion throw, which ends in the
                    // general catch.
                    if (!Convert.ToInt16(valores[1]).In(102))
                        throw new ResponseException("Rejeição: '" + valores[1] + " - " + valores[2] + "'");

                    if (valores[2].ToUpper() == "EXCEPTION")
                        throw new ResponseException("Retorno com exceção: '" + xmlRetorno.InnerXml + "'");

                    // On success the Model is the protocol number, and the message joins the
                    // component's message and model text.
                    resposta = new SingleResponse<string>
                    {
                        Message = respostainut.Message + ": " + respostainut.Model,
                        Model = valores[0],
                    };
                }
                else
                {
                    throw new ResponseException("Não foi possível realizar a inutilização das NFes, pois não está usando o componente.");
                }
            }
            catch (ResponseException resEx)
            {
                Logger?.WriteError(resEx.Message);
                resposta = resEx.Response.ToSingleResponse<string>();
            }
            catch (WebException webEx)
            {
                // Web errors are logged and returned with a fixed prefix followed by the exception
                // message.
                Logger?.WriteError(webEx, "Web");
                resposta = new SingleResponse<string>(webEx, "Não foi possível realizar a inutilização das NFes.: " + webEx.Message);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "General");
                resposta = new SingleResponse<string>(ex);
            }
            return resposta;
        }

    }
}
