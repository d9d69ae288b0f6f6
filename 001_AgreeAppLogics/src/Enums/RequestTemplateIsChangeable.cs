/*
 * Whether a request template can be changed: No is 0, Yes is 1.
 */
namespace AgreeApp.Logics.Enums
{
    public enum RequestTemplateIsChangeable
    {
        No = 0,
        Yes = 1,
    }
}
