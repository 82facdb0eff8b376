/*
 * Lists the 27 Brazilian state capitals, each tied to a fixed integer code, so casts from stored
 * integers must use exactly these values.
 */
namespace CALVONO.Common
{
    public enum Capitais
    {
        /// <summary>
        /// The codes rise in declaration order, from 17 up to 5572, and leave gaps between them.
        /// </summary>
        Porto_Velho = 17,
        Rio_Branco = 67,
        Manaus = 112,
        Boa_Vista = 139,
        Belém = 170,
        Macapá = 304,
        Palmas = 444,
        São_Luís = 636,
        Teresina = 883,
        Fortaleza = 950,
        Natal = 1164,
        João_Pessoa = 1338,
        Recife = 1597,
        Maceió = 1697,
        Aracaju = 1755,
        Salvador = 2163,
        Belo_Horizonte = 2310,
        Vitória = 3175,
        Rio_de_Janeiro = 3243,
        São_Paulo = 3830,
        Curitiba = 4006,
        Florianópolis = 4399,
        Porto_Alegre = 4934,
        Campo_Grande = 5125,
        Cuiabá = 5222,
        Goiânia = 5420,
        Brasília = 5572
    }
}
