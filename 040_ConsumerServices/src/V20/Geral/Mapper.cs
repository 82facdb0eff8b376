/*
 * Extension methods convert queue-message and log entities to and from their DTOs. Reads build a
 * new DTO with MapObject; writes copy properties onto an entity the caller supplies.
 */
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.ServiceAbstractions.Services.Geral.LogModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Geral
{
	public static class Mapper
	{
		public static MensagemInfo Map(this FILAMENSAGEM source)
		{
			var mensagem = source.MapObject<MensagemInfo>();
			// Set after MapObject, so NOME overrides any value mapped into Fila.
			mensagem.Fila = source.NOME;

			return mensagem;
		}

		public static void Map(this NovaMensagemDto source, FILAMENSAGEM dest)
		{
			source.CopyPropertiesTo(dest);

			// Assigned after the bulk copy, so TAG always ends up holding Tag.
			dest.TAG = source.Tag;
		}

		public static LogDto Map(this LOG source)
		{
			return source.MapObject<LogDto>();
		}

		public static void Map(this LogDto source, LOG dest)
		{
			source.CopyPropertiesTo(dest);
		}
	}
}
