/*
 * Maps DataTable rows to objects of a type and objects back to a DataTable by matching column
 * names to public writable or readable properties through reflection. Columns named with the
 * "Extra_" prefix carry entries of an IHasExtraProperties entity's ExtraProperties dictionary in
 * both directions, the prefix being stripped on read and added on write. Both directions send each
 * non-null value through TryChangeType, which handles enums, Guid, DateTimeOffset and TimeSpan
 * before falling back to Convert.ChangeType with the invariant culture. GetColumnType and
 * IsSimpleType decide which properties become columns and which column types they get.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Ixtetor.Vcp.Data;              // IHasExtraProperties

namespace System.Data
{
    public static class VcpBatchingDataTableExtensions
    {
        // ExtraProperties kolonları için isim prefix'i
        private const string ExtraColumnPrefix = "Extra_";

        /// <summary>
        /// Belirtilen DataTable'daki satırları T tipi nesnelere dönüştürür.
        /// notMappedColumn: DataTable'daki, property'ye map edilmemiş kolonlar için çağrılır.
        /// columnValueNull: SQL NULL olduğunda invoke edilir; verilmezse varsayılan değer atanır.
        /// </summary>
        public static List<T> ConvertToList<T>(
            this DataTable dataTable,
            Action<T, DataColumn, object> notMappedColumn = null,
            Action<T, DataColumn, PropertyInfo> columnValueNull = null)
            where T : new()
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException(nameof(dataTable));
            }

            var list = new List<T>();
            var t = typeof(T);

            // Property lookup ignores case, so a column "CUSTOMERID" fills property CustomerId;
            // two writable properties whose names differ only by case make ToDictionary throw
            // here.
            var properties = t
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0)
                .ToDictionary(p => p.Name, p => p, StringComparer.OrdinalIgnoreCase);

            bool hasExtraProps = typeof(IHasExtraProperties).IsAssignableFrom(t);

            foreach (DataRow row in dataTable.Rows)
            {
                var item = new T();

                foreach (DataColumn column in dataTable.Columns)
                {
                    // When the column has no matching property, prop is left null and the unmapped
                    // branch below runs.
                    properties.TryGetValue(column.ColumnName, out PropertyInfo prop);

                    // Property yok -> notMappedColumn callback'i
                    // Extra_ prefix'li kolonları otomatik ExtraProperties'e doldururuz
                    if (prop == null)
                    {
                        if (hasExtraProps && item is IHasExtraProperties entity)
                        {
                            // The prefix match is case-sensitive, so "extra_Color" is not stored
                            // as an extra; the column "Extra_Color" stores its value under the key
                            // "Color".
                            if (column.ColumnName.StartsWith(ExtraColumnPrefix, StringComparison.Ordinal))
                            {
                                string key = column.ColumnName.Substring(ExtraColumnPrefix.Length);
                                var extraValue = row[column] == DBNull.Value ? null : row[column];
                                // A column named exactly "Extra_" yields an empty key and is
                                // skipped.
                                if (key.Length > 0)
                                    entity.ExtraProperties[key] = extraValue;
                            }
                        }

                        // The callback also runs for "Extra_" columns that were already copied
                        // into ExtraProperties, receiving null instead of DBNull.
                        if (notMappedColumn != null)
                        {
                            var colValue = row[column] == DBNull.Value ? null : row[column];
                            notMappedColumn(item, column, colValue);
                        }

                        continue;
                    }

                    // DB Null kontrolü
                    if (row[column] == DBNull.Value)
                    {
                        // A supplied callback fully replaces the default handling, so the property
                        // keeps whatever value the new T instance gave it unless the callback sets
                        // it.
                        if (columnValueNull != null)
                        {
                            columnValueNull(item, column, prop);
                        }
                        else if (prop.CanWrite)
                        {
                            var propType = prop.PropertyType;

                            // value type default, ref/nullable null
                            if (!propType.IsValueType ||
                                Nullable.GetUnderlyingType(propType) != null)
                            {
                                prop.SetValue(item, null, null);
                            }
                            else
                            {
                                // For a non-nullable value type this stores the type's default,
                                // e.g. 0 for int or false for bool.
                                prop.SetValue(item, Activator.CreateInstance(propType), null);
                            }
                        }
                    }
                    else
                    {
                        if (prop.CanWrite)
                        {
                            var propType = prop.PropertyType;
                            // The value goes to TryChangeType first; if that fails,
                            // Convert.ChangeType is retried on the unwrapped target type and any
                            // exception it throws reaches the caller.
                            var value = row[column];

                            // 1) Native enum/Guid/DateTimeOffset conversion path
                            if (TryChangeType(value, propType, out object converted))
                            {
                                prop.SetValue(item, converted, null);
                            }
                            else
                            {
                                // 2) Fallback: mevcut Convert.ChangeType
                                prop.SetValue(item,
                                    Convert.ChangeType(value,
                                        Nullable.GetUnderlyingType(propType)
                                        ?? propType,
                                        CultureInfo.InvariantCulture),
                                    null);
                            }
                        }
                    }
                }

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// T listesini DataTable'a çevirir. Entity IHasExtraProperties implementasyonu içeriyorsa
        /// extras "Extra_{key}" kolonlarına yazılır. Simple property'ler kolon olur.
        /// </summary>
        public static DataTable ToDataTableWithExtraProperties<T>(
            this ICollection<T> data)
            where T : class, new()
        {
            // A null or empty collection yields a table with no columns, because the columns are
            // derived from an element.
            if (data is null || !data.Any())
            {
                return new DataTable();
            }

            var dataTable = new DataTable();
            // Columns come from the runtime type of the first element, not from T, so properties
            // declared only on a derived type can appear.
            var t = data.First().GetType();

            // Only simple-typed properties become columns, ordered by ordinal name rather than by
            // declaration order.
            var simpleProps = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead
                    && p.GetIndexParameters().Length == 0
                    && // "ExtraProperties" entity property'sini generic kolon olarak gönderme
                       !string.Equals(p.Name, "ExtraProperties", StringComparison.Ordinal)
                    && IsSimpleType(p.PropertyType))
                .OrderBy(p => p.Name, StringComparer.Ordinal)
                .ToList();

            foreach (var p in simpleProps)
            {
                var colType = GetColumnType(p.PropertyType);
                dataTable.Columns.Add(p.Name, colType);
            }

            bool hasExtraProps = typeof(IHasExtraProperties).IsAssignableFrom(t);

            // The key set is the union of keys across all items, so each row gets every extra
            // column even when its own dictionary lacks the key.
            var extraKeys = new HashSet<string>(StringComparer.Ordinal);
            if (hasExtraProps)
            {
                // Extra key'leri topla
                foreach (var item in data)
                {
                    if (item is IHasExtraProperties entity && entity.ExtraProperties != null)
                    {
                        foreach (var k in entity.ExtraProperties.Keys)
                        {
                            if (!string.IsNullOrWhiteSpace(k))
                                extraKeys.Add(k);
                        }
                    }
                }

                // Sorting keeps the order of the extra columns stable regardless of the
                // dictionaries' own enumeration order.
                foreach (var k in extraKeys.OrderBy(key => key, StringComparer.Ordinal))
                {
                    dataTable.Columns.Add(ExtraColumnPrefix + k, typeof(object));
                }
            }

            foreach (var item in data)
            {
                var row = dataTable.NewRow();

                foreach (var p in simpleProps)
                {
                    var value = p.GetValue(item);
                    if (value == null)
                    {
                        row[p.Name] = DBNull.Value;
                    }
                    else
                    {
                        // Values are converted to the column type, so an enum stored in a
                        // byte-backed column becomes its number: an enum member valued 2 reaches
                        // the catch-all in TryChangeType and is written as byte 2.
                        var colType = GetColumnType(p.PropertyType);
                        // If conversion fails the raw value is assigned and the DataRow applies
                        // its own conversion to the column type.
                        if (TryChangeType(value, colType, out object converted))
                            row[p.Name] = converted ?? DBNull.Value;
                        else
                            row[p.Name] = value;
                    }
                }

                // Items whose ExtraProperties is null leave the extra columns at the new row's
                // default, which is DBNull when no DefaultValue is set.
                if (hasExtraProps && item is IHasExtraProperties entity && entity.ExtraProperties != null)
                {
                    foreach (var k in extraKeys)
                    {
                        string colName = ExtraColumnPrefix + k;
                        // A stored null and a missing key both end up as DBNull.
                        if (entity.ExtraProperties.TryGetValue(k, out var raw))
                            row[colName] = raw ?? DBNull.Value;
                        else
                            row[colName] = DBNull.Value;
                    }
                }

                dataTable.Rows.Add(row);
            }

            return dataTable;
        }

        /// <summary>
        /// Verilen property'nin DataTable kolon tipini belirler.
        /// Enum -> underlying primitive tip kullanılır.
        /// Basit olmayan tipler -> object kolon tipi.
        /// </summary>
        private static Type GetColumnType(Type propType)
        {
            // Nullable wrappers are removed first, so int? gives an int column and a nullable enum
            // gives its underlying integer type.
            var underlying = Nullable.GetUnderlyingType(propType) ?? propType;

            if (underlying.IsEnum)
            {
                return Enum.GetUnderlyingType(underlying);
            }

            // IsSimpleType is checked again because this helper is applied to arbitrary property
            // types; byte[] passes and keeps its own column type.
            if (!IsSimpleType(underlying))
            {
                return typeof(object);
            }

            return underlying;
        }

        /// <summary>
        /// Primitive, enum, string, decimal, DateTime, DateTimeOffset, TimeSpan, Guid ve byte[] basit tip sayılır.
        /// </summary>
        private static bool IsSimpleType(Type type)
        {
            // IsPrimitive also covers bool, char, double, float, IntPtr and UIntPtr.
            var t = Nullable.GetUnderlyingType(type) ?? type;
            if (t.IsEnum) return true;

            if (t.IsPrimitive) return true;
            if (t == typeof(string)) return true;
            if (t == typeof(decimal)) return true;
            if (t == typeof(DateTime)) return true;
            if (t == typeof(DateTimeOffset)) return true;
            if (t == typeof(TimeSpan)) return true;
            if (t == typeof(Guid)) return true;
            if (t == typeof(byte[])) return true;

            return false;
        }

        /// <summary>
        /// Native conversion: Enum.Parse, Guid.TryParse, DateTimeOffset.TryParse vs.
        /// Convert.ChangeType'a düşmeden önce dener; değer null ise null döner.
        /// </summary>
        private static bool TryChangeType(object value, Type targetType, out object converted)
        {
            converted = null;
            // Null and DBNull both succeed with null, even for a non-nullable value-type target;
            // callers handle that case before calling.
            if (value == null || value == DBNull.Value)
            {
                converted = null;
                return true;
            }

            bool isNullable = Nullable.GetUnderlyingType(targetType) != null;
            var underlying = Nullable.GetUnderlyingType(targetType) ?? targetType;

            try
            {
                // Already correct type
                if (underlying.IsInstanceOfType(value))
                {
                    converted = value;
                    return true;
                }

                // Enum target
                if (underlying.IsEnum)
                {
                    if (value is string s)
                    {
                        // A blank string gives null for a nullable enum target and the zero value
                        // for a non-nullable one.
                        if (string.IsNullOrWhiteSpace(s))
                        {
                            converted = isNullable ? null : Activator.CreateInstance(underlying);
                            return true;
                        }
                        // Parsing ignores case, and Enum.Parse also accepts a numeric string such
                        // as "3" or comma-separated names; an unknown name throws and ends in the
                        // catch below.
                        converted = Enum.Parse(underlying, s, ignoreCase: true);
                        return true;
                    }
                    // Numeric underlying -> Enum
                    var num = Convert.ChangeType(value, Enum.GetUnderlyingType(underlying),
                        CultureInfo.InvariantCulture);
                    converted = Enum.ToObject(underlying, num);
                    return true;
                }

                // Guid target
                if (underlying == typeof(Guid))
                {
                    // A string that does not parse as a Guid falls through to the catch-all
                    // conversion.
                    if (value is Guid g1) { converted = g1; return true; }
                    if (value is string gs && Guid.TryParse(gs, out var g2)) { converted = g2; return true; }
                }

                // DateTimeOffset target
                if (underlying == typeof(DateTimeOffset))
                {
                    if (value is DateTimeOffset dto) { converted = dto; return true; }
                    // The offset follows the DateTime's Kind: Utc gets a zero offset, Local and
                    // Unspecified get the local machine offset.
                    if (value is DateTime dt) { converted = new DateTimeOffset(dt); return true; }
                    // A string without an offset is taken as UTC, and the result is adjusted to
                    // UTC.
                    if (value is string ds && DateTimeOffset.TryParse(ds, CultureInfo.InvariantCulture,
                        DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var parsed))
                    { converted = parsed; return true; }
                }

                // TimeSpan target
                if (underlying == typeof(TimeSpan))
                {
                    if (value is TimeSpan ts) { converted = ts; return true; }
                    if (value is string tss && TimeSpan.TryParse(tss, CultureInfo.InvariantCulture, out var parsed))
                    { converted = parsed; return true; }
                }

                // Catch-all
                converted = Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
                return true;
            }
            catch
            {
                // Any exception raised during conversion is swallowed and reported only as a false
                // result.
                converted = null;
                return false;
            }
        }
    }
}
