using System.Collections.Generic;
using UnityEngine;

namespace GoPlane
{
    /// <summary>
    /// One layer of clouds, made as children of this object at random spots around it. While the
    /// energy skill runs every cloud shows skillSprite, and its own sprite comes back when it stops.
    /// </summary>
    public class CloudComponent : MonoBehaviour
    {
        public GameObject[] cloudPrefabs;
        public int cloudCount = 10;
        /// <summary>
        /// Clouds lie within this distance of the object on both axes.
        /// </summary>
        public float range = 30f;
        public Sprite skillSprite;

        private bool isSkillOn;
        private readonly Dictionary<SpriteRenderer, Sprite> normalSprites = new Dictionary<SpriteRenderer, Sprite>();

        void Start()
        {
            CreateClouds();
        }

        /// <summary>
        /// CloudController has already destroyed the old clouds; new ones are made around the
        /// object.
        /// </summary>
        public void OnGameRecreate()
        {
            normalSprites.Clear();
            CreateClouds();
        }

        public void EnergySkillStart()
        {
            isSkillOn = true;
            for (int i = 0, imax = transform.childCount; i < imax; ++i)
            {
                SpriteRenderer cloud = transform.GetChild(i).GetComponent<SpriteRenderer>();
                if (cloud)
                    ShowSkillLook(cloud);
            }
        }

        public void EnergySkillStop()
        {
            isSkillOn = false;
            foreach (KeyValuePair<SpriteRenderer, Sprite> pair in normalSprites)
            {
                if (pair.Key)
                    pair.Key.sprite = pair.Value;
            }
            normalSprites.Clear();
        }

        private void CreateClouds()
        {
            if (cloudPrefabs == null || cloudPrefabs.Length == 0)
                return;
            Vector3 center = transform.position;
            for (int i = 0; i < cloudCount; ++i)
            {
                GameObject prefab = cloudPrefabs[Random.Range(0, cloudPrefabs.Length)];
                Vector3 pos = new Vector3(center.x + Random.Range(-range, range), center.y + Random.Range(-range, range), center.z);
                GameObject cloud = Instantiate(prefab, pos, Quaternion.identity, transform);
                cloud.name = "Cloud";
                SpriteRenderer renderer = cloud.GetComponent<SpriteRenderer>();
                if (isSkillOn && renderer)
                    ShowSkillLook(renderer);
            }
        }

        private void ShowSkillLook(SpriteRenderer cloud)
        {
            if (skillSprite == null || normalSprites.ContainsKey(cloud))
                return;
            normalSprites[cloud] = cloud.sprite;
            cloud.sprite = skillSprite;
        }
    }
}
