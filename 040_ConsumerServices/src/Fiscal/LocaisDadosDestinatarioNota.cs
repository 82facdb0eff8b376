/*
 * Names where a note's recipient data comes from: none (0), client (1) or delivery (2).
 */
namespace Consumer.Services.Fiscal
{
    public enum LocaisDadosDestinatarioNota
    {
        Nenhum = 0,
        Cliente = 1,
        Delivery = 2
    }
}
