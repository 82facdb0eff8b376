using Consumer.Abstractions.Data.V2.Repositories;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Consumer.Abstractions.Data.V2.Repositories
{
    /// <summary>
    /// Interface genÃ©rica para um repositÃ³rio baseado em entidade
    /// </summary>
    /// <typeparam name="TEntity">A entidade associada a este repositÃ³rio</typeparam>
    public interface IEntityRepository<TEntity> : IRepository 
        where TEntity : class, new()
    {
        /// <summary>
        /// Busca e retorna o primeiro objeto da coleÃ§Ã£o de entidades
        /// </summary>
        TEntity GetFirst(ISelectOptions options = null);

        /// <summary>
        /// Retorna uma lista de entidades
        /// </summary>
        IEnumerable<TEntity> List();
    }
}
