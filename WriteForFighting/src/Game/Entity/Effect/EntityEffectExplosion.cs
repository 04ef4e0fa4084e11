/*
 * Plays a one-shot explosion animation at a fixed point: the large kind when a craft dies, the
 * small kind when a bullet hits. The constructor picks the frame array, and OnDraw steps through
 * its frames until the effect dies.
 */
using WriteForFighting.Game.Asset;

namespace WriteForFighting.Game.Entity.Effect
{
    /// <summary>
    /// 爆発エフェクトを扱う <see cref="EntityBase"/> のクラスです。
    /// </summary>
    internal class EntityEffectExplosion : EntityEffectBase
    {
        /// <summary>
        /// <see cref="EntityEffectExplosion"/> クラスのコンストラクタです。
        /// </summary>
        /// <param name="par1X">実体の座標のx成分を指定します。</param>
        /// <param name="par2Y">実体の座標のy成分を指定します。</param>
        public EntityEffectExplosion(double par1X, double par2Y, bool par3IsSmall) : base(par1X, par2Y)
        {
            isSmall = par3IsSmall;
            if (isSmall)
            {
                graphHandles = Drawable.EffectSmallExplosion;
            }
            else
            {
                graphHandles = Drawable.EffectExplosion;
            }
        }

        /// <summary>
        /// <see cref="EntityEffectExplosion"/> クラスは、独自の処理として爆発音を再生します。
        /// </summary>
        protected override void OnUpdate(int par1GameTickCount, EntityManager par2PlayersManager,
            EntityManager par3BulletsManager, EntityManager par4EffectsManager)
        {
            // Age is 0 only during the first update because it is incremented after OnUpdate, so
            // the sound plays once.
            if (Age == 0 && !isSmall)
            {
                Libs.DX.PlaySoundMem(Sound.Explosion, Libs.DX.DX_PLAYTYPE_BACK);
            }
        }

        protected override void OnDraw(int par1GameTickCount)
        {
            // The frame advances during drawing, on draws where Age is a multiple of 5. With one
            // draw per update, each cell stays for about 5 ticks. Once the index passes 6, the
            // last of seven cells, the effect flags itself dead instead of reading past the array.
            if (Age % 5 == 0)
            {
                animeFrame++;
            }
            if (6 < animeFrame)
            {
                IsDeath = true;
                return;
            }
            Libs.DX.DrawGraph((int)X - 30, (int)Y - 30, graphHandles[animeFrame], Libs.DX.TRUE);
        }

        private int[] graphHandles;
        private int animeFrame;
        private bool isSmall;
    }
}
