/*
 * Declares NFCeService's shared state: configuration, helper services, station code, document
 * model and the transport flag. The emission methods read this state, and it is set outside the
 * code shown.
 */
using System.Data.SqlClient;
using Consumer.CommonObjects.Logging;
using Consumer.Services.Geral;
using Consumer.Services.Pedido;
using Consumer.Services.Fiscal.Info;
using TS.Componente.Fiscal;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Fiscal;
using Consumer.Utils.Extensions;
using TS.Componente.Fiscal.NFe;
using Consumer.CommonObjects.Progress;
using MelvoLix.NFCe;
using Consumer.CommonObjects.Resultados;
using MelvoLix.NFe;
using CALVONO.Common;
using static MelvoLix.NFe.ConteudoEmissao;


namespace Consumer.Services.Fiscal.NFCe
{
    public partial class NFCeService : ServiceContext, INotifyProgress, INotifyProgress<ProgressData>
    {
        #region Variáveis de Instância
        private CONFIG config;
        private CONFIGNFCE configNfce;
        private DbService srvDb;
        private LogGeralService srvLogGeral;
        private PedidoService srvPedido;
        private ConteudoService srvConteudo;
        private InfoService srvInfo;
        private SolicitacaoService srvSolicitacao;
        private MelvoLix.NFCe.NeverStop srvNeverStop;
        private ParametrosComponenteTS parametrosComponenteTS;
        private EstacaoService srvEstacao;
        /// <summary>
        /// This station code selects both the component configuration and the station settings used
        /// for printing.
        /// </summary>
        private short codigoEstacao;
        /// <summary>
        /// This is used to choose the environment, parse access keys and map status codes.
        /// </summary>
        private ModelosDocumentoFiscal modeloDocumentoFiscal;
        /// <summary>
        /// When true, sending, reply parsing and printing go through the local component; when
        /// false, they use the service path.
        /// </summary>
        private bool emiteNFViaComponente;
        #endregion
    }
}
