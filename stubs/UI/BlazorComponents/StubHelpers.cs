// Stand-in helpers shared by the stub components (no vendor counterpart): formatting that never throws, parsing, reflection.
using System;
using System.Globalization;
using System.Linq;

namespace MyApp.BlazorComponents;

internal static class StubHelpers
{
    // Formats one value with a format like "n2" (or a composite one like "{0:n2} €"); falls back to ToString().
    public static string? Format(object? value, string? format)
    {
        if (value is null || string.IsNullOrEmpty(format))
        {
            return value?.ToString();
        }
        try
        {
            return string.Format(CultureInfo.CurrentCulture, format.Contains('{') ? format : "{0:" + format + "}", value);
        }
        catch (FormatException)
        {
            return value.ToString();
        }
    }

    // string.Format(format, values); without a usable format the values are joined with spaces.
    public static string FormatAll(string? format, object?[] values)
    {
        if (!string.IsNullOrEmpty(format))
        {
            try
            {
                return string.Format(CultureInfo.CurrentCulture, format, values);
            }
            catch (FormatException)
            {
            }
        }
        return string.Join(" ", values);
    }

    // "{0:P2}" -> "P2"; anything else unchanged.
    public static string? InnerFormat(string? format) =>
        format is not null && format.StartsWith("{0:", StringComparison.Ordinal) && format.EndsWith('}') ? format[3..^1] : format;

    // Reads a public property by name (a dotted path such as "Client.Name" also works); null when missing.
    public static object? GetValue(object? item, string? path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        foreach (var name in path.Split('.'))
        {
            item = item?.GetType().GetProperty(name)?.GetValue(item);
        }
        return item;
    }

    // Trims, drops '%' and spaces, parses with the current culture; a P/p format means the text is a percentage.
    // Empty text clears a nullable value; unparseable text returns false.
    public static bool TryParseNumber<T>(string? text, string? displayFormat, out T result)
    {
        result = default!;
        var s = new string((text ?? string.Empty).Where(c => c != '%' && !char.IsWhiteSpace(c)).ToArray());
        if (s.Length == 0)
        {
            return default(T) is null;
        }
        if (!decimal.TryParse(s, NumberStyles.Number, CultureInfo.CurrentCulture, out var number))
        {
            return false;
        }
        if (InnerFormat(displayFormat) is { Length: > 0 } f && (f[0] == 'P' || f[0] == 'p'))
        {
            number /= 100;
        }
        return TryConvert(number, out result);
    }

    // Adds delta to a numeric value (null counts as 0).
    public static bool TryAdd<T>(T value, int delta, out T result)
    {
        result = default!;
        try
        {
            return TryConvert(Convert.ToDecimal(value, CultureInfo.CurrentCulture) + delta, out result);
        }
        catch (Exception e) when (e is InvalidCastException or FormatException or OverflowException)
        {
            return false;
        }
    }

    // Converts to T (int, decimal, double, ... or their nullable forms); integer types refuse fractions instead of rounding.
    public static bool TryConvert<T>(decimal number, out T result)
    {
        result = default!;
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        var isFractional = type == typeof(decimal) || type == typeof(double) || type == typeof(float);
        if (!isFractional && number != decimal.Truncate(number))
        {
            return false;
        }
        try
        {
            result = (T)Convert.ChangeType(number, type, CultureInfo.CurrentCulture);
            return true;
        }
        catch (Exception e) when (e is InvalidCastException or FormatException or OverflowException)
        {
            return false;
        }
    }

    // Parses exactly with the display format, else with the current culture's general rules.
    public static bool TryParseDate<T>(string? text, string? displayFormat, out T result)
    {
        result = default!;
        var s = text?.Trim() ?? string.Empty;
        if (s.Length == 0)
        {
            return default(T) is null;
        }
        var format = InnerFormat(displayFormat);
        var date = default(DateTime);
        var ok = !string.IsNullOrEmpty(format)
            && DateTime.TryParseExact(s, format, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date);
        if (!ok && !DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date))
        {
            return false;
        }
        if ((object)date is T value)
        {
            result = value;
            return true;
        }
        return false;
    }
}
