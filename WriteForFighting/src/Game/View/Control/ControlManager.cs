/*
 * Holds controls in a fixed-size array and updates or draws them in slot order, skipping empty
 * slots.
 */
namespace WriteForFighting.Game.View.Control
{
    internal class ControlManager
    {

        private ControlBase[] controls;

        private int usedArrayHeader;

        public ControlManager(int maxHoldableControl)
        {
            controls = new ControlBase[maxHoldableControl];
        }

        public void UpdateControls()
        {
            for (int i = 0; i < controls.Length; i++)
            {
                if (controls[i] != null)
                {
                    controls[i].Update();
                }
            }
        }

        public void DrawControls()
        {
            for (int i = 0; i < controls.Length; i++)
            {
                if (controls[i] != null)
                {
                    controls[i].Draw();
                }
            }
        }

        /// <summary>
        /// The search starts one slot past the last slot filled. If it reaches the end, it wraps
        /// once to the start. A new manager therefore fills slot 1 first, and slot 0 is only
        /// reached after a wrap. If both passes find no free slot, the control is not stored.
        /// </summary>
        public void AddControl(ControlBase control)
        {
            for (int l = 0; l < 2; l++)
            {
                for (int i = usedArrayHeader + 1; i < controls.Length; i++)
                {
                    if (controls[i] == null)
                    {
                        controls[i] = control;
                        usedArrayHeader = i;
                        return;
                    }
                }
                usedArrayHeader = -1;
            }
        }

    }
}
