/*
 * Keeps items wrapped in Sequence32 and numbers them with an int sequence, giving each added item
 * one more than the current highest. Items are found, replaced or removed by that number. The
 * class also acts as its own enumerator through a position cursor that Add and Remove move, but
 * foreach uses the inner List's enumerator and ignores that cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Common.Misc.Sequences
{
    [Serializable]
    public class SequenceList32<TType> : IEnumerable<Sequence32<TType>>, IEnumerable, IEnumerator<Sequence32<TType>>, IDisposable, IEnumerator
    {
        private readonly List<Sequence32<TType>> lista;
        private int position = -1;

        public Sequence32<TType> this[int index]
        {
            get
            {
                return (lista[index]);
            }
            set
            {
                // The slot keeps its sequence number, and the incoming item's own number is
                // overwritten.
                value.Sequence = lista[index].Sequence;
                lista[index] = value;
            }
        }

        public Sequence32<TType> Current
        {
            get
            {
                try
                {
                    // While the cursor is -1, as after Reset or on a list never added to, null is
                    // returned.
                    if (position < 0 || position > lista.Count)
                        return (null);

                    return (lista[position]);
                }
                catch (IndexOutOfRangeException)
                {
                    throw (new InvalidOperationException());
                }
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return (Current);
            }
        }

        public IEnumerator<Sequence32<TType>> GetEnumerator()
        {
            return lista.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (GetEnumerator());
        }

        public int Count
        {
            get
            {
                return (lista.Count);
            }
        }

        public SequenceList32()
        {
            lista = new List<Sequence32<TType>>();
        }

        public SequenceList32(Sequence32<TType>[] list)
        {
            // The constructors copy the references into a new list and keep each item's existing
            // Sequence, assigning none.
            lista = list.ToList();
        }

        public SequenceList32(IEnumerable<Sequence32<TType>> list)
        {
            lista = list.ToList();
        }

        public bool MoveNext()
        {
            position++;
            return (position < lista.Count);
        }

        public void Reset()
        {
            position = -1;
        }

        private Sequence32<TType> FindInternal(int sequence)
        {
            // The first match wins; items whose Sequence is null never match.
            return (lista.Where(r => r.Sequence == sequence).FirstOrDefault());
        }

        private int AddInternal(Sequence32<TType> elto)
        {
            int sequencial = 0;

            // A null Sequence counts as 0, so on an empty list the first item gets 1, and after 1
            // and 3 the next gets 4; removing the highest number lets it be used again.
            if (lista.Any())
                sequencial = lista.Max(r => r.Sequence.GetValueOrDefault());

            // Any Sequence already on the element is overwritten.
            elto.Sequence = ++sequencial;
            lista.Add(elto);

            if (lista.Any() && position < 0)
                position = 0;

            return (sequencial);
        }

        private void RemoveInternal(Sequence32<TType> elto)
        {
            if (elto == null)
                throw (new NullReferenceException());

            lista.Remove(elto);

            // Any removal sends the cursor back to the first item, or to -1 when the list is now
            // empty.
            if (lista.Any())
                position = 0;
            else
                position = -1;

            elto.Removed = true;
        }

        public Sequence32<TType> Find(int id)
        {
            return (FindInternal(id));
        }

        public int Add(TType elto)
        {
            Sequence32<TType> sequencia = new Sequence32<TType>(elto);

            return (AddInternal(sequencia));
        }

        public int Add(Sequence32<TType> sequence)
        {
            return (AddInternal(sequence));
        }

        public void Replace(Sequence32<TType> newSequence)
        {
            var findIndex = lista.FindIndex(r =>
            {
                return (r.Sequence == newSequence.Sequence);
            });

            // If no item has that sequence, NullReferenceException is thrown.
            if (findIndex < 0)
                throw new NullReferenceException();

            lista[findIndex] = newSequence;
        }

        public void Remove(int sequencia)
        {
            Sequence32<TType> elto = FindInternal(sequencia);
            // An unknown sequence reaches RemoveInternal as null and throws
            // NullReferenceException.
            RemoveInternal(elto);
        }

        public void MarkAsRemoved(int sequencia)
        {
            // Unlike Remove, this leaves the item in the list with its number, and it still counts
            // toward the next sequence.
            Sequence32<TType> elto = FindInternal(sequencia);
            if (elto == null)
                throw (new NullReferenceException());

            elto.Removed = true;
        }

        public void Load(IEnumerable<TType> eltos)
        {
            Sequence32<TType> elto;
            // Each element is numbered through AddInternal, continuing after the current highest
            // sequence.
            foreach (var v in eltos)
            {
                elto = new Sequence32<TType>(v);

                AddInternal(elto);
            }
        }

        public void Load(List<Sequence32<TType>> eltos)
        {
            foreach (var v in eltos)
            {
                AddInternal(v);
            }
        }

        public void Dispose()
        {
            // Only empties the list; the cursor keeps its value.
            if (lista != null)
                lista.Clear();
        }
    }
}
