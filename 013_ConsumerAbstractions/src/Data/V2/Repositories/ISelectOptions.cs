namespace Consumer.Abstractions.Data.V2.Repositories
{
    /// <summary>
    /// Opções de otimização da consulta; cada implementação traz as suas
    /// </summary>
    public interface ISelectOptions
    {
    }
}
