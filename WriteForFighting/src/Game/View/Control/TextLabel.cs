/*
 * Draws multi-line text using a font handle. The text is stored as lines split at '\n', and each
 * line is drawn one font height plus one pixel below the previous.
 */
namespace WriteForFighting.Game.View.Control
{
    internal class TextLabel : ControlBase
    {

        private string[] texts = new string[1];

        public string Text
        {
            get
            {
                // The getter adds '\n' after every line, so setting "a\nb" and reading it back
                // gives "a\nb\n".
                string text = "";
                foreach (string t in texts)
                {
                    text += t + "\n";
                }
                return text;
            }
            set { texts = value.Split('\n'); }
        }

        public int Color { get; set; }

        public int FontHandle { get; set; }

        public int EdgeColor { get; set; }

        public TextLabel(int par1X, int par2Y, string par3Text, int par4Color, int par5FontHandle, int par6EdgeColor = 0) : base(par1X, par2Y)
        {
            Text = par3Text;
            Color = par4Color;
            FontHandle = par5FontHandle;
            EdgeColor = par6EdgeColor;
        }

        public override void Update()
        {
        }

        public override void Draw()
        {
            int fontSize = Libs.DX.GetFontSizeToHandle(FontHandle);
            for (int i = 0; i < texts.Length; i++)
            {
                // With a font size of 16, lines land at Y, Y+17 and Y+34.
                Libs.DX.DrawStringToHandle(X, Y + fontSize * i + i, texts[i], Color, FontHandle, EdgeColor);
            }

        }

    }
}
