/*
 * Handles customer (contact) records in the Entity Framework context. It maps a stored contact's
 * document number to the fiscal recipient document type, checks for duplicate name and phone
 * pairs, and inserts an imported contact together with its main address. It also writes a
 * property-by-property log of address changes. Methods report failures as ExecutionResponse values
 * instead of throwing, except the queries, which let database errors propagate. DocumentoCliente
 * and ClienteImportacaoViewModel are the plain data shapes passed in and out.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Consumer.Services.Cliente
{
    /// <summary>
    /// Database access goes through the inherited Db and Logger members. Both constructors hand
    /// either a connection string or an existing ConsumerContext to the base class.
    /// </summary>
    public class ClienteService : ServiceContext
    {
        public ClienteService(ILogger logger, string connectionString)
            : base(logger, connectionString) { }

        public ClienteService(ILogger logger, ConsumerContext context)
            : base(logger, context) { }

        /// <summary>
        /// Returns true only when street and city are non-blank after trimming, UF is non-empty,
        /// and LAT has no value yet. A null field makes the lifted comparison false, so the result
        /// is false.
        /// </summary>
        private bool VerificaSalvarLatitudeLongitude(ENDERECO endereco)
        {
            var salvarCoordenadas = false;
            if (endereco.LOGRADOURO?.Trim().Length > 0)
            {
                if (endereco.CIDADE?.Trim().Length > 0)
                {
                    if (endereco.UF?.Length > 0)
                    {
                        if (!endereco.LAT.HasValue)
                            salvarCoordenadas = true;
                    }
                }
            }
            return salvarCoordenadas;
        }


        /// <summary>
        /// Always returns an object and never null. An unknown code or an empty document keeps the
        /// default type CPFNaoInformado.
        /// </summary>
        public DocumentoCliente ObterDocumentoCliente(int codigoCliente)
        {
            // Find looks up by primary key and returns null when no contact has that code.
            var cliente = Db.CONTATOS.Find(codigoCliente);

            var retorno = new DocumentoCliente() { TipoDocumento = TiposDocumentoDestinatario.CPFNaoInformado };

            if (cliente == null)
                return retorno;

            // A null document type code is treated as 0. Foreign recipients keep CNPJOUCPF exactly
            // as stored, without the numeric filtering applied in the other branch.
            if ((cliente.CODIGOTIPODOCUMENTODESTINATARIO ?? 0) == 3) // Estrangeiro
            {
                retorno.TipoDocumento = TiposDocumentoDestinatario.Estrangeiro;
                retorno.Estrangeiro = cliente.CNPJOUCPF;
            }
            else
            {
                var documento = cliente.CNPJOUCPF.SelecionarDigitosNumericos(); // Se não foi configurado o documento, buscar o cpf / cnpj do documento (se tiver)
                if (string.IsNullOrEmpty(documento))
                    return retorno;              

                // The type is chosen by the length of the filtered document. 11 characters become
                // CPF with RGOUIE as RG, and 14 become CNPJ with RGOUIE as state registration. Any
                // other length, for example 9, leaves the type as CPFNaoInformado with no document
                // set.
                switch (documento.Length)
                {
                    case 11: // CPF                        
                        retorno.TipoDocumento = TiposDocumentoDestinatario.CPF;
                        retorno.Cpf = documento;
                        retorno.Rg = cliente.RGOUIE;
                        break;

                    case 14: // CNPJ
                        retorno.TipoDocumento = TiposDocumentoDestinatario.CNPJ;
                        retorno.Cnpj = documento;
                        retorno.IE = cliente.RGOUIE;
                        retorno.IM = null;
                        break;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Método verifica a existência de do mesmo nome e fone principal e retorna Verdadeiro caso existam
        /// </summary>
        /// <param name="codigo"></param>
        /// <param name="nome"></param>
        /// <param name="fonePrincipal"></param>
        /// <param name="tipoCadastro"></param>
        /// <returns></returns>
        public bool VerificarDadosExistentes(int codigo, string nome, string fonePrincipal, string tipoCadastro)
        {
            // Excludes the record with the given code, so an edit does not match itself. It also
            // skips soft-deleted rows (DATADELETE set) and rows of another TIPO. Returns true if
            // at least one other active contact shares the exact name and main phone.
            return Db.CONTATOS.Where(r => r.NOME == nome && r.FONEPRINCIPAL == fonePrincipal && r.CODIGO != codigo && r.TIPO == tipoCadastro && !r.DATADELETE.HasValue).Count() > 0;
        }

        /// <summary>
        /// Inserts one new contact with a single main address. It never throws; the outcome and any
        /// error text are returned in the ExecutionResponse.
        /// </summary>
        public ExecutionResponse Importar(ClienteImportacaoViewModel cliente)
        {
            ExecutionResponse model = null;
            // One timestamp is taken so that the contact and its address get the same DATAINSERT.
            DateTime dataAtual = DateTime.Now;
            CONTATOS contato = new CONTATOS()
            {
                NOME = cliente.Nome,
                FONEPRINCIPAL = cliente.FonePrincipal,
                FONERECADOS = cliente.FoneRecados,
                FONECELULAR = cliente.FoneCelular,
                TIPO = cliente.Tipo,
                EMAIL = cliente.Email,
                CNPJOUCPF = cliente.CnpjOuCpf,
                RGOUIE = cliente.RgOuIe,
                CODIGOTAXAENTREGA = cliente.CodigoTaxaEntrega,
                DATANASCIMENTO = cliente.DataNascimento,

                DATAINSERT = dataAtual,
                BLOQUEARVENDAAPOSLIMITE = "N"
            };

            ENDERECO endereco = new ENDERECO()
            {
                PRINCIPAL = true,
                DATAINSERT = dataAtual,
                DESCRICAO = "Principal",
                CEP = cliente.Cep,
                LOGRADOURO = cliente.Endereco,
                NUMERO = cliente.Numero,
                BAIRRO = cliente.Bairro,
                COMPLEMENTO = cliente.Complemento,
                CIDADE = cliente.Cidade,
                UF = cliente.Uf,
                REFERENCIA = cliente.Referencia
            };

            // Adding the address to the contact's collection lets it be inserted with the contact
            // in the same SaveChanges.
            contato.ENDERECOS.Add(endereco);

            try
            {
                // Marking the new entity as Added inserts it on SaveChanges instead of updating an
                // existing row.
                Db.Entry(contato).State = EntityState.Added;
                Db.SaveChanges();
                model = new ExecutionResponse(true, ClienteServiceRes.ClienteImportadoSucesso);
            }            
            catch (DbEntityValidationException dbex)
            {
                // Validation errors raised directly use the generic save error message followed by
                // the validation details.
                model = new ExecutionResponse(false, PadraoRes.ErroAoSalvar + Environment.NewLine + dbex.GetValidationText());

            }
            catch (Exception ex)
            {
                // A validation exception wrapped inside another exception still has its details
                // reported. Any other failure reports the innermost exception message.
                if (ex.InnerException is DbEntityValidationException validationException)
                    model = new ExecutionResponse(false, ClienteServiceRes.OcorreuErroAoImportarContato + Environment.NewLine + validationException.GetValidationText());
                else
                    model = new ExecutionResponse(false, ClienteServiceRes.OcorreuErroAoImportarContato + Environment.NewLine + ex.GetInnerMostExceptionMessage());
            }

            return model;
        }

        /// <summary>
        /// Builds one log entry listing each changed property of an address. The entry is written
        /// through the optional Logger with the user code and order number as extra values. The
        /// enderecoComparar argument holds the values before the change.
        /// </summary>
        public void RegistrarAlteracaoEndereco(int CodigoUsuario, int CodigoPedido, ENDERECO enderecoComparar, ENDERECO enderecoAlterado)
        {
            PropertyInfo[] propriedadesEndereco = typeof(ENDERECO).GetProperties();
            StringBuilder stbAlteracoes = new StringBuilder();
            stbAlteracoes.AppendLine($"Endereço {enderecoAlterado.CODIGO} alterado");
            foreach (PropertyInfo prop in propriedadesEndereco)
            {
                var getMethod = typeof(ENDERECO).GetProperty(prop.Name).GetGetMethod();
                // Properties whose getter is virtual are skipped, so only non-virtual properties
                // are compared.
                if (!getMethod.IsVirtual)
                {
                    var valorOriginal = typeof(ENDERECO).GetProperty(prop.Name).GetValue(enderecoComparar, null);
                    var valorAlterado = typeof(ENDERECO).GetProperty(prop.Name).GetValue(enderecoAlterado, null);
                    // GetValue returns boxed objects, so this reference test only rules out the
                    // same instance or two nulls. The Equals check below decides real equality;
                    // for example, two boxed 5s differ by reference but are equal.
                    if (valorOriginal != valorAlterado)
                    {
                        // A null original paired with a non-null new value counts as a change. So
                        // does a non-null original paired with null, because Equals(null) is
                        // false.
                        if (valorOriginal == null || !valorOriginal.Equals(valorAlterado))
                        {
                            stbAlteracoes.AppendLine($"Propriedade {prop.Name} alterada de {valorOriginal ?? "null"} para {valorAlterado ?? "null"}");
                        }
                    }
                }
            }
            // The entry is written even when no property changed; in that case it contains only
            // the header line.
            Logger?.WriteInfo(stbAlteracoes.ToString(), CodigoUsuario.ToString(), $"Pedido {CodigoPedido}");
        }
    }

    public class DocumentoCliente
    {
        /// <summary>
        /// CPF, CNPJ, Estrangeiro ou CPF Não Informado
        /// </summary>
        public TiposDocumentoDestinatario TipoDocumento { get; set; }

        /// <summary>
        /// CNPJ do destinatário (apenas números)
        /// </summary>
        public string Cnpj { get; set; }

        /// <summary>
        /// Inscrição estadual do destinatário
        /// </summary>
        public string IE { get; set; }

        /// <summary>
        /// Número da inscrição municipal do destinatário
        /// </summary>
        public string IM { get; set; }

        /// <summary>
        /// CPF do destinatário
        /// </summary>
        public string Cpf { get; set; }

        /// <summary>
        /// Número do RG do destinatário
        /// </summary>
        public string Rg { get; set; }

        /// <summary>
        /// Documento do destinatário estrangeiro
        /// </summary>
        public string Estrangeiro { get; set; }
    }

    public class ClienteImportacaoViewModel
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string FonePrincipal { get; set; }
        public string FoneRecados { get; set; }
        public string FoneCelular { get; set; }
        public string Email { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
        public string Tipo { get; set; }
        public string CnpjOuCpf { get; set; }
        public string RgOuIe { get; set; }
        public int? CodigoTaxaEntrega { get; set; }
        public DateTime? DataNascimento { get; set; }
        public string Complemento { get; set; }
        public string Referencia { get; set; }
    }
}
