/*
 * Plain data holder for one search phrase's counts, with settable properties and no logic or
 * checks.
 */
namespace oSoSimpleSqlTests.Model
{
    public class SearchStats
    {
        public int ContentEmbedSourceID { get; set; }
        public string SearchPhrase { get; set; }
        public int NumberOfVideosSaved { get; set; }
        public int NumberOfDuplicates { get; set; }
        public int NumberOfFailedSaves { get; set; }
        public int CategoryID { get; set; }
        /// <summary>
        /// Not derived from the other counts; whoever fills this object sets it separately.
        /// </summary>
        public int TotalRecordsAttempted { get; set; }
    }
}
