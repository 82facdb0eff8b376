/*
 * Maps SEFAZ return statuses to numeric codes, such as Autorizada 100; the members are listed out
 * of numeric order.
 */
namespace CALVONO.Common.Fiscal
{
    public enum RetornosStatusSefaz : short
    {
        Autorizada = 100,
        Cancelada = 101,
        EventoRegistrado = 135,
        AutorizadaAtraso = 150,
        Denegada301 = 301,
        Denegada302 = 302,
        Denegada303 = 303,
        ContingenciaOffline = 999,
        NaoConstaNaBaseSefaz = 217,
        Indefinida = 8888
    }
}
