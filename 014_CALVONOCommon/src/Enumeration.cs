/*
 * Base for class-based enumerations: each subclass exposes its values as public static fields,
 * which GetAll finds by reflection. Values are equal, hashed and ordered by their Parametro key
 * alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALVONO.Common
{
	public abstract class Enumeration : IComparable
	{
		protected Enumeration()
		{
		}

		protected Enumeration(String _parametro, String _descricao, String _valorDefault, Type _tipo, String _grupo)
		{
			Parametro = _parametro;
			Descricao = _descricao;
			ValorDefault = _valorDefault;
			Tipo = _tipo;
			Grupo = _grupo;
		}

		public String Parametro { get; private set; }
		public String Descricao { get; private set; }
		public String ValorDefault { get; private set; }
		public Type Tipo { get; private set; }
		public String Grupo { get; private set; }

		public override string ToString() => Parametro;

		/// <summary>
		/// Reads every public static field declared on T itself, skipping inherited ones. Any such
		/// field whose value is not a T makes Cast throw during enumeration.
		/// </summary>
		public static IEnumerable<T> GetAll<T>() where T : Enumeration =>
			typeof(T).GetFields(BindingFlags.Public |
								BindingFlags.Static |
								BindingFlags.DeclaredOnly)
					 .Select(f => f.GetValue(null))
					 .Cast<T>();

		public override bool Equals(object obj)
		{
			var otherValue = obj as Enumeration;

			if (otherValue == null)
			{
				return false;
			}

			// The exact runtime types must match, so equal keys from different subclasses are
			// unequal.
			var typeMatches = GetType().Equals(obj.GetType());
			var valueMatches = Parametro.Equals(otherValue.Parametro);

			return (typeMatches && valueMatches);
		}

		public override int GetHashCode() => Parametro.GetHashCode();

		public static T FromDisplayName<T>(string displayName) where T : Enumeration, new()
		{
			return parse<T, string>(displayName, "display name", item => item.Parametro == displayName);
		}

		/// <summary>
		/// Returns the first match in field order. If nothing matches, it throws
		/// ApplicationException naming the value and the type.
		/// </summary>
		private static T parse<T, K>(K value, string description, Func<T, bool> predicate) where T : Enumeration, new()
		{
			var matchingItem = GetAll<T>().FirstOrDefault(predicate);

			if (matchingItem == null)
			{
				throw new ApplicationException($"'{value}' is not a valid {description} in {typeof(T)}");
			}

			return matchingItem;
		}

		/// <summary>
		/// Throws if other is null or is not an Enumeration.
		/// </summary>
		public int CompareTo(object other) => Parametro.CompareTo(((Enumeration)other).Parametro);
	}
}
