/*
 * Search kind: 1 fetches list data, 2 fetches count information.
 */
namespace AgreeApp.Logics.Enums
{
    public enum SearchType
    {
        GetListData = 1,
        GetCountInfo = 2,
    }
}
