// Stand-in for the host's application infrastructure (MyApp.Application.*): request and response
// markers, the model base with change notification, specifications, database result messages,
// session and entity-key services.
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using MyApp.Application.Features.SessioFeatures.Projections;
using MyAppExt.Db.Contexts;

namespace MyApp.Application.Infrastructure.Interfaces.Commands
{
    public interface IFeatureReq { }
    public interface IAltaRes { }
    public interface IModificarRes { }
    public interface IEliminarRes { }
}

namespace MyApp.Application.Abstractions.Dtos
{
    public interface IDtoData { }
}

namespace MyApp.Application.Infrastructure.Models
{
    /// <summary>Form model base: raises PropertyChanged when a field changes and tracks new/dirty state.</summary>
    public abstract class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        public bool IsNew { get; private set; }
        public bool IsDirty { get; private set; }

        public void SetIsNew() => IsNew = true;
        public void SetIsClean() => IsDirty = false;

        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            IsDirty = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}

namespace MyApp.Application.Abstractions.Specifications
{
    /// <summary>A query condition as an expression tree, so EF Core can translate it.</summary>
    public abstract class Specification<T>
    {
        public abstract Expression<Func<T, bool>> ToExpression();

        public Specification<T> And(Specification<T> other) => new AndSpecification<T>(this, other);
    }

    public sealed class AndSpecification<T>(Specification<T> left, Specification<T> right) : Specification<T>
    {
        public override Expression<Func<T, bool>> ToExpression()
        {
            var l = left.ToExpression();
            var r = right.ToExpression();
            var body = new ReplaceParameter(r.Parameters[0], l.Parameters[0]).Visit(r.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(l.Body, body), l.Parameters);
        }

        private sealed class ReplaceParameter(ParameterExpression from, ParameterExpression to) : ExpressionVisitor
        {
            protected override Expression VisitParameter(ParameterExpression node) => node == from ? to : node;
        }
    }
}

namespace MyApp.Application.Infrastructure.DbMessages
{
    /// <summary>Maps a database result code to the key of its message (the keys are the texts).</summary>
    public static class DbResultsMap
    {
        public static string GetDbMessageMap(int dbResult) => dbResult switch
        {
            > 0 => "Operació realitzada correctament.",
            0 => "No s'ha trobat cap registre.",
            -1 => "Registre invàlid, revisa els camps!",
            _ => "Error de base de dades.",
        };
    }
}

namespace MyApp.Application.Features.SessioFeatures.Projections
{
    public record SessioDto
    {
        public int CodiEmpresa { get; init; }
        public int CodiCanal { get; init; }
        public int CodiUsuari { get; init; }
        public DateTime DataTreball { get; init; }
    }
}

namespace MyApp.Application.Infrastructure.Auth
{
    public interface ISessioInfoService
    {
        SessioDto GetSessio();
    }

    /// <summary>Stand-in for the host's sign-in: the session comes from the "Sessio" settings; the working date is today.</summary>
    public class SessioInfoService(IConfiguration configuration) : ISessioInfoService
    {
        public SessioDto GetSessio() => new()
        {
            CodiEmpresa = configuration.GetValue<int>("Sessio:CodiEmpresa"),
            CodiCanal = configuration.GetValue<int>("Sessio:CodiCanal"),
            CodiUsuari = configuration.GetValue<int>("Sessio:CodiUsuari"),
            DataTreball = DateTime.Today,
        };
    }
}

namespace MyApp.Application.Infrastructure.Services
{
    public interface IEntityPkeysSvc
    {
        IReadOnlyList<string> GetEntityPkeys(string entityName);
    }

    /// <summary>Reads an entity's key names, in key order, from the database model.</summary>
    public class EntityPkeysSvc(IDbContextFactory<ExtendedAppDbContext> factory) : IEntityPkeysSvc
    {
        public IReadOnlyList<string> GetEntityPkeys(string entityName)
        {
            using var db = factory.CreateDbContext();
            return db.Model.GetEntityTypes().Single(e => e.ClrType.Name == entityName)
                .FindPrimaryKey()!.Properties.Select(p => p.Name).ToList();
        }
    }
}
