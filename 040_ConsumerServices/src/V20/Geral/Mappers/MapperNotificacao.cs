/*
 * Converts notification entities to info objects and copies new-notification data onto an entity,
 * using only the generic helpers.
 */
using Consumer.ServiceAbstractions.Services.Geral.NotificacaoModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Geral.Mappers
{
    public static class MapperNotificacao
    {
        public static NotificacaoInfo Map(this NOTIFICACAO source)
        {
            return source.MapObject<NotificacaoInfo>();
        }

        /// <summary>
        /// The destination entity is filled in place, and only the properties the helper carries
        /// over are set.
        /// </summary>
        public static void Map(this NovaNotificacaoInfo source, NOTIFICACAO dest)
        {
            source.CopyPropertiesTo(dest);
        }
    }
}
