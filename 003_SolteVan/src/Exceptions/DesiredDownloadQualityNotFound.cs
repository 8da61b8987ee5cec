/*
 * Exception whose message names the quality used in its place, formatting the value as "Using X
 * instead!".
 */
namespace SolteVan.Exceptions {

    public class DesiredDownloadQualityNotFound : VideositesException {

        public DesiredDownloadQualityNotFound(VideositesQualities qualityUsedInstead) : base("Using " + qualityUsedInstead + " instead!") {}

    }

}
