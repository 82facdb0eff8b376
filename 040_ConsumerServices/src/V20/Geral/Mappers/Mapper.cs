/*
 * Converts between the queue-message and log database entities and their service models. Each
 * conversion runs the generic property-copying helpers and then fixes the one field they do not
 * carry over by name.
 */
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.ServiceAbstractions.Services.Geral.LogModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Geral.Mappers
{
    public static class Mapper
    {
        // FilaMensagemModels

        public static MensagemInfo Map(this FILAMENSAGEM source)
        {
            var dest = source.MapObject<MensagemInfo>();
            // The generic mapping is followed by an explicit copy, so Fila always takes the
            // entity's NOME column.
            dest.Fila = source.NOME;
            return dest;
        }

        public static void Map(this NovaMensagemDto source, FILAMENSAGEM dest)
        {
            source.CopyPropertiesTo(dest);
            // Tag is assigned to TAG after the bulk copy, so it wins over anything the copy wrote
            // there.
            dest.TAG = source.Tag;
        }

        // LogModels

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
