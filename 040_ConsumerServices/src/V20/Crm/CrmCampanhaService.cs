/*
 * Provides CRM campaign operations: saving send records, managing the customers attached to a
 * campaign, and listing, validating, saving and changing the status of campaigns. Reads are built
 * as EFSelectParam or EFFilterParam objects and handed to the Options.Unit repositories. Some
 * lookups go to command objects on Options.CmdUnit instead, and each entity passes through a
 * Mapper class to or from its DTO or model. Customer rows carry two timestamps that drive the
 * rest: ENVIADOEM marks a send and EXCLUIDOEM a soft delete, and the searches, the daily count and
 * the automatic conclusion of campaigns all filter on them. Every public method catches its own
 * exceptions, logs them and returns a response object instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Crm;
using Consumer.ServiceAbstractions.Services.Crm.Campanhas;
using Consumer.Services.V20.Crm.Mappers;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using StatusCampanha = Consumer.ServiceAbstractions.Services.Crm.StatusCampanha;
using TipoCampanha = Consumer.ServiceAbstractions.Services.Crm.TipoCampanha;

namespace Consumer.Services.V20.Crm;

/// <summary>
/// Options and Logger are not declared in this class. Logger is used through ?. at every call, so a
/// null logger only skips logging and never fails a call.
/// </summary>
public class CrmCampanhaService : ServiceUnit , ICrmCampanhaService
{

    #region Envio

    /// <summary>
    /// Creates or updates a CRMCAMPANHAENVIO and returns its code. The DTO is validated before any
    /// lookup, and the mapped entity is validated again before anything is written, so either
    /// failure stops the method before the database is touched.
    /// </summary>
    public SingleResponse<int?> SalvarEnvio(CampanhaEnvioDto dto)
    {
        try
        {
            dto.GetValidationResponse().ThrowWhenFalse();

            int? codigo;
            CRMCAMPANHAENVIO db;
            // A nonzero DTO code loads the existing row; zero starts a new entity that the mapper
            // then fills.
            if (dto.Codigo != 0)
                db = Options.Unit.CrmCampanhaEnvio.Find(dto.Codigo, true);
            else
                db = new CRMCAMPANHAENVIO();

            MapperCampanhaEnvio.Map(dto, db);

            db.GetValidationResponse().ThrowWhenFalse();

            // Insert versus update is decided by the entity's CODIGO after mapping, not by the
            // DTO. With DTO code 0 the new entity keeps CODIGO 0, so Add runs and its returned key
            // becomes the result. With DTO code 15 the loaded row has CODIGO 15, so Modify runs
            // and 15 is returned.
            if (db.CODIGO == 0)
            {
                codigo = Options.Unit.CrmCampanhaEnvio.Add(db);
            }
            else
            {
                Options.Unit.CrmCampanhaEnvio.Modify(db);
                codigo = db.CODIGO;
            }

            return new SingleResponse<int?>(codigo);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToSingleResponse<int?>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            // Any other failure collapses into a false response with the generic save message.
            // The exception itself is only logged.
            return new SingleResponse<int?>(false, Resources.Services.PadraoRes.ErroAoSalvar);
        }
    }

    #endregion

    #region Lista Clientes

    /// <summary>
    /// Shared base query for campaign-customer rows. It orders by CODIGO and eagerly loads CLIENTE
    /// so the mapper can read the customer. Callers set Filter afterwards.
    /// </summary>
    private static EFSelectParam<CRMCAMPANHACLIENTE> CriarSelCliente()
    {
        var select = new EFSelectParam<CRMCAMPANHACLIENTE>();
        select.Order = r => r.OrderBy(s => s.CODIGO);
        select.SelectOptions.Includes.Add(r => r.CLIENTE);
        return select;
    }

    /// <summary>
    /// Lists a campaign's customer rows that are not soft-deleted, in CODIGO order. A campaign with
    /// no rows yields a successful empty list, not an error.
    /// </summary>
    public ListResponse<CampanhaClienteModel> ListarCliente(int codCampanha)
    {
        try
        {
            var select = CriarSelCliente();
            // Rows with EXCLUIDOEM set (see InativarCliente and InativarCampanhasCliente) are left
            // out here.
            select.Filter = r => r.CODIGOCRMCAMPANHA == codCampanha && r.EXCLUIDOEM == null;

            var result = Options.Unit.CrmCampanhaCliente.Select(select);
            var lista = new List<CampanhaClienteModel>();
            foreach (var db in result)
            {
                CampanhaClienteModel model = MapperCampanhaCliente.Map(db);
                lista.Add(model);
            }
            return new(lista);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToListResponse<CampanhaClienteModel>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new(ex);
        }
    }

    #endregion


    #region Afiliado

    /// <summary>
    /// Returns a batch of a campaign's active customer rows, optionally only those not yet sent,
    /// capped at param.Quantidade.
    /// </summary>
    public ListResponse<CampanhaClienteModel> PesquisarCliente(int codCampanha, PesquisaClienteParam param)
    {
        try
        {
            var select = CriarSelCliente();
            select.Filter = r => r.CODIGOCRMCAMPANHA == codCampanha && r.EXCLUIDOEM == null;
            // Adding ENVIADOEM == null drops every row already stamped by RegistrarEnvioCliente,
            // so repeated calls move forward through the list as sends are recorded.
            if (param.NaoEnviado)
            {
                select.Filter = select.Filter.And(r => r.ENVIADOEM == null);
            }
            // Take applies after the CODIGO ordering from CriarSelCliente. With Quantidade 50, the
            // result is the 50 lowest-coded matching rows.
            select.Take = param.Quantidade;

            var result = Options.Unit.CrmCampanhaCliente.Select(select);
            var lista = new List<CampanhaClienteModel>();
            foreach (var db in result)
            {
                CampanhaClienteModel model = MapperCampanhaCliente.Map(db);
                lista.Add(model);
            }
            return new(lista);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToListResponse<CampanhaClienteModel>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new(ex);
        }
    }

    #endregion

    #region Cliente

    /// <summary>
    /// Loads one campaign-customer row by its own code, not by campaign, and maps it to a DTO.
    /// </summary>
    public SingleResponse<CampanhaClienteDto> SelecionarCliente(int codCampanhaCliente)
    {
        try
        {
            var campanha = Options.Unit.CrmCampanhaCliente.Find(codCampanhaCliente);
            // A missing row is turned into a RuleValidationException whose NaoLocalizado message
            // is formatted with the requested code, then handled by the catch blocks below.
            if (campanha == null)
                throw new Consumer.CommonObjects.RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codCampanhaCliente));

            return new(MapperCampanhaCliente.MapDto(campanha));
        }
        catch (ResponseException ex)
        {
            Logger?.WriteException(ex);
            return ex.Response.ToSingleResponse<CampanhaClienteDto>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new(ex);
        }
    }

    /// <summary>
    /// Same create-or-update sequence as SalvarEnvio, applied to CRMCAMPANHACLIENTE: DTO
    /// validation, then lookup or new entity, then mapping, entity validation, and Add or Modify
    /// chosen by the mapped CODIGO.
    /// </summary>
    public SingleResponse<int?> SalvarCliente(CampanhaClienteDto dto)
    {
        try
        {
            dto.GetValidationResponse().ThrowWhenFalse();

            int? codigo;
            CRMCAMPANHACLIENTE db;
            if (dto.Codigo != 0)
                db = Options.Unit.CrmCampanhaCliente.Find(dto.Codigo, true);
            else
                db = new CRMCAMPANHACLIENTE();

            MapperCampanhaCliente.Map(dto, db);

            db.GetValidationResponse().ThrowWhenFalse();

            if (db.CODIGO == 0)
            {
                codigo = Options.Unit.CrmCampanhaCliente.Add(db);
            }
            else
            {
                Options.Unit.CrmCampanhaCliente.Modify(db);
                codigo = db.CODIGO;
            }

            return new SingleResponse<int?>(codigo);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToSingleResponse<int?>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            // Unlike SalvarEnvio, the exception is passed into the response along with the generic
            // save message.
            return new SingleResponse<int?>(ex, Resources.Services.PadraoRes.ErroAoSalvar);
        }
    }

    /// <summary>
    /// Adds a customer to a campaign through the command object rather than the repository. Only
    /// CodigoCampanha and CodigoCliente reach the command; the other DTO fields are used only by
    /// the validation step.
    /// </summary>
    public SingleResponse<int?> CriarCliente(CampanhaClienteDto dto)
    {
        try
        {
            dto.GetValidationResponse().ThrowWhenFalse();
            return new SingleResponse<int?>(Options.CmdUnit.CrmCampanhaClienteCmd.SalvarCliente(dto.CodigoCampanha, dto.CodigoCliente));
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToSingleResponse<int?>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new SingleResponse<int?>(ex, Resources.Services.PadraoRes.ErroAoSalvar);
        }
    }
    

    /// <summary>
    /// Stamps a campaign-customer row as sent. Once stamped, the row leaves the NaoEnviado search,
    /// stops counting as pending in ConcluirEnviadas, and counts toward ContarEnviosPorTipo for
    /// that day.
    /// </summary>
    public IExecutionResponse RegistrarEnvioCliente(int codCampanhaCliente, DateTime? momento)
    {
        IExecutionResponse response;
        // This try has a single catch for every exception, including the not-found one thrown
        // below, so every failure returns the generic save message.
        try
        {
            var db = Options.Unit.CrmCampanhaCliente.Find(codCampanhaCliente, true);
            if (db == null)
                throw new Consumer.CommonObjects.RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codCampanhaCliente));
            // A null momento falls back to the server's current date and time; a supplied value is
            // stored exactly as given.
            db.ENVIADOEM = momento ?? Options.Unit.Db.ObterDataHoraServidor();
            Options.Unit.CrmCampanhaCliente.Modify(db);

            response = new ExecutionResponse();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            response = new SingleResponse<short?>(ex, Resources.Services.PadraoRes.ErroAoSalvar);
        }
        return response;
    }

    /// <summary>
    /// Soft-deletes one campaign-customer row by setting EXCLUIDOEM to the server time. The row is
    /// kept but drops out of every query in this class that checks EXCLUIDOEM == null.
    /// </summary>
    public IExecutionResponse InativarCliente(int codCampanhaCliente, InativacaoParam param)
    {
        IExecutionResponse response;
        try
        {
            var db = Options.Unit.CrmCampanhaCliente.Find(codCampanhaCliente, true);
            if (db == null)
                throw new Consumer.CommonObjects.RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codCampanhaCliente));

            // Calling this on a row that is already inactive overwrites EXCLUIDOEM with the newer
            // time.
            db.EXCLUIDOEM = Options.Unit.Db.ObterDataHoraServidor();
            Options.Unit.CrmCampanhaCliente.Modify(db);

            response = new ExecutionResponse();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            response = new SingleResponse<short?>(ex, Resources.Services.PadraoRes.ErroAoSalvar);
        }
        return response;
    }

    /// <summary>
    /// Soft-deletes the customer's pending participations across campaigns. It only touches rows
    /// that are not yet sent and not already excluded, and whose campaign is Ativa or Aberta. Sent
    /// rows and rows in other campaign states keep their history.
    /// </summary>
    public IExecutionResponse InativarCampanhasCliente(int codCliente)
    {
        var statusvalidos = new short[] { (short)StatusCampanha.CampanhaStatus.Ativa, (short)StatusCampanha.CampanhaStatus.Aberta };

        IExecutionResponse response;
        try
        {
            var select = new EFSelectParam<CRMCAMPANHACLIENTE>();
            // statusvalidos.Contains inside the expression filters on the related campaign's
            // status through the CRMCAMPANHA navigation.
            select.Filter = r => r.CODIGOCLIENTE == codCliente && r.ENVIADOEM == null && r.EXCLUIDOEM == null && statusvalidos.Contains(r.CRMCAMPANHA.CODIGOCRMSTATUSCAMPANHA);

            var clientes = Options.Unit.CrmCampanhaCliente.Select(select);
            // Each row gets its own server-time lookup and its own Modify call. When no row
            // matches, the loop does nothing and the call still succeeds.
            foreach (var cliente in clientes)
            {
                cliente.EXCLUIDOEM = Options.Unit.Db.ObterDataHoraServidor();
                Options.Unit.CrmCampanhaCliente.Modify(cliente);
            }
            response = new ExecutionResponse();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            response = new SingleResponse<short?>(ex, Resources.Services.PadraoRes.ErroAoSalvar);
        }
        return response;
    }

    /// <summary>
    /// Returns code/name pairs of the campaigns the customer is in, limited by the command to the
    /// same Ativa/Aberta pair used by InativarCampanhasCliente.
    /// </summary>
    public ListResponse<KeyValuePair<int, string>> ListarCampanhasCliente(int codCliente)
    {
        ListResponse<KeyValuePair<int, string>> response;
        var statusvalidos = new short[] { (short)StatusCampanha.CampanhaStatus.Ativa, (short)StatusCampanha.CampanhaStatus.Aberta };
        try
        {
            response = new(Options.CmdUnit.CrmCmd.SelecionarCampanhaCliente(codCliente, statusvalidos));
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            response = ex.Response.ToListResponse<KeyValuePair<int, string>>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            response = new(ex);
        }

        return response;
    }

    #endregion

    #region Campanha

    /// <summary>
    /// Shared base query for campaign lists. It orders by NOME and eagerly loads the channel,
    /// segment, type and status so MapperCampanha.Map can fill the model. Callers set Filter, and
    /// Pesquisar may replace Order.
    /// </summary>
    private static EFSelectParam<CRMCAMPANHA> CriarSelParam()
    {
        var select = new EFSelectParam<CRMCAMPANHA>();
        select.Order = r => r.OrderBy(s => s.NOME);
        select.SelectOptions.Includes.Add(r => r.CANALENVIO);
        select.SelectOptions.Includes.Add(r => r.CRMSEGMENTO);
        select.SelectOptions.Includes.Add(r => r.CRMTIPOCAMPANHA);
        select.SelectOptions.Includes.Add(r => r.CRMSTATUSCAMPANHA);
        return select;
    }

    /// <summary>
    /// Lists only Ativa campaigns, ordered by name.
    /// </summary>
    public ListResponse<CampanhaModel> Listar()
    {
        try
        {
            var select = CriarSelParam();
            select.Filter = r => r.CODIGOCRMSTATUSCAMPANHA == (short)StatusCampanha.CampanhaStatus.Ativa;

            var result = Options.Unit.CrmCampanha.Select(select);
            var lista = new List<CampanhaModel>();
            foreach (var db in result)
            {
                CampanhaModel model = MapperCampanha.Map(db);
                lista.Add(model);
            }
            return new(lista);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToListResponse<CampanhaModel>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new(ex);
        }
    }

    /// <summary>
    /// Lists campaigns in the Ativa, Aberta or Concluida states. Any other status, Finalizada
    /// included, is left out.
    /// </summary>
    public ListResponse<CampanhaModel> ListarTodasCampanhas()
    {
        try
        {
            var select = CriarSelParam();
            select.Filter = r => r.CODIGOCRMSTATUSCAMPANHA == (short)StatusCampanha.CampanhaStatus.Ativa
            || r.CODIGOCRMSTATUSCAMPANHA == (short)StatusCampanha.CampanhaStatus.Aberta
            || r.CODIGOCRMSTATUSCAMPANHA == (short)StatusCampanha.CampanhaStatus.Concluida;

            var result = Options.Unit.CrmCampanha.Select(select);
            var lista = new List<CampanhaModel>();
            foreach (var db in result)
            {
                CampanhaModel model = MapperCampanha.Map(db);
                lista.Add(model);
            }
            return new(lista);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToListResponse<CampanhaModel>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new(ex);
        }
    }

    /// <summary>
    /// Builds its own query without CriarSelParam, so no related entities are loaded; MapKV is
    /// given only the campaign row itself. Only Ativa campaigns are returned, ordered by name.
    /// </summary>
    public ListResponse<KeyValuePair<int, string>> ListarChaveValor()
    {
        try
        {
            var select = new EFSelectParam<CRMCAMPANHA>();
            select.Filter = r => r.CODIGOCRMSTATUSCAMPANHA == (short)StatusCampanha.CampanhaStatus.Ativa;
            select.Order = r => r.OrderBy(s => s.NOME);
            var result = Options.Unit.CrmCampanha.Select(select);
            var lista = new List<KeyValuePair<int, string>>();
            foreach (var db in result)
            {
                KeyValuePair<int, string> model = MapperCampanha.MapKV(db);
                lista.Add(model);
            }
            return new(lista);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToListResponse<KeyValuePair<int, string>>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new(ex);
        }
    }

    /// <summary>
    /// Searches campaigns by one required status plus optional conditions. Each condition is
    /// combined with And onto the current filter, so every condition must hold.
    /// </summary>
    public ListResponse<CampanhaModel> Pesquisar(PesquisaCampanhaParam param)
    {
        try
        {
            var select = CriarSelParam();
            select.Filter = r => r.CODIGOCRMSTATUSCAMPANHA == (short)param.Status;

            // Keeps campaigns that are running at the database's current time. Inclusive start,
            // exclusive end: with INICIOEM 09:00 and TERMINOEM 18:00, agora 18:00 excludes the
            // campaign, while a null TERMINOEM never ends it.
            if (param.ValidarInicioTermino)
            {
                var agora = Options.CmdUnit.DbCmd.ObterDataHora();
                select.Filter = select.Filter.And(r => r.INICIOEM <= agora && (r.TERMINOEM == null || r.TERMINOEM > agora));
            }

            // A null TiposCampanha means no type filter. An empty array produces an empty tipos
            // list, which matches no campaign, so the result is empty.
            if (param.TiposCampanha != null)
            {
                var tipos = new List<short>();
                foreach (var tipoItem in param.TiposCampanha)
                {
                    tipos.Add((short)tipoItem);
                }
                select.Filter = select.Filter.And(r => tipos.Contains(r.CODIGOCRMTIPOCAMPANHA));
            }

            // Replaces the name ordering set by CriarSelParam instead of adding a secondary sort.
            if (param.OrdenarPorInicio)
            {
                select.Order = r => r.OrderBy(s => s.INICIOEM);
            }

            var result = Options.Unit.CrmCampanha.Select(select);
            var lista = new List<CampanhaModel>();
            foreach (var db in result)
            {
                CampanhaModel model = MapperCampanha.Map(db);
                lista.Add(model);
            }
            return new(lista);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToListResponse<CampanhaModel>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new(ex);
        }
    }

    /// <summary>
    /// Loads one campaign by code and maps it to a DTO. A missing row becomes a NaoLocalizado
    /// RuleValidationException handled by the catches below.
    /// </summary>
    public SingleResponse<CampanhaDto> Selecionar(int codCampanha)
    {
        try
        {
            var campanha = Options.Unit.CrmCampanha.Find(codCampanha);
            if (campanha == null)
                throw new Consumer.CommonObjects.RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codCampanha));

            return new(MapperCampanha.MapDto(campanha));
        }
        catch (ResponseException ex)
        {
            Logger?.WriteException(ex);
            return ex.Response.ToSingleResponse<CampanhaDto>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new(ex);
        }
    }


    /// <summary>
    /// Reports a name conflict only against campaigns with the same name that are Aberta and have
    /// no INICIOEM. A same-named campaign in any other state, or one that has started, does not
    /// block the name.
    /// </summary>
    public SingleResponse<bool> ValidarNomeCampanha(CampanhaDto dto)
    {
        SingleResponse<bool> response;
        try
        {
            var filter = new EFFilterParam<CRMCAMPANHA>();
            filter.Filter = r => r.NOME == dto.Nome && r.INICIOEM == null &&
            r.CODIGOCRMSTATUSCAMPANHA == (short)StatusCampanha.CampanhaStatus.Aberta;

            if (Options.Unit.CrmCampanha.Exists(filter))
            {
                response = new SingleResponse<bool>(false, "Nome indisponível. Existe uma campanha com esse mesmo nome.");
            }
            else
            {
                response = new SingleResponse<bool>();
            }
        }
        catch (ResponseException ex)
        {
            Logger?.WriteException(ex);
            response = ex.Response.ToSingleResponse<bool>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            response = new SingleResponse<bool>(ex);
        }

        return response;
    }

    /// <summary>
    /// Rejects activating a campaign when another campaign of the same type is already Ativa.
    /// Editing campaign 7 of type 2 fails if campaign 9 of type 2 is Ativa. If campaign 7 itself is
    /// the only Ativa one, the check passes because CODIGO != dto.Codigo excludes it.
    /// </summary>
    public SingleResponse<bool> Validar(CampanhaDto dto)
    {
        SingleResponse<bool> response;
        try
        {
            var filter = new EFFilterParam<CRMCAMPANHA>();
            filter.Filter = r => r.CODIGO != dto.Codigo && r.CODIGOCRMTIPOCAMPANHA == dto.CodigoTipoCampanha &&
            r.CODIGOCRMSTATUSCAMPANHA == (short)StatusCampanha.CampanhaStatus.Ativa;

            if (Options.Unit.CrmCampanha.Exists(filter))
            {
                response = new SingleResponse<bool>(false, "Não é possível ativar duas campanhas do mesmo tipo.");
            }
            else
            {
                response = new SingleResponse<bool>();
            }
        }
        catch (ResponseException ex)
        {
            Logger?.WriteException(ex);
            response = ex.Response.ToSingleResponse<bool>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            response = new SingleResponse<bool>(ex);
        }

        return response;
    }

    /// <summary>
    /// Same validate, map, validate, then Add-or-Modify sequence as SalvarEnvio, for CRMCAMPANHA.
    /// Type uniqueness and name rules are not checked here; they live in Validar and
    /// ValidarNomeCampanha.
    /// </summary>
    public SingleResponse<int?> Salvar(CampanhaDto dto)
    {
        try
        {
            dto.GetValidationResponse().ThrowWhenFalse();

            int? codigo;
            CRMCAMPANHA db;
            if (dto.Codigo != 0)
                db = Options.Unit.CrmCampanha.Find(dto.Codigo, true);
            else
                db = new CRMCAMPANHA();

            MapperCampanha.Map(dto, db);

            db.GetValidationResponse().ThrowWhenFalse();

            if (db.CODIGO == 0)
            {
                codigo = Options.Unit.CrmCampanha.Add(db);
            }
            else
            {
                Options.Unit.CrmCampanha.Modify(db);
                codigo = db.CODIGO;
            }

            return new SingleResponse<int?>(codigo);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToSingleResponse<int?>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new SingleResponse<int?>(ex, Resources.Services.PadraoRes.ErroAoSalvar);
        }
    }

    /// <summary>
    /// Sets a campaign's status and stamps dates for two of the target states. Finalizada stamps
    /// EXCLUIDOEM, and also INICIOEM when it is null, so even a campaign that never ran ends with a
    /// start date. Concluida stamps TERMINOEM. Every other status changes only the status code.
    /// </summary>
    public IExecutionResponse AlterarStatus(int codCampanha, StatusCampanha.CampanhaStatus status)
    {
        IExecutionResponse response;
        try
        {
            Logger?.WriteInfo($"Alteração de status da campanha: {codCampanha} - {status}");

            var db = Options.Unit.CrmCampanha.Find(codCampanha, true);
            if (db == null)
                throw new Consumer.CommonObjects.RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codCampanha));

            db.CODIGOCRMSTATUSCAMPANHA = (short)status;
            if (status == StatusCampanha.CampanhaStatus.Finalizada)
            {
                db.EXCLUIDOEM = Options.CmdUnit.DbCmd.ObterDataHora();
                // INICIOEM is copied from EXCLUIDOEM, so both hold the same instant rather than
                // two separate clock readings.
                if (db.INICIOEM == null) db.INICIOEM = db.EXCLUIDOEM;
            }
            else if (status == StatusCampanha.CampanhaStatus.Concluida)
                db.TERMINOEM = Options.CmdUnit.DbCmd.ObterDataHora();

            Options.Unit.CrmCampanha.Modify(db);

            response = new ExecutionResponse();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            // The single catch returns false with the generic save message whatever the cause, the
            // not-found case included; the exception is only logged.
            response = new SingleResponse<short?>(false, Resources.Services.PadraoRes.ErroAoSalvar);
        }
        return response;
    }

    /// <summary>
    /// Concludes Ativa campaigns of the given types that have no pending customer rows, setting
    /// status Concluida and TERMINOEM. Campaigns that still have pending rows are left Ativa for a
    /// later call.
    /// </summary>
    public IExecutionResponse ConcluirEnviadas(TipoCampanha.TiposCampanha[] tiposCampanha)
    {
        IExecutionResponse response;
        EFFilterParam<CRMCAMPANHACLIENTE> filter;

        try
        {
            // A null tiposCampanha makes this LINQ Select throw, which ends in the generic error
            // response. An empty array matches no campaign, so nothing changes.
            var tipos = tiposCampanha.Select(r => (short)r).ToList();

            var select = CriarSelParam();
            // Entity tracking is turned on for this select because the loaded campaigns themselves
            // are changed and passed to Modify inside the loop.
            select.SelectOptions.TrackEntity = true;
            select.Filter = r => r.CODIGOCRMSTATUSCAMPANHA == (short)StatusCampanha.CampanhaStatus.Ativa
                && tipos.Contains(r.CODIGOCRMTIPOCAMPANHA);

            var campanhas = Options.Unit.CrmCampanha.Select(select);

            foreach (var item in campanhas)
            {
                // Verifica se todos os clientes com a campanha foram enviados.
                filter = new EFFilterParam<CRMCAMPANHACLIENTE>();
                // A customer counts as pending while ENVIADOEM and EXCLUIDOEM are null. A campaign with no
                // customer rows at all has nothing pending, so it is concluded on the first run.
                filter.Filter = r => r.CODIGOCRMCAMPANHA == item.CODIGO && r.ENVIADOEM == null && r.EXCLUIDOEM == null;

                if (!Options.Unit.CrmCampanhaCliente.Exists(filter))
                {
                    Logger?.WriteInfo($"Finalização da campanha: {item.CODIGO}");
                    item.CODIGOCRMSTATUSCAMPANHA = (short)StatusCampanha.CampanhaStatus.Concluida;
                    item.TERMINOEM = Options.CmdUnit.DbCmd.ObterDataHora();
                    Options.Unit.CrmCampanha.Modify(item);
                }
            }
            response = new ExecutionResponse();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            response = new SingleResponse<short?>(false, Resources.Services.PadraoRes.ErroAoSalvar);
        }
        return response;
    }

    /// <summary>
    /// Builds a campaign's send summary: the count from the send-record repository is added onto
    /// the Enviado value returned by the command.
    /// </summary>
    public SingleResponse<ResumoCampanha> ObterInfoEnvio(int codCampanha)
    {
        SingleResponse<ResumoCampanha> response;
        try
        {
            var enviados = Options.Unit.CrmCampanhaEnvio.ContarEnviado(codCampanha);

            var resumo = Options.CmdUnit.CrmCmd.SelecionarResumoCampanha(codCampanha);
            // When the command returns nothing, a new ResumoCampanha is used so the count still
            // has something to be added to. For example, a command value of 120 and a count of 30
            // give Enviado 150.
            if (resumo == null)
                resumo = new ResumoCampanha();
            resumo.Enviado += enviados;

            response = new(resumo);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteException(ex);
            response = ex.Response.ToSingleResponse<ResumoCampanha>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            response = new(ex);
        }

        return response;
    }

    /// <summary>
    /// Counts today's customer sends for campaigns of the given types, using the database clock to
    /// define today. Soft-deleted rows are left out even when they have an ENVIADOEM.
    /// </summary>
    public SingleResponse<int?> ContarEnviosPorTipo(TipoCampanha.TiposCampanha[] tipos)
    {
        SingleResponse<int?> response;
        try
        {
            var codtipos = new List<short>();
            // A null tipos array throws here and is returned as an error response. An empty array
            // leaves codtipos empty, so the count is 0.
            foreach (var tipo in tipos)
            {
                codtipos.Add((short)tipo);
            }

            var agora = Options.CmdUnit.DbCmd.ObterDataHora();
            // The window runs from the day's first minute to its last minute, both inclusive in
            // the filter below.
            var inicio = agora.RetornarPrimeiroMinutoDoDia();
            var termino = agora.RetornarUltimoMinutoDoDia();

            var filter = new EFFilterParam<CRMCAMPANHACLIENTE>();
            filter.Filter = r => r.ENVIADOEM >= inicio && r.ENVIADOEM <= termino && r.EXCLUIDOEM == null && codtipos.Contains(r.CRMCAMPANHA.CODIGOCRMTIPOCAMPANHA);
            response = new(Options.Unit.CrmCampanhaCliente.Count(filter));

        }
        catch (ResponseException ex)
        {
            Logger?.WriteException(ex);
            response = ex.Response.ToSingleResponse<int?>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            response = new(ex);
        }

        return response;
    }

    #endregion

    #region Variaveis

    /// <summary>
    /// Returns the fixed catalogue of placeholders a campaign message can use, each with a
    /// description and a sample sentence. The list is built in memory on every call without
    /// touching the database, and clients receive it in the order written here.
    /// </summary>
    public ListResponse<CampanhaVariavelModel> ListarVariaveis()
    {
        try
        {
            var lista = new List<CampanhaVariavelModel>
            {
                new CampanhaVariavelModel
                {
                    Nome = CampanhaVariaveis.NomeCliente,
                    Descricao = "Nome do cliente",
                    Exemplo = $"Olá {CampanhaVariaveis.NomeCliente}, preparamos uma promoção incrível para você!"
                },
                new CampanhaVariavelModel
                {
                    Nome = CampanhaVariaveis.PrimeiroNome,
                    Descricao = "Primeiro nome do cliente",
                    Exemplo = $"Oi {CampanhaVariaveis.PrimeiroNome}, que tal matar a fome com a nossa novidade?"
                },
                new CampanhaVariavelModel
                {
                    Nome = CampanhaVariaveis.ProdutoPreferido,
                    Descricao = "Produto mais pedido pelo cliente",
                    Exemplo = $"O seu prato favorito, {CampanhaVariaveis.ProdutoPreferido}, está esperando por você!"
                },
                new CampanhaVariavelModel
                {
                    Nome = CampanhaVariaveis.UltimaCompra,
                    Descricao = "Data do último pedido realizado pelo cliente",
                    Exemplo = $"Sentimos sua falta! Seu último pedido foi em {CampanhaVariaveis.UltimaCompra}. Que tal repetir hoje?"
                },
                new CampanhaVariavelModel
                {
                    Nome = CampanhaVariaveis.LinkCardapio,
                    Descricao = "Link do seu cardápio no MeldaNia",
                    Exemplo = $"Confira todas as novidades no nosso cardápio: {CampanhaVariaveis.LinkCardapio}."
                },
                new CampanhaVariavelModel
                {
                    Nome = CampanhaVariaveis.SaldoCashbackConsumer,
                    Descricao = "Saldo de cashback disponível para o cliente usar na sua loja",
                    Exemplo = $"Você tem {CampanhaVariaveis.SaldoCashbackConsumer} de cashback esperando por você. Aproveite no próximo pedido!"
                }
            };

            return new(lista);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToListResponse<CampanhaVariavelModel>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new(ex);
        }
    }
    #endregion
}
