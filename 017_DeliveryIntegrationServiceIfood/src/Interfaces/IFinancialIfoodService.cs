using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Financial;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood.Interfaces
{
    /// <summary>
    /// Financial statements of the marketplace: payments, sales, reconciliation, settlements and
    /// on-demand statements.
    /// </summary>
    public interface IFinancialIfoodService
    {
        /// <summary>
        /// Filters payments by period, by payment date range and by status.
        /// </summary>
        Task<SendResult> GetPaymentDetails(string token, string merchantId, string periodId, string beginPaymentDate, string endPaymentDate, PaymentStatus status);

        /// <summary>
        /// Obtém as vendas realizadas por um merchant para o período informado. A consulta pode ser acessada por 7 dias corridos após o período do fechamento das notas.
        /// https://developer.ifood.com.br/pt-BR/docs/reference/financeiro/conciliacao/sales/overview
        /// </summary>
        /// <param name="token"></param>
        /// <param name="merchantId">Identificador do estabelecimento</param>
        /// <param name="periodId">Identificador do periodo. Ex: 2025-01-01-1</param>
        /// <param name="beginLastProcessingDate">Data inicial para filtrar apenas vendas complementares ou pedidos conciliados dentro deste período</param>
        /// <param name="endLastProcessingDate">Data final para filtrar apenas vendas complementares ou pedidos conciliados dentro deste período</param>
        /// <param name="beginOrderDate">Data inicial para filtrar apenas pedidos que ocorreram dentro deste período</param>
        /// <param name="endOrderDate">Data final para filtrar apenas pedidos que ocorreram dentro deste período</param>
        Task<SendResult> GetSalesByMerchant(string token, string merchantId, string periodId, string beginLastProcessingDate = "", string endLastProcessingDate = "", string beginOrderDate = "", string endOrderDate = "");

        /// <summary>
        /// Retorna a agenda de pagamentos para o estabelecimento informado a partir do mês informado.
        /// Para garantir que os dados estejam completos, esse endpoint pode ser chamado todos os dias até o processamento do mês ser finalizado.A consulta pode ser acessada por 7 dias corridos após o período do fechamento das notas.
        /// https://developer.ifood.com.br/pt-BR/docs/reference/financeiro/conciliacao/reconciliation/overview
        /// </summary>
        /// <param name="token"></param>
        /// <param name="merchantId">Identificador do estabelecimento</param>
        /// <param name="competence">Mês de referência. Formato: YYYY-MM</param>
        Task<SendResult> GetReconciliationByMerchant(string token, string merchantId, string competence);

        /// <summary>
        /// Retorna a agenda de repasses para o estabelecimento informado a partir do mês informado.
        /// Para garantir que os dados estejam completos, esse endpoint pode ser chamado todos os dias até o processamento do mês ser finalizado.A consulta pode ser acessada por 7 dias corridos após o período do fechamento das notas.
        /// https://developer.ifood.com.br/pt-BR/docs/reference/financeiro/conciliacao/settlements/overview
        /// </summary>
        /// <param name="token"></param>
        /// <param name="merchantId">Identificador do estabelecimento</param>
        /// <param name="beginPaymentDate">Data inicial para filtrar repasses previstos em uma agenda de pagamento dentro deste período</param>
        /// <param name="endPaymentDate">Data final para filtrar repasses previstos em uma agenda de pagamento dentro deste período</param>
        /// <param name="beginCalculationDate">Data inicial para filtrar apenas repasses realizados dentro deste período</param>
        /// <param name="endCalculationDate">Data final para filtrar repasses realizados dentro deste período</param>
        Task<SendResult> GetSettlementsByMerchant(string token, string merchantId, string beginPaymentDate, string endPaymentDate, string beginCalculationDate, string endCalculationDate);

        /// <summary>
        /// Realiza o download do arquivo pdf da agenda de pagamento da competência e salva na outra pasta.
        /// Se o Arquivo ainda não estiver disponível, um cronjob atualiza depois.
        /// </summary>
        /// <param name="url">Url do arquivo na agenda de pagamentos</param>
        /// <param name="localPath">Caminho do arquivo para salvar no servidor. Quando nenhum arquivo é especificado, ele salva na pasta padrão (Helpers.GenerateReconciliationFileFolder())</param>
        /// <returns></returns>
        Task<string> DownloadReconciliationFile(string url, string localPath);



        /// <summary>
        /// Envia solicitação de geração do Extrato de Crédito por Demanda. Este projeto não suporta processamento de arquivos em .CSV. Apenas arquivos .XLXS
        /// https://developer.ifood.com.br/pt-BR/docs/reference/financeiro/conciliacao/extrato-por-demanda/generate
        /// </summary>
        /// <param name="token"></param>
        /// <param name="merchantId">Identificador do estabelecimento</param>
        /// <param name="competence">Mês de referência. Formato: YYYY-MM</param>
        /// <returns></returns>
        Task<SendResult> GenerateReconciliationOnDemand(string token, string merchantId, string competence);

        /// <summary>
        /// Retorna status de geração de extrato por demanda.
        /// https://developer.ifood.com.br/pt-BR/docs/reference/financeiro/conciliacao/extrato-por-demanda/status/paths/~1extratos-por-demanda~1%7BrequestId%7D~1status.get/request
        /// </summary>
        /// <param name="token"></param>
        /// <param name="merchantId">Identificador do estabelecimento</param>
        /// <param name="requestId">Identificador da solicitação</param>
        /// <returns></returns>
        Task<SendResult> GetReconciliationOnDemandStatus(string token, string merchantId, string requestId);
    }
}
