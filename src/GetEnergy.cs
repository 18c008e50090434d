/*
 * Tracks energy pickups and crashes for the player object. Each object named "Energy" that it
 * touches raises energyCount and updates the EnergyLevel sprite. Once useEnergyLimit pickups are
 * reached, they are spent to spawn skillPrefabs aimed at this object. Touching a "Missile" or
 * "Airship" while the Protect child is inactive spawns a blast, resets energy, broadcasts
 * GameRestart, shakes the device and deactivates this object.
 */
using BaseCore.Singleton;
using GiftCore.General;
using GoPlane.Data;
using NotificationCenter;
using UnityEngine;

public class GetEnergy : MonoBehaviour
{
    public int energyCount = 0;
    public GameObject skillPrefabs;
    /// <summary>
    /// The number of pickups spent per skill. With 3, the count cycles 0, 1, 2, 3 and then drops
    /// back by 3 on the same pickup.
    /// </summary>
    private int useEnergyLimit = 3;
    /// <summary>
    /// The sprite is chosen from the count before useEnergy subtracts the limit.
    /// </summary>
    void getAEnergy()
    {

        energyCount++;
        changeEnergyLevel();

        useEnergy();
    }
    void changeEnergyLevel()
    {
        GameObject child = transform.Find("EnergyLevel").gameObject;
        if (child)
        {
            SpriteRenderer image = child.GetComponent<SpriteRenderer>();
            string imgLevel = "energyLevel0";
            // The initial value doubles as the fallback, so any count outside 0 to 3 shows
            // energyLevel0.
            if (energyCount == 0)
            {
                imgLevel = "energyLevel0";
            }
            else if (energyCount == 1)
            {
                imgLevel = "energyLevel1";
            }
            else if (energyCount == 2)
            {
                imgLevel = "energyLevel2";
            }
            else if (energyCount == 3)
            {
                imgLevel = "energyLevel3";
            }
            // Sprites are loaded by name from the Resources folder, so each energyLevelN sprite
            // must exist under Sprites.
            image.sprite = Resources.Load("Sprites/" + imgLevel, typeof(Sprite)) as Sprite;
        }
    }

    void useEnergy()
    {
        // Example: a count of 3 with a limit of 3 becomes 0 and spawns one skill. Any surplus
        // above the limit is kept.
        if (energyCount >= useEnergyLimit)
        {
            // 使用
            energyCount = energyCount - useEnergyLimit;

            if (skillPrefabs)
            {
                GameObject skill = Instantiate(skillPrefabs, this.transform.position, Quaternion.Euler(new Vector3(0,0,0)));
                skill.name = "EnergySkill";
                // The skill prefab must carry an EnergySkillAnimation component. Its target is set
                // to this object so it can follow the player.
                skill.GetComponent<EnergySkillAnimation>().target = this.transform;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other) {
        // Collisions are matched by exact GameObject name, so spawned objects must be renamed to
        // these strings.
        if(other.gameObject.name == "Missile" || other.gameObject.name == "Airship")
        {
            GameObject child = transform.Find("Protect").gameObject;
            // An active Protect child absorbs the hit. The method returns with energy, sprite and
            // state unchanged.
            if (child && child.active)
            {
                return;
            }
            GameObject blast = Resources.Load("Prefabs/MissileBlast", typeof(GameObject)) as GameObject;
            Vector3 pos = transform.position;
            // The blast is moved to z -1, away from the plane's own depth.
            pos.z = -1;
            GameObject gameObject = Instantiate(blast, pos,Quaternion.Euler(0,0,0));
            gameObject.name = "MissileBlast";
            energyCount = 0;
            GameObject child2 = transform.Find("EnergyLevel").gameObject;
            if (child2)
            {
                SpriteRenderer image = child2.GetComponent<SpriteRenderer>();
                image.sprite = Resources.Load<Sprite>("Sprites/energyLevel0");
            }
            
            // MissileComponent listens for GameRestart and blows up every enabled missile.
            Singleton<NotificationController>.Instance.SendNotification(GameNotification.GameRestart);
            MonoSingleton<AppUnityBridge>.Instance.DeviceShake();
            // The plane is deactivated, not destroyed, so the object and its components stay in
            // the scene.
            this.gameObject.SetActive(false);
        }
        else if(other.gameObject.name == "Energy")
        {
            getAEnergy();
            // The pickup is destroyed only after it has been counted.
            Destroy(other.gameObject);
        }
    }
}
