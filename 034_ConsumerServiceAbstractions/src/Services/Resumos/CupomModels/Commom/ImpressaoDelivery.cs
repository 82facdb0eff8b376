/*
 * Carries the delivery details for a printed receipt: customer contact, delivery type as both enum
 * and text, expected time, courier, grouping data and address.
 */
using CALVONO.Common;
using System;

namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom
{
    public class ImpressaoDelivery
    {
        public EntregaTipos TipoEntregaEnum { get; set; }
        public string NomeCliente { get; set; }
        public string FonePrincipal { get; set; }
        public string FoneCelular { get; set; }
        public string TipoEntregaDescricao { get; set; }
        public DateTime? EntregaPrevistaEm { get; set; }
        public string NomeEntregador { get; set; }
        /// <summary>
        /// InfoGrupoCodigo and InfoGrupoSequencia are nullable while InfoGrupoQuantidade is a plain
        /// int, so an unset group reads as two nulls and zero.
        /// </summary>
        public int? InfoGrupoCodigo { get; set; }
        public int? InfoGrupoSequencia { get; set; }
        public int InfoGrupoQuantidade { get; set; }
        public string AppEntregadorTextQR { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// Starts as an empty ImpressaoEndereco, so printing code can read its fields without a
        /// null check; each string field inside is still null until set.
        /// </summary>
        public ImpressaoEndereco Endereco { get; set; } = new ImpressaoEndereco();
    }

    public class ImpressaoEndereco
    {
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Referencia { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
    }
}
