/*
 * Provides the list of plane skins. The list is loaded lazily from JSON in PlayerPrefs or, on
 * first access, built from a fixed default set and saved. The result is cached, so code that edits
 * entries in place must then call OnSkinStatusChanged to persist the cached object. PlaneSkins and
 * PlaneSkinInfo are round-tripped through JsonUtility, so their saved fields must be serialisable
 * by it.
 */
using System.Collections.Generic;
using BaseCore.Singleton;
using LitJson;
using UnityEngine;

namespace GoPlane.Data
{
    public class SkinManager : Singleton<SkinManager>
    {
        private const string KEY_PLANE_SKINS = "key_plane_skins";
        public const string PLANE_SKIN_ROOT_PATH = "Sprites/Skin/";
        public const string PLANE_PREFAB_ROOT_PATH = "Prefabs/Planes/";

        private PlaneSkins _cachedSkins;

        public List<PlaneSkinInfo> PlaneSkins
        {
            get
            {
                // Later calls return the same cached list, and PlayerPrefs is read at most once
                // per successful load.
                if (null != _cachedSkins)
                {
                    return _cachedSkins.plane_skin_infos;
                }

                if (PlayerPrefs.HasKey(KEY_PLANE_SKINS))
                {
                    string json = PlayerPrefs.GetString(KEY_PLANE_SKINS);
                    Debug.Log("key_plane_skins = " + json);
                    _cachedSkins = JsonUtility.FromJson<PlaneSkins>(json);
                }
                else
                {
                    _cachedSkins = getFixedPlaneSkins();
                    PlayerPrefs.SetString(KEY_PLANE_SKINS, JsonUtility.ToJson(_cachedSkins));
                }

                return _cachedSkins.plane_skin_infos;
            }
        }

        /// <summary>
        /// Call this only after PlaneSkins has been read. It saves whatever is cached, including
        /// in-place changes to hasBought or hasChecked.
        /// </summary>
        public void OnSkinStatusChanged()
        {
            PlayerPrefs.SetString(KEY_PLANE_SKINS, JsonUtility.ToJson(_cachedSkins));
        }

        private PlaneSkins getFixedPlaneSkins()
        {
            // Only the first skin starts bought and selected; the others carry only a price and an
            // image name.
            var skinItems = new List<PlaneSkinInfo>() {
                new PlaneSkinInfo(){ hasBought = true, hasChecked = true, image_name  = "Plane1" },
                new PlaneSkinInfo(){ price = 3000, image_name = "Plane2"},
                new PlaneSkinInfo(){ price = 6000, image_name = "Plane3"},
                new PlaneSkinInfo(){ price = 7000, image_name = "Plane4"},
                new PlaneSkinInfo(){ price = 8000, image_name = "Plane5"},
                new PlaneSkinInfo(){ price = 9000, image_name = "Plane6"}
            };

            return new PlaneSkins()
            {
                plane_skin_infos = skinItems
            };
        }
    }
}
