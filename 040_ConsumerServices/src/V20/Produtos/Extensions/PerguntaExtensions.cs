/*
 * Builds the Portuguese instruction text for a wizard question. The text comes from the question's
 * minimum and maximum number of answers. For item-based answer types, the required item count is
 * appended. For example, min 1 and max 3 answers give "Escolha no mínimo 1 opção (Obrigatório) e
 * no máximo 3 opções".
 */
using Consumer.ServiceAbstractions.Services.Produtos.PerguntaModels;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Produtos.Extensions
{
	public static class PerguntaExtensions
	{
		public static string ObterInstrucoes(this PerguntaModel self)
		{
			// The question counts as optional only when both the minimum answers and the minimum
			// items are zero. Any nonzero minimum marks it as required.
			var opcional = (self.QtdRespostasMin == 0 && self.QtdItensMin == 0) ? "(Opcional)" : "(Obrigatório)";
			var opcoesTxt1 = "";

			if (self.QtdRespostasMin > 0)
			{
				opcoesTxt1 = self.QtdRespostasMin == 1 ? "opção" : "opções";
			}

			var opcoesTxt2 = "";

			if (self.QtdRespostasMax > 0)
			{
				opcoesTxt2 = self.QtdRespostasMax == 1 ? "opção" : "opções";
			}

			string result;

			// With no minimum answers, the text starts with just the tag. For example, max 2 gives
			// "(Opcional) Escolha no máximo 2 opções".
			if (self.QtdRespostasMin == 0)
			{
				result = opcional ?? "";
			}
			else if (self.QtdRespostasMin != self.QtdRespostasMax)
			{
				result = $"Escolha no mínimo {self.QtdRespostasMin} {opcoesTxt1} {opcional}";
			}
			else
			{
				result = $"Escolha {self.QtdRespostasMin} {opcoesTxt1} {opcional}";
			}

			// A maximum of zero means no upper limit, and no maximum is added when it equals the
			// minimum.
			if (self.QtdRespostasMax > 0 && self.QtdRespostasMin != self.QtdRespostasMax)
			{
				if (self.QtdRespostasMin > 0)
				{
					result += $" e no máximo {self.QtdRespostasMax} {opcoesTxt2}";
				}
				else
				{
					result += $" Escolha no máximo {self.QtdRespostasMax} {opcoesTxt2}";
				}
			}

			if ((self.TipoResposta == WizardTiposRespostas.ItemComExtra) || (self.TipoResposta == WizardTiposRespostas.TamanhoUnico))
			{
				if (self.QtdItensMin > 0 || self.QtdItensMax > 0)
				{
					result += ". Qtde. de itens exigido: ";
					// When the item maximum is zero or equals the minimum, only the minimum is
					// shown. Otherwise a range is shown, such as "entre 1 e 3".
					if (self.QtdItensMin == self.QtdItensMax || self.QtdItensMax == 0)
					{
						result += $"{ self.QtdItensMin}";
					}
					else
					{
						result += $"entre { self.QtdItensMin} e { self.QtdItensMax}";
					}
				}
			}

			return result;
		}
	}
}
