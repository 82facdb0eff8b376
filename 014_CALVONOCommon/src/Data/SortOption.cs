using System;
using System.Linq.Expressions;
using CALVONO.Common.Extensions;

namespace CALVONO.Common.Data
{
    /// <summary>
    /// Classe usada para representar as configurações de ordenação do searchspecification.
    /// </summary>
    public class SortOption<T> : SortOption
    {
        /// <summary>
        /// Gera dinamicamente uma função para retornar o membros da classe referente ao ColumnName. Utilizado para fazer ordenações com LINQ.
        /// </summary>
        public Func<T, Object> SortColumnFunc
        {
            get
            {
                if (String.IsNullOrEmpty(this.ColumnName))
                {
                    // Thrown at access time, before any sorting, so an unset column fails early.
                    throw new NullReferenceException("ColumnName não pode ser nulo!");
                }

                return ReflectionExtensions.GetPropertyFunc<T>(this.ColumnName);
            }
        }
    }

    public class SortOption
    {
        /// <summary>
        /// O nome da coluna que será ordenada.
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// A direção da ordenação.
        /// </summary>
        public SortDirections SortDirection { get; set; }

        /// <summary>
        /// Expressão para ser usada nas consultas.
        /// </summary>
        public string Expression
        {
            get
            {
                string direction = "asc";
                if (this.SortDirection == SortDirections.Desc)
                {
                    direction = "desc";
                }

                // ColumnName goes straight into the text, e.g. "Nome desc"; any value other than
                // Desc sorts ascending.
                return this.ColumnName + " " + direction;
            }
        }
    }
}
