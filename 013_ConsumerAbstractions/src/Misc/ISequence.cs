namespace Consumer.Abstractions.Misc
{
    /// <summary>
    /// One sequenced entry. IsNew and Removed are settable flags, so callers can see whether the
    /// entry still has to be created or should be dropped.
    /// </summary>
    public interface ISequence<TId, TType>
    {
        /// <summary>
        /// Retorna a identificaÃ§Ã£o Ãºnica da criaÃ§Ã£o em sua sequÃªncia de criaÃ§Ã£o
        /// </summary>
        TId Sequence { get; }

        /// <summary>
        /// Retorna os objetos associados a sequÃªncia
        /// </summary>
        TType Content { get; }

        /// <summary>
        /// True para representar que a sequÃªncia correspondente deve ser uma sequÃªncia nova, um a criaÃ§Ã£o de um novo estado.
        /// False caso a sequÃªncia representa uma sequÃªncia jÃ¡ processada e sem sinais de mudanÃ§a 
        /// </summary>
        bool IsNew { get; set; }

        /// <summary>
        /// True para representar que a sequÃªncia correspondente foi removida e nÃ£o possui mais associaÃ§Ã£o com os respectivos objetos
        /// </summary>
        bool Removed { get; set; }
    }
}
