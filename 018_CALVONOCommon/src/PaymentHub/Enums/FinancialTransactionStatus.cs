namespace CALVONO.Common.PaymentHub.Enums
{
    /// <summary>
    /// Id da situação da transação vindo do PaymentHub (TransactionStatusId); nenhum valor é lido pelo código.
    /// </summary>
    public enum FinancialTransactionStatus
    {
    }
}
