/*
 * Resolves the delivery fee for an address and maintains the CEP rules tied to each fee.
 * Resolution first tries the CEP rule table through LocalizarPorCep; if there is no CEP or no rule
 * matches, it geocodes the address when it has no point and tests that point against mapped
 * polygon areas. AdicionarCep runs ValidarCep before inserting anything, so a new rule is checked
 * against the stored rules, while ListarCeps and RemoverCep read and delete rules scoped to one
 * fee code. All members work through the Db context and Logger inherited from ServiceContext, and
 * the methods with try/catch turn exceptions into unsuccessful responses.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Services.TaxaEntrega.Models;
using Consumer.Utils.Extensions.Logging;
using Consumer.Resources.Services;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Mapas;
using CALVONO.Common.Services.AreaEntrega;
using CALVONO.Common.Services.Endereco;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Consumer.Services.TaxaEntrega
{
    /// <summary>
    /// Every method reads or writes through the single Db context from the base class, so each
    /// SaveChanges call commits whatever is pending in that context.
    /// </summary>
    public class TaxaEntregaService : ServiceContext, IGeolocalizacaoService
    {
        public TaxaEntregaService() : base()
        {
        }

        public TaxaEntregaService(CommonObjects.Logging.ILogger logger, string connectionString) : base(logger, connectionString)
        {
        }

        public TaxaEntregaService(CommonObjects.Logging.ILogger logger, ConsumerContext context) : base(logger, context)
        {
        }

        /// <summary>
        /// Resolves the fee in two stages: a CEP-table lookup when a CEP is present, then the
        /// polygon mapping when there is no CEP or the lookup fails. A failed CEP lookup is not
        /// reported, and its message is dropped in favour of the mapping outcome.
        /// </summary>
        public async Task<SingleResponse<ITaxaEntrega>> LocalizarPorCepOuMapeamentoAsync(IEndereco endereco, bool forcarAtualizacao = false)
        {
            SingleResponse<ITaxaEntrega> response = new SingleResponse<ITaxaEntrega>();

            if (!string.IsNullOrEmpty(endereco.Cep))
            {
                SingleResponse<ITaxaEntrega> respostaLocalizar = LocalizarPorCep(endereco.Cep, endereco.Numero);
                if (respostaLocalizar.Success)
                {
                    response.Success = true;
                    response.Model = respostaLocalizar.Model;
                    response.Message = respostaLocalizar.Message;
                    return response;
                }
            }

            // Mapping needs a point. When the address has none, it is geocoded here and the result
            // is written back onto the caller's endereco, so a later call with the same object
            // skips geocoding.
            if (endereco.Geolocation is null)
            {
                SingleResponse<IGeolocation> respostaObter = await ObterLatitudeLongitudeAsync(endereco);
                response.Success = respostaObter.Success;
                response.Message = respostaObter.Message;
                response.ErrorMessage = respostaObter.ErrorMessage;

                if (respostaObter.Success)
                {
                    endereco.Geolocation = respostaObter.Model;
                }
                else
                {
                    // Without coordinates the polygon test cannot run, so the geocoding failure is
                    // returned as it is.
                    return response;
                }
            }

            // This replaces the response built above, so no geocoding message survives once
            // mapping runs.
            response = LocalizarPorMapeamento(endereco, forcarAtualizacao);
            return response;
        }

        /// <summary>
        /// Looks up a fee by CEP and house number through up to four queries, from most to least
        /// specific, and stops at the first hit: exact CEP and number, then CEP with the number
        /// inside a number range, then CEP alone, then a CEP range with no number bounds. Example:
        /// with cep 12345678 and number 150, a row with CEPINICIAL 12345678, NUMEROINICIAL 100,
        /// NUMEROFINAL 200 and no CEPFINAL is found by the second query, unless a row for exactly
        /// 12345678/150 exists.
        /// </summary>
        public SingleResponse<ITaxaEntrega> LocalizarPorCep(string cep, string numero)
        {
            SingleResponse<ITaxaEntrega> response = new SingleResponse<ITaxaEntrega>();

            // Both inputs go through RetornaNumerosApenas and ToInt32 so they can be compared with
            // the integer columns.
            int cepInt = cep.RetornaNumerosApenas().ToInt32();
            int numeroInt = numero.RetornaNumerosApenas().ToInt32();

            // Describes which rule matched, and is formatted into the success message.
            string observacao = string.Empty;

            TAXAENTREGACEP taxaEntregaCep = Db.TAXAENTREGACEP.FirstOrDefault(c => c.CEPINICIAL == cepInt && c.NUMEROINICIAL == numeroInt && !c.CEPFINAL.HasValue && !c.NUMEROFINAL.HasValue);
            if (taxaEntregaCep != null)
            {
                observacao = $"{taxaEntregaCep.CEPINICIAL.FormatarCEP()}, {taxaEntregaCep.NUMEROINICIAL} ({taxaEntregaCep.CODIGO})";
            }
            else
            {
                taxaEntregaCep = Db.TAXAENTREGACEP.FirstOrDefault(c => c.CEPINICIAL == cepInt && c.NUMEROINICIAL <= numeroInt && numeroInt <= c.NUMEROFINAL && !c.CEPFINAL.HasValue);
                if (taxaEntregaCep != null)
                {
                    observacao = $"{taxaEntregaCep.CEPINICIAL.FormatarCEP()}, {taxaEntregaCep.NUMEROINICIAL} a {taxaEntregaCep.NUMEROFINAL} ({taxaEntregaCep.CODIGO})";
                }
                else
                {
                    taxaEntregaCep = Db.TAXAENTREGACEP.FirstOrDefault(c => c.CEPINICIAL == cepInt && !c.CEPFINAL.HasValue && !c.NUMEROINICIAL.HasValue && !c.NUMEROFINAL.HasValue);
                    if (taxaEntregaCep != null)
                    {
                        observacao = $"{taxaEntregaCep.CEPINICIAL.FormatarCEP()} ({taxaEntregaCep.CODIGO})";
                    }
                    else
                    {
                        // The range match includes both ends, and only rows without number bounds
                        // qualify.
                        taxaEntregaCep = Db.TAXAENTREGACEP.FirstOrDefault(c => c.CEPINICIAL <= cepInt && cepInt <= c.CEPFINAL && !c.NUMEROINICIAL.HasValue && !c.NUMEROFINAL.HasValue);
                        if (taxaEntregaCep != null)
                        {
                            observacao = $"{taxaEntregaCep.CEPINICIAL.FormatarCEP()} a {taxaEntregaCep.CEPFINAL.Value.FormatarCEP()} ({taxaEntregaCep.CODIGO})";
                        }
                    }
                }
            }

            if (taxaEntregaCep != null)
            {
                response.Success = true;
                // The fee value comes from the matched rule's related TAXAENTREGA row, not from
                // the rule row itself.
                response.Model = new Models.TaxaEntrega { Codigo = taxaEntregaCep.CODIGOTAXAENTREGA, Valor = taxaEntregaCep.TAXAENTREGA.VALOR };
                response.Message = string.Format(TaxaEntregaServiceRes.AreaEntregaLocalizadaEm, observacao);
            }
            else
            {
                response.Success = false;
                response.ErrorMessage = TaxaEntregaServiceRes.CepClienteNaoCorrespondeNenhumCadastro;
            }

            return response;
        }

        /// <summary>
        /// Tests endereco.Geolocation against each mapped area in the order GetAreasMapeadas yields
        /// them and returns the first area whose polygon contains the point. forcarAtualizacao is
        /// passed to that helper unchanged. The caller must set Geolocation first, as
        /// LocalizarPorCepOuMapeamentoAsync does.
        /// </summary>
        public SingleResponse<ITaxaEntrega> LocalizarPorMapeamento(IEndereco endereco, bool forcarAtualizacao = false)
        {
            SingleResponse<ITaxaEntrega> response = null;

            try
            {
                foreach (AreaMapeada area in TaxaEntregaHelper.GetAreasMapeadas(Db, forcarAtualizacao))
                {
                    if (TaxaEntregaHelper.PontoNoPoligono(endereco.Geolocation, area.Poligono))
                    {
                        ITaxaEntrega entregaModel = new Models.TaxaEntrega()
                        {
                            Codigo = area.Codigo,
                            Valor = area.Valor
                        };

                        response = new SingleResponse<ITaxaEntrega>(true, TaxaEntregaServiceRes.AreaEntregaLocalizadaPeloMapeamento, entregaModel);
                        break;
                    }
                }

                // Reached when no area contained the point.
                if (response is null)
                {
                    response = new SingleResponse<ITaxaEntrega>(false, TaxaEntregaServiceRes.LocalizacaoClienteNaoCorrespondeAreaMapeada);
                }
            }
            catch (RuleValidationException e)
            {
	            // A rule violation is logged as an alert and its message is returned. Any other
	            // exception is logged as an error and wrapped whole in the response.
	            Logger?.WriteAlert(e.Message);
                response = new SingleResponse<ITaxaEntrega>(false, e.Message);
            }
            catch (Exception e)
            {
	            Logger?.WriteError(e.Message);
                response = new SingleResponse<ITaxaEntrega>(e);
            }

            return response;
        }

        /// <summary>
        /// Geocodes the address using the maps key read from configuration. A missing or empty key
        /// skips the call and only sets Message.
        /// </summary>
        public async Task<SingleResponse<IGeolocation>> ObterLatitudeLongitudeAsync(IEndereco endereco)
        {
            SingleResponse<IGeolocation> response = new SingleResponse<IGeolocation>();

            string chaveGoogleMapsApi = new Config.ConfiguracaoService(Logger, Db).RetornarConfiguracao<string>(ParametrosEnum.ChaveLocalGoogleMapsApi).Model;
            if (!string.IsNullOrEmpty(chaveGoogleMapsApi))
            {
                MapasApi mapasApi = new MapasApi(chaveGoogleMapsApi);
                // The null-conditional chain turns a null reply, model, geometry or location into
                // a null location, which is treated as a failure below.
                Location location = (await mapasApi.ObterLatitudeLongitudeAsync(endereco.Logradouro, endereco.Numero, endereco.Bairro, endereco.Cidade, endereco.Uf, endereco.Cep))?.Model?.geometry?.location;
                if (location is not null)
                {
                    response.Success = true;
                    response.Model = new Geolocation() { Latitude = location.lat, Longitude = location.lng };
                }
                else
                {
                    response.Success = false;
                    response.ErrorMessage = TaxaEntregaServiceRes.ImpossivelObterLocalizacaoCliente;
                }
            }
            else
            {
                response.Message = TaxaEntregaServiceRes.ChaveGoogleMapsNaoConfigurada;
            }

            return response;
        }


        /// <summary>
        /// Lists the CEP rules of one fee, ordered by starting CEP. An unknown fee code gives a
        /// list with no items rather than an error.
        /// </summary>
        public ListResponse<TaxaEntregaCep> ListarCeps(int codigoTaxa)
        {
            ListResponse<TaxaEntregaCep> response = null;

            try
            {
                // The ordering runs in the query, and ToList then loads the entities, so the
                // mapping to TaxaEntregaCep happens in memory.
                response = new ListResponse<TaxaEntregaCep>(
                    Db.TAXAENTREGA.Where(t => t.CODIGO == codigoTaxa)
                    .SelectMany(t => t.TAXAENTREGACEP)
                    .OrderBy(r => r.CEPINICIAL).ToList()
                    .Select(c => new TaxaEntregaCep()
                    {
                        Codigo = c.CODIGO,
                        CepFinal = c.CEPFINAL,
                        CepInicial = c.CEPINICIAL,
                        NumeroFinal = c.NUMEROFINAL,
                        NumeroInicial = c.NUMEROINICIAL
                    }).ToList());
            }
            catch (Exception ex)
            {
                // Any failure, including a query error, becomes an unsuccessful response carrying
                // the innermost exception message.
                response = new ListResponse<TaxaEntregaCep>(false, PadraoRes.ErroAoListar + " " + ex.GetInnerMostExceptionMessage());

            }

            return response;
        }

        /// <summary>
        /// Single-rule form: it wraps the rule in a one-item list so it goes through the same
        /// validation and save path.
        /// </summary>
        public ExecutionResponse AdicionarCep(int codigoTaxa, TaxaEntregaCep cepDto)
        {
            return AdicionarCep(codigoTaxa, new List<TaxaEntregaCep> { cepDto });
        }

        /// <summary>
        /// Adds rules to a fee on an all-or-nothing basis at validation: if any rule conflicts with
        /// a stored rule, none are added and every conflict message is returned. Each rule is
        /// checked against the stored rows.
        /// </summary>
        public ExecutionResponse AdicionarCep(int codigoTaxa, List<TaxaEntregaCep> listaCepDto)
        {
            ExecutionResponse response;

            try
            {
                ExecutionResponse respValidacao = ValidarCep(listaCepDto);
                if (respValidacao.Success)
                {
                    foreach (TaxaEntregaCep cepDto in listaCepDto)
                    {
                        Db.TAXAENTREGACEP.Add(new TAXAENTREGACEP()
                        {
                            CEPFINAL = cepDto.CepFinal,
                            CEPINICIAL = cepDto.CepInicial,
                            NUMEROFINAL = cepDto.NumeroFinal,
                            NUMEROINICIAL = cepDto.NumeroInicial,
                            CODIGOTAXAENTREGA = codigoTaxa
                        });
                    }

                    // A single SaveChanges writes every added row, and i is the count of rows
                    // written. Adding three rules gives i = 3 and the count message; a single rule
                    // gives success with no message.
                    int i = Db.SaveChanges();

                    response = new ExecutionResponse(i > 0);
                    if (i > 1)
                    {
                        response.Message = string.Format(TaxaEntregaServiceRes.XCepsAdicionados, i);
                    }
                }
                else
                {
                    response = new ExecutionResponse(false, TaxaEntregaServiceRes.CepsInvalidosOuAdicionados)
                    {
                        ErrorMessages = respValidacao.ErrorMessages
                    };
                }
            }
            catch (Exception ex)
            {
                // On failure the shared context is passed to UndoingChangesDbContextLevel before
                // the error response is built, because the entities added above are still tracked
                // by it.
                ConsumerContext.UndoingChangesDbContextLevel(Db);
                response = new ExecutionResponse(false, TaxaEntregaServiceRes.ImpossivelAdicionarCeps + "\n\n" + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }

        /// <summary>
        /// Runs the single-rule check on every item without stopping early and collects each
        /// failure's ErrorMessage. Success is set to false when at least one message was collected;
        /// otherwise it keeps the value the constructor gave it.
        /// </summary>
        public ExecutionResponse ValidarCep(List<TaxaEntregaCep> listaCepDto)
        {
            ExecutionResponse response = new ExecutionResponse();
            foreach (TaxaEntregaCep cepDto in listaCepDto)
            {
                ExecutionResponse resposta = ValidarCep(cepDto);
                if (!resposta.Success)
                {
                    response.ErrorMessages.Add(resposta.ErrorMessage);
                }
            }
            if (response.ErrorMessages.Count > 0) response.Success = false;

            return response;
        }

        /// <summary>
        /// Picks a conflict check from which optional fields are filled, in this order: CEP range,
        /// number range, single number, plain CEP. The first stored row that conflicts produces a
        /// failure naming that row and its fee's description, which is loaded through Include.
        /// </summary>
        public ExecutionResponse ValidarCep(TaxaEntregaCep cepDto)
        {
            if (cepDto.CepFinal.HasValue)
            {
                // Overlap test for ranges that include both ends: the new start lies inside a
                // stored range, the new end lies inside one, a stored range starts inside the new
                // one, or a stored range ends inside it. Example: a stored 10000000 to 10000999
                // and a new 10000500 to 10001500 meet the first condition.
                TAXAENTREGACEP cepJaCadastrado = Db.TAXAENTREGACEP.Include(tc => tc.TAXAENTREGA).FirstOrDefault(c =>
                (c.CEPINICIAL <= cepDto.CepInicial && cepDto.CepInicial <= c.CEPFINAL) ||
                (c.CEPINICIAL <= cepDto.CepFinal && cepDto.CepFinal <= c.CEPFINAL) ||
                (cepDto.CepInicial <= c.CEPINICIAL && c.CEPINICIAL <= cepDto.CepFinal && c.CEPFINAL.HasValue) ||
                (cepDto.CepInicial <= c.CEPFINAL && c.CEPFINAL <= cepDto.CepFinal)
                );

                if (cepJaCadastrado != null)
                {
                    return new ExecutionResponse(false, string.Format(TaxaEntregaServiceRes.ConflitoFaixaCep, cepJaCadastrado.CEPINICIAL.FormatarCEP(), cepJaCadastrado.CEPFINAL.Value.FormatarCEP(), cepJaCadastrado.TAXAENTREGA.DESCRICAO));
                }
            }
            else if (cepDto.NumeroFinal.HasValue)
            {
                // Applies the same overlap test to house numbers, limited to rules for the same
                // CEP that have no end CEP.
                TAXAENTREGACEP cepJaCadastrado = Db.TAXAENTREGACEP.Include(tc => tc.TAXAENTREGA).FirstOrDefault(c => c.CEPINICIAL == cepDto.CepInicial && !c.CEPFINAL.HasValue && (
                (c.NUMEROINICIAL <= cepDto.NumeroInicial && cepDto.NumeroInicial <= c.NUMEROFINAL) ||
                (c.NUMEROINICIAL <= cepDto.NumeroFinal && cepDto.NumeroFinal <= c.NUMEROFINAL) ||
                (cepDto.NumeroInicial <= c.NUMEROINICIAL && c.NUMEROINICIAL <= cepDto.NumeroFinal) ||
                (cepDto.NumeroInicial <= c.NUMEROFINAL && c.NUMEROFINAL <= cepDto.NumeroFinal))
                );

                if (cepJaCadastrado != null)
                {
                    return new ExecutionResponse(false, string.Format(TaxaEntregaServiceRes.ConflitoFaixaNumerica, cepJaCadastrado.CEPINICIAL.FormatarCEP(), cepJaCadastrado.NUMEROINICIAL, cepJaCadastrado.NUMEROFINAL, cepJaCadastrado.TAXAENTREGA.DESCRICAO));
                }
            }
            else if (cepDto.NumeroInicial.HasValue)
            {
                // A single number conflicts only with a rule for the same CEP that has the
                // identical start number and no end number.
                TAXAENTREGACEP cepJaCadastrado = Db.TAXAENTREGACEP.Include(tc => tc.TAXAENTREGA).FirstOrDefault(c => c.CEPINICIAL == cepDto.CepInicial && cepDto.NumeroInicial == c.NUMEROINICIAL && !c.NUMEROFINAL.HasValue);
                if (cepJaCadastrado != null)
                {
                    return new ExecutionResponse(false, string.Format(TaxaEntregaServiceRes.CepNumeroJaCadastrado, cepJaCadastrado.CEPINICIAL.FormatarCEP(), cepJaCadastrado.NUMEROINICIAL, cepJaCadastrado.TAXAENTREGA.DESCRICAO));
                }
            }
            else
            {
                // A plain CEP conflicts only with a stored plain rule for the same CEP, one with
                // no end CEP and no number bounds.
                TAXAENTREGACEP cepJaCadastrado = Db.TAXAENTREGACEP.Include(tc => tc.TAXAENTREGA).FirstOrDefault(c => c.CEPINICIAL == cepDto.CepInicial && !c.CEPFINAL.HasValue && !c.NUMEROINICIAL.HasValue && !c.NUMEROFINAL.HasValue);
                if (cepJaCadastrado != null)
                {
                    return new ExecutionResponse(false, string.Format(TaxaEntregaServiceRes.CepJaCadastrado, cepJaCadastrado.CEPINICIAL.FormatarCEP(), cepJaCadastrado.TAXAENTREGA.DESCRICAO));
                }
            }

            return new ExecutionResponse(true);
        }

        /// <summary>
        /// Deletes the listed rule ids, but only those that belong to the given fee; ids of other
        /// fees are ignored. For an unknown fee code Find returns null, and the exception that
        /// follows is handled by the catch.
        /// </summary>
        public ExecutionResponse RemoverCep(int codigoTaxa, List<int> listaIds)
        {
            ExecutionResponse response = null;

            try
            {
                foreach (TAXAENTREGACEP rota in Db.TAXAENTREGA.Find(codigoTaxa).TAXAENTREGACEP.Where(c => listaIds.Contains(c.CODIGO)).ToList())
                {
                    Db.TAXAENTREGACEP.Remove(rota);
                }

                // Success means at least one row was deleted, so an empty list or one with no
                // matching ids reports failure.
                response = new ExecutionResponse(Db.SaveChanges() > 0);

            }
            catch (Exception ex)
            {
                // Same context cleanup as in AdicionarCep, done before the failure message is
                // built.
                ConsumerContext.UndoingChangesDbContextLevel(Db);
                response = new ExecutionResponse(false, TaxaEntregaServiceRes.FalhaAoRemoverCeps + "\n\n" + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }
    }
}
