// Stand-in for the DevExpress.Blazor enums used by the plug-in: only the members it needs.
namespace DevExpress.Blazor;

public enum ButtonRenderStyle { Primary, Secondary, Success, Danger, Warning, Link, Light, Dark }
public enum ToolbarItemAlignment { Default, Left, Right }
public enum ToolbarItemRenderStyleMode { Plain, Outline }
public enum CaptionPosition { Vertical }
public enum GroupExpandButtonDisplayMode { Hidden }
public enum LayoutAnimationType { Slide }
public enum TabsRenderMode { OnDemand }
public enum MemoResizeMode { Vertical }
public enum Orientation { Horizontal }
public enum GridColumnSortOrder { Ascending, Descending }
public enum GridSummaryItemType { Sum }
public enum GridSelectionMode { Single }
public enum FlyoutAnimationType { Fade }
public enum FlyoutPosition { Bottom }
