// Test helper: the program's database in a temporary folder, started as the program starts it,
// seeded through the data layer's entities.
using System;
using ZALDERIX.Data;
using ZALDERIX.Tests.Data;

namespace ZALDERIX.Tests.Reports;

internal sealed class ReportsDatabase : IDisposable
{
    public const string Reporter = "Evaluation User";

    private readonly DataFolder _folder = new();

    public DataContextBuilder Builder { get; }

    public ReportsDatabase(params object[] entities)
    {
        Builder = _folder.Start();
        using var context = Builder.GetInstance();
        context.DbContext.AddRange(entities);
        context.DbContext.SaveChanges();
    }

    public void Dispose() => _folder.Dispose();
}
