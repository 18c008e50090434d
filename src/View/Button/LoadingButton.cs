/*
 * Shows a loading prefab as a child for LoadingTime seconds, then hides it. If LoadedPrefabs is
 * set, it then instantiates that prefab as the clickable button, and clicks invoke OnButtonClick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UIFrameWork;

namespace View.Button
{
    public class LoadingButton : MonoBehaviour
    {
        public float LoadingTime;
        public GameObject LoadingPrefab;
        private GameObject loadingGameObject;
        public GameObject LoadedPrefabs;
        public Action OnButtonClick;

        void Start()
        {
            // This runs in Start, so LoadingPrefab must be assigned before the first frame; the
            // placeholder is later hidden, not destroyed.
            loadingGameObject = Instantiate(LoadingPrefab, gameObject.transform) as GameObject;
            loadingGameObject.SetActive(true);
            StartCoroutine(DelayAction());
        }

        IEnumerator DelayAction()
        {
            yield return new WaitForSeconds(LoadingTime);
            loadingGameObject.SetActive(false);
            // When LoadedPrefabs is null, the button is left with no visible child and no click
            // handler.
            if (null != LoadedPrefabs)
            {
                GameObject loadedGameObject = Instantiate(LoadedPrefabs, gameObject.transform) as GameObject;
                loadedGameObject.SetActive(true);
                // Assigning onClick replaces any existing handler on the new object. OnButtonClick
                // is read at click time, so it can still be set after Start.
                UIEventListener.Get(loadedGameObject).onClick = delegate(GameObject o)
                {
                    Debug.Log("OnButtonClick");

                    if (null != OnButtonClick)
                    {
                        OnButtonClick();
                    }
                };
            }
        }
    }
}
