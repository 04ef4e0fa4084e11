namespace WriteForFighting.Game.Entity
{
    /// <summary>
    /// <see cref="EntityBase"/> を管理するためのクラスです。
    /// </summary>
    internal sealed class EntityManager
    {
        //使用した残りのメンバの配列内位置を記憶しておく変数
        private int usedArrayHeader = 0;
        /// <summary>
        /// When false, dead entities stay in the array but are neither updated nor drawn, and
        /// SpawnEntity can still reuse their slots.
        /// </summary>
        private bool enableDeleteDeadEntity;

        /// <summary>
        /// <see cref="EntityManager"/> インスタンスが生成時に決めた保持できる総数の上限を取得します。
        /// </summary>
        public int MaxEntities
        {
            get { return Entities.Length; }
        }

        /// <summary>
        /// <see cref="EntityManager"/> が保持している <see cref="EntityBase"/> の配列を取得します。
        /// </summary>
        public EntityBase[] Entities { get; private set; }

        /// <summary>
        /// <see cref="EntityManager"/> クラスのコンストラクタです。
        /// </summary>
        /// <param name="par1MaxHoldableEntity">保持できる <see cref="EntityBase"/> の総数の上限を指定します。</param>
        /// <param name="par2EnableDeleteDeadEntity">滅んだEntityを自動的に削除するかどうか指定します。</param>
        public EntityManager(int par1MaxHoldableEntity, bool par2EnableDeleteDeadEntity)
        {
            Entities = new EntityBase[par1MaxHoldableEntity];
            enableDeleteDeadEntity = par2EnableDeleteDeadEntity;
        }

        /// <summary>
        /// <see cref="EntityManager"/> が保持しているすべての <see cref="EntityBase"/> に対し
        /// 介入 <see cref="EntityBase.Update(int, EntityManager, EntityManager, EntityManager)"/> を行います。
        /// </summary>
        /// <param name="par1GameTickCount">ゲームフレームのカウンタの値を指定します。</param>
        /// <param name="par2PlayersManager">プレイヤーを保持しているマネージャのインスタンスを指定します。</param>
        /// <param name="par3BulletsManager">弾丸を保持しているマネージャのインスタンスを指定します。</param>
        /// <param name="par4EffectsManager">エフェクトを保持しているマネージャのインスタンスを指定します。</param>
        public void UpdateEntities(int par1GameTickCount, EntityManager par2PlayersManager,
            EntityManager par3BulletsManager, EntityManager par4EffectsManager)
        {
            for (int i = 0; i < Entities.Length; i++)
            {
                if (Entities[i] != null)
                {
                    // Dead entities are cleared one frame after dying, so their last state can
                    // still be read for one frame.
                    if (enableDeleteDeadEntity && Entities[i].IsDeath)
                    {
                        Entities[i] = null;
                    }
                    else if (!Entities[i].IsDeath)
                    {
                        Entities[i].Update(par1GameTickCount, par2PlayersManager, par3BulletsManager, par4EffectsManager);
                    }
                }

            }
        }

        /// <summary>
        /// <see cref="EntityManager"/> が保持しているすべての <see cref="EntityBase"/> に <see cref="EntityBase.Draw"/> による描画をさせます。
        /// </summary>
        /// <param name="par1GameTickCount">ゲームフレームのカウンタの値を指定します。</param>
        public void DrawEntities(int par1GameTickCount)
        {
            foreach (var entity in Entities)
            {
                if (entity != null && !entity.IsDeath)
                {
                    entity.Draw(par1GameTickCount);
                }
            }
        }

        public void SpawnEntity(EntityBase entity)
        {
            //2回のループで、1回目を無ければ0から検査しなおし他ならば何もしない
            for (int i = 0; i < 2; i++)
            {
                // Starts just after the last slot filled. The first pass scans up to the end and
                // the second restarts at index 0 after the header is set to -1.
                for (int j = usedArrayHeader + 1; j < Entities.Length; j++)
                {
                    // A dead slot is overwritten as well as an empty one.
                    if (Entities[j] == null || Entities[j].IsDeath)
                    {
                        Entities[j] = entity;
                        usedArrayHeader = j;
                        return;
                    }
                }
                // If both passes find no slot, the entity is silently dropped and the header is
                // left at -1.
                usedArrayHeader = -1;
            }
        }

        /// <summary>
        /// <see cref="EntityManager"/> が保持している <see cref="EntityBase"/> の内
        /// 指定した添字にある実体を上書きをします。
        /// </summary>
        /// <param name="entity">上書きするエンティティを指定します。</param>
        /// <param name="entityID">上書きする <see cref="EntityBase"/> のIDを指定します。</param>
        public void OverwriteEntity(EntityBase entity, int entityID)
        {
            Entities[entityID] = entity;
        }

        /// <summary>
        /// <see cref="EntityManager"/> が保持している <see cref="EntityBase"/> の内
        /// 指定した添字にある実体を取得します。
        /// </summary>
        /// <param name="index">取得する <see cref="EntityBase"/> の添字を指定します。</param> 
        /// <returns><see cref="EntityBase"/> 指定された添字にある実体</returns>
        public EntityBase GetEntity(int index)
        {
            return Entities[index];
        }

        /// <summary>
        /// <see cref="EntityManager"/> が保持していた <see cref="EntityBase"/> をすべて削除します。
        /// </summary>
        public void DeleteAll()
        {
            // Replaces the array rather than clearing it, so any array fetched earlier through
            // Entities still holds the old entities.
            Entities = new EntityBase[Entities.Length];
        }
    }
}
