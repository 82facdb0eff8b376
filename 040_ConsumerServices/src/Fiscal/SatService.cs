/*
 * Reads SAT version records through the database context inherited from ServiceContext: either all
 * of them sorted by version, or one by its code. Both methods catch any exception and return a
 * failed response holding the message from GetInnerMostExceptionMessage. Neither method throws to
 * its caller.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Infra;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Xml.Schema;
using TS.Componente.Fiscal;

namespace Consumer.Services.Fiscal
{
	public class SatService : ServiceContext
	{
		public SatService(ILogger logger, ConsumerContext context) : base(logger, context)
		{
		}

		public ListResponse<VERSAOSAT> ListarTodos()
		{
			ListResponse<VERSAOSAT> listResponse;
			try
			{
				// The sort key VERSAO is a string, so versions are ordered as text, not as
				// numbers.
				listResponse = new ListResponse<VERSAOSAT>(this.Db.VERSAOSAT.OrderBy<VERSAOSAT, string>((VERSAOSAT r) => r.VERSAO).ToList<VERSAOSAT>());
			}
			catch (Exception e)
			{
				listResponse = new ListResponse<VERSAOSAT>(false, e.GetInnerMostExceptionMessage());
			}
			return listResponse;
		}

		public SingleResponse<VERSAOSAT> Selecionar(int codigo)
		{
			SingleResponse<VERSAOSAT> singleResponse;
			try
			{
				// FirstOrDefault gives null when no code matches, and that null is handed to the
				// response as is.
				singleResponse = new SingleResponse<VERSAOSAT>(this.Db.VERSAOSAT.Where<VERSAOSAT>((VERSAOSAT r) => r.CODIGO == codigo).FirstOrDefault<VERSAOSAT>());
			}
			catch (Exception e)
			{
				singleResponse = new SingleResponse<VERSAOSAT>(false, e.GetInnerMostExceptionMessage());
			}
			return singleResponse;
		}
	}
}
