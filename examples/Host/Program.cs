// Example host: does the Unity player's part. It creates the engine stand-in, hands in the phone platform
// stand-in, starts the GM switch stand-in, loads scene 0 and then reads a player's commands on standard input:
//   run <seconds> | click <name or path> | down|move|up <name> | mouse down|move|up <x> <y> | type <name> <text>
//   key <KeyCode> | scene <name> | screen | quit      (a name may end in #n: the n-th of that name; type sets a Slider)
//   guide <GuideID field> [alert id]  a guide on the guide layer, as a caller opens one (ALERT: its OnData(id, callback))
// Settings: HOST_PREFS (the PlayerPrefs file, default ~/.brickgame-prefs), GM_SWITCH_FILE (the switch JSON,
// default stubs/GmSwitchServer/switches.json).
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.GDK;
using SDK.Scripts.App;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;

static class Program
{
    static void Main()
    {
        string root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        string prefs = Environment.GetEnvironmentVariable("HOST_PREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".brickgame-prefs");
        string switches = Environment.GetEnvironmentVariable("GM_SWITCH_FILE")
            ?? Path.Combine(root, "stubs/GmSwitchServer/switches.json");

        Engine.Init(Path.Combine(root, "src"), prefs);
        GameSDK.GamePlat.plat = new PhonePlatform();
        GmSwitchServer gm = new GmSwitchServer();
        SDKManager.GmPath = gm.Start(switches);
        SceneManager.LoadScene(0);
        Engine.Step();

        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#"))
                continue;
            try
            {
                Command(w);
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + line + ": " + e.Message);
            }
        }
        gm.Stop();
    }

    static void Command(string[] w)
    {
        switch (w[0])
        {
            case "run": Engine.Run(float.Parse(w[1])); return;
            case "screen": foreach (GameObject go in Engine.Roots()) Print(go.transform, ""); return;
            case "click": Engine.Click(Find(w[1])); break;
            case "down": Engine.PointerDown(Find(w[1])); break;
            case "move": Engine.PointerEnter(Find(w[1])); break;
            case "up": Engine.PointerUp(Find(w[1])); break;
            case "type":
                Slider slider = Find(w[1]).GetComponent<Slider>();
                if (slider != null)
                {
                    slider.value = float.Parse(w[2]);
                    break;
                }
                InputField field = Find(w[1]).GetComponent<InputField>();
                field.text = w.Length > 2 ? w[2] : "";
                field.onEndEdit.Invoke(field.text);
                break;
            // A press: the key goes down in this frame and comes up in the next.
            case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Engine.Step(); break;
            case "scene": SceneManager.LoadScene(w[1]); break;
            case "guide":
                GameObject guide = gdk_load.loadPrefab((string)typeof(GuideID).GetField(w[1]).GetValue(null));
                gdk_scene_manager.addGuide(guide);
                if (guide.GetComponent<BaseGuideLayer>() != null) guide.GetComponent<BaseGuideLayer>().callback = () => Console.WriteLine("guide callback");
                else guide.GetComponent<GuideAlert>().OnData(int.Parse(w[2]), () => { Console.WriteLine("guide callback"); gdk_scene_manager.delGuide(guide); });
                break;
            case "mouse":
                string[] xy = w[2].Split(' ');
                Engine.MouseMove(new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0));
                if (w[1] == "down") Engine.MouseDown();
                if (w[1] == "up") Engine.MouseUp();
                break;
            default: Console.WriteLine("? " + w[0]); return;
        }
        // An input takes effect within one frame, as on a device.
        Engine.Step();
    }

    /// <summary>
    /// The first active object, in screen order, whose name or path ("Canvas/a/b", or its end "a/b") is key; "key#n"
    /// is the n-th of them.
    /// </summary>
    static GameObject Find(string key)
    {
        string[] k = key.Split('#');
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject go in Engine.Roots())
            Find(go.transform, go.name, k[0], found);
        int n = k.Length > 1 ? int.Parse(k[1]) : 1;
        if (found.Count < n)
            throw new Exception("no active object " + key);
        return found[n - 1];
    }

    static void Find(Transform t, string path, string key, List<GameObject> found)
    {
        if (!t.gameObject.activeSelf)
            return;
        if (t.name == key || path == key || path.EndsWith("/" + key))
            found.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
            Find(t.GetChild(i), path + "/" + t.GetChild(i).name, key, found);
    }

    static void Print(Transform t, string indent)
    {
        if (!t.gameObject.activeSelf)
            return;
        GameObject go = t.gameObject;
        string s = indent + go.name;
        if (go.GetComponent<Button>() != null) s += go.GetComponent<Button>().interactable && go.GetComponent<Button>().enabled ? " <button>" : " <button off>";
        if (go.GetComponent<Text>() != null) s += " \"" + go.GetComponent<Text>().text + "\"";
        if (go.GetComponent<Image>() != null && go.GetComponent<Image>().overrideSprite != null) s += " [" + go.GetComponent<Image>().overrideSprite.name + "]";
        if (go.GetComponent<Toggle>() != null) s += " on=" + go.GetComponent<Toggle>().isOn;
        if (go.GetComponent<Slider>() != null) s += " value=" + go.GetComponent<Slider>().value;
        if (go.GetComponent<InputField>() != null) s += " input=\"" + go.GetComponent<InputField>().text + "\"";
        Console.WriteLine(s);
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), indent + "  ");
    }
}
