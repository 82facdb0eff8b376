/*
 * Writes LOGGERAL rows, either from a validated parameter object or from just an origin and a
 * description. Both paths build the entity, validate it, add it through Options.Unit.LogGeral and
 * return the value Add produces in a SingleResponse. Validation failures are raised through
 * ThrowWhenFalse and turned back into a response by the ResponseException handler. Other
 * exceptions are wrapped as errors.
 */
#region Usings

using System;
using Consumer.Abstractions;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.LogGeralModels;
using Consumer.Services.V20.Geral.Mappers;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Extensions;

#endregion
namespace Consumer.Services.V20.Geral
{	
	public class LogGeralService : ServiceUnit, ILogGeralService
	{
		#region Public Methods

		public SingleResponse<long> Criar(NovoLogParam param)
		{
			SingleResponse<long> response;
			try
			{
				// The incoming parameter is checked before any of its fields are read, and the
				// built entity is checked again below.
				GeneralExtensions.GetValidationResponse(param).ThrowWhenFalse();

                // When Momento is null, the database server's current time is used as the
                // operation time. ORIGEM and DESCRICAO go through LadoEsquerdo with 255 and 300.
                var model = new LOGGERAL()
                {
                    DATAHORAOPERACAO = param.Momento ?? Options.Unit.Db.ObterDataHoraServidor(),
                    ORIGEM = param.Origem.LadoEsquerdo(255),
                    CODIGOORIGEM = param.CodigoOrigem,
                    DESCRICAO = param.Descricao.LadoEsquerdo(300),
                    CODIGOUSUARIOLOGIN = param.CodigoUsuario
                };

                GeneralExtensions.GetValidationResponse(model).ThrowWhenFalse();
				
				response = new SingleResponse<long>(Options.Unit.LogGeral.Add(model));

			}			
			catch (ResponseException ex)
			{
                // A validation failure is logged as an exception here, and its carried response is
                // converted to the long-typed response.
                Logger?.WriteException(ex);
                response = ex.Response.ToSingleResponse<long>();
			}
			catch (Exception ex)
			{
                Logger?.WriteException(ex);
				response = new SingleResponse<long>(ex);
			}
						
			return response;
		}

		/// <summary>
		/// Shorter variant with no parameter validation. CODIGOORIGEM is 0, no user is set, and
		/// origem is stored as passed, while descricao still goes through LadoEsquerdo with 300.
		/// </summary>
		public SingleResponse<long> Criar(string origem, string descricao)
        {
            SingleResponse<long> response;
            try
            {
                var model = new LOGGERAL()
                {
                    DATAHORAOPERACAO = Options.Unit.Db.ObterDataHoraServidor(),
                    ORIGEM = origem,
                    CODIGOORIGEM = 0,
                    DESCRICAO = descricao.LadoEsquerdo(300),
                    CODIGOUSUARIOLOGIN = null
                };

                GeneralExtensions.GetValidationResponse(model).ThrowWhenFalse();
				
				response = new SingleResponse<long>(Options.Unit.LogGeral.Add(model));   
            }			
			catch (ResponseException ex)
			{
                Logger?.WriteException(ex);
                response = ex.Response.ToSingleResponse<long>();
			}
			catch (Exception ex)
			{
                Logger?.WriteException(ex);
				response = new SingleResponse<long>(ex);
			}
						
			return response;
        }

		#endregion		
	}
}
