namespace Consumer.Abstractions.Data.V2
{
    /// <summary>
    /// Same contract as the older IUnitOfWork, plus TransactionExists, so callers can check for an
    /// open transaction before starting another one. Commit and rollback take the identifier
    /// returned by StartTransaction.
    /// </summary>
    public interface IUnitOfWork
    {
        /// <summary>
        /// Verifica se uma transaÃ§Ã£o estÃ¡ em aberto
        /// </summary>
        bool TransactionExists { get; }
        /// <summary>
        /// Cria uma nova tramaÃ§Ã£o
        /// </summary>
        string StartTransaction();

        /// <summary>
        /// ConfirmaÃ§Ã£o das alteraÃ§Ãµes
        /// </summary>
        /// <param name="tranID">A identificaÃ§Ã£o retornada pelo mÃ©todo StartTransaction</param>
        void CommitTransaction(string tranID);

        /// <summary>
        /// Reverte as alteraÃ§Ãµes
        /// </summary>
        /// <param name="tranID">A identificaÃ§Ã£o retornada pelo mÃ©todo StartTransaction</param>
        void RollbackTransaction(string tranID);
    }
}
