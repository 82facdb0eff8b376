namespace Consumer.Abstractions.Data.Filters
{
    /// <summary>
    /// Representa operadores utilizados para filtros em strings de busca
    /// </summary>
    public enum FilterOperators
    {
        /// <summary>
        /// Igual
        /// </summary>
        [System.ComponentModel.Description("=")]
        Equals,

        /// <summary>
        /// Diferente
        /// </summary>
        [System.ComponentModel.Description("<>")]
        NotEqualTo,

        /// <summary>
        /// ContÃ©m
        /// </summary>
        [System.ComponentModel.Description("...")]
        Contains,

        /// <summary>
        /// Menor que
        /// </summary>
        [System.ComponentModel.Description("<")]
        LessThan,

        /// <summary>
        /// Menor ou igual a
        /// </summary>
        [System.ComponentModel.Description("<=")]
        LessThanOrEqualTo,

        /// <summary>
        /// Maior que
        /// </summary>
        [System.ComponentModel.Description(">")]
        GreaterThan,

        /// <summary>
        /// Maior ou igual a
        /// </summary>
        [System.ComponentModel.Description(">=")]
        GreaterThanOrEqualTo,

        /// <summary>
        /// Contido em uma coleÃ§Ã£o. Nesse caso a variÃ¡vel "Param" atribuÃ­da ao operador deverÃ¡ ser uma coleÃ§Ã£o de valores, seja qual for seu tipo
        /// </summary>
        [System.ComponentModel.Description("In")]
        In,

        /// <summary>
        ///  Verifica se a coluna de dados Ã© nula, nÃ£o deverÃ¡ ser atribuÃ­da nenhum tipo de valor o operador
        /// </summary>
        IsNull,

        /// <summary>
        ///  Verifica se a coluna de dados Ã© nÃ£o nula, nÃ£o deverÃ¡ ser atribuÃ­da nenhum tipo de valor o operador
        /// </summary>
        IsNotNull,

        /// <summary>
        /// Outros nomes dos mesmos operadores, usados pelos chamadores; repetem a descrição, pois
        /// ToString pode devolver qualquer um dos nomes de um mesmo valor
        /// </summary>
        [System.ComponentModel.Description("=")] EqualsValue = Equals,
        [System.ComponentModel.Description("=")] EqualsTo = Equals,
        [System.ComponentModel.Description("=")] EqualTo = Equals,
        [System.ComponentModel.Description("=")] Equal = Equals,
        [System.ComponentModel.Description("=")] EqualAutoExpress = Equals,
        [System.ComponentModel.Description("<>")] Distinct = NotEqualTo,
        [System.ComponentModel.Description("<>")] Different = NotEqualTo,
        [System.ComponentModel.Description("<>")] NotEqual = NotEqualTo,
        [System.ComponentModel.Description("<>")] DoesNotEqualTo = NotEqualTo,
        [System.ComponentModel.Description("<")] LesserThan = LessThan,
        [System.ComponentModel.Description("<")] IsLessThan = LessThan,
        [System.ComponentModel.Description("<=")] LesserThanEqualsTo = LessThanOrEqualTo,
        [System.ComponentModel.Description("<=")] LessThanOrEquals = LessThanOrEqualTo,
        [System.ComponentModel.Description("<=")] LessThanOrEqual = LessThanOrEqualTo,
        [System.ComponentModel.Description("<=")] IsLessThanOrEqualTo = LessThanOrEqualTo,
        [System.ComponentModel.Description(">")] MoreThan = GreaterThan,
        [System.ComponentModel.Description(">")] IsGreaterThan = GreaterThan,
        [System.ComponentModel.Description(">=")] GreaterThanEqualsTo = GreaterThanOrEqualTo,
        [System.ComponentModel.Description(">=")] GreaterThanOrEqual = GreaterThanOrEqualTo,
        [System.ComponentModel.Description(">=")] MoreThanOrEqual = GreaterThanOrEqualTo,
        [System.ComponentModel.Description(">=")] IsGreaterThanOrEqualTo = GreaterThanOrEqualTo,
        [System.ComponentModel.Description("In")] BelongsTo = In
    }
}
