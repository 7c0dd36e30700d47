// Stand-in for DevExpress.Blazor event-argument, template-context and grid types: plain data holders.
using System.Collections.Generic;

namespace DevExpress.Blazor;

public class ToolbarItemClickEventArgs { }

public class FlyoutClosedEventArgs { }

/// <summary>
/// This class is empty here, unlike DevExpress's, whose Cancel property lets a handler keep the
/// popup open.
/// </summary>
public class PopupClosingEventArgs { }

public interface IFormLayoutGroupInfo { }

public interface IGrid
{
    IReadOnlyList<string> KeyFieldNames { get; }
    object? GetDataItemValue(object dataItem, string fieldName);
}

public class GridCommandColumnHeaderTemplateContext { }

public class GridCommandColumnCellDisplayTemplateContext
{
    public GridCommandColumnCellDisplayTemplateContext(object dataItem) => DataItem = dataItem;
    public object DataItem { get; }
}

public class GridDataColumnCellDisplayTemplateContext
{
    private readonly IGrid grid;
    public GridDataColumnCellDisplayTemplateContext(IGrid grid, object dataItem) { this.grid = grid; DataItem = dataItem; }
    public object DataItem { get; }
    public object? GetRowValue(string fieldName) => grid.GetDataItemValue(DataItem, fieldName);
}
