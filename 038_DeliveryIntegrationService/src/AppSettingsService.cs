/*
 * Stores and reads per-provider integration settings as name/value rows (DELIVERYHUBCONFIG) keyed
 * by provider id and an optional sub-provider id, and also maintains the provider records
 * (DeliveryHubProvider) themselves. The read paths check that the provider record exists and, for
 * most providers, seed one empty row per property of the target config class. They then load the
 * active rows without tracking and map each PARAMETRO to a typed property, converting text to
 * dates, longs or booleans. The save paths upsert one row per property through
 * SalvarConfigInternal. Two extra rows, DesconectadoEm and MotivoDesconexao, live in the same
 * table and carry a provider's disconnection state. Public methods dispatch on
 * OrderOriginProvider, and any id that matches no branch is handled as a custom API provider.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.CustomApi;
using DeliveryIntegration.Domain.Models.Didi;
using DeliveryIntegration.Domain.Models.Keeta;
using DeliveryIntegration.Domain.Models.OpenDelivery;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Ifood;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data.Entity;


namespace DeliveryIntegration.Service
{
    public class AppSettingsService : IAppSettingsService
    {
		// Parâmetros auxiliares de desconexão, gravados na mesma tabela de configuração
		private const string ParametroDesconectadoEm = "DesconectadoEm";
		private const string ParametroMotivoDesconexao = "MotivoDesconexao";

        private readonly IDeliveryHubProviderRepositorio _repDeliveryHubProvider;
        private readonly IDeliveryHubConfigRepositorio _deliveryHubConfigRepositorio;
        private readonly ILogger _logger;

        /// <summary>
        /// Both repositories come from the factory once per service instance and are shared by
        /// every method; every log call uses ?., so a null logger only skips logging.
        /// </summary>
        public AppSettingsService(ILogger logger, IDHRepositoryFactory factory)
        {
            _logger = logger;
            _repDeliveryHubProvider = factory.CreateDeliveryHubProviderRepositorio();
            _deliveryHubConfigRepositorio = factory.CreateDeliveryHubConfigRepositorio();
        }

		#region Leitura das configurações

		/// <summary>
		/// Matches the sub-provider exactly, so a call without subProviderId reads only the rows
		/// saved with no sub-provider, as every save path except OpenDelivery writes them.
		/// AsNoTracking returns read-only copies that the context does not track.
		/// </summary>
		private List<DELIVERYHUBCONFIG> SelecionarParametrosAtivosInternal(short providerId, short? subProviderId = null)
		{
			return _deliveryHubConfigRepositorio
				.SearchAll(x => x.PROVIDERID == providerId && x.SUBPROVIDERID == subProviderId && x.DATADELETE == null)
				.AsNoTracking()
				.ToList();
		}

		/// <summary>
		/// If DesconectadoEm has no row, or its VALOR does not convert through ToDateTimeOrNull,
		/// the result is null and Motivo is ignored. Otherwise Motivo is copied as stored and may
		/// be null.
		/// </summary>
		private static DesconexaoProvider LerDesconexaoInternal(List<DELIVERYHUBCONFIG> parametros)
		{
			var desconectadoEm = parametros.FirstOrDefault(x => x.PARAMETRO == ParametroDesconectadoEm)?.VALOR.ToDateTimeOrNull();

			if (!desconectadoEm.HasValue)
				return null;

			return new DesconexaoProvider
			{
				DesconectadoEm = desconectadoEm.Value,
				Motivo = parametros.FirstOrDefault(x => x.PARAMETRO == ParametroMotivoDesconexao)?.VALOR
			};
		}

		private IfoodConfig LerIFoodInternal(out DesconexaoProvider desconexao)
		{
			// The sorted property names of IfoodConfig become the parameter names to seed, so a
			// new property gets a row on the next read. The mapping below must still be extended
			// by hand before the value is read.
			var keys = typeof(IfoodConfig).GetProperties().OrderBy(r => r.Name).Select(r => r.Name).ToList();

			// Runs before the select so that the rows read below include one entry per property;
			// unlike the other readers, this path does not call ProviderCadastrado first.
			CriarParametrosConfig((short)OrderOriginProvider.Ifood, keys);

			var parametros = SelecionarParametrosAtivosInternal((short)OrderOriginProvider.Ifood);

			// The disconnection rows are not IfoodConfig properties, so they are not seeded or
			// mapped into the model; they leave through the out parameter, and Ler copies them to
			// AppSettingsModel.Desconexao.
			desconexao = LerDesconexaoInternal(parametros);

			// Each property takes the VALOR of the first row whose PARAMETRO matches; a missing
			// row leaves the property null through the ?. operator.
			var model = new IfoodConfig
			{
				UserCode = parametros.FirstOrDefault(x => x.PARAMETRO == "UserCode")?.VALOR,
				MerchantsIds = parametros.FirstOrDefault(x => x.PARAMETRO == "MerchantsIds")?.VALOR,
				AuthorizationCodeVerifier = parametros.FirstOrDefault(x => x.PARAMETRO == "AuthorizationCodeVerifier")?.VALOR,
				AccessToken = parametros.FirstOrDefault(x => x.PARAMETRO == "AccessToken")?.VALOR,
				RefreshToken = parametros.FirstOrDefault(x => x.PARAMETRO == "RefreshToken")?.VALOR,
				TokenExpiresIn = parametros.FirstOrDefault(x => x.PARAMETRO == "TokenExpiresIn")?.VALOR.ToDateTimeOrNull(),
				RefreshTokenExpiresIn = parametros.FirstOrDefault(x => x.PARAMETRO == "RefreshTokenExpiresIn")?.VALOR.ToDateTimeOrNull()
			};

			return model;
		}

		/// <summary>
		/// Verifica se o provedor está cadastrado na base local antes de ler a sua configuração.
		/// Quando ausente, registra um alerta e a configuração é tratada como vazia.
		/// </summary>
		private bool ProviderCadastrado(short providerId)
		{
			// The save methods do the same lookup but throw KeyNotFoundException, so a missing
			// provider makes reads return an empty config while writes fail.
			if (_repDeliveryHubProvider.Select(providerId) != null)
				return true;

			_logger?.WriteAlert($"Provider {providerId} não foi localizado na base local (cadastro ausente ou leitura concorrente do contexto, Bug #33272). A configuração será tratada como vazia e a integração correspondente fica desabilitada.");

			return false;
		}

		private DidiConfig LerDidiConfigInternal(out DesconexaoProvider desconexao)
		{
			var providerId = (short)OrderOriginProvider.Didi;

			// Assigned before the early return because an out parameter must be set on every path;
			// an unregistered provider therefore reports no disconnection.
			desconexao = null;

			if (!ProviderCadastrado(providerId))
			{
				return new DidiConfig();
			}

			var keys = typeof(DidiConfig).GetProperties().OrderBy(r => r.Name).Select(r => r.Name).ToList();

			CriarParametrosConfig(providerId, keys);

			var parametros = SelecionarParametrosAtivosInternal(providerId);

			desconexao = LerDesconexaoInternal(parametros);

			// AppId and ShopId are parsed as 64-bit integers. StoreOpened falls back to false when
			// its row is missing or ToBooleanOrNull yields null.
			var model = new DidiConfig
			{
				AppId = parametros.FirstOrDefault(x => x.PARAMETRO == "AppId")?.VALOR.ToInt64OrNull(),
				ShopId = parametros.FirstOrDefault(x => x.PARAMETRO == "ShopId")?.VALOR.ToInt64OrNull(),
				AppShopId = parametros.FirstOrDefault(x => x.PARAMETRO == "AppShopId")?.VALOR,
				AuthToken = parametros.FirstOrDefault(x => x.PARAMETRO == "AuthToken")?.VALOR,
				TokenExpiresIn = parametros.FirstOrDefault(x => x.PARAMETRO == "TokenExpiresIn")?.VALOR.ToDateTimeOrNull(),
				StoreOpened = parametros.FirstOrDefault(x => x.PARAMETRO == "StoreOpened")?.VALOR.ToBooleanOrNull() ?? false
			};

			return model;
		}

		/// <summary>
		/// Reads no disconnection state and seeds nothing itself; Ler seeds the OpenDelivery rows
		/// with CriarParametrosOpenDelivery before calling it. Rows are filtered by subProviderId,
		/// so each sub-provider keeps its own credentials.
		/// </summary>
		private OpenDeliveryConfig LerOpenDeliveryConfigInternal(OrderOriginProvider originProvider, short? subProviderId = null)
		{
			var providerId = (short)originProvider;

			if (!ProviderCadastrado(providerId))
			{
				return new OpenDeliveryConfig();
			}

			var parametros = SelecionarParametrosAtivosInternal(providerId, subProviderId);

			var model = new OpenDeliveryConfig();

			// With no rows at all, the empty OpenDeliveryConfig created above is returned
			// unchanged.
			if (parametros.Any())
			{
				model = new OpenDeliveryConfig
				{
					Provider = Enum.TryParse(parametros.FirstOrDefault().SUBPROVIDERID.ToString(), true, out OpenDeliveryOriginProvider parsed) ? parsed : (OpenDeliveryOriginProvider?)null,
					MerchantId = parametros.FirstOrDefault(x => x.PARAMETRO == "MerchantId")?.VALOR,
					ClientId = parametros.FirstOrDefault(x => x.PARAMETRO == "ClientId")?.VALOR,
					ClientSecret = parametros.FirstOrDefault(x => x.PARAMETRO == "ClientSecret")?.VALOR,
					AuthToken = parametros.FirstOrDefault(x => x.PARAMETRO == "AuthToken")?.VALOR,
					TokenExpiresIn = parametros.FirstOrDefault(x => x.PARAMETRO == "TokenExpiresIn")?.VALOR.ToDateTimeOrNull(),
				};
			}

			return model;
		}

		private KeetaConfig LerKeetaConfigInternal(OrderOriginProvider originProvider, out DesconexaoProvider desconexao)
		{
			var providerId = (short)originProvider;

			// Set up front so the early return below still assigns the out parameter.
			desconexao = null;

			if (!ProviderCadastrado(providerId))
			{
				return new KeetaConfig();
			}

			// No rows are seeded on this path. When the provider has no active rows at all, the
			// default KeetaConfig below is returned.
			var parametros = SelecionarParametrosAtivosInternal(providerId);

			desconexao = LerDesconexaoInternal(parametros);

			var model = new KeetaConfig();

			if (parametros.Any())
			{
				model = new KeetaConfig
				{
					MerchantId = parametros.FirstOrDefault(x => x.PARAMETRO == "MerchantId")?.VALOR,
					ClientId = parametros.FirstOrDefault(x => x.PARAMETRO == "ClientId")?.VALOR,
					AuthToken = parametros.FirstOrDefault(x => x.PARAMETRO == "AuthToken")?.VALOR,
					RefreshToken = parametros.FirstOrDefault(x => x.PARAMETRO == "RefreshToken")?.VALOR,
					TokenExpiresIn = parametros.FirstOrDefault(x => x.PARAMETRO == "TokenExpiresIn")?.VALOR.ToDateTimeOrNull(),
					TokenCreatedAt = parametros.FirstOrDefault(x => x.PARAMETRO == "TokenCreatedAt")?.VALOR.ToDateTimeOrNull(),
					AuthorizationCode = parametros.FirstOrDefault(x => x.PARAMETRO == "AuthorizationCode")?.VALOR,
					AuthorizationId = parametros.FirstOrDefault(x => x.PARAMETRO == "AuthorizationId")?.VALOR
				};
			}

			return model;
		}

		// Provider Delivery custom é criado dinamicamente, não existe prévio,
		// por isso é necessário buscar um provider habilitado cadastrado
		// com o ID 1000 em diante
		public short? ObterPrimeiraIntegracaoDeliveryCustom()
		{
			short? id = null;

			// The filter passed to Search is ID >= 1000 and ENABLED == Sim. The entity it returns
			// supplies the id, and a null result makes the method return null, so callers must
			// handle having no custom provider.
			var model = _repDeliveryHubProvider
				.Search(r => r.ID >= 1000 && r.ENABLED == OpcoesSNNumero.Sim);

			if (model != null)
			{
				id = model.ID;
			}

			return id;
		}

		private DeliveryCustomApiConfig LerDeliveryCustomInternal(short providerId)
		{
			if (!ProviderCadastrado(providerId))
			{
				return new DeliveryCustomApiConfig();
			}

			// Custom providers are keyed by their own dynamic id, so the rows are seeded and read
			// under providerId itself rather than under an enum value.
			var keys = typeof(DeliveryCustomApiConfig).GetProperties().OrderBy(r => r.Name).Select(r => r.Name).ToList();

			CriarParametrosConfig(providerId, keys);

			var parametros = SelecionarParametrosAtivosInternal(providerId);

			// All five values are strings copied as stored, with no conversion or validation.
			var model = new DeliveryCustomApiConfig
			{
				AccessToken = parametros.FirstOrDefault(x => x.PARAMETRO == "AccessToken")?.VALOR,
				PoolingUrl = parametros.FirstOrDefault(x => x.PARAMETRO == "PoolingUrl")?.VALOR,
				OrderDetailsUrl = parametros.FirstOrDefault(x => x.PARAMETRO == "OrderDetailsUrl")?.VALOR,
				OrderStatusUpdateUrl = parametros.FirstOrDefault(x => x.PARAMETRO == "OrderStatusUpdateUrl")?.VALOR,
				PostOrderDetailsUrl = parametros.FirstOrDefault(x => x.PARAMETRO == "PostOrderDetailsUrl")?.VALOR
			};

			return model;
		}

		public SingleResponse<ProviderInfo> SelecionarProvider(short providerId)
		{
			SingleResponse<ProviderInfo> model;

			try
			{
				var provider = _repDeliveryHubProvider.Select((int)providerId);

				if (provider == null)
				{
					// Thrown only to reach the catch below, which logs it and wraps it in the
					// SingleResponse, so callers get a failed response instead of an exception.
					throw new KeyNotFoundException("Provider não enctronado");
				}

				// Enabled is true only when ENABLED equals OpcoesSNNumero.Sim; any other stored
				// value maps to false.
				model = new SingleResponse<ProviderInfo>(new ProviderInfo()
				{
					ID = provider.ID,
					Name = provider.NAME,
					CompleteName = provider.COMPLETENAME,
					DocumentNumber = provider.DOCUMENTNUMBER,
					Enabled = provider.ENABLED == OpcoesSNNumero.Sim ? true : false,
					LogoUrl = provider.LOGOURL
				});
			}
			catch (Exception ex)
			{
				_logger?.WriteException(ex);

				model = new SingleResponse<ProviderInfo>(ex);
			}

			return model;
		}
		#endregion

        private void CriarParametrosOpenDelivery(short providerid, short? subProviderId)
        {
            // Seeds one row per OpenDeliveryConfig property under the given sub-provider, so each
            // sub-provider gets its own empty set; repeat calls insert only the names still
            // missing.
            var keys = typeof(OpenDeliveryConfig).GetProperties().OrderBy(r => r.Name).Select(r => r.Name).ToList();

            CriarParametrosConfig(providerid, keys, subProviderId);
        }

        public IExecutionResponse Configurar(short providerId, short? subProviderId = null)
        {
            try
            {
                // Only OpenDelivery and Keeta get rows seeded here; any other id returns success
                // without touching the table.
                if (providerId == (short)OrderOriginProvider.OpenDelivery)
                {
                    CriarParametrosOpenDelivery(providerId, subProviderId);
                }
                else if (providerId == (short)OrderOriginProvider.Keeta)
                {
                    // Keeta rows are seeded with the OpenDeliveryConfig property names and no
                    // sub-provider, the same sub-provider value that SalvarKeetaInternal and
                    // LerKeetaConfigInternal use.
                    CriarParametrosOpenDelivery(providerId, null);
                }
                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Fills one config property of AppSettingsModel, chosen by providerId, and sets Desconexao
        /// only in the Ifood, Didi and Keeta branches. Unlike SalvarConfig, this method logs and
        /// rethrows exceptions, so callers receive the original exception.
        /// </summary>
        public AppSettingsModel Ler(short providerId, short? subProviderId = null)
        {
            try
            {
                var model = new AppSettingsModel();

                if (providerId == (short)OrderOriginProvider.Ifood)
                {
                    model.IfoodConfig = LerIFoodInternal(out var desconexaoIFood);
                    model.Desconexao = desconexaoIFood;
                }
                else if (providerId == (short)OrderOriginProvider.Didi)
                {
                    model.DidiConfig = LerDidiConfigInternal(out var desconexaoDidi);
                    model.Desconexao = desconexaoDidi;
                }
                else if (providerId == (short)OrderOriginProvider.OpenDelivery)
                {
                    // Checked here so that CriarParametrosOpenDelivery inserts no rows for a
                    // missing provider; on failure ProviderCadastrado writes its alert and
                    // OpenDeliveryConfig stays unset.
                    if (ProviderCadastrado(providerId))
                    {
                        CriarParametrosOpenDelivery(providerId, subProviderId);

                        model.OpenDeliveryConfig = LerOpenDeliveryConfigInternal(OrderOriginProvider.OpenDelivery, subProviderId);
                    }
                }
                else if (providerId == (short)OrderOriginProvider.Keeta)
                {
                    model.KeetaConfig = LerKeetaConfigInternal(OrderOriginProvider.Keeta, out var desconexaoKeeta);
                    model.Desconexao = desconexaoKeeta;
                }
                else
                {
                    // Any id that matches no branch above, unknown ids included, is read as a
                    // custom API provider; an unregistered id gives an empty
                    // DeliveryCustomApiConfig.
                    model.DeliveryCustomApiConfig = LerDeliveryCustomInternal(providerId);
                }

                return model;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);

                throw;
            }
        }
        /// <summary>
        /// Upserts one parameter. The SelectByProvider lookup on provider, name and sub-provider
        /// decides between updating the found row, stamped with DATAUPDATE, and inserting a new one
        /// stamped with DATAINSERT. VALOR is set in both cases, so a null value overwrites the
        /// stored text instead of being skipped. Returns the ID of the entity the repository hands
        /// back.
        /// </summary>
        private int? SalvarConfigInternal(short providerId, string nome, string valor, short? subProviderId = null)
        {
            var isInsert = false;

            var config = _deliveryHubConfigRepositorio.SelectByProvider(providerId, nome, subProviderId);

            if (config == null)
            {
                isInsert = true;

                config = new DELIVERYHUBCONFIG() { PROVIDERID = providerId, 
                                                   SUBPROVIDERID = subProviderId, 
                                                   PARAMETRO = nome, 
                                                   DATAINSERT = DateTime.Now };
            }
            else
            {
                config.DATAUPDATE = DateTime.Now;
            }

            config.VALOR = valor;

            DELIVERYHUBCONFIG result;

            if (!isInsert)
            {
                result = _deliveryHubConfigRepositorio.Update(config);
            }
            else
            {
                result = _deliveryHubConfigRepositorio.Insert(config);
            }

            return result.ID;
        }

        /// <summary>
        /// A null config returns false without writing anything; SalvarConfig ignores this result,
        /// so the call still reports success.
        /// </summary>
        private bool SalvarIFoodInternal(IfoodConfig config)
        {
            if (config == null)
            {
                return false;
            }

            var provider = OrderOriginProvider.Ifood;

            // Every property is written even when null, so saving a partly filled IfoodConfig
            // clears the values it leaves empty.
            SalvarConfigInternal((short)provider, "UserCode", config.UserCode, null);
            SalvarConfigInternal((short)provider, "MerchantsIds", config.MerchantsIds, null);
            SalvarConfigInternal((short)provider, "AuthorizationCodeVerifier", config.AuthorizationCodeVerifier, null);
            SalvarConfigInternal((short)provider, "AccessToken", config.AccessToken, null);
            SalvarConfigInternal((short)provider, "RefreshToken", config.RefreshToken, null);
            // Dates are stored as 24-hour yyyy-MM-dd HH:mm:ss text without fractions of a second,
            // so sub-second precision does not survive the round trip.
            SalvarConfigInternal((short)provider, "TokenExpiresIn", config.TokenExpiresIn == null ? null : config.TokenExpiresIn.Value.ToString("yyyy-MM-dd HH:mm:ss"), null);
            SalvarConfigInternal((short)provider, "RefreshTokenExpiresIn", config.RefreshTokenExpiresIn == null ? null : config.RefreshTokenExpiresIn.Value.ToString("yyyy-MM-dd HH:mm:ss"), null);

            return true;
        }

        private bool SalvarDidiInternal(DidiConfig config)
        {

            // The exception message is the provider number; SalvarConfig catches the exception and
            // returns a failed response.
            if (_repDeliveryHubProvider.Select((int)OrderOriginProvider.Didi) == null)
            {
                throw new KeyNotFoundException(((short)OrderOriginProvider.Didi).ToString());
            }

            string value;
            string key;

            // value is reset to null before each optional field, so a null AppId or ShopId stores
            // null instead of the text left from the previous field.
            value = null;
            if (config.AppId != null)
            {
                value = config.AppId.ToString();
            }
            key = "AppId";
            SalvarConfigInternal((short)OrderOriginProvider.Didi, key, value, null);

            value = null;
            if (config.ShopId != null)
            {
                value = config.ShopId.ToString();
            }
            key = "ShopId";
            SalvarConfigInternal((short)OrderOriginProvider.Didi, key, value);

            key = "AppShopId";
            SalvarConfigInternal((short)OrderOriginProvider.Didi, key, config.AppShopId);

            key = "AuthToken";
            SalvarConfigInternal((short)OrderOriginProvider.Didi, key, config.AuthToken);

            value = null;
            if (config.TokenExpiresIn != null)
            {
                // The nullable date goes through its default ToString, so its text follows the
                // current culture rather than the fixed pattern used for the Ifood dates.
                value = config.TokenExpiresIn.ToString();
            }
            key = "TokenExpiresIn";
            SalvarConfigInternal((short)OrderOriginProvider.Didi, key, value);

            key = "StoreOpened";
            // Always written, as the text produced by ToString.
            SalvarConfigInternal((short)OrderOriginProvider.Didi, key, config.StoreOpened.ToString());

            return true;
        }

        private bool SalvarOpenDeliveryInternal(OpenDeliveryConfig config, OrderOriginProvider originProvider)
        {

            var provider = (short)originProvider;

            if (_repDeliveryHubProvider.Select(provider) == null)
            {
                throw new KeyNotFoundException(provider.ToString());
            }

            string value;
            string key;

            // Os parâmetros são gravados com o SUBPROVIDERID do sub-provedor OpenDelivery.
            key = "MerchantId";
            // The sub-provider id comes from config.Provider; a null Provider stores these rows
            // with no sub-provider.
            SalvarConfigInternal(provider, key, config.MerchantId, (short?)config.Provider);

            key = "ClientId";
            SalvarConfigInternal(provider, key, config.ClientId, (short?)config.Provider);

            key = "ClientSecret";
            SalvarConfigInternal(provider, key, config.ClientSecret, (short?)config.Provider);

            key = "AuthToken";
            SalvarConfigInternal(provider, key, config.AuthToken, (short?)config.Provider);

            value = null;
            if (config.TokenExpiresIn != null)
            {
                value = config.TokenExpiresIn.ToString();
            }
            key = "TokenExpiresIn";
            SalvarConfigInternal(provider, key, value, (short?)config.Provider);

            return true;
        }

        private bool SalvarKeetaInternal(KeetaConfig config)
        {
            if (_repDeliveryHubProvider.Select((int)OrderOriginProvider.Keeta) == null)
            {
                throw new KeyNotFoundException(((short)OrderOriginProvider.Keeta).ToString());
            }

            string value;
            string key;

            key = "MerchantId";
            SalvarConfigInternal((short)OrderOriginProvider.Keeta, key, config.MerchantId);

            key = "ClientId";
            SalvarConfigInternal((short)OrderOriginProvider.Keeta, key, config.ClientId);

            key = "AuthToken";
            SalvarConfigInternal((short)OrderOriginProvider.Keeta, key, config.AuthToken);

            key = "RefreshToken";
            SalvarConfigInternal((short)OrderOriginProvider.Keeta, key, config.RefreshToken);

            // Both date fields use the same reset-then-convert steps and store null when the value
            // is absent.
            value = null;
            if (config.TokenExpiresIn != null)
            {
                value = config.TokenExpiresIn.ToString();
            }
            key = "TokenExpiresIn";
            SalvarConfigInternal((short)OrderOriginProvider.Keeta, key, value);

            value = null;
            if (config.TokenCreatedAt != null)
            {
                value = config.TokenCreatedAt.ToString();
            }
            key = "TokenCreatedAt";
            SalvarConfigInternal((short)OrderOriginProvider.Keeta, key, value);

            key = "AuthorizationCode";
            SalvarConfigInternal((short)OrderOriginProvider.Keeta, key, config.AuthorizationCode);

            key = "AuthorizationId";
            SalvarConfigInternal((short)OrderOriginProvider.Keeta, key, config.AuthorizationId);

            return true;
        }

        /// <summary>
        /// The provider record must exist; each of the five fields is then upserted under
        /// providerId with no sub-provider.
        /// </summary>
        private bool SalvarDeliveryCustomInternal(short providerId, DeliveryCustomApiConfig config)
        {
            if (_repDeliveryHubProvider.Select(providerId) == null)
            {
                throw new KeyNotFoundException(providerId.ToString());
            }

            string key;

            key = "AccessToken";
            SalvarConfigInternal(providerId, key, config.AccessToken);

            key = "PoolingUrl";
            SalvarConfigInternal(providerId, key, config.PoolingUrl);

            key = "OrderDetailsUrl";
            SalvarConfigInternal(providerId, key, config.OrderDetailsUrl);


            key = "OrderStatusUpdateUrl";
            SalvarConfigInternal(providerId, key, config.OrderStatusUpdateUrl);

            key = "PostOrderDetailsUrl";
            SalvarConfigInternal(providerId, key, config.PostOrderDetailsUrl);

            return true;
        }

        /// <summary>
        /// A null param.ID creates a new provider, while a non-null ID must match an existing
        /// record. Otherwise the KeyNotFoundException is caught, logged and returned in the
        /// response. On success the response holds the saved entity's ID, or null if the repository
        /// returned no entity.
        /// </summary>
        public SingleResponse<short?> SalvarProvider(ProviderUpdateParam param)
        {
            SingleResponse<short?> result;
            var insert = false;

            try
            {
                DeliveryHubProvider entity = null;
                DeliveryHubProvider entityRet = null;

                if (param.ID != null)
                {
                    entity = _repDeliveryHubProvider.Select(param.ID.Value);

                    if (entity == null)
                    {
                        throw new KeyNotFoundException("Provider não encontrado");
                    }
                }
                else
                {
                    insert = true;
                    entity = new DeliveryHubProvider();
                }

                entity.NAME = param.Name;
                entity.COMPLETENAME = param.CompleteName;
                entity.DOCUMENTNUMBER = param.DocumentNumber;
                // Only Enabled == true maps to Sim; false and null both map to Nao.
                entity.ENABLED = param.Enabled == true ? OpcoesSNNumero.Sim : OpcoesSNNumero.Nao;
                entity.LOGOURL = param.LogoUrl.LadoEsquerdo(255);

                if (insert)
                {
                    entityRet = _repDeliveryHubProvider.Insert(entity);
                }
                else
                {
                    entityRet = _repDeliveryHubProvider.Update(entity);
                }

                result = new SingleResponse<short?>(entityRet?.ID);
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);

                result = new SingleResponse<short?>(ex);
            }
            return result;
        }

        /// <summary>
        /// Dispatches on providerId with the same branches as Ler. Any exception is logged and
        /// wrapped in a failed ExecutionResponse, and the bool results of the helpers are
        /// discarded.
        /// </summary>
        public IExecutionResponse SalvarConfig(short providerId, AppSettingsModel model)
        {
            try
            {
                if (providerId == (short)OrderOriginProvider.Ifood)
                {
                    SalvarIFoodInternal(model?.IfoodConfig);
                }
                else if (providerId == (short)OrderOriginProvider.Didi)
                {
                    SalvarDidiInternal(model?.DidiConfig);
                }
                else if (providerId == (short)OrderOriginProvider.OpenDelivery)
                {
                    // providerId equals OpenDelivery in this branch, so the cast always yields
                    // OrderOriginProvider.OpenDelivery.
                    SalvarOpenDeliveryInternal(model?.OpenDeliveryConfig, (OrderOriginProvider)providerId);
                }
                else if (providerId == (short)OrderOriginProvider.Keeta)
                {
                    SalvarKeetaInternal(model?.KeetaConfig);
                }
                else
                {
                    SalvarDeliveryCustomInternal(providerId, model?.DeliveryCustomApiConfig);
                }

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Inserts a row with a null VALOR for each name that has no row yet for this provider and
        /// sub-provider. The existence check ignores DATADELETE, so a soft-deleted row counts as
        /// present and is not recreated. Each name costs one query and possibly one insert, so a
        /// class with seven properties runs seven lookups on every read that seeds.
        /// </summary>
        private void CriarParametrosConfig(short providerId, IEnumerable<string> parameters, short? subProviderId = null)
        {
            foreach (var item in parameters)
            {
                if (!_deliveryHubConfigRepositorio.SearchAll(x => x.PROVIDERID == providerId && x.SUBPROVIDERID == subProviderId && x.PARAMETRO == item).Any())
                {
                    var entity = new DELIVERYHUBCONFIG() { PROVIDERID = providerId, SUBPROVIDERID = subProviderId, PARAMETRO = item, VALOR = null, DATAINSERT=DateTime.Now };
                    _deliveryHubConfigRepositorio.Insert(entity);
                }
            }
        }

        /// <summary>
        /// Removes every row for the provider and the exact sub-provider value. When subProviderId
        /// is null this includes the disconnection rows, which are saved with no sub-provider.
        /// </summary>
        public void Excluir(short providerId, short? subProviderId = null)
        {
            _deliveryHubConfigRepositorio
                .DeleteAll(x => x.PROVIDERID == providerId && x.SUBPROVIDERID == subProviderId);
        }

		public void RegistrarDesconexao(short providerId, string motivo)
		{
			// Stores the current local time and the reason under no sub-provider, overwriting any
			// earlier disconnection for the provider.
			SalvarConfigInternal(providerId, ParametroDesconectadoEm, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			SalvarConfigInternal(providerId, ParametroMotivoDesconexao, motivo);
		}

		/// <summary>
		/// Apaga a desconexão gravada, se houver, e registra a remoção no log.
		/// </summary>
		public void LimparDesconexao(short providerId, string origem)
		{
			// Reads the current state first, so a provider with no recorded disconnection returns
			// without writing or logging.
			var desconexao = LerDesconexaoInternal(SelecionarParametrosAtivosInternal(providerId));

			if (desconexao == null)
				return;

			// Both rows are kept with VALOR set to null rather than removed.
			SalvarConfigInternal(providerId, ParametroDesconectadoEm, null);
			SalvarConfigInternal(providerId, ParametroMotivoDesconexao, null);

			_logger?.WriteInfo($"Provider {providerId}: desconexão de {desconexao.DesconectadoEm:dd/MM/yyyy HH:mm:ss} removida ({origem}). A renovação do token volta a ser tentada.");
		}

		/// <summary>
		/// Subprovedores OpenDelivery disponíveis: apenas os que são conhecidos e
		/// possuem ClientId e ClientSecret preenchidos.
		/// </summary>
		public ListResponse<OpenDeliveryOriginProvider> ListarProvidersLogisticaAtivos(short providerId)
		{
			// Success starts false and becomes true only for OpenDelivery; for any other id the
			// response goes back with Success false and Model left as constructed.
			var model = new ListResponse<OpenDeliveryOriginProvider>()
			{
				Success = false
			};

			try
			{
				if (providerId == (short)OrderOriginProvider.OpenDelivery)
				{
					model.Success = true;
					model.Model = LerOpenDeliveryProvidersInternal();
				}

				return model;
			}
			catch (Exception ex)
			{
				_logger?.WriteException(ex);

				throw;
			}
		}

		private List<OpenDeliveryOriginProvider> LerOpenDeliveryProvidersInternal()
		{
			var providerid = (short)OrderOriginProvider.OpenDelivery;
			if (!ProviderCadastrado(providerid))
			{
				return new List<OpenDeliveryOriginProvider>();
			}
			// Loads every active OpenDelivery row into memory with ToList before filtering,
			// because Enum.IsDefined and CredencialPreenchida are .NET calls that LINQ to Entities
			// cannot translate. Rows with no sub-provider, or with an id not defined in
			// OpenDeliveryOriginProvider, are dropped and the rest are grouped by sub-provider. A
			// group is kept only when both credentials are filled; a sub-provider with ClientId
			// set but ClientSecret blank is left out.
			return _deliveryHubConfigRepositorio
				.SearchAll(x => x.PROVIDERID == providerid && x.DATADELETE == null)
				.AsNoTracking()
				.ToList()
				.Where(x => x.SUBPROVIDERID.HasValue && Enum.IsDefined(typeof(OpenDeliveryOriginProvider), (int)x.SUBPROVIDERID.Value))
				.GroupBy(x => x.SUBPROVIDERID.Value)
				.Where(x => CredencialPreenchida(x))
				.Select(x => (OpenDeliveryOriginProvider)x.Key)
				.Distinct()
				.ToList();
		}

		private static bool CredencialPreenchida(IEnumerable<DELIVERYHUBCONFIG> parametros)
		{
			return ParametroPreenchido(parametros, "ClientId") && ParametroPreenchido(parametros, "ClientSecret");
		}

		private static bool ParametroPreenchido(IEnumerable<DELIVERYHUBCONFIG> parametros, string nome)
		{
			// A parameter counts as filled when any row with that name has non-blank VALOR, so
			// whitespace-only values count as missing.
			return parametros.Any(x => x.PARAMETRO == nome && !string.IsNullOrWhiteSpace(x.VALOR));
		}
    }
}
