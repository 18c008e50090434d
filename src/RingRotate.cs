using DG.Tweening;
using UnityEngine;

public class RingRotate : MonoBehaviour
{
    // Rings
    public Transform ring1;
    public Transform ring2;
    public Transform ring3;

    // Start is called before the first frame update
    void Start()
    {
        // Loops of -1 spin forever; ring2 turns the other way. Each turn takes 6 seconds with
        // linear ease, so the speed stays even.
        ring1.DORotate(new Vector3(0, 0, 360), 6, RotateMode.FastBeyond360).SetAutoKill(false).SetRelative(false).SetLoops(-1).SetEase(Ease.Linear);
        ring2.DORotate(new Vector3(0, 0, -360), 6, RotateMode.FastBeyond360).SetAutoKill(false).SetRelative(false).SetLoops(-1).SetEase(Ease.Linear);
        ring3.DORotate(new Vector3(0, 0, 360), 6, RotateMode.FastBeyond360).SetAutoKill(false).SetRelative(false).SetLoops(-1).SetEase(Ease.Linear);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
