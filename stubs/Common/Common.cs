// Stand-in for the host's MyApp.Common library: result wrapper, toast model and service, enum
// attribute helper, database error mapping and the receipt procedure's parameter entities.
using System.ComponentModel;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;

namespace MyApp.Common.Wrapper
{
    /// <summary>Outcome of an operation: success flag, messages and data.</summary>
    public class Result<T>
    {
        public bool Succeeded { get; set; }
        public List<string> Messages { get; set; } = new();
        public T? Data { get; set; }

        public static Task<Result<T>> SuccessAsync(T data, string? message) => Task.FromResult(Create(true, data, message));
        public static Task<Result<T>> FailAsync(T data, string? message) => Task.FromResult(Create(false, data, message));

        private static Result<T> Create(bool succeeded, T data, string? message) =>
            new() { Succeeded = succeeded, Data = data, Messages = message is null ? new() : new() { message } };
    }
}

namespace MyApp.Common.Services
{
    public enum AdsToastLevel { Success, Error }

    public interface IAdsToastService
    {
        void ShowToast(string message, AdsToastLevel level);
    }

    /// <summary>Keeps the toasts of one circuit; the host's layout shows them.</summary>
    public class AdsToastService : IAdsToastService
    {
        public List<(string Message, AdsToastLevel Level)> Toasts { get; } = new();
        public event Action? OnChanged;

        public void ShowToast(string message, AdsToastLevel level)
        {
            Toasts.Add((message, level));
            OnChanged?.Invoke();
        }
    }
}

namespace MyApp.Common.Data.Models
{
    /// <summary>Turns a result into the text and level of its toast.</summary>
    public class ResultToastModel(Result<int> result)
    {
        public string ResultDescription { get; } = result.Messages.FirstOrDefault() ?? string.Empty;
        public AdsToastLevel AdsToastLevel { get; } = result.Succeeded ? AdsToastLevel.Success : AdsToastLevel.Error;
    }
}

namespace MyApp.Common.Extensions
{
    public static class EnumExtensions
    {
        public static TAttribute? GetAttribute<TAttribute>(this Enum value) where TAttribute : Attribute =>
            value.GetType().GetField(value.ToString())?.GetCustomAttribute<TAttribute>();
    }
}

namespace MyApp.Common.Exceptions
{
    public class FBDeadlockException(string message) : Exception(message);

    public static class HandleDbExceptions
    {
        /// <summary>
        /// The database's error code of a failed save, negative: SQLite's error code (19 for a
        /// broken constraint), else the exception's own HResult.
        /// </summary>
        public static int HandleDbUpdateException(DbUpdateException ex) =>
            ex.InnerException is Microsoft.Data.Sqlite.SqliteException sqlite ? -sqlite.SqliteErrorCode : ex.HResult;
    }
}

namespace MyApp.Common.ProcEntities
{
    /// <summary>One goods-received note being filled, line after line, by TRS_LIN_PEDCOM_ALBCOM.</summary>
    public class RecepcioAlbaraCompra
    {
        public int KeyDoc9 { get; private set; }
        public string NouAlb { get; private set; } = "S";
        public int NumAlbara { get; private set; }
        public List<RecepcioExpedicioArticle> Articles { get; } = new();

        /// <summary>The first line asks for a new note.</summary>
        public void Init()
        {
            KeyDoc9 = 0;
            NumAlbara = 0;
            NouAlb = "S";
            Articles.Clear();
        }

        /// <summary>Once a note exists, the next lines go into it.</summary>
        public void UpdateDadesRecepcio(int keyDoc9, int numAlbara)
        {
            KeyDoc9 = keyDoc9;
            NumAlbara = numAlbara;
            NouAlb = "N";
        }
    }

    /// <summary>The procedure's input for one order line.</summary>
    public class RecepcioExpedicioArticle
    {
        public int KeyDoc { get; private set; }
        public int LinOri { get; private set; }
        public decimal Q1Serv { get; private set; }
        public decimal Q2Serv { get; private set; }
        public string NSerieLot { get; private set; } = string.Empty;
        public string DarServ { get; private set; } = "N";
        public int CodiUsuari { get; private set; }
        public DateTime DataTreball { get; private set; }

        public void SetNewValues(int keyDoc, int linia, decimal q1, decimal q2, string numSerieLot, bool darServ, int codiUsuari, DateTime dataTreball)
        {
            KeyDoc = keyDoc;
            LinOri = linia;
            Q1Serv = q1;
            Q2Serv = q2;
            NSerieLot = numSerieLot;
            DarServ = darServ ? "S" : "N";
            CodiUsuari = codiUsuari;
            DataTreball = dataTreball;
        }
    }
}
