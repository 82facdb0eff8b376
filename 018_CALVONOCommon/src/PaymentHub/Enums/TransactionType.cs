namespace CALVONO.Common.PaymentHub.Enums
{
    /// <summary>
    /// Id do tipo de transação vindo do PaymentHub (TransactionTypeId); nenhum valor é lido pelo código.
    /// </summary>
    public enum TransactionType
    {
    }
}
