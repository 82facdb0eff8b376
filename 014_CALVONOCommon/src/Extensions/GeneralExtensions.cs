/*
 * Provides deterministic hashing, binary-serialization cloning and property-copy mapping for
 * arbitrary objects. The object hash joins the property values from GetPropertyValues into one
 * string and hashes it with the string overload.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace CALVONO.Common.Extensions
{
    public static class GeneralExtensions
    {
        /// <summary>
        /// Values are joined with no separator and nulls add nothing. As a result, values "ab","c"
        /// and "a","bc" hash the same.
        /// </summary>
        public static int GetDeterministicHashCode(this object self)
        {
            var sb = new StringBuilder();
            var o = self.GetPropertyValues();
            foreach (var p in o)
                sb.Append(p.Value);
            return sb.ToString().GetDeterministicHashCode();
        }

        /// <summary>
        /// Runs two djb2-style hashes over the even and odd characters. Overflow wraps in unchecked
        /// mode, so equal strings give the same result in every process, unlike string.GetHashCode.
        /// </summary>
        public static int GetDeterministicHashCode(this string self)
        {
            unchecked
            {
                int hash1 = (5381 << 16) + 5381;
                int hash2 = hash1;

                for (int i = 0; i < self.Length; i += 2)
                {
                    hash1 = ((hash1 << 5) + hash1) ^ self[i];
                    // For an odd-length string, the loop stops here before reading past the last
                    // character.
                    if (i == self.Length - 1)
                        break;
                    hash2 = ((hash2 << 5) + hash2) ^ self[i + 1];
                }

                return hash1 + (hash2 * 1566083941);
            }
        }

        /// <summary>
        /// Makes a deep copy through a BinaryFormatter round trip in memory. The object graph must
        /// be serializable, and null returns default.
        /// </summary>
        public static T Clone<T>(
            this T source
        )
        {
            var result = default(T);
            if (source == null)
                return result;

            IFormatter adaptador = new BinaryFormatter();
            using (var ms = new MemoryStream())
            {
                adaptador.Serialize(ms, source);
                ms.Seek(0, SeekOrigin.Begin);
                result = (T)adaptador.Deserialize(ms);
                return result;
            }
        }

        /// <summary>
        /// A null source gives a new TDest built with its default constructor.
        /// </summary>
        public static TDest MapObject<TDest>(this object source) where TDest : new()
        {
            var dest = new TDest();

            if (source != null)
                source.CopyPropertiesTo(dest);

            return dest;
        }

        /// <summary>
        /// dest is copied into a new instance first and source second, so the result is a new TDest
        /// rather than dest.
        /// </summary>
        public static TDest MapObject<TSource, TDest>(this TSource source, TDest dest) where TDest : new()
        {
            var resultado = new TDest();

            if (dest != null)
                dest.CopyPropertiesTo(resultado);

            if (source != null)
                source.CopyPropertiesTo(resultado);

            return resultado;
        }
    }
}
