namespace MelvoLix.NFe
{
	using System.Collections.Generic;
	using System.Linq;
	using CALVONO.Common;
	using CALVONO.Common.Extensions;

	/// <summary>
	/// Extension methods that turn each request object into the form pairs or query string the
	/// service expects. The key names are sent as they stand, so renaming one changes the request.
	/// </summary>
	public static class FormatadorNFe
	{
		/// <summary>
		/// Efetua a conversão dos dados úteis para postar no formulário.
		/// </summary>
		public static KeyValuePair<string, string>[] RetornarConteudoForm(this DadosEnvioNFe dados)
		{
			// Only Grupo, Cnpj and the TX2 content are posted, in this order.
			List<KeyValuePair<string, string>> pares = new List<KeyValuePair<string, string>>();
			pares.Add(new KeyValuePair<string, string>("Grupo", dados.Grupo));
			pares.Add(new KeyValuePair<string, string>("Cnpj", dados.Cnpj));
			pares.Add(new KeyValuePair<string, string>("Arquivo", dados.ConteudoTx2));

			return pares.ToArray();
		}

		/// <summary>
		/// Efetua a conversão dos dados úteis para postar no formulário.
		/// </summary>
		public static KeyValuePair<string, string>[] RetornarConteudoForm(this DadosResolucaoNFe dados)
		{
			// The resolution form carries only Grupo, Cnpj and the invoice key.
			List<KeyValuePair<string, string>> pares = new List<KeyValuePair<string, string>>();
			pares.Add(new KeyValuePair<string, string>("Grupo", dados.Grupo));
			pares.Add(new KeyValuePair<string, string>("Cnpj", dados.Cnpj));
			pares.Add(new KeyValuePair<string, string>("ChaveNota", dados.ChaveNota));

			return pares.ToArray();
		}

		/// <summary>
		/// Efetua a conversão dos dados úteis para postar no formulário.
		/// </summary>
		public static KeyValuePair<string, string>[] RetornarConteudoForm(this DadosCancelamentoNFe dados)
		{
			// Cancellation adds Justificativa to the same three fields used by resolution.
			List<KeyValuePair<string, string>> pares = new List<KeyValuePair<string, string>>();
			pares.Add(new KeyValuePair<string, string>("Grupo", dados.Grupo));
			pares.Add(new KeyValuePair<string, string>("Cnpj", dados.Cnpj));
			pares.Add(new KeyValuePair<string, string>("ChaveNota", dados.ChaveNota));
			pares.Add(new KeyValuePair<string, string>("Justificativa", dados.Justificativa));

			return pares.ToArray();
		}

		/// <summary>
		/// Efetua a conversão dos dados úteis para postar no formulário.
		/// </summary>
		public static string RetornarQueryString(this DadosImpressaoNFe dados)
		{
			// Query values are first gathered as "key"+value pieces, and FormatacaoHelper then
			// joins them into one query string.
			List<string> pares = new List<string>();
			pares.Add("Grupo".Concatenar(dados.Grupo));
			pares.Add("Cnpj".Concatenar(dados.Cnpj));
			pares.Add("ChaveNota".Concatenar(dados.ChaveNota));
			// Url goes out as the numeric value of the enum cast to byte, not its name.
			pares.Add("Url".Concatenar((byte)dados.Url));

			return FormatacaoHelper.FormatarQueryString(pares);
		}

		/// <summary>
		/// Efetua a conversão dos dados úteis para postar no formulário.
		/// </summary>
		public static string RetornarQueryString(this DadosConsultaNFe self)
		{
			// The requested fields are joined with commas into a single Campos value; an empty
			// list yields an empty value.
			string campos = self.Campos.ToArray().Concatenar(",");

			List<string> paresChaveValor = new List<string>();
			paresChaveValor.Add("Grupo".Concatenar(self.Grupo));
			paresChaveValor.Add("Cnpj".Concatenar(self.Cnpj));
			paresChaveValor.Add("Filtro".Concatenar(self.Filtro));
			paresChaveValor.Add("Campos".Concatenar(campos));
			paresChaveValor.Add("Ordem".Concatenar(self.Ordem));
			// Origem is sent as its integer value.
			paresChaveValor.Add("Origem".Concatenar((int)self.Origem));
			// The view goes out only when one is asked for.
			if (!string.IsNullOrEmpty(self.Visao))
				paresChaveValor.Add("Visao".Concatenar(self.Visao));

			return FormatacaoHelper.FormatarQueryString(paresChaveValor);
		}

		/// <summary>
		/// Efetua a conversão dos dados úteis para postar no formulário.
		/// </summary>
		public static string RetornarQueryString(this DadosModoNFe self, string concatenadorCmdCampo = ",")
		{
			// Commands or fields are joined with the given separator and added as one bare piece
			// with no key of its own, so each entry must already hold its own name and value.
			string comandoCampo = self.ComandoOuCampo.ToArray().Concatenar(concatenadorCmdCampo);

			List<string> paresChaveValor = new List<string>();
			paresChaveValor.Add("Grupo".Concatenar(self.Grupo));
			paresChaveValor.Add("Cnpj".Concatenar(self.Cnpj));
			paresChaveValor.Add(comandoCampo);

			return FormatacaoHelper.FormatarQueryString(paresChaveValor);
		}
	}
}
