/*
 * Finds a stored observation by its description text, optionally also requiring that it carry a
 * given tag code. Both lookups shorten the input with LadoEsquerdo(40) first and return a single
 * tracked entity or null.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    public class ObservacaoRepository : EFCrudRepository<OBSERVACOES, int, ConsumerContext>, IObservacaoRepository
    {
        #region -- Construtores --

        public ObservacaoRepository(ConsumerContext context)
            : base(context)
        {
            // CODIGO 0 marks an observation not yet saved.
            NewCondition = (r => r.CODIGO == 0);
        }

        #endregion -- Construtores --

        protected override Expression<Func<OBSERVACOES, bool>> GetExpression(int id) => r => r.CODIGO == id;

        #region -- Consultas --

        public OBSERVACOES Selecionar(string descricao)
        {
            // The database comparison uses the value LadoEsquerdo(40) returns, not descricao
            // itself, so two inputs that differ only past that point find the same row.
            var descricaoAux = descricao.LadoEsquerdo(40);

            Expression<Func<OBSERVACOES, bool>> by = (r) => r.DESCRICAO == descricaoAux;
            
            // Without AsNoTracking the returned entity is tracked by the context; with no OrderBy,
            // which row comes back when descriptions repeat is left to the database.
            return Db.OBSERVACOES
                    .Where(by)
                    .FirstOrDefault();
        }

        public OBSERVACOES Selecionar(string descricao, int codCategoria)
        {
            var descricaoAux = descricao.LadoEsquerdo(40);

            // The row must also have at least one ETIQUETAS entry whose CODIGO equals
            // codCategoria; an observation with no tags never matches.
            Expression<Func<OBSERVACOES, bool>> by = (r) => 
            r.DESCRICAO == descricaoAux &&
            r.ETIQUETAS.Any(s => s.CODIGO == codCategoria);

            return Db.OBSERVACOES
                    .Where(by)
                    .FirstOrDefault();
        }

        #endregion -- Consultas --
    }
}
