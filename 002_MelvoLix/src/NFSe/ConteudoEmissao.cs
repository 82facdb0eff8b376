using CALVONO.Common.Extensions;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelvoLix.NFSe
{
    /// <summary>
    /// Builds the TecnoNFSe content of one batch holding one RPS as a flat list of items in Itens,
    /// read by the gateway in the order they are added; the Range attributes only take effect where
    /// DataAnnotations validation is run.
    /// </summary>
    public class ConteudoEmissao : Gerador
    {
        /// <summary>
        /// Campo inserido em todas as emissões de acordo com o conteúdo da tag LoteRps/ListaRps/ident/NomeCidade do envio.
        /// Recomendamos que seja preenchido com o nome da cidade do prestador
        /// </summary>
        public string NomeCidade { get; set; }

        /// <summary>
        /// Número sequencial do lote (maior que zero). Se não for preenchido, o valor será zero
        /// </summary>
        public long NumeroLote { get; set; }

        /// <summary>
        /// CNPJ do remetente do lote
        /// </summary>
        public string CPFCNPJRemetente { get; set; }

        /// <summary>
        /// Inscrição municipal do remetente do lote
        /// </summary>
        public string InscricaoMunicipalRemetente { get; set; }

        /// <summary>
        /// Somatória do campo valor total de serviços das NFSe contidas no lote
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorTotalServicos { get; set; }

        /// <summary>
        /// Somatória do campo valor de deduções das NFSe contidas no lote
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorTotalDeducoes { get; set; }

        /// <summary>
        /// Somatória do campo valor de base de cálculo das NFSe contidas no lote
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorTotalBaseCalculo { get; set; }

        /// <summary>
        /// Vide Tabela 2 (padrão TecnoNFSe) para tipos válidos
        /// </summary>
        public TiposRps TipoRps { get; set; }

        /// <summary>
        /// Caso exista, informar a série do RPS
        /// </summary>
        public string SerieRps { get; set; }

        /// <summary>
        /// Numeração sequencial do RPS. Caso o município não utilize este conceito, a TecnoNFSe
        /// implementará para si a numeração de RPS de acordo com o conceito do padrão DANFSe
        /// </summary>
        public int NumeroRps { get; set; }

        /// <summary>
        /// Vide Tabela 4 (padrão TecnoNFSe) para situações válidas. Se for omitida, o valor será 1
        /// </summary>
        public SituacoesNota SituacaoNota { get; set; }

        /// <summary>
        /// Data de emissão do RPS (Caso o município não utilize este conceito, a TecnoNFSe implementará a data em que o
        /// serviço constar como prestado)
        /// </summary>
        public DateTime DataEmissao { get; set; }

        /// <summary>
        /// Data da competência do serviço contida no RPS (Caso o município não utilize este conceito, a TecnoNFSe utilizará a data da emissão do RPS)
        /// </summary>
        public DateTime Competencia { get; set; }

        /// <summary>
        /// CNPJ do prestador dos serviços
        /// </summary>
        public string CpfCnpjPrestador { get; set; }

        /// <summary>
        /// Inscrição municipal do prestador de serviços
        /// </summary>
        public string InscricaoMunicipalPrestador { get; set; }

        /// <summary>
        /// Razão social do prestador de serviços
        /// </summary>
        public string RazaoSocialPrestador { get; set; }

        /// <summary>
        /// Inscrição estadual do prestador. Caso não seja informada esta informação é obrigatória
        /// </summary>
        public string InscricaoEstadualPrestador { get; set; }

        /// <summary>
        /// Endereço do tipo de logradouro do prestador. Veja na tabela dinâmica os valores válidos para o município
        /// </summary>
        public string TipoLogradouroPrestador { get; set; }

        /// <summary>
        /// Endereço do logradouro do prestador
        /// </summary>
        public string EnderecoPrestador { get; set; }

        /// <summary>
        /// Número do endereço do prestador de serviços
        /// </summary>
        public string NumeroPrestador { get; set; }

        /// <summary>
        /// Complemento do endereço do prestador de serviços
        /// </summary>
        public string ComplementoPrestador { get; set; }

        /// <summary>
        /// Tipo do bairro do prestador. Preenchimento obrigatório, se a informação do endereço do prestador estiver preenchida
        /// </summary>
        public string TipoBairroPrestador { get; set; }

        /// <summary>
        /// Nome do bairro do prestador de serviços. Preenchimento obrigatório, se a informação do endereço do prestador estiver preenchida
        /// </summary>
        public string BairroPrestador { get; set; }

        /// <summary>
        /// Código total do município onde o prestador se encontra. Preenchimento obrigatório, se a informação do endereço do prestador estiver preenchida
        /// </summary>
        public int CodigoCidadePrestador { get; set; }

        /// <summary>
        /// Nome da cidade onde o prestador de serviços se encontra. Preenchimento obrigatório, se a informação do endereço do prestador estiver preenchida
        /// </summary>
        public string DescricaoCidadePrestador { get; set; }

        /// <summary>
        /// Telefone do prestador de serviços
        /// </summary>
        public string TelefonePrestador { get; set; }

        /// <summary>
        /// E-mail do prestador de serviços
        /// </summary>
        public string EmailPrestador { get; set; }

        /// <summary>
        /// CEP do endereço do prestador de serviços
        /// </summary>
        public string CepPrestador { get; set; }

        /// <summary>
        /// Indica se o prestador é optante do simples nacional
        /// </summary>
        public OpcoesSimNao OptanteSimplesNacional { get; set; }

        /// <summary>
        /// Indica se o prestador é incentivador cultural
        /// </summary>
        public OpcoesSimNao IncentivadorCultural { get; set; }

        /// <summary>
        /// Tabela 15 (padrão TecnoNFSe) - Regime especial de tributação
        /// </summary>
        public RegimesEspeciaisTributacao RegimeEspecialTributacao { get; set; }

        /// <summary>
        /// Tabela 14 (padrão TecnoNFSe) - Natureza de tributação
        /// </summary>
        public NaturezasTributacao NaturezaTributacao { get; set; }

        /// <summary>
        /// Indica se a nota é emitida considerando um incentivo fiscal
        /// </summary>
        public OpcoesSimNao IncentivoFiscal { get; set; }

        /// <summary>
        /// Indica o tipo de tributação da NFSe
        /// * 1 - Tributação no município
        /// * 2 - Tributação fora do município
        /// * 3 - Isenção
        /// * 4 - Imune
        /// * 5 - Exigibilidade suspensa por decisão judicial
        /// * 6 - Exigibilidade suspensa por procedimento administrativo
        /// * 7 - Não incidência no município prestador
        /// * 8 - Substituição tributária
        /// * 9 - Tributação no prestador (Simples Nacional)
        /// </summary>
        public TiposTributacao TipoTributacao { get; set; }

        /// <summary>
        /// Código ISS do serviço padrão TecnoNFSe. Vide Tabela 22. Caso omitido será considerado como '1'
        /// </summary>
        public ExigibilidadesISS ExigibilidadeISS { get; set; }

        /// <summary>
        /// Código da operação da nota
        /// </summary>
        public string Operacao { get; set; }

        /// <summary>
        /// Código do item da lista de serviço
        /// </summary>
        public string CodigoItemListaServico { get; set; }

        /// <summary>
        /// Código de tributação do município
        /// </summary>
        public string CodigoTributacaoMunicipio { get; set; }

        /// <summary>
        /// Código CNAE da atividade
        /// </summary>
        public string CodigoCnae { get; set; }

        /// <summary>
        /// Descrição detalhada da prestação do serviço que deverá constituir o campo Observação da NFSe
        /// </summary>
        public string DiscriminacaoServico { get; set; }

        /// <summary>
        /// Código total do município da entidade onde o ISS seja devido. Preenchimento obrigatório para notas não emitidas no mesmo município do prestador
        /// </summary>
        public int MunicipioIncidencia { get; set; }

        /// <summary>
        /// Código total do município onde o serviço foi prestado
        /// </summary>
        public int CodigoCidadePrestacao { get; set; }

        /// <summary>
        /// Nome da cidade onde o serviço foi prestado
        /// </summary>
        public string DescricaoCidadePrestacao { get; set; }

        /// <summary>
        /// CNPJ ou CPF do tomador de serviços
        /// </summary>
        public string CpfCnpjTomador { get; set; }

        /// <summary>
        /// Nome ou Razão Social do Tomador de serviços. Obrigatório se o tomador for pessoa jurídica
        /// </summary>
        public string RazaoSocialTomador { get; set; }

        /// <summary>
        /// Inscrição estadual do tomador de serviços. Caso não seja informada esta informação é obrigatória
        /// </summary>
        public string InscricaoEstadualTomador { get; set; }

        /// <summary>
        /// Inscrição municipal do tomador de serviços
        /// </summary>
        public string InscricaoMunicipalTomador { get; set; }

        /// <summary>
        /// Tipo de logradouro do tomador. Veja na tabela dinâmica os valores válidos para o município
        /// </summary>
        public string TipoLogradouroTomador { get; set; }

        /// <summary>
        /// Endereço do logradouro do tomador de serviços
        /// </summary>
        public string EnderecoTomador { get; set; }

        /// <summary>
        /// Número do logradouro do tomador de serviços
        /// </summary>
        public string NumeroTomador { get; set; }

        /// <summary>
        /// Complemento do endereço do tomador de serviços
        /// </summary>
        public string ComplementoTomador { get; set; }

        /// <summary>
        /// Bairro do tomador de serviços sendo obrigatório mediante o preenchimento do endereço
        /// </summary>
        public string BairroTomador { get; set; }

        /// <summary>
        /// Código do município do endereço do tomador de serviços sendo obrigatório mediante o preenchimento do endereço
        /// </summary>
        public int CodigoCidadeTomador { get; set; }

        /// <summary>
        /// Nome do município do endereço do tomador de serviços sendo obrigatório mediante o preenchimento do endereço
        /// </summary>
        public string DescricaoCidadeTomador { get; set; }

        /// <summary>
        /// Unidade da Federação do endereço do tomador de serviços sendo obrigatório mediante o preenchimento do endereço
        /// </summary>
        public string UfTomador { get; set; }

        /// <summary>
        /// Nome do CEP do endereço do tomador de serviços sendo obrigatório mediante o preenchimento do endereço
        /// </summary>
        public string CepTomador { get; set; }

        /// <summary>
        /// Código do país de residência do tomador de serviços
        /// Para prestador de serviço do exterior, enviar o código Bacen
        /// </summary>
        public int PaisTomador { get; set; }

        /// <summary>
        /// Telefone do tomador
        /// </summary>
        public string TelefoneTomador { get; set; }

        /// <summary>
        /// E-mail do tomador
        /// </summary>
        public string EmailTomador { get; set; }

        /// <summary>
        /// Percentual de alíquota de PIS
        /// </summary>
        [Range(0.0001, 1)]
        public decimal AliquotaPIS { get; set; }

        /// <summary>
        /// Percentual de alíquota de COFINS
        /// </summary>
        [Range(0.0001, 1)]
        public decimal AliquotaCOFINS { get; set; }

        /// <summary>
        /// Percentual de alíquota de INSS
        /// </summary>
        [Range(0.0001, 1)]
        public decimal AliquotaINSS { get; set; }

        /// <summary>
        /// Percentual de alíquota de IR
        /// </summary>
        [Range(0.0001, 1)]
        public decimal AliquotaIR { get; set; }

        /// <summary>
        /// Percentual de alíquota de CSLL
        /// </summary>
        [Range(0.0001, 1)]
        public decimal AliquotaCSLL { get; set; }

        /// <summary>
        /// Valor de PIS
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorPIS { get; set; }

        /// <summary>
        /// Valor de COFINS
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorCOFINS { get; set; }

        /// <summary>
        /// Valor de INSS
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorINSS { get; set; }

        /// <summary>
        /// Valor de IR
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorIR { get; set; }

        /// <summary>
        /// Valor de CSLL
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorCSLL { get; set; }

        /// <summary>
        /// Valor retido com IR, PIS, COFINS e CSLL, desde que os mesmos não tenham sido retidos especificamente em seus campos específicos
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal OutrasRetencoes { get; set; }

        /// <summary>
        /// Desconto aplicado de modo incondicionado para o cálculo do valor total de serviços da NFSe a partir da rps
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal DescontoIncondicionado { get; set; }

        /// <summary>
        /// Desconto aplicado de modo condicionado para o cálculo do valor total de serviços da NFSe a partir da rps
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal DescontoCondicionado { get; set; }

        /// <summary>
        /// Valor de deduções
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorDeducoes { get; set; }

        /// <summary>
        /// Valor total dos serviços
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorServicos { get; set; }

        /// <summary>
        /// Valor de base de cálculo
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal BaseCalculo { get; set; }

        /// <summary>
        /// Alíquota de ISS
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal AliquotaISS { get; set; }

        /// <summary>
        /// Valor de ISS
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorIss { get; set; }

        /// <summary>
        /// Indica se o ISS é retido como parâmetro de saída
        /// * 1   Sim (Padrão)
        /// * 2   Não
        /// </summary>
        public OpcoesSimNao IssRetido { get; set; }

        /// <summary>
        /// Valor de ISS retido
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorISSRetido { get; set; }

        /// <summary>
        /// Valor líquido da NFSe
        /// </summary>
        [Range(0, Double.MaxValue)]
        public decimal ValorLiquidoNfse { get; set; }

        /// <summary>
        /// Fills Itens in a fixed order: an optional header, the batch block from INCLUIR to
        /// SALVAR, then the RPS block from INCLUIRRPS to SALVARRPS. Reordering, dropping or
        /// renaming a line changes what the gateway receives, since each key is taken from the
        /// property name via nameof.
        /// </summary>
        public override void PrepararItens(bool emiteNFViaComponente)
        {
            // The format, standard and city header lines are written only when the note is not
            // emitted through the component, so they appear only in text sent straight to the
            // gateway.
            if (!emiteNFViaComponente)
            {
                this.Itens.Add("formato=tx2");
                this.Itens.Add("padrao=TecnoNFSe");
                this.Itens.Add(nameof(this.NomeCidade).Concatenar(this.NomeCidade));
            }
            // INCLUIR opens the batch block and SALVAR closes it, so the batch fields must stay
            // between them.
            this.Itens.Add("INCLUIR");
            this.Itens.Add(nameof(this.NumeroLote).Concatenar(this.NumeroLote));
            // The trailing arguments of Concatenar are passed as written for each field; the 14
            // here and on the provider CNPJ is a length passed to the extension, alongside its two
            // flags.
            this.Itens.Add(nameof(this.CPFCNPJRemetente).Concatenar(this.CPFCNPJRemetente, false, true, 14));
            this.Itens.Add(nameof(this.InscricaoMunicipalRemetente).Concatenar(this.InscricaoMunicipalRemetente, false));
            this.Itens.Add(nameof(this.ValorTotalServicos).Concatenar(this.ValorTotalServicos));
            this.Itens.Add(nameof(this.ValorTotalDeducoes).Concatenar(this.ValorTotalDeducoes));
            this.Itens.Add(nameof(this.ValorTotalBaseCalculo).Concatenar(this.ValorTotalBaseCalculo));
            // The batch block is saved before the RPS block opens, so the batch totals are written
            // before the RPS values they sum.
            this.Itens.Add("SALVAR");
            this.Itens.Add("INCLUIRRPS");
            // Enum fields are sent as their integer value, so changing an enum member's number
            // changes the code sent to the gateway.
            this.Itens.Add(nameof(this.TipoRps).Concatenar(Convert.ToInt32(this.TipoRps)));
            this.Itens.Add(nameof(this.SerieRps).Concatenar(this.SerieRps));
            this.Itens.Add(nameof(this.NumeroRps).Concatenar(this.NumeroRps));
            this.Itens.Add(nameof(this.SituacaoNota).Concatenar(Convert.ToInt32(this.SituacaoNota)));
            this.Itens.Add(nameof(this.DataEmissao).Concatenar(this.DataEmissao));
            // Competencia passes true to Concatenar while DataEmissao does not, so the two dates
            // may be written in different forms by the extension.
            this.Itens.Add(nameof(this.Competencia).Concatenar(this.Competencia, true));
            this.Itens.Add(nameof(this.CpfCnpjPrestador).Concatenar(this.CpfCnpjPrestador, false, true, 14));
            this.Itens.Add(nameof(this.InscricaoMunicipalPrestador).Concatenar(this.InscricaoMunicipalPrestador, false));
            // The provider's corporate name passes the flag pair true, false, unlike the address
            // fields around it, which use the defaults.
            this.Itens.Add(nameof(this.RazaoSocialPrestador).Concatenar(this.RazaoSocialPrestador, true, false));
            this.Itens.Add(nameof(this.InscricaoEstadualPrestador).Concatenar(this.InscricaoEstadualPrestador, false));
            this.Itens.Add(nameof(this.TipoLogradouroPrestador).Concatenar(this.TipoLogradouroPrestador));
            this.Itens.Add(nameof(this.EnderecoPrestador).Concatenar(this.EnderecoPrestador));
            this.Itens.Add(nameof(this.NumeroPrestador).Concatenar(this.NumeroPrestador));
            this.Itens.Add(nameof(this.ComplementoPrestador).Concatenar(this.ComplementoPrestador));
            this.Itens.Add(nameof(this.TipoBairroPrestador).Concatenar(this.TipoBairroPrestador));
            this.Itens.Add(nameof(this.BairroPrestador).Concatenar(this.BairroPrestador));
            this.Itens.Add(nameof(this.CodigoCidadePrestador).Concatenar(this.CodigoCidadePrestador));
            this.Itens.Add(nameof(this.DescricaoCidadePrestador).Concatenar(this.DescricaoCidadePrestador));
            this.Itens.Add(nameof(this.TelefonePrestador).Concatenar(this.TelefonePrestador, false));
            this.Itens.Add(nameof(this.EmailPrestador).Concatenar(this.EmailPrestador));
            this.Itens.Add(nameof(this.CepPrestador).Concatenar(this.CepPrestador));
            this.Itens.Add(nameof(this.OptanteSimplesNacional).Concatenar(Convert.ToInt32(this.OptanteSimplesNacional)));
            this.Itens.Add(nameof(this.IncentivadorCultural).Concatenar(Convert.ToInt32(this.IncentivadorCultural)));
            this.Itens.Add(nameof(this.RegimeEspecialTributacao).Concatenar(Convert.ToInt32(this.RegimeEspecialTributacao)));
            this.Itens.Add(nameof(this.NaturezaTributacao).Concatenar(Convert.ToInt32(this.NaturezaTributacao)));
            this.Itens.Add(nameof(this.IncentivoFiscal).Concatenar(Convert.ToInt32(this.IncentivoFiscal)));
            this.Itens.Add(nameof(this.TipoTributacao).Concatenar(Convert.ToInt32(this.TipoTributacao)));
            this.Itens.Add(nameof(this.ExigibilidadeISS).Concatenar(Convert.ToInt32(this.ExigibilidadeISS)));
            this.Itens.Add(nameof(this.Operacao).Concatenar(this.Operacao));
            this.Itens.Add(nameof(this.CodigoItemListaServico).Concatenar(this.CodigoItemListaServico));
            this.Itens.Add(nameof(this.CodigoTributacaoMunicipio).Concatenar(this.CodigoTributacaoMunicipio));
            this.Itens.Add(nameof(this.CodigoCnae).Concatenar(this.CodigoCnae));
            this.Itens.Add(nameof(this.DiscriminacaoServico).Concatenar(this.DiscriminacaoServico));
            this.Itens.Add(nameof(this.MunicipioIncidencia).Concatenar(this.MunicipioIncidencia));
            this.Itens.Add(nameof(this.CodigoCidadePrestacao).Concatenar(this.CodigoCidadePrestacao));
            this.Itens.Add(nameof(this.DescricaoCidadePrestacao).Concatenar(this.DescricaoCidadePrestacao));
            // Taker fields are written even when empty, since no field in this method is skipped
            // on a null or blank value.
            this.Itens.Add(nameof(this.CpfCnpjTomador).Concatenar(this.CpfCnpjTomador));
            this.Itens.Add(nameof(this.RazaoSocialTomador).Concatenar(this.RazaoSocialTomador));
            this.Itens.Add(nameof(this.InscricaoEstadualTomador).Concatenar(this.InscricaoEstadualTomador));
            this.Itens.Add(nameof(this.InscricaoMunicipalTomador).Concatenar(this.InscricaoMunicipalTomador));
            this.Itens.Add(nameof(this.TipoLogradouroTomador).Concatenar(this.TipoLogradouroTomador));
            this.Itens.Add(nameof(this.EnderecoTomador).Concatenar(this.EnderecoTomador));
            this.Itens.Add(nameof(this.NumeroTomador).Concatenar(this.NumeroTomador));
            this.Itens.Add(nameof(this.ComplementoTomador).Concatenar(this.ComplementoTomador));
            this.Itens.Add(nameof(this.BairroTomador).Concatenar(this.BairroTomador));
            this.Itens.Add(nameof(this.CodigoCidadeTomador).Concatenar(this.CodigoCidadeTomador));
            this.Itens.Add(nameof(this.DescricaoCidadeTomador).Concatenar(this.DescricaoCidadeTomador));
            // UfTomador passes 2 as the length argument, matching a two-letter state code.
            this.Itens.Add(nameof(this.UfTomador).Concatenar(this.UfTomador, false, false, 2));
            this.Itens.Add(nameof(this.CepTomador).Concatenar(this.CepTomador));
            this.Itens.Add(nameof(this.PaisTomador).Concatenar(this.PaisTomador));
            this.Itens.Add(nameof(this.TelefoneTomador).Concatenar(this.TelefoneTomador, false));
            this.Itens.Add(nameof(this.EmailTomador).Concatenar(this.EmailTomador));
            // The PIS, COFINS, INSS, IR and CSLL rates are sent with 4 decimal places, while their
            // Range attributes limit them to 0.0001 through 1. A rate of 0.0065, for example,
            // keeps all four decimals; with 2 it would become 0.01.
            this.Itens.Add(nameof(this.AliquotaPIS).Concatenar(this.AliquotaPIS, 4));
            this.Itens.Add(nameof(this.AliquotaCOFINS).Concatenar(this.AliquotaCOFINS, 4));
            this.Itens.Add(nameof(this.AliquotaINSS).Concatenar(this.AliquotaINSS, 4));
            this.Itens.Add(nameof(this.AliquotaIR).Concatenar(this.AliquotaIR, 4));
            this.Itens.Add(nameof(this.AliquotaCSLL).Concatenar(this.AliquotaCSLL, 4));
            this.Itens.Add(nameof(this.ValorPIS).Concatenar(this.ValorPIS));
            this.Itens.Add(nameof(this.ValorCOFINS).Concatenar(this.ValorCOFINS));
            this.Itens.Add(nameof(this.ValorINSS).Concatenar(this.ValorINSS));
            this.Itens.Add(nameof(this.ValorIR).Concatenar(this.ValorIR));
            this.Itens.Add(nameof(this.ValorCSLL).Concatenar(this.ValorCSLL));
            this.Itens.Add(nameof(this.OutrasRetencoes).Concatenar(this.OutrasRetencoes));
            this.Itens.Add(nameof(this.DescontoIncondicionado).Concatenar(this.DescontoIncondicionado));
            this.Itens.Add(nameof(this.DescontoCondicionado).Concatenar(this.DescontoCondicionado));
            this.Itens.Add(nameof(this.ValorDeducoes).Concatenar(this.ValorDeducoes));
            this.Itens.Add(nameof(this.ValorServicos).Concatenar(this.ValorServicos));
            this.Itens.Add(nameof(this.BaseCalculo).Concatenar(this.BaseCalculo));
            // The ISS rate is sent with 2 decimal places, unlike the other rates, and its Range
            // has no upper limit of 1.
            this.Itens.Add(nameof(this.AliquotaISS).Concatenar(this.AliquotaISS, 2));
            this.Itens.Add(nameof(this.ValorIss).Concatenar(this.ValorIss));
            this.Itens.Add(nameof(this.IssRetido).Concatenar(Convert.ToInt32(this.IssRetido)));
            this.Itens.Add(nameof(this.ValorISSRetido).Concatenar(this.ValorISSRetido));
            this.Itens.Add(nameof(this.ValorLiquidoNfse).Concatenar(this.ValorLiquidoNfse));
            // SALVARRPS closes the RPS block and must stay the last item.
            this.Itens.Add("SALVARRPS");
        }
    }
}
