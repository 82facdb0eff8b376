using System;
using System.Linq.Expressions;

namespace CALVONO.Common.Data
{
    /// <summary>
    /// Classe SearchSpecification é uma classe que representa as especificações de consulta que podem ser repassadas para a camada repositório. 
    /// Optei por usar estas classes ao invés de passar simples parâmetros pois esta classe pode ser carregada pela interface do usuário, 
    /// permitindo assim a mesma da melhor forma possível, evitando o overload de métodos e também a inflexibilidade das consultas.
    /// </summary>
    public class SearchSpecification<T>
    {
        /// <summary>
        /// A expressão lambda de pesquisa.
        /// </summary>
        public Expression<Func<T, bool>> SearchExpression { get; set; }

        /// <summary>
        /// As configurações de ordenação.
        /// </summary>
        public SortOption<T> SortOption { get; set; }

        /// <summary>
        /// As configurações para paginação.
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
