/*
 * Stores and retrieves ICMS configuration records through the unit of work's ConfigIcms
 * repository, looked up either by their own code or by product code. Callers work in DTOs: the
 * MapperConfigIcms extensions turn entities into ConfigIcmsDto on read and copy DTO values onto
 * entities before saving or validating. Apart from CriarPadrao, each public method catches
 * exceptions and returns them inside a response object instead of throwing, so callers must check
 * the response for failure. CriarPadrao supplies the starting values that
 * CopiarConfiguracaoProduto uses when no base DTO is given.
 */
using System;
using System.Collections.Generic;

using Consumer.CommonObjects.Responses;

using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.ServiceAbstractions.Services.Fiscal.ConfigIcmsModels;

using Consumer.Utils.Extensions.Logging;

using Consumer.Services.V20.Geral;

using Consumer.Utils.Extensions.Responses;

using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;

using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Fiscal
{
    public class ConfigIcmsService : ServiceUnit,IConfigIcmsService
    {
        /// <summary>
        /// Builds an unsaved default configuration; Nome gets a new GUID string, so each default
        /// has a distinct name.
        /// </summary>
        public ConfigIcmsDto CriarPadrao()
        {
            // The regime read here picks SituacaoTributaria: RegimeNormal gives "00", and any
            // other regime gives "102".
            FiscalConfig cfg = ConfiguracaoFlyweight.GetFiscalConfig(false);
            return new ConfigIcmsDto()
            {
                Nome = Guid.NewGuid().ToString(),
                OrigemMercadoria = 0,
                Cfop = 5101,
                SituacaoTributaria = cfg.Regime == RegimesTributarios.RegimeNormal ? "00" : "102"
            };
        }

        /// <summary>
        /// Copies the stored ICMS values of a product's configuration onto configBase, which is
        /// changed in place and returned; Codigo and Nome are not assigned, so the caller's
        /// identity and name survive the copy.
        /// </summary>
        public SingleResponse<ConfigIcmsDto> CopiarConfiguracaoProduto(int codProduto,ConfigIcmsDto configBase)
        {
            try
            {
                ConfigIcmsDto dto = configBase;
                CONFIGICMS icmsBase = Options.Unit.ConfigIcms.FindFirst(new EFFilterParam<CONFIGICMS>()
                {
                    Filter = r => r.CODIGOPRODUTO == codProduto
                });
                // A product without a configuration is an error here, unlike SelecionarProduto,
                // which reports success with no data.
                if (icmsBase == null)
                {
                    throw new KeyNotFoundException();
                }
                // With no base supplied, the values are copied onto a fresh default, so the result
                // carries a new GUID name.
                if (dto == null)
                {
                    dto = CriarPadrao();
                }
                dto.Cfop = icmsBase.CFOP;
                dto.OrigemMercadoria = icmsBase.ORIGEMMERCADORIA;
                dto.SituacaoTributaria = icmsBase.SITUACAOTRIBUTARIA;
                dto.CodigoModalidadeBCIcms = icmsBase.CODIGOMODALIDADEBCICMS;
                dto.PercentualReducaoBCIcms = icmsBase.PERCENTUALREDUCAOBCICMS;
                dto.AliquotaIcms = icmsBase.ALIQUOTAICMS;
                dto.PercFcp = icmsBase.PERCFCP;
                dto.CodigoModalidadeBCIcmsST = icmsBase.CODIGOMODALIDADEBCICMSST;
                dto.PercMvaST = icmsBase.PERCMVAST;
                dto.PercReduBCIcmsST = icmsBase.PERCREDUBCICMSST;
                dto.AliquotaIcmsST = icmsBase.ALIQUOTAICMSST;
                dto.PercFcpST = icmsBase.PERCFCPST;
                dto.ValBCIcmsSTRet = icmsBase.VALBCICMSSTRET;
                dto.AliquotaSupConsumidor = icmsBase.ALIQUOTASUPCONSUMIDOR;
                dto.ValIcmsProprioSub = icmsBase.VALICMSPROPRIOSUB;
                dto.ValIcmsSTRet = icmsBase.VALICMSSTRET;
                dto.ValBCFcpSTRet = icmsBase.VALBCFCPSTRET;
                dto.PercFcpSTRet = icmsBase.PERCFCPSTRET;
                dto.ValFcpSTRet = icmsBase.VALFCPSTRET;
                dto.CodigoMotivoIcmsDesnonerado = icmsBase.CODIGOMOTIVOICMSDESNONERADO;
                dto.PercIcmsDeson = icmsBase.PERCICMSDESON;
                dto.IcmsDesonDiminuiValorNF = icmsBase.ICMSDESONDIMINUIVALORNF;
                dto.PercCreditoSN = icmsBase.PERCCREDITOSN;
                dto.PercReduBCEfet = icmsBase.PERCREDUBCEFET;
                return new SingleResponse<ConfigIcmsDto>(dto);
            }
            catch (ResponseException exr)
            {
                Logger?.WriteException(exr);
                // A ResponseException already carries a response; it is converted to the typed
                // form so its messages reach the caller.
                return exr.Response.ToSingleResponse<ConfigIcmsDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ConfigIcmsDto>(ex);
            }
        }

        /// <summary>
        /// Inserts or updates a configuration and returns its code; a non-default dto.Codigo means
        /// update and must match an existing row, otherwise a new entity is created.
        /// </summary>
        public SingleResponse<int?> Salvar(ConfigIcmsDto dto)
        {
            try
            {
                // The DTO is validated before any lookup, and the entity again after mapping, so
                // rules on either type stop the save; anything thrown ends in the catch blocks as
                // an error response.
                GeneralExtensions.GetValidationResponse(dto).ThrowWhenFalse();

                CONFIGICMS entidade;
                if (dto.Codigo != default(short))
                {
                    entidade = Options.Unit.ConfigIcms.Find(dto.Codigo);
                    if (entidade == null)
                    {
                        throw new KeyNotFoundException();
                    }
                }
                else
                {
                    entidade = new CONFIGICMS();
                }

                // Copies DTO values onto the loaded or new entity; the insert-or-update choice
                // below reads the entity after this copy.
                MapperConfigIcms.Map(dto, entidade);

                GeneralExtensions.GetValidationResponse(entidade).ThrowWhenFalse();

                int resp = entidade.CODIGO;
                // A zero key means insert, and resp takes what Add returns; otherwise the entity
                // is modified and its current code is returned, e.g. an entity with CODIGO 7 is
                // modified and 7 comes back.
                if (entidade.CODIGO == 0)
                {
                    resp = Options.Unit.ConfigIcms.Add(entidade);
                }
                else
                {
                    Options.Unit.ConfigIcms.Modify(entidade);
                }

                return new SingleResponse<int?>(resp);
            }
            catch (ResponseException exr)
            {
                // Validation failures are logged as responses rather than as exceptions.
                Logger?.WriteResponse(exr.Response);
                return exr.Response.ToSingleResponse<int?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<int?>(ex);
            }
        }
        
        /// <summary>
        /// Loads one configuration by its own code; a missing row raises KeyNotFoundException,
        /// which the general catch returns as an error response.
        /// </summary>
        public SingleResponse<ConfigIcmsDto> Selecionar(int codigo)
        {
            try
            {
                CONFIGICMS entidade = Options.Unit.ConfigIcms.FindFirst(new EFFilterParam<CONFIGICMS>()
                {
                    Filter = r => r.CODIGO == codigo
                });
                if (entidade == null)
                {
                    throw new KeyNotFoundException();
                }
                return new SingleResponse<ConfigIcmsDto>(entidade.Map());
            }
            catch (ResponseException exr)
            {
                Logger?.WriteException(exr);
                return exr.Response.ToSingleResponse<ConfigIcmsDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ConfigIcmsDto>(ex);
            }
        }

        /// <summary>
        /// Finds a product's configuration; no match is not an error and yields a successful
        /// response whose data is null.
        /// </summary>
        public SingleResponse<ConfigIcmsDto> SelecionarProduto(int codProduto)
        {
            try
            {
                CONFIGICMS entidade = Options.Unit.ConfigIcms.FindFirst(new EFFilterParam<CONFIGICMS>()
                {
                    Filter = r => r.CODIGOPRODUTO == codProduto
                });
                ConfigIcmsDto dto = null;
                if (entidade != null)
                {
                    dto = entidade.Map();
                }
                return new SingleResponse<ConfigIcmsDto>(dto);
            }
            catch (ResponseException exr)
            {
                Logger?.WriteException(exr);
                return exr.Response.ToSingleResponse<ConfigIcmsDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ConfigIcmsDto>(ex);
            }
        }
        /// <summary>
        /// Checks a DTO without saving it: after basic validation its values are copied onto a new
        /// entity that is never added to the repository, and the fiscal validator judges that
        /// entity.
        /// </summary>
        public IExecutionResponse Validar(ConfigIcmsDto dto)
        {
            try
            {
                GeneralExtensions.GetValidationResponse(dto).ThrowWhenFalse();
                var entidade = new CONFIGICMS();
                MapperConfigIcms.Map(dto, entidade);
                // A validator service is created on each call through SrvCreator.
                var srv = SrvCreator.CriarValidadorFiscalService();
                return srv.ValidarConfigIcms(entidade);
            }
            catch (ResponseException exr)
            {
                Logger?.WriteResponse(exr.Response);
                // Failures come back in the same int? response shape that Salvar uses.
                return exr.Response.ToSingleResponse<int?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<int?>(ex);
            }
        }

        /// <summary>
        /// Deletes by key; any exception becomes a failed response carrying the standard
        /// delete-error message.
        /// </summary>
        public IExecutionResponse Excluir(short id)
        {
            try
            {
                Options.Unit.ConfigIcms.Remove(id);
                return new ExecutionResponse(true, Consumer.Resources.Services.PadraoRes.ExcluidoComSucesso);
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex, Consumer.Resources.Services.PadraoRes.ErroAoExcluir);
            }
        }
    }

    /// <summary>
    /// Mapping helpers shared by the service: reading builds a new DTO from an entity, while
    /// writing copies DTO values onto an entity the caller supplies.
    /// </summary>
    public static class MapperConfigIcms
    {
        public static ConfigIcmsDto Map(this CONFIGICMS source)
        {
            return source.MapObject<ConfigIcmsDto>();
        }

        public static void Map(this ConfigIcmsDto source, CONFIGICMS dest)
        {
            source.CopyPropertiesTo(dest);
        }
    }
}
