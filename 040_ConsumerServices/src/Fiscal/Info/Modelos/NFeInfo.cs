/*
 * Holds the data of one NFe record for validation and transfer: identification and emission
 * settings, issuer data, monetary totals, carrier and additional text, plus a nested recipient, an
 * intermediary and lists of references, items and payments. The DataAnnotations attributes carry
 * the rules; they take effect only when a validator such as
 * System.ComponentModel.DataAnnotations.Validator runs over an instance. The type holds no logic
 * beyond its constructor, which starts the three lists empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.Info.Modelos
{
    public class NFeInfo
    {
        /// <summary>
        /// Nullable, so an instance can exist without a value here; nothing in this type assigns
        /// one.
        /// </summary>
        public long? Codigo { get; set; }
        public DateTime InseridoEm { get; set; }
        public DateTime? AtualizadoEm { get; set; }

        public short CodNFTipo { get; set; }
        public int? CodPedido { get; set; }
        public int? CodProdutoNFReclas { get; set; }

        /// <summary>
        /// Required rejects null and, with default settings, an empty string; StringLength(4) then
        /// caps the value at four characters, so "4.00" passes and "4.000" fails.
        /// </summary>
        [Required]
        [StringLength(4)]
        public string A02_versao { get; set; }

        /// <summary>
        /// Without Required, null passes validation and only the length of a set value is checked.
        /// </summary>
        [StringLength(47)]
        public string A03_Id { get; set; }
        public short B02_cUF { get; set; }
        public int B03_cNF { get; set; }
        [Required]
        [StringLength(60)]
        public string B04_natOp { get; set; }
        public short B06_mod { get; set; }
        public short B07_serie { get; set; }
        public int B08_nNF { get; set; }
        public short B11_tpNF { get; set; }
        public short B11a_idDest { get; set; }
        public int B12_cMunFG { get; set; }
        public short B22_tpEmis { get; set; }
        public short B23_cDV { get; set; }
        public short B24_tpAmb { get; set; }
        public short B25_finNFe { get; set; }
        public short B25a_indFinal { get; set; }
        public short B25b_indPres { get; set; }
        public short B25c_indIntermed { get; set; }
        public short B26_procEmi { get; set; }
        [Required]
        [StringLength(20)]
        public string B27_verProc { get; set; }
        [StringLength(14)]
        public string C02_CNPJ { get; set; }
        [StringLength(11)]
        public string C02a_CPF { get; set; }
        [StringLength(60)]
        public string C03_xNome { get; set; }
        public short C21_CRT { get; set; }

        /// <summary>
        /// RangeAttribute skips null, so only a present value must be non-negative: null passes, 0
        /// passes, -0.01 fails. The same rule holds for every nullable total below.
        /// </summary>
        [Range(0, double.MaxValue)]
        public decimal? W03_vBC { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W04_vICMS { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W04a_vICMSDeson { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W04h_vFCP { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W05_vBCST { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W06_vST { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W06a_vFCPST { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? W06b_vFCPSTRet { get; set; }

        /// <summary>
        /// Required can never fail on a non-nullable decimal, because the default 0 is a value;
        /// only the Range check rejects a negative amount.
        /// </summary>
        [Required]
        [Range(0, double.MaxValue)]
        public decimal W07_vProd { get; set; }               

        [Range(0, double.MaxValue)]
        public decimal? W08_vFrete { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W09_vSeg { get; set; }
        [Range(0, double.MaxValue)]
        public decimal? W10_vDesc { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W11_vII { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W12_vIPI { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W12a_vIPIDevol { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W13_vPIS { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W14_vCOFINS { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W15_vOutro { get; set; }

        /// <summary>
        /// Like W07_vProd, only the Range check can fail here, for a negative total.
        /// </summary>
        [Required]
        [Range(0, double.MaxValue)]
        public decimal W16_vNF { get; set; }

        [Range(0, double.MaxValue)]
        public decimal? W16a_vTotTrib { get; set; }
        [StringLength(14)]
        public string YB02_CNPJ { get; set; }
        [StringLength(60)]
        public string YB03_idCadIntTran { get; set; }
        [StringLength(500)]
        public string Z02_infAdFisco { get; set; }
        [StringLength(5000)]
        public string Z03_infCpl { get; set; }
        /// <summary>
        /// The constructor does not create this object or Intermediador, so both stay null until
        /// assigned, unlike the three lists.
        /// </summary>
        public NFeInfoDestinatario Destinatario { get; set; }
        public Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeInfoIntermediador Intermediador { get; set; }
        public List<Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeReferencia> Referencias { get; set; }
        public List<Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItem> Itens { get; set; }
        public List<Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFePagamento> Pagamentos { get; set; }

        /// <summary>
        /// Starting each list empty lets callers Add to it and loop over it without null checks;
        /// the public setters can still replace a list with null.
        /// </summary>
        public NFeInfo()
        {
            Referencias = new List<Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeReferencia>();
            Itens = new List<Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItem>();
            Pagamentos = new List<Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFePagamento>();
        }
    }
}
