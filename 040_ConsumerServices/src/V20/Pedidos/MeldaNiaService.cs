/*
 * Looks up the MeldaNia record linked to an order and returns its GUIDPEDIDOMELDANIA value as a
 * string response. A missing record becomes a rule failure. Any exception is logged and returned
 * as a failed response instead of propagating.
 */
using System;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using CALVONO.Consumer.Data.Entities;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Pedidos;

public class MeldaNiaService : ServiceUnit, IMeldaNiaService
{
    /// <summary>
    /// Only passes the call on to the base initialization.
    /// </summary>
    public override void Inicializar()
    {
        base.Inicializar();
    }

    public SingleResponse<string> ObterIdentificador(int codPedido)
    {
        try
        {
            var meldaNiaPedido = Options.Unit.MeldaNiaPedido.SelecionarPedido(codPedido);
            if (meldaNiaPedido == null)
            {
                // The order code goes into the not-found message, so the caller sees which order
                // was missing.
                throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
            }
            return new SingleResponse<string>(meldaNiaPedido.GUIDPEDIDOMELDANIA);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToSingleResponse<string>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new SingleResponse<string>(ex);
        }
    }
}
