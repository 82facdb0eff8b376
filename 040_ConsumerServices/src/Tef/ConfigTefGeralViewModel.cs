/*
 * Holds the general TEF settings: whether the integration is used, plus an optional payment option
 * and integration partner. Both are nullable, so an unset choice stays distinct from every enum
 * value.
 */
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.TefAbstractions;

namespace Consumer.Services.Tef
{
    public class ConfigTefGeralViewModel
    {
        /// <summary>Utiliza integração com TEF</summary>
        [System.ComponentModel.Description("Utiliza integração com TEF")]
        public bool UtilizaTef { get; set; }

        /// <summary>Opção de pagamento</summary>
        [System.ComponentModel.Description("Opção de pagamento")]
        public TefOpcoesPagamento? OpcaoPagamento { get; set; }


        /// <summary>Parceiro de integração com TEF</summary>
        [System.ComponentModel.Description("Parceiro de integração com TEF")]
        public TefParceiros? Parceiro { get; set; }



    }
}
