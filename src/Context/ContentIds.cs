/*
 * Fixed string keys for the five content sections, stored in Visit.ContentId and matched by the
 * visit count queries.
 */
namespace Fanat.Web.Context
{
    public static class ContentIds
    {
        public const string Spain = "Spain";
        public const string England = "England";
        public const string Germany = "Germany";
        public const string Italy = "Italy";
        public const string France = "France";
    }
}
