/*
 * Spawns world objects around the plane while a game runs: airships on a grid of
 * airshipDensity-sized cells, missiles launched from nearby airships toward the plane, and energy
 * pickups. The game start and stop notifications gate Update. The recreate notification destroys
 * every spawned child and clears the cell map. Spawn timers count frames, not seconds, and Awake
 * requests 60 frames per second.
 */
using System.Collections.Generic;
using UnityEngine;
using NotificationCenter;
using BaseCore.Singleton;
using GoPlane.Constant;

public class EntityController : MonoBehaviour
{
	public GameObject[] airshipPrefabs;
	public GameObject missilePrefabs;
	public GameObject energyPrefabs;
	public int airshipDensity = 10; // 飞艇出现的密度，越少出现的飞艇越多
	/// <summary>
	/// Keys are cell coordinates written as "x_y". A cell that has an entry gets no further airship
	/// until recreate clears the map.
	/// </summary>
	private Dictionary<string, GameObject> airships; // 存储飞艇
	public GameObject planeObj;
	private Vector2[] airshipSearchPath = new Vector2[] { // 飞机搜寻飞艇顺序：当前位置，左下角，左边，左上角
		new Vector2(0,0),
		new Vector2(-1,-1),
		new Vector2(-1,0),
		new Vector2(-1,1)
	};
	/// <summary>
	/// Frame counters: at the requested 60 fps, missileMaxTime of 60 is about one second and
	/// energyMaxTime of 300 about five.
	/// </summary>
	private float missileElapsedTime;
	private float missileMaxTime = 60f; // 导弹产生的最大时间间隔
	private float energyElapsedTime;
	private float energyMaxTime = 300f; // 能量石产生的最大时间间隔
	private bool isGameStart;

	void Awake()
	{
		airships = new Dictionary<string, GameObject>();
        Application.targetFrameRate = 60;
	}

	private void OnGameStart(Notification notification)
	{
		isGameStart = true;
	}

	private void OnGameStop(Notification notification)
	{
		isGameStart = false;
	}

	private void OnGameRecreate(Notification notification)
	{
		for (int i = 0, imax = transform.childCount; i < imax; ++i)
		{
			Transform trans = transform.GetChild(i);
			Destroy(trans.gameObject);
		}
		airships.Clear();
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

    // Update is called once per frame
    void Update()
    {
		if (null == planeObj || !isGameStart)
			return;
		createAirship();
		createMissile();
		createEnergy();
    }

	// 创建飞艇
	private void createAirship()
	{
		// The cast to int truncates toward zero, so with density 10, both x = 9 and x = -9 fall in
		// cell 0, and x = -15 falls in cell -1.
		int x = (int)(planeObj.transform.position.x / airshipDensity);
		int y = (int)(planeObj.transform.position.y / airshipDensity);

		for (int i = -1; i <= 1; ++i)
		{
			for (int j = -1; j <= 1; ++j)
			{
				// The plane's own cell is not filled here; only its eight neighbours are.
				if (0 == i && 0 == j)
					continue;

				int x1 = x + i;
				int y1 = y + j;
				string key = x1 + "_" + y1;
				if (!airships.ContainsKey(key))
				{
					// This is integer division, so density 10 gives 5. The same random offset is
					// added to x and y, shifting each airship diagonally by up to 5 from its cell
					// corner.
					float space = airshipDensity / 2;
					var rand = Random.Range(-space, space);
					Vector3 pos = new Vector3(x1 * airshipDensity + rand, y1 * airshipDensity + rand, 0);
					int index = Random.Range(0, airshipPrefabs.Length);
					GameObject obj = airshipPrefabs[index];
					GameObject newObj = Instantiate(obj, pos, Quaternion.Euler(new Vector3(0, 0, 0)), transform);
					var scale = Random.Range(1.0f, 2.0f);
					newObj.transform.localScale = new Vector3(scale, scale, 1.0f);
					newObj.name = "Airship";
					airships.Add(key, newObj);
				}
			}
		}
	}

	private void createEnergy()
	{
		energyElapsedTime += 1.0f;
		if (energyElapsedTime < energyMaxTime)
			return;
		
		if (planeObj)
        {
			float range = 5.0f;
			// randX lies within plus or minus 5 to 15, since Random.Range(0, 2) returns 0 or 1 to
			// pick the sign. It is added to both axes, so the pickup lands on a diagonal through
			// the plane.
			float randX = Random.Range(range * 1, range * 3) * (Random.Range(0, 2) % 2 == 0 ? 1 : -1);
			Vector2 pos = new Vector2(planeObj.transform.position.x + randX, planeObj.transform.position.y + randX);
			GameObject energy = Instantiate(energyPrefabs, pos, Quaternion.Euler(new Vector3(0, 0, 0)), transform);
			energy.name = "Energy";
			// The timer resets only after a successful spawn.
			energyElapsedTime = 0;
		}
	}

	private void createMissile()
	{
		missileElapsedTime += 1.0f;
		if (missileElapsedTime < missileMaxTime)
			return;
		
		int x = (int)(planeObj.transform.position.x / airshipDensity);
		int y = (int)(planeObj.transform.position.y / airshipDensity);

		if (planeObj)
		{
			// Searches the plane's cell, then the lower-left, left and upper-left cells, firing
			// from the first airship found. If none is found, the timer is not reset, so the
			// search repeats every frame.
			foreach (Vector2 path in airshipSearchPath)
			{
				int x1 = x + (int)path.x;
				int y1 = y + (int)path.y;
				string key = x1 + "_" + y1;
				if (airships.ContainsKey(key))
				{
					GameObject airship = airships[key];
					// The missile starts one unit above the airship. Its prefab must carry an
					// AIFollow component, which is aimed at the plane.
					Vector2 pos = new Vector2(airship.transform.position.x, airship.transform.position.y + 1);
					GameObject missile = Instantiate(missilePrefabs, pos, Quaternion.Euler(new Vector3(0, 0, 0)), transform);
					// EnergySkillAnimation scores contacts by checking for this exact name.
					missile.name = "Missile";
					AIFollow follow = missile.GetComponent<AIFollow>();
					follow.target = planeObj.transform;
					missileElapsedTime = 0;
					break;
				}
			}
		}
	}
}
