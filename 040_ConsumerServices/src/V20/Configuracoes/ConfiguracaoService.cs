/*
 * Reads and writes the program's configuration, which lives in parameter rows (text values keyed
 * by a ParametrosEnum member's Parametro) and in a few single-row tables: the general config, the
 * NFC-e config, the order-password config and per-machine local config. CriarParametros seeds or
 * refreshes the parameter rows. The Salvar overloads turn a value into text and overwrite a row
 * that must already exist. The RetornarConfig methods build typed configuration objects by
 * converting stored text through RetornarConfiguracaoInternal and combining it with columns mapped
 * from the single-row tables. Every public method opens its own unit with UnitUtils.Create, turns
 * any exception into a response object instead of letting it escape, and disconnects in finally.
 */
using System.Linq;

namespace Consumer.Services.V20.Configuracoes
{
	using System;
	using CALVONO.Common;
	using CALVONO.Common.Fiscal;
	using CALVONO.Consumer.Data.Entities;
	using System.Collections.Generic;
	using System.Data;
	using Consumer;
	using Consumer.CommonObjects;
	using Consumer.CommonObjects.Responses;
	using Consumer.ServiceAbstractions.Services;
	using Consumer.ServiceAbstractions.Services.Configuracoes;
	using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
	using Consumer.Common.Db;
	using Consumer.Resources.Services;
	using Consumer.Utils.Extensions.Responses;
	using Consumer.Utils.Extensions.Logging;
	using Consumer.Abstractions.Data.V2.Repositories;
	using Consumer.ServiceAbstractions.Services.ChatBots;

	/// <summary>
	/// Serviço de Configuração
	/// </summary>
	public class ConfiguracaoService : HubService, IConfiguracaoService
	{
		#region Criar Parametro
		/// <summary>
		/// Brings one parameter row in line with its ParametrosEnum definition. isAdd is
		/// three-state: true means insert, false means update, and null means the row already
		/// matches, so nothing is written. On an existing row the stored value is never touched,
		/// except that an empty boolean value is filled with the default. That way a value the user
		/// saved survives a later run of CriarParametros.
		/// </summary>
		private void CriarParametroInternal(IUnitOptions options, ParametrosEnum config)
		{
			bool? isAdd = null;
			// Existing rows are found by the Parametro key only, so a parameter whose group or
			// description changed in ParametrosEnum is updated in place rather than duplicated.
			var configNova = options.Unit.Configuracao.SelecionarConfiguracao(config.Parametro);
			if (configNova != null)
			{
				// Group and description always follow the definition, so editing either of them in
				// ParametrosEnum changes the stored row on the next run.
				if (configNova.GRUPO != config.Grupo || configNova.DESCRICAO != config.Descricao)
				{
					configNova.GRUPO = config.Grupo;
					configNova.DESCRICAO = config.Descricao;
					isAdd = false;
				}

				// Only rows whose stored type reads "boolean" (in any case) get a default
				// back-filled. An empty value of any other type stays empty, and later typed reads
				// of that row will fail to convert.
				if (string.IsNullOrEmpty(configNova.VALOR) && configNova.TIPO.ToLower() == "boolean")
				{
					configNova.VALOR = config.ValorDefault;
					isAdd = false;
				}
			}
			else if (configNova == null)
			{
				configNova = new CONFIGURACAO();
				configNova.PARAMETRO = config.Parametro;
				configNova.GRUPO = config.Grupo;
				configNova.DESCRICAO = config.Descricao;
				configNova.VALOR = config.ValorDefault;
				// The type text is derived from config.Tipo. For example, a Tipo whose text is
				// "System.Boolean" becomes "boolean", which is the spelling the back-fill check
				// above compares against.
				configNova.TIPO = config.Tipo.ToString().Replace("System.", "").ToLower();
				// Creation time comes from the local clock, while SalvarInternal takes its update
				// time from ObterDataHora on the command unit.
				configNova.DATAINSERT = DateTime.Now;
				isAdd = true;
			}

			// Validation runs even when isAdd is null. An existing row that fails validation
			// therefore throws here although nothing would have been written.
			configNova.GetValidationResponse().ThrowWhenFalse();
			if (isAdd == true)
				options.Unit.Configuracao.Add(configNova);
			else if (isAdd == false)
				options.Unit.Configuracao.Modify(configNova);
		}

		/// <summary>
		/// Criar parametro caso não exista
		/// </summary>
		/// <returns></returns>
		public IExecutionResponse CriarParametros()
		{
			// paramConfig always holds the parameter being processed, so the catch block can log
			// which one failed.
			ParametrosEnum paramConfig = null;
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// Walks every member that Enumeration.GetAll yields for ParametrosEnum, so adding
				// a member there is enough for its row to be created on the next call.
				foreach (ParametrosEnum param in CALVONO.Common.Enumeration.GetAll<ParametrosEnum>())
				{
					paramConfig = param;

					// A failure stops the loop at this parameter. Parameters earlier in the
					// sequence have already gone through Add or Modify on the same unit.
					CriarParametroInternal(options, param);
				}

				return new ExecutionResponse();
			}
			catch (Exception ex)
			{
				// The exception is logged first and the failing parameter's key after it. The
				// caller only gets the generic message.
				Logger?.WriteException(ex);
				if (paramConfig != null)
					Logger?.WriteInfo(paramConfig.Parametro.ToString());
				return new ExecutionResponse(false, "Ocorreu um erro ao criar os parâmetros.");
			}
			finally
			{
				// options is still null if UnitUtils.Create itself threw, hence the
				// null-conditional call. Each public method in this class follows this same open,
				// try, disconnect-in-finally pattern.
				options?.Disconnect();
			}
		}
		#endregion

		#region Salvar
		/// <summary>
		/// Overwrites the value of an existing parameter row. The text is stored as given: it is
		/// not checked against the row's TIPO, so a later typed read can fail on it.
		/// </summary>
		private void SalvarInternal(IUnitOptions options, ParametrosEnum config, String valor)
		{

			var configNova = options.Unit.Configuracao.SelecionarConfiguracao(config.Parametro);

			// Salvar never creates rows. A parameter must already have been created by
			// CriarParametros, otherwise the save fails with DBKeyNotFoundException and the caller
			// gets ErroAoSalvar.
			if (configNova == null)
				throw new DBKeyNotFoundException(config.Parametro);

			configNova.VALOR = valor;
			configNova.DATAUPDATE = options.CmdUnit.DbCmd.ObterDataHora();

			// Entity validation is the only check on valor before Modify is called.
			configNova.GetValidationResponse().ThrowWhenFalse();
			options.Unit.Configuracao.Modify(configNova);
		}

		/// <summary>
		/// Atualizar configuração
		/// </summary>
		/// <param name="config"></param>
		/// <param name="valor"></param>
		/// <returns></returns>
		public IExecutionResponse Salvar(ParametrosEnum config, string valor)
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				SalvarInternal(options, config, valor);
				return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				// Unlike CriarParametros, the response carries the exception itself together with
				// the standard save-error text.
				return new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Atualizar configuração
		/// </summary>
		/// <param name="config"></param>
		/// <param name="valor"></param>
		/// <returns></returns>
		public IExecutionResponse Salvar(ParametrosEnum config, bool valor)
		{
			IUnitOptions options = null;

			try
			{
				// bool.ToString gives "True" or "False", which Convert.ChangeType parses back when
				// the value is read as bool.
				var strValor = valor.ToString();

				options = UnitUtils.Create(Logger, DbSettings);
				SalvarInternal(options, config, strValor);
				return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Atualizar configuração
		/// </summary>
		/// <param name="config"></param>
		/// <param name="valor"></param>
		/// <returns></returns>
		public IExecutionResponse Salvar(ParametrosEnum config, int valor)
		{
			IUnitOptions options = null;

			try
			{
				// The number is written with ToString and read back with Convert.ChangeType. Both
				// follow the current culture, so reading back needs the same culture as writing.
				var strValor = valor.ToString();

				options = UnitUtils.Create(Logger, DbSettings);
				SalvarInternal(options, config, strValor);
				return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Atualizar configuração
		/// </summary>
		/// <param name="config"></param>
		/// <param name="valor"></param>
		/// <returns></returns>
		public IExecutionResponse Salvar(ParametrosEnum config, long valor)
		{
			IUnitOptions options = null;

			try
			{
				// Same text round trip as the int overload. Reading a stored long as int later
				// overflows when it falls outside the Int32 range.
				var strValor = valor.ToString();

				options = UnitUtils.Create(Logger, DbSettings);
				SalvarInternal(options, config, strValor);
				return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
			}
			finally
			{
				options?.Disconnect();
			}
		}
		#endregion

		#region Selecionar
		/// <summary>
		/// Strict typed read: a missing row throws RuleValidationException, and text that doesn't
		/// convert throws. Each failure is logged here and rethrown, and the public caller turns it
		/// into a failed response. Because every call site builds a whole config object in one
		/// expression, one bad parameter fails the entire object.
		/// </summary>
		private T RetornarConfiguracaoInternal<T>(IUnitOptions options, ParametrosEnum config)
		{
			T valorParse;
			string valorOrigem = null;

			try
			{
				var configuracao = options.Unit.Configuracao.SelecionarConfiguracao(config.Parametro);
				if (configuracao == null)
					throw new RuleValidationException(string.Format(ConfiguracaoServiceRes.XNaoLocalizado, config.Parametro));

				valorOrigem = configuracao.VALOR;
				// Convert.ChangeType follows the standard conversion rules. A null VALOR read as a
				// value type (bool, int, DateTime) throws InvalidCastException, while a null read
				// as string passes through as null. Text like "abc" read as int throws
				// FormatException, which lands in the final catch. Numbers and dates are parsed
				// with the current culture.
				valorParse = (T)Convert.ChangeType(valorOrigem, typeof(T));
			}
			catch (RuleValidationException ex)
			{
				Logger?.WriteError(ex.Message);
				throw;
			}
			catch (InvalidCastException ex)
			{
				// valorOrigem is still null when the row lookup itself failed, and "nulo" is then
				// logged in its place.
				var descricao = $"Parametro: {config.Parametro} - Valor: '{valorOrigem ?? "nulo"}'";
				Logger?.WriteInfo(descricao);
				Logger?.WriteException(ex);
				throw;
			}
			catch (DataException ex)
			{
				Logger?.WriteInfo(config.Parametro);
				Logger?.WriteException(ex);
				throw;
			}
			catch (Exception ex)
			{
				Logger?.WriteInfo(config.Parametro);
				Logger?.WriteException(ex);
				throw;
			}
			return valorParse;
		}
		/// <summary>
		/// Lenient typed read: a missing row returns defaultIfNull, and text that fails to parse
		/// (FormatException) is logged and also yields defaultIfNull. A null VALOR read as a value
		/// type raises InvalidCastException instead, which is still rethrown, so the default does
		/// not cover that case.
		/// </summary>
		private T RetornarConfiguracaoInternal<T>(IUnitOptions options, ParametrosEnum config, T defaultIfNull)
		{
			T valorParse;
			string valorOrigem = null;

			try
			{
				var configuracao = options.Unit.Configuracao.SelecionarConfiguracao(config.Parametro);
				if (configuracao == null)
					return defaultIfNull;

				valorOrigem = configuracao.VALOR;
				valorParse = (T)Convert.ChangeType(valorOrigem, typeof(T));
			}
			catch (FormatException ex)
			{
				// Example: CrmUltimoClienteProcessado stored as "x" is logged here, and the read
				// returns 0 instead of failing the whole CrmConfig.
				var descricao = $"Parametro: {config.Parametro} - Valor: '{valorOrigem ?? "nulo"}'";
				Logger?.WriteInfo(descricao);
				Logger?.WriteException(ex);
				valorParse = defaultIfNull;
			}
			catch (InvalidCastException ex)
			{
				var descricao = $"Parametro: {config.Parametro} - Valor: '{valorOrigem ?? "nulo"}'";
				Logger?.WriteInfo(descricao);
				Logger?.WriteException(ex);
				throw;
			}
			catch (DataException ex)
			{
				Logger?.WriteInfo(config.Parametro);
				Logger?.WriteException(ex);
				throw;
			}
			catch (Exception ex)
			{
				Logger?.WriteInfo(config.Parametro);
				Logger?.WriteException(ex);
				throw;
			}
			return valorParse;
		}

		/// <summary>
		/// Retorna o valor da configuração
		/// </summary>
		/// <param name="config"></param>
		/// <returns></returns>
		public SingleResponse<T> Selecionar<T>(ParametrosEnum config)
		{
			// Generic single-parameter read for callers. Unlike the RetornarConfig methods, T is
			// chosen by the caller, so a mismatch between T and the stored text surfaces here.
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				var resultado = RetornarConfiguracaoInternal<T>(options, config);
				return new SingleResponse<T>() { Model = resultado };
			}
			catch (InvalidCastException ex)
			{
				// Typically reached when the stored value is null and T is a value type. The
				// message names the parameter, and logging has already happened inside
				// RetornarConfiguracaoInternal.
				var descricao = string.Format("Não foi possível obter o valor do parâmetro '{0}'", config.Parametro);
				return new SingleResponse<T>(ex, descricao);
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				// Database errors are passed to DbErrorHandler, and its result is turned into a
				// typed response.
				return DbErrorHandler.HandleException(ex).ToSingleResponse<T>();
			}
			catch (Exception ex)
			{
				// Reached by FormatException, a missing row (RuleValidationException) and anything
				// else. The exception is placed in the response without logging it again here.
				return new SingleResponse<T>(ex);
			}
			finally
			{
				options?.Disconnect();
			}
		}
		#endregion

		#region RetornarConfiguracao
		/// <summary>
		/// Retornar a configuração do sistema
		/// </summary>
		/// <returns></returns>
		public SingleResponse<SistemaConfig> RetornarConfigSistema()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// The system config comes from a command query, not from the parameter rows. When
				// it returns nothing the method fails with the generic system message.
				var configGeral = options.CmdUnit.ConfigCmd.Selecionar();

				if (configGeral == null)
					throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, (int)0));

				// Read with a default of false, so a missing or unparseable MostrarAvisoLimparBase
				// never fails the whole system config.
				configGeral.MostrarAvisoLimparBase = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.MostrarAvisoLimparBase, false);
				return new SingleResponse<SistemaConfig>(configGeral);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<SistemaConfig>(false, "Não foi possível obter as configurações do Sistema");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar a configuração do App Entregador
		/// </summary>
		/// <returns></returns>
		public SingleResponse<AppEntregadorConfig> RetornarConfigAppEntregador()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// All three parameters are strict reads. A missing AppEntregadorRestaurantId, for
				// example, fails the whole response, not only that field.
				return new SingleResponse<AppEntregadorConfig>(new AppEntregadorConfig()
				{
					Ativo = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.AppEntregadorAtivo),
					ImprimirQRCode = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.AppEntregadorImprimirQRcode),
                    RestaurantId = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.AppEntregadorRestaurantId)
				});
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<AppEntregadorConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<AppEntregadorConfig>(false, "Não foi possível obter as configurações do APP Entregador");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações de Backup
		/// </summary>
		/// <returns></returns>
		public SingleResponse<BackupConfig> RetornarConfigBackup()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// Cnpj, Versao and PastaBackup come from the first Config row, and the two tokens
				// come from parameter rows. The Config row must exist, or RuleValidationException
				// ends in the generic backup failure.
				var configGeral = options.Unit.Config.GetFirst();
				if (configGeral == null)
					throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, (int)0));

				return new SingleResponse<BackupConfig>(new BackupConfig()
				{
					Cnpj = configGeral.CNPJ,
					Versao = configGeral.VERSAO,
					PastaBackup = configGeral.PASTABACKUP,
					TokenDropBox = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.TokenDropBox),
					GoogleRefreshToken = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.GmailRefreshToken),
				});
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<BackupConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<BackupConfig>(false, "Não foi possível obter as configurações de Backup");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar a configuração do Chat
		/// </summary>
		/// <returns></returns>
		public SingleResponse<ChatConfig> RetornarConfigChat()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// A single strict bool read. An empty or null MdHabilitarChat value fails the
				// response instead of reading as false.
				return new SingleResponse<ChatConfig>(new ChatConfig()
				{
					Ativo = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.MdHabilitarChat)
				});
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<ChatConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<ChatConfig>(false, "Não foi possível obter as configurações do Chat");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar a configuração do ChatBot
		/// </summary>
		/// <returns></returns>
		public SingleResponse<ChatBotConfig> RetornarConfigChatBot()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// Every field in this initializer is a strict read. They run in the order written,
				// so the first missing parameter stops the rest.
				var config = new ChatBotConfig
				{
					ChatGptAtivo = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.ChatBotChatGptAtivo),
					ChatGptToken = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.ChatBotChatGptToken),
					ChatGptIdAssistente = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.ChatBotChatGptIdAssistente),
					
					ChatBotConectouWhatsWeb = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.ChatBotConectouWhatsWeb),
					ChatGptModelo = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.ChatBotNomeAssistente),
					PermiteEnviarInfoRestaurante = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.ChatBotEnviarInfoRestaurante),
					PermiteEnviarInfoProdutos = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.ChatBotEnviarInfoProdutos),
					PermiteEnviarPromptDefault = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.ChatBotEnviarInfoPrompt),
					ProductTemplate = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.ChatBotProductTemplate),
				};

				// Funcionalidade is only assigned for non-negative numbers. A negative value such
				// as -1 leaves the property at whatever ChatBotConfig sets it to.
				var valorFuncionalidade = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.ChatBotFuncionalidade);
                if (valorFuncionalidade >= 0)
                {
					// The cast does not check the number against the enum's named members, so any
					// non-negative integer is stored as given.
					config.Funcionalidade = (FuncionalidadesChatBot)valorFuncionalidade;
                }

				// These two reads run after Funcionalidade, so a failure here discards everything
				// read so far.
				config.TranscreverAudio = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.ChatBotTranscreverAudio);
				config.ModeloTranscricaoAudio = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.ChatBotModeloTranscricaoAudio);

				return new SingleResponse<ChatBotConfig>(config);
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<ChatBotConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<ChatBotConfig>(false, "Não foi possível obter as configurações do Chat Bot");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações do Connect
		/// </summary>
		/// <returns></returns>
		public SingleResponse<ConnectConfig> RetornarConfigConnect()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// Connect settings come only from the first ConnectConfig row, with no parameter
				// reads. A missing row ends in the generic Connect failure.
				var config = options.Unit.ConnectConfig.GetFirst();
				if (config == null)
					throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, (int)0));

				return new SingleResponse<ConnectConfig>(new ConnectConfig()
				{
					DbGuid = config.DATABASEID,
					VersaoBase = config.VERSAOBASE.ToByteOrNull(),
					UltimaSincronizacaoEm = config.ULTIMASINCRONIZACAOCOMPLETA,
					InicioSincronizacaoEm = config.SINCRONIZACAOINICIADAEM,
					SolicitacaoExclusaoEm = config.SOLICITACAOEXCLUSAOEM,
				});
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<ConnectConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<ConnectConfig>(false, "Não foi possível obter as configurações do Connect");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar a configuração do CRM
		/// </summary>
		/// <returns></returns>
		public SingleResponse<CrmConfig> RetornarConfigCrm()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// DiasCalculo is strict. The other three use defaults: 0 for the last processed
				// client and DateTime.Today, taken at the moment of the call, for the two check
				// dates. The dates are parsed from text with the current culture.
				return new SingleResponse<CrmConfig>(new CrmConfig()
				{
					DiasCalculo = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.CrmDiasCalculo),
					UltimoClienteProcessado = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.CrmUltimoClienteProcessado, 0),
					UltimaVerificacaoAvaliacaoEm = RetornarConfiguracaoInternal<DateTime>(options, ParametrosEnum.CrmUltimaVerificacaoAvaliacaoEm, System.DateTime.Today),
					UltimaVerificacaoRecuperacaoEm = RetornarConfiguracaoInternal<DateTime>(options, ParametrosEnum.CrmUltimaVerificacaoRecuperacaoEm, System.DateTime.Today)
				});
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<CrmConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<CrmConfig>(false, "Não foi possível obter as configurações do CRM");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar a configuração do Cupom
		/// </summary>
		/// <returns></returns>
		public SingleResponse<CupomConfig> RetornarConfigCupom()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				// Cupom settings are layered in this order: columns mapped from the Config row,
				// then three parameter reads, then fiscal overrides.
				var config = options.Unit.Config.GetFirst();

				if (config == null)
					throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, (int)0));

				var resultado = (CupomConfig)Mapper.MapCupom(config);

				resultado.ExibirEnderecoCupom = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.ExibirEnderecoCupom);
				resultado.DivulgarMeldania = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.CupomDivulgarMeldania);
				resultado.EnderecoMeldania = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.EnderecoMeldania);

				// Reads the NFC-e and Config rows again through the shared fiscal helper. A
				// missing NFC-e row therefore fails the whole cupom config.
				var fiscal = RetornarConfigFiscalInternal(options);

				if (fiscal.Ativo)
				{
					// The overrides apply only while fiscal emission is active.
					var isSC = fiscal.UF == UFSiglasBr.SantaCatarina;

					// When the establishment is in Santa Catarina, or the fiscal environment is
					// Homologacao, these four flags are forced on whatever the Config row mapped.
					// In every other case the mapped values are kept.
					if (isSC || fiscal.Ambiente == TiposAmbiente.Homologacao)
					{
						resultado.ExibeNaoValidoComoRecibo = true;
						resultado.ExibeNaoComprovaPagamento = true;
						resultado.ExibirCpfCliente = true;
						resultado.ExibirCnpj = true;
                    }
				}
				return new SingleResponse<CupomConfig>(resultado);
			}
			catch (Exception ex)
			{
				// This method has only a catch-all, so database and rule errors alike end in the
				// generic cupom message.
				Logger?.WriteException(ex);
				return new SingleResponse<CupomConfig>(false, "Não foi possível obter as configurações do Cupom");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações do Estabelecimento
		/// </summary>
		/// <returns></returns>
		public SingleResponse<EstabelecimentoConfig> RetornarConfigEstabelecimento()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// Values come entirely from the Config row through Mapper.MapEstabelecimento, with
				// no parameter reads.
				var config = options.Unit.Config.GetFirst();

				if (config == null)
					throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, (int)0));

				var resultado = (EstabelecimentoConfig)Mapper.MapEstabelecimento(config);
				return new SingleResponse<EstabelecimentoConfig>(resultado);
			}
			catch (ResponseException ex)
			{
				// A ResponseException already carries a response, which is logged and handed back
				// with its type converted.
				Logger?.WriteResponse(ex.Response);
				return ex.Response.ToSingleResponse<EstabelecimentoConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<EstabelecimentoConfig>(false, "Não foi possível obter as configurações do Endereço.");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar a configuração do Estoque
		/// </summary>
		/// <returns></returns>
		public SingleResponse<EstoqueConfig> RetornarConfigEstoque()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// NotificaEstoqueMinimo is always false here and is not read from storage.
				return new SingleResponse<EstoqueConfig>(new EstoqueConfig()
				{
					PermiteEstoqueNegativoInsumos = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.PermiteEstoqueNegativoInsumos),
					PermiteEstoqueNegativoProdutos = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.PermiteEstoqueNegativoProdutos),
					NotificaEstoqueMinimo = false
				});
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<EstoqueConfig>();
			}
			catch (Exception ex)
			{
				return new SingleResponse<EstoqueConfig>(ex);
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações do Fiscal
		/// </summary>
		/// <returns></returns>
		private FiscalConfig RetornarConfigFiscalInternal(IUnitOptions options)
		{
			// Configurações da emissão de Fiscal
			var configNFCe = options.Unit.ConfigNfce.GetFirst();
			// Both rows are required. The Config row only supplies UF, which Mapper.MapConfig
			// combines with the NFC-e row into a FiscalConfig. RetornarConfigFiscal and
			// RetornarConfigCupom share this helper, and the helper leaves error handling to them.
			if (configNFCe == null)
				throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, (int)0));

			// Configurações da Empresa
			var configGeral = options.Unit.Config.GetFirst();
			if (configGeral == null)
				throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, (int)0));

			return Mapper.MapConfig(configNFCe, configGeral.UF);
		}

		/// <summary>
		/// Retornar as configurações do Fiscal
		/// </summary>
		/// <returns></returns>
		public SingleResponse<FiscalConfig> RetornarConfigFiscal()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// A missing row raises RuleValidationException inside the helper, which reaches
				// the generic fiscal message below.
				var result = RetornarConfigFiscalInternal(options);

				return new SingleResponse<FiscalConfig>(result);
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				return ex.Response.ToSingleResponse<FiscalConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<FiscalConfig>(false, "Não foi possível obter as configurações do Fiscal.");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações da Sincronização Fiscal
		/// </summary>
		/// <returns></returns>
		public SingleResponse<FiscalSyncConfig> RetornarConfigFiscalSync()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// UltimaEstacao is converted to Int16, so a stored number outside -32768..32767
				// throws OverflowException, which ends in the generic failure. The two
				// consolidation counters are read as long.
				return new SingleResponse<FiscalSyncConfig>(new FiscalSyncConfig()
				{
					UltimaEstacao = RetornarConfiguracaoInternal<Int16>(options, ParametrosEnum.SincFiscalUltimaEstacao),
					DiretorioXml = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.SincFiscalDiretorioXml),

					UltimaNFCeConsolidada = RetornarConfiguracaoInternal<long>(options, ParametrosEnum.SincFiscalUltimaNFCeConsolidada),
					UltimaNFeConsolidada = RetornarConfiguracaoInternal<long>(options, ParametrosEnum.SincFiscalUltimaNFeConsolidada)
				});
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				return ex.Response.ToSingleResponse<FiscalSyncConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<FiscalSyncConfig>(false, "Não foi possível obter as configurações da sincronização Fiscal.");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações da Gorjeta
		/// </summary>
		/// <returns></returns>
		public SingleResponse<GorjetaConfig> RetornarConfigGorjeta()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				// Tip settings are mapped from the NFC-e config row, not from the general Config
				// row.
				var config = options.Unit.ConfigNfce.GetFirst();

				if (config == null)
					throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, (int)0));

				var resultado = (GorjetaConfig)Mapper.MapConfigGorjeta(config);
				return new SingleResponse<GorjetaConfig>(resultado);
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				return ex.Response.ToSingleResponse<GorjetaConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<GorjetaConfig>(false, "Não foi possível obter as configurações da Gorjeta.");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações de Impressão
		/// </summary>
		/// <returns></returns>
		public SingleResponse<ImpressaoConfig> RetornarConfigImpressao()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				// ResumirTotalItens is stored as text, not as a boolean. Only an exact match with
				// OpcoesSN.Sim counts as true, and any other value, including null, is false.
				return new SingleResponse<ImpressaoConfig>(new ImpressaoConfig()
				{
					ResumirTotalItens = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.ResumirTotalItens) == OpcoesSN.Sim,
				});
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<ImpressaoConfig>();
			}
			catch (Exception ex)
			{
				return new SingleResponse<ImpressaoConfig>(ex);
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações de Impressão Local
		/// </summary>
		/// <returns></returns>
		public SingleResponse<ImpressaoLocalConfig> RetornarConfigImpressaoLocal(string maquinaID)
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// Local configuration is kept per machine. The filter matches MAQUINAID exactly
				// against the identifier the caller passes.
				var filter = new CALVONO.Common.Data.EF.Patterns.V2.Repositories.EFFilterParam<CALVONO.Consumer.Data.Entities.CONFIGLOCAL>();
				filter.Filter = r => r.MAQUINAID == maquinaID;

				var query = options.Unit.ConfigLocal.FindFirst(filter);


				// Unlike most methods here, the rule exception below hands this message to the
				// caller, so the response names the machine that has no local config.
				if (query == null)
					throw new RuleValidationException($"Configuração local da máquina '{maquinaID}' não localizada!");

				// The logo is fetched separately from the appearance data and attached to the
				// mapped local config.
				var logo = options.Unit.Aparencia.RetornaLogo();
				var configuracoesLocais = Mapper.MapConfigImpressaoLocal(query);
				configuracoesLocais.Logo = logo;
				return new SingleResponse<ImpressaoLocalConfig>(configuracoesLocais);
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				return ex.Response.ToSingleResponse<ImpressaoLocalConfig>();
			}
			catch (RuleValidationException ex)
			{
				Logger?.WriteError(ex.Message);
				return new SingleResponse<ImpressaoLocalConfig>(false, ex.Message);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<ImpressaoLocalConfig>(false, "Não foi possível obter as configurações da Impressão.");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações de Integração
		/// </summary>
		/// <returns></returns>
		public SingleResponse<IntegracaoConfig> RetornarConfigIntegracao()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				var result = new IntegracaoConfig();

				// MeldaNia counts as active whenever a menu code is stored, regardless of its
				// value.
				result.MeldaNiaAtivo = !String.IsNullOrEmpty(RetornarConfiguracaoInternal<string>(options, ParametrosEnum.MdCodigoCardapio));
				// The stored int is narrowed to short. In the default unchecked context a value
				// outside the short range wraps, for example 70000 becomes 4464.
				result.MeldaniaVersao = (short)RetornarConfiguracaoInternal<int>(options, ParametrosEnum.MeldaniaVersao);

				var strNomeParam = "AccessToken";
				// The delivery hub counts as active for provider id 4 when that provider has a
				// non-empty AccessToken parameter. The id is fixed in code.
				var strValorParam = options.CmdUnit.DeliveryHub.SelecionarParametroConfig(4, strNomeParam);
				result.DeliveryHubAtivo = !String.IsNullOrEmpty(strValorParam);

				// Only the first integration returned here is considered. When there is none,
				// DeliveryCustomProvider and DeliveryCustomAtivo keep the values IntegracaoConfig
				// starts with.
				var primeiraIntegracaoDeOutroProvider = options.CmdUnit.DeliveryHub.SelecionarPrimeiraIntegracao();
				if (primeiraIntegracaoDeOutroProvider != null)
				{
					result.DeliveryCustomProvider = primeiraIntegracaoDeOutroProvider;
					strNomeParam = "AccessToken";
					// The custom provider's active flag uses the same AccessToken test, looked up
					// by that provider's own Id.
					strValorParam = options.CmdUnit.DeliveryHub.SelecionarParametroConfig(primeiraIntegracaoDeOutroProvider.Id, strNomeParam);
					result.DeliveryCustomAtivo = !String.IsNullOrEmpty(strValorParam);
				}

				strNomeParam = "AppShopId";
				// DidiAtivo depends on a non-empty AppShopId for provider id 9, fixed in code like
				// id 4 above.
				strValorParam = options.CmdUnit.DeliveryHub.SelecionarParametroConfig(9, strNomeParam);
				result.DidiAtivo = !String.IsNullOrEmpty(strValorParam);

				return new SingleResponse<IntegracaoConfig>(result);
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<IntegracaoConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<IntegracaoConfig>(false, "Não foi possível obter as configurações de Integração");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações do Iva
		/// </summary>
		/// <returns></returns>
		public SingleResponse<IvaConfig> RetornarConfigIva()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// Percentual is parsed as decimal with the current culture, so the decimal
				// separator in the stored text must match that culture.
				var resultado = new IvaConfig()
				{
					Ativo = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.IvaHabilitado),
					Percentual = RetornarConfiguracaoInternal<decimal>(options, ParametrosEnum.IvaPercentual)
				};

				return new SingleResponse<IvaConfig>(resultado);
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<IvaConfig>();
			}
			catch (Exception ex)
			{
				return new SingleResponse<IvaConfig>(ex);
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações de Licença
		/// </summary>
		/// <returns></returns>
		public SingleResponse<LicencaConfig> RetornarConfigLicenca()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				var config = options.Unit.Config.GetFirst();
				// A missing Config row throws DBKeyNotFoundException here, unlike the other
				// methods, but the catch-all below treats both exception types alike.
				if (config == null)
					throw new DBKeyNotFoundException(string.Format(PadraoRes.NaoLocalizado, (int)0));

				var resultado = (LicencaConfig)Mapper.MapLicenca(config);

				// The XDias property is filled from the parameter named for 15 days. The name
				// mismatch is kept as it stands.
				resultado.ChecarAtivacaoAssinaturaGratisXDias = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.ChecarAtivacaoAssinaturaGratis15Dias);

				return new SingleResponse<LicencaConfig>(resultado);
			}
			catch (Exception ex)
			{
				// Every failure, including a database error, is returned as SingleResponse(ex)
				// without being logged.
				return new SingleResponse<LicencaConfig>(ex);
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações do MeldaNia
		/// </summary>
		/// <returns></returns>
		public SingleResponse<MeldaNiaConfig> RetornarConfigMeldaNia()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// CodigoCardapio falls back to 0 when its row is missing or unparseable, while
				// MeldaniaVersao and Endereco are strict reads. The version is narrowed to short,
				// as in RetornarConfigIntegracao.
				var resultado = new MeldaNiaConfig()
				{
					MeldaniaVersao = (short)RetornarConfiguracaoInternal<int>(options, ParametrosEnum.MeldaniaVersao),
					CodigoCardapio = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.MdCodigoCardapio, 0),
					Endereco = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.EnderecoMeldania)
				};

				return new SingleResponse<MeldaNiaConfig>(resultado);
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<MeldaNiaConfig>();
			}
			catch (Exception ex)
			{
				return new SingleResponse<MeldaNiaConfig>(ex);
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações do MonitorPreparo
		/// </summary>
		/// <returns></returns>
		public SingleResponse<MonitorPreparoConfig> RetornarConfigMonitorPreparo()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// A single strict int read. An empty MonitorPreparoTempoVisibilidade fails the
				// response instead of reading as 0.
				return new SingleResponse<MonitorPreparoConfig>(new MonitorPreparoConfig()
				{
					TempoVisibilidade = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.MonitorPreparoTempoVisibilidade)
				});
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<MonitorPreparoConfig>();
			}
			catch (Exception ex)
			{
				return new SingleResponse<MonitorPreparoConfig>(ex);
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações do Pedido
		/// </summary>
		/// <returns></returns>
		public SingleResponse<PedidoConfig> RetornarConfigPedido()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// The select options are created with their defaults and passed to GetFirst
				// unchanged.
				var opt = new CALVONO.Common.Data.EF.Patterns.V2.Repositories.EFSelectOptions<CALVONO.Consumer.Data.Entities.CONFIG>();
				var config = options.Unit.Config.GetFirst(opt);

				if (config == null)
					throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, (int)0));

				var resultado = (PedidoConfig)Mapper.MapPedido(config);

				// All blocked numbers are loaded once, before the loop below checks each number
				// against them.
				var comandasBloqueada = options.Unit.MesaComandaBloqueada.Select(null);
				// A null NUMEROFICHAS is treated as 0, which leaves the list of available numbers
				// empty.
				var totalComandas = config.NUMEROFICHAS ?? 0;
				resultado.NumerosDisponiveis = new List<int>();

				// Numbers run from 1 to NUMEROFICHAS inclusive, and blocked ones are skipped.
				// Example: NUMEROFICHAS 5 with blocked numbers 2 and 4 gives [1, 3, 5]. Each
				// number scans the whole blocked set, so the cost grows with both sizes.
				for (var i = 1; i <= totalComandas; i++)
				{
					if (comandasBloqueada.Any(a => a.NUMERO == i) == false)
						resultado.NumerosDisponiveis.Add(i);
				}

				// ObrigatorioUsarWizard is stored as S/N-style text and compared with
				// OpcoesSN.Sim, whereas the next three are read as real booleans.
				resultado.ObrigatorioUsarWizard = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.ObrigatorioUsarWizard) == OpcoesSN.Sim;
				resultado.SolicitarSenhaCardapioDigital = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.CardapioDigitalSolicitarSenha);
				resultado.HabilitarCapturaManualBalanca = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.HabilitarCapturaManualBalanca);
				resultado.VincularRespostasWizardItemPai = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.VincularRespostasWizardItemPai);

				//Seta o UtilizaSenha dentro da configuração do Pedido
				var configuracaoSenha = options.Unit.PedidoSenha.GetFirst();
				// The order-password row is required here too. Its absence fails the whole order
				// config, not only the password fields.
				if (configuracaoSenha == null)
					throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, (int)0));

				resultado.UtilizaSenha = configuracaoSenha.UTILIZAR == OpcoesSN.Sim;
				resultado.ModulosSenha = configuracaoSenha.MODULOS ?? "";

				// Both parameters are strict reads, so they must exist even when printing the bill
				// on delivery is turned off.
				var imprimirContaNoDelivery = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.AutoImprimirContaNoDelivery);
				var aposTipoImpressao = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.AutoImpressaoDeliveryApos);
				// The two flags exclude each other. "C" selects printing after the kitchen print
				// and "A" after attendance, and both need imprimirContaNoDelivery. Example: true
				// with "C" gives true and false, and any other letter gives false for both.
				resultado.ImprimeContaAposCozinhaDelivery = imprimirContaNoDelivery && aposTipoImpressao == "C";
				resultado.ImprimeContaAposAtendimentoDelivery = imprimirContaNoDelivery && aposTipoImpressao == "A";

				resultado.AlteraEmProducaoAposImpressao = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.AlterarEmProducaoAposImpressao);
				resultado.CobrarTaxaServicoPedidoBalcao = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.CobrarTaxaServicoPedidoBalcao);
				resultado.CancelarPedidoSemAbrirTela = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.CancelarPedidoSemAbrirTela);
				resultado.CodigoEntregadorPadraoDelivery = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.CodigoEntregadorPadraoDelivery);
				return new SingleResponse<PedidoConfig>(resultado);
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				return ex.Response.ToSingleResponse<PedidoConfig>();
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<PedidoConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<PedidoConfig>(false, "Não foi possível obter as configurações do Pedido");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações de Senha do Pedido
		/// </summary>
		/// <returns></returns>
		public SingleResponse<PedidoSenhaConfig> RetornarConfigPedidoSenha()
		{
			// Unlike the other methods, every path assigns resultado and there is a single return
			// after finally.
			SingleResponse<PedidoSenhaConfig> resultado;
			IUnitOptions options = null;
			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				var configuracao = options.Unit.PedidoSenha.GetFirst();

				if (configuracao == null)
					throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, (int)0));

				var configuracaoPedidoSenha = new PedidoSenhaConfig()
				{
					UtilizaSenha = configuracao.UTILIZAR == OpcoesSN.Sim,
					ModulosSenha = configuracao.MODULOS ?? ""
				};

				// An empty module list leaves all four module flags at their defaults. MODULOS
				// null was already turned into "" above, so this check covers both cases.
				if (configuracaoPedidoSenha.ModulosSenha != "")
				{
					// Each module is a single letter anywhere in the text, matched
					// case-sensitively. Example: "CD" turns on Caixa and Delivery, and "cd" turns
					// on none.
					configuracaoPedidoSenha.ModuloCaixa = configuracaoPedidoSenha.ModulosSenha.Contains("C");
					configuracaoPedidoSenha.ModuloBalcao = configuracaoPedidoSenha.ModulosSenha.Contains("B");
					configuracaoPedidoSenha.ModuloDelivery = configuracaoPedidoSenha.ModulosSenha.Contains("D");
					configuracaoPedidoSenha.ModuloMesasComandas = configuracaoPedidoSenha.ModulosSenha.Contains("M");
				}

				resultado = new SingleResponse<PedidoSenhaConfig>(configuracaoPedidoSenha);
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				resultado = ex.Response.ToSingleResponse<PedidoSenhaConfig>();
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				resultado = DbErrorHandler.HandleException(ex).ToSingleResponse<PedidoSenhaConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				resultado = new SingleResponse<PedidoSenhaConfig>(false, "Não foi possível obter as configurações de Senha do Pedido");
			}
			finally
			{
				options?.Disconnect();
			}
			return resultado;
		}

		/// <summary>
		/// Retornar as configurações do Produto
		/// </summary>
		/// <returns></returns>
		public SingleResponse<ProdutoConfig> RetornarConfigProduto()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// These checks only write a diagnostic log line. Execution continues to the
				// GetFirst call in either case.
				if (options.Unit == null)
				{
					Logger?.WriteInfo("Unit null");
				}
				else if (options.Unit.Config == null)
				{
					Logger?.WriteInfo("Unit.Config null");
				}


				var config = options.Unit.Config.GetFirst();
				if (config == null)
					throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, (int)0));

				// The first three flags come from S/N columns of the Config row. The rest are
				// strict parameter reads, so any missing one fails the whole product config.
				var resultado = new ProdutoConfig()
				{
					ImportarProduto = config.IMPORTARPRODUTO == OpcoesSN.Sim,
					AtivaBuscaPersonalizadaProduto = config.ATIVABUSCAPERSONALIZADAPRODUTO == OpcoesSN.Sim,
					CobrarPizzaValorMaior = config.PIZZAVALORMAIOR == OpcoesSN.Sim,
					AtivarCodigoBarrasKg = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.AtivarCodigoBarrasKg),
					CodigoBarrasKgDigito = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.CodigoBarrasKgDigito),
					CodigoBarrasKgQtdCaracProd = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.CodigoBarrasKgQtdCaracProd),
					UtilizarCodigoBarrasEAN13 = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.UtilizarCodigoBarrasEAN13),
					OrdenacaoCategorias = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.OrdenacaoCategorias),
					OrdenacaoProdutos = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.OrdenacaoProdutos),
					PermiteEstoqueNegativoProdutos = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.PermiteEstoqueNegativoProdutos),
					AtualizarPrecoCustoProdutoBaseadoFichaTecnica = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.AtualizarPrecoCustoProdutoBaseadoFichaTecnica)
				};
				return new SingleResponse<ProdutoConfig>(resultado);
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				return ex.Response.ToSingleResponse<ProdutoConfig>();
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<ProdutoConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<ProdutoConfig>(false, "Não foi possível obter as configurações do Produto");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações do Pagamento
		/// </summary>
		/// <returns></returns>
		public SingleResponse<PagamentoConfig> RetornarConfigPagamento()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				// Both payment flags are strict bool reads, and an empty stored value fails the
				// response instead of reading as false.
				var resultado = new PagamentoConfig()
				{
					HabilitaPagamentoPrevisto = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.HabilitaPrevisaoPagamentoDelivery),
					ExigirInfoPagtoCartaoPix = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.ExigirInfoPagtoCartaoPix)
				};
				return new SingleResponse<PagamentoConfig>(resultado);
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				return ex.Response.ToSingleResponse<PagamentoConfig>();
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<PagamentoConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<PagamentoConfig>(false, "Não foi possível obter as configurações de Pagamento");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações do Smart Delivery
		/// </summary>
		/// <returns></returns>
		public SingleResponse<SmartDeliveryConfig> RetornarConfigSmartDelivery()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				// Nine strict reads in initializer order. The first missing or unconvertible Sd
				// parameter fails the whole Smart Delivery config.
				return new SingleResponse<SmartDeliveryConfig>(new SmartDeliveryConfig()
				{
					Ativo = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.SdAtivo),
					TempoLimiteEmMinutos = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.SdTempoLimiteEmMinutos),
					AutoAgrupamentoAposSelecionar = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.SdAutoAgrupamentoAposSelecionar),
					TempoAtualizacaoEmSegundos = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.SdTempoAtualizacaoEmSegundos),
					PinSizeSd = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.SdPinSize),
					GrupoSugerirPor = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.SdGrupoSugerirPor),
					GrupoDistanciaMaximaEmMetros = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.SdGrupoDistanciaMaximaEmMetros),
					GrupoDistanciaUnificarEmMetros = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.SdGrupoDistanciaUnificarEmMetros),
					GrupoQtdPedidosPadrao = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.SdGrupoQtdPedidosPadrao),
				});
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				return ex.Response.ToSingleResponse<SmartDeliveryConfig>();
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<SmartDeliveryConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<SmartDeliveryConfig>(false, "Não foi possível obter as configurações do Smart Delivery");
			}
			finally
			{
				options?.Disconnect();
			}
		}



		/// <summary>
		/// Retornar as configurações do Mapa
		/// </summary>
		/// <returns></returns>
		public SingleResponse<MapaConfig> RetornarConfigMapa()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				// The map key is returned as the raw stored string, and a null VALOR passes
				// through as null.
				return new SingleResponse<MapaConfig>(new MapaConfig()
				{
					ChaveGoogle = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.ChaveLocalGoogleMapsApi),
				});
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				return ex.Response.ToSingleResponse<MapaConfig>();
			}
			catch (DataException ex)
			{
				Logger?.WriteException(ex);
				return DbErrorHandler.HandleException(ex).ToSingleResponse<MapaConfig>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<MapaConfig>(false, "Não foi possível obter as configurações do Mapa");
			}
			finally
			{
				options?.Disconnect();
			}
		}

		/// <summary>
		/// Retornar as configurações do Totem
		/// </summary>
		/// <returns></returns>
		public SingleResponse<TotemConfig> RetornarConfigTotem()
		{
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);

				// Every totem field is a strict read, and all of them must exist for any totem
				// config to be returned. TotemBandeirasSelecionadas comes back as raw text without
				// being split.
				return new SingleResponse<TotemConfig>(new TotemConfig()
				{
					TotemAtivo = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.TotemAtivo),
					TotemUsuario = RetornarConfiguracaoInternal<int>(options, ParametrosEnum.TotemUsuario),
					TotemCorDestaque = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.TotemCorDestaque),
					TotemTema = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.TotemTema),
					TotemBoasVindas = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.TotemBoasVindas),
					TotemModo = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.TotemModo),
					TotemComerAqui = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.TotemComerAqui),
					TotemParaViagem = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.TotemParaViagem),
					TotemImprimirFichasConsumacao = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.TotemImprimirFichasConsumacao),

					TotemBandeirasSelecionadas = RetornarConfiguracaoInternal<string>(options, ParametrosEnum.TotemBandeirasSelecionadas),
					TotemAtivarDebito = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.TotemAtivarDebito),
					TotemAtivarCredito = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.TotemAtivarCredito),
					TotemAtivarAlimentacao = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.TotemAtivarAlimentacao),
					TotemAtivarRefeicao = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.TotemAtivarRefeicao),
					TotemAtivarPix = RetornarConfiguracaoInternal<bool>(options, ParametrosEnum.TotemAtivarPix),
				});
			}
			catch (Exception ex)
			{
				// Only a catch-all exists here, so database errors also end in the generic totem
				// message instead of going through DbErrorHandler.
				Logger?.WriteException(ex);
				return new SingleResponse<TotemConfig>(false, "Não foi possível obter as configurações do Totem");
			}
			finally
			{
				options?.Disconnect();
			}
		}
		#endregion

	}
}
