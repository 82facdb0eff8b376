using System.Threading.Tasks;

namespace Consumer.Abstractions.Data.V2.Repositories.Crud
{
    /// <summary>
    /// Async counterparts of the ICrudRepository operations. This interface is internal, so it is
    /// visible only inside this assembly.
    /// </summary>
    internal interface IAsyncCrudRepository<TEntity, TKey> : ICrudRepository<TEntity, TKey> where TEntity : class, new()
    {
        /// <summary>
        /// Procura e retorna a entidade atravÃ©s de sua chave primÃ¡ria
        /// </summary>
        /// 
        /// <param name="id">A chave primÃ¡ria da entidade</param>
        Task<TEntity> FindAsync(TKey id);

        /// <summary>
        /// Procura e retorna a entidade atravÃ©s de sua chave primÃ¡ria
        /// </summary>
        /// 
        /// <param name="id">A chave primÃ¡ria da entidade</param>
        /// <param name="options">As opÃ§Ãµes de otimizaÃ§Ã£o da consulta desta operaÃ§Ã£o</param>
        Task<TEntity> FindAsync(TKey id, ISelectOptions options);

        /// <summary>
        /// Pesquisa e retorna o primeiro item de uma coleÃ§Ã£o de entidades
        /// </summary>
        /// <param name="param">O parÃ¢metro de filtro da busca</param>
        Task<TEntity> FindFirstAsync(IFilterParam param);

        /// <summary>
        /// Retorna a contagem do nÃºmero de entidades encontradas apartir de um parÃ¢metro de filtro
        /// </summary>
        ///        
        /// <param name="param">O parÃ¢metro de filtro</param>
        Task<int> CountAsync(IFilterParam param);

        /// <summary>
        /// Verifica se uma entidade existe atravÃ©s de um parÃ¢metro de filtro
        /// </summary>
        /// <param name="param">O parÃ¢metro de filtro</param>
        Task<bool> ExistsAsync(IFilterParam param);

        /// <summary>
        /// Adds the entity and returns its key.
        /// </summary>
        Task<TKey> AddAsync(TEntity entity);

        /// <summary>
        /// Modifies the entity; the int result is presumably a count of affected rows, mirroring
        /// the synchronous Modify.
        /// </summary>
        Task<int> ModifyAsync(TEntity entity);

        /// <summary>
        /// Removes the entity with the given key; the int result mirrors the synchronous Remove.
        /// </summary>
        Task<int> RemoveAsync(TKey id);
    }
}
