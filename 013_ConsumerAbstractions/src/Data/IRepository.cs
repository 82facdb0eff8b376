using System;
using System.Collections.Generic;

namespace Consumer.Abstractions.Data
{
    /// <summary>
    /// RepresentarÃ a um repositÃ³rio tÃ­pico de dados
    /// </summary>
    /// 
    /// <typeparam name="TEntity">O tipo de entidade do repositÃ³rio, uma classe</typeparam>
    public interface IRepository<TEntity> where TEntity : class, new()
    {
        /// <summary>
        /// RepresentarÃ¡ uma funÃ§Ã£o que serÃ¡ executada no momento da criaÃ§Ã£o de um novo objeto na entidade
        /// </summary>
        Func<TEntity, bool> NewCondition { get; set; }

        /// <summary>
        /// Cria uma nova instÃ¢ncia do objeto TEntity, garantindo
        /// que todas favor execuÃ§Ã£o das CondiÃ§Ãµes de criaÃ§Ã£o de uma nova instÃ¢ncia do objeto,
        /// quando aplicÃ¡vel.
        /// </summary>
        TEntity CreateNew();

        /// <summary>
        /// Adiciona uma nova entidade no conjunto de entidades
        /// </summary>
        void Add(TEntity entity);

        /// <summary>
        /// Adiciona uma coleÃ§Ã£o com entidades no repositÃ³rio
        /// </summary>
        /// 
        /// <param name="entities">Uma coleÃ§Ã£o de entidades</param>
        void AddRange(IEnumerable<TEntity> entities);

        /// <summary>
        /// Altera uma entidade jÃ¡ encontrada diretamente no contexto do banco de dados
        /// </summary>
        /// 
        /// <param name="entity">A entidade a ser alterada</param>
        /// 
        void Modify(TEntity entity);

        /// <summary>
        /// Remove uma entidade encontrada atravÃ©s de sua chave
        /// </summary>
        /// 
        /// <param name="Id">O valor da chave da entidade</param>
        void Remove(object Id);

        /// <summary>
        /// Remove uma entidade jÃ¡ encontrada diretamente no contexto do banco de dados
        /// </summary>
        /// 
        /// <param name="entity">A entidade em questÃ£o</param>
        void Remove(TEntity entity);

        /// <summary>
        /// Remove uma coleÃ§Ã£o de entidades jÃ¡ existente no contexto do banco de dados
        /// </summary>
        /// 
        /// <param name="entities">Uma coleÃ§Ã£o de entidades</param>
        void RemoveRange(IEnumerable<TEntity> entities);

        /// <summary>
        /// Retorna o primeiro objeto da coleÃ§Ã£o de entidades
        /// </summary>
        TEntity First();

        /// <summary>
        /// Procura e retorna a entidade atravÃ©s de sua chave primÃ¡ria
        /// </summary>
        /// 
        /// <param name="id">O valor da chave primÃ¡ria da entidade</param>
        TEntity Find(object id);

        /// <summary>
        /// Procura e retorna uma entidade pela chave ou uma nova entidade caso nÃ£o exista
        /// </summary>
        /// 
        /// <param name="id">O valor da chave primÃ¡ria da entidade</param>
        TEntity FindOrNew(object id);

        /// <summary>
        /// Retorna uma coleÃ§Ã£o de todas as entidades do repositÃ³rio.
        /// </summary>
        IEnumerable<TEntity> GetAll();
    }
}
