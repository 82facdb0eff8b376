/*
 * Lists a collaborator's addresses as DTOs. It asks Options.Unit.Endereco for the entities of the
 * given code, maps each one with Map in the order returned, and wraps the results in a
 * ListResponse. Any failure is logged when a logger is set and comes back as a failed ListResponse
 * instead of escaping.
 */
using CALVONO.Common;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Credenciais;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System;
using System.Collections.Generic;

namespace Consumer.Services.V20.Credenciais
{
    public class EnderecoService : ServiceUnit, IEnderecoService
    {
        public ListResponse<EnderecoDto> Listar(int codColaborador)
        {
            try
            {
                var list = Options.Unit.Endereco.Listar(codColaborador);

                var lista = new List<EnderecoDto>();

                list.ForEach(r =>
                {
                    var elto = r.Map();
                    lista.Add(elto);
                });

                return new ListResponse<EnderecoDto>(lista);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                // A ResponseException already carries a response, so the result is converted from
                // that response rather than built from the exception itself.
                return ex.Response.ToListResponse<EnderecoDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<EnderecoDto>(ex);
            }
        }
    }
}
