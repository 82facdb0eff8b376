/*
 * Exposes a read-only saved flag, which ISequenceList requires of its element type.
 */
namespace Consumer.Abstractions.Misc
{
    public interface IStoredElement<T>
    {
        bool IsSaved { get; }
    }
}
