/*
 * Reads a whole CSV file into a list of TModel using the column map TMap, with a caller-supplied
 * delimiter and header flag, and parses numbers and dates with the invariant culture.
 */
using CsvHelper;
using CsvHelper.Configuration;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace DeliveryIntegration.Service.Extensions
{
    public static class CsvInternalHelper<TModel, TMap>
       where TModel : class
       where TMap : ClassMap
    {
        public static IList<TModel> LerArquivoCsv(string filePath, string Delimiter = ";", bool hasHeaderRecord = true)
        {
            var records = new List<TModel>();

            using (var reader = new StreamReader(filePath))
            using (var csv = new CsvReader(reader, new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = Delimiter,
                HasHeaderRecord = hasHeaderRecord
            }))
            {
                csv.Context.RegisterClassMap<TMap>();

                // GetRecords yields rows lazily, so the list copies every row here while the
                // reader is still open.
                records = new List<TModel>(csv.GetRecords<TModel>());
            }

            return records;
        }
    }
}
