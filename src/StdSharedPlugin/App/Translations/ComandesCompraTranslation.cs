namespace MyApp.ComandesCompra.StdSharedPlugin.App.Translations;

/// <summary>
/// Type of the purchase order plug-ins' string localizer. Its keys are the texts themselves, so a
/// text with no translation shows as written.
/// </summary>
public class ComandesCompraTranslation
{
}
