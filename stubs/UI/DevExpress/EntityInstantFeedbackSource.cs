// Stand-in for DevExpress.Data.Linq.GetQueryableEventArgs and EntityInstantFeedbackSource: the source runs the getQueryable action once and keeps its result.
using System;
using System.Linq;

namespace DevExpress.Data.Linq;

public class GetQueryableEventArgs
{
    public string KeyExpression { get; set; } = string.Empty;
    public IQueryable? QueryableSource { get; set; }
}

public class EntityInstantFeedbackSource
{
    public EntityInstantFeedbackSource(Action<GetQueryableEventArgs> getQueryable)
    {
        var args = new GetQueryableEventArgs();
        getQueryable(args);
        KeyExpression = args.KeyExpression;
        QueryableSource = args.QueryableSource;
    }

    public string KeyExpression { get; }
    public IQueryable? QueryableSource { get; }
}
