using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using Consumer.Services.Fiscal.NFCe.Geradores;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MelvoLix.NFCe;

namespace Consumer.Services.Fiscal.NFCe
{
    public class MFeService : ServiceContext
    {
        private const string NAO_DEFINIDO = "N/D";

        private ModelosDocumentoFiscal modelodocumentofiscal;
        private NeverStopUtil neverstoputil;

        private CONFIG config;
        private CONFIGNFCE confignfce;

        private Services.Financeiro.PagamentoService srvPagamento;
        private Services.Pedido.PedidoService srvPedido;

        public MFeService(ILogger logger, string connectionString)
            : base(logger, connectionString)
        {
        }

        public MFeService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        public override void Inicializar()
        {
            config = Db.CONFIG.FirstOrDefault();
            confignfce = Db.CONFIGNFCE.FirstOrDefault();
            srvPagamento = new Services.Financeiro.PagamentoService(Logger, Db);
            srvPedido = new Services.Pedido.PedidoService(Logger, Db);

            neverstoputil = new NeverStopUtil();

            modelodocumentofiscal = (ModelosDocumentoFiscal)confignfce.MODELODOCUMENTOFISCAL;
            if (modelodocumentofiscal != ModelosDocumentoFiscal.MFe)
            {
                throw new InvalidOperationException("Operação inválida! O tipo de documento fiscal não é MFe");
            }
        }

        private IExecutionResponse ValidarPedido(PEDIDOS pedido, Boolean permiteNotaEmitida)
        {
            if (pedido == null)
            {
                return new ExecutionResponse(false, "Pedido não localizado!");
            }

            if (permiteNotaEmitida == false)
            {
                // Verificando se o pedido já foi emitido nota fiscal
                if (pedido.NOTAEMITIDA.ToBoolean())
                {
                    return new ExecutionResponse(false, "Nota fiscal já emitida.");
                }

                // Verificando se já foi emitido nota para esse pedido
                var verificarEmissaoNotaValida = srvPedido.VerificarEmissaoNotaValida(pedido.CODIGO);
                if (!verificarEmissaoNotaValida.Success || verificarEmissaoNotaValida.Model)
                {
                    return new ExecutionResponse(false, "Nota fiscal já emitida.");
                }
            }

            return new ExecutionResponse();
        }

        #region Enviar Solicitação

        public async Task<SingleResponse<String>> EnviarSolicitacaoPagamentoAsync(int codSolictPagto, Boolean permiteNotaEmitida)
        {
            SingleResponse<String> respenvio = null;
            SingleResponse<String> response;
            var conteudo = NAO_DEFINIDO;

            try
            {
                var solicpgto = await Db.SOLICPAGAMENTOFISCAL.FindAsync(codSolictPagto);
                var pedido = await Db.PEDIDOS.FindAsync(solicpgto.CODPEDIDO);
                var validarPedidoResposta = ValidarPedido(pedido, permiteNotaEmitida);
                if (!validarPedidoResposta.Success)
                {
                    return validarPedidoResposta.ToSingleResponse<String>();
                }

                var pos = await Db.POS.FindAsync(solicpgto.CODPOS);
                var credenciadora = await Db.CREDENCIADORACARTAO.FindAsync(pos.CODCREDENCIADORACARTAO);
                if (credenciadora == null)
                {
                    throw new RuleValidationException("Credenciadora não localizada.");
                }
                if (String.IsNullOrEmpty(credenciadora.CHAVEREQUISICAO))
                {
                    throw new RuleValidationException($"Chave de requisição não informada na credenciadora '{credenciadora.NOME}'.");
                }
                if (String.IsNullOrEmpty(credenciadora.CODIGOESTABELECIMENTO))
                {
                    throw new RuleValidationException($"Código do estabelecimento não informada na credenciadora '{credenciadora.NOME}'.");
                }
                if (!credenciadora.CODIGOESTABELECIMENTO.VerificarSomenteNumeros())
                {
                    throw new RuleValidationException($"Código do estabelecimento deve possuir apenas digitos numéricos '{credenciadora.NOME} - ({credenciadora.CODIGOESTABELECIMENTO})'");
                }

                GeradorSatMFeComplementar geradorMfeComplementar = new GeradorSatMFeComplementar();

                conteudo = geradorMfeComplementar.GerarDadosEnvioPagamento(config, confignfce, solicpgto, pedido, pos, credenciadora);

                var caminhoServidor = CALVONO.Consumer.Data.Context.DbSetConfigNfceExtensions.RecuperarCaminhoServidor(confignfce);
                respenvio = await neverstoputil.EnviarAsync(conteudo, caminhoServidor);
                if (!respenvio.Success)
                {
                    throw new ResponseException(respenvio);
                }

                response = ProcessarRetornoEnvioPagamento(respenvio.Model, solicpgto);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<String>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<String>(ex);
            }

            if (!response.Success)
            {
                Logger?.WriteInfo($"Solicitação: {codSolictPagto} - Retorno: {respenvio?.Model}");
                Logger?.WriteInfo(conteudo);
                Logger?.WriteResponse(response);
            }
            return response;
        }

        private SingleResponse<String> ProcessarRetornoEnvioPagamento(String retorno, SOLICPAGAMENTOFISCAL solicPgto)
        {
            SingleResponse<String> response;

            Boolean estaAguardandoRetorno = false;

            try
            {
                var retornoMFe = neverstoputil.ProcessarResposta(retorno);
                if (retornoMFe.Count() < 3)
                {
                    throw new RuleValidationException("A ação EnviarPagamento não retornou um valor válido.");
                }

                var nomes = new { IdPagamento = "IdPagamento", Mensagem = "Mensagem", StatusPagamento = "StatusPagamento" };
                var campos = new Dictionary<String, String>();
                campos.Add(nomes.IdPagamento, null);
                campos.Add(nomes.Mensagem, null);
                campos.Add(nomes.StatusPagamento, null);

                var retornoInformacoesIniciais = neverstoputil.ProcessarResposta(retornoMFe[2], "|");

                for (var i = 0; i < campos.Count; i++)
                {
                    var nomecampo = campos.ElementAt(i).Key;
                    var valor = retornoInformacoesIniciais.Where(r => r.StartsWith(nomecampo)).FirstOrDefault();
                    if (!String.IsNullOrEmpty(valor))
                    {
                        campos[nomecampo] = valor.Substring(nomecampo.Length + 1).Trim();
                    }
                }

                if (campos[nomes.StatusPagamento] == "EnviadoAoValidador")
                {
                    estaAguardandoRetorno = true;
                }

                var idPagamentoTemp = campos[nomes.IdPagamento];

                if (String.IsNullOrEmpty(idPagamentoTemp))
                {
                    throw new RuleValidationException("Solicitação não retornou Identificador de Pagamento.\r\nPor favor, verifique o status do Monitor MF-e.");
                }

                var idPagamento = idPagamentoTemp.ToInt32();
                if (idPagamento == 0)
                {
                    throw new RuleValidationException($"Identificador de Pagamento {idPagamento} inválido.");
                }

                if (estaAguardandoRetorno)
                {
                    solicPgto.IDPAGAMENTO = idPagamento;
                }
                else
                {
                    if (solicPgto.IDPAGAMENTOLOCAL == null)
                    {
                        solicPgto.IDPAGAMENTOLOCAL = idPagamento;
                    }
                    else
                    {
                        var valorExtra = new ChaveValor(solicPgto.OBSERVACAO);
                        if (solicPgto.IDPAGAMENTOLOCAL == 0)
                        {
                            valorExtra.Adicionar("IdPgLAnt", solicPgto.IDPAGAMENTOLOCAL.Value);
                            solicPgto.IDPAGAMENTOLOCAL = idPagamento;
                        }
                        else
                        {
                            valorExtra.Adicionar("IdPgL", idPagamento);
                        }
                        solicPgto.OBSERVACAO = valorExtra.ToString();
                    }
                }

                Db.SaveChanges();
                response = new SingleResponse<string>(true, "Solicitação enviada com sucesso!");
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<String>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<String>(ex);
            }

            if (response.Success != true)
            {
                response.Model = retorno;
            }
            return response;
        }

        #endregion

        #region VerificarStatusValidador

        public async Task<SingleResponse<String>> VerificarStatusValidadorAsync(FormasPagamento formaPagto, int codSolictPagto)
        {
            SingleResponse<String> respenvio = null;
            SingleResponse<String> response;
            var conteudo = NAO_DEFINIDO;

            try
            {
                SOLICPAGAMENTOFISCAL solicPgto = await Db.SOLICPAGAMENTOFISCAL.FindAsync(codSolictPagto);

                GeradorSatMFeComplementar geradorMfeComplementar = new GeradorSatMFeComplementar();
                conteudo = geradorMfeComplementar.GerarDadosVerificacaoStatusValidador(config, confignfce, solicPgto);

                var caminhoServidor = CALVONO.Consumer.Data.Context.DbSetConfigNfceExtensions.RecuperarCaminhoServidor(confignfce);
                respenvio = await neverstoputil.EnviarAsync(conteudo, caminhoServidor);
                if (!respenvio.Success)
                {
                    throw new ResponseException(respenvio);
                }

                response = await ProcessarRetornoStatusValidadorAsync(respenvio.Model, formaPagto, solicPgto);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<String>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<String>(ex);
            }

            if (!response.Success)
            {
                Logger?.WriteInfo($"Solicitação: {codSolictPagto} - Retorno: {respenvio?.Model}");
                Logger?.WriteInfo(conteudo);
                Logger?.WriteResponse(response);
            }
            return response;
        }

        private async Task<SingleResponse<String>> ProcessarRetornoStatusValidadorAsync(String retorno, FormasPagamento formaPagto, SOLICPAGAMENTOFISCAL solicPgto)
        {
            SingleResponse<String> response;

            try
            {
                var retornoMFe = neverstoputil.ProcessarResposta(retorno);
                if (retornoMFe.Count() < 3)
                {
                    throw new RuleValidationException("A ação VerificarStatusValidador não retornou um valor válido!");
                }

                var nomes = new
                {
                    CodigoAutorizacao = "CodigoAutorizacao",
                    ValorPagamento = "ValorPagamento",
                    IdPagamento = "IdFila",
                    Adquirente = "InstituicaoFinanceira",
                    NroParcela = "Parcelas",
                    NsuTransacao = "CodigoPagamento",
                    Bandeira = "Tipo"
                };

                var campos = new Dictionary<String, String>();
                campos.Add(nomes.CodigoAutorizacao, null);
                campos.Add(nomes.ValorPagamento, null);
                campos.Add(nomes.IdPagamento, null);
                campos.Add(nomes.Adquirente, null);
                campos.Add(nomes.NroParcela, null);
                campos.Add(nomes.NsuTransacao, null);
                campos.Add(nomes.Bandeira, null);

                var retornoIformacoesIniciais = neverstoputil.ProcessarResposta(retornoMFe[2], "|");

                for (var i = 0; i < campos.Count; i++)
                {
                    var nomecampo = campos.ElementAt(i).Key;
                    var valor = retornoIformacoesIniciais.Where(r => r.StartsWith(nomecampo)).FirstOrDefault();
                    if (!String.IsNullOrEmpty(valor))
                    {
                        campos[nomecampo] = valor.Substring(nomecampo.Length + 1).Trim();
                    }
                }

                var codigoAutorizacao = campos[nomes.CodigoAutorizacao];
                var valorPagamento = campos[nomes.ValorPagamento].ToDecimalOrNullFromEnUs(2, true);

                if (String.IsNullOrEmpty(codigoAutorizacao) || codigoAutorizacao.Contains("queue item"))
                {
                    throw new RuleValidationException("Não foi possível obter as informações do pagamento!");
                }

                if (valorPagamento == null || valorPagamento == 0)
                {
                    throw new RuleValidationException("Não foi possível converter o valor do pagamento!");
                }

                PagamentoInfoModel pagtoModel = new PagamentoInfoModel
                {
                    CodigoCaixa = clsParametros.CodigoCaixaAberto,
                    CodigoPedido = solicPgto.CODPEDIDO,
                    CodSolicPagtoFiscal = solicPgto.CODIGO,
                    CodigoFormaPagamento = (int)formaPagto,
                    Valor = valorPagamento.GetValueOrDefault(),
                    NumeroAutorizacao = campos[nomes.CodigoAutorizacao],
                    NsuTransacao = campos[nomes.NsuTransacao].ToInt64OrNull(),
                    NroParcelas = campos[nomes.NroParcela].ToInt16OrNull(),
                    Adquirente = campos[nomes.Adquirente],
                    Bandeira = campos[nomes.Bandeira],
                    Observacao = "Integração POS"
                };

                var respPagto = srvPagamento.AdicionarPagamento(pagtoModel);
                if (!respPagto.Success)
                {
                    throw new ResponseException(respPagto);
                }

                response = new SingleResponse<String>(true, "Retorno do StatusValidador obtido com sucesso!");
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<String>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<String>(ex);
            }

            if (response.Success != true)
            {
                response.Model = retorno;
            }
            return await Task.FromResult(response);
        }

        #endregion

        #region SolicitarRespostaFiscal

        public async Task<SingleResponse<String>> SolicitarRespostaFiscalAsync(int codigo)
        {
            SingleResponse<String> respenvio = null;
            SingleResponse<String> response;
            var conteudo = NAO_DEFINIDO;

            try
            {
                var solicPgto = Db.SOLICPAGAMENTOFISCAL.Include("PEDIDOS").Include("PEDIDOS.NFCE").Include("POS").Include("POS.CREDENCIADORACARTAO").Include("PAGAMENTOS").Where(r => r.CODIGO == codigo).FirstOrDefault();
                var nfce = solicPgto.PEDIDOS.NFCE.FirstOrDefault();
                var pagto = solicPgto.PAGAMENTOS.FirstOrDefault();
                var credenciador = solicPgto.POS.CREDENCIADORACARTAO;

                var danfe = ObterDanfe(nfce);

                Services.Fiscal.NFCe.Geradores.GeradorSatMFeComplementar geradorMfeComplementar = new Geradores.GeradorSatMFeComplementar();
                conteudo = geradorMfeComplementar.GerarDadosRespostaFiscal(config, confignfce, solicPgto, nfce, credenciador, pagto, danfe);

                var caminhoServidor = CALVONO.Consumer.Data.Context.DbSetConfigNfceExtensions.RecuperarCaminhoServidor(confignfce);
                respenvio = await neverstoputil.EnviarAsync(conteudo, caminhoServidor);
                if (!respenvio.Success)
                {
                    throw new ResponseException(respenvio);
                }

                response = ProcessarRetornoRespostaFiscalAsync(respenvio.Model, solicPgto);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<String>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<String>(ex);
            }

            if (!response.Success)
            {
                Logger?.WriteInfo($"Solicitação: {codigo} - Retorno: {respenvio?.Model}");
                Logger?.WriteInfo(conteudo);
                Logger?.WriteResponse(response);
            }
            return response;
        }

        private SingleResponse<String> ProcessarRetornoRespostaFiscalAsync(String retorno, SOLICPAGAMENTOFISCAL solicPgto)
        {
            SingleResponse<String> response = null;

            try
            {
                var retornoMFe = neverstoputil.ProcessarResposta(retorno);
                if (retornoMFe.Count() < 3)
                {
                    throw new RuleValidationException("A ação VerificarStatusValidador não retornou um valor válido!");
                }

                var nomes = new
                {
                    IDRespostaFiscal = "IDRespostaFiscal",
                    Retorno = "retorno"
                };

                var campos = new Dictionary<String, String>();
                campos.Add(nomes.IDRespostaFiscal, null);
                campos.Add(nomes.Retorno, null);

                var retornoInformacoesIniciais = neverstoputil.ProcessarResposta(retornoMFe[2], "|");

                for (var i = 0; i < campos.Count; i++)
                {
                    var nomecampo = campos.ElementAt(i).Key;
                    var valor = retornoInformacoesIniciais.Where(r => r.StartsWith(nomecampo)).FirstOrDefault();
                    if (!String.IsNullOrEmpty(valor))
                    {
                        campos[nomecampo] = valor.Substring(nomecampo.Length + 1).Trim();
                    }
                }

                int codRespostaFiscal = 0;

                var codigoRespostaFiscalTmp = campos[nomes.IDRespostaFiscal];
                if (!Int32.TryParse(codigoRespostaFiscalTmp, out codRespostaFiscal))
                {
                    Logger?.WriteInfo($"Resposta fiscal (IDRespostaFiscal): '{codigoRespostaFiscalTmp ?? "nulo"}'");

                    codigoRespostaFiscalTmp = campos[nomes.Retorno];
                    if (!Int32.TryParse(codigoRespostaFiscalTmp, out codRespostaFiscal))
                    {
                        Logger?.WriteInfo($"Resposta fiscal (Retorno): '{codigoRespostaFiscalTmp ?? "nulo"}'");
                        throw new RuleValidationException("Não foi possível obter as informações da resposta fiscal!");
                    }
                }

                if (codRespostaFiscal == 0)
                {
                    throw new RuleValidationException("Não foi possível obter o código da resposta fiscal válido.");
                }

                solicPgto.IDRESPOSTAFISCAL = codRespostaFiscal;

                Db.SaveChanges();
                response = new SingleResponse<String>(true, "Retorno do StatusValidador obtido com sucesso!");
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<String>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<String>(ex);
            }

            if (response.Success != true)
            {
                response.Model = retorno;
            }
            return response;
        }

        #endregion

        #region FinalizarProcessoFiscal

        public async Task<SingleResponse<String>> FinalizarProcessoFscal(int codigoPedido)
        {
            SingleResponse<String> response;

            try
            {
                var solicPgtos = Db.SOLICPAGAMENTOFISCAL.Where(r => r.CODPEDIDO == codigoPedido).ToList();
                foreach (var solicPgto in solicPgtos)
                {
                    if (solicPgto.PAGAMENTOS.Listar().Count() != 0)
                    {
                        if (solicPgto.IDPAGAMENTO == null || solicPgto.IDPAGAMENTO == 0)
                        {
                            // Informar pagamento
                            response = await EnviarSolicitacaoPagamentoAsync(solicPgto.CODIGO, true);
                            if (!response.Success)
                            {
                                return response;
                            }
                        }

                        if (solicPgto.IDRESPOSTAFISCAL == null)
                        {
                            if (solicPgto.IDPAGAMENTO == null)
                            {
                                response = new SingleResponse<String>(false, "Impossível obter a resposta fiscal do pagamento.");
                                return response;
                            }

                            response = await SolicitarRespostaFiscalAsync(solicPgto.CODIGO);
                            if (!response.Success)
                            {
                                return response;
                            }
                        }
                    }
                }

                response = new SingleResponse<String>(true, "Ação FinalizarProcessoFscal executada com sucesso!");
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<String>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<String>(ex);
            }

            return response;
        }

        #endregion

        #region Métodos auxiliares

        private String ObterDanfe(NFCE nfce)
        {
            var consultachave = new ConsultaChaveModel() { Cnpj = config.CNPJ, ChaveAcesso = nfce.CHAVEACESSO };
            var danfe = new NeverStop(CALVONO.Consumer.Data.Context.DbSetConfigNfceExtensions.RecuperarCaminhoServidor(confignfce)).SolicitarConteudoNota(consultachave, "TEXTO");
            var danfeformatado = RemoverQuebraLinha(danfe);
            return String.Concat("<![CDATA[ ", danfeformatado, " ]]>");
        }

        private String RemoverQuebraLinha(String texto)
        {
            var linhas = texto.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var apenaslinha = "";
            var sb = new StringBuilder();
            foreach (var linha in linhas)
            {
                apenaslinha = String.Concat(linha.RemoverAcentuacao().RemoverNaoAscii(""));
                if (apenaslinha.Length < 48)
                {
                    apenaslinha = String.Concat(apenaslinha, new String(' ', 48 - apenaslinha.Length));
                }
                sb.Append(apenaslinha);
            }
            return sb.ToString();
        }

        #endregion

        #region Novos métodos

        public SingleResponse<Int32> CriarSolicitacao(Services.Financeiro.MeiosPagamento meio, Int32 codPedido, Decimal valor, Int32? codPos)
        {
            SingleResponse<Int32> response;
            try
            {
                var novaSolicPagtoFiscal = Db.SOLICPAGAMENTOFISCAL.Create();
                novaSolicPagtoFiscal.DATAHORA = DateTime.Now;
                novaSolicPagtoFiscal.CODPEDIDO = codPedido;

                if (confignfce.AMBIENTE.In(2, 0) && meio == Services.Financeiro.MeiosPagamento.Dinheiro)
                {
                    Random rnd = new Random();
                    Int32 codigopos = rnd.Next(1000, 9999);
                    ChaveValor chave = new ChaveValor();
                    chave.Adicionar("SerialPOS", codigopos);
                    novaSolicPagtoFiscal.OBSERVACAO = chave.ToString();
                }

                novaSolicPagtoFiscal.VALOR = valor;
                novaSolicPagtoFiscal.CODPOS = codPos.Value;
                novaSolicPagtoFiscal.IDPAGAMENTO = null;
                novaSolicPagtoFiscal.IDPAGAMENTOLOCAL = null;
                novaSolicPagtoFiscal.IDRESPOSTAFISCAL = null;

                novaSolicPagtoFiscal.VALORICMS = CalcularBase(novaSolicPagtoFiscal.CODPEDIDO);

                Db.SOLICPAGAMENTOFISCAL.Add(novaSolicPagtoFiscal);
                Db.SaveChanges();

                response = new SingleResponse<Int32>(novaSolicPagtoFiscal.CODIGO);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<Int32>(ex, "Erro ao criar solicitação.");
            }
            return response;
        }

        private Decimal CalcularBase(Int32 codPedido)
        {
            var calculadora = new CalculadoraFiscalService(null, Db);
            return calculadora.SomarBaseCalculoIcms(codPedido);
        }

        public SingleResponse<Int32?> VerificarPagamentosNaoFinalizados(int codPedido)
        {
            SingleResponse<Int32?> response;
            try
            {
                Int32? codigo = null;
                foreach (var item in Db.SOLICPAGAMENTOFISCAL.Include("PAGAMENTOS").Where(r => r.CODPEDIDO == codPedido).OrderBy(r => r.CODIGO).ToList())
                {
                    if (item.PAGAMENTOS.Count() == 0)
                    {
                        codigo = item.CODIGO;
                        break;
                    }
                }
                response = new SingleResponse<Int32?>(codigo);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<Int32?>(ex, "Erro ao verificar pagamentos não finalizados.");
            }
            return response;
        }

        public SingleResponse<SolicitacaoPagamentoViewModel> SelecionarSolicitacao(Int32 codigo)
        {
            SingleResponse<SolicitacaoPagamentoViewModel> response;

            try
            {
                var results = Db.SOLICPAGAMENTOFISCAL.Include("PAGAMENTOS").Where(r => r.CODIGO == codigo).FirstOrDefault();
                if (results == null)
                {
                    throw new RuleValidationException(String.Format(Resources.Services.PadraoRes.NaoLocalizado, codigo));
                }

                response = new SingleResponse<SolicitacaoPagamentoViewModel>(
                    new SolicitacaoPagamentoViewModel()
                    {
                        Codigo = results.CODIGO,
                        CodigoPedido = results.CODPEDIDO,
                        Valor = results.VALOR,
                        MeioPagamento = Services.Financeiro.MeiosPagamento.Pos,
                        CodigoPos = results.CODPOS,
                        PossuiIDPagamento = (results.IDPAGAMENTO.HasValue),
                        PossuiIDPagamentoLocal = (results.IDPAGAMENTOLOCAL.HasValue),
                        PossuiPagamento = results.PAGAMENTOS.Count() > 0
                    }
                );
            }
            catch (RuleValidationException ex)
            {
                Logger?.WriteError(ex.Message);
                response = new SingleResponse<SolicitacaoPagamentoViewModel>(false, ex.Message);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<SolicitacaoPagamentoViewModel>(ex, "Erro ao selecionar solicitação.");
            }

            return response;
        }    
        #endregion
    }
}
