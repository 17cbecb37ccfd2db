namespace ZALDERIX.Documentation
{
    /// <summary>
    /// The identifiers of the articles that the program opens directly.
    /// </summary>
    public static class KnownArticles
    {
        public const string ArticleReportsAO37 = "reports-ao37";
        public const string ArticleReportsAO38 = "reports-ao38";
        public const string ArticleReportsAO39 = "reports-ao39";
        public const string ArticleReportsAO40A = "reports-ao40a";
        public const string ArticleReportsAO40B = "reports-ao40b";
        public const string ArticleReportsSTGRL = "reports-stgrl";
    }
}
