/*
 * Contract with one method, CollectPlatformData, which takes no arguments and returns nothing.
 */
namespace CardUtility.Core
{
    public interface IPlatformDataCollector
    {
        void CollectPlatformData();
    }
}
