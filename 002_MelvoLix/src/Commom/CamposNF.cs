/*
 * Holds fixed field lists for note queries. The string properties give comma-separated names for
 * online, NF-e, offline and SAT offline queries, and SelecionarCamposConsulta returns an array
 * chosen by document model.
 */
using Consumer.CommonObjects.Responses;
using CALVONO.Common.Fiscal;

namespace MelvoLix.Commom
{
    public static class CamposNF
    {
        public static string CamposConsulta => "nlote,chave,codnf,serie,nnf,cstat,situacao,motivo,dtemissao,valortotal,nprotcanc";
        public static string CamposConsultaNFe => "nlote,chave,codnf,serie,nnf,cstat,situacao,motivo,dtemissao,valortotal,nprotcanc,docdestinatario";

        public static string CamposConsultaOffline => "chave,ambiente,chavenotapendente,cstat,digestvalue,dtcontingencia,dtemissao,modoentrada,nnf,nprotenvio,quantidaderecuperacao,serie,sincronizadoedoc,situacao,situacaoedoc,xmotivo,cnf";
        public static string CamposConsultaOfflineSat => "chave,ambiente,cstat,digestvalue,dtemissao,hemi,ncfe,cnf,numerocaixa,situacao,xmotivo,cnf,idintegracao,chavecanc";

        public static string[] SelecionarCamposConsulta(ModelosDocumentoFiscal modelo)
        {
            // Only NFCe gets the array with nnf, nprotcanc, justificativa and modoentrada. Every
            // other model, including one not named here, gets the list with ncfe, hemi, numerocanc
            // and numerocaixa. Each call builds a new array, so callers may change it.
            if (modelo != ModelosDocumentoFiscal.NFCe)
            {
                return new string[] { "codnf", "serie", "ncfe", "dtemissao", "hemi", "cstat", "situacao", "chave", "numerocanc", "numerocaixa", "valortotal" };
            }
            else
            {
                return new string[] { "codnf", "serie", "nnf", "dtemissao", "cstat", "situacao", "chave", "nprotcanc", "justificativa", "valortotal", "modoentrada" };
            }
        }
    }
}
