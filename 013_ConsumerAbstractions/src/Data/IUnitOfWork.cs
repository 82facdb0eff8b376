namespace Consumer.Abstractions.Data
{
    /// <summary>
    /// Representa o estado de uma transaÃ§Ã£o
    /// </summary>
    public enum TransactionStatus { 
        /// <summary>
        /// IndefiniÃ§Ã£o
        /// </summary>
        None, 
        
        /// <summary>
        /// TransaÃ§Ã£o iniciada
        /// </summary>
        Started, 
        
        /// <summary>
        /// TransaÃ§Ã£o jÃ¡ existente
        /// </summary>
        AlreadyStarted, 
        
        /// <summary>
        /// Erro na transaÃ§Ã£o
        /// </summary>
        Error }

    /// <summary>
    /// Transactions are addressed by the identifier that StartTransaction returns; commit and
    /// rollback both take that identifier, so keep it for the whole unit of work.
    /// </summary>
    public interface IUnitOfWork
    {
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
