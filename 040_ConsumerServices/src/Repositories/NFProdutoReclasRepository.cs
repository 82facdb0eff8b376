/*
 * Repository for PRODUTONFRECLAS entities. It only passes the context to the generic EFRepository.
 */
using CALVONO.Common.EF.Patterns;
using CALVONO.Consumer.Data.Entities;
using System.Data.Entity;


namespace Consumer.Services.Repositories
{
    public class NFProdutoReclasRepository : EFRepository<PRODUTONFRECLAS>
    {
        public NFProdutoReclasRepository(DbContext context) : base(context)
        {
        }
    }
}
