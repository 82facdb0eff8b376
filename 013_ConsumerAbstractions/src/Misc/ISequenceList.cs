namespace Consumer.Abstractions.Misc
{
    /// <summary>
    /// Representa uma lista de registros sequenciados de um mesmo tipo com uma identificaÃ§Ã£o Ãºnica
    /// </summary>
    /// 
    /// <typeparam name="TSequence">Uma sequÃªncia associada a um objeto</typeparam>
    /// <typeparam name="TType">O tipo associado a uma sequÃªncia Ãºnica</typeparam>
    /// <typeparam name="TId">O valor de identificaÃ§Ã£o Ãºnica da sequÃªncia associada ao objeto</typeparam>
    public interface ISequenceList<TSequence, TType, TId> where TType : IStoredElement<TType>
    {
        /// <summary>
        /// Retorna uma sequÃªncia apartir de seu identificador Ãºnico
        /// </summary>
        /// <param name="id">O valor de identificaÃ§Ã£o Ãºnica da sequÃªncia associada um objeto</param>
        TSequence Find(TId id);

        /// <summary>
        /// Adiciona uma nova sequÃªncia
        /// </summary>
        /// <param name="sequence">Uma sequÃªncia associada a um objeto</param>
        void Add(TSequence sequence);

        /// <summary>
        /// Remove uma sequÃªncia da lista
        /// </summary>
        /// <param name="id">O valor de identificaÃ§Ã£o Ãºnica da sequÃªncia associada um objeto</param>
        void Remove(TId id);
    }
}
