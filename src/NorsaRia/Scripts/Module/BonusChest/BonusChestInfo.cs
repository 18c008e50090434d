/*
 * Serializable bonus chest payload pairing a reward amount with its game item state and chest game
 * config.
 */
using NorsaRia.Scripts.Module.BonusChest;
using Module;

namespace NorsaRia.Scripts.Module.BonusChest
{
    /// <summary>
    /// kdj info
    /// </summary>
    [System.Serializable]
    public class BonusChestInfo
    {
        public int reward;
        public GameItem game_item;
        public BonusChestGameConfig game_config;
    }
}
