using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Geral.LogModels;

/// <summary>
/// Para manter o registro de operações efetuadas no sistema. Armazenará apenas as operações mais 
/// significativas, com objetivo de manter um registro histórico e auxilar na identificação de problemas.
/// </summary>
[Serializable]
public class NovoLogParam
{
    /// <summary>
    /// Número do pedido que será afetado pela operação.
    /// </summary>
    public int? CodigoPedido { get; set; }

    /// <summary>
    /// Número do item de pedido (LTP) que será afetado pela operação. As operações que afetarem o pedido
    /// inteiro não precisam informar o código do item, apenas o código do pedido.
    /// </summary>
    public int? CodigoItemPedido { get; set; }

    /// <summary>
    /// Código do operador que efetuou o pedido. Operações inseridas pelo sistema devem usar o código 90 de usuário.
    /// </summary>
    public int CodigoUsuario { get; set; }

    /// <summary>
    /// Código do operador que autorizou a operação (digitação de senha ou da localização de ponto). Se não informado o sistema assume que o próprio operador que efetuou a operação.
    /// </summary>
    public int CodigoUsuarioAdmin { get; set; }

    /// <summary>
    /// Motivo do log.
    /// </summary>
    [Required]
    [StringLength(300)]
    public string Motivo { get; set; }
}
