/*
 * Names data files and loads one from the project's data folder into a typed object with LitJson.
 */
using LitJson;
using System.IO;
using UnityEngine;

namespace GiftUtils
{
    public class JsonUtils
    {
        public static string GAMECENTER_JSON_FILE = "GameCenter";
        public static string SPIN_1_REWARD = "LuckySpin1Reward";

        public static string Wallet = "WalletStatus";
        public static string GameMap = "GameMap";

        public static string EndSpin = "EndSpin";
        public static string EndSlot = "EndSlot";
        public static string EndHit = "EndHit";
        public static string EndBigReward = "EndBigReward";
        public static string EndFreeChest = "EndFreeChest";
        public static string TestJson = "TestJson";
        public static string GotCode = "GotCode";

        public static string EndLogin = "EndLogin";

        public static string BonusChest = "BonusChest";


        /// <summary>
        /// Returns default(T), which is null for reference types, when the file is missing or
        /// empty; otherwise the whole text goes to JsonMapper.ToObject, and parse errors are not
        /// caught here.
        /// </summary>
        public static T LoadJsonFromFile<T>(string jsonFileName)
        {
            // No extension is appended, so callers pass the file name exactly as stored under that
            // folder.
            var filePath = Application.dataPath + "/NorsaRia/Data/" + jsonFileName;

            if (false == File.Exists(filePath))
            {
                return default(T);
            }

            // 读取 json 文件.
            string jsonStr;
            // The using block closes the reader before parsing starts.
            using (StreamReader sr = new StreamReader(filePath))
            {
                jsonStr = sr.ReadToEnd();
            }
            if (jsonStr.Length > 0)
            {
                T jsonObj = JsonMapper.ToObject<T>(jsonStr);
                return jsonObj;
            }

            return default(T);
        }
    }
}
