/*
 * Loads the scene at LevelIndex asynchronously on Start, then a coroutine polls the load each
 * frame and pushes a progress value to every listed object, either as an Image fill or as a Text
 * percentage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace QuadaTix.Framework
{
    public class LevelLoader : MonoBehaviour
    {
        [SerializeField]
        private List<GameObject> LoadingBarList;
        AsyncOperation async;

        [SerializeField]
        private int LevelIndex = 1;

        private void Start()
        {
            async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(LevelIndex);
            StartCoroutine(LevelCoroutine());
        }

        IEnumerator LevelCoroutine()
        {
            yield return 0;

            float progress = 0;
            while (!async.isDone)
            {
                // Offsets the raw value, so a raw 0.5 becomes 0.61.
                progress = async.progress + 0.11f;
                UpdateUI(progress);
                yield return null;
            }
            // Progress holds the last value set inside the loop, or 0 if the load finished before
            // the loop ran.
            if (progress >= 0.9f)
            {
                progress += 0.1f;
            }
            UpdateUI(progress);
            yield return null;
        }

        void UpdateUI(float progress)
        {
            foreach (GameObject b in LoadingBarList)
            {
                // An object with an Image gets only the fill, even if it also has a Text.
                if (b.GetComponent<UnityEngine.UI.Image>() != null)
                {
                    b.GetComponent<UnityEngine.UI.Image>().fillAmount = progress;
                }
                else if (b.GetComponent<UnityEngine.UI.Text>() != null)
                {
                    // The cast truncates, so 0.619 shows as "61 %".
                    b.GetComponent<UnityEngine.UI.Text>().text = (int) (progress * 100) + " %";
                }
            }
            
        }
    }
}
