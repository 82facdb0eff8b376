/*
 * Declares an empty internal class with no members.
 */
namespace Consumer.CommonObjects.Resultados
{
    class Class1
    {
    }
}
