/*
 * Creates the DX Library font handles used for on-screen text and keeps them in static properties.
 * Init must run before anything draws text with them. It stops at the first handle that comes back
 * as -1 and throws an IOException naming only the font family, so the message does not tell the
 * seven Meiryo handles apart.
 */
namespace WriteForFighting.Game.Asset
{
    /// <summary>
    /// フォントデータを保持するクラスです。
    /// </summary>
    static class Font
    {
        private const string CreateWrongMessage = "フォントの読み込み・初期化に失敗しました:";

        /// <summary>
        /// 「メイリオ」フォントであをレンダリングしたものです。
        /// </summary>
        public static int NormalInfoAA { get; private set; }
        /// <summary>
        /// Header1AA to Header6AA share one family at descending sizes of 36, 30, 24, 18, 14 and
        /// 12, passed as the second argument of each call.
        /// </summary>
        public static int Header1AA { get; private set; }
        public static int Header2AA { get; private set; }
        public static int Header3AA { get; private set; }
        public static int Header4AA { get; private set; }
        public static int Header5AA { get; private set; }
        public static int Header6AA { get; private set; }

        /// <summary>
        /// EntityPlayer draws craft names with this handle and sizes the name backdrop at six
        /// pixels per Shift_JIS byte. A different size here would no longer match that computed
        /// width.
        /// </summary>
        public static int GothicNormalAA { get; private set; }
        /// <summary>
        /// フォントデータを初期化します。
        /// </summary>
        /// <exception cref="System.IO.IOException"/>
        public static void Init()
        {
            //メイリオ 読み込み
            NormalInfoAA = Libs.DX.CreateFontToHandle("メイリオ", 12, 1, 2, 0, 1);
            if (NormalInfoAA == -1)
            {
                throw new System.IO.IOException(CreateWrongMessage + @"メイリオ");
            }
            Header1AA = Libs.DX.CreateFontToHandle("メイリオ", 36, -1, 3, 0, 1);
            if (Header1AA == -1)
            {
                throw new System.IO.IOException(CreateWrongMessage + @"メイリオ");
            }
            Header2AA = Libs.DX.CreateFontToHandle("メイリオ", 30, -1, 3, 0, 1);
            if (Header2AA == -1)
            {
                throw new System.IO.IOException(CreateWrongMessage + @"メイリオ");
            }
            Header3AA = Libs.DX.CreateFontToHandle("メイリオ", 24, -1, 3, 0, 1);
            if (Header3AA == -1)
            {
                throw new System.IO.IOException(CreateWrongMessage + @"メイリオ");
            }
            Header4AA = Libs.DX.CreateFontToHandle("メイリオ", 18, -1, 3, 0, 1);
            if (Header4AA == -1)
            {
                throw new System.IO.IOException(CreateWrongMessage + @"メイリオ");
            }
            Header5AA = Libs.DX.CreateFontToHandle("メイリオ", 14, -1, 3, 0, 1);
            if (Header5AA == -1)
            {
                throw new System.IO.IOException(CreateWrongMessage + @"メイリオ");
            }
            Header6AA = Libs.DX.CreateFontToHandle("メイリオ", 12, -1, 3, 0, 1);
            if (Header6AA == -1)
            {
                throw new System.IO.IOException(CreateWrongMessage + @"メイリオ");
            }

            GothicNormalAA = Libs.DX.CreateFontToHandle("MSゴシック", 12, 2, 2, 0, 1);
            if (GothicNormalAA == -1)
            {
                throw new System.IO.IOException(CreateWrongMessage + @"MSゴシック");
            }
        }
    }
}
