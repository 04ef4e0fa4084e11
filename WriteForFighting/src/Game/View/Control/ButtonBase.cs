/*
 * Base for clickable controls. Each Update reads the mouse and tests it against a rectangle at
 * X,Y. OnButtonClicked is raised when the left button goes down over the control and comes up
 * while the cursor is still over it. Draw sets brightness or blending for the press, hover and
 * disabled states around the subclass's OnDraw, then resets both.
 */
using Libs.Branonor;

namespace WriteForFighting.Game.View.Control
{
    internal delegate void ButtonEventHandler();

    internal abstract class ButtonBase : ControlBase
    {

        public event ButtonEventHandler OnButtonClicked;

        public int CollisionBoxWidth { get; protected set; }

        public int CollisionBoxHeight { get; protected set; }

        public bool Enabled { get; set; }

        protected bool IsMouseOver { get; private set; }

        /// <summary>
        /// This counts consecutive hovered ticks and drives the fade in Draw.
        /// </summary>
        protected int MouseOverTickCount { get; private set; }

        /// <summary>
        /// This counts consecutive ticks with the left button held, wherever the press began.
        /// </summary>
        protected int MouseDownTickCount { get; private set; }

        protected bool IsMouseDownedOnThis { get; private set; }

        public ButtonBase(int par1X, int par2Y, int par3CollisionBoxWidth, int par4CollisionBoxHeigh) : base(par1X, par2Y)
        {
            CollisionBoxWidth = par3CollisionBoxWidth;
            CollisionBoxHeight = par4CollisionBoxHeigh;
            Enabled = true;
        }

        public override void Update()
        {
            // A disabled button skips all input, so its hover and press values stay as they were
            // when it was disabled.
            if (!Enabled)
            {
                return;
            }

            int mouseX;
            int mouseY;
            Libs.DX.GetMousePoint(out mouseX, out mouseY);

            IsMouseOver = Collision.GetIsHitRectAndPoint(new Rect(new PointD(X, Y), CollisionBoxWidth, CollisionBoxHeight), new PointD(mouseX, mouseY));

            if (IsMouseOver)
            {
                MouseOverTickCount++;
            }
            else
            {
                MouseOverTickCount = 0;
            }

            if ((Libs.DX.GetMouseInput() & Libs.DX.MOUSE_INPUT_LEFT) != 0)
            {
                // A press belongs to this button only if, on the first held tick, the cursor is
                // inside the box.
                if (MouseDownTickCount == 0 && IsMouseOver)
                {
                    IsMouseDownedOnThis = true;
                }
                else if (!IsMouseDownedOnThis)
                {
                    // A drag that began elsewhere clears the hover flag, so the button is not
                    // highlighted while it is dragged across.
                    IsMouseOver = false;
                }
                MouseDownTickCount++;
            }
            else
            {
                // A click needs three things together: a press held for at least one tick, that
                // press having started here, and the release happening over the box.
                if (0 < MouseDownTickCount && IsMouseDownedOnThis && IsMouseOver)
                {
                    MouseDownTickCount = 0;
                    IsMouseDownedOnThis = false;
                    OnButtonClicked();
                    return;
                }
                MouseDownTickCount = 0;
                IsMouseDownedOnThis = false;
            }
        }

        public override void Draw()
        {
            // The pressed look takes priority over the hover fade.
            if (0 < MouseDownTickCount && IsMouseDownedOnThis)
            {
                Libs.DX.SetDrawBright(220, 220, 220);
            }
            else if (IsMouseOver)
            {
                const int highestBrightSpeed = 3;
                const int highestBrightGreater = 180;
                int highRate = highestBrightGreater;
                // Alpha starts at 255 and drops by 3 each hovered tick. For example, it is 225 at
                // 10 ticks and 183 at 24 ticks. From 25 ticks on (25 × 3 = 75, which is not below
                // 75) it stays at 180.
                if (MouseOverTickCount * highestBrightSpeed < 255 - highestBrightGreater)
                {
                    highRate = 255 - MouseOverTickCount * highestBrightSpeed;
                }
                Libs.DX.SetDrawBlendMode(Libs.DX.DX_BLENDMODE_ALPHA, highRate);
            }

            // The disabled dimming is set after the press brightness, so it wins over the press
            // brightness.
            if (!Enabled)
            {
                Libs.DX.SetDrawBright(120, 120, 120);
            }

            OnDraw();

            // Resetting here keeps this button's tint and alpha from leaking into later drawing.
            Libs.DX.SetDrawBlendMode(Libs.DX.DX_BLENDMODE_NOBLEND, 0);
            Libs.DX.SetDrawBright(255, 255, 255);
        }

        protected virtual void OnDraw()
        {
        }
    }
}
