using System;
using WriteForFighting.Game;

namespace WriteForFighting
{
    internal static class Program
    {
        /// <summary>
        /// Opens an 800x600 window: the 600x600 field and the panel on its right.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Libs.DX.ChangeWindowMode(Libs.DX.TRUE);
            Libs.DX.SetGraphMode(800, 600, 32);
            if (Libs.DX.DxLib_Init() == -1)
            {
                return;
            }
            GameMain.Init();
            new GameMain().Start();
            Libs.DX.DxLib_End();
        }
    }
}
