/*
 * Maps each FormasPagamento value to a Portuguese display label through a single static method.
 * The switch handles the listed members one case each. A value with no matching case, such as an
 * integer cast to the enum, falls through untouched.
 */
namespace CALVONO.Common {
    public class DescricaoFormaPagamento {
        public static string Descrever(FormasPagamento forma) {
            // Starts as an empty string, so any value not matched below returns "" instead of
            // throwing.
            string descricao = "";
            // Labels are fixed text written here and no DescriptionAttribute is read, so changing
            // a label means editing this switch.
            switch (forma) {
                case FormasPagamento.Dinheiro:
                    descricao = "Dinheiro";
                    break;
                case FormasPagamento.Cheque:
                    descricao = "Cheque";
                    break;
                case FormasPagamento.CartaoCredito:
                    descricao = "Cartão de Crédito";
                    break;
                case FormasPagamento.CartaoDebito:
                    descricao = "Cartão de Débito";
                    break;
                case FormasPagamento.CreditoLoja:
                    descricao = "Crédito Loja";
                    break;
                case FormasPagamento.ValeAlimentacao:
                    descricao = "Vale Alimentação";
                    break;
                case FormasPagamento.ValeRefeicao:
                    descricao = "Vale Refeição";
                    break;
                case FormasPagamento.ValePresente:
                    descricao = "Vale Presente";
                    break;
                case FormasPagamento.ValeCombustivel:
                    descricao = "Vale Combustível";
                    break;
                case FormasPagamento.CieloOnline:
                    descricao = "Cielo Online";
                    break;
                case FormasPagamento.PagSeguroOnline:
                    descricao = "PagSeguro Online";
                    break;
                case FormasPagamento.iFoodOnline:
                    descricao = "iFood Online";
                    break;
                case FormasPagamento.PixPagtoInstantaneo:
                    descricao = "Pix Pagamento";
                    break;
                case FormasPagamento.PixOnline:
                    descricao = "Pix Online";
                    break;
                case FormasPagamento.Outros:
                    descricao = "Outros";
                    break;
            }
            return descricao;
        }
    }
}
