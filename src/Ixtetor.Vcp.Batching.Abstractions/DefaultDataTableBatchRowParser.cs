/*
 * Turns DataTable rows into instances of T and runs the contributors for T around that work:
 * before import, per row while the converter fills the object, per cell for validation, and after
 * import. The contributor list is rebuilt on every public call. It takes the extra-properties
 * contributor first when T has extra properties, then the types registered in the options for T.
 * LazyServiceProvider is not set by the constructor, so it must be assigned before any method or
 * Logger is used; otherwise those calls throw NullReferenceException.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ixtetor.Vcp.Data;
using Ixtetor.Vcp.DependencyInjection;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 默认数据表格行解析器
/// </summary>
public class DefaultDataTableBatchRowParser<T> : IDataTableBatchRowParser<T>, ITransientDependency
    where T : class, new()
{
    /// <summary>
    /// 依赖注入属性
    /// </summary>
    public IVcpLazyServiceProvider LazyServiceProvider { get; set; } = default!;
    /// <summary>
    /// 日志工厂
    /// </summary>
    protected ILoggerFactory? LoggerFactory => LazyServiceProvider.LazyGetService<ILoggerFactory>();
    /// <summary>
    /// 日志记录器
    /// </summary>
    protected ILogger Logger => LazyServiceProvider.LazyGetService<ILogger>(provider =>
        LoggerFactory?.CreateLogger(GetType().FullName!) ?? NullLogger.Instance);

    /// <summary>
    /// 数据表转换器
    /// </summary>
    protected IVcpDataTableConverter DataTableConverter { get; }
    /// <summary>
    /// 选项
    /// </summary>
    protected VcpBatchingDataTableRowParserOptions Options { get; }

    /// <summary>
    /// 构造函数
    /// </summary>
    public DefaultDataTableBatchRowParser(
        IVcpDataTableConverter dataTableConverter,
        IOptions<VcpBatchingDataTableRowParserOptions> options)
    {
        DataTableConverter = dataTableConverter;
        Options = options.Value;
    }

    /// <summary>
    /// 导入后
    /// </summary>
    public virtual async Task PostImportingAsync(CancellationToken cancellationToken = default)
    {
        // Contributors run one at a time in list order. Unlike parsing and validation, an
        // exception here is not caught: it stops the remaining contributors and reaches the
        // caller.
        var contributors = GetContributors();

        foreach (var contributor in contributors)
        {
            await contributor.PostContributeAsync(cancellationToken);
        }
    }

    /// <summary>
    /// 导入前
    /// </summary>
    public virtual async Task PreImportingAsync(CancellationToken cancellationToken = default)
    {
        var contributors = GetContributors();

        foreach (var contributor in contributors)
        {
            await contributor.PreContributeAsync(cancellationToken);
        }
    }

    /// <summary>
    /// 解析单行数据
    /// </summary>
    public virtual async Task<T> ParseAsync(DataTable dataTable, DataRow dataRow, IDictionary<string?, object?>? row, CancellationToken cancellationToken = default)
    {
        // Both local callbacks below capture this array, so every column the converter reports for
        // this row sees the same contributor instances.
        var contributors = GetContributors();

        // The converter calls this for a column with no matching property on T. Each contributor
        // gets the value in turn; if one throws, the error is logged and swallowed so the rest
        // still run.
        void notMappedColumn(T item, DataRow dataRow, DataColumn column, object? value)
        {
            Logger.LogDebug(@"Handling not mapped column: {ColumnName} with value: {Value} for item of type {RowDto}.", column.ColumnName, value, typeof(T).Name);

            foreach (var contributor in contributors)
            {
                Logger.LogDebug(@"Processing not mapped column: {ColumnName} with value: {Value} for item of type {RowDto} with contributor {Contributor}.", column.ColumnName, value, typeof(T).Name, contributor.GetType().Name);
                try
                {
                    // The value is passed on as received, null included, even though the hook's
                    // parameter is declared non-nullable.
                    contributor.ProcessNotMappedColumn(item, dataRow, column, value!);
                }
                catch (Exception e)
                {
                    Logger.LogError(@"Error processing not mapped column: {ColumnName} with value: {Value} for item of type {RowDto} with contributor {Contributor}.", column.ColumnName, value, typeof(T).Name, contributor.GetType().Name);
                    Logger.LogException(e);
                }
            }
        }
        // Callback the converter invokes with the target property; its contributor loop and its
        // error handling match notMappedColumn.
        void columnValueNull(T item, DataRow dataRow, DataColumn column, PropertyInfo propertyInfo)
        {
            Logger.LogDebug(@"Handling column value null: {ColumnName} with value: {Value} for item of type {RowDto}.", column.ColumnName, propertyInfo, typeof(T).Name);

            foreach (var contributor in contributors)
            {
                Logger.LogDebug(@"Processing column value null: {ColumnName} with value: {Value} for item of type {RowDto} with contributor {Contributor}.", column.ColumnName, propertyInfo, typeof(T).Name, contributor.GetType().Name);
                try
                {
                    contributor.ProcessColumnValueNull(item, dataRow, column, propertyInfo);
                }
                catch (Exception e)
                {
                    Logger.LogError(@"Error processing column value null: {ColumnName} with value: {Value} for item of type {RowDto} with contributor {Contributor}.", column.ColumnName, propertyInfo, typeof(T).Name, contributor.GetType().Name);
                    Logger.LogException(e);
                }
            }
        }
        return DataTableConverter.ConvertToItem<T>(dataTable, dataRow, notMappedColumn, columnValueNull);
    }

    /// <summary>
    /// 验证导入的行
    /// </summary>
    public virtual async Task<IReadOnlyList<ValidationResult>?> ValidateImportedRowAsync(DataTable dataTable, DataColumn dataColumn, string headerName, IDictionary<string?, object?>? row, object? value, CancellationToken cancellationToken = default)
    {
        var contributors = GetContributors();

        // With no contributors the result is null; when contributors exist but report nothing, the
        // result is an empty list.
        if (contributors.Length == 0)
        {
            return null;
        }

        var validationResults = new List<ValidationResult>();

        foreach (var contributor in contributors)
        {
            Logger.LogDebug(@"Validating imported row: {ColumnName} with value: {Value} for item of type {RowDto} with contributor {Contributor}.", dataColumn.ColumnName, value, typeof(T).Name, contributor.GetType().Name);
            try
            {
                // Results are concatenated in contributor order. For example, if the first
                // contributor returns two results and the second returns null, the list holds two.
                // A throwing contributor is logged and adds nothing, so a validator failure never
                // appears as a validation error.
                var result = await contributor.ValidateImportedRowAsync(dataTable, dataColumn, headerName, row, value, cancellationToken);

                if (result != null)
                {
                    validationResults.AddRange(result);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(@"Error validating imported row: {ColumnName} with value: {Value} for item of type {RowDto} with contributor {Contributor}.", dataColumn.ColumnName, value, typeof(T).Name, contributor.GetType().Name);
                Logger.LogException(e);
            }
        }

        return validationResults;
    }

    /// <summary>
    /// 获取参与者
    /// </summary>
    protected virtual IDataTableBatchRowParserContributor<T>[] GetContributors()
    {
        // Union keeps default contributors ahead of registered ones and drops only entries that
        // are equal by Equals. If resolution yields two distinct instances of one type, both stay
        // and that type's hooks run twice.
        return GetDefaultContributors().Union(GetRegisteredContributors()).ToArray();
    }

    /// <summary>
    /// 获取默认参与者
    /// </summary>
    protected virtual IEnumerable<IDataTableBatchRowParserContributor<T>> GetDefaultContributors()
    {
        // T is not constrained to IHasExtraProperties here, so the closed contributor type is
        // built by reflection rather than named directly.
        if (typeof(IHasExtraProperties).IsAssignableFrom(typeof(T)))
        {
            var extraPropertyParserType = typeof(ExtraPropertiesDataTableBatchRowParserContributor<>).MakeGenericType(typeof(T));
            // GetRequiredService throws when the closed type is not registered; the pattern match
            // only guards the cast.
            if (LazyServiceProvider.GetRequiredService(extraPropertyParserType) is IDataTableBatchRowParserContributor<T> extraPropertiesContributor)
            {
                yield return extraPropertiesContributor;
            }
        }
    }

    /// <summary>
    /// 获取注册的参与者
    /// </summary>
    protected virtual IDataTableBatchRowParserContributor<T>[] GetRegisteredContributors()
    {
        // The lookup is by exact typeof(T), so contributors registered for a base class or
        // interface of T are not included.
        var contributorTypes = Options.Get<T>();

        if (contributorTypes == null || contributorTypes.Count == 0)
        {
            return Array.Empty<IDataTableBatchRowParserContributor<T>>();
        }

        // A resolved service that is not an IDataTableBatchRowParserContributor<T> for this exact
        // T is dropped by the as-cast instead of failing. This can happen when the untyped Add
        // files a contributor under another row type.
        return contributorTypes
            .Select(x => LazyServiceProvider.GetRequiredService(x) as IDataTableBatchRowParserContributor<T>)
            .Where(x => x != null)
            .Select(x => x!)
            .ToArray();
    }
}
