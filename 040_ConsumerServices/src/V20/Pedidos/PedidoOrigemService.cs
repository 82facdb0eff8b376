/*
 * Reads every order-origin record from the unit of work's PedidoOrigem repository and returns it
 * either as mapped models or as code/description pairs, each wrapped in a ListResponse. Both
 * methods share one error pattern: a ResponseException is converted into a list response carrying
 * its Response, and any other exception becomes a ListResponse built from that exception, so
 * callers get a response instead of a throw.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System;
using System.Collections.Generic;
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoOrigemModels;
using Consumer.Services.V20.Pedidos.Mappers;
using CALVONO.Consumer.Data.Entities;
using Consumer.Abstractions.Data.V2.Repositories;

namespace Consumer.Services.V20.Pedidos
{
  public class PedidoOrigemService : ServiceUnit, IPedidoOrigemService
  {
    #region Methods

    public ListResponse<PedidoOrigemModel> Listar()
    {
      var lst = new List<PedidoOrigemModel>();

      try
      {
        PedidoOrigemModel model;

        // The list is built up first and only returned on success, so a failure partway through
        // discards the items already mapped.
        foreach (var entity in Options.Unit.PedidoOrigem.List())
        {
          model = entity.Map();

          lst.Add(model);
        }

        return new ListResponse<PedidoOrigemModel>(lst);
      }
      catch (ResponseException se)
      {
        // Logging is skipped when Logger is null; the error response is still returned.
        Logger?.WriteResponse(se.Response);

        return se.Response.ToListResponse<PedidoOrigemModel>();
      }
      catch (Exception ex)
      {
        Logger?.WriteException(ex);

        return new ListResponse<PedidoOrigemModel>(ex);
      }
    }

    public ListResponse<KeyValuePair<int, string>> ListarChaveValor()
    {
      KeyValuePair<int, string> kvp;

      var lst = new List<KeyValuePair<int, string>>();

      try
      {
        foreach (var entity in Options.Unit.PedidoOrigem.List())
        {
          // CODIGO becomes the key and DESCRICAO the value; a List is used, so duplicate codes
          // stay as separate entries.
          kvp = new KeyValuePair<int, string>(entity.CODIGO, entity.DESCRICAO);

          lst.Add(kvp);
        }

        return new ListResponse<KeyValuePair<int, string>>(lst);
      }
      catch (ResponseException se)
      {
        Logger?.WriteException(se);

        return se.Response.ToListResponse<KeyValuePair<int, string>>();
      }
      catch (Exception ex)
      {
        Logger?.WriteException(ex);

        return new ListResponse<KeyValuePair<int, string>>(ex);
      }
    }

    #endregion Methods
  }
}
