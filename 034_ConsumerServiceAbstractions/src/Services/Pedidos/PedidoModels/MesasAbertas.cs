/*
 * Describes an open table and derives display text for its age and its value from DataAbertura and
 * ValorTotal.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class MesasAbertas
	{
        public int Numero { get; set; }
		public int? CodigoPedido { get; set; }
		public bool ContaSolicitada { get; set; }
		public string Nome { get; set; }
		public decimal? ValorTotal { get; set; }
		public DateTime DataAbertura { get; set; }
		/// <summary>
		/// Chooses one format from the elapsed time: more than two days shows whole days ("3
		/// dias"), 24 hours up to two days shows total hours ("30h"), one hour or more shows hours
		/// and padded minutes ("1h05"), under one minute shows "Agora", and anything else shows
		/// padded minutes ("07 min.").
		/// </summary>
		public string DuracaoInfo
		{
			get
			{
				string retorno = "";
				if (this.Duracao.TotalDays > 2)
				{
					retorno = string.Format("{0} dias", this.Duracao.Days);
				}
				else if (this.Duracao.TotalHours >= 24)
				{
					// Exactly two days ends up here as "48h", because the first branch needs
					// strictly more than two days.
					retorno = string.Format("{0}h", (int)this.Duracao.TotalHours);
				}
				else if (this.Duracao.Hours >= 1)
				{
					retorno = string.Format("{0}h{1}", this.Duracao.Hours, this.Duracao.Minutes.ToString().PadLeft(2, '0'));
				}
				else if (this.Duracao.Minutes == 0)
				{
					retorno = "Agora";
				}
				else
				{
					retorno = this.Duracao.Minutes.ToString().PadLeft(2, '0') + " min.";
				}
				return retorno;
			}
		}

		public bool ProcessandoNovosItens { get; set; }

		/// <summary>
		/// Computed again from the local clock on every read, so DuracaoInfo can change between
		/// calls.
		/// </summary>
		public TimeSpan Duracao => DateTime.Now - this.DataAbertura;
		public string ValorFormatado
		{
			get
			{
				// A null total is formatted as zero currency in the current culture.
				if (ValorTotal == null)
					return string.Format("{0:C}", 0);

				return string.Format("{0:C}", ValorTotal);
			}
		}
	}
}
