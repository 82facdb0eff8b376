namespace DeliveryIntegration.Domain.Enumerators
{
    /// <summary>
    /// AllIntegrated is 0, so a new record reads as fully integrated until set otherwise.
    /// </summary>
    public enum StatusItemsOrderIntegration
    {
        /// <summary>
        /// 0 - Todos integrados
        /// </summary>
        AllIntegrated = 0,
        /// <summary>
        /// 1 - Pendente de tratamento e integração de itens de menu
        /// </summary>
        PendingReview = 1,
        /// <summary>
        /// 2 - Concluído pelo usuário
        /// </summary>
        CompletedByUser = 2
    }
}
