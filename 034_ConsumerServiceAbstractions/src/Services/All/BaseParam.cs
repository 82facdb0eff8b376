using System;

namespace Consumer.ServiceAbstractions.Services.All
{
	/// <summary>
	/// Base for most service parameters; CodigoUsuario defaults to 0 when not set.
	/// </summary>
	[Serializable]
	public class BaseParam
	{		
		/// <summary>
		/// Utilizado nos testes para forçar exceção nos métodos
		/// </summary>
		public bool GerarExcecao { get; set; }

		/// <summary>
		/// Código do usuário logado na estação
		/// </summary>
		public int CodigoUsuario { get; set; }
    }
}
