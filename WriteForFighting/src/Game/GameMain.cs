/*
 * Runs the game loop: Init calls the Init of Drawable, Font and Sound, and Start drives the one
 * view built in the constructor. Every tick the view is updated, but it is drawn, flipped and
 * counted for frame rate only on ticks the FPS controller allows.
 */
using WriteForFighting.Game.Asset;
using WriteForFighting.Game.View;

namespace WriteForFighting.Game
{
    internal sealed class GameMain
    {

        Libs.FPSControler fpsControler = new Libs.FPSControler(60);

        private static int gameTickCount;

        private ViewBase activeView;

        public GameMain()
        {
            activeView = new ViewGameMain();
        }

        public static void Init()
        {
            Drawable.Init();
            Font.Init();
            Sound.Init();
        }

        public void Start()
        {
            // Drawing goes to the back buffer, so a frame only becomes visible when ScreenFlip
            // swaps it in.
            Libs.DX.SetDrawScreen(Libs.DX.DX_SCREEN_BACK);
            // The loop ends when ProcessMessage returns -1 or WaitNextFrame returns false.
            while (Libs.DX.ProcessMessage() != -1 && fpsControler.WaitNextFrame())
            {
                gameTickCount++;
                activeView.Update(gameTickCount);
                if (fpsControler.IsDraw())
                {
                    Libs.DX.ClearDrawScreen();
                    activeView.Draw(gameTickCount);
                    Libs.DX.ScreenFlip();
                    fpsControler.CalcFps();

                    // The title is refreshed only on drawn ticks that are a multiple of 60, such
                    // as tick 60 or tick 120; a skipped draw on such a tick skips that refresh.
                    if (gameTickCount % 60 == 0)
                    {
                        Libs.DX.SetWindowText("Write For Fighting : 1.0.0   fps : " + fpsControler.GetFpsReal());
                    }
                }
            }
        }
    }
}
