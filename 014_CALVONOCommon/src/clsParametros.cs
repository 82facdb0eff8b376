/*
 * Keeps application settings and session state in static fields behind static properties, so every
 * part of the process that reads or writes them shares one copy without creating an instance. All
 * properties but one simply return or store their backing field, with no validation, conversion or
 * change notification; CodigoNomeContatoLogado is computed from two others on each read. The
 * fields start at their type defaults (null strings and tables, zero numbers, false flags), except
 * the one initialized to true, so readers must cope with unset values until something assigns
 * them. No locking guards the fields, so writes from different threads are not coordinated.
 */
using System;
using System.Data;

namespace CALVONO.Common
{
    /// <summary>
    /// Has no instance members, so an instance carries no state and every use goes through the
    /// class name.
    /// </summary>
    public class clsParametros
    {
        /// <summary>
        /// Atributos referentes ao impressão do cupom não fiscal
        /// </summary>
        private static Nullable<int> _codigoCaixaAberto;
        /// <summary>
        /// Nullable so that null can mean no value assigned, separate from a real code of 0;
        /// reading .Value while it is null throws InvalidOperationException, so check HasValue
        /// first.
        /// </summary>
        public static Nullable<int> CodigoCaixaAberto
        {
            get { return _codigoCaixaAberto; }
            set { _codigoCaixaAberto = value; }
        }

        private static string _nomeEstabelecimento;
        public static string NomeEstabelecimento
        {
            get { return _nomeEstabelecimento; }
            set { _nomeEstabelecimento = value; }
        }
        private static string _mesaOuComanda;
        public static string MesaOuComanda
        {
            get { return _mesaOuComanda; }
            set { _mesaOuComanda = value; }
        }
        private static Int32 _numeroFichas;
        /// <summary>
        /// A plain int that reads 0 until assigned; nothing here rejects negative values.
        /// </summary>
        public static Int32 NumeroFichas
        {
            get { return _numeroFichas; }
            set { _numeroFichas = value; }
        }
        private static string _endereco;
        public static string Endereco
        {
            get { return _endereco; }
            set { _endereco = value; }
        }
        private static string _telefone;
        public static string Telefone
        {
            get { return _telefone; }
            set { _telefone = value; }
        }
        private static Int32 _taxaServico;
        /// <summary>
        /// Stored as a whole number, so a fractional amount cannot be kept; there is no range
        /// check, so zero and negative values are accepted as given.
        /// </summary>
        public static Int32 TaxaServico
        {
            get { return _taxaServico; }
            set { _taxaServico = value; }
        }
        private static string _cidade;
        public static string Cidade
        {
            get { return _cidade; }
            set { _cidade = value; }
        }
        private static string _uf;
        public static string Uf
        {
            get { return _uf; }
            set { _uf = value; }
        }
        private static string _bairro;
        public static string Bairro
        {
            get { return _bairro; }
            set { _bairro = value; }
        }
        private static string _cep;
        public static string Cep
        {
            get { return _cep; }
            set { _cep = value; }
        }
        private static Nullable<double> _lat;
        /// <summary>
        /// Lat and Lon are set independently and each stays null until assigned, so a reader may
        /// find one without the other; no range check is applied to either.
        /// </summary>
        public static Nullable<double> Lat
        {
            get { return _lat; }
            set { _lat = value; }
        }
        private static Nullable<double> _lon;
        public static Nullable<double> Lon
        {
            get { return _lon; }
            set { _lon = value; }
        }
        private static string _ativaBuscaPersonalizadaProduto;
        /// <summary>
        /// A string rather than a bool: whatever text is assigned is kept verbatim, it is null
        /// until then, and its accepted values are not checked in this class.
        /// </summary>
        public static string AtivaBuscaPersonalizadaProduto
        {
            get { return _ativaBuscaPersonalizadaProduto; }
            set { _ativaBuscaPersonalizadaProduto = value; }
        }
        private static int _codigoContatoLogado;
        /// <summary>
        /// Reads 0 until assigned; CodigoNomeContatoLogado reads this value, so it shows 0 as the
        /// code before one is set.
        /// </summary>
        public static int CodigoContatoLogado
        {
            get { return _codigoContatoLogado; }
            set { _codigoContatoLogado = value; }
        }
        private static string _nomeContatoLogado;
        public static string NomeContatoLogado
        {
            get { return _nomeContatoLogado; }
            set { _nomeContatoLogado = value; }
        }
        /// <summary>
        /// Read-only and recomputed on every read, so it always reflects the current code and name.
        /// Example: code 12 and name "Caixa" give "12: Caixa"; with the name still null,
        /// String.Format writes it as empty text, giving "12: ".
        /// </summary>
        public static string CodigoNomeContatoLogado
        {
            get { return String.Format("{0}: {1}", CodigoContatoLogado, NomeContatoLogado); }
        }
        private static string _mesaOuComandaDescricao;
        public static string MesaOuComandaDescricao
        {
            get { return _mesaOuComandaDescricao; }
            set { _mesaOuComandaDescricao = value; }
        }

        private static bool _administrador;
        /// <summary>
        /// Reads false until assigned true; nothing here ties it to CodigoContatoLogado, so whoever
        /// sets them must keep the two consistent.
        /// </summary>
        public static bool Administrador
        {
            get { return _administrador; }
            set { _administrador = value; }
        }
        private static string _versaoDatabase;
        /// <summary>
        /// Kept as free text with no format check; null until assigned.
        /// </summary>
        public static string VersaoDatabase
        {
            get { return _versaoDatabase; }
            set { _versaoDatabase = value; }
        }
        private static bool _atualizacaoLocalAutorizada;
        /// <summary>
        /// Reads false until assigned.
        /// </summary>
        public static bool AtualizacaoLocalAutorizada
        {
            get { return _atualizacaoLocalAutorizada; }
            set { _atualizacaoLocalAutorizada = value; }
        }
        private static DataTable _dtCozinhas;
        /// <summary>
        /// The getter hands back the same DataTable reference that was stored, never a copy, so
        /// rows added or removed through it by one caller are seen by every other reader; it is
        /// null until assigned. Qualifying the field with the class name is the same as using it
        /// bare.
        /// </summary>
        public static DataTable DtCozinhas
        {
            get { return clsParametros._dtCozinhas; }
            set { clsParametros._dtCozinhas = value; }
        }
        private static string _cnpj;
        /// <summary>
        /// Kept exactly as given; no format or check-digit validation happens here.
        /// </summary>
        public static string Cnpj
        {
            get { return _cnpj; }
            set { _cnpj = value; }
        }
        private static string _ie;
        public static string Ie
        {
            get { return _ie; }
            set { _ie = value; }
        }
        private static string _pastaBackup;
        public static string PastaBackup
        {
            get { return _pastaBackup; }
            set { _pastaBackup = value; }
        }
        private static string _agruparItens;
        /// <summary>
        /// Like the other string options here, kept verbatim and null until set; the text that
        /// switches the behaviour on is not defined in this class.
        /// </summary>
        public static string AgruparItens
        {
            get { return _agruparItens; }
            set { _agruparItens = value; }
        }

        /// <summary>
        /// Parametro referente a obter o maior valor entre os complementos selecionados da pizza.
        /// </summary>
        private static string _pizzaValorMaior;
        public static string PizzaValorMaior
        {
            get { return _pizzaValorMaior; }
            set { _pizzaValorMaior = value; }
        }

        /// <summary>
        /// Variável referente a usar o Mapa para fazer as entregas.
        /// </summary>
        private static string _usarMapasDelivery;
        public static string UsarMapasDelivery
        {
            get { return _usarMapasDelivery; }
            set { _usarMapasDelivery = value; }
        }
        /// <summary>
        /// Variável referente a ativar o Código do produto no Cupom.
        /// </summary>
        private static string _imprimirCodigoProdutoCupomCozinha;
        public static string ImprimirCodigoProdutoCupomCozinha
        {
            get { return _imprimirCodigoProdutoCupomCozinha; }
            set { _imprimirCodigoProdutoCupomCozinha = value; }
        }

        private static string _portaIcBox;
        /// <summary>
        /// Held as text with no format check, null until assigned.
        /// </summary>
        public static string PortaIcBox
        {
            get { return _portaIcBox; }
            set { _portaIcBox = value; }
        }
        private static string _ignoraPrimeiroDigitoIcBox;
        public static string IgnoraPrimeiroDigitoIcBox
        {
            get { return _ignoraPrimeiroDigitoIcBox; }
            set { _ignoraPrimeiroDigitoIcBox = value; }
        }
        private static string _numero;
        /// <summary>
        /// Stored as text rather than a number, so values that are not purely digits can be kept.
        /// </summary>
        public static string Numero
        {
            get { return _numero; }
            set { _numero = value; }
        }
        private static string _cobrarComplementoParcial;
        public static string CobrarComplementoParcial
        {
            get { return _cobrarComplementoParcial; }
            set { _cobrarComplementoParcial = value; }
        }
        private static string _nomeProdutoPersonalizado;
        public static string NomeProdutoPersonalizado
        {
            get { return _nomeProdutoPersonalizado; }
            set { _nomeProdutoPersonalizado = value; }
        }
        private static string _ativarProdutoPersonalizado;
        public static string AtivarProdutoPersonalizado
        {
            get { return _ativarProdutoPersonalizado; }
            set { _ativarProdutoPersonalizado = value; }
        }
        private static DataTable _dtProdutosTamanhos;
        /// <summary>
        /// Same shared-reference behaviour as DtCozinhas: the stored table is returned as is, never
        /// copied, and is null until assigned.
        /// </summary>
        public static DataTable DtProdutosTamanhos
        {
            get { return clsParametros._dtProdutosTamanhos; }
            set { clsParametros._dtProdutosTamanhos = value; }
        }
        private static string _mensagemCupom1;
        /// <summary>
        /// MensagemCupom1 and MensagemCupom2 are independent fields; either can be null or empty
        /// while the other holds text.
        /// </summary>
        public static string MensagemCupom1
        {
            get { return clsParametros._mensagemCupom1; }
            set { clsParametros._mensagemCupom1 = value; }
        }
        private static string _mensagemCupom2;
        public static string MensagemCupom2
        {
            get { return clsParametros._mensagemCupom2; }
            set { clsParametros._mensagemCupom2 = value; }
        }
        private static string _atribuirUsuarioNovoPedido;
        /// <summary>
        /// This and AtribuirUsuarioNovoPedidoEntregador are separate fields, so setting one leaves
        /// the other unchanged.
        /// </summary>
        public static string AtribuirUsuarioNovoPedido
        {
            get { return clsParametros._atribuirUsuarioNovoPedido; }
            set { clsParametros._atribuirUsuarioNovoPedido = value; }
        }
        private static string _removerComplementosCupom;
        public static string RemoverComplementosCupom
        {
            get { return clsParametros._removerComplementosCupom; }
            set { clsParametros._removerComplementosCupom = value; }
        }
        private static string _razaoSocial;
        public static string RazaoSocial 
        { 
            get { return clsParametros._razaoSocial; }
            set { clsParametros._razaoSocial = value; }
        }
        private static string _exibirDocumentoCupom;
        public static string ExibirDocumentoCupom 
        { 
            get { return clsParametros._exibirDocumentoCupom; }
            set { clsParametros._exibirDocumentoCupom = value; }
        }
        private static string _imprimirContaAoMarcarFechamento;
        public static string ImprimirContaAoMarcarFechamento 
        { 
            get { return clsParametros._imprimirContaAoMarcarFechamento; }
            set { clsParametros._imprimirContaAoMarcarFechamento = value; }
        }
        private static string _imprimirCupomCancelamento;
        public static string ImprimirCupomCancelamento 
        { 
            get { return clsParametros._imprimirCupomCancelamento; }
            set { clsParametros._imprimirCupomCancelamento = value; }
        }
        private static string _reimpressaoMobile;
        public static string ReimpressaoMobile 
        { 
            get { return clsParametros._reimpressaoMobile; }
            set { clsParametros._reimpressaoMobile = value; }
        }
        private static string _removerObservacoesCupom;
        public static string RemoverObservacoesCupom 
        { 
            get { return clsParametros._removerObservacoesCupom; }
            set { clsParametros._removerObservacoesCupom = value; }
        }
        private static string _atribuirUsuarioNovoPedidoEntregador;
        public static string AtribuirUsuarioNovoPedidoEntregador 
        { 
            get { return clsParametros._atribuirUsuarioNovoPedidoEntregador; }
            set { clsParametros._atribuirUsuarioNovoPedidoEntregador = value; }
        }
        private static bool _liberarModuloPermiteRemoverInsumos = true;
        /// <summary>
        /// The only field with an initializer other than its type default: it reads true from the
        /// first use of the class until something assigns false.
        /// </summary>
        public static bool LiberarModuloPermiteRemoverInsumos
        { 
            get { return clsParametros._liberarModuloPermiteRemoverInsumos; }
            set { clsParametros._liberarModuloPermiteRemoverInsumos = value; }
        }
    }
}
