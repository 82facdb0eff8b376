namespace CALVONO.Common
{
    /// <summary>
    /// Intervalo entre um início e um término.
    /// </summary>
    public class Intervalo<T>
    {
        public T Inicio { get; set; }
        public T Termino { get; set; }
    }
}
