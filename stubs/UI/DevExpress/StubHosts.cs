// Stand-in plumbing (no DevExpress counterpart): how stub columns register with the stub grid and combo box.
namespace DevExpress.Blazor;

// Implemented by the grid; DxGridDataColumn, DxGridCommandColumn and DxGridSummaryItem register with it.
internal interface IGridPartHost
{
    void Add(object part);
    void Remove(object part);
}

// Implemented by the combo box; DxListEditorColumn registers with it.
internal interface IListEditorColumnHost
{
    void Add(DxListEditorColumn column);
    void Remove(DxListEditorColumn column);
}
