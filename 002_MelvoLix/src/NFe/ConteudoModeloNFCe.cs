/*
 * Model content that always reports NFCe as its document model and carries a GrupoSaaS value.
 */
using System;
using CALVONO.Common.Fiscal;

namespace MelvoLix.NFe
{
    public class ConteudoModeloNFCe : IConteudoModelo
    {
        public ModelosDocumentoFiscal Modelo
        {
            get { return ModelosDocumentoFiscal.NFCe; }
        }

        public String GrupoSaaS { get; set; }
    }
}
