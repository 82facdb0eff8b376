/*
 * Manual checks that call each ServicoNFSe operation against a live environment. Each test builds
 * fixed sample data, selects an environment through FactoryNFSe.Selecionar and sets its
 * Authorization from ObterAutorizacao. It then blocks until the async call finishes. The RPS
 * series and number stored in two fields tie the tests together, so the resolve, cancel, discard,
 * print and query tests address the RPS that TestarEnvio sends. TestarEnvio and TestarResolver
 * select production and the others select homologation. Each test returns the Retorno object as
 * received, including failed ones.
 */
using System;
using CALVONO.Common.Fiscal;
using CALVONO.Common.Extensions;
using System.Threading.Tasks;

namespace MelvoLix.NFSe
{
    public class TesteNFSe
    {
        /// <summary>
        /// Shared by every test so that all operations target the same RPS; TestarConsultar also
        /// puts the number into its filter.
        /// </summary>
        String SerieRpsAtual = "1";
        int NumRpsAtual = 3;

        /// <summary>
        /// Builds the encoded Authorization value with Credencial.ObterAutorizacao. For a
        /// TiposAmbiente value other than the two handled cases, the credential keeps its unset
        /// user and password.
        /// </summary>
        public string ObterAutorizacao(TiposAmbiente tipoAmbiente)
        {
            var credencial = new Credencial();
            switch (tipoAmbiente)
            {
                case TiposAmbiente.Producao:
                    credencial.Usuario = "admin";
                    credencial.Senha = "SENHA_PRODUCAO";
                    break;
                case TiposAmbiente.Homologacao:
                    credencial.Usuario = "admin";
                    credencial.Senha = "SENHA_HOMOLOGACAO";
                    break;

            }
            
            return credencial.ObterAutorizacao();
        }
        public RetornoEnvio TestarEnvio()
        {
            // The lot number is derived from the current time through ConverterParaNumero.
            var numeroLote = DateTime.Now.ConverterParaNumero();
            // The amounts agree with each other. A base of 0.10 at rate 2 gives ISS 0.10 × 2 / 100
            // = 0.002. With ISS not withheld, the net value equals the service value, 0.10.
            var conteudo = new ConteudoEmissao
            {
                NomeCidade = "SaoJosedoRioPretoSP",
                NumeroLote = numeroLote,
                CPFCNPJRemetente = "99999999000199",
                InscricaoMunicipalRemetente = "1234567",
                TipoRps = TiposRps.Rps,
                SerieRps = SerieRpsAtual,
                NumeroRps = NumRpsAtual,
                SituacaoNota = SituacoesNota.Normal,
                DataEmissao = DateTime.Now,
                Competencia = DateTime.Today,
                CpfCnpjPrestador = "99999999000199",
                InscricaoMunicipalPrestador = "1234567",
                RazaoSocialPrestador = "PRESTADORA FICTICIA SA",                
                TipoLogradouroPrestador = "Avenida",
                EnderecoPrestador = "Principal",
                NumeroPrestador = "100",
                ComplementoPrestador = "Conjunto 10",
                BairroPrestador = "Centro",
                CodigoCidadePrestador = 3549805,
                DescricaoCidadePrestador = "Sao Jose do Rio Preto",
                TelefonePrestador = "1100000000",
                EmailPrestador = "pagamentos@prestadora.example",
                CepPrestador = "15000000",                
                OptanteSimplesNacional = OpcoesSimNao.Nao,
                IncentivadorCultural = OpcoesSimNao.Nao,
                RegimeEspecialTributacao = RegimesEspeciaisTributacao.Nenhum,
                NaturezaTributacao = NaturezasTributacao.Nenhum,
                IncentivoFiscal = OpcoesSimNao.Nao,
                TipoTributacao = TiposTributacao.TributavelDentroMunicipio,
                ExigibilidadeISS = ExigibilidadesISS.Exigivel,
                Operacao = Operacoes.SemDeducao,                                                
                CodigoItemListaServico = "105",
                CodigoTributacaoMunicipio = "01.05.00",
                DiscriminacaoServico = "Assinatura Servico (Teste NF)",
                CodigoCidadePrestacao = 3549805,
                DescricaoCidadePrestacao = "Sao Jose do Rio Preto",
                CpfCnpjTomador = "88888888000188",
                RazaoSocialTomador = "TOMADOR FICTICIO SA",                
                EnderecoTomador = "Rua Exemplo",
                NumeroTomador = "200",
                ComplementoTomador = "",
                BairroTomador = "Centro",
                CodigoCidadeTomador = 3549805,
                UfTomador = "SP",
                CepTomador = "15000-000",
                PaisTomador = 1058,
                TelefoneTomador = "1100000000",
                EmailTomador = "usuario@prestadora.example",                
                ValorServicos = 0.10M,
                BaseCalculo = 0.10M,
                AliquotaISS = 2,
                ValorIss = 0.002M,
                IssRetido = OpcoesSimNao.Nao,
                ValorISSRetido = 0.00M,
                ValorLiquidoNfse = 0.10M,                
            };
            
            // This test sends to production, using that environment's credential.
            var tipoAmbiente = TiposAmbiente.Producao;
            var ambiente = MelvoLix.NFSe.FactoryNFSe.Selecionar(tipoAmbiente);
            ambiente.Autorizacao = ObterAutorizacao(tipoAmbiente);
            

            // Grupo and Cnpj both use the sender's CNPJ, and ConteudoTx2 becomes the Arquivo field
            // of the posted form.
            var dados = new DadosEnvio
            {
                Grupo = "99999999000199",
                Cnpj = "99999999000199",
                NomeCidade = "SaoJosedoRioPretoSP",
                ConteudoTx2 = conteudo.ConverterParaTx2(true)
            };                      

			RetornoEnvio response = null;           

			// The lambda assigns response, so response is read only after Wait has returned.
			var taskEnviar = new Func<Task>(async () =>
			{
				var servicoNFSe = new ServicoNFSe(null);
				response = await servicoNFSe.EnviarAsync(ambiente, dados);
			});

			// Task.Run puts the async call on the thread pool, away from the caller's
			// synchronization context, and Wait blocks until it ends. An exception inside surfaces
			// as AggregateException.
			Task.Run(taskEnviar).Wait();

	        return response;
        }

        /// <summary>
        /// Looks the note up in production by RPS type, series and number. Formato3 makes the form
        /// carry TipoRps, SerieRps and NumRps.
        /// </summary>
        public RetornoResolucao TestarResolver()
        {
            var tipoAmbiente = TiposAmbiente.Producao;

            var ambiente = FactoryNFSe.Selecionar(tipoAmbiente);
            ambiente.Autorizacao = ObterAutorizacao(tipoAmbiente);

            var dados = new DadosResolucaoFormato3
            {
                Grupo = "99999999000199",
                Cnpj = "99999999000199",
                NomeCidade = "SaoJosedoRioPretoSP",
                TipoRps = TiposRps.Rps,
                SerieRps = SerieRpsAtual,
                NumRps = NumRpsAtual
            };            
            
            RetornoResolucao response = null;

			var taskResolver = new Func<Task>(async () =>
			{
				var servicoNFSe = new ServicoNFSe(null);
				response = await servicoNFSe.ResolverAsync(ambiente, dados);
			});

			Task.Run(taskResolver).Wait();

	        return response;
        }

        /// <summary>
        /// Cancels in homologation, identifying the note by RPS through the Formato3 subtype.
        /// </summary>
        public RetornoCancelamento TestarCancelar()
        {
            var tipoAmbiente = TiposAmbiente.Homologacao;

            var ambiente = FactoryNFSe.Selecionar(tipoAmbiente);
            ambiente.Autorizacao = ObterAutorizacao(tipoAmbiente);

            var dados = new DadosCancelamentoFormato3
            {
                Grupo = "99999999000199",
                Cnpj = "99999999000199",
                NomeCidade = "SaoJosedoRioPretoSP",
                TipoRps = TiposRps.Rps,
                SerieRps = SerieRpsAtual,
                NumRps = NumRpsAtual
            };            
            
            RetornoCancelamento response = null;

			var taskCancelar = new Func<Task>(async () =>
			{
				var servicoNFSe = new ServicoNFSe(null);
				response = await servicoNFSe.CancelarAsync(ambiente, dados);
			});

			Task.Run(taskCancelar).Wait();

	        return response;
        }
        /// <summary>
        /// DescartarAsync does not catch errors, so a failed request surfaces here as an
        /// AggregateException from Wait rather than as a RetornoDescarte.
        /// </summary>
        public RetornoDescarte TestarDescartar()
        {
            var tipoAmbiente = TiposAmbiente.Homologacao;

            var ambiente = FactoryNFSe.Selecionar(tipoAmbiente);
            ambiente.Autorizacao = ObterAutorizacao(tipoAmbiente);

            // Formato2 is the RPS-based discard subtype, so the form carries TipoRps, SerieRps and
            // NumRps.
            var dados = new DadosDescarteFormato2
            {
                Grupo = "99999999000199",
                Cnpj = "99999999000199",
                NomeCidade = "SaoJosedoRioPretoSP",
                TipoRps = TiposRps.Rps,
                SerieRps = SerieRpsAtual,
                NumRps = NumRpsAtual
            };            
            
            RetornoDescarte response = null;

            var taskDescartar = new Func<Task>(async () =>
            {
                var servicoNFSe = new ServicoNFSe(null);
                response = await servicoNFSe.DescartarAsync(ambiente, dados);
            });

            Task.Run(taskDescartar).Wait();

            return response;
        }

        public RetornoImpressao TestarImprimir(TiposRetornoImpressao tipoRetorno)
        {                     
            var tipoAmbiente = TiposAmbiente.Homologacao;

            var ambiente = FactoryNFSe.Selecionar(tipoAmbiente);
            ambiente.Autorizacao = ObterAutorizacao(tipoAmbiente);

            // Url is set to UrlDownloadPdf, so ImprimirAsync takes the stream branch. The result
            // then carries StreamArquivo rather than UrlArquivo.
            var dados = new DadosImpressaoFormato3
            {
                Grupo = "99999999000199",
                Cnpj = "99999999000199",
                NomeCidade = "SaoJosedoRioPretoSP",
                Url = TiposRetornoImpressao.UrlDownloadPdf,
                TipoRps = TiposRps.Rps,
                SerieRps = SerieRpsAtual,
                NumRps = NumRpsAtual
            };

            RetornoImpressao response = null;

			var taskImprimir = new Func<Task>(async () =>
			{
				var servicoNFSe = new ServicoNFSe(null);
				response = await servicoNFSe.ImprimirAsync(ambiente, dados);
			});

			Task.Run(taskImprimir).Wait();

	        return response;
        }

        /// <summary>
        /// Filters by RPS number: with NumRpsAtual at 3 the filter is "nrps=3". It asks for three
        /// fields, which RetornoConsulta then uses to read the reply.
        /// </summary>
        public RetornoConsulta TestarConsultar()
        {
            var tipoAmbiente = TiposAmbiente.Homologacao;

            var ambiente = FactoryNFSe.Selecionar(tipoAmbiente);
            ambiente.Autorizacao = ObterAutorizacao(tipoAmbiente);

			// Visao is non-empty, so RetornarQueryString adds it to the query.
			var dados = new DadosConsulta
            {
                Grupo = "99999999000199",
                Cnpj = "99999999000199",
                NomeCidade = "SaoJosedoRioPretoSP",
                Filtro = "nrps=" + NumRpsAtual,
                Campos = "nnfse,idintegracao,situacao",
                Visao = "TspdNFSeVWConsulta"
            };

            RetornoConsulta response = null;

			var taskConsultar = new Func<Task>(async () =>
			{
				var servicoNFSe = new ServicoNFSe(null);
				response = await servicoNFSe.ConsultarAsync(ambiente, dados);
			});

			Task.Run(taskConsultar).Wait();

	        return response;
        }
    }
}
