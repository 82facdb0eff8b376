/*
 * Holds the system data: manager client code, database version and a clear-base warning flag.
 */
using System;
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class SistemaConfig
    {
        public int? CodigoClienteGestor { get; set; }
        /// <summary>
        /// A System.Version reference, so null until assigned.
        /// </summary>
        public Version VersaoBancoDados { get; set; }
        public bool MostrarAvisoLimparBase { get; set; }
    }
}
