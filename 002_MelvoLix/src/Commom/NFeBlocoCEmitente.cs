/*
 * Describes the note issuer block, whose string lengths are checked by DataAnnotations attributes
 * when the object is validated. Required marks the mandatory strings, and optional strings are
 * length-checked only when present.
 */
using CALVONO.Common;
using CALVONO.Common.Fiscal;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace MelvoLix.Commom
{
    public class NFeBlocoCEmitente
    {
        /// <summary>
        /// Exactly 14 characters. StringLength alone accepts null, so Required is what rejects a
        /// missing value.
        /// </summary>
        [StringLength(maximumLength: 14, MinimumLength = 14)]
        [Required]
        public string CNPJ_C02 { get; set; }      //14
        [StringLength(maximumLength: 60, MinimumLength = 2)]
        [Required]
        public string xNome_C03 { get; set; }   //60
        [StringLength(maximumLength: 60, MinimumLength = 1)]
        [Required]
        public string xFant_C04 { get; set; }   //60
        [StringLength(maximumLength: 60, MinimumLength = 2)]
        [Required]
        public string xLgr_C06 { get; set; }    //60
        [StringLength(maximumLength: 60, MinimumLength = 1)]
        [Required]
        public string nro_C07 { get; set; }     //60
        /// <summary>
        /// MinimumLength 0 with no Required means both null and an empty string pass validation.
        /// </summary>
        [StringLength(maximumLength: 60, MinimumLength = 0)]
        public string xCpl_C08 { get; set; }    //60
        [StringLength(maximumLength: 60, MinimumLength = 2)]
        [Required]
        public string xBairro_C09 { get; set; } //60
        /// <summary>
        /// Plain int with no attribute, so an unset value of 0 passes validation. The same holds
        /// for cPais_C14.
        /// </summary>
        public int cMun_C10 { get; set; }
        [StringLength(maximumLength: 60, MinimumLength = 2)]
        [Required]
        public string xMun_C11 { get; set; } //60
        [StringLength(maximumLength: 2, MinimumLength = 2)]
        [Required]
        public string UF_C12 { get; set; } //2
        [StringLength(maximumLength: 8, MinimumLength = 1)]
        [Required]
        public string CEP_C13 { get; set; } //8
        public int cPais_C14 { get; set; }
        [StringLength(maximumLength: 60, MinimumLength = 1)]
        public string xPais_C15 { get; set; } //60
        /// <summary>
        /// Optional, but when set it must have 6 to 14 characters.
        /// </summary>
        [StringLength(maximumLength: 14, MinimumLength = 6)]
        public string fone_C16 { get; set; }
        [StringLength(maximumLength: 14, MinimumLength = 2)]
        public string IE_C17 { get; set; } //14
        public RegimesTributarios CRT_C21 { get; set; }
    }
}
