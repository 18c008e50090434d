/*
 * Serializable wrapper holding a list of GameInfo entries in game_map.
 */
using System.Collections.Generic;
using NorsaRia.Scripts;
using Module.User;

namespace Module.TestBean
{
    [System.Serializable]
    public class GameMap
    {
         public List<GameInfo> game_map;
    }
}
