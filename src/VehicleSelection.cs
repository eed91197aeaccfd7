using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The vehicle screen: shows the player's XP and the cars to pick from, and the dialogs that
/// admanager opens after a rewarded video.
/// </summary>
public class VehicleSelection : MonoBehaviour {
    public static VehicleSelection instance;
    public bool rewardXp;
    public GameObject cashAdded;
    public GameObject noAdsDia;
    public GameObject[] cars;
    public Text xpText;

    void Awake () {
        instance = this;
    }

    public void updateXp () {
        xpText.text = PlayerPrefs.GetInt ("TotalScore").ToString ();
    }

    public void HideAllCars () {
        foreach (GameObject car in cars) {
            car.SetActive (false);
        }
    }
}
