/*
 * A button whose look is a single image, drawn at its position.
 */
namespace WriteForFighting.Game.View.Control
{
    internal class GraphicButton : ButtonBase
    {

        private int graphHandle;

        public GraphicButton(int par1X, int par2Y, int par3CollisionBoxWidth, int par4CollisionBoxHeigh, int par5GraphHandle) : base(par1X, par2Y, par3CollisionBoxWidth, par4CollisionBoxHeigh)
        {
            graphHandle = par5GraphHandle;
        }

        /// <summary>
        /// Here the collision box is sized to the image, so the whole picture is clickable.
        /// </summary>
        public GraphicButton(int par1X, int par2Y, int par3GraphHandle) : base(par1X, par2Y, 0, 0)
        {
            graphHandle = par3GraphHandle;
            int width;
            int height;
            Libs.DX.GetGraphSize(graphHandle, out width, out height);
            CollisionBoxWidth = width;
            CollisionBoxHeight = height;
        }

        protected override void OnDraw()
        {
            // Passing TRUE turns on transparency for the image.
            Libs.DX.DrawGraph(X, Y, graphHandle, Libs.DX.TRUE);
        }
    }
}
