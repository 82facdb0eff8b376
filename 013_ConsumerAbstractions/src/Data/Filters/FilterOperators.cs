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
        /// Outros nomes dos mesmos operadores, usados pelos chamadores
        /// </summary>
        EqualsValue = Equals,
        EqualsTo = Equals,
        EqualTo = Equals,
        Equal = Equals,
        EqualAutoExpress = Equals,
        Distinct = NotEqualTo,
        Different = NotEqualTo,
        NotEqual = NotEqualTo,
        DoesNotEqualTo = NotEqualTo,
        LesserThan = LessThan,
        IsLessThan = LessThan,
        LesserThanEqualsTo = LessThanOrEqualTo,
        LessThanOrEquals = LessThanOrEqualTo,
        LessThanOrEqual = LessThanOrEqualTo,
        IsLessThanOrEqualTo = LessThanOrEqualTo,
        MoreThan = GreaterThan,
        IsGreaterThan = GreaterThan,
        GreaterThanEqualsTo = GreaterThanOrEqualTo,
        GreaterThanOrEqual = GreaterThanOrEqualTo,
        MoreThanOrEqual = GreaterThanOrEqualTo,
        IsGreaterThanOrEqualTo = GreaterThanOrEqualTo,
        BelongsTo = In
    }
}
