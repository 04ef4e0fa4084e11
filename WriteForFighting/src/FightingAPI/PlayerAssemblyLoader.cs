/*
 * Loads a craft program from an assembly file. GetPlayerInstanceFromAssembly scans the assembly's
 * types and returns a new instance of the first one whose direct base class is
 * WriteForFighting.FightingAPI.Player. GetPlayerInfo reads the PlayerProgramAttribute that names
 * and credits that type. A type that derives from Player through an intermediate class is not
 * matched.
 */
using System;
using System.Reflection;

namespace WriteForFighting.FightingAPI
{
    /// <summary>
    /// Playerを継承したアセンブリを格納したファイルより、インスタンスを取得するクラスです。
    /// </summary>
    internal static class PlayerAssemblyLoader
    {
        public static Player GetPlayerInstanceFromAssembly(string filePath)
        {
            var assem = Assembly.LoadFrom(filePath);
            var types = assem.GetTypes();
            //クラス階層を調べて条件を満たす型を取得
            foreach (var type in types)
            {
                if (type.BaseType != null && type.BaseType.FullName == "WriteForFighting.FightingAPI.Player")
                {
                    // The attribute only decides whether a load message is printed. The type is
                    // returned below whether or not it carries one, and the message is built from
                    // a separate instance, not the one returned.
                    var atts = type.GetCustomAttributes();
                    foreach (var att in atts)
                    {
                        if (att.GetType().Equals(typeof(PlayerProgramAttribute)))
                        {
                            var info = GetPlayerInfo((Player)Activator.CreateInstance(type));
                            Console.WriteLine(
                                $"\n'{info.Name}'が読み込まれました\nAuthor: {info.Author}\nVersion: {info.Version}\n");
                            break;
                        }
                    }
                    return (Player)Activator.CreateInstance(type);
                }
            }
            // Reached when no type qualifies, including when the assembly defines no types.
            throw new BadImageFormatException("これは、有効な機体プログラムではありません。\n所定のクラスを実装したクラスが見つかりません。", filePath);
        }

        public static PlayerProgramAttribute GetPlayerInfo(Player player)
        {
            var atts = player.GetType().GetCustomAttributes();
            foreach (var att in atts)
            {
                if (att.GetType().Equals(typeof(PlayerProgramAttribute)))
                {
                    return (PlayerProgramAttribute)att;
                }
            }
            // Falls back to a fresh attribute, so callers such as EntityPlayer never receive null.
            return new PlayerProgramAttribute("", "", "");
        }
    }
}
