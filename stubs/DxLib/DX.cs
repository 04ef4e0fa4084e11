// Stand-in for the DX Library's .NET wrapper, whose native Windows DLL can't be had here: only the
// members the game calls, handing the work on to Windows Forms and System.Drawing. Sound plays
// nothing, as there is no sound device.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Libs
{
    public static class DX
    {
        public const int TRUE = 1;
        public const int FALSE = 0;
        public const int DX_SCREEN_BACK = -2;
        public const int DX_PLAYTYPE_BACK = 1;
        public const int DX_DRAWMODE_NEAREST = 0;
        public const int DX_DRAWMODE_BILINEAR = 1;
        public const int DX_BLENDMODE_NOBLEND = 0;
        public const int DX_BLENDMODE_ALPHA = 1;
        public const int MOUSE_INPUT_LEFT = 1;

        private static readonly List<Bitmap> graphs = new List<Bitmap>();
        private static readonly List<System.Drawing.Font> fonts = new List<System.Drawing.Font>();
        private static int soundCount;
        private static Size screenSize;
        private static Form window;
        private static Bitmap screen;
        private static Graphics screenGraphics;
        private static Point mousePoint;

        public static int ChangeWindowMode(int flag)
        {
            return 0;
        }

        public static int SetGraphMode(int width, int height, int colorBitDepth)
        {
            screenSize = new Size(width, height);
            return 0;
        }

        /// <summary>
        /// Opens the window; -1 when it can't be opened, as where there is no display.
        /// </summary>
        public static int DxLib_Init()
        {
            try
            {
                window = new Form { ClientSize = screenSize, FormBorderStyle = FormBorderStyle.FixedSingle, MaximizeBox = false };
            }
            catch (TypeInitializationException)
            {
                return -1;
            }
            screen = new Bitmap(screenSize.Width, screenSize.Height);
            screenGraphics = Graphics.FromImage(screen);
            window.Paint += (sender, e) => e.Graphics.DrawImageUnscaled(screen, 0, 0);
            window.MouseMove += (sender, e) => mousePoint = e.Location;
            window.Show();
            return 0;
        }

        public static int DxLib_End()
        {
            window.Dispose();
            return 0;
        }

        public static int SetWindowText(string text)
        {
            window.Text = text;
            return 0;
        }

        /// <summary>
        /// Handles the window's waiting events; -1 once it is closed.
        /// </summary>
        public static int ProcessMessage()
        {
            Application.DoEvents();
            return window.IsDisposed ? -1 : 0;
        }

        public static int GetNowCount()
        {
            return Environment.TickCount;
        }

        public static int WaitTimer(int waitTime)
        {
            int end = Environment.TickCount + waitTime;
            while (Environment.TickCount - end < 0)
            {
                if (ProcessMessage() == -1)
                {
                    return -1;
                }
                Thread.Sleep(1);
            }
            return 0;
        }

        public static int GetColor(int red, int green, int blue)
        {
            return Color.FromArgb(red, green, blue).ToArgb();
        }

        public static int SetDrawScreen(int drawScreen)
        {
            return 0;
        }

        public static int ClearDrawScreen()
        {
            screenGraphics.Clear(Color.Black);
            return 0;
        }

        public static int ScreenFlip()
        {
            window.Refresh();
            return 0;
        }

        public static int SetDrawMode(int drawMode)
        {
            return 0;
        }

        public static int SetDrawBlendMode(int blendMode, int blendParam)
        {
            return 0;
        }

        public static int SetDrawBright(int red, int green, int blue)
        {
            return 0;
        }

        /// <summary>
        /// Loads a PNG as a graphic; -1 when it can't be loaded.
        /// </summary>
        public static int LoadGraph(string fileName)
        {
            Bitmap bitmap = LoadBitmap(fileName);
            if (bitmap == null)
            {
                return -1;
            }
            graphs.Add(bitmap);
            return graphs.Count - 1;
        }

        /// <summary>
        /// Cuts allNum cells of xSize by ySize, xNum to a row, and writes their handles into
        /// consecutive ints from handleBuf on, as the native DLL does with the array element passed.
        /// </summary>
        public static unsafe int LoadDivGraph(string fileName, int allNum, int xNum, int yNum, int xSize, int ySize,
            out int handleBuf)
        {
            handleBuf = -1;
            Bitmap bitmap = LoadBitmap(fileName);
            if (bitmap == null)
            {
                return -1;
            }
            fixed (int* handles = &handleBuf)
            {
                for (int i = 0; i < allNum; i++)
                {
                    var cell = new Rectangle(i % xNum * xSize, i / xNum * ySize, xSize, ySize);
                    graphs.Add(bitmap.Clone(cell, System.Drawing.Imaging.PixelFormat.Format32bppArgb));
                    handles[i] = graphs.Count - 1;
                }
            }
            return 0;
        }

        public static int GetGraphSize(int grHandle, out int sizeX, out int sizeY)
        {
            sizeX = graphs[grHandle].Width;
            sizeY = graphs[grHandle].Height;
            return 0;
        }

        public static int DrawGraph(int x, int y, int grHandle, int transFlag)
        {
            Bitmap graph = graphs[grHandle];
            screenGraphics.DrawImage(graph, x, y, graph.Width, graph.Height);
            return 0;
        }

        /// <summary>
        /// Draws the graphic scaled by extRate and turned by angle radians about its point
        /// (cx, cy), which lands on (x, y).
        /// </summary>
        public static int DrawRotaGraph2F(float x, float y, float cx, float cy, double extRate, double angle,
            int grHandle, int transFlag)
        {
            Bitmap graph = graphs[grHandle];
            var state = screenGraphics.Save();
            screenGraphics.TranslateTransform(x, y);
            screenGraphics.RotateTransform((float)(angle * 180 / Math.PI));
            screenGraphics.ScaleTransform((float)extRate, (float)extRate);
            screenGraphics.DrawImage(graph, -cx, -cy, graph.Width, graph.Height);
            screenGraphics.Restore(state);
            return 0;
        }

        /// <summary>
        /// Draws the box from (x1, y1) to (x2, y2), the right and bottom edges left out.
        /// </summary>
        public static int DrawBox(int x1, int y1, int x2, int y2, int color, int fillFlag)
        {
            if (fillFlag == TRUE)
            {
                using (var brush = new SolidBrush(Color.FromArgb(color)))
                {
                    screenGraphics.FillRectangle(brush, x1, y1, x2 - x1, y2 - y1);
                }
            }
            else
            {
                using (var pen = new Pen(Color.FromArgb(color)))
                {
                    screenGraphics.DrawRectangle(pen, x1, y1, x2 - x1 - 1, y2 - y1 - 1);
                }
            }
            return 0;
        }

        /// <summary>
        /// Makes a font of that name and pixel size; a font the system lacks falls back to its
        /// default one.
        /// </summary>
        public static int CreateFontToHandle(string fontName, int size, int thick, int fontType, int charSet,
            int edgeSize)
        {
            fonts.Add(new System.Drawing.Font(fontName, size, GraphicsUnit.Pixel));
            return fonts.Count - 1;
        }

        public static int GetFontSizeToHandle(int fontHandle)
        {
            return (int)fonts[fontHandle].Size;
        }

        public static int DrawStringToHandle(int x, int y, string text, int color, int fontHandle, int edgeColor)
        {
            return DrawStringFToHandle(x, y, text, color, fontHandle);
        }

        public static int DrawStringFToHandle(float x, float y, string text, int color, int fontHandle)
        {
            using (var brush = new SolidBrush(Color.FromArgb(color)))
            {
                screenGraphics.DrawString(text, fonts[fontHandle], brush, x, y);
            }
            return 0;
        }

        /// <summary>
        /// Gives a handle for a sound file that is there, else -1.
        /// </summary>
        public static int LoadSoundMem(string fileName)
        {
            if (!File.Exists(ToSystemPath(fileName)))
            {
                return -1;
            }
            return soundCount++;
        }

        public static int PlaySoundMem(int soundHandle, int playType)
        {
            return 0;
        }

        public static int ChangeVolumeSoundMem(int volume, int soundHandle)
        {
            return 0;
        }

        /// <summary>
        /// The cursor in the window's client coordinates, where it last moved over the window.
        /// </summary>
        public static int GetMousePoint(out int x, out int y)
        {
            x = mousePoint.X;
            y = mousePoint.Y;
            return 0;
        }

        public static int GetMouseInput()
        {
            return (Control.MouseButtons & MouseButtons.Left) != 0 ? MOUSE_INPUT_LEFT : 0;
        }

        private static string ToSystemPath(string fileName)
        {
            return fileName.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static Bitmap LoadBitmap(string fileName)
        {
            try
            {
                return new Bitmap(ToSystemPath(fileName));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
