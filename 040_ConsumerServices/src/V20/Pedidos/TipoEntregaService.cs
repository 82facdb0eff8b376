/*
 * Returns every delivery-type record from the unit of work's TipoEntrega repository as
 * code/description pairs inside a ListResponse, turning thrown exceptions into error responses.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System;
using System.Collections.Generic;
using Consumer.CommonObjects.Logging;
using CALVONO.Consumer.Data.Entities;
using Consumer.Abstractions.Data.V2.Repositories;

namespace Consumer.Services.V20.Pedidos
{
  public class TipoEntregaService : ServiceUnit, ITipoEntregaService
  {
    #region Methods

    public ListResponse<KeyValuePair<int, string>> ListarChaveValor()
    {
      KeyValuePair<int, string> kvp;

      var lst = new List<KeyValuePair<int, string>>();

      try
      {
        foreach (var entity in Options.Unit.TipoEntrega.List())
        {
          // Duplicate CODIGO values are kept, since pairs go into a List, not a dictionary.
          kvp = new KeyValuePair<int, string>(entity.CODIGO, entity.DESCRICAO);

          lst.Add(kvp);
        }

        return new ListResponse<KeyValuePair<int, string>>(lst);
      }
      catch (ResponseException se)
      {
        // Only this catch keeps the exception's own Response for the caller; other exceptions are
        // wrapped below.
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
