/*
 * Runs the ad manager in a console scene that stands in for a Unity one. The constructor builds
 * every object through Make, sets the manager's inspector values, and sends Awake and then Start.
 * Play splits its words into field overrides and taps. Each tap sets a screen's flag and calls the
 * manager, and then Screen prints one summary line. Main sends OnDestroy after the last tap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the scene, sets the manager's inspector values, sends Awake, Start and
/// OnDestroy; and the player's part: the taps.
/// </summary>
public class Scene {
    public readonly admanager manager;
    public readonly VehicleSelection vehicles;
    public readonly LevelSelection levels;
    /// <summary>
    /// Holds every object in creation order, so Send reaches the manager's object before the two
    /// screens' objects.
    /// </summary>
    readonly List<GameObject> objects = new List<GameObject> ();

    // Each word field=value sets that public field of the manager, as the inspector would.
    public Scene (IEnumerable<string> fields) {
        manager = Make ("admanager").AddComponent<admanager> ();
        manager.unityID = "1234567";
        manager.unity_banner = "banner";
        manager.facebook_banner = "111_banner";
        manager.facebook_insterstial = "111_interstitial";
        manager.facebook_rewarded_video = "111_rewarded";
        // Split with a limit of 2 keeps everything after the first '=', so
        // "facebook_rewarded_video=" gives an empty string. Convert.ChangeType turns "true" into a
        // bool for a bool field, and a field name that GetField cannot find leaves field null.
        foreach (string[] pair in fields.Select (word => word.Split ('=', 2))) {
            var field = typeof (admanager).GetField (pair[0]);
            field.SetValue (manager, Convert.ChangeType (pair[1], field.FieldType));
        }

        vehicles = Make ("VehicleSelection").AddComponent<VehicleSelection> ();
        vehicles.cars = new[] { Make ("Car 1"), Make ("Car 2"), Make ("Car 3") };
        vehicles.xpText = Make ("XP").AddComponent<Text> ();
        // The dialogs start inactive, so Screen lists one only after something activates it.
        vehicles.cashAdded = Make ("CashAdded", false);
        vehicles.noAdsDia = Make ("NoAdsDia", false);

        levels = Make ("LevelSelection").AddComponent<LevelSelection> ();
        levels.remainVideoText = Make ("RemainingVideos").AddComponent<Text> ();
        levels.congratulation = Make ("Congratulation", false);
        levels.levelLocks = new[] { Make ("Lock 1"), Make ("Lock 2"), Make ("Lock 3"), Make ("Lock 4") };

        // All overrides are set before Awake, so the manager reads them in Awake and Start.
        Send ("Awake");
        Send ("Start");
    }

    GameObject Make (string name, bool active = true) {
        GameObject gameObject = new GameObject (name);
        gameObject.SetActive (active);
        objects.Add (gameObject);
        return gameObject;
    }

    public void Send (string message) {
        foreach (GameObject gameObject in objects) {
            // SendMessage skips components that have no method with this name, such as the Text
            // components.
            gameObject.SendMessage (message);
        }
    }

    public void Tap (string tap) {
        switch (tap) {
            case "xp": vehicles.rewardXp = true; manager.showRewardedVideoo (); break;
            case "unlock": levels.watchvideoBool = true; manager.showRewardedVideoo (); break;
            case "ad": manager.showAd (); break;
            case "banner": manager.showUnityBanner (); break;
            case "skip": Advertisement.nextResult = ShowResult.Skipped; break;
            default: Console.WriteLine (tap + " is not a tap"); break;
        }
    }

    public string Screen () {
        // With a fresh scene, all three cars are active and no lock is hidden, so the line reads
        // "cars showing 3/3" and "levels unlocked 0/4".
        string dialogs = string.Join (",", new[] { vehicles.cashAdded, vehicles.noAdsDia, levels.congratulation }
            .Where (dialog => dialog.activeSelf).Select (dialog => dialog.name));
        return "[screen] XP " + vehicles.xpText.text + " | videos left " + levels.remainVideoText.text
            + " | cars showing " + vehicles.cars.Count (car => car.activeSelf) + "/" + vehicles.cars.Length
            + " | dialogs " + dialogs + " | levels unlocked " + levels.levelLocks.Count (levelLock => !levelLock.activeSelf)
            + "/" + levels.levelLocks.Length;
    }

    // Builds the scene from the field=value words, then plays the other words as taps.
    public static Scene Play (params string[] words) {
        // A word containing '=' anywhere is an override, whatever its position. For example,
        // Play("unityID=", "ad", "ad") builds with an empty unityID and then taps "ad" twice.
        Scene scene = new Scene (words.Where (word => word.Contains ('=')));
        foreach (string tap in words.Where (word => !word.Contains ('='))) {
            scene.Tap (tap);
            Console.WriteLine (scene.Screen ());
        }
        return scene;
    }

    static void Main (string[] args) {
        Play (args).Send ("OnDestroy");
    }
}
