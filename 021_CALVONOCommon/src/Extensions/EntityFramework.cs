/*
 * Holds extension methods that discard in-memory entity changes by reloading from the database,
 * and methods that turn Entity Framework validation exceptions into readable text. The refresh
 * methods read and change the context's change tracker. The validation helpers only read the
 * exception's EntityValidationErrors collection. EFUnitOfWork uses the text form when it rewraps
 * validation failures.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using System.Text;

namespace CALVONO.Common.Extensions
{
    public static class ContextExtensions
    {
        public static void RefreshEntity<T>(this DbContext self, T entity) where T : class
        {
            // A null entity is a no-op, so callers may pass the result of FirstOrDefault directly.
            if (entity == null)
                return;

            self.Entry<T>(entity).Reload();
        }

        /// <summary>
        /// Descarta as alterações nas entidades.
        /// </summary>
        public static void RefreshAll(this DbContext self)
        {
            // ToList takes a snapshot of the entries first, so detaching added entries does not
            // change the sequence being walked.
            foreach (var entry in self.ChangeTracker.Entries().ToList())
            {
                // Added entries have no database row, so they are detached; all others are reloaded.
                if (entry.State == EntityState.Added)
                    entry.State = EntityState.Detached;
                else
                    entry.Reload();
            }
        }
    }

    public static class DbEntityValidationExceptionExtensions
    {
        public static string[] GetValidations(this DbEntityValidationException ex)
        {
            List<string> result = new List<string>();
            StringBuilder sb = null;

            foreach (var itemEntity in ex.EntityValidationErrors)
            {
                // Builds one string per invalid entity: a header naming its type and state,
                // followed by each property error, with no separator between them.
                sb = new StringBuilder();

                //Get entity
                sb.Append($"Entity of type {itemEntity.Entry.Entity.GetType().Name} in state {itemEntity.Entry.State} has the following validation errors:");

                //Get property errors
                foreach (var validationError in itemEntity.ValidationErrors)
                    sb.Append($"- Property: { validationError.PropertyName }, Error: { validationError.ErrorMessage }");

                result.Add(sb.ToString());
            }

            return result.ToArray();
        }

        public static string GetValidationText(this DbEntityValidationException ex)
        {
            var sb = new StringBuilder();

            // Joins the per-entity strings with no separator.
            Helper.ForEach(GetValidations(ex), v =>
            {
                sb.Append(v);
            });

            return sb.ToString();
        }

        public static string GetValidationText(this DbEntityValidationException ex, bool inserNewLine)
        {
            var sb = new StringBuilder();
            string text;

            foreach (var itemEntity in ex.EntityValidationErrors)
            {
                foreach (var validationError in itemEntity.ValidationErrors)
                {
                    // Unlike GetValidations, this leaves out the entity header; with the flag
                    // true, two errors give two lines each ending in Environment.NewLine, and with
                    // false they run together.
                    text = $"Property: {validationError.PropertyName} Error: {validationError.ErrorMessage}";
                    if (inserNewLine)
                        text += Environment.NewLine;

                    sb.Append(text);
                }
            }

            return sb.ToString();
        }
    }
}
