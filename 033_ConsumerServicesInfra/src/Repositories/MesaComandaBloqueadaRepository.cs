/*
 * Keeps blocked table or tab numbers, keyed by NUMERO, and lists them through the generic EF CRUD
 * base. Only the constructor, the key predicate and one listing query are added to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Infra.Repositories
{
    public class MesaComandaBloqueadaRepository : EFCrudRepository<MESACOMANDABLOQUEADA, int, ConsumerContext>, IMesaComandaBloqueadaRepository
    {
        #region -- Construtores --

        public MesaComandaBloqueadaRepository(ConsumerContext context)
            : base(context)
        {
            // NUMERO 0 marks a row as not yet saved, so 0 is not usable as a real blocked number.
            NewCondition = (r => r.NUMERO == 0);
        }

        #endregion -- Construtores --

        /// <summary>
        /// The int id is matched against NUMERO, which serves as both key and value.
        /// </summary>
        protected override Expression<Func<MESACOMANDABLOQUEADA, bool>> GetExpression(int id) => r => r.NUMERO == id;

        #region -- Consultas --

        public List<int> SelecionarNumeros()
        {
            // Unlike the other queries in these repositories, this one has no AsNoTracking, and it
            // returns the numbers in ascending order, or an empty list if none are blocked.
            return Db.MESACOMANDABLOQUEADA.OrderBy(r => r.NUMERO).Select(r => r.NUMERO).ToList();
        }

        #endregion -- Consultas --
    }
}
