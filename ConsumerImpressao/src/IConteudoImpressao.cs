using System.Collections.Generic;
using Consumer.Impressao.Itens;

namespace Consumer.Impressao
{
    /// <summary>
    /// Renders the items of a receipt, in the order the receipt added them.
    /// </summary>
    public interface IConteudoImpressao
    {
        void Inicializar(CupomSettings settings);
        void AddItem(TextoImpressao impressao);
        /// <summary>
        /// One table row: description first, value last.
        /// </summary>
        void AddItems(IList<TextoImpressao> impressoes);
        void AddLinhaPontilhada();
        void AddLogo();
        void AddQrCode(QrCodeImpressao qr);
    }
}
