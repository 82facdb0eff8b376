/*
 * Holds one group and one of its companies side by side in a single flat object: group fields are
 * prefixed Grupo, company fields Empresa, and it has no behavior beyond the constructor defaults.
 */
using System;

namespace CALVONO.Gestor.Dto
{
    public class SaaSGrupoEmpresaDto
    {
        /// <summary>
        /// Only the two handle properties start as empty strings; every other string, the
        /// certificate bytes and the expiry date start as null, so readers must check them.
        /// </summary>
        public SaaSGrupoEmpresaDto()
        {
            this.GrupoHandle = "";
            this.EmpresaHandle = "";
        }
        public string GrupoIdentificacao { get; set; }
        public string GrupoDescricao { get; set; }
        public string GrupoUsuario { get; set; }
        public string GrupoSenha { get; set; }
        public string GrupoIdUsuario { get; set; }
        public string GrupoHandle { get; set; }
        public string EmpresaHandle { get; set; }
        public string EmpresaCnpj { get; set; }
        public string EmpresaIdentificacao { get; set; }
        public string EmpresaDescricao { get; set; }
        public string EmpresaRazaoSocial { get; set; }
        public string EmpresaIdUf { get; set; }
        public string EmpresaIdCidade { get; set; }
        public string EmpresaEmail { get; set; }
        public string EmpresaInscricaoEstadual { get; set; }
        public string EmpresaEndereco { get; set; }
        public string EmpresaTelefone { get; set; }
        public string EmpresaNFCeSituacao { get; set; }
        public string EmpresaNFCeTipoContrato { get; set; }
        public string EmpresaCFeSatSituacao { get; set; }
        public string EmpresaCFeSatTipoContrato { get; set; }
        public string EmpresaNFCeSenhaCertificado { get; set; }
        /// <summary>
        /// Certificate content as raw bytes, null until assigned; DataExpCertificado is set
        /// independently and may also stay null.
        /// </summary>
        public byte[] EmpresaCertificadoByte { get; set; }
        public string EmpresaSituacao { get; set; }
        public DateTime? DataExpCertificado { get; set; }
        public string UtilizarPluginA3 { get; set; }
    }
}
