/*
 * Two small contracts: one receives a FragmentManager, the other carries a dispose flag.
 */
using AndroidX.Fragment.App;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.FlyoutPageGroup;

public interface IManageFragments
{
    void SetFragmentManager(FragmentManager fragmentManager);
}

internal interface ILifeCycleState
{
    bool MarkedForDispose { get; set; }
}
