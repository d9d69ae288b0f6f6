/*
 * Workflow compile state: 0 not compiled, 1 done.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsCompilation
    {
        WorkflowNotCompile = 0,
        WorkflowDone = 1,
    }
}
