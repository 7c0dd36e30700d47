// Stand-in for the Dotnetsvcs libraries: a context wrapper with its transactions over an EF Core
// DbContext, a factory for it, and projection factories. On SQLite a transaction starts deferred,
// so a transaction that only reads holds no lock (the host's Firebird transactions never block
// each other like SQLite's would).
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using MyAppExt.Db.Contexts;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;

namespace Dotnetsvcs.DbCtx.Abstractions.Transactions
{
    public interface ITxWrapper : IDisposable
    {
        Task CommitAsync();
        Task RollbackAsync();
    }

    public sealed class TxWrapper(DbContext ctx, DbTransaction transaction) : ITxWrapper
    {
        public Task CommitAsync() => transaction.CommitAsync();
        public Task RollbackAsync() => transaction.RollbackAsync();

        public void Dispose()
        {
            ctx.Database.UseTransaction(null);
            transaction.Dispose();
            ctx.Database.CloseConnection();
        }
    }
}

namespace Dotnetsvcs.DbCtx.Abstractions
{
    public interface IDbCtxWrapper : IDisposable
    {
        IQueryable<T> Set<T>() where T : class;
        IQueryable<T> SetAsNoTracking<T>() where T : class;
        Task<T?> FindAsync<T>(object[] keyValues) where T : class;
        Task AddAsync<T>(T entity, CancellationToken cancellationToken) where T : class;
        void Update<T>(T entity) where T : class;
        void Remove<T>(T entity) where T : class;
        Task<int> SaveChangesAsync(CancellationToken cancellationToken);
        Task<ITxWrapper> BeginTransaccioAsync(IsolationLevel isolationLevel);
        Task<int> ExecuteSqlRawAsync(string sql, params object[] parameters);
    }

    public interface IDbCtxWrapperFactory
    {
        IDbCtxWrapper CreateCtx();
    }

    public sealed class DbCtxWrapper(DbContext ctx) : IDbCtxWrapper
    {
        public IQueryable<T> Set<T>() where T : class => ctx.Set<T>();
        public IQueryable<T> SetAsNoTracking<T>() where T : class => ctx.Set<T>().AsNoTracking();
        public async Task<T?> FindAsync<T>(object[] keyValues) where T : class => await ctx.Set<T>().FindAsync(keyValues);
        public async Task AddAsync<T>(T entity, CancellationToken cancellationToken) where T : class => await ctx.AddAsync(entity, cancellationToken);
        public void Update<T>(T entity) where T : class => ctx.Update(entity);
        public void Remove<T>(T entity) where T : class => ctx.Remove(entity);
        public Task<int> SaveChangesAsync(CancellationToken cancellationToken) => ctx.SaveChangesAsync(cancellationToken);

        public async Task<ITxWrapper> BeginTransaccioAsync(IsolationLevel isolationLevel)
        {
            await ctx.Database.OpenConnectionAsync();
            var connection = ctx.Database.GetDbConnection();
            DbTransaction transaction = connection is SqliteConnection sqlite
                ? sqlite.BeginTransaction(deferred: true)
                : await connection.BeginTransactionAsync(isolationLevel);
            await ctx.Database.UseTransactionAsync(transaction);
            return new TxWrapper(ctx, transaction);
        }

        /// <summary>Stored procedures go to the context's stand-ins; other SQL to EF Core.</summary>
        public Task<int> ExecuteSqlRawAsync(string sql, params object[] parameters) =>
            ctx is ExtendedAppDbContext db ? db.ExecuteSqlRawAsync(sql, parameters) : ctx.Database.ExecuteSqlRawAsync(sql, parameters);

        public void Dispose() => ctx.Dispose();
    }

    public sealed class DbCtxWrapperFactory<TCtx>(IDbContextFactory<TCtx> factory) : IDbCtxWrapperFactory where TCtx : DbContext
    {
        public IDbCtxWrapper CreateCtx() => new DbCtxWrapper(factory.CreateDbContext());
    }
}

namespace Dotnetsvcs.Svc.Abstractions
{
    public interface IProjectionFactory<out T>
    {
        T Create();
    }

    public sealed class ProjectionFactory<T>(Func<T> create) : IProjectionFactory<T>
    {
        public T Create() => create();
    }
}
