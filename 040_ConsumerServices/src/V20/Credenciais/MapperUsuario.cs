/*
 * Maps the USUARIOS entity to UsuarioViewModel or UsuarioInfoViewModel, and copies a
 * UsuarioViewModel back onto an entity. Both outgoing maps start from the generic MapObject copy
 * and then take Nome from the related CONTATOS record, so that relation must be loaded and
 * non-null.
 */
using Consumer.ServiceAbstractions.Services.Credenciais.ContatoModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Credenciais
{
    public static class MapperUsuario
    {
        public static UsuarioViewModel Map(this USUARIOS source)
        {
            var result = source.MapObject<UsuarioViewModel>();
            result.Nome = source.CONTATOS.NOME;
            result.CodigoContato = source.CODIGOCONTATO;
            return result;
        }

        public static void Map(this UsuarioViewModel source, USUARIOS dest)
        {
            source.CopyPropertiesTo(dest);
        }

        public static UsuarioInfoViewModel MapToUsuarioInfoViewModel(this USUARIOS source)
        {
            var act = source.MapObject<UsuarioInfoViewModel>();
            act.Nome = source.CONTATOS.NOME;
            return act;
        }
    }
}
