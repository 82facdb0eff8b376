/*
 * Holds the data needed to issue one note: header fields, emitter, recipient and intermediary
 * blocks, totals, transport and additional-information fields, plus lists of referenced documents,
 * items and payments. DataAnnotations and OptionalRequired attributes on the properties declare
 * lengths, ranges and required fields. AutoValidar runs Validate on this object and on each nested
 * block and list entry, and gathers every result into one list. An empty list yields a default
 * ExecutionResponse. Otherwise the response is marked failed, and each error text is rewritten
 * through RetornarDescricaoAmigavelErro before it is added to ErrorMessages.
 */
using Consumer.CommonObjects.Responses;
using CALVONO.Common.Attributes;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MelvoLix.Commom;
using MelvoLix.Commom.NFeNFCe;



namespace MelvoLix.NFe
{
    public class ConteudoEmissao
    {
        /// <summary>
        /// Group label passed to the OptionalRequired attributes of both Z block free-text fields,
        /// so they are reported under the same group.
        /// </summary>
        private const string GrupoInfoAdicional = "Informações Adicionais";
        private const string GrupoResponsavelTecnico = "Responsável Técnico";

        /// <summary>
        /// AutoValidar calls ForEach on all three lists, so they must stay non-null after
        /// construction.
        /// </summary>
        public ConteudoEmissao()
        {
            this.ListaReferencias = new List<ConteudoEmissaoDocReferenciado>();
            this.ListaItens = new List<ConteudoEmissaoItem>();
            this.ListaPagamentos = new List<ConteudoEmissaoPagamento>();
        }

        // B01
        [Required]
        public int Id_A03 { get; set; }
        [Required]
        public string versao_A02 { get; set; }
        [Required]
        public int cUF_B02 { get; set; }
        public int cNF_B03 { get; set; }
        [StringLength(60, MinimumLength = 1)]
        public string natOp_B04 { get; set; }
        public CALVONO.Common.Fiscal.ModelosDocumentoFiscal ModeloFiscal;
        public short mod_B06 { get; set; }
        public short serie_B07 { get; set; }
        public int nNF_B08 { get; set; }
        public DateTimeOffset dhEmi_B09 { get; set; }
        public DateTimeOffset dhSaiEnt_B10 { get; set; }
        public short CodNFTipo { get; set; }
        public TiposOperacao tpNF_B11 { get; set; }
        public IdentificadoresLocalDestinoOperacao idDest_B11a { get; set; }
        public int cMunFG_B12 { get; set; }
        public FormatosImpressaoDanfe tpImp_B21 { get; set; }
        public int tpEmis_B22 { get; set; }
        public int cDV_B23 { get; set; }
        public CALVONO.Common.Fiscal.TiposAmbiente tpAmb_B24 { get; set; }
        public FinalidadesEmissao finNFe_B25 { get; set; }
        public IndicaresOperacaoConsumidor indFinal_B25a { get; set; }
        public IndicadoresPresenca indPres_B25b { get; set; }
        public IndicadoresIntermediacao indIntermed_B25c { get; set; }
        public int procEmi_B26 { get; set; }
        public string verProc_B27 { get; set; }


        public long CodigoNFInfo{ get; set; }
        /// <summary>
        /// Only read in AutoValidar's failure message. When it is null, the interpolation leaves
        /// the order number blank, giving "(Pedido: )".
        /// </summary>
        public int? CodigoPedido { get; set; }
        public int? CodigoProfudoNFReclas { get; set; }
        public bool AdicionarResponsavelTecnico { get; set; }
        /// <summary>
        /// BlocoC and BlocoE start as empty instances. AutoValidar validates BlocoC on every call,
        /// but skips BlocoE if a caller sets it to null.
        /// </summary>
        public NFeBlocoCEmitente BlocoC { get; set; }= new NFeBlocoCEmitente();
        public NFeBlocoEDestinatario BlocoE { get; set; } = new NFeBlocoEDestinatario();

        /// <summary>
        /// Has no default instance and is validated only when assigned.
        /// </summary>
        public NFeBlocoYBIntermediador BlocoYB { get; set; }
        [StringLength(14)]
        public string CNPJ_GA02 { get; set; }

        // Bloco W TOTAIS
        [Range(0, double.MaxValue)]
        [Required] public decimal vBC_W03 { get; set; }
        /// <summary>
        /// Required cannot reject these non-nullable decimals, because an unset value is 0 rather
        /// than null. Only the Range check can fail them, for example when vDesc is -1.
        /// </summary>
        [Range(0, double.MaxValue)]
        [Required] public decimal vICMS_W04 { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vICMSDeson_W04a { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vFCP_W04h { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vBCST_W05 { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vST_W06 { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vFCPST_W06a { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vFCPSTRet_W06b { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vProd_W07 { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vFrete_W08 { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vSeg_W09 { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vDesc_W10 { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vII_W11 { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vIPI_W12 { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vIPIDevol_W12a { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vPIS_W13 { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vCOFINS_W14 { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vOutro_W15 { get; set; }
        [Range(0, double.MaxValue)]
        [Required] public decimal vNF_W16 { get; set; }
        /// <summary>
        /// The only W total not marked Required.
        /// </summary>
        [Range(0, double.MaxValue)]
        public decimal vTotTrib_W16a { get; set; }

        public ModalidadesFrete modFrete_X02 { get; set; }
        /// <summary>
        /// Requires exactly 14 characters when present. StringLength treats null as valid, so a
        /// missing transporter CNPJ passes.
        /// </summary>
        [StringLength(14, MinimumLength = 14)]
        public string CNPJ_X04 { get; set; }
        [StringLength(11, MinimumLength = 11)]
        public string CPF_X05 { get; set; }
        [StringLength(60, MinimumLength = 2)]
        public string xNome_X06 { get; set; }
        [StringLength(14, MinimumLength = 2)]
        public string IE_X07 { get; set; }
        [StringLength(60, MinimumLength = 1)]
        public string xEnder_X08 { get; set; }
        [StringLength(60, MinimumLength = 1)]
        public string xMun_X09 { get; set; }
        /// <summary>
        /// A state code must be exactly two characters, so "P" or "PRX" fails while null passes.
        /// </summary>
        [StringLength(2, MinimumLength = 2)]
        public string UF_X10 { get; set; }

        // Bloco Z
        [OptionalRequired(false,1,2000, GrupoInfoAdicional)]
        public string infAdFisco_Z02 { get; set; } = null;
        [OptionalRequired(false,1,5000, GrupoInfoAdicional)]
        public string infCpl_Z03 { get; set; } = null;        
        
        [OptionalRequired(false, 14, 14, "Responsável Técnico")]
        public string CNPJ_ZD02 { get; set; }

        [OptionalRequiredAttribute(false, 2, 60, "Responsável Técnico")]
        public string xContato_ZD04 { get;  set; }
        [OptionalRequiredAttribute(false, 6, 60, "Responsável Técnico")]
        public string email_ZD05 { get; set; }
        [OptionalRequiredAttribute(false, 6, 14, "Responsável Técnico")]
        public string fone_ZD06 { get; set; }
        [OptionalRequiredAttribute(false, 2, 2, "Responsável Técnico")]
        public string idCSRT_ZD08 { get; set; }

        public bool Reenvio { get; set; } = false;

        public IConteudoModelo ConteudoModelo { get; set; }
        public ConteudoEmissaoSat Sat { get; set; }
        public List<ConteudoEmissaoDocReferenciado> ListaReferencias { get; set; }
        public List<ConteudoEmissaoItem> ListaItens { get; set; }
        public List<ConteudoEmissaoPagamento> ListaPagamentos { get; set; }

        /// <summary>
        /// Errors are collected in call order: header, references, emitter, recipient and its
        /// address, items, payments, then intermediary. The messages appear in that sequence.
        /// </summary>
        public ExecutionResponse AutoValidar()
        {
            ExecutionResponse resultado;
            List<ValidationResult> lista = new List<ValidationResult>();
            lista.AddRange(this.Validate()); // Valida as propriedades com as tags
            ListaReferencias.ForEach((r) => lista.AddRange(r.Validate()));// Valida as propriedades com as tags
            lista.AddRange(this.BlocoC.Validate());
            if (this.BlocoE != null)
            {
                lista.AddRange(this.BlocoE.Validate());
                // The address is checked only when both the recipient block and its address exist.
                if (BlocoE.EnderecoDestinatario != null)
                {
                    lista.AddRange(this.BlocoE.EnderecoDestinatario.Validate());
                }
            }


            ListaItens.ForEach((r) => lista.AddRange(r.Validate()));// Valida as propriedades com as tags
            ListaPagamentos.ForEach((r) => lista.AddRange(r.Validate()));

            if (BlocoYB != null)
            {
                lista.AddRange(this.BlocoYB.Validate());
            }

            // Success depends only on the count, so any single ValidationResult fails the whole
            // note.
            if (lista.Count == 0)
            {
                resultado = new ExecutionResponse();
            }
            else
            {
                resultado = new ExecutionResponse(false, $"Alguns campos não passaram pelo processo de validação para emissão da nota (Pedido: {CodigoPedido}).");

                // ValidationResult.ToString returns the result's ErrorMessage, and that text is
                // what gets rewritten.
                lista.ForEach(r => resultado.ErrorMessages.Add(RetornarDescricaoAmigavelErro(r.ToString())));
            }

            return resultado;
        }

        /// <summary>
        /// Asks a new TratamentoRetornoValidacoesNF for one key/value pair chosen from the message,
        /// then replaces every occurrence of the key with the value. Only that single pair is
        /// applied per message, and the rest of the text is kept as is.
        /// </summary>
        public string RetornarDescricaoAmigavelErro(string mensagem)
        {
            TratamentoRetornoValidacoesNF validacaoserro = new TratamentoRetornoValidacoesNF();
            var valoresSubstituirPorLista = validacaoserro.SelecionarTratamentoValidacoes(mensagem);
            return mensagem.Replace(valoresSubstituirPorLista.Key, valoresSubstituirPorLista.Value);
        }
    }
}
