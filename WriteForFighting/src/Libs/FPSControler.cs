namespace Libs
{
    /// <summary>
    /// Keeps the main loop at a fixed frame rate with the DX Library's timer, and measures the rate
    /// that the drawn frames reach.
    /// </summary>
    internal class FPSControler
    {
        private const int FpsMeasureFrames = 60;

        private double frameTime;

        private double nextFrameTime;

        private bool isLate;

        private bool isSkipped;

        private int drawnFrames;

        private int measureStartTime;

        private double fpsReal;

        public FPSControler(int fps)
        {
            frameTime = 1000.0 / fps;
            measureStartTime = DX.GetNowCount();
            nextFrameTime = measureStartTime;
        }

        /// <summary>
        /// Waits until the next frame's time; false when the wait fails, as it does once the window
        /// is closed.
        /// </summary>
        public bool WaitNextFrame()
        {
            nextFrameTime += frameTime;
            int now = DX.GetNowCount();
            isLate = nextFrameTime < now;
            if (isLate)
            {
                // A loop more than a frame behind gives up the time it lost instead of racing to
                // make it up.
                if (nextFrameTime + frameTime < now)
                {
                    nextFrameTime = now;
                }
                return true;
            }
            return DX.WaitTimer((int)(nextFrameTime - now)) != -1;
        }

        /// <summary>
        /// False for a late frame, so that its drawing is skipped to catch up; never for two frames
        /// in a row, so that a slow machine still draws every other frame.
        /// </summary>
        public bool IsDraw()
        {
            isSkipped = isLate && !isSkipped;
            return !isSkipped;
        }

        /// <summary>
        /// Counts a drawn frame; the rate is measured anew every 60 drawn frames.
        /// </summary>
        public void CalcFps()
        {
            drawnFrames++;
            if (drawnFrames == FpsMeasureFrames)
            {
                int now = DX.GetNowCount();
                fpsReal = FpsMeasureFrames * 1000.0 / (now - measureStartTime);
                drawnFrames = 0;
                measureStartTime = now;
            }
        }

        /// <summary>
        /// The drawn frames per second, to one decimal place, as last measured.
        /// </summary>
        public double GetFpsReal()
        {
            return System.Math.Round(fpsReal, 1);
        }
    }
}
