/*
 * Keeps a static pool of ISoundPlayer instances, split by loop flag, and hands out an idle one of
 * the requested type. When no idle one fits, it creates a new one by reflection. Each player it
 * returns is registered in the pool for its loop flag, so a later call can reuse it once it stops
 * playing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// sound player 
/// </summary>
public class SoundPlayerFactory
{

    private static Dictionary<bool, List<ISoundPlayer>> m_player_dic = new Dictionary<bool, List<ISoundPlayer>>();

    public static T GetSoundPlayer<T>(bool loop) where T : ISoundPlayer
    {
        ISoundPlayer player = null;
        // Creating the list here means TryGetValue below always finds a list for this key.
        if (!m_player_dic.ContainsKey(loop))
        {
            m_player_dic[loop] = new List<ISoundPlayer>();
        }
        List<ISoundPlayer> players;
        m_player_dic.TryGetValue(loop, out players);
        if (players == null)
        {
            players = new List<ISoundPlayer>();
        }

        // There is no break, so the last idle player with a matching loop flag and type is chosen.
        for (int i = 0; i < players.Count; i++)
        {
            ISoundPlayer p = players[i];
            if (p.IsPlaying() == false)
            {
                if (p.Loop != loop || !(p is T)) { continue; }
                player = p;
            }
        }
        if (player == null)
        {
            try
            {
                // Needs a public parameterless constructor on T; if creation throws, the exception
                // is swallowed and player stays null.
                player = (ISoundPlayer)System.Activator.CreateInstance(typeof(T));//反射创建
            }
            catch
            {
            }
        }
        if (player != null)
        {
            // Setting Loop reconfigures the player's source, even when a reused player already has
            // the same flag.
            player.Loop = loop;
            if (!m_player_dic[loop].Contains(player))
            {
                m_player_dic[loop].Add(player);
            }

        }
        return (T)player;
    }

    public static void ClearIdleSoundPlayer()
    {

    }
}
