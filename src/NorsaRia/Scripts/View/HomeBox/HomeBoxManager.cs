/*
 * Builds the home screen's row of bonus chests one second after start. It requests chest info for
 * the Golden, Silver and Negative placements in that order, and each request starts only from the
 * previous response's callback. Every response with code 0 instantiates a HomeBox prefab in the
 * next x slot. If none succeed, the manager object hides itself.
 */
using System.Collections;
using Bridge.Data;
using NorsaRia.Scripts.Bridge;
using NorsaRia.Scripts.Module.BonusChest;
using NorsaRia.Scripts.Module.NativeDialog;
using LitJson;
using UnityEngine;

namespace NorsaRia.Scripts.View.HomeBox
{
    public class HomeBoxManager : MonoBehaviour
    {
        /// <summary>
        /// Counts instantiated boxes and doubles as the slot index for the next box's x position,
        /// including boxes later hidden by the play limit.
        /// </summary>
        private int loadProcess;

        void Start()
        {
            StartCoroutine(DelayAction(1f, () =>
            {
                LoadPrefbByBoxType(HomeBox.BoxType.Golden, () =>
                {
                    LoadPrefbByBoxType(HomeBox.BoxType.Silver, () =>
                    {
                        LoadPrefbByBoxType(HomeBox.BoxType.Negative, () =>
                        {
                            // Reached after all three responses; zero means no request returned
                            // code 0.
                            if (loadProcess <= 0)
                            {
                                gameObject.SetActive(false);
                            }
                        });
                    });
                });
            }));
        }

        /// <summary>
        /// With these values the slots sit at x = -386, 0 and 386.
        /// </summary>
        private float startX = -386;
        private float intervalDistance = 386;

        private void LoadPrefbByBoxType(HomeBox.BoxType type, System.Action Callback)
        {
            // Golden's placement doubles as the default for any type outside the switch.
            var curPlacementId = BonusChestConstant.gold_chest;
            switch (type)
            {
                case HomeBox.BoxType.Golden:
                    curPlacementId = BonusChestConstant.gold_chest;
                    break;
                case HomeBox.BoxType.Silver:
                    curPlacementId = BonusChestConstant.silver_chest;
                    break;
                case HomeBox.BoxType.Negative:
                    curPlacementId = BonusChestConstant.negative_video_chest;
                    break;
            }

            Gift3Bridge.Instance._RefreshBonusChest(new BonusChestRequest
            {
                placement_id = curPlacementId
            }, response =>
            {
                if (response.meta.code == 0)
                {
                    var homePerfb = Resources.Load<GameObject>("Prefabs/HomeBox");
                    var instance = Instantiate(homePerfb, transform);
                    // loadProcess is read and then incremented, so the first success lands at -386
                    // + 0 * 386 = -386 and the second at 0, whichever types succeeded.
                    instance.transform.localPosition = new Vector3(startX + (loadProcess++) * intervalDistance, 0);
                    var homebox = instance.GetComponent<HomeBox>();
                    // CurType is set before refreshData so the placement id and sprites are ready
                    // first.
                    homebox.CurType = type;
                    var bonusChestInfo = JsonMapper.ToObject<BonusChestInfo>(response.data);
                    homebox.refreshData(bonusChestInfo);
                    // As in HomeBox, the play-limit check is skipped without a game_config.
                    if (bonusChestInfo.game_config != null &&
                        bonusChestInfo.game_item.total_play_times > bonusChestInfo.game_config.max_play_times)
                    {
                        homebox.gameObject.SetActive(false);
                    }
                    else
                    {
                        homebox.gameObject.SetActive(true);
                    }
                }

                // The callback also runs on failure, so one failed type does not stop the next one
                // from loading.
                if (Callback != null)
                {
                    Callback();
                }
            });
        }

        IEnumerator DelayAction(float dTime, System.Action callbakc)
        {
            yield return new WaitForSeconds(dTime);
            callbakc();
        }
    }
}
