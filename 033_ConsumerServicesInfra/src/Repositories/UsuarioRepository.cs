/*
 * Binds USUARIOS to the generic EF CRUD base, keyed by int CODIGO. It adds two single-user
 * lookups, one by code and one by contact code.
 */
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;

namespace Consumer.Services.Infra.Repositories
{
    public class UsuarioRepository : EFCrudRepository<USUARIOS, int, ConsumerContext>, IUsuarioRepository
    {
        public UsuarioRepository(ConsumerContext context) : base(context)
        {          
            NewCondition = r => r.CODIGO == 0;
        }

        protected override System.Linq.Expressions.Expression<System.Func<USUARIOS, bool>> GetExpression(int id)
        {
            return r => r.CODIGO == id;
        }

        /// <summary>
        /// Queries dbSet directly for a CODIGO equal to codigo, and returns null when no such user
        /// exists.
        /// </summary>
        public USUARIOS Selecionar(int codigo)
        {
            System.Linq.Expressions.Expression<Func<USUARIOS, bool>> exp = r => r.CODIGO == codigo;
            return this.dbSet.Where(exp)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns the first user linked to codContato, or null. When several users share one
        /// contact, no ordering decides which of them is returned.
        /// </summary>
        public USUARIOS SelecionarContato(int codContato)
        {
            System.Linq.Expressions.Expression<Func<USUARIOS, bool>> exp = r => r.CODIGOCONTATO == codContato;
            return this.dbSet.Where(exp)
                .FirstOrDefault();
        }
    }
}
