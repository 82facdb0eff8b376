using System;

namespace Consumer.TefAbstractions
{
    /// <summary>
    /// A single stored row of the transactions table.
    /// </summary>
    public class TefTransacao
    {
        /// <summary>
        ///     Caso o tipo de Banco inserido seja SQL Server, esta Fk deverá ser alterada para permitir Null
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        ///     Ex: 171921313
        /// </summary>
        public string PontoCaptura { get; set; }

        /// <summary>
        ///     Ex: ObterDadosPOS
        /// </summary>
        public string Operacao { get; set; }

        /// <summary>
        ///     Ex: TransacoesConsultaDB, ignorado na leitura
        /// </summary>
        public string RequerConfirmacao { get; set; }

        /// <summary>
        ///     Ex: Elgin e.Sitef ou Elgin e.Pay
        /// </summary>
        public string NomeProvedor { get; set; }

        /// <summary>
        ///     ID do estabelecimento
        /// </summary>
        public string IDEstabelecimento { get; set; }

        /// <summary>
        ///     Ex:
        ///     932-CONS-CIODIA-PGWEB-TEF-170
        /// </summary>
        public string RefTransacaoLocal { get; set; }

        /// <summary>
        ///     Ex:
        ///     3202083630991
        /// </summary>
        public string RefTransacaoPayGo { get; set; }

        /// <summary>
        ///     Ex:
        ///     3202814677
        /// </summary>
        public string RefTransacaoProvedor { get; set; }

        /// <summary>
        ///     Ex:
        ///     3202827699
        /// </summary>
        public string CodigoAutorizacao { get; set; }
        
        /// <summary>
        ///     Ex:
        ///     11/02/2021 2:59:20 PM 
        /// </summary>
        public string Momento { get; set; }

        /// <summary>
        ///     Ex:
        ///     1000
        /// </summary>
        public string Valor { get; set; }

        /// <summary>
        ///     Ex:
        ///     MAESTRO
        /// </summary>
        public string CartaoTipo { get; set; }

        /// <summary>
        ///     Ex:
        ///     T431111XXXXXX1111
        /// </summary>
        public string CartaoNome { get; set; }

        /// <summary>
        ///     Ex:
        ///     Aprovada
        /// </summary>
        public string Mensagem { get; set; }

        /// <summary>
        ///     Utilizado na PayGo
        /// </summary>
        public string RefTransacaoLocalOrig { get; set; }

        /// <summary>
        ///     Ex:
        ///     093211460913
        ///         ^^        Tipo Transacao
        ///           ^^      Tipo de Hardware, Ex: Ingenico, Verifone
        ///             ^^    Metodo de Pagamento do Campo Valor
        ///               ^^  Atual Pendencia
        /// </summary>
        public short? CodigoParceiro { get; set; }

        /// <summary>
        ///     Data em que a transação foi criada
        /// </summary>
        public DateTime CriadoEm { get; set; }

        /// <summary>
        ///     (1) Confirmada
        ///     (2) Pendente
        /// </summary>
        public short Status { get; set; }

        /// <summary>
        /// Null while the transaction is not yet confirmed.
        /// </summary>
        public DateTime? ConfirmadoEm { get; set; }

        /// <summary>
        ///     CONFIRM - Confirmada
        ///     DESFAZ  - Desfeita
        /// </summary>
        public string TipoConfirmacao { get; set; }
        
        /// <summary>
        ///     Ex: 741
        ///     CODIGO DA ADQUIRENTE VALIDO
        /// </summary>
        public int? CodigoAdquirente { get; set; }
        
        /// <summary>
        ///     Ex: 741
        ///     CNPJ DA ADQUIRENTE
        /// </summary>
        public string CnpjAdquirente { get; set; }
    }
}
