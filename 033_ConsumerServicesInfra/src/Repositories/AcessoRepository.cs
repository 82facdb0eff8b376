/*
 * Checks user access by running raw SQL against the `vwUsuarios` and `vwAcesso` views through the
 * EF context. Firebird parameters bind the codes, so user values are not concatenated into the SQL
 * text.
 */
using System.Collections.Generic;
using System.Linq;

using Consumer.ServiceAbstractions.Repositories;
using Consumer.ServiceAbstractions.Repositories.Acesso;

using FirebirdSql.Data.FirebirdClient;

using CALVONO.Common.Data.EF.Patterns.V2;
using CALVONO.Consumer.Data.Context;

namespace Consumer.Services.Infra.Repositories
{
    public class AcessoRepository : EFRepository<ConsumerContext>, IAcessoRepository
    {
        public AcessoRepository(ConsumerContext context) : base(context)
        {
        }

        public UsuarioInfo VerificarAdministrador(int codUsuario)
        {
            string query = "select Codigo, Tipo, Ativo from vwUsuarios where   Codigo = @Codigo ";

            List<FbParameter> parameters = new List<FbParameter>
            {

new FbParameter("@Codigo", codUsuario),
            };

            // Returns the first matching row mapped to `UsuarioInfo`, or null when no user has
            // that code.
            return Db.Database.SqlQuery<UsuarioInfo>(query, parameters.ToArray()).FirstOrDefault();
        }
    /// <summary>
    /// Verificar se o usuario está associado a permissão.
    /// </summary>
    public bool VerificarPermissao(int codUsuario, int codPermissao)
        {
            bool ret = false;
            string query = "select Codigo from vwAcesso where   Usuario = @Usuario and   Permissao = @Permissao ";

            List<FbParameter> parameters = new List<FbParameter>
            {

new FbParameter("@Usuario", codUsuario),
new FbParameter("@Permissao", codPermissao),
            };

            // `FirstOrDefault` on `int?` gives null when no row matches, so any matching row turns
            // the result true. A row whose `Codigo` is null would still read as no permission.
            int? usuarioId = Db.Database.SqlQuery<int?>(query, parameters.ToArray()).FirstOrDefault();
            if (usuarioId != null)
            {
                ret = true;
            }
            return ret;
        }
    }
}
