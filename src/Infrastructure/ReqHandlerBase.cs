using System.Data;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Microsoft.EntityFrameworkCore;
using MyApp.Common.Exceptions;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdFormPlugin.Infrastructure;

/// <summary>
/// Base of the plug-in's request handlers. ExecuteHandlerAsync opens a context and a transaction,
/// runs the handler's MainHandleDelegate in them and disposes the context; an exception is logged
/// and answered as a failure with its database error code. Messages are the translations of the
/// result codes.
/// </summary>
public abstract class ReqHandlerBase<TReq, TData>(IDbCtxWrapperFactory dbCtxWrapperFactory)
{
    protected IDbCtxWrapperFactory DbCtxWrapperFactory { get; } = dbCtxWrapperFactory;

    protected Func<TReq, IDbCtxWrapper, ITxWrapper, CancellationToken, Task<Result<TData>>> MainHandleDelegate { get; set; } = null!;

    /// <summary>
    /// Name of the handler, for the log.
    /// </summary>
    protected string MethodInvoker { get; set; } = string.Empty;

    /// <summary>
    /// Result of the last database operation: rows saved, or a negative error code.
    /// </summary>
    protected int DbIResult { get; set; }

    /// <summary>
    /// A handler whose result is read after it returns keeps its context open.
    /// </summary>
    protected virtual bool KeepCtxOpen => false;

    protected async Task<Result<TData>> ExecuteHandlerAsync(
        TReq req,
        IsolationLevel isolationLevel,
        Func<TReq, IDbCtxWrapper, ITxWrapper, CancellationToken, Task<Result<TData>>> handle,
        CancellationToken cancellationToken)
    {
        IDbCtxWrapper ctx = DbCtxWrapperFactory.CreateCtx();
        try
        {
            using ITxWrapper tx = await ctx.BeginTransaccioAsync(isolationLevel);
            return await handle(req, ctx, tx, cancellationToken);
        }
        catch (Exception ex)
        {
            LogError(ex, MethodInvoker);
            DbIResult = ex is DbUpdateException dbEx ? HandleDbExceptions.HandleDbUpdateException(dbEx) : ex.HResult;
            return await FailedResponseAsync(DbIResult);
        }
        finally
        {
            if (!KeepCtxOpen) ctx.Dispose();
        }
    }

    protected static bool IsDbSuccess(int dbResult) => dbResult > 0;

    protected abstract Task<Result<TData>> FailedResponseAsync(int dbResult);

    public abstract string GetTranslation(int dbResult);

    public abstract void LogError(Exception ex, string message);
}

/// <summary>
/// Base of the handlers that write: the response is built by the handler from the translated
/// message of the result code.
/// </summary>
public abstract class CommandReqHandlerBase<TReq, TRes>(IDbCtxWrapperFactory dbCtxWrapperFactory)
    : ReqHandlerBase<TReq, TRes>(dbCtxWrapperFactory)
{
    /// <summary>
    /// Commits when DbIResult is a success and answers with the success response; else rolls
    /// back and answers with the failure of DbIResult.
    /// </summary>
    protected async Task<Result<TRes>> CommitOrRollbackAsync(ITxWrapper tx)
    {
        if (IsDbSuccess(DbIResult))
        {
            await tx.CommitAsync();
            return await SuccedResponseAsync();
        }

        await tx.RollbackAsync();
        return await FailedResponseAsync(DbIResult);
    }

    protected async Task<Result<TRes>> SuccedResponseAsync()
    {
        string message = GetTranslation(DbIResult);
        return await Result<TRes>.SuccessAsync(CreateSuccedResponse(message), message);
    }

    protected override async Task<Result<TRes>> FailedResponseAsync(int dbResult)
    {
        string message = GetTranslation(dbResult);
        return await Result<TRes>.FailAsync(CreateFailedResponse(message), message);
    }

    public abstract TRes CreateSuccedResponse(string message);

    public abstract TRes CreateFailedResponse(string message);
}

/// <summary>
/// Base of the handlers that create a TEntity.
/// </summary>
public abstract class AltaReqHandlerBase<TEntity, TReq, TRes>(IDbCtxWrapperFactory dbCtxWrapperFactory)
    : CommandReqHandlerBase<TReq, TRes>(dbCtxWrapperFactory);

/// <summary>
/// Base of the handlers that change or delete a TEntity.
/// </summary>
public abstract class ModificarReqHandlerBase<TEntity, TReq, TRes>(IDbCtxWrapperFactory dbCtxWrapperFactory)
    : CommandReqHandlerBase<TReq, TRes>(dbCtxWrapperFactory);

/// <summary>
/// Base of the handlers that read one model; a missing record is a success carrying null.
/// </summary>
public abstract class SingleReqHandlerBase<TReq, TModel>(IDbCtxWrapperFactory dbCtxWrapperFactory)
    : ReqHandlerBase<TReq, TModel>(dbCtxWrapperFactory)
{
    protected async Task<Result<TModel>> SuccedResponseAsync(TModel? model) =>
        await Result<TModel>.SuccessAsync(model!, GetTranslation(1));

    protected override async Task<Result<TModel>> FailedResponseAsync(int dbResult) =>
        await Result<TModel>.FailAsync(default!, GetTranslation(dbResult));
}

/// <summary>
/// Base of the handlers that return a query. The query runs when the caller enumerates it, after
/// the handler has returned, so the context stays open.
/// </summary>
public abstract class QueryableReqHandlerBase<TReq, TDto>(IDbCtxWrapperFactory dbCtxWrapperFactory)
    : ReqHandlerBase<TReq, IQueryable<TDto>>(dbCtxWrapperFactory)
{
    protected override bool KeepCtxOpen => true;

    protected async Task<Result<IQueryable<TDto>>> SuccedResponseAsync(IQueryable<TDto> result) =>
        await Result<IQueryable<TDto>>.SuccessAsync(result, GetTranslation(1));

    protected override async Task<Result<IQueryable<TDto>>> FailedResponseAsync(int dbResult) =>
        await Result<IQueryable<TDto>>.FailAsync(default!, GetTranslation(dbResult));
}
