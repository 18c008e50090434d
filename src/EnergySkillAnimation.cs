/*
 * On Start, sends EnergySkillStart to four scene objects found by name, spins three rings forever,
 * and spawns six looping lightning sprites around itself. After `duration` seconds a coroutine
 * destroys the object and sends EnergySkillStop to the same objects. While alive, the object
 * follows `target` every frame. Each trigger contact with an object named "Missile" counts as a
 * combo, raising the score and notifying the Fever object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GoPlane.Data;
using BaseCore.Singleton;
using GiftCore.General;

public class EnergySkillAnimation : MonoBehaviour
{
	public Transform target;
	public Transform ring1;
	public Transform ring2;
	public Transform ring3;
	public GameObject[] lightnings;
	public float duration = 5f;
	private int combos;

	// Use this for initialization
	void Start()
	{
		startAnmation();
	}

	void startAnmation()
	{
		startMessage("Fever");
		startMessage("CloudControl");
		startMessage("Main Camera");
		startMessage("Plane");

		ring1.DORotate(new Vector3(0, 0, 360), 6, RotateMode.FastBeyond360).SetAutoKill(false).SetRelative(false).SetLoops(-1).SetEase(Ease.Linear);
		ring2.DORotate(new Vector3(0, 0, -360), 6, RotateMode.FastBeyond360).SetAutoKill(false).SetRelative(false).SetLoops(-1).SetEase(Ease.Linear);
		ring3.DORotate(new Vector3(0, 0, 360), 6, RotateMode.FastBeyond360).SetAutoKill(false).SetRelative(false).SetLoops(-1).SetEase(Ease.Linear);

		int lightCount = 6;
		float randAngle = 7;
		// 360 / lightCount is integer division, giving 60, so the six lightnings sit about 60
		// degrees apart, each jittered by up to 7 degrees either way.
		float angle = 360 / lightCount;
		Vector3 pos = new Vector3(0, 0, 4);
		for (int i = 0; i < lightCount; ++i)
		{
			GameObject obj = lightnings[Random.Range(0, lightnings.Length)];
			float ang = angle * i + Random.Range(-randAngle, randAngle);
			GameObject lightning = Instantiate(obj, pos, Quaternion.Euler(new Vector3(0, 0, ang)), transform);
			lightning.transform.localPosition = pos;
			Sequence seq = DOTween.Sequence();
			// The integer Random.Range excludes its max, so this yields 1 to 4, making time 0.2,
			// 0.3, 0.4 or 0.5 seconds.
			float time = Random.Range(1, 5) / 10.0f + 0.1f;
			seq.Append(lightning.GetComponent<SpriteRenderer>().DOFade(0, 0));
			seq.Append(lightning.GetComponent<SpriteRenderer>().DOFade(1, 0.1f).SetDelay(time));
			seq.Append(lightning.GetComponent<SpriteRenderer>().DOFade(0, time));
			seq.SetLoops(-1);
		}

		StartCoroutine(stopAnmation());
	}

	IEnumerator stopAnmation()
	{
		yield return new WaitForSeconds(duration);
		// Destroy is deferred to the end of the frame, so the stop messages below still go out.
		Destroy(gameObject);
		stopMessage("Fever");
		stopMessage("CloudControl");
		stopMessage("Main Camera");
		stopMessage("Plane");
	}

	void startMessage(string name)
	{
		// GameObject.Find only sees active objects, so each of the four names must exist and be
		// active when this runs.
		GameObject.Find(name).SendMessage("EnergySkillStart", SendMessageOptions.DontRequireReceiver);
	}

	void stopMessage(string name)
	{
		GameObject.Find(name).SendMessage("EnergySkillStop", SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		transform.position = target.position;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name == "Missile")
		{
			combos++;
			// The award grows with each hit: the first missile adds 2, the second 4 and the third
			// 6.
			ScoreManager.Instance.score += combos * 2;
			GameObject fever = GameObject.Find("Fever");
			fever.SendMessage("CombosChange", combos, SendMessageOptions.DontRequireReceiver);
            MonoSingleton<AppUnityBridge>.Instance.DeviceShake();
		}
	}
}
