using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MeldaNia.Dto
{
    public class MdPagamentoOnlineDto
    {
        /// <summary>Cartão mascarado (ex: ************1234)</summary>
        [Display(Name = "CC")]
        public string CartaoMascarado { get; set; }

        /// <summary>Nome impresso no cartão</summary>
        public string CartaoNome { get; set; }

        /// <summary>ID da transação retornado pela Cielo</summary>
        public string TID { get; set; }

        /// <summary>Número sequencial único</summary>
        public string NSU { get; set; }

        /// <summary>Código de autorização</summary>
        [Display(Name = "Autorização")]
        public string Autorizacao { get; set; }

        /// <summary>ID do pagamento na Cielo</summary>
        [Display(Name = "ID do Pagto")]
        public string PaymentId { get; set; }

        /// <summary>ID chave do Pix gerado</summary>
        public string PixId { get; set; }

        /// <summary>ID gerado pela instituição de pagamento para identificar o pagamento</summary>
        public string PixTransactionId { get; set; }

        /// <summary>QR Code do Pix</summary>
        public string PixQrCode { get; set; }

        /// <summary>Código de retorno da Cielo para a última operação deste pagamento</summary>
        [Display(Name = "Código Retorno")]
        public string CodigoRetorno { get; set; }

        /// <summary>Mensagem de retorno da Cielo para a última operação deste pagamento</summary>
        public string MensagemRetorno { get; set; }

        /// <summary>Score antifraude retornado pela Cielo (0 a 100)</summary>
        [Display(Name = "Data/Hora")]
        public int? AntiFraudeRisco { get; set; }

        public DateTime DataInsert { get; set; }

        /// <summary>Histórico de eventos OL/AF/CC/PX deste pagamento</summary>
        [Display(Name = "Histórico")]
        public List<MdPagamentoOnlineHistoricoDto> Historico { get; set; }
    }

    /// <summary>
    /// Representa uma operação (autorização, captura, cancelamento, consulta) feita em um pagamento.
    /// </summary>
    public class MdPagamentoOnlineHistoricoDto
    {
        /// <summary>
        /// Serviço Cielo que gerou o evento: OL | AF | CC | PX
        /// </summary>
        public string Evento { get; set; }

        /// <summary>
        /// Código de retorno da Cielo para esta operação específica
        /// </summary>
        [Display(Name = "Código Retorno")]
        public string CodigoRetorno { get; set; }

        /// <summary>
        /// Mensagem de retorno da Cielo para esta operação específica
        /// </summary>
        public string MensagemRetorno { get; set; }

        /// <summary>
        /// Observação descritiva da operação realizada (ex: "Venda realizada com sucesso 01.54.90.47")
        /// </summary>
        [Display(Name = "Observação")]
        public string Observacao { get; set; }

        /// <summary>
        /// Data e hora em que a operação foi registrada
        /// </summary>
        [Display(Name = "Data/Hora")]
        public DateTime DataInsert { get; set; }
    }
}
