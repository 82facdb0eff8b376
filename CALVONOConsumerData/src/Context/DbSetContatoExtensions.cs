/*
 * Queries contacts that are not soft-deleted (DATADELETE null). The list narrows by TIPO and an
 * optional name fragment and is only run when enumerated; the two lookups run at once and return
 * one customer of type "CF", or null when none matches.
 */
using System.Data.Entity;
using System.Linq;
using CALVONO.Consumer.Data.Entities;

namespace CALVONO.Consumer.Data.Context
{
    public static class DbSetContatoExtensions
    {
        /// <summary>
        /// Contatos ativos do tipo, com o nome contendo o texto (todos se o texto for vazio).
        /// </summary>
        public static IQueryable<CONTATOS> ListarPorTipoAndNome(this DbSet<CONTATOS> contatos, string tipo, string nome)
        {
            var query = contatos.Where(c => c.DATADELETE == null && c.TIPO == tipo);
            if (!string.IsNullOrEmpty(nome))
            {
                var texto = nome.ToUpper();
                // Upper-casing both sides makes the match ignore case, so "ana" finds "MARIANA".
                query = query.Where(c => c.NOME.ToUpper().Contains(texto));
            }
            return query.OrderBy(c => c.NOME);
        }

        /// <summary>
        /// When several customers match, ordering by CODIGO makes the lowest code win, so repeated
        /// calls return the same one.
        /// </summary>
        public static CONTATOS RetornarPrimeiroClientePorEmail(this DbSet<CONTATOS> contatos, string email)
            => contatos.Where(c => c.DATADELETE == null && c.TIPO == "CF" && c.EMAIL == email).OrderBy(c => c.CODIGO).FirstOrDefault();

        public static CONTATOS RetornarPrimeiroClientePorTelefone(this DbSet<CONTATOS> contatos, string telefone)
            => contatos.Where(c => c.DATADELETE == null && c.TIPO == "CF" && (c.FONEPRINCIPAL == telefone || c.FONECELULAR == telefone))
                .OrderBy(c => c.CODIGO).FirstOrDefault();
    }
}
