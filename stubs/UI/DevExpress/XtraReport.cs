// Stand-in for DevExpress.XtraReports.UI.XtraReport: only holds the text a report plug-in writes.
namespace DevExpress.XtraReports.UI;

public class XtraReport
{
    public string Text { get; set; } = string.Empty;
}
