/*
 * Shows a combo counter only while an energy skill runs: Awake disables every child's Text, and
 * the EnergySkillStart and EnergySkillStop messages turn them on and off. CombosChange sets the
 * count and plays a red scale pulse that fades back to white.
 */
using UnityEngine;
using UnityEngine.UI;
using NotificationCenter;
using DG.Tweening;

public class CombosComponent : MonoBehaviour
{
    // Use this for initialization

    private void Awake()
    {
        hideChild(true);
    }

    private void CombosChange(int socre)
    {
        Text CombosCountText = transform.Find("CombosCountText").GetComponent<Text>();
        CombosCountText.color = Color.red;
        Sequence seq = DOTween.Sequence();
        seq.Append(CombosCountText.transform.DOScale(1.2f, 0.1f));
        seq.Append(CombosCountText.transform.DOScale(1f, 0.1f));
        seq.Append(CombosCountText.DOColor(Color.white, 0.2f));
        CombosCountText.text = "×" + socre;
    }

    void hideChild(bool hide)
    {
        foreach (Transform child in transform)
        {
            // Every direct child must carry a Text component, since the result is used without a
            // null check.
            child.GetComponent<Text>().enabled = !hide;
        }
    }

    // EnergySkill
    void EnergySkillStart()
    {
        hideChild(false);
    }

    void EnergySkillStop()
    {
        hideChild(true);
    }
}
