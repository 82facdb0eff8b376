/*
 * Manages the single Connect configuration record and the synchronization state of the local
 * database. It checks and assigns the Connect identifier, sets the base version, stamps sync
 * start, finish and deletion-request times, and resets synchronization per table. Most public
 * methods catch their own exceptions and return a response object instead of throwing, logging
 * through Logger when one is present. Updates to the configuration follow one pattern: fetch the
 * first CONNECTCONFIG row, throw DBKeyNotFoundException if there is none, set fields, then call
 * Atualizar. Several operations also write a general log entry through a service from SrvFactory
 * and stop with an error response if that write fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.Common.Db;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.RepositoriesCmd.ConnectCmd;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Connect;
using Consumer.ServiceAbstractions.Services.Connect.ConnectModels;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.LogGeralModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Connect
{
	/// <summary>
	/// Reaches all data through the Options units and SrvFactory, and writes diagnostics through
	/// Logger, which may be null.
	/// </summary>
	public class ConnectService : ServiceUnit, IConnectService
    {
		#region Métodos

		/// <summary>
		/// Reports true when no identifier exists anywhere. The command layer is asked first and
		/// the configuration repository only as a fallback; null and empty both count as missing.
		/// Example: the command returns "" and the configuration returns "abc", so the result is
		/// false.
		/// </summary>
		public SingleResponse<bool?> VerificarIdVazio()
		{
            try
            {
                String guid = Options.CmdUnit.ConnectCmd.SelecionarId();
                // Caso não encontre o id, busca na configuração do Connect
                if (String.IsNullOrEmpty(guid))
                    guid = Options.Unit.ConnectConfig.SelecionarId();
                
                return new SingleResponse<bool?>(String.IsNullOrEmpty(guid));
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // The response is built from the exception, so callers get an error response
                // instead of a true or false value.
                return new SingleResponse<bool?>(ex);
            }
        }

		/// <summary>
		/// The GUID is generated before the write so that the log text can name it. The new GUID is
		/// returned even when the update affected no rows.
		/// </summary>
		public IExecutionResponse AtribuirIdentificador(AtribuicaoIdentificadorParam param)
		{
            try
            {
                Guid novoGuid = Guid.NewGuid();

                // Informações para log
                String guidAtual = Options.Unit.ConnectConfig.SelecionarId();
                // Builds a suffix shared by the general log and the info log; a null current
                // identifier is shown as Siglas.NaoDefinido.
                String strLog = $" ({param.Origem}): de '{guidAtual ?? Siglas.NaoDefinido}' para '{novoGuid}'";
                // The gestor part is added only when at least one code is set. With both codes
                // null, the message covers only the GUID change.
                if (param.CodigoGestorAtual != null || param.CodigoGestorNovo != null)
                    strLog += $" - CodigoGestor: de '{param.CodigoGestorAtual.ToStringOrNull() ?? Siglas.NaoDefinido}' para '{param.CodigoGestorNovo}' ";

                int? linhasAfetadas = Options.CmdUnit.ConnectCmd.AtribuirIdentificador(novoGuid);
                // The count is nullable; a null or 0 result makes this comparison false, so no
                // general log entry is written.
                if (linhasAfetadas > 0)
                {
                    var paramLogGeral = new NovoLogParam
                    {
                        Origem = "Connect",
                        CodigoOrigem = default,
                        Descricao = $"GUID Connect alterado{strLog}"
                    };

                    var logGeralSrv = SrvFactory.CriarLogGeralService();
                    // If the log service reports failure, ThrowWhenFalse sends control to a catch
                    // block, so the caller gets an error response even though the identifier
                    // update has already run.
                    logGeralSrv.Criar(paramLogGeral).ThrowWhenFalse();
                }
                
                // Written whether or not any rows were affected.
                Logger?.WriteInfo($"Atribuição de identificador solicitada{strLog}");
                
                return new SingleResponse<Guid?>(novoGuid);
            }
            catch (ResponseException resEx)
            {
                Logger?.WriteResponse(resEx.Response);
                return new SingleResponse<Guid?>(resEx);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<Guid?>(ex);
            }
        }

		public ListResponse<PendenciaSincronizacaoInfo> ListarPendencias()
		{
            try
            {
                return new ListResponse<PendenciaSincronizacaoInfo>(Options.CmdUnit.ConnectCmd.ListarPendencias());
            }
            catch (ResponseException resEx)
            {
                Logger?.WriteResponse(resEx.Response);
                return new ListResponse<PendenciaSincronizacaoInfo>(resEx);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<PendenciaSincronizacaoInfo>(ex);
            }
        }

		public SingleResponse<bool> VerificarSincronizacaoPendente()
		{
            try
            {
                // An empty pending list yields false; a single entry with QuantidadePendente above
                // zero yields true.
                return new SingleResponse<bool>(Options.CmdUnit.ConnectCmd.ListarPendencias().Any(r => r.QuantidadePendente > 0));
            }
            catch (ResponseException resEx)
            {
                Logger?.WriteResponse(resEx.Response);
                return new SingleResponse<bool>(resEx);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Unlike the other catch, this response is built from false and a fixed message
                // instead of from the exception.
                return new SingleResponse<bool>(false, "Não foi possível verificar as sincronizações pendentes.");
            }
        }

		/// <summary>
		/// With SomenteNulo set, an existing VERSAOBASE is left unchanged: only an alert is logged,
		/// and the method still returns success.
		/// </summary>
		public IExecutionResponse AtualizarVersaoBase(AtualizacaoBaseParam param)
		{
            bool paramOk = true;

            try
            {
                var efOptions = new EFSelectOptions<CONNECTCONFIG>(true);

                CONNECTCONFIG entity = Options.Unit.ConnectConfig.GetFirst(efOptions);
                if (entity == null)
                    throw new DBKeyNotFoundException("Configuração do Connect indisponível.");

                if (param.SomenteNulo)
                {
                    if (entity.VERSAOBASE != null)
                        paramOk = false;
                }

                if (paramOk)
                {
                    entity.VERSAOBASE = param.Versao;
                    // Clearing the last completed sync means the new version starts with no
                    // recorded full synchronization until RegistrarTerminoSincronizacao stamps it
                    // again.
                    entity.ULTIMASINCRONIZACAOCOMPLETA = null; // REMOVE AS INFORMAÇÕES DE SINCRONIZAÇÃO ANTERIORES

                    Options.Unit.ConnectConfig.Atualizar(entity);
                }
                else
                {
                    Logger?.WriteAlert(String.Format("Versão da base já preenchida com {0}.", entity.VERSAOBASE));
                }
                
                // Success is returned both when the version was written and when it was skipped.
                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                // Every failure, including a missing configuration row, is reduced to the same
                // fixed message.
                Logger?.WriteException(ex);
                return new ExecutionResponse(false, "Não foi possível parametrizar a nova vesão do Connect.");
            }
        }

		public IExecutionResponse RegistrarInicioSincronizacao()
		{
            try
            {
                // The time comes from the database server, so the stamp does not depend on the
                // local machine's clock.
                DateTime dtAtual = Options.Unit.Db.ObterDataHoraServidor();

                EFSelectOptions<CONNECTCONFIG> efOptions = new EFSelectOptions<CONNECTCONFIG>(true);

                CONNECTCONFIG entity = Options.Unit.ConnectConfig.GetFirst(efOptions);
                if (entity == null)
                    throw new DBKeyNotFoundException("Configuração do Connect indisponível.");

                entity.SINCRONIZACAOINICIADAEM = dtAtual;

                Options.Unit.ConnectConfig.Atualizar(entity);

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(false, "Ocorreu um erro ao registrar iniício da sincronização.");
            }
        }

		/// <summary>
		/// Sets ULTIMASINCRONIZACAOCOMPLETA, the field that AtualizarVersaoBase clears.
		/// </summary>
		public IExecutionResponse RegistrarTerminoSincronizacao()
		{
            try
            {
                DateTime dtAtual = Options.Unit.Db.ObterDataHoraServidor();

                EFSelectOptions<CONNECTCONFIG> efOptions = new EFSelectOptions<CONNECTCONFIG>(true);

                CONNECTCONFIG entity = Options.Unit.ConnectConfig.GetFirst(efOptions);
                if (entity == null)
                    throw new DBKeyNotFoundException("Configuração do Connect indisponível.");

                entity.ULTIMASINCRONIZACAOCOMPLETA = dtAtual;

                Options.Unit.ConnectConfig.Atualizar(entity);

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(false, "Ocorreu um erro ao registrar o término da sincronização.");
            }
        }

		/// <summary>
		/// With preencher true, the current server time is stored and logged as "Requisitar". With
		/// false, the field is cleared to null and logged as "Remover", and the log entry's Momento
		/// is then null too.
		/// </summary>
		public IExecutionResponse AtualizarSolicitacaoExclusao(bool preencher)
		{
			try
			{
				DateTime? dtAtual = null;
				string tipoAcao = "Remover";
				if (preencher)
				{
					dtAtual = Options.Unit.Db.ObterDataHoraServidor();
					tipoAcao = "Requisitar";
				}

				EFSelectOptions<CONNECTCONFIG> efOptions = new EFSelectOptions<CONNECTCONFIG>(true);

				CONNECTCONFIG entity = Options.Unit.ConnectConfig.GetFirst(efOptions);
				if (entity == null)
					throw new DBKeyNotFoundException("Configuração do Connect indisponível.");

				entity.SOLICITACAOEXCLUSAOEM = dtAtual;

				Options.Unit.ConnectConfig.Atualizar(entity);

				// Registra log de geral
				var paramLogGeral = new NovoLogParam
				{
					Origem = "Connect",
					CodigoOrigem = default,
					Momento = dtAtual,
					Descricao = $"Exclusão GUID {entity.DATABASEID} - {tipoAcao}"
				};

				var logGeralSrv = SrvFactory.CriarLogGeralService();
				// This runs after Atualizar, so a failed log write returns an error even though
				// the configuration change was already saved.
				logGeralSrv.Criar(paramLogGeral).ThrowWhenFalse();

				return new ExecutionResponse();
			}
			catch (ResponseException resEx)
			{
				Logger?.WriteResponse(resEx.Response);
				return resEx.Response.ToExecutionResponse();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new ExecutionResponse(false, "Ocorreu um erro ao registrar a solicitação de exclusão do Connect.");
			}
		}

		/// <summary>
		/// Each call builds a new dictionary. The keys are the table identifiers passed to
		/// InicializarSincronizacao and the values are display labels.
		/// </summary>
		public Dictionary<String, String> ListarOpcoesRefazer()
			=> CriarListaOpcoesInternal();

		private Dictionary<String, String> CriarListaOpcoesInternal()
		{
            return new Dictionary<String, String>
            {
                { "Caixa", "Caixa" },
                { "CaixaOperacao", "Caixa Operação" },
                { "Campanha", "Campanha" },
                { "CampanhaContato", "Campanha - Contato" },
                { "CampanhaExtrato", "Campanha - Extrato" },
                { "CategoriaContas", "Categoria da Conta" },
                { "Etiquetas", "Categoria" },
                { "ClienteOrigem", "Cliente Origem" },
                { "Contatos", "Cliente/Colaborador" },
                { "Config", "Config" },
                { "CONTASBANCARIAS", "Conta Bancária" },
                { "CONTACORRENTE", "Conta Corrente - Fiado" },
                { "CONTASPAGAR", "Contas à Pagar" },
                { "COZINHAS", "Cozinha" },
                { "ESTOQUEMOVIMENTACAO", "Movimentação do Estoque" },
                { "FORMASPAGAMENTO", "Formas de Pagamento" },
                { "FORNECEDORES", "Fornecedor" },
                { "OPERADORACARTAO", "Operadora de Cartão" },
                { "PAGAMENTOS", "Pagamento" },
                { "PEDIDOS", "Pedido" },
                { "ITENSPEDIDO", "Itens do Pedido" },
                { "PRODUTOS", "Produto" },
                { "PRODUTODETALHE", "Produto Detalhes" },
                { "PRODUTOPERSONALIZADO", "Produto Personalizado" },
                { "PRODUTOTAMANHO", "Produto Tamanho" },
                { "PROMOCAO", "Promoção" },
                { "PROMOCAOAGENDA", "Promoção Agenda" },
                { "PROMOCAOPRODUTODETALHE", "Promoção Produto" },
                { "TAXAENTREGA", "Taxa de Entrega" },
                { "USUARIOS", "Usuário" },
            };
        }

        /// <summary>
        /// Each table is handled on its own: a failure is logged with the table name and counted,
        /// and the loop goes on. Example: three tables where one throws leaves two initialized and
        /// returns 1. An empty array returns 0.
        /// </summary>
        private Int32 RefazerSincronizacaoInternal(String[] tabelas)
        {
            Int32 qtdErros = 0;
            foreach (String tabela in tabelas)
            {
                try
                {
                    Options.CmdUnit.ConnectCmd.InicializarSincronizacao(tabela);
                }
                catch (Exception ex)
                {
                    Logger?.WriteAlert($"Tabela: {tabela}");
                    Logger?.WriteException(ex);
                    qtdErros++;
                }
            }
            return qtdErros;
        }

		/// <summary>
		/// The requested names are not checked against ListarOpcoesRefazer and go straight to the
		/// command layer.
		/// </summary>
		public IExecutionResponse RefazerSincronizacao(String[] tabelas)
		{
			var paramLog = new NovoLogParam
			{
				Origem = "Connect",
				CodigoOrigem = default
			};
			try
			{
				var logGeralSrv = SrvFactory.CriarLogGeralService();
				String concatenado = FormatacaoHelper.Concatenar(tabelas, ",");
				// The joined names are logged first, in the pieces returned by Dividir(255).
				// CodigoOrigem starts at its default and rises by one per piece to number them. A
				// failed log write ends the method before any table is reset.
				foreach (String strLog in $"Refazer sincronização: {concatenado}".Dividir(255))
				{
					paramLog.Descricao = strLog;
					logGeralSrv.Criar(paramLog).ThrowWhenFalse();
					paramLog.CodigoOrigem++;
				}

				Int32 qtdErros = RefazerSincronizacaoInternal(tabelas);
				// Any nonzero count makes the whole call fail, even though the other tables were
				// already reset.
				if (qtdErros == 0)
					return new ExecutionResponse(true, PadraoRes.OperacaoRealizadaSucesso);
				else
				{
					Logger?.WriteAlert(String.Format(ConnectServiceRes.OcorreramErrosAtualizacao, qtdErros));
					return new ExecutionResponse(false, "Ocorreram erros ao refazer a sincronização do Connect.");
				}
			}
			catch (ResponseException resEx)
			{
				Logger?.WriteResponse(resEx.Response);
				return resEx.Response.ToExecutionResponse();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new ExecutionResponse(false, "Ocorreu um erro ao refazer a sincronização.");
			}
		}

		/// <summary>
		/// Resets every table in the option list, after writing a single log entry. A null
		/// description is shown as Siglas.NaoDefinido.
		/// </summary>
		public IExecutionResponse RefazerTodaSincronizacao(String descricaoComplementar)
		{
			try
			{
				var paramLog = new NovoLogParam
				{
					Origem = "Connect",
					CodigoOrigem = default,
					Descricao = $"Refazer toda sincronização: {descricaoComplementar ?? Siglas.NaoDefinido}"
				};

				var logGeralSrv = SrvFactory.CriarLogGeralService();
				logGeralSrv.Criar(paramLog).ThrowWhenFalse();

				// Uses the keys rather than the labels, because the keys are what
				// InicializarSincronizacao receives.
				String[] tabelas = CriarListaOpcoesInternal().Keys.ToArray();
				Int32 qtdErros = RefazerSincronizacaoInternal(tabelas);
				if (qtdErros == 0)
					return new ExecutionResponse(true, PadraoRes.OperacaoRealizadaSucesso);
				else
				{
					Logger?.WriteAlert(String.Format(ConnectServiceRes.OcorreramErrosAtualizacao, qtdErros));
					return new ExecutionResponse(false, "Ocorreram erros ao refazer a sincronização do Connect.");
				}
			}
			catch (ResponseException resEx)
			{
				Logger?.WriteResponse(resEx.Response);
				// The carried response is converted and returned, so the caller sees the log
				// service's failure rather than a generic message.
				return resEx.Response.ToExecutionResponse();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new ExecutionResponse(false, "Ocorreu um erro ao refazer toda a sincronização.");
			}
		}

		#endregion
    }
}
