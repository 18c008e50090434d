using UnityEngine;
using UnityEngine.UI;
using BaseCore.Singleton;
using GoPlane.Data;

public class ScoreComponent : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The Text is looked up and the score re-read every frame, so the label never needs an
        // event.
        Text scoreText = this.gameObject.GetComponent<Text>();
        scoreText.text = MonoSingleton<ScoreManager>.Instance.score.ToString();
    }
}
