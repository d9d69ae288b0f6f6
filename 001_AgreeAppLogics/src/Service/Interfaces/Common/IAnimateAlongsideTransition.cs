/*
 * Callbacks for animating alongside a transition and for its completion.
 */
namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface IAnimateAlongsideTransition
    {
        void OnCompleted();
        void OnAnimate();
    }
}
