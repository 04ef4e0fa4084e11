/*
 * Defines the per-tick update and draw calls that GameMain makes on the active view.
 */
namespace WriteForFighting.Game.View
{
    internal abstract class ViewBase
    {

        public abstract void Update(int gameTickCount);

        public abstract void Draw(int gameTickCount);

    }
}
