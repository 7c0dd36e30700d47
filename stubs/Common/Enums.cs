// Stand-in for the host's MyApp.Common.Enums: the enums the plug-in uses, with the members it names.
using System.ComponentModel.DataAnnotations;

namespace MyApp.Common.Enums;

/// <summary>What a form does with its record.</summary>
public enum FormAction
{
    ALTA = 1,
    MODIFICAR = 2,
    CLONAR = 3,
}

/// <summary>How an article is tracked.</summary>
public enum TipusSerialEnum
{
    Cap = 0,
    NumSerie = 1,
    Lot = 2,
}

public enum PortsEnum
{
    [Display(Name = "Indefinit")] Indefinit = 0,
    [Display(Name = "Pagats")] Pagats = 1,
    [Display(Name = "Deguts")] Deguts = 2,
}

/// <summary>A ports mode with its display text, as the ports combo lists it.</summary>
public record PortTypeWrapper
{
    public PortsEnum Type { get; set; }
    public string DisplayText { get; set; } = string.Empty;

    public override string ToString() => DisplayText;
}

public enum EstatsDocumentEnum { Esborrany = 0, Pendent = 1, Recepcionat = 2, Tancat = 3 }

/// <summary>Document type of a header; the plug-in names no member.</summary>
public enum TipusDocumentEnum { }

public enum TipusImpresioEnum { Pdf, Etiqueta }

/// <summary>Notices the host's /avis page shows.</summary>
public enum AdsAvisosEnum { MisModelTitolNoValid = 1 }
