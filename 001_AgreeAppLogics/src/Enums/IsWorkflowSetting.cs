/*
 * Workflow setting flag: 0 not set, 1 set.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsWorkflowSetting
    {
        NotSetting = 0,
        Setting = 1,
    }
}
