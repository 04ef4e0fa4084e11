/*
 * Loads the two sound effects into DX Library sound handles held in static properties. Init must
 * run before a craft fires or a large explosion starts, since both play these handles. It throws
 * FileLoadException at the first file whose load returns -1.
 */
namespace WriteForFighting.Game.Asset
{
    /// <summary>
    /// 音データを保持するクラスです。
    /// </summary>
    static class Sound
    {
        private const string LoadWrongMessage = "ファイルの読み込みに失敗しました。";
        private const string SoundExtension = ".ogg";

        /// <summary>
        /// 弾丸発射音のサウンドハンドルです。
        /// </summary>
        public static int Shoot { get; private set; }

        /// <summary>
        /// 機体が破壊された時に再生される爆発音のサウンドハンドルです。
        /// </summary>
        public static int Explosion { get; private set; }

        /// <summary>
        /// 音データを初期化します。
        /// </summary>
        /// <exception cref="System.IO.FileLoadException"/>
        public static void Init()
        {
            //弾丸発射音 読み込み
            Shoot = Libs.DX.LoadSoundMem(@"asset\sound\shoot" + SoundExtension);
            if (Shoot == -1)
            {
                throw new System.IO.FileLoadException(LoadWrongMessage, @"asset\sound\shoot" + SoundExtension);
            }

            //機体破壊音 読み込み
            Explosion = Libs.DX.LoadSoundMem(@"asset\sound\explosion" + SoundExtension);
            if (Explosion == -1)
            {
                throw new System.IO.FileLoadException(LoadWrongMessage, @"asset\sound\explosion" + SoundExtension);
            }
            // The volume is set once on the handle rather than at each play, so every later
            // explosion plays at 180 on DX Library's 0 to 255 scale.
            Libs.DX.ChangeVolumeSoundMem(180, Explosion);
        }
    }
}
