using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level screen: shows how many videos are left before all levels unlock, and a lock over
/// each level that is still locked.
/// </summary>
public class LevelSelection : MonoBehaviour {
    public static LevelSelection instance;
    public bool watchvideoBool;
    public GameObject congratulation;
    public GameObject[] levelLocks;
    public Text remainVideoText;

    void Awake () {
        instance = this;
    }

    public void remainVideoTextUpdator () {
        remainVideoText.text = PlayerPrefs.GetInt ("remainingVideos", 5).ToString ();
    }

    public void unlockAllLevels () {
        foreach (GameObject levelLock in levelLocks) {
            levelLock.SetActive (false);
        }
    }
}
