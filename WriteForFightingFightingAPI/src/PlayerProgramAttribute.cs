using System;

namespace WriteForFighting.FightingAPI {
    /// <summary>
    /// 指示为玩家程序的类。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class PlayerProgramAttribute : Attribute {
        /// <summary>
        /// 获取或设置玩家程序的名称。
        /// </summary>
        public string Name {
            // The public setter also lets usages assign this as a named argument.
            get;
            set;
        }
        /// <summary>
        /// 获取或设置玩家程序的作者。
        /// </summary>
        public string Author {
            get;
            set;
        }
        /// <summary>
        /// 获取或设置玩家程序的版本。
        /// </summary>
        public string Version {
            get;
            set;
        }
        /// <summary>
        /// 初始化此类的新实例。
        /// </summary>
        /// <param name="Name">玩家程序的名称。</param>
        /// <param name="Auther">玩家程序的作者。</param>
        /// <param name="Version">玩家程序的版本。</param>
        public PlayerProgramAttribute(string Name = "", string Auther = "", string Version = "") {
            // Each parameter defaults to an empty string, so a bare [PlayerProgram] leaves all
            // three properties empty rather than null.
            this.Name = Name;
            this.Author = Auther;
            this.Version = Version;
        }
    }
}
