/*
 * Declares small shared enums: character options (equals or semicolon), operating systems, left or
 * right sides, states of an installed service, and business segments.
 */
namespace CALVONO.Common
{
    public enum OpcoesCaracter
    {
        Igual = 0,
        PontoVirgula = 1
    }

    /// <summary>
    /// Numbering starts at 1, so a default 0 matches no operating system.
    /// </summary>
    public enum SistemaOperacional { Android = 1, Ios = 2, Linux = 3, MacOs = 4, Windows = 5 }

    public enum Lados
    {
        Esquerdo = 0, Direito = 1
    }

    /// <summary>
    /// No values are given, so NaoInstalado is 0, Instalado 1, EmExecucao 2 and Parado 3.
    /// </summary>
    public enum StatusServicoInstalado { NaoInstalado, Instalado, EmExecucao, Parado }

    /// <summary>
    /// Values run from 1 to 26 with no gaps and no zero member, so default(SegmentoEnum) names no
    /// segment.
    /// </summary>
    public enum SegmentoEnum
    {
        Pizzaria = 1,
        Bar = 2,
        Restaurante = 3,
        Lanchonete = 4,
        Cafeteria = 5,
        Loja_de_Acai = 6,
        Cantina_Escolar = 7,
        Rotisserie = 8,
        Balada_e_Eventos = 9,
        Loja_de_Conveniencia = 10,
        Restaurante_Delivery = 11,
        Profissional_Autonomo = 12,
        Pastelaria = 13,
        Revenda = 14,
        Restaurante_Japones = 15,
        Outros = 16,
        Hamburgueria = 17,
        Casa_de_Espetos = 18,
        Choperia = 19,
        Pesque_Pague = 20,
        Churrascaria = 21,
        Quiosque = 22,
        FoodTruck = 23,
        Padaria = 24,
        Sorveteria = 25,
        Fast_Food = 26
    }
}
