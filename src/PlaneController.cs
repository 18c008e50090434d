/*
 * Moves the plane forward a fixed step every frame and steers it with mouse or touch drags while a
 * game runs. Each drag sample becomes a target heading. adjustAngle moves currentAngle a tenth of
 * the way toward it and tilts and narrows the "Wing" object in proportion to the turn. Game
 * notifications enable input, end drags and reset the heading. Energy skill messages activate the
 * protection component or end its skill.
 */
using UnityEngine;
using DG.Tweening;
using NotificationCenter;
using BaseCore.Singleton;
using GoPlane;
using GoPlane.Constant;

public class PlaneController : MonoBehaviour
{

	public float speed = 0.15f;
	/// <summary>
	/// Heading in radians, in the Atan2 convention, where PI/2 points straight up. Update sets the
	/// z rotation to this minus PI/2, so the object's local up axis points along the heading.
	/// </summary>
	private float currentAngle = Mathf.PI / 2;
	private bool touchMove;
	private Vector2 lastPos;
	private Tweener rotateAnimation;
	private Tweener scaleAnimation;
	public ProtectComponent ProtectComponent;
	private bool isGameStart;

	private void OnGameStart(Notification notification)
	{
		isGameStart = true;
		ProtectComponent.gameObject.SetActive(true);
		ProtectComponent.OnGameStart();
	}

	private void OnGameStop(Notification notification)
	{
		isGameStart = false;
		touchMove = false;
	}

	private void OnGameRecreate(Notification notification)
	{
		currentAngle = Mathf.PI / 2;
	}

	void OnEnable()
    {
		Singleton<NotificationController>.Instance.AddNotificationListener(NotifyID.GAME_START, OnGameStart);
		Singleton<NotificationController>.Instance.AddNotificationListener(NotifyID.GAME_STOP, OnGameStop);
		Singleton<NotificationController>.Instance.AddNotificationListener(NotifyID.GAME_RECREATE, OnGameRecreate);
    }

	void OnDisable()
	{
		Singleton<NotificationController>.Instance.RemoveEventListener(NotifyID.GAME_START, OnGameStart);
		Singleton<NotificationController>.Instance.RemoveEventListener(NotifyID.GAME_STOP, OnGameStop);
		Singleton<NotificationController>.Instance.RemoveEventListener(NotifyID.GAME_RECREATE, OnGameRecreate);
	}

	//EnergySkill
	public void EnergySkillStart()
	{
		ProtectComponent.gameObject.SetActive(true);
	}

	public void EnergySkillStop()
	{
		ProtectComponent.EnergySkillStop();
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetMouseButtonDown(0) && isGameStart)
		{
			touchMove = true;
			lastPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

		}
		else if (Input.GetMouseButtonUp(0))
		{
			touchMove = false;
		}

		if (touchMove)
		{
			float x = Input.mousePosition.x;
			float y = Input.mousePosition.y;

			// The delta is last position minus current, so it points opposite to the finger's
			// motion. adjustAngle subtracts a further PI to turn toward the drag direction.
			float dx = lastPos.x - x;
			float dy = lastPos.y - y;

			// Moves of 3 pixels or less on both axes are ignored without updating lastPos, so slow
			// drags build up until they pass the threshold.
			if (Mathf.Abs(dx) > 3 || Mathf.Abs(dy) > 3) {
				float angle = Mathf.Atan2(dy, dx);
				adjustAngle(angle);
				lastPos = new Vector2(x, y);
			}
		}

		// Translate defaults to local space, so the plane advances `speed` units along its heading
		// each frame.
		transform.Translate(0, speed, 0);
		transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * (currentAngle - Mathf.PI / 2));
	}

	private void adjustAngle(float angle)
	{
		float targetAngle = 0;
		float origAngle = currentAngle;
        float dampSpeed = 10;
        // Example: heading PI/2 with a drag to the right gives angle PI and deltaAngle -3PI/2.
        // That exceeds PI, so it wraps to PI/2, speedX becomes PI/20 and the heading drops toward
        // 0, turning clockwise.
        float deltaAngle = origAngle - angle - Mathf.PI;
		float speedX = 0.0f;
		// Wrapping by 2PI keeps the turn on the shorter way around the circle.
		if (Mathf.Abs(deltaAngle) > Mathf.PI)
		{
			if (origAngle < Mathf.PI)
			{
				deltaAngle = Mathf.PI * 2 + deltaAngle;
				speedX = deltaAngle / dampSpeed;
				origAngle -= speedX;
				// Adding 2PI when the heading drops below 0, or subtracting it above 2PI, keeps
				// currentAngle near the 0 to 2PI range.
				targetAngle = origAngle + (origAngle < 0 ? Mathf.PI * 2 : 0);
			}
			else
			{
				deltaAngle = Mathf.PI * 2 - deltaAngle;
				speedX = deltaAngle / dampSpeed;
				origAngle += speedX;
				targetAngle = origAngle - (origAngle > Mathf.PI * 2 ? Mathf.PI * 2 : 0);
			}
		}
		else
		{
			speedX = deltaAngle / dampSpeed;
			targetAngle = origAngle - speedX;
		}

		currentAngle = targetAngle;

		GameObject wing = GameObject.Find("Wing").gameObject;
		if (wing) {
			float maxAngle = Mathf.PI / 12;
			// speedX is clamped to plus or minus PI/12. For example, speedX = PI/20 gives a ratio
			// of 0.6, a wing scale of 0.76 and a tilt of -12 degrees.
			float speedAngle = Mathf.Min(Mathf.Abs(speedX), maxAngle) * (speedX > 0 ? 1 : -1);
			float newScale = 1 - 0.4f * Mathf.Abs(speedAngle) / maxAngle;
			float angle1 = -20 * (speedAngle / maxAngle);
			wing.transform.DOLocalRotate(new Vector3(0, 0, angle1), 0.2f);
			wing.transform.DOScale(new Vector3(newScale, 1, 1), 0.2f);

			// Killing the previous ease-back tweens stops an older return-to-level tween from
			// overriding the new tilt. The delayed tweens then level the wing after the 0.2 second
			// tilt.
			rotateAnimation.Kill(false);
			scaleAnimation.Kill(false);
			rotateAnimation = wing.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f).SetDelay(0.2f);
			scaleAnimation = wing.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetDelay(0.2f);
		}
	}
}
