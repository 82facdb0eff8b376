namespace CALVONO.Common.Fiscal
{
    /// <summary>
    /// Valores das constantes que podem ser utilizadas na leitura ou envio das configurações de NF.
    /// </summary>
    public static class ConstantesNF
    {
        /// <summary>
        /// Every member here is a get-only property that builds its text on each read, so callers
        /// cannot reassign these values. The version is kept as text so the trailing zeros in
        /// "4.00" survive when written out.
        /// </summary>
        public static string Versao4 { get { return "4.00"; } }

        /// <summary>
        /// Código de benefício fiscal para exibição em nota fiscal quando é uma transação com cupom ou venda consumidor (vinculado ao consumidor).
        /// </summary>
        public static string SemCodigoBeneficioFiscal { get { return "SEM CBENEF"; } }

        /// <summary>
        /// Texto para exibição de 'Ambiente Homologação' na NF-E.
        /// </summary>
        public static string NFeAmbienteHomologacao { get { return "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL"; } }
        
        /// <summary>
        /// Texto para exibição de 'Ambiente Homologação' na NFC-E.
        /// </summary>
        public static string NotaFiscalAmbienteHomologacao { get { return "NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL"; } }
        
        /// <summary>
        /// Texto de mensagem complementar de informação ao fisco para exibir na DANFE.
        /// </summary>
        public static string NFeInfoAdFisco { get { return "OBSERVACAO TESTE DA DANFE - FISCO " + " " + "OBSERVACAO TESTE DA DANFE - FISCO"; } }

        /// <summary>
        /// Texto de mensagem complementar de informação ao contribuinte para exibir na DANFE.
        /// </summary>
        public static string NFeInfoComplementar { get { return "OBSERVACAO TESTE DA DANFE CONTRIBUINTE " + " " + "OBSERVACAO TESTE DA DANFE CONTRIBUINTE"; } }

        /// <summary>
        /// Códigos do leiaute da NF-e usados como valores iniciais da nota.
        /// </summary>
        public static short IdDestinatario_OperacaoInterna { get { return 1; } }
        public static short TipoEmissao_1Normal { get { return 1; } }
        public static short FinalidadeNFe_Normal { get { return 1; } }
        public static short IndFinalNormal { get { return 0; } }
        public static short IndPresenca_Presencial { get { return 1; } }
        public static short IndIntermed_OperacaoSemIntermediador { get { return 0; } }
        public static short ProcEmi_AplicativodoContribuinte { get { return 0; } }
        public static short TipoAmbiente_Homologacao { get { return 2; } }
        public static short IndIEDestinatario_ContribuinteICM { get { return 1; } }
    }
    
}
