/*
 * Holds the state and per-tick stepping shared by every game object: position, a wrapped facing
 * angle, a velocity vector, a collision circle and health. Update either runs the death path, or
 * calls the subclass's OnUpdate and then moves the object by vector. Unless IsOverableField is
 * set, the move keeps the collision circle inside the 600 by 600 field. Update then caches the
 * circle's centre and counts Age. Draw only forwards to OnDraw. GetIsHitEntity compares the cached
 * centres, so a hit test sees each object where its last Update left it.
 */
using Libs.Branonor;
using WriteForFighting.FightingAPI;

namespace WriteForFighting.Game.Entity
{
    /// <summary>
    /// ゲーム内に存在する実体のオブジェクトを扱うクラスです。
    /// </summary>
    internal abstract class EntityBase
    {
        /// <summary>
        /// <see cref="MaxHealth"/> と <see cref="Health"/> に代入することができる定数です。
        /// <see cref="Health"/> の値がこれと等しい場合、実体は滅びません。
        /// </summary>
        public const int InfinityHealth = int.MinValue;

        /// <summary>
        /// Cache of the collision centre, rewritten at the end of every non-death Update. Values
        /// set through the public setters last only until then.
        /// </summary>
        private double _collisionCircleX;
        private double _collisionCircleY;

        private double angle;

        /// <summary>
        /// Runs inside Update before the movement step, so a velocity set here moves the entity in
        /// the same tick.
        /// </summary>
        protected abstract void OnUpdate(int par1GameTickCount, EntityManager par2PlayersManager,
            EntityManager par3BulletsManager, EntityManager par4EffectsManager);

        protected abstract void OnDraw(int par1GameTickCount);

        /// <summary>
        /// 実体の座標のx成分を取得、設定します。
        /// </summary>
        /// <remarks>
        /// 例外は発生しません。
        /// </remarks>
        public double X { get; set; }

        /// <summary>
        /// 実体の座標のy成分を取得、設定します。
        /// </summary>
        /// <remarks>
        /// 例外は発生しません。
        /// </remarks>
        public double Y { get; set; }

        /// <summary>
        /// 実体の、当たり判定円の中心の座標のx成分を取得します。
        /// </summary>
        public double CollisionCircleX
        {
            get { return _collisionCircleX; }
            set { _collisionCircleX = value; }
        }

        /// <summary>
        /// 実体の、当たり判定円の中心の座標のy成分を取得します。
        /// </summary>
        public double CollisionCircleY
        {
            get { return _collisionCircleY; }
            set { _collisionCircleY = value; }
        }

        /// <summary>
        /// 実体の「当たり判定」の半径を取得、設定します。
        /// </summary>
        /// <remarks>
        /// 当たり判定の位置は、<see cref="X"/>、<see cref="Y"/> そして <see cref="Angle"/> に依存します。
        /// 当たり判定の位置を取得するには、実体を継承するクラスでこの値を使いオーバーライドしてください。
        /// </remarks>
        public double CollisionCircleRadius { get; set; }

        /// <summary>
        /// 実体の、0をx軸とした場合の角度を表すラジアンを取得、設定します。
        /// </summary>
        /// <remarks>
        /// 0から2πであるような補正がされます。
        /// </remarks>
        public double Angle
        {
            get { return angle; }
            set
            {
                // Wraps the angle into 0 to 2π inclusive. For -π/2 the remainder is -π/2, giving
                // 3π/2; for 5π the remainder π is kept. Exactly -2π gives 2π, and 2π itself is
                // stored as given.
                if (value < 0.0)
                {
                    angle = 2 * System.Math.PI + value % (2 * System.Math.PI);
                }
                else if (2 * System.Math.PI < value)
                {
                    angle = value % (2 * System.Math.PI);
                }
                else
                {
                    angle = value;
                }
            }
        }

        /// <summary>
        /// 実体の最大の「体力」を取得、設定します。
        /// </summary>
        public int MaxHealth { get; set; }

        /// <summary>
        /// 実体の「体力」を取得、設定します。
        /// </summary>
        public int Health { get; set; }

        /// <summary>
        /// 実体が滅んだフラグを取得、設定します。
        /// </summary>
        /// <remarks>
        /// true: 実体は滅します。
        /// false: 実体は滅びていません。
        /// </remarks>
        public bool IsDeath { get; set; }

        /// <summary>
        /// 実体が戦場から出ていくことを可能にするフラグを取得、設定します。
        /// </summary>
        /// <remarks>
        /// true: 実体は戦場の外へ出ることができます。
        /// false: 実体が戦場から出ようとした際に範囲がはみ出さないよう位置が補正されます。
        /// </remarks>
        public bool IsOverableField { get; set; }

        /// <summary>
        /// 実体の中心と当たり判定の中心の相対的な位置の、x成分を取得、設定します。
        /// </summary>
        protected double CollisionBoxRelativeX { get; set; }

        /// <summary>
        /// 実体の中心と当たり判定の中心の相対的な位置の、y成分を取得、設定します。
        /// </summary>
        protected double CollisionBoxRelativeY { get; set; }

        /// <summary>
        /// Velocity per update, added to the position by Update. Players rebuild it each tick and
        /// bullets receive it once when fired.
        /// </summary>
        public Vector vector = new Vector();

        /// <summary>
        /// 実体が更新された回数を取得します。
        /// </summary>
        protected int Age { get; private set; }

        /// <summary>
        /// <see cref="EntityBase"/> クラスのコンストラクタです。
        /// </summary>
        /// <param name="par1X">実体の座標のx成分を指定します。</param>
        /// <param name="par2Y">実体の座標のy成分を指定します。</param>
        /// <param name="par3Angle">実体の、0をx軸とした場合の角度を表すラジアンを指定します。</param>
        public EntityBase(double par1X, double par2Y, double par3Angle)
        {
            X = par1X;
            Y = par2Y;
            Angle = par3Angle;
            // Entities start immortal. Only subclasses that assign a finite health can die through
            // the health check in Update.
            MaxHealth = InfinityHealth;
            Health = InfinityHealth;
        }

        /// <summary>
        /// 当該実体が次のゲームフレームで取るであろう状態のシミュレーションを行います。このシミュレーションは一度に行われるものです。
        /// </summary>
        /// <remarks>
        /// シミュレーションにより、実体の座標などを左右する情報が更新されます。
        /// なお、当該コードは <see cref="OnUpdate(int, EntityManager, EntityManager, EntityManager)"/> の呼後に実行されるため、
        /// 追加で更新したい場合は <see cref="OnUpdate(int, EntityManager, EntityManager, EntityManager)"/> 内に記述してください。
        /// </remarks>
        /// <param name="par1GameTickCount">ゲームフレームのカウンタの値を指定します。.</param>
        /// <param name="par2PlayersManager">プレイヤーを保持しているマネージャのインスタンスを指定します。</param>
        /// <param name="par3BulletsManager">弾丸を保持しているマネージャのインスタンスを指定します。</param>
        /// <param name="par4EffectsManager">エフェクトを保持しているマネージャのインスタンスを指定します。</param>
        public void Update(int par1GameTickCount, EntityManager par2PlayersManager, EntityManager par3BulletsManager,
            EntityManager par4EffectsManager)
        {
            // The InfinityHealth test comes first because int.MinValue is also at most 0 and would
            // otherwise mark immortal entities dead. On death, OnDeath runs before the flag is
            // set, and this tick gets no OnUpdate, movement or Age step. EntityManager skips dead
            // entities afterwards, so OnDeath fires once.
            if (Health != InfinityHealth && Health <= 0)
            {
                OnDeath(par1GameTickCount, par2PlayersManager, par3BulletsManager, par4EffectsManager);
                IsDeath = true;
            }
            else
            {
                OnUpdate(par1GameTickCount, par2PlayersManager, par3BulletsManager, par4EffectsManager);
                if (IsOverableField)
                {
                    X += vector.x;
                    Y += vector.y;
                }
                else
                {
                    // Predicts where the collision centre lands after this tick's move, so the
                    // border test uses the circle rather than X and Y.
                    double tempCollisionCircleX;
                    double tempCollisionCircleY;
                    GetCollisionCirclePos(out tempCollisionCircleX, out tempCollisionCircleY);
                    tempCollisionCircleX += vector.x;
                    tempCollisionCircleY += vector.y;
                    // If the circle would cross the left edge, it is set flush against x = 0
                    // instead of moving. The centre becomes the radius, and X backs off by the
                    // rotated offset: a player at Angle 0 with radius 12 and offset (0, 5) gets X
                    // = 12. The velocity is kept, so a craft pushing into the wall is clamped
                    // again on every tick.
                    if (tempCollisionCircleX - CollisionCircleRadius < 0.0)
                    {
                        var vec = new Vector(CollisionBoxRelativeX, CollisionBoxRelativeY);
                        vec.RotateVector(Angle);
                        X = CollisionCircleRadius - vec.x;
                    }
                    else if (600 < tempCollisionCircleX + CollisionCircleRadius)
                    {
                        var vec = new Vector(CollisionBoxRelativeX, CollisionBoxRelativeY);
                        vec.RotateVector(Angle);
                        // Right edge: the circle's far side sits at x = 600, so the same player
                        // gets X = 600 - 12 = 588.
                        X = 600 - CollisionCircleRadius - vec.x;
                    }
                    else
                    {
                        X += vector.x;
                    }


                    // The vertical axis is handled independently of the horizontal one, so an
                    // object in a corner is held on both axes in the same tick.
                    if (tempCollisionCircleY - CollisionCircleRadius < 0.0)
                    {
                        var vec = new Vector(CollisionBoxRelativeX, CollisionBoxRelativeY);
                        vec.RotateVector(Angle);
                        // Top edge: at Angle 0 the offset's y of 5 is unchanged, so Y = 12 - 5 = 7
                        // and the circle centre sits at 12.
                        Y = CollisionCircleRadius - vec.y;
                    }
                    else if (600 < tempCollisionCircleY + CollisionCircleRadius)
                    {
                        var vec = new Vector(CollisionBoxRelativeX, CollisionBoxRelativeY);
                        vec.RotateVector(Angle);
                        Y = 600 - CollisionCircleRadius - vec.y;
                    }
                    else
                    {
                        Y += vector.y;
                    }
                }
                // Refreshes the cache from the final position, so hit tests later in this tick see
                // the moved circle. Objects updated earlier in the same pass compared against this
                // entity's previous position.
                GetCollisionCirclePos(out _collisionCircleX, out _collisionCircleY);
                // Counts only completed non-death updates, so OnUpdate sees 0 on its first call.
                // Subclasses time animation frames, shots and sounds from this value.
                Age++;
            }
        }

        /// <summary>
        /// 当該実体が次のゲームフレームで行うであろう描画をさせます。
        /// </summary>
        /// <param name="par1GameTickCount">ゲームフレームのカウンタの値を指定します。.</param>
        public void Draw(int par1GameTickCount)
        {
            // No death check happens here; EntityManager.DrawEntities is what skips dead entities.
            OnDraw(par1GameTickCount);
        }

        /// <summary>
        /// 当該実体の当たり判定と、指定した実体の当たり判定が接触しているかを調べます。
        /// </summary>
        /// <param name="par1Entity">当たり判定を調べる対象である実体を指定します。</param>
        /// <returns>
        /// true: 指定した実体の当たり判定と当たり判定が重なっています。
        /// false: 指定した実体の当たり判定と当たり判定が重なってはいません。
        /// </returns>
        public bool GetIsHitEntity(EntityBase par1Entity)
        {
            // Tests the circles at the collision centres of each entity's last Update; dead targets
            // never count as hits.
            return !par1Entity.IsDeath && Collision.GetIsHitCircleAndCircle(
                new Circle(new PointD(CollisionCircleX, CollisionCircleY), CollisionCircleRadius),
                new Circle(new PointD(par1Entity.CollisionCircleX, par1Entity.CollisionCircleY), par1Entity.CollisionCircleRadius));
        }

        /// <summary>
        /// 当該実体の「体力」が0以下になった際に呼び出されます。
        /// </summary>
        /// <remarks>
        /// <see cref="EntityBase"/> クラスは、独自のこの処理をオーバーライドしてください。
        /// </remarks>
        /// <param name="par1GameTickCount">ゲームフレームのカウンタの値を取得します。.</param>
        /// <param name="par2PlayersManager">プレイヤーを保持しているマネージャのインスタンスを指定します。</param>
        /// <param name="par3BulletsManager">弾丸を保持しているマネージャのインスタンスを指定します。</param>
        /// <param name="par4EffectsManager">エフェクトを保持しているマネージャのインスタンスを指定します。</param>
        protected virtual void OnDeath(int par1GameTickCount, EntityManager par2PlayersManager,
            EntityManager par3BulletsManager, EntityManager par4EffectsManager)
        {
        }

        /// <summary>
        /// 当該実体の当たり判定の中心座標を取得します。
        /// </summary>
        /// <param name="x">当たり判定の中心座標のx成分</param>
        /// <param name="y">当たり判定の中心座標のy成分</param>
        private void GetCollisionCirclePos(out double x, out double y)
        {
            // The offset is rotated by the entity's angle before it is added, so the circle turns
            // with the sprite. With a zero offset, as for bullets and effects, the centre is
            // simply X, Y.
            var vec = new Vector(CollisionBoxRelativeX, CollisionBoxRelativeY);
            vec.RotateVector(Angle);
            x = X + vec.x;
            y = Y + vec.y;
        }
    }
}
