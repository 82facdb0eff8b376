using System.Collections.Generic;

namespace Consumer.Abstractions.Data.V2.Repositories.Crud
{
    /// <summary>
    /// Key-typed CRUD repository built on IEntityRepository. TKey fixes the key type for Find, Add
    /// and Remove, in place of the object key of the older IRepository. The Find overloads differ
    /// in how the read is tuned: plain, with a tracking choice, or with select options.
    /// </summary>
    public interface ICrudRepository<TEntity, TKey> : IEntityRepository<TEntity> 
        where TEntity : class, new()        
    {
        /// <summary>
        /// Procura e retorna a entidade atravÃ©s de sua chave primÃ¡ria
        /// </summary>
        /// 
        /// <param name="id">A chave primÃ¡ria da entidade</param>
        TEntity Find(TKey id);

        /// <summary>
        /// Procura e retorna a entidade atravÃ©s de sua chave primÃ¡ria e uma configuraÃ§Ã£o de acompanhamento
        /// </summary>
        /// 
        /// <param name="id">A chave primÃ¡ria da entidade</param>
        /// <param name="track">Verdadeiro para que a operaÃ§Ã£o acompanhÃ© a entidade ou falso para que a entidade nÃ£o seja acompanhada</param>
        TEntity Find(TKey id, bool track);

        /// <summary>
        /// Procura e retorna a entidade atravÃ©s de sua chave primÃ¡ria
        /// </summary>
        /// 
        /// <param name="id">A chave primÃ¡ria da entidade</param>
        /// <param name="options">As opÃ§Ãµes de otimizaÃ§Ã£o da consulta desta operaÃ§Ã£o</param>
        TEntity Find(TKey id, ISelectOptions options);

        /// <summary>
        /// Pesquisa e retorna o primeiro item de uma coleÃ§Ã£o de entidades
        /// </summary>
        /// <param name="param">O parÃ¢metro de filtro da busca</param>
        TEntity FindFirst(IFilterParam param);

        /// <summary>
        /// Realiza um filtro de uma coleÃ§Ã£o de entidades apartir de um parÃ¢metro de filtro, distinct e ordenaÃ§Ã£o
        /// </summary>
        /// <param name="param">O parÃ¢metro de busca</param>
        IEnumerable<TEntity> Select(ISelectParam param);

        /// <summary>
        /// Retorna a contagem do nÃºmero de entidades encontradas apartir de um parÃ¢metro de filtro
        /// </summary>
        ///        
        /// <param name="param">O parÃ¢metro de filtro</param>
        ///        
        int Count(IFilterParam param);

        /// <summary>
        /// Verifica se uma entidade existe atravÃ©s de um parÃ¢metro de filtro
        /// </summary>
        /// <param name="param">O parÃ¢metro de filtro</param>
        bool Exists(IFilterParam param);

        /// <summary>
        /// Adiciona uma nova entidade no repositÃ³rio
        /// </summary>
        /// <param name="entity">Uma entidade</param>
        TKey Add(TEntity entity);

        /// <summary>
        /// Updates an existing entity. The int result is the value the implementation reports for
        /// the change, as with Remove.
        /// </summary>
        int Modify(TEntity entity);

        /// <summary>
        /// Deletes by key instead of taking the entity. The int result is the value the
        /// implementation reports for the deletion.
        /// </summary>
        int Remove(TKey id);
    }
}
